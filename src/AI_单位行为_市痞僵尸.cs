/*
 * Runs a networked zombie's state machine each frame. The behaviour methods write the wanted
 * animation into Data.当前动画, and 动画切换 plays it whenever it differs from 播放动画. A repeating 搜索目标 call
 * fills Data.目标, which decides whether the unit walks or attacks. Damage, walk steps, sounds and
 * destruction come from DragonBones frame events rather than from Update. Health thresholds move
 * Data.临界点 through two limb-loss stages and then on to the death animation.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;
using DragonBones;

/// <summary>
/// Networked zombie: all units join faction list 1, and only the owning client destroys the object
/// and applies attack damage.
/// </summary>
public class AI_单位行为_市痞僵尸 : MonoBehaviourPun {
    /// <summary>
    /// Shared unit data: target, faction, health thresholds, speeds and the armature are all read
    /// and written through it.
    /// </summary>
    public Data_主属性_单位 Data;
    // 市痞僵尸特性-----------
    public float 攻击力 = 1000;
    public float 射程 = 3;
    public string 武器类型 = "近战";
    public string 伤害类型 = "啃咬";
    public float 移动速度 = 1;
    public bool 闲置移动 = true;
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 断肢音效 = new List<AudioClip>();
    public List<AudioClip> 倒地音效 = new List<AudioClip>();
    public List<Sprite> 飞物_胳膊 = new List<Sprite>();
    public List<Sprite> 飞物_头部 = new List<Sprite>();
    //----------------------
    // 行为参数
    public float 移动速率;
    public bool 移动中;
    // 动画状态参数
    public string 播放动画;
    // 效果物体
    public GameObject 掉落物;

    /// <summary>
    /// The search timer and list registration happen here, so 序号 and the stagger offset are fixed
    /// once per unit.
    /// </summary>
    void Start () {
        Data_主属性_游戏主属性 DT = Find.DT游戏主属性();
        // Same staggered search offset as the other zombie, sharing the one global counter.
        InvokeRepeating("搜索目标", DT.搜索数, DT.搜索间隔);
        DT.搜索数 = DT.搜索数+Time.deltaTime;
        if(DT.搜索数 > DT.搜索间隔){
            DT.搜索数 = 0;
        }

        // Always registered in faction list 1, whatever its 阵营.
        Data.序号 = DT.单位集1.Count;
        // 序号 is the list size before this add, so the first unit gets 0 and each later one the
        // next integer, used as a depth tiebreak.
        DT.单位集1.Add(this.gameObject);
        // Every frame event from the armature goes to 自定义事件, which is where attacks land and the
        // object is destroyed.
        Data.Arm.AddDBEventListener("frameEvent", this.自定义事件);
    }

    /// <summary>
    /// 临界点 runs last, so a death or stand state it sets is only played by 动画切换 on the next frame.
    /// </summary>
    void Update () {
        重定义目标();
        闲置移动切换();
        尸体损耗();
        动画切换();
        动画速度();
        动画深度();
        移动();
        攻击();
        临界点();        
    }
    //移动切换
    void 闲置移动切换(){
        // Attack is excluded so an ongoing attack is not interrupted by switching to walk.
        if (闲置移动 == true && Data.无法移动 == false && Data.当前动画 != "attack" && Data.生命值 > Data.生命值临界点&&Data.目标 == null && Data.当前动画 != "walk"){
            // Clearing 播放动画 makes 动画切换 fade the new animation in even if its name matches the last
            // one played.
            播放动画 = "";
            Data.当前动画 = "walk";
        }
    }

    //重定义目标
    void 重定义目标(){
        // A dead target triggers an immediate search instead of waiting for the repeating call.
        if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0){
            搜索目标();
        }
    }
    //尸体消耗
    void 尸体损耗(){
        if (Data.生命值 <= Data.生命值临界点){
            // Corpse drain is 20 per second scaled by game speed, slower than the smaller zombie's
            // 30.
            Data.生命值 = Data.生命值 - 20*Time.deltaTime*Find.DT游戏主属性().GameSpeed;
        }        
    }
    //动画切换与播报
    void 动画切换(){
        // Only a change of state triggers FadeIn, so a looping animation is not restarted every
        // frame.
        if (Data.当前动画 != 播放动画) {
            播放动画 = Data.当前动画;
            int 随机;
            switch(播放动画){
                case "stand":随机 = 1; break;
                case "walk":随机 = 1; break;
                case "attack":随机 = 1; break;
                case "death":随机 = 1; break;
                default:随机 = 0; break;
            }
            // With a count of 1 or 0 this yields 0, so unlisted names also play with the suffix
            // "0".
            随机 = Random.Range(0, 随机);
            // Units holding an item play the "_t" variant of each animation.
            if (Data.手持物品){
                Data.Arm.animation.FadeIn(播放动画+"_t"+ 随机, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
            } else{
                Data.Arm.animation.FadeIn(播放动画 + 随机, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
            }

        }
    }
    //动画帧速度
    void 动画速度(){
        switch(播放动画){
            case "stand":Data.Arm.animation.timeScale =Data.全局速度 *Data.移动速度* Find.DT游戏主属性().GameSpeed;break;
            // Walking plays at 0.6 of the movement-speed rate, matching the slow lurch set by the
            // walk events.
            case "walk":Data.Arm.animation.timeScale =Data.全局速度 *Data.移动速度 * 0.6f* Find.DT游戏主属性().GameSpeed;break;
            case "attack":Data.Arm.animation.timeScale = Data.全局速度 *Data.攻击速度* Find.DT游戏主属性().GameSpeed;break;
            case "death":Data.Arm.animation.timeScale = Data.全局速度 *Data.移动速度* Find.DT游戏主属性().GameSpeed;break;
            default:break;
        }
    }
    //动画深度
    void 动画深度(){
        // The x position is cast to int before multiplying, so x = 3.7 and y = 2 with 序号 4 give
        // -100 + 15 + 4 = -81.
        Data.Arm.sortingOrder = -((int)(transform.position.y * 50)) + (int)transform.position.x*5 +Data.序号;
    }
    //搜索目标
    void 搜索目标(){
        // While the game is paused the current target is kept unchanged.
        if (Find.DT游戏主属性().GameSpeed>0){
            if (Data.目标 != null && 判断目标(Data.目标.GetComponent<Data_主属性_单位>())==false){
                Data.目标 = null;
            }
            // Null entries are skipped below, so destroyed units left in the faction lists are
            // ignored.
            List<GameObject> 单位集 = new List<GameObject>();
            // Searches both lists; 判断目标 filters out same-faction units, as both sides share
            // 单位集1.
            单位集.AddRange(Find.DT游戏主属性().单位集1);
            单位集.AddRange(Find.DT游戏主属性().单位集2);

            for (int i = 0; i < 单位集.Count; i++) {
                if (单位集[i] != null){
                    Data_主属性_单位 D = 单位集[i].GetComponent<Data_主属性_单位>();
                    if (判断目标(D) && 距离比较(D)){
                        Data.目标 = 单位集[i];
                    }
                }
            }
        }
    }
    //临界点
    void 临界点(){
        //血量50%时，移除部分身体
        if (Data.生命值 < (Data.生命值上限-Data.生命值临界点)*0.5f +Data.生命值临界点 && Data.临界点 < 1){
            // Stage 1 fires below the midpoint of max and critical health: max 1000 and critical
            // 200 gives below 600.
            Data.临界点 = 1;
            // Index 1 swaps in the stump image; the other slots use index -1 to hide, and their
            // controller is set to "none" so animation keyframes do not bring them back.
            Data.Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            Slot 右小胳膊 = Data.Arm.armature.GetSlot("右小胳膊");
            右小胳膊.displayIndex = -1;
            右小胳膊.displayController = "none";
            Slot 右手 = Data.Arm.armature.GetSlot("右手");
            右手.displayIndex = -1;
            右手.displayController = "none";
            //播放断肢音效
            if (断肢音效.Count > 0){
                AudioPlay.Play(断肢音效[Random.Range(0,断肢音效.Count)]);
            }
            if (飞物_胳膊.Count > 0){
                // Each stage spawns one flying limb from the 掉落物 prefab with a random sprite and
                // velocity.
                GameObject 飞物 = Instantiate(掉落物, transform.position, Quaternion.identity);
                XG_效果_飞物 D = 飞物.GetComponent<XG_效果_飞物>();
                D.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_胳膊[Random.Range(0, 飞物_胳膊.Count)];
                // The arm starts 2.8 sizes above the feet and lands back at the unit's current y.
                飞物.transform.position = new Vector2(transform.position.x, transform.position.y + 2.8f * Data.尺寸);
                D.落点Y = transform.position.y;
                D.X速度 = Random.Range(-6.0f, 6.0f);
                D.Y速度 = Random.Range(0f, 2.0f);
                D.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向*0.5f, Data.尺寸*0.5f);
                D.影子.localScale = new Vector2(Data.尺寸 * 6, Data.尺寸 * 3);
            }
        }

        // Stage 2 removes the head and mouth once health reaches the critical point, after which
        // 尸体损耗 drains it to zero.
        if (Data.生命值 <= Data.生命值临界点 && Data.临界点 < 2){
            Data.临界点 = 2;
            Slot 头部 = Data.Arm.armature.GetSlot("头部");
            头部.displayIndex = -1;
            头部.displayController = "none";
            Slot 嘴 = Data.Arm.armature.GetSlot("嘴");
            嘴.displayIndex = -1;
            嘴.displayController = "none";
            //播放断肢音效
            if (断肢音效.Count > 0){
                AudioPlay.Play(断肢音效[Random.Range(0,断肢音效.Count)]);
            }
            if (飞物_头部.Count > 0){
                //效果_飞物
                GameObject 飞物 = Instantiate(掉落物, transform.position, Quaternion.identity);
                XG_效果_飞物 D = 飞物.GetComponent<XG_效果_飞物>();
                D.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_头部[Random.Range(0, 飞物_头部.Count)];
                飞物.transform.position = new Vector2(transform.position.x, transform.position.y + 5.3f * Data.尺寸);
                D.落点Y = transform.position.y;
                D.X速度 = Random.Range(-6.0f, 6.0f);
                D.Y速度 = Random.Range(4.0f, 8.0f);
                D.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向*0.5f, Data.尺寸*0.5f);
                D.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
            }
        }

        // The death animation's DEATH event is what finally removes the object.
        if (Data.生命值 <= 0 && Data.当前动画 != "death"){
            播放动画 = "";
            Data.当前动画 = "death";
        }
    }
    //攻击
    void 攻击(){
        // This only selects the animation; the hit itself is sent from the ATTACK frame event.
        if (Data.目标 != null)
        {
            if (Data.生命值 > Data.生命值临界点){
                if (Data.无法攻击 == true){
                    if (Data.当前动画 != "stand"){
                        播放动画 = "";
                        Data.当前动画 = "stand";
                    }
                }else if (Data.当前动画 != "attack"){
                    播放动画 = "";
                    Data.当前动画 = "attack";
                }
            }
        }
    }
    //移动
    void 移动(){
        // The stand request does not clear 播放动画, so the walk step below still runs this frame.
        if (播放动画 == "walk"){
            if (Data.无法移动 == true){
                Data.当前动画 = "stand";
            }
        }
        if (播放动画 == "walk"){
            // 移动速率 comes from the WALK events and 方向 sets the sign of the step.
            transform.Translate(new Vector2(移动速率, 0) * Data.方向 * 移动速度*Data.移动速度 * Data.全局速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed);
        }
    }
    //自定义事件
    void 自定义事件(string type, EventObject eventObject){
        switch (eventObject.name){

            case "DEATH_DD":if (倒地音效.Count > 0){AudioPlay.Play(倒地音效[Random.Range(0,倒地音效.Count)]);}break;
            // Only the owner destroys via Photon, which removes the object on every client.
            case "DEATH":if (base.photonView.IsMine){PhotonNetwork.Destroy(gameObject);} break;

            // Walk speed follows animation frames: 0, 0.2 and 1.0 give a stop-and-lurch gait.
            case "WALK_0":移动速率 = 0f;break;
            case "WALK_1":移动速率 =0.2f;break;
            case "WALK_2":移动速率 =1.0f;break;
            case "WALK_END":移动中 = false;break;

            // Retargets at the swing frame so the hit lands on the nearest valid enemy at that
            // moment.
            case "ATTACK":搜索目标();
            if (攻击音效.Count > 0){AudioPlay.Play(攻击音效[Random.Range(0,攻击音效.Count)]);}
            // Damage is sent only by the owning client so it is applied once per swing, not once
            // per client.
            if (Data.目标 && Data.生命值 > Data.生命值临界点 && base.photonView.IsMine){
                Send传递参数.伤害响应(Data.目标, 攻击力*Data.攻击力倍数, 武器类型, 伤害类型, false, gameObject);
            }break;
            // After a swing the unit stands, and 闲置移动切换 moves it back to walking if no target
            // remains.
            case "ATTACK_END":Data.当前动画 = "stand";break;
        }
    }

    /// <summary>
    /// Checks run in order and stop passing at the first failure: alive and solid, other faction,
    /// an accepted collision type, then horizontal and vertical reach.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data){
        bool 是 =true;
        if (是){
            if (data.生命值 <= 0 || data.非实体 == true){
                是 = false;
            }
        }
        if (是){
            if (data.阵营 == Data.阵营){
                是 = false;
            }
        }
        if (是){
            // 伏地 units are also accepted here alongside ground, floating and low units.
            if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮" && data.碰撞类型 != "伏地"){
                是 = false;
            }
        }

        if (是){
            // Reach grows with the target's width: 射程 3 and X体积 0.5 accept horizontal gaps below
            // 3.5.
            if (Mathf.Abs(data.transform.position.x - transform.position.x) >= (射程 + data.X体积) ){
                是 = false;
            }
        }
        if (是){
            if (Mathf.Abs(data.transform.position.y - transform.position.y) >= (1 + data.Y体积) ){
                是 = false;
            }
        }
        return 是;
    }
    /// <summary>
    /// With no current target, any candidate passes. Otherwise, with self at x 0, a candidate at x
    /// 2 with X体积 0.5 scores 2.5 and beats a target at x 3 with X体积 0.
    /// </summary>
    bool 距离比较(Data_主属性_单位 data){
        bool 是 =true;
        if (Data.目标){
            if (是){
                if (Mathf.Abs(data.transform.position.x - transform.position.x) +
                data.X体积 >= Mathf.Abs(Data.目标.transform.position.x - transform.position.x)
                + Data.目标.GetComponent<Data_主属性_单位>().X体积){
                    是 = false;
                }
            }
            // Non-obstacle targets are preferred: an obstacle candidate never replaces a
            // non-obstacle target, and a non-obstacle candidate always replaces an obstacle one
            // regardless of distance.
            if (Data.目标.GetComponent<Data_主属性_单位>().障碍物 == false && data.障碍物 == true){
                是 = false;
            }
            if (Data.目标.GetComponent<Data_主属性_单位>().障碍物 == true && data.障碍物 == false){
                是 = true;
            }
        }
        return 是;
    }
}
