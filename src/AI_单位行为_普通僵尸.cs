/*
 * Drives one networked melee unit through a fixed per-frame pipeline: Update refreshes its target,
 * idle walk state, corpse drain, animation clip, speed and sort order, then moves, attacks and
 * checks health stages. Because 攻击 and 临界点 run after 动画切换, any state they request reaches the
 * armature only on the next frame. Target search runs on a staggered InvokeRepeating timer, and
 * also on demand when the current target dies. A state is requested by writing Data.当前动画; 播放动画
 * records what was last faded in. DragonBones frame events feed walk speed, sounds and final
 * removal back into this component. Only the Photon owner moves the unit, sends damage and
 * destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using DragonBones;

public class AI_单位行为_普通僵尸 : MonoBehaviourPun
{
    /// <summary>
    /// Per-unit state (health, target, armature, speeds, faction) that every method here reads or
    /// writes. It must be assigned before Start, which registers the armature frame-event listener
    /// on it.
    /// </summary>
    public Data_主属性_单位 Data;                          //单位属性

    /// <summary>
    /// Base damage per second, because 攻击 scales it by deltaTime: with every multiplier at 1 and
    /// GameSpeed 1, a target loses 100 health per second.
    /// </summary>
    public float 攻击力 = 100;                              //攻击力属性
    /// <summary>
    /// Added to the candidate's X体积 in 判断目标: with 射程 1 and X体积 0.5, a unit is reachable while its x
    /// distance is under 1.5.
    /// </summary>
    public float 射程 = 1;                                  //攻击范围
    public string 武器类型 = "近战";                        //武器类型
    public string 伤害类型 = "啃咬";                        //伤害类型
    /// <summary>
    /// Per-instance factor used only in the walk translation; the animation timeScale uses
    /// Data.移动速度 instead.
    /// </summary>
    public float 移动速度 = 1;                              //移动速度
    /// <summary>
    /// When true, 闲置移动切换 puts a healthy, movable unit with no target back into the walk state.
    /// </summary>
    public bool 闲置移动 = true;                            //是否持续移动

    /// <summary>
    /// Set to 0, 0.2 or 1 by the WALK_0, WALK_1 and WALK_2 frame events, so the walk translation
    /// surges and pauses along the walk cycle.
    /// </summary>
    public float 移动速率;                                  //移动速率
    public bool 移动中;                                     //移动中
    /// <summary>
    /// State last faded in by 动画切换; setting it to an empty string forces the next 动画切换 to fade in
    /// again.
    /// </summary>
    public string 播放动画;                                 //播放动画

    /// <summary>
    /// Prefab spawned for each detached part; it must carry XG_效果_飞物 with its 掉落物 and 影子
    /// transforms.
    /// </summary>
    public GameObject 掉落物;                               //飞物物体
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 断肢音效 = new List<AudioClip>();
    public List<AudioClip> 倒地音效 = new List<AudioClip>();
    /// <summary>
    /// Sprite pools for flying parts; each spawn picks one at random, and an empty pool skips the
    /// spawn.
    /// </summary>
    public List<Sprite> 飞物_胳膊 = new List<Sprite>();
    public List<Sprite> 飞物_头部 = new List<Sprite>();
    public List<Sprite> 飞物_路障 = new List<Sprite>();
    public List<Sprite> 飞物_铁桶 = new List<Sprite>();

    //开启函数
    private void Start()
    {
        //个体序列
        Data_主属性_游戏主属性 basedata = Find.DT游戏主属性();
        // First search after 搜索数 seconds, then every 搜索间隔. The shared 搜索数 then advances by the
        // frame time and wraps to 0 past the interval, so units spawned in successive frames
        // search at offset times. For example, an interval of 0.5 with 0.02-second frames gives
        // delays of 0, 0.02, 0.04 and so on.
        InvokeRepeating("搜索目标", basedata.搜索数, basedata.搜索间隔);         //调用重复函数
        basedata.搜索数 += Time.deltaTime;
        if (basedata.搜索数 > basedata.搜索间隔)
        {
            basedata.搜索数 = 0;
        }

        //加入序号              
        Data.序号 = basedata.单位集1.Count;
        basedata.单位集1.Add(gameObject);

        //动画事件
        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, this.自定义事件);
    }

    //更新函数
    private void Update()
    {
        // Runs before anything reads Data.目标 this frame, so while GameSpeed is positive a dead
        // target is cleared before 攻击 can hit it again.
        重定义目标();
        闲置移动切换();           //判断是否移动

        尸体损耗();     //尸体持续损耗生命值
        动画切换();     //当前动画同播放动画比较
        动画速度();     //设定动画速度
        动画深度();     //显示动画前后顺序
        移动();         //移动                                 
        攻击();         //攻击              
        // Runs last, so the death state it requests is faded in by 动画切换 on the next frame.
        临界点();       //判断行为  
    }

    //动画函数
    private void 闲置移动切换()
    {
        // All five conditions must hold; at or below 生命值临界点 the unit is a headless corpse and
        // never returns to walk.
        if (闲置移动 == true && Data.无法移动 == false && Data.生命值 > Data.生命值临界点 && !Data.目标 && Data.当前动画 != "walk")
        {
            播放动画 = "";
            Data.当前动画 = "walk";
        }
    }

    //重定义目标函数
    private void 重定义目标()
    {
        // Health at zero or below triggers an early search, where 判断目标 rejects the target.
        if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
        {
            搜索目标();
        }
    }

    //尸体削弱函数
    private void 尸体损耗()
    {
        // Once health reaches the critical point, the body loses 20 health per second at GameSpeed
        // 1. So with 生命值临界点 90, health reaches 0 and death starts about 4.5 seconds after the head
        // falls off.
        if (Data.生命值 <= Data.生命值临界点)
        {
            Data.生命值 -= 20 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
    }

    //动画切换函数
    private void 动画切换()
    {
        // Fades in a clip only when the requested state differs from the one playing, so holding a
        // state costs nothing per frame.
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;

            // Units holding an item use the clip variant with the "_t" suffix, e.g. "walk" becomes
            // "walk_t0"; otherwise "walk0".
            if (Data.手持物品)
            {
                Data.Arm.animation.FadeIn(播放动画 + "_t" + 0, -1, -1, 0, null);            //淡出动画1（动作，1，层级，？，组，标准）
            }                                                                               
            else
            {
                Data.Arm.animation.FadeIn(播放动画 + 0, -1, -1, 0, null);            //淡出动画1（动作，1，层级，？，组，标准）
            }
        }
    }

    //动画速度切换
    private void 动画速度()
    {
        // Keyed on the state actually faded in; any other name, including the empty string, leaves
        // the previous timeScale in place. Only attack uses 攻击速度; the other states use 移动速度.
        switch (播放动画)
        {
            case "stand":
                Data.Arm.animation.timeScale =
                    Data.全局速度
                    * Data.移动速度
                    * Find.DT游戏主属性().GameSpeed;
                break;

            case "walk":
                Data.Arm.animation.timeScale =
                    Data.全局速度
                    * Data.移动速度
                    * Find.DT游戏主属性().GameSpeed;
                break;

            case "attack":
                Data.Arm.animation.timeScale =
                    Data.全局速度
                    * Data.攻击速度
                    * Find.DT游戏主属性().GameSpeed;
                break;

            case "death":
                Data.Arm.animation.timeScale =
                    Data.全局速度
                    * Data.移动速度
                    * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }

    //动画深度函数
    private void 动画深度()
    {
        // Lower y draws in front. For example, y 1.2, x 3.7 and 序号 4 give -60 + 15 + 4 = -41. The
        // int cast applies to x before multiplying, so x shifts the order in steps of 5 per whole
        // unit.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + ((int)transform.position.x * 5) + Data.序号;
    }

    //搜索目标
    private void 搜索目标()
    {
        // Skipped entirely while GameSpeed is 0 or below, so a paused game keeps whatever target
        // it had.
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            // A current target that has become invalid is cleared first, so candidates are not
            // compared against it.
            if (Data.目标 && 判断目标(Data.目标.GetComponent<Data_主属性_单位>()) == false)
            {
                Data.目标 = null;
            }

            // Both lists: the networked units register in 单位集1, the others by side.
            List<GameObject> 单位集 = new List<GameObject>();                         //缓存列表
            单位集.AddRange(Find.DT游戏主属性().单位集1);
            单位集.AddRange(Find.DT游戏主属性().单位集2);

            // Each passing candidate becomes the target at once, and 距离比较 measures later
            // candidates against it. The loop therefore ends on the smallest x distance plus
            // width. On a tie the earlier candidate stays, and a still-valid current target is
            // replaced only by one strictly closer.
            for (int i = 0; i < 单位集.Count; i++)
            {
                // Destroyed objects compare false through Unity's object check and are skipped.
                if (单位集[i])
                {
                    Data_主属性_单位 单位数据 = 单位集[i].GetComponent<Data_主属性_单位>();            //获得单位
                    if (判断目标(单位数据) == true && 距离比较(单位数据) == true)
                    {
                        Data.目标 = 单位集[i];
                    }
                }
            }
        }
    }

    //临界点函数
    private void 临界点()
    {
        // First stage triggers below the midpoint between 生命值临界点 and 生命值上限; for example, max 270
        // and critical 90 give (270-90)*0.5+90 = 180. 临界点 rises from 0 to 1 to 2, so each stage
        // runs once. A drop straight past the critical point fires both stages in the same call.
        if (Data.生命值 < (Data.生命值上限 - Data.生命值临界点) * 0.5f + Data.生命值临界点 && Data.临界点 < 1)
        {
            Data.临界点 = 1;
            // Shows the arm stump display and hides the forearm and hand. Their displayController
            // is set to "none" so animation timelines no longer switch them back.
            Data.Arm.armature.GetSlot("右胳膊").displayIndex = 1;                  //设置动画显示  
            Slot slot1 = Data.Arm.armature.GetSlot("右小胳膊");                            //动画上右胳膊部件变量
            slot1.displayIndex = -1;                                                //设置动画显示  
            slot1.displayController = "none";
            Slot slot2 = Data.Arm.armature.GetSlot("右手");                                //动画上右胳膊部件变量
            slot2.displayIndex = -1;                                                //设置动画显示  
            slot2.displayController = "none";
            if (断肢音效.Count > 0)
            {
                AudioPlay.Play(断肢音效[Random.Range(0, 断肢音效.Count)]);   //播放切断胳膊音效
            }

            if (飞物_胳膊.Count > 0)
            {
                // The arm spawns 2 size units above the feet and flies sideways at up to 6 either
                // way and upward at up to 2. It lands back at the unit's ground y, drawn at half
                // the unit's size and mirrored by 方向.
                GameObject particle1 = Instantiate(掉落物, transform.position, Quaternion.identity);                                //胳膊消失效果生成
                XG_效果_飞物 飞物 = particle1.GetComponent<XG_效果_飞物>();                                                      //获取XG_效果_飞物 飞物
                飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_胳膊[Random.Range(0, 飞物_胳膊.Count)];                 //胳膊飞出效果
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y + 2.0f * Data.尺寸);           //胳膊位置
                飞物.落点Y = transform.position.y;                                                                             //胳膊消失地面深度
                飞物.X速度 = Random.Range(-6.0f, 6.0f);                                                                        //随机左右飞行
                飞物.Y速度 = Random.Range(0.0f, 2.0f);                                                                         //随机上下飞行
                飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);                           //同角色大小
                飞物.影子.localScale = new Vector2(Data.尺寸 * 6, Data.尺寸 * 3);                                               //角色影子大小
            }
        }

        // Second stage. Zeroing 防具生命值 here makes the armor blocks below drop any cone or bucket in
        // this same call.
        if (Data.生命值 <=  Data.生命值临界点 && Data.临界点 < 2)
        {
            Data.临界点 = 2;
            Data.防具生命值 = 0;

            Slot slot1 = Data.Arm.armature.GetSlot("头部");                                //动画上头部部件变量
            slot1.displayIndex = -1;                                                //设置动画显示  
            slot1.displayController = "none";
            Slot slot2 = Data.Arm.armature.GetSlot("嘴");                                //动画上嘴部件变量
            slot2.displayIndex = -1;                                                //设置动画显示  
            slot2.displayController = "none";
            if (断肢音效.Count > 0)
            {
                AudioPlay.Play(断肢音效[Random.Range(0, 断肢音效.Count)]);           //播放切断头部音效
            }

            if (飞物_头部.Count > 0)
            {
                GameObject particle1 = Instantiate(掉落物, transform.position, Quaternion.identity);                                //头部消失效果生成
                XG_效果_飞物 飞物 = particle1.GetComponent<XG_效果_飞物>();                                                      //获取XG_效果_飞物 飞物
                飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_头部[Random.Range(0, 飞物_头部.Count)];                 //头部飞出效果
                particle1.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);         //头部位置
                飞物.落点Y = transform.position.y;                                                                             //头部消失地面深度
                飞物.X速度 = Random.Range(-6.0f, 6.0f);                                                                        //随机左右飞行
                // The head starts higher than the arm (4.4 sizes) and is thrown up faster (4 to
                // 8), with a larger shadow.
                飞物.Y速度 = Random.Range(4.0f, 8.0f);                                                                         //随机上下飞行
                飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);                           //同角色大小
                飞物.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);                                              //角色影子大小
            }
        }

        // Death is requested once; the DEATH frame event of that clip then removes the unit.
        if (Data.生命值 <= 0 && Data.当前动画 != "death")
        {
            播放动画 = "";
            Data.当前动画 = "death";
        }

        //防具临界点
        if (Data.防具 == "路障")
        {
            // Armor health is split into three bands at 0.66 and 0.33 of its maximum, shown as
            // display indices 0, 1 and 2 for the cone. 防具临界点 stops the slot being reset every
            // frame. With a maximum of 370, 300 shows index 0, 200 shows 1 and 100 shows 2.
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.66f && Data.防具临界点 != 1)
            {
                Data.防具临界点 = 1;
                Data.Arm.armature.GetSlot("防具").displayIndex = 0;
            }

            if (Data.防具生命值 >= Data.防具生命值上限 * 0.33f && Data.防具生命值 < Data.防具生命值上限 * 0.66f && Data.防具临界点 != 2)
            {
                Data.防具临界点 = 2;
                Data.Arm.armature.GetSlot("防具").displayIndex = 1;
            }

            if (Data.防具生命值 < Data.防具生命值上限 * 0.33f && Data.防具临界点 != 3)
            {
                Data.防具临界点 = 3;
                Data.Arm.armature.GetSlot("防具").displayIndex = 2;
            }

            // At zero the lowest band also matched this call, but this branch runs after it. It
            // hides the slot and clears 防具, so neither armor block runs again.
            if (Data.防具生命值 <= 0 && Data.防具临界点 != -1)
            {
                Data.防具临界点 = -1;
                Data.Arm.armature.GetSlot("防具").displayIndex = -1;
                Data.防具 = "";
                if (断肢音效.Count > 0)
                {
                    AudioPlay.Play(断肢音效[Random.Range(0, 断肢音效.Count)]);           //播放防具脱落音效
                }

                if (飞物_路障.Count > 0)
                {
                    GameObject particle1 = Instantiate(掉落物, transform.position, Quaternion.identity);                                //路障消失效果生成
                    XG_效果_飞物 飞物 = particle1.GetComponent<XG_效果_飞物>();                                                      //获取XG_效果_飞物 飞物
                    飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_路障[Random.Range(0, 飞物_路障.Count)];                 //路障飞出效果
                    particle1.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);         //路障位置
                    飞物.落点Y = transform.position.y;                                                                             //路障消失地面深度
                    飞物.X速度 = Random.Range(-6.0f, 6.0f);                                                                        //随机左右飞行
                    飞物.Y速度 = Random.Range(4.0f, 8.0f);                                                                         //随机上下飞行
                    飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);                           //同角色大小
                    飞物.影子.localScale = new Vector2(Data.尺寸 * 12 , Data.尺寸 * 4);                                              //角色影子大小
                }
            }
        }

        // Same banding as the cone, using display indices 3, 4 and 5 of the shared armor slot.
        if (Data.防具 == "铁桶")
        {
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.66f && Data.防具临界点 != 1)
            {
                Data.防具临界点 = 1;
                Data.Arm.armature.GetSlot("防具").displayIndex = 3;
            }

            if (Data.防具生命值 >= Data.防具生命值上限 * 0.33f && Data.防具生命值 < Data.防具生命值上限 * 0.66f && Data.防具临界点 != 2)
            {
                Data.防具临界点 = 2;
                Data.Arm.armature.GetSlot("防具").displayIndex = 4;
            }

            if (Data.防具生命值 < Data.防具生命值上限 * 0.33f && Data.防具临界点 != 3)
            {
                Data.防具临界点 = 3;
                Data.Arm.armature.GetSlot("防具").displayIndex = 5;
            }

            if (Data.防具生命值 <= 0 && Data.防具临界点 != -1)
            {
                Data.防具临界点 = -1;
                Data.Arm.armature.GetSlot("防具").displayIndex = -1;
                Data.防具 = "";
                if (断肢音效.Count > 0)
                {
                    AudioPlay.Play(断肢音效[Random.Range(0, 断肢音效.Count)]);           //播放防具脱落音效
                }
                if (飞物_铁桶.Count > 0)
                {
                    GameObject particle1 = Instantiate(掉落物, transform.position, Quaternion.identity);                                //铁桶消失效果生成
                    XG_效果_飞物 飞物 = particle1.GetComponent<XG_效果_飞物>();                                                      //获取XG_效果_飞物 飞物
                    飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_铁桶[Random.Range(0, 飞物_铁桶.Count)];                 //铁桶飞出效果
                    particle1.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);         //铁桶位置
                    飞物.落点Y = transform.position.y;                                                                             //铁桶消失地面深度
                    飞物.X速度 = Random.Range(-6.0f, 6.0f);                                                                        //随机左右飞行
                    飞物.Y速度 = Random.Range(4.0f, 8.0f);                                                                         //随机上下飞行
                    飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);                           //同角色大小
                    飞物.影子.localScale = new Vector2(Data.尺寸 * 12 , Data.尺寸 * 4);                                              //角色影子大小
                }
            }


        }
    }

    //攻击函数
    private void 攻击()
    {
        // Acts only above the critical point; a corpse that still has a target neither attacks nor
        // switches to stand.
        if (Data.目标 && Data.生命值 > Data.生命值临界点)
        {
            // A unit barred from attacking idles in stand but keeps its target.
            if (Data.无法攻击)
            {
                if (Data.当前动画 != "stand")
                {
                    播放动画 = "";
                    Data.当前动画 = "stand";
                }
            }
            else
            {
                if (Data.当前动画 != "attack")
                {
                    播放动画 = "";
                    Data.当前动画 = "attack";
                }

                // Only the owner's copy sends damage, and it does so every frame. At 60 frames per
                // second with all factors 1, 攻击力 100 sends about 1.67 per frame.
                if (photonView.IsMine)
                {
                    Send传递参数.伤害响应(
                    Data.目标,
                    攻击力 * Data.攻击力倍数 * Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed,   //伤害 
                    武器类型,
                    伤害类型,                   //攻击类型
                    false,                      //生效类型
                    gameObject);                //攻击者
                }
            }
        }
    }

    //移动函数
    private void 移动()
    {
        // Being blocked mid-walk requests stand; 动画切换 applies it on the next frame.
        if (播放动画 == "walk" && Data.无法移动)
        {
            Data.当前动画 = "stand";
        }

        // Translates only on the owner's copy and only while walk is the faded-in state. For
        // example, 移动速率 1, 方向 -1, all speeds 1 and deltaTime 0.02 move x by -0.02 per frame.
        if (播放动画 == "walk" && photonView.IsMine)
        {
            transform.Translate(new Vector2(移动速率, 0) * Data.方向 * 移动速度 * Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);
        }
    }

    //自定义事件函数
    private void 自定义事件(string type, EventObject eventObject)
    {
        string 命令名字 = eventObject.name;

        switch (命令名字)
        {
            // Plays a sound only when the swing still has a target and the attacker is above the
            // critical point.
            case "ATTACK":                //攻击临界点
                if (Data.目标 && Data.生命值 > Data.生命值临界点 && 攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);                  //播放攻击音效
                }
                break;

            case "WALK_1":                //移动速率
                移动速率 = 0.2f;
                break;

            case "WALK_0":                //移动速率
                移动速率 = 0.0f;
                break;

            case "WALK_2":                //移动速率
                移动速率 = 1f;
                break;

            case "WALK_END":              //移动结束
                移动中 = false;
                break;

            case "DEATH_DD":              //地面碰撞判断
                if (倒地音效.Count > 0)
                {
                    AudioPlay.Play(倒地音效[Random.Range(0, 倒地音效.Count)]);
                }
                break;

            // PhotonNetwork.Destroy removes the networked object on all clients; non-owner copies
            // do nothing here.
            case "DEATH":                 //消除
                if (photonView.IsMine)
                {
                    PhotonNetwork.Destroy(gameObject);
                }
                break;

        }
    }

    //判断目标
    private bool 判断目标(Data_主属性_单位 data)
    {
        // Checks run in order, and each is skipped once an earlier one fails. The result is true
        // only for a living, solid unit of another 阵营, with a ground, floating or low collision
        // type, inside the range box.
        bool 结果 = true;

        if (结果)
        {
            if (data.生命值 <= 0 || data.非实体)
            {
                结果 = false;
            }
        }

        if (结果 && data.阵营 == Data.阵营)
        {
            结果 = false;
        }

        if (结果)
        {
            if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮")
            {
                结果 = false;
            }
        }

        if (结果)
        {
            if (!(Mathf.Abs(data.transform.position.x - transform.position.x) < 射程 + data.X体积))
            {
                结果 = false;
            }
        }

        if (结果)
        {
            // Vertical reach is fixed at 1 plus the candidate's Y体积, independent of 射程.
            if (!(Mathf.Abs(data.transform.position.y - transform.position.y) < 1 + data.Y体积))
            {
                结果 = false;
            }
        }

        return 结果;
    }

    //判断距离
    private bool 距离比较(Data_主属性_单位 data)
    {
        bool 结果 = true;

        if (Data.目标)
        {
            if (结果)
            {
                // A candidate wins only if its x distance plus its width is strictly smaller than
                // the current target's distance plus the target's own width. With no current
                // target every candidate passes.
                if (!(Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 < Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积))
                {
                    结果 = false;
                }
            }
        }

        return 结果;
    }
}
