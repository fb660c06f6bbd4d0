/*
 * Runs a local, non-networked unit that bites the nearest enemy in front of it and, on a separate
 * long cooldown, can swallow a small 僵尸 whole. Start staggers the repeating 搜索目标 call across units
 * through the shared 搜索数2 and registers the unit in its side's list. 攻击 recharges both cooldowns
 * and starts "attack". Frame events from that clip deal damage, can switch the unit to "eat" and
 * zero the target's health; 攻击 then destroys the eaten object on a later frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_单位行为_大嘴花 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public float 攻击冷却;
    /// <summary>
    /// At unit speeds this refills in 0.2 seconds. It gates both target search and attacking.
    /// </summary>
    public float 攻击冷却上限 = 0.2f;
    public float 攻击力 = 50;
    public float 射程 = 6;
    /// <summary>
    /// Starts full, so the first swallow is available at once; at unit speeds a refill takes 25
    /// seconds.
    /// </summary>
    public float 吞噬冷却 = 25;
    public float 吞噬冷却上限 = 25;
    public string 武器类型 = "近战";
    public string 伤害类型 = "啃咬";
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 咀嚼音效 = new List<AudioClip>();
    public List<AudioClip> 吞咽音效 = new List<AudioClip>();
    public string 播放动画;
    public GameObject 治疗效果;

    void Start()
    {
        Data_主属性_游戏主属性 GM = Find.DT游戏主属性();
        // The first call is delayed by the shared 搜索数2. That value then grows by one frame's
        // deltaTime and wraps to 0 once past 搜索间隔2, which spreads the units' search times across
        // the interval.
        InvokeRepeating("搜索目标", GM.搜索数2, GM.搜索间隔2);
        GM.搜索数2 += Time.deltaTime;
        if (GM.搜索数2 > GM.搜索间隔2)
        {
            GM.搜索数2 = 0;
        }
        // A 阵营 other than 1 or 2 leaves the unit in neither list, with 序号 unchanged.
        if (Data.阵营 == 1)
        {
            Data.序号 = GM.单位集1.Count;
            GM.单位集1.Add(gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = GM.单位集2.Count;
            GM.单位集2.Add(gameObject);
        }
        Data.Arm.AddDBEventListener("frameEvent", 自定义事件);
        Data.当前动画 = "redy";
    }

    void Update()
    {
        重定义目标();
        动画切换();
        动画速度();
        动画深度();
        攻击();
        临界点();
    }
    void 重定义目标()
    {
        if (Data.目标 && Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
        {
            搜索目标();
        }
    }
    void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            // With integer bounds, Random.Range excludes the upper one, so Range(0, 1) returns 0
            // and every listed clip plays variant 0.
            int TEMP0 = 0;

            switch (播放动画)
            {
                case "redy":
                    TEMP0 = 1;
                    break;
                case "stand":
                    TEMP0 = 1;
                    break;
                case "attack":
                    TEMP0 = 1;
                    break;
                case "eat":
                    TEMP0 = 1;
                    break;
                case "sun":
                    TEMP0 = 1;
                    break;
            }

            TEMP0 = Random.Range(0, TEMP0);

            Data.Arm.animation.FadeIn(播放动画 + TEMP0);
        }
    }
    void 动画速度()
    {
        switch (播放动画)
        {
            case "redy":
                // A new random factor is drawn every frame, so playback speed jitters around the
                // scaled rate.
                Data.Arm.animation.timeScale = Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = Random.Range(0.8f, 1.2f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "eat":
                Data.Arm.animation.timeScale = Random.Range(0.8f, 1.2f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "sun":
                Data.Arm.animation.timeScale = Random.Range(0.8f, 1.2f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    void 搜索目标()
    {
        // Searching is gated on a full 攻击冷却 and on not eating. Skipping it while eating stops
        // 重定义目标 from replacing the swallowed target before 攻击 destroys it.
        if (Find.DT游戏主属性().GameSpeed > 0 && 攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "eat")
        {
            if (Data.目标 && 判断目标(Data.目标.GetComponent<Data_主属性_单位>()) == false)
            {
                Data.目标 = null;
            }

            // The shared list itself is assigned, not copied. Only the opposing side's list is
            // scanned.
            List<GameObject> TEMP0 = new List<GameObject>();
            if (Data.阵营 == 1)
            {
                TEMP0 = Find.DT游戏主属性().单位集2;
            }
            if (Data.阵营 == 2)
            {
                TEMP0 = Find.DT游戏主属性().单位集1;
            }

            // The loop has no break: each valid candidate that 距离比较 accepts replaces the target,
            // so the last one accepted remains.
            for (int i0 = 0; i0 < TEMP0.Count; i0++)
            {
                if (TEMP0[i0])
                {
                    Data_主属性_单位 data = TEMP0[i0].GetComponent<Data_主属性_单位>();

                    if (判断目标(data) && 距离比较(data))
                    {
                        Data.目标 = TEMP0[i0];
                    }
                }
            }
        }
    }
    void 临界点()
    {
        if (Data.生命值 <= 0)
        { Destroy(gameObject); }
    }
    void 攻击()
    {
        // While recharging, the 大嘴花冷却 status is reapplied every frame for 0.1, so it lapses soon
        // after the swallow is ready.
        if (吞噬冷却 < 吞噬冷却上限)
        {
            Send传递参数.状态附加响应(gameObject, "大嘴花冷却", 0.1f);
            吞噬冷却 += Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
        if (攻击冷却 < 攻击冷却上限)
        { 攻击冷却 += Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed; }


        // Nothing happens until the intro clip has finished.
        if (Data.目标 && 攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "redy")
        {
            if (Data.无法攻击 == true)
            {
                if (Data.当前动画 != "stand")
                {
                    播放动画 = "";
                    Data.当前动画 = "stand";
                }
            }
            else
            {
                // Reached on frames after the EAT event. The target, already at 0 health, is
                // destroyed and cleared.
                if (Data.当前动画 == "eat")
                {
                    Destroy(Data.目标);
                    Data.目标 = null;
                }
                else
                {
                    if (Data.当前动画 != "attack")
                    {
                        播放动画 = "";
                        Data.当前动画 = "attack";
                    }
                }
            }
        }
    }
    void 自定义事件(string type, DragonBones.EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);

                }
                if (Data.目标)
                {
                    // A normal bite deals 攻击力 × 攻击力倍数, for example 50 × 1 = 50.
                    Send传递参数.伤害响应(Data.目标, 攻击力 * Data.攻击力倍数, 武器类型, 伤害类型, false, gameObject);

                }
                break;
            case "REDY_ATTACK":
                // Rescans for the closest enemy, then strikes it for triple damage, for example 50
                // × 3 × 1 = 150.
                List<GameObject> TEMP0 = new List<GameObject>();
                if (Data.阵营 == 1)
                {
                    TEMP0 = Find.DT游戏主属性().单位集2;
                }
                if (Data.阵营 == 2)
                {
                    TEMP0 = Find.DT游戏主属性().单位集1;
                }

                for (int i0 = 0; i0 < TEMP0.Count; i0++)
                {
                    if (TEMP0[i0])
                    {
                        Data_主属性_单位 data = TEMP0[i0].GetComponent<Data_主属性_单位>();

                        if (判断目标(data) && 距离比较(data))
                        {
                            Data.目标 = TEMP0[i0];
                        }
                    }
                }
                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);

                }
                if (Data.目标)
                {
                    Send传递参数.伤害响应(Data.目标, 攻击力 * 3 * Data.攻击力倍数, 武器类型, 伤害类型, false, gameObject);

                }
                break;

            case "EAT_JJ":
                if (咀嚼音效.Count > 0)
                {
                    AudioPlay.Play(咀嚼音效[Random.Range(0, 咀嚼音效.Count)]);
                }
                // Heals only while eating: +100 per chew, capped at 生命值上限. For example, 950 of
                // 1000 becomes 1000.
                if (Data.当前动画 == "eat")
                {
                    Instantiate(治疗效果, transform.position, Quaternion.identity);
                    Data.生命值 += 100;
                    if (Data.生命值 > Data.生命值上限)
                    {
                        Data.生命值 = Data.生命值上限;
                    }
                }
                break;
            case "EAT_T":
                if (吞咽音效.Count > 0)
                {
                    AudioPlay.Play(吞咽音效[Random.Range(0, 吞咽音效.Count)]);
                }
                break;
            case "EAT":
                // Only a 僵尸 with 体型 ≤ 2 that is above its 生命值临界点 can be swallowed. Its health is
                // set to 0 at once, and 吞噬冷却 restarts from 0.
                if (吞噬冷却 >= 吞噬冷却上限)
                {
                    if (Data.目标)
                    {
                        Data_主属性_单位 data = Data.目标.GetComponent<Data_主属性_单位>();

                        if (data.植物类型 == "僵尸" && data.体型 <= 2 && data.生命值 > data.生命值临界点)
                        {
                            Data.当前动画 = "eat";
                            吞噬冷却 = 0;
                            data.生命值 = 0;
                        }

                    }
                }
                break;
            case "ATTACK_END":
                // Resetting here makes the next bite wait the full 攻击冷却上限 after the clip ends.
                攻击冷却 = 0;
                Data.当前动画 = "stand";
                break;
            case "EAT_END":
                Data.当前动画 = "stand";
                break;
            case "REDY":
                Data.当前动画 = "stand";
                break;
        }
    }
    bool 判断目标(Data_主属性_单位 data)
    {
        bool bo = true;
        if (bo)
        {
            // Uses 生命值临界点 rather than 0, excludes 伏地 units, and accepts only units on the side 方向
            // faces (larger x when 方向 > 0).
            if (data.生命值 <= data.生命值临界点 || (data.非实体))
            { bo = false; };
        }

        if (bo)
        { if (data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮") { } else { bo = false; } }
        if (bo)
        {
            if (Data.方向 > 0)
            {
                if (data.transform.position.x >= Data.transform.position.x) { } else { bo = false; }
            }
            else
            {
                if (data.transform.position.x <= Data.transform.position.x) { } else { bo = false; }
            }
        }
        if (bo)
        {
            if (Mathf.Abs(data.transform.position.x - transform.position.x) < 射程 + data.X体积) { } else { bo = false; };
        }
        if (bo)
        {
            if (Mathf.Abs(data.transform.position.y - transform.position.y) < 1 + data.Y体积) { } else { bo = false; };
        }

        return bo;
    }
    bool 距离比较(Data_主属性_单位 data)
    {
        // With no current target, any candidate wins. Otherwise the candidate must be closer by
        // gap plus width: for example, 3 + 0.5 = 3.5 beats 4 + 0.5 = 4.5. Obstacle status then
        // overrides distance: a non-obstacle target is never replaced by an obstacle, and an
        // obstacle target is always replaced by a non-obstacle.
        bool bo = true;
        if (Data.目标)
        {
            if (bo)
            {
                if (Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 < Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积) { } else { bo = false; };
            }
            if (Data.目标.GetComponent<Data_主属性_单位>().障碍物 == false && data.障碍物 == true)
            { bo = false; }
            if (Data.目标.GetComponent<Data_主属性_单位>().障碍物 && data.障碍物 == false)
            {
                bo = true;
            }
        }

        return bo;
    }
}
