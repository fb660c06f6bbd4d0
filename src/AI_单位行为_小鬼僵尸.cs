/*
 * Drives one melee unit frame by frame. Start registers it in its faction's list on the shared
 * game-data object, schedules a repeating target search and subscribes to DragonBones frame
 * events. In Update, state methods request a clip by writing Data.当前动画, and 动画切换 fades that clip
 * in when it differs from 播放动画, so setting 播放动画 to "" forces a replay. Movement, damage and
 * body-part loss read this state, while animation frame events set walk speed, deal charge damage,
 * play sounds and destroy the object.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_单位行为_小鬼僵尸 : MonoBehaviour {
    public Data_主属性_单位 Data;
    // 小鬼僵尸特性-----------
    public float 攻击力 = 100;
    public float 射程 = 1;
    public string 武器类型 = "近战";
    public string 伤害类型 = "啃咬";
    public float 移动速度 = 1;
    public bool 闲置移动 = true;
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 断肢音效 = new List<AudioClip>();
    public List<AudioClip> 倒地音效 = new List<AudioClip>();
    public List<AudioClip> 撞击音效 = new List<AudioClip>();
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

    void Start () {
        Data_主属性_游戏主属性 DT = Find.DT游戏主属性();
        // The first call is delayed by the shared 搜索数, which then grows by one frame's deltaTime
        // and wraps to 0 past 搜索间隔, so units started on successive frames search at staggered
        // times.
        InvokeRepeating("搜索目标", DT.搜索数, DT.搜索间隔);
        DT.搜索数 = DT.搜索数+Time.deltaTime;
        if(DT.搜索数 > DT.搜索间隔){
            DT.搜索数 = 0;
        }


        if (Data.阵营 == 1){
            // 序号 is the unit's index in its faction list and later breaks ties in sorting order; a
            // 阵营 other than 1 or 2 is never registered.
            Data.序号 = DT.单位集1.Count;
            DT.单位集1.Add(this.gameObject); 
        }
        if (Data.阵营 == 2){
            Data.序号 = DT.单位集2.Count;
            DT.单位集2.Add(this.gameObject); 
        }
        Data.Arm.AddDBEventListener("frameEvent", this.自定义事件);
        
        Data.当前动画 = "run";
    }

    void Update () {
        // 动画切换 runs before 移动, 攻击 and 临界点, so clips those methods request are faded in on the next
        // frame, while 移动 reads the 播放动画 set this frame.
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
        // Falls back to walking only when idle: above the threshold, free to move, without a
        // target and not already walking, running or charging.
        if (闲置移动 == true && Data.无法移动 == false && Data.生命值 > Data.生命值临界点 &&Data.目标 == null &&Data.当前动画 != "walk" && Data.当前动画 != "run" && Data.当前动画 != "run_attack"){
            播放动画 = "";
            Data.当前动画 = "walk";
        }
    }

    //重定义目标
    void 重定义目标(){
        // A target at zero health or below triggers an immediate search instead of waiting for
        // the repeating call.
        if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0){
            搜索目标();
        }
    }
    //尸体消耗
    void 尸体损耗(){
        if (Data.生命值 <= Data.生命值临界点){
            // The corpse loses 30 health per second at GameSpeed 1; with a threshold of 45 it
            // reaches 0 after 1.5 s, and 临界点 then starts "death".
            Data.生命值 = Data.生命值 - 30*Time.deltaTime*Find.DT游戏主属性().GameSpeed;
        }        
    }
    //动画切换与播报
    void 动画切换(){
        if (Data.当前动画 != 播放动画) {
            播放动画 = Data.当前动画;
            int 随机;
            switch(播放动画){
                case "stand":随机 = 1; break;
                case "walk":随机 = 1; break;
                case "attack":随机 = 1; break;
                case "run":随机 = 1; break;
                case "run_attack":随机 = 1; break;
                case "death":随机 = 1; break;
                default:随机 = 0; break;
            }
            // The int overload of Random.Range excludes its maximum and returns min when both are
            // equal, so every clip resolves to suffix 0, e.g. "walk0".
            随机 = Random.Range(0, 随机);
            Data.Arm.animation.FadeIn(播放动画 + 随机, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
    }
    //动画帧速度
    void 动画速度(){
        // timeScale is re-rolled every frame; walk and run use a narrower 0.9–1.1 range, and the
        // attack clips scale with 攻击速度 instead of 移动速度.
        switch(播放动画){
            case "stand":Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) *Data.全局速度 *Data.移动速度* Find.DT游戏主属性().GameSpeed;break;
            case "walk":Data.Arm.animation.timeScale = Random.Range(0.9f, 1.1f) *Data.全局速度 *Data.移动速度* Find.DT游戏主属性().GameSpeed;break;
            case "run":Data.Arm.animation.timeScale = Random.Range(0.9f, 1.1f) *Data.全局速度 *Data.移动速度* Find.DT游戏主属性().GameSpeed;break;
            case "run_attack":Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) *Data.全局速度 *Data.攻击速度* Find.DT游戏主属性().GameSpeed;break;
            case "attack":Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 *Data.攻击速度* Find.DT游戏主属性().GameSpeed;break;
            case "death":Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 *Data.移动速度* Find.DT游戏主属性().GameSpeed;break;
            default:break;
        }
    }
    //动画深度
    void 动画深度(){
        // Lower y draws in front. x is cast to int before the multiply: y=2, x=3.7, 序号=4 gives
        // -100 + 15 + 4 = -81.
        Data.Arm.sortingOrder = -((int)(transform.position.y * 50)) + (int)transform.position.x*5 +Data.序号;
    }
    //搜索目标
    void 搜索目标(){
        // No search runs while GameSpeed is 0 or below.
        if (Find.DT游戏主属性().GameSpeed>0){
            if (Data.目标 != null && 判断目标(Data.目标.GetComponent<Data_主属性_单位>())==false){
                Data.目标 = null;
            }

            List<GameObject> 单位集 = new List<GameObject>();
            if (Data.阵营 == 1){
                单位集 = Find.DT游戏主属性().单位集2;
            }
            if (Data.阵营 == 2){
                单位集 = Find.DT游戏主属性().单位集1;
            }
            // Destroyed units compare equal to null and are skipped.
            for (int i = 0; i < 单位集.Count; i++) {
                if (单位集[i] != null){
                    Data_主属性_单位 D = 单位集[i].GetComponent<Data_主属性_单位>();
                    // With no current target the first valid unit is taken; each later one
                    // replaces it only when 距离比较 finds it nearer.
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
            // The first stage fires below the midpoint of maximum and threshold, e.g. max 200,
            // threshold 40 gives 120; the 临界点 stages 0, 1, 2 make each loss happen once.
            Data.临界点 = 1;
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
                // Spawns the debris prefab with a random arm sprite at 1.4 × 尺寸 above the feet,
                // landing back at foot height, with its scale mirrored by 方向.
                GameObject 飞物 = Instantiate(掉落物, transform.position, Quaternion.identity);
                XG_效果_飞物 D = 飞物.GetComponent<XG_效果_飞物>();
                D.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_胳膊[Random.Range(0, 飞物_胳膊.Count)];
                飞物.transform.position = new Vector2(transform.position.x, transform.position.y + 1.4f * Data.尺寸);
                D.落点Y = transform.position.y;
                D.X速度 = Random.Range(-6.0f, 6.0f);
                D.Y速度 = Random.Range(0f, 2.0f);
                D.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向*0.5f, Data.尺寸*0.5f);
                D.影子.localScale = new Vector2(Data.尺寸 * 6, Data.尺寸 * 3);
            }
        }

        if (Data.生命值 <= Data.生命值临界点 && Data.临界点 < 2){
            // Can fire in the same frame as stage 1 when one hit drops health past both limits.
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
                飞物.transform.position = new Vector2(transform.position.x, transform.position.y + 2.3f * Data.尺寸);
                D.落点Y = transform.position.y;
                D.X速度 = Random.Range(-6.0f, 6.0f);
                D.Y速度 = Random.Range(4.0f, 8.0f);
                D.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向*0.5f, Data.尺寸*0.5f);
                D.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
            }
        }

        // Between the threshold and 0 the unit only lies as a corpse; death starts at 0.
        if (Data.生命值 <= 0 && Data.当前动画 != "death"){
            播放动画 = "";
            Data.当前动画 = "death";
        }
    }
    //攻击
    void 攻击(){
        if (Data.目标 != null){
            if (Data.生命值 > Data.生命值临界点){
                // Units barred from attacking stand still while keeping their target.
                if (Data.无法攻击 == true){
                    if (Data.当前动画 != "stand"){
                        播放动画 = "";
                        Data.当前动画 = "stand";
                    }
                }else{
                    if (Data.当前动画 != "run" && Data.当前动画 != "run_attack" && Data.当前动画 != "attack"){
                        播放动画 = "";
                        Data.当前动画 = "attack";
                    }
                    if (Data.当前动画 == "run" && Data.当前动画 != "run_attack"){
                        播放动画 = "";
                        Data.当前动画 = "run_attack";
                    }
                    if (Data.当前动画 == "attack"){
                        // Damage is continuous: 攻击力 100 with all multipliers at 1 and deltaTime
                        // 0.02 deals 2 per frame, 100 per second.
                        Send传递参数.伤害响应(Data.目标, 攻击力 *Data.攻击力倍数* Data.攻击速度 * Data.全局速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed, 武器类型, 伤害类型, false, gameObject);
                    }
                }
            }
        }
    }
    //移动
    void 移动(){
        if (播放动画 == "walk" || 播放动画 == "run"){
            if (Data.无法移动 == true){
                // Only 当前动画 changes here; 动画切换 still applies it next frame because it differs from
                // 播放动画.
                Data.当前动画 = "stand";
            }
        }
        if (播放动画 == "walk"){
            // 移动速率 comes from the WALK_0 and WALK_1 frame events, 0.4 or 1.0, and 方向 sets the
            // sign.
            transform.Translate(new Vector2(移动速率, 0) * Data.方向 * 移动速度*Data.移动速度 * Data.全局速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed);
        }
        if (播放动画 == "run"){
            // Running uses a unit vector at ten times the combined speed.
            transform.Translate(new Vector2(1, 0) * Data.方向 * 移动速度*Data.移动速度 *10* Data.全局速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed);
            // Crossing x = -3 turns a run into the charge attack.
            if (transform.position.x < -3 && Data.当前动画  != "run_attack"){
                播放动画 = "";
                Data.当前动画 = "run_attack";
            }
            if(Data.生命值 < Data.生命值临界点 && Data.当前动画  != "stand"){
                播放动画 = "";
                Data.当前动画 = "stand";
                // Playing stand0 directly changes the pose this frame instead of waiting for the
                // next fade.
                Data.Arm.animation.Play("stand0", -1);
            }
        }
    }
    //自定义事件
    void 自定义事件(string type, EventObject eventObject){
        switch (eventObject.name){
            case "DEATH_DD":if (倒地音效.Count > 0){AudioPlay.Play(倒地音效[Random.Range(0,倒地音效.Count)]);}break;
            // The destroyed object leaves a null entry in its faction list.
            case "DEATH":Destroy(this.gameObject);break;
            case "WALK_0":移动速率 = 0.4f;break;
            case "WALK_1":移动速率 = 1.0f;break;
            case "WALK_END":移动中 = false;break;
            case "ATTACK":if (Data.目标 && Data.生命值 > Data.生命值临界点 && 攻击音效.Count > 0){AudioPlay.Play(攻击音效[Random.Range(0,攻击音效.Count)]);}break;
            // The charge hit is a single blow of 3 × 攻击力, not scaled by deltaTime or speed.
            case "ATTACK_RUN":if (Data.目标 && Data.生命值 > Data.生命值临界点){if(撞击音效.Count > 0){AudioPlay.Play(撞击音效[Random.Range(0,撞击音效.Count)]);}Send传递参数.伤害响应(Data.目标, 攻击力 * 3*Data.攻击力倍数, 武器类型, 伤害类型, false, gameObject);}break;
            case "RUN_END":Data.当前动画 = "stand";break;
        }
    }

    /// <summary>
    /// Strict bounds: with 射程 1 and X体积 0.5 the horizontal gap must be under 1.5, and the vertical
    /// gap under 1 + Y体积.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data){
        bool 是 =true;
        if (是){
            if (data.生命值 <= 0 || data.非实体 == true){
                是 = false;
            }
        }
        if (是){
            if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮"){
                是 = false;
            }
        }
        if (是){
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
    /// Returns true when there is no current target; otherwise the candidate's horizontal gap plus
    /// X体积 must be strictly smaller than the current target's, so ties keep the current one.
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
        }
        return 是;
    }
}
