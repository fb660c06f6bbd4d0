/*
 * Drives a zombie unit frame by frame. With no target it walks along its facing direction. It
 * damages the nearest valid enemy continuously once one is in reach. It sheds an arm, then its
 * head, and separately its armour as health thresholds are crossed. Start schedules 搜索目标 by name
 * through InvokeRepeating, registers the unit in its faction list and hooks DragonBones frame
 * events into 自定义事件. In Update, the decision steps set Data.当前动画, 动画切换 fades in the matching clip
 * when that differs from 播放动画, and movement and damage follow the state. Frame events from the
 * clips set the step speed, play sounds and destroy the object at the end of the death clip.
 */
using UnityEngine;
using System.Collections.Generic;
using DragonBones;

public class AI_单位行为_报纸僵尸 : MonoBehaviour
{
    #region 参数
    public Data_主属性_单位 Data;

    /// <summary>
    /// Step speed set by WALK_ frame events (0, 0.2 or 1), so movement pulses with the walk cycle
    /// instead of staying constant.
    /// </summary>
    public float 移动速率;
    public bool 移动中;
    /// <summary>
    /// When false, 闲置移动切换 never starts the walk animation.
    /// </summary>
    public bool 闲置移动 = true;

    public float 攻击力 = 100;
    /// <summary>
    /// Horizontal reach, added to the target's X体积 in 判断目标; the vertical reach there is a fixed 1
    /// plus Y体积.
    /// </summary>
    public float 射程=2;

    public string 武器类型="近战";
    public string 伤害类型="啃咬";

    public float 移动速度 = 1.75f;

