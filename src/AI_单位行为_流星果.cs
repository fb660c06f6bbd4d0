/*
 * Drives a ranged unit of side 1 or 2 that, after its "redy" intro, launches a projectile each
 * time its cooldown fills and hands it the nearest valid enemy as its target. Start staggers a
 * repeating 搜索目标 call and registers the unit in its side's list. Update then revalidates the
 * target, syncs the clip, its speed and its sort order, and moves into "attack" when ready. The
 * frame events do the shooting: ATTACK re-searches and spawns the bullet, and ATTACK_END resets
 * the cooldown and returns to "stand". Health at or below zero destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_单位行为_流星果 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public float 攻击冷却上限 = 0.8f;
    public float 攻击力 = 25;
    public float 射程 = 100;
    public string 武器类型 = "射击";
    public string 伤害类型 = "物理";
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public float 攻击冷却;
    public string 播放动画;
    public GameObject 子弹;
    void Start()
    {
        var 全局 = Find.DT游戏主属性();
        // Each new unit takes the shared 搜索数2 as its first-call delay, then advances it by one
        // frame's time and wraps it to 0 once it passes 搜索间隔2. Units spawned on successive frames
        // therefore search at different offsets. Example: an interval of 0.5 and 0.02 s frames
        // give delays of 0, 0.02, 0.04 and so on.
        InvokeRepeating("搜索目标", 全局.搜索数2, 全局.搜索间隔2);
        全局.搜索数2 += Time.deltaTime;
        if (全局.搜索数2 > 全局.搜索间隔2)
        {
            全局.搜索数2 = 0;
        }
        if (Data.阵营 == 1)
        {
            Data.序号 = 全局.单位集1.Count;
            全局.单位集1.Add(gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = 全局.单位集2.Count;
            全局.单位集2.Add(gameObject);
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
        if (Data.目标)
        {
            // At zero or below; the search then rejects the dead target.
            if (Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
            {
                搜索目标();
            }
        }
    }
    void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            var 随机数 = 0;
            switch (播放动画)
            {
                case "redy":
                    随机数 = 1;
                    break;
                case "stand":
                    随机数 = 1;
                    break;
                case "attack":
                    随机数 = 1;
                    break;
            }
            // Integer Random.Range excludes the maximum, so each listed clip resolves to its "0"
            // variant, for example "attack0".
            随机数 = Random.Range(0, 随机数);
            Data.Arm.animation.FadeIn(播放动画 + 随机数, -1f, -1, 0, null, DragonBones.AnimationFadeOutMode.SameLayerAndGroup);
        }  
    }
    void 动画速度()
    {
        switch (播放动画)
        {
            case "redy":
                Data.Arm.animation.timeScale = Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = Random.Range(0.8f, 1.2f) * Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        // Lower y sorts in front and further right sorts higher. x is truncated before
        // multiplying, and 序号 separates units at the same spot.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    void 搜索目标()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            // Searching is skipped while cooling down or during the intro, so 重定义目标 only replaces
            // a dead target once the cooldown is full.
            if (攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "redy")
            {
                if (Data.目标)
                {
                    if (!判断目标(Data.目标.GetComponent<Data_主属性_单位>()))
                    {
                        Data.目标 = null;
                    }
                }
                List<GameObject> 目标 = new List<GameObject>();
                if (Data.阵营 == 1)
                {
                    目标 = Find.DT游戏主属性().单位集2;
                }
                if (Data.阵营 == 2)
                {
                    目标 = Find.DT游戏主属性().单位集1;
                }
                // There is no break, so every candidate is compared against the current best. The
                // loop ends on the unit with the smallest |dx| + X体积, and on a tie the earlier
                // unit stays.
                for (var 序号 = 0; 序号 < 目标.Count; 序号++)
                {
                    if (目标[序号])
                    {
                        var DT单位 = 目标[序号].GetComponent<Data_主属性_单位>();
                        if (判断目标(DT单位))
                        {
                            if (距离比较(DT单位))
                            {
                                Data.目标 = 目标[序号];
                            }
                        }
                    }
                }
            }
        }
    }
    void 临界点()
    {
        if (Data.生命值 <= 0)
        {
            Destroy(gameObject);
        }
    }
    void 攻击()
    {
        if (攻击冷却 < 攻击冷却上限)
        {
            // With 攻击速度, 全局速度 and GameSpeed all at 1, this adds real seconds, so the 0.8 limit
            // fills in 0.8 s. A GameSpeed of 0 freezes the cooldown.
            攻击冷却 += Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
        if (Data.目标)
        {
            if (Data.生命值 > Data.生命值临界点)
            {
                if (攻击冷却 >= 攻击冷却上限)
                {
                    if (Data.无法攻击)
                    {
                        if (Data.当前动画 != "stand")
                        {
                            // Clearing 播放动画 makes 动画切换 fade the new clip in on the next Update.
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
                // The cooldown is still full during the attack clip, because it resets only at
                // ATTACK_END. This search therefore runs, and the shot uses the current nearest
                // target.
                搜索目标();
                var 张大口 = Instantiate(子弹, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
                var DT子弹 = 张大口.GetComponent<Data_主属性_子弹>();
                DT子弹.高度 = Data.高度 + 1.6f * Data.尺寸;
                DT子弹.生命值 = 5;
                DT子弹.攻击力 = 攻击力 * Data.攻击力倍数;
                DT子弹.尺寸 = Data.尺寸 * 1.5f;
                DT子弹.阵营 = Data.阵营;
                if (Data.目标)
                {
                    DT子弹.目标 = Data.目标;
                }
                DT子弹.武器类型 = 武器类型;
                DT子弹.伤害类型 = 伤害类型;
                DT子弹.移动速度 = 30;
                // The flight direction is fixed at about (-0.894, 0.447) after normalizing and
                // does not depend on where the target is.
                DT子弹.移动方向 = new Vector2(-1, 0.5f).normalized;
                break;
            case "ATTACK_END":
                攻击冷却 = 0;
                Data.当前动画 = "stand";
                break;
            case "REDY":
                Data.当前动画 = "stand";
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// A valid target is alive, not 非实体, of collision type 地面 or 浮空, and strictly inside ±过界上限 on
    /// x. No range check is made here.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data)
    {
        bool result = true;
        if (result)
        {
            if (data.生命值 <= 0 || data.非实体 == true)
            {
                result = false;
            }
        }
        if (result)
        {
            if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空")
            {
                result = false;
            }
        }
        if (result)
        {
            if(data.transform.position.x >= Find.DT游戏主属性().过界上限 || data.transform.position.x <= -Find.DT游戏主属性().过界上限)
            {
                result = false;
            }
        }
        return result;
    }
    /// <summary>
    /// Returns true when there is no current target, or when the candidate's |dx| + X体积 is strictly
    /// less than the current target's. Example: a current target at dx 10 with X体积 1 scores 11, so
    /// a candidate at dx 8 with X体积 2 scores 10 and wins.
    /// </summary>
    bool 距离比较(Data_主属性_单位 data)
    {
        bool result = true;
        if (Data.目标)
        {
            if (result)
            {
                if (Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 >= Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积)
                {
                    result = false;
                }
            }
        }
        return result;
    }
}
