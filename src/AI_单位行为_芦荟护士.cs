/*
 * Drives a unit that, once its cooldown fills, sends a projectile toward a unit of its own side.
 * That unit's health must be above 生命值临界点 but below 生命值上限, and it must stand ahead of this unit
 * and within reach. Start staggers the repeating search and registers the unit in its side's list.
 * Update revalidates the target, syncs the clip, speed and sort order, and enters "attack" when
 * ready. The ATTACK event spawns the projectile, ATTACK_END resets the cooldown, and REDY ends the
 * intro; health at or below zero destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_单位行为_芦荟护士 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public float 攻击冷却上限 = 4f;
    public float 攻击力 = 400;
    public float 射程 = 8;
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public float 攻击冷却;
    public string 播放动画;
    public GameObject 子弹;
    void Start()
    {
        var 全局 = Find.DT游戏主属性();
        // Each unit's first search is delayed by the shared 搜索数2, which then advances by one
        // frame's time and wraps to 0 after 搜索间隔2, so searches of different units are offset from
        // each other.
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
            // Integer Random.Range excludes the maximum, so each listed clip plays its "0"
            // variant, such as "stand0".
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
        // Lower y sorts in front. x is truncated before the multiply, so x 1.9 adds 5 and not 9.5.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    void 搜索目标()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            // Searching is skipped while cooling down or during the intro. With all speed factors
            // at 1, the 4-unit cooldown takes 4 s to fill.
            if (攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "redy")
            {
                if (Data.目标)
                {
                    if (!判断目标(Data.目标.GetComponent<Data_主属性_单位>()))
                    {
                        Data.目标 = null;
                    }
                }
                // Candidates come from the unit's own side's list, not the opposing one.
                List<GameObject> 目标 = new List<GameObject>();
                if (Data.阵营 == 1)
                {
                    目标 = Find.DT游戏主属性().单位集1;
                }
                if (Data.阵营 == 2)
                {
                    目标 = Find.DT游戏主属性().单位集2;
                }
                for (var 序号 = 0; 序号 < 目标.Count; 序号++)
                {
                    if (目标[序号])
                    {
                        var DT单位 = 目标[序号].GetComponent<Data_主属性_单位>();
                        if (判断目标(DT单位))
                        {
                            if (生命值比较(DT单位))
                            {
                                Data.目标 = 目标[序号];
                                // The loop stops at the first candidate lower than the current
                                // target, so the pick is not always the lowest overall. Example:
                                // with a current target at 300 and list healths of 350, 200 and
                                // 100, it picks 200.
                                break;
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
                if (Data.目标)
                {
                    // The projectile spawns slightly ahead in the facing direction and 2.2 higher:
                    // with 尺寸 1 and 方向 -1, the offset is (-0.1, 2.2).
                    var 张大口 = Instantiate(子弹, new Vector2(transform.position.x + 0.1f * Data.尺寸 * Data.方向, transform.position.y + 2.2f), Quaternion.identity);
                    // Only damage, size, target and speed are set here, so the bullet keeps its
                    // prefab values for every other field.
                    var DT子弹 = 张大口.GetComponent<Data_主属性_子弹>();
                    DT子弹.攻击力 = 攻击力 * Data.攻击力倍数;
                    DT子弹.尺寸 = Data.尺寸;
                    DT子弹.目标 = Data.目标;
                    DT子弹.移动速度 = 18;
                }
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
    /// A unit qualifies only if its health is strictly between 生命值临界点 and 生命值上限, it is not 非实体, and
    /// it is inside ±过界上限. It must also lie on the side 方向 points to (equal x counts), with an
    /// offset below 射程 + X体积 horizontally and 5 + Y体积 vertically. Example: with 射程 8 and X体积 1, a
    /// unit 8.5 ahead passes, but one 9 ahead fails.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data)
    {
        bool result = true;
        if (result)
        {
            if (data.生命值 <= data.生命值临界点 || data.生命值 >= data.生命值上限 || data.非实体 == true)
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
        if (result)
        {
            if (Data.方向 > 0)
            {
                if (data.transform.position.x < Data.transform.position.x)
                {
                    result = false;
                }
            }
            else
            {
                if (data.transform.position.x > Data.transform.position.x)
                {
                    result = false;
                }
            }
        }
        if (result)
        {
            if (Mathf.Abs(data.transform.position.x - transform.position.x) >= 射程 + data.X体积)
            {
                result = false;
            }
        }
        if (result)
        {
            if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 5 + data.Y体积)
            {
                result = false;
            }
        }
        return result;
    }
    /// <summary>
    /// Returns true when there is no current target or the candidate's health is strictly lower. On
    /// a tie, the current target is kept.
    /// </summary>
    bool 生命值比较(Data_主属性_单位 data)
    {
        bool result = true;
        if (Data.目标)
        {
            if (result)
            {
                if (data.生命值 >= Data.目标.GetComponent<Data_主属性_单位>().生命值)
                {
                    result = false;
                }
            }
        }
        return result;
    }
}