    /// <summary>
    /// Name of the animation last faded in. Setting it to an empty string forces 动画切换 to fade in
    /// 当前动画 again on its next run.
    /// </summary>
    public string 播放动画 ;
    #endregion
    #region 组件
    public List<AudioClip> 攻击音效  = new List<AudioClip>();
    public List<AudioClip> 断肢音效 = new List<AudioClip>();
    public List<AudioClip> 倒地音效 = new List<AudioClip>();
    public List<Sprite> 飞物_胳膊 = new List<Sprite>();
    public List<Sprite> 飞物_头部 = new List<Sprite>();
    public List<Sprite> 飞物_眼镜 = new List<Sprite>();
    public List<Sprite> 飞物_路障 = new List<Sprite>();
    public List<Sprite> 飞物_铁桶 = new List<Sprite>();
    public GameObject 掉落物;
    #endregion
    void Start()
    {
        Data_主属性_游戏主属性 GameData = Find.DT游戏主属性();
        // The call names the method as a string, so renaming 搜索目标 breaks the schedule. The first
        // call waits the shared 搜索数, and later calls repeat every 搜索间隔.
        InvokeRepeating("搜索目标", GameData.搜索数, GameData.搜索间隔);

        // Each Start advances the shared 搜索数 by one frame's time and wraps it to 0 past 搜索间隔, so
        // successive units get different first-search delays.
        GameData.搜索数 += Time.deltaTime;
        if (GameData.搜索数 > GameData.搜索间隔)
        {
            GameData.搜索数 = 0f;
        }

        if (Data.阵营 == 1)
        {
            Data.序号 = GameData.单位集1.Count;
            GameData.单位集1.Add(this.gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = GameData.单位集2.Count;
            GameData.单位集2.Add(this.gameObject);
        }
        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, 自定义事件);
    }
    void Update()
    {
        // Order matters: the target and idle decisions set 当前动画 before 动画切换 reads it. 临界点 runs
        // last, so a switch to death is faded in on the next frame.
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
    void 闲置移动切换()
    {
        //IDLE切换
        if (闲置移动 == true && Data.无法移动 == false && Data.生命值 > Data.生命值临界点 && !Data.目标 && Data.当前动画 != "walk")
        {
            // Clearing 播放动画 makes sure 动画切换 fades in the walk clip.
            播放动画 = "";
            Data.当前动画 = "walk";
        }
    }
    /// <summary>
    /// Searches again at once when the current target dies, instead of waiting for the next
    /// scheduled search.
    /// </summary>
    void 重定义目标()
    {
        //重定义目标
        if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
        {
            搜索目标();
        }
    }
    void 尸体损耗()
    {
        //尸体损耗
        if (Data.生命值 <= Data.生命值临界点)
        {
            // Below the critical point, health drains at 20 per second times GameSpeed until 临界点
            // sees 0 and starts the death clip; e.g. starting 20 above zero, death begins after
            // about one second at GameSpeed 1.
            Data.生命值 -= 20 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
    }
    void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            // num is the number of clip variants per animation. Random.Range with int bounds
            // excludes the upper bound, so walk picks variant 0 or 1 and the others get 0. An
            // unlisted name keeps num at 0, and Range(0, 0) returns 0.
            int num = 0;
            switch (播放动画)
            {
                case "stand":
                    num = 1;
                    break;
                case "walk":
                    num = 2;
                    break;
                case "attack":
                    num = 1;
                    break;
                case "death":
                    num = 1;
                    break;
            }

            num = Random.Range(0, num);

            // Clip names are the animation name plus the variant, with _t inserted while an item
            // is held: walk variant 1 becomes walk_t1 or walk1.
            if (Data.手持物品)
            {
                Data.Arm.animation.FadeIn(播放动画 + "_t"+num, -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);//创建混合动画
            }
            else
            {
                Data.Arm.animation.FadeIn(播放动画 + num, -1f, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);//创建混合动画
            }
        }
    }
    void 动画速度()
    {
        // The time scale is re-rolled every frame within the given range, then scaled by 全局速度,
        // GameSpeed, and 移动速度, or by 攻击速度 for attack.
        switch (播放动画)
        {
            case "stand":
                Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "walk":
                Data.Arm.animation.timeScale = Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "death":
                Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        // Lower y draws in front. y is scaled by 50 before truncation, x is truncated before the
        // ×5, and 序号 separates units at the same spot; e.g. y 1.23, x 3.7 and 序号 2 give -61 + 15 +
        // 2 = -44.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 +  Data.序号;
    }
    void 搜索目标()
    {
        // Skips the search while GameSpeed is 0 or less, which keeps the current target.
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            if (Data.目标)
            {
                // A target that no longer passes 判断目标 is dropped before the scan.
                if (!判断目标(Data.目标.GetComponent<Data_主属性_单位>()))
                {
                    Data.目标 = null;
                }
            }
            List<GameObject> 当前组 = new List<GameObject>();
            // Faction 1 scans 单位集2 and faction 2 scans 单位集1; any other faction scans an empty
            // list.
            if(Data.阵营 == 1)
            {
                当前组 = Find.DT游戏主属性().单位集2;
            }
            if (Data.阵营 == 2)
            {
                当前组 = Find.DT游戏主属性().单位集1;
            }

            for (int i = 0; i < 当前组.Count; i++)
            {
                // Destroyed units stay in the list; Unity's overloaded null check skips them.
                if (当前组[i])
                {
                    Data_主属性_单位 Target_DT = 当前组[i].GetComponent<Data_主属性_单位>();
                    if (判断目标(Target_DT))
                    {
                        // 距离比较 compares against the target chosen so far, so after the loop
                        // Data.目标 holds the nearest valid unit, and the earlier pick wins a tie.
                        if (距离比较(Target_DT))
                        {
                            Data.目标 = 当前组[i];
                        }
                    }
                }
            }
        }
    }

