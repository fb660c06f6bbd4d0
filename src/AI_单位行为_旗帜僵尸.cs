/*
 * Drives one melee unit that also speeds up its own side on a timer. At Start the unit joins its
 * faction's shared list, schedules a repeating target search over the opposing list and subscribes
 * to DragonBones frame events. Each Update runs a fixed chain of steps that share state through
 * Data: steps request an animation by writing Data.当前动画, and 动画切换 starts it when it differs from
 * 播放动画. Frame events set walking step speed, play sounds and destroy the object when the death
 * animation ends. As health passes two thresholds, the arm and then the head are hidden and thrown
 * as debris, and a 路障 armour slot changes its sprite as armour health falls.
 */
using DragonBones;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AI_单位行为_旗帜僵尸 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public float 攻击力 = 100;
    public float 射程 = 1f;
    public string 武器类型 = "近战";
    public string 伤害类型 = "啃咬";
    /// <summary>
    /// Accumulates scaled time until it reaches 激励冷却上限, then resets to 0; a starting value at or
    /// above the limit makes the buff fire on the first eligible frame.
    /// </summary>
    public float 激励冷却 = 2.5f;
    public float 激励冷却上限;
    /// <summary>
    /// Set only by WALK_ frame events, so walking speed follows the step phase of the walk clip.
    /// </summary>
    public float 移动速率;
    public float 移动速度 = 1f;
    public bool 移动中;
    public bool 闲置移动 = true;
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 断肢音效 = new List<AudioClip>();
    public List<AudioClip> 倒地音效 = new List<AudioClip>();
    /// <summary>
    /// Name of the clip last started; clearing it to "" makes 动画切换 restart a clip even when its
    /// name is unchanged.
    /// </summary>
    public string 播放动画;
    public List<Sprite> 飞物_胳膊 = new List<Sprite>();
    public List<Sprite> 飞物_头部 = new List<Sprite>();
    public List<Sprite> 飞物_路障 = new List<Sprite>();
    public GameObject 掉落物;

    void Start()
    {
        Data_主属性_游戏主属性 DTGame = Find.DT游戏主属性();
        // Initial delay is the shared 搜索数, which grows by one frame time per spawn and wraps to 0
        // past 搜索间隔, so units search at staggered moments. Example: interval 0.5, 搜索数 0.48,
        // deltaTime 0.03 gives 0.51, which wraps to 0.
        InvokeRepeating("搜索目标", DTGame.搜索数, DTGame.搜索间隔);
        DTGame.搜索数 += Time.deltaTime;
        if (DTGame.搜索数 > DTGame.搜索间隔) DTGame.搜索数 = 0;

        if (Data.阵营 == 1)
        {
            // 序号 is the list index at registration and breaks ties in draw order; a unit whose 阵营
            // is neither 1 nor 2 is never registered or searched.
            Data.序号 = DTGame.单位集1.Count;
            DTGame.单位集1.Add(gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = DTGame.单位集2.Count;
            DTGame.单位集2.Add(gameObject);
        }

        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, this.自定义事件);
    }

    // Update is called once per frame
    void Update()
    {
        // 闲置移动切换 and 攻击 write Data.当前动画 after 动画切换 has run, so the clips they request start on the
        // following frame.
        重定义目标();
        闲置移动切换();
        尸体损耗();
        动画切换();
        动画速度();
        动画深度();
        移动();
        攻击();
        激励();
        临界点();
    }

    void 闲置移动切换()
    {
        // Walks only with no target and while above the critical health.
        if (闲置移动 && !Data.无法移动 && Data.生命值 > Data.生命值临界点 && !Data.目标 && Data.当前动画 != "walk")
        {
            播放动画 = "";
            Data.当前动画 = "walk";
        }
    }

    void 重定义目标()
    {
        // Retargets as soon as the current target dies instead of waiting for the next scheduled
        // search.
        if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0) 搜索目标();
    }

    void 尸体损耗()
    {
        // Below the critical point health drains 20 per second scaled by game speed, so a headless
        // unit always reaches 0 and starts its death clip.
        if (Data.生命值 <= Data.生命值临界点) Data.生命值 -= 20 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
    }

    void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            // Count of clip variants per animation; Random.Range with ints excludes the upper
            // bound, so walk picks walk0 or walk1 (walk_t0 or walk_t1 when holding an item), and
            // an unknown name gives Range(0, 0), which returns 0.
            int 动画数量 = 0;
            switch (播放动画)
            {
                case "stand":
                    动画数量 = 1;
                    break;
                case "walk":
                    动画数量 = 2;
                    break;
                case "attack":
                    动画数量 = 1;
                    break;
                case "death":
                    动画数量 = 1;
                    break;
            }
            动画数量 = UnityEngine.Random.Range(0, 动画数量);

            // SameLayerAndGroup fades out the clip already playing in the same layer and group, so
            // only one action runs at a time.
            if (Data.手持物品) Data.Arm.animation.FadeIn(播放动画 + "_t" + 动画数量, -1, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
            else Data.Arm.animation.FadeIn(播放动画 + 动画数量, -1, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }
    }

    void 动画速度()
    {
        // Recomputed every frame with a fresh random factor, so playback speed jitters around the
        // scaled rate; attack scales by 攻击速度, the others by 移动速度.
        switch (播放动画)
        {
            case "stand":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "walk":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "death":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }

    void 动画深度()
    {
        // Lower y draws in front, x adds a smaller term and 序号 breaks ties; x is cast before
        // multiplying. Example: y 2, x 3.7, 序号 4 gives -100 + 15 + 4 = -81.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }

    void 搜索目标()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            // Drops a target that has died or left range before looking for a replacement.
            if (Data.目标 && !判断目标(Data.目标.GetComponent<Data_主属性_单位>())) Data.目标 = null;
            List<GameObject> 搜索集 = new List<GameObject>();
            if (Data.阵营 == 1) 搜索集 = Find.DT游戏主属性().单位集2;
            if (Data.阵营 == 2) 搜索集 = Find.DT游戏主属性().单位集1;

            // A candidate replaces the target only when it is valid and nearer by edge distance,
            // so the loop ends on the nearest valid enemy; destroyed entries fail the Unity null
            // check and are skipped.
            for (int i = 0; i < 搜索集.Count; i++)
            {
                if (搜索集[i])
                {
                    Data_主属性_单位 data = 搜索集[i].GetComponent<Data_主属性_单位>();
                    if (判断目标(data) && 距离比较(data)) Data.目标 = 搜索集[i];
                }
            }
        }
    }

    void 临界点()
    {
        // First threshold lies halfway between maximum and critical health. Example: maximum 270,
        // critical 90 gives 180 * 0.5 + 90 = 180; 临界点 stops it firing twice.
        if (Data.生命值 < (Data.生命值上限 - Data.生命值临界点) * 0.5f + Data.生命值临界点 && Data.临界点 < 1)
        {
            Data.临界点 = 1;
            // Hidden slots get displayIndex -1 and displayController "none" so animation timelines
            // do not turn them back on.
            Data.Arm.armature.GetSlot("右胳膊").displayIndex = 1;
            Slot 右小胳膊 = Data.Arm.armature.GetSlot("右小胳膊");
            右小胳膊.displayIndex = -1;
            右小胳膊.displayController = "none";
            Slot 右手 = Data.Arm.armature.GetSlot("右手");
            右手.displayIndex = -1;
            右手.displayController = "none";

            if (断肢音效.Count > 0) AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
            if (飞物_胳膊.Count > 0)
            {
                // Debris starts above the unit and falls to 落点Y, the unit's own y, with a random
                // sideways speed; sprite and shadow scale with 尺寸 and face along 方向.
                GameObject 飞物obj = Instantiate(掉落物, transform.position, Quaternion.identity);
                XG_效果_飞物 飞物 = 飞物obj.GetComponent<XG_效果_飞物>();
                飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_胳膊[UnityEngine.Random.Range(0, 飞物_胳膊.Count)];
                飞物obj.transform.position = new Vector2(transform.position.x, transform.position.y + 2 * Data.尺寸);
                飞物.落点Y = transform.position.y;
                飞物.X速度 = UnityEngine.Random.Range(-6f, 6f);
                飞物.Y速度 = UnityEngine.Random.Range(0f, 2f);
                飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                飞物.影子.localScale = new Vector2(Data.尺寸 * 6, Data.尺寸 * 3);
            }
        }

        if (Data.生命值 <= Data.生命值临界点 && Data.临界点 < 2)
        {
            // Zeroing armour health here makes the 路障 branch below remove the armour in this same
            // call.
            Data.防具生命值 = 0;
            Data.临界点 = 2;
            Slot 头部 = Data.Arm.armature.GetSlot("头部");
            头部.displayIndex = -1;
            头部.displayController = "none";
            Slot 嘴 = Data.Arm.armature.GetSlot("嘴");
            嘴.displayIndex = -1;
            嘴.displayController = "none";

            if (断肢音效.Count > 0) AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
            if (飞物_头部.Count > 0)
            {
                GameObject 飞物obj = Instantiate(掉落物, transform.position, Quaternion.identity);
                XG_效果_飞物 飞物 = 飞物obj.GetComponent<XG_效果_飞物>();
                飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_头部[UnityEngine.Random.Range(0, 飞物_头部.Count)];
                飞物obj.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);
                飞物.落点Y = transform.position.y;
                飞物.X速度 = UnityEngine.Random.Range(-6f, 6f);
                飞物.Y速度 = UnityEngine.Random.Range(4f, 8f);
                飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                飞物.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
            }            
        }

        // The DEATH frame event at the end of this clip destroys the object.
        if (Data.生命值 <= 0 && Data.当前动画 != "death")
        {
            播放动画 = "";
            Data.当前动画 = "death";
        }

        if (Data.防具 == "路障")
        {
            // Armour sprite follows thirds of its maximum: at least 66% shows display 0, 33% to
            // 66% display 1, below 33% display 2; 防具临界点 stops each stage reapplying every frame.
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
            // At zero the slot is hidden and 防具 is cleared, so this whole block stops running
            // afterwards.
            if (Data.防具生命值 <= 0 && Data.防具临界点 != -1)
            {
                Data.防具临界点 = -1;
                Data.Arm.armature.GetSlot("防具").displayIndex = -1;
                Data.防具 = "";

                if (断肢音效.Count > 0) AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
                if (飞物_路障.Count > 0)
                {
                    GameObject 飞物obj = Instantiate(掉落物, transform.position, Quaternion.identity);
                    XG_效果_飞物 飞物 = 飞物obj.GetComponent<XG_效果_飞物>();
                    飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_路障[UnityEngine.Random.Range(0, 飞物_路障.Count)];
                    飞物obj.transform.position = new Vector2(transform.position.x, transform.position.y + 4.4f * Data.尺寸);
                    飞物.落点Y = transform.position.y;
                    飞物.X速度 = UnityEngine.Random.Range(-6f, 6f);
                    飞物.Y速度 = UnityEngine.Random.Range(4f, 8f);
                    飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                    飞物.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
                }
            }
        }
    }

    void 攻击()
    {
        // Damage is applied every frame scaled by frame time rather than once per swing; the
        // ATTACK event only plays sound. Example: 攻击力 100 with all multipliers 1 deals 100 per
        // second.
        if (Data.目标 && Data.生命值 > Data.生命值临界点)
        {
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
                Send传递参数.伤害响应(Data.目标, 攻击力 * Data.攻击力倍数 * Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed, 武器类型, 伤害类型, false, gameObject);
            }
        }
    }

    void 激励()
    {
        if(Data.生命值 > Data.生命值临界点)
        {
            // Sends the buff to every live unit in its own faction list, itself included, and
            // stops once health falls to the critical point.
            if (激励冷却 >= 激励冷却上限)
            {
                激励冷却 = 0;
                List<GameObject> 搜索集 = new List<GameObject>();
                if (Data.阵营 == 1) 搜索集 = Find.DT游戏主属性().单位集1;
                if (Data.阵营 == 2) 搜索集 = Find.DT游戏主属性().单位集2;

                for (int i = 0; i < 搜索集.Count; i++)
                {
                    if (搜索集[i]) Send传递参数.状态附加响应(搜索集[i], "旗帜僵尸加速", 1.5f);
                }
            }
            else 激励冷却 += Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
    }

    void 移动()
    {
        // A blocked walker switches to stand; 动画切换 sees the change on the next frame.
        if (播放动画 == "walk" && Data.无法移动) Data.当前动画 = "stand";
        // Step length comes from 移动速率, so movement pauses whenever the walk clip's WALK_0 event
        // has set it to 0.
        if (播放动画 == "walk") transform.Translate(new Vector2(移动速率, 0) * Data.方向 * 移动速度 * Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);
    }

    void 自定义事件(string type, EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "WALK_0":
                移动速率 = 0;
                break;
            case "WALK_1":
                移动速率 = 0.2f;
                break;
            case "WALK_2":
                移动速率 = 1f;
                break;
            case "WALK_END":
                移动中 = false;
                break;
            case "ATTACK":
                if (Data.目标 && Data.生命值 > Data.生命值临界点 && 攻击音效.Count > 0) AudioPlay.Play(攻击音效[UnityEngine.Random.Range(0, 攻击音效.Count)]);
                break;
            case "DEATH_DD":
                if (倒地音效.Count > 0) AudioPlay.Play(倒地音效[UnityEngine.Random.Range(0, 倒地音效.Count)]);
                break;
            case "DEATH":
                Destroy(gameObject);
                break;
        }
    }

    bool 判断目标(Data_主属性_单位 data)
    {
        bool 开关 = true;
        // A target must be alive, not 非实体, of type 地面, 浮空 or 低矮, within 射程 plus its X体积
        // horizontally and 1 plus its Y体积 vertically. Example: 射程 1, X体积 0.5: a gap of 1.4 passes,
        // 1.6 fails.
        if (开关 && (data.生命值 <= 0 || data.非实体)) 开关 = false;
        if (开关 && data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮") 开关 = false;
        if (开关 && !(Mathf.Abs(data.transform.position.x - transform.position.x) < (射程 + data.X体积))) 开关 = false;
        if (开关 && !(Mathf.Abs(data.transform.position.y - transform.position.y) < (1f + data.Y体积))) 开关 = false;
        return 开关;
    }

    bool 距离比较(Data_主属性_单位 data)
    {
        bool 开关 = true;
        // With no current target any candidate passes the comparison.
        if (Data.目标)
        {
            // Each distance adds that unit's own width, so this compares edge distances along x.
            if (开关 && !(Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 < Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积)) 开关 = false;
        }
        return 开关;
    }
}