    void 临界点()
    {
        // Stage 1 triggers halfway between the critical point and the cap; e.g. cap 270 and
        // critical point 90 give (270 - 90) × 0.5 + 90 = 180. Data.临界点 only rises, so the effects
        // of each stage run once.
        if (Data.生命值 < (Data.生命值上限 - Data.生命值临界点) * 0.5f + Data.生命值临界点)
        {
            if (Data.临界点 < 1)
            {
                Data.临界点 = 1;
                // Swaps the upper-arm frame and hides the forearm and hand. Setting
                // displayController to none detaches these slots from animation display control,
                // so the clips do not bring the parts back.
                Data.Arm.armature.GetSlot("右胳膊").displayIndex = 1;
                DragonBones.Slot 斷_右小胳膊 = Data.Arm.armature.GetSlot("右小胳膊");
                斷_右小胳膊.displayIndex = -1;
                斷_右小胳膊.displayController = "none";
                DragonBones.Slot 斷_右手 = Data.Arm.armature.GetSlot("右手");
                斷_右手.displayIndex = -1;
                斷_右手.displayController = "none";
                if (断肢音效.Count > 0)
                {
                    AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
                }

                if (飞物_胳膊.Count > 0)
                {
                    GameObject FX = Instantiate(掉落物, transform.position, Quaternion.identity);
                    XG_效果_飞物 FX_脚本 = FX.GetComponent<XG_效果_飞物>();
                    FX_脚本.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_胳膊[UnityEngine.Random.Range(0, 飞物_胳膊.Count)];
                    // The arm piece starts 2 × 尺寸 above the unit, gets a small upward speed of 0
                    // to 2, and lands back at the unit's y.
                    FX.transform.position = new Vector2(transform.position.x, transform.position.y + 2*Data.尺寸);
                    FX_脚本.落点Y = transform.position.y;
                    FX_脚本.X速度 = UnityEngine.Random.Range(-6f, 6f);
                    FX_脚本.Y速度 = UnityEngine.Random.Range(0f, 2f);
                    FX_脚本.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                    FX_脚本.影子.localScale = new Vector2(Data.尺寸 * 6, Data.尺寸 * 3);
                }
            }
        }



        if (Data.生命值 <= Data.生命值临界点)
        {
            if (Data.临界点 < 2)
            {
                Data.临界点 = 2;
                // Zeroing armour health here makes the 路障 or 铁桶 check below drop that armour in
                // this same call.
                Data.防具生命值 = 0;
                DragonBones.Slot 斷_头部 = Data.Arm.armature.GetSlot("头部");
                斷_头部.displayIndex = -1;
                斷_头部.displayController = "none";
                DragonBones.Slot 斷_眼镜 = Data.Arm.armature.GetSlot("眼镜");
                斷_眼镜.displayIndex = -1;
                斷_眼镜.displayController = "none";
                DragonBones.Slot 斷_嘴 = Data.Arm.armature.GetSlot("嘴");
                斷_嘴.displayIndex = -1;
                斷_嘴.displayController = "none";
                if (断肢音效.Count > 0)
                {
                    AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
                }
                if (飞物_头部.Count > 0)
                {
                    GameObject FX = Instantiate(掉落物, transform.position, Quaternion.identity);
                    XG_效果_飞物 FX_脚本 = FX.GetComponent<XG_效果_飞物>();
                    FX_脚本.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_头部[UnityEngine.Random.Range(0, 飞物_头部.Count)];
                    FX.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);
                    FX_脚本.落点Y = transform.position.y;
                    FX_脚本.X速度= UnityEngine.Random.Range(-6f, 6f);
                    FX_脚本.Y速度 = UnityEngine.Random.Range(4f, 8f);
                    FX_脚本.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                    FX_脚本.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
                }
                if (飞物_眼镜.Count > 0)
                {
                    GameObject FX = Instantiate(掉落物, transform.position, Quaternion.identity);
                    XG_效果_飞物 FX_脚本 = FX.GetComponent<XG_效果_飞物>();
                    FX_脚本.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_眼镜[UnityEngine.Random.Range(0, 飞物_眼镜.Count)];
                    FX.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);
                    FX_脚本.落点Y = transform.position.y;
                    FX_脚本.X速度 = UnityEngine.Random.Range(-6f, 6f);
                    FX_脚本.Y速度 = UnityEngine.Random.Range(4f, 8f);
                    FX_脚本.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                    FX_脚本.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
                }
            }
        }

        // Health at 0 starts the death clip; the object is removed later, by the DEATH frame
        // event.
        if (Data.生命值 <= 0)
        {
            if (Data.当前动画 != "death")
            {
                播放动画 = "";
                Data.当前动画 = "death";
            }
        }

        //防具判定
        if (Data.防具 == "路障")
        {
            // The 路障 uses frames 0 to 2 of the 防具 slot, in thirds of its cap; e.g. cap 370 and
            // health 200 lie in [122.1, 244.2) and show frame 1. 防具临界点 keeps the slot from being
            // set again every frame.
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.66f)
            {
                if (Data.防具临界点 != 1)
                {
                    Data.防具临界点 = 1;
                    Data.Arm.armature.GetSlot("防具").displayIndex = 0;
                }
            }
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.33f && Data.防具生命值 < Data.防具生命值上限 * 0.66f)
            {
                if (Data.防具临界点 != 2)
                {
                    Data.防具临界点 = 2;
                    Data.Arm.armature.GetSlot("防具").displayIndex = 1;
                }
            }
            if (Data.防具生命值 < Data.防具生命值上限 * 0.33f)
            {
                if (Data.防具临界点 != 3)
                {
                    Data.防具临界点 = 3;
                    Data.Arm.armature.GetSlot("防具").displayIndex = 2;
                }
            }

            // At 0, the below-0.33 branch above has just set frame 2. This branch then hides the
            // slot and clears 防具, so the armour drops once and no later frame enters these checks.
            if (Data.防具生命值 <= 0)
            {
                if (Data.防具临界点 != -1)
                {
                    Data.防具临界点 = -1;
                    Data.Arm.armature.GetSlot("防具").displayIndex = -1;
                    Data.防具 = "";
                    if (断肢音效.Count > 0)
                    {
                        AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
                    }
                    if (飞物_路障.Count > 0)
                    {
                        GameObject FX = Instantiate(掉落物, transform.position, Quaternion.identity);
                        XG_效果_飞物 FX_脚本 = FX.GetComponent<XG_效果_飞物>();
                        FX_脚本.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_路障[UnityEngine.Random.Range(0, 飞物_路障.Count)];
                        FX.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f*Data.尺寸);
                        FX_脚本.落点Y = transform.position.y;
                        FX_脚本.X速度 = UnityEngine.Random.Range(-6f, 6f);
                        FX_脚本.Y速度 = UnityEngine.Random.Range(4f, 8f);
                        FX_脚本.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                        FX_脚本.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
                    }
                }
            }
        }
        if (Data.防具 == "铁桶")
        {

            // The 铁桶 shares the 防具 slot and uses frames 3 to 5, with the same thirds.
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.66f)
            {
                if (Data.防具临界点 != 1)
                {
                    Data.防具临界点 = 1;
                    Data.Arm.armature.GetSlot("防具").displayIndex = 3;
                }
            }
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.33f && Data.防具生命值 < Data.防具生命值上限 * 0.66f)
            {
                if (Data.防具临界点 != 2)
                {
                    Data.防具临界点 = 2;
                    Data.Arm.armature.GetSlot("防具").displayIndex = 4;
                }
            }
            if (Data.防具生命值 < Data.防具生命值上限 * 0.33f)
            {
                if (Data.防具临界点 != 3)
                {
                    Data.防具临界点 = 3;
                    Data.Arm.armature.GetSlot("防具").displayIndex = 5;
                }
            }
            if (Data.防具生命值 <= 0)
            {
                if (Data.防具临界点 != -1)
                {
                    Data.防具临界点 = -1;
                    Data.Arm.armature.GetSlot("防具").displayIndex = -1;
                    Data.防具 = "";
                    if (断肢音效.Count > 0)
                    {
                        AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
                    }

                    if (飞物_铁桶.Count > 0)
                    {
                        GameObject FX = Instantiate(掉落物, transform.position, Quaternion.identity);
                        XG_效果_飞物 FX_脚本 = FX.GetComponent<XG_效果_飞物>();
                        FX_脚本.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_铁桶[UnityEngine.Random.Range(0, 飞物_铁桶.Count)];
                        FX.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);
                        FX_脚本.落点Y = transform.position.y;
                        FX_脚本.X速度 = UnityEngine.Random.Range(-6f, 6f);
                        FX_脚本.Y速度 = UnityEngine.Random.Range(4f, 8f);
                        FX_脚本.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                        FX_脚本.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Acts only while a target exists and health is above the critical point. Damage is sent every
    /// frame scaled by Time.deltaTime, so 攻击力 is a per-second rate: 100 with every multiplier at 1
    /// deals 100 per second, about 1.67 per frame at 60 fps. The ATTACK frame event only plays the
    /// sound.
    /// </summary>
    void 攻击()
    {
        //攻击行为
        if (Data.目标 && Data.生命值 > Data.生命值临界点)
        {
            //不可攻击状态且现在不是stand则改为stand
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
                //可攻击状态且现在不是attack则改为attack
                if (Data.当前动画 != "attack")
                {
                    播放动画 = "";
                    Data.当前动画 = "attack";
                }

                //造成伤害
                Send传递参数.伤害响应(Data.目标, 攻击力 * Data.攻击力倍数 * Data.攻击速度 * Data.全局速度 * Time.deltaTime* Find.DT游戏主属性().GameSpeed, 武器类型, 伤害类型, false, this.gameObject);
            }
        }
    }
    void 移动()
    {
        // Switches to stand when movement is blocked. 播放动画 stays walk until the next 动画切换, so the
        // translate below still runs this frame.
        if(播放动画 == "walk" && Data.无法移动)
        {
            Data.当前动画 = "stand";
        }
        if (播放动画 == "walk")
        {
            // Holding an item keeps the base speed, and walking empty-handed is 1.25× faster. 方向
            // gives the sign of the step, and 移动速率 pulses with the walk clip's events.
            if (Data.手持物品)
            {
                transform.Translate(new Vector2(移动速率, 0) * Data.方向 * 移动速度 * Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);
            }
            else
            {
                transform.Translate(new Vector2(移动速率 * 1.25f, 0) * Data.方向 * 移动速度 * Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);
            }
        }
    }

    /// <summary>
    /// Handles DragonBones frame events by their name; names not listed here are ignored.
    /// </summary>
    void 自定义事件(string type, EventObject eventObject)
    {
        //获取动画数据
        switch (eventObject.name)
        {
            case "WALK_0":
                移动速率 = 0;
                break;
            case "WALK_1":
                移动速率 = 0.2f;
                break;
            case "WALK_2":
                移动速率 = 1;
                break;
            case "WALK_END":
                移动中 = false;
                break;
            case "ATTACK":
                // The attack sound plays only while a target exists and the unit is above its
                // critical health.
                if (Data.目标)
                {
                    if (Data.生命值 > Data.生命值临界点)
                    {
                        if (攻击音效.Count > 0)
                        {
                            AudioPlay.Play(攻击音效[UnityEngine.Random.Range(0, 攻击音效.Count)]);
                        }
                    }
                }
                break;
            case "DEATH_DD":
                if (倒地音效.Count > 0)
                {
                    AudioPlay.Play(倒地音效[UnityEngine.Random.Range(0, 倒地音效.Count)]);
                }
                break;
            case "DEATH":
                // The unit is destroyed only here, when the death clip reaches its DEATH event.
                Destroy(this.gameObject);
                break;
        }

    }

    /// <summary>
    /// A candidate is valid when it is alive, not 非实体, has a 碰撞类型 of 地面, 浮空 or 低矮, and lies within
    /// reach on both axes. E.g. 射程 2 and X体积 0.5 accept |dx| &lt; 2.5, and |dy| must stay below 1 +
    /// Y体积. Once I_R is false, the later checks are skipped.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data)
    {
        bool I_R = true;
        if (I_R)
        {
            if (data.生命值 <= 0 || data.非实体)
            {
                I_R = false;
            }
        }
        if (I_R)
        {
            if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮"))
            {
                I_R = false;
            }
        }
        if (I_R)
        {
            if (Mathf.Abs(data.transform.position.x - transform.position.x) >= 射程 + data.X体积)
            {
                I_R = false;
            }
        }
        if (I_R)
        {
            if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 1 + data.Y体积)
            {
                I_R = false;
            }
        }
        return I_R;
    }

    /// <summary>
    /// Returns true when there is no target, or when the candidate's |dx| plus X体积 is strictly less
    /// than the current target's, so a tie keeps the current one. E.g. a candidate at dx 1.2 with
    /// volume 0.5 (1.7) beats a target at dx 1.5 with volume 0.3 (1.8).
    /// </summary>
    bool 距离比较(Data_主属性_单位 data)
    {
        bool I_R = true;
        if (Data.目标)
        {
            if (Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 >=
                Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积)
            {
                I_R = false;
            }
        }
        return I_R;
    }
}
