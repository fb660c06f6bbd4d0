/*
 * Drives a unit on a long cooldown that launches projectiles at randomly chosen enemies, which
 * 搜索目标 gathers into 目标集. When it dies, it leaves a stronger projectile behind. Start staggers the
 * repeating search and registers the unit in its side's list. Update syncs the clip, speed and
 * sort order, advances the cooldown, and enters "attack" while 目标集 is non-empty. Each ATTACK frame
 * event fires one bullet at a random entry, and ATTACK_END resets the cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_单位行为_焰皇花 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public float 攻击冷却上限 = 15;
    public float 攻击力 = 100;
    public float 射程 = 100;
    public string 武器类型 = "射击";
    public string 伤害类型 = "火焰";
    public List<GameObject> 目标集 = new List<GameObject>();
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public float 攻击冷却;
    public string 播放动画;
    public GameObject 子弹;
    void Start()
    {
        var 全局 = Find.DT游戏主属性();
        // The first-call delay comes from the shared 搜索数2, which each new unit advances by one
        // frame's time and wraps to 0 after 搜索间隔2. This spreads the searches of different units
        // apart in time.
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
            随机数 = Random.Range(0, 随机数);
            // The clip name gets a suffix from integer Random.Range, which excludes the maximum,
            // so "attack" always plays "attack0".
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
        // Example: y 2, x -3.6 and 序号 4 give -100 + (-3 × 5) + 4 = -111, because the cast
        // truncates x toward zero before the multiply.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    void 搜索目标()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            // The list is cleared on every call while the game runs, but it is refilled only when
            // the cooldown is full and the intro is over. After ATTACK_END resets the cooldown,
            // the next search empties the list, so 攻击 does not re-enter "attack" until the
            // cooldown fills again.
            目标集.Clear();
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
                for (var 序号 = 0; 序号 < 目标.Count; 序号++)
                {
                    if (目标[序号])
                    {
                        var DT单位 = 目标[序号].GetComponent<Data_主属性_单位>();
                        if (判断目标(DT单位))
                        {
                            // Every valid enemy is collected, not just one, so each shot can pick
                            // any of them.
                            目标集.Add(目标[序号]);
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
            // Unity's Destroy takes effect after the current Update, so the lines below still run
            // and spawn one projectile at the unit's position.
            Destroy(gameObject);
            var 张大口 = Instantiate(子弹, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
            var DT子弹 = 张大口.GetComponent<Data_主属性_子弹>();
            DT子弹.生命值 = 1;
            // This is five times the normal damage: with 攻击力 100 and a multiplier of 1, the
            // projectile carries 500.
            DT子弹.攻击力 = 攻击力 * 5 * Data.攻击力倍数;
            DT子弹.尺寸 = Data.尺寸 * 1.5f;
            DT子弹.阵营 = Data.阵营;
            DT子弹.目标点 = transform.position;
            DT子弹.武器类型 = 武器类型;
            DT子弹.伤害类型 = 伤害类型;
            DT子弹.移动速度 = 30;
        }
    }
    void 攻击()
    {
        if (攻击冷却 < 攻击冷却上限)
        {
            // Sent every frame while the cooldown is not full, with 0.1 as its value, so the
            // status keeps being re-applied until the cooldown fills.
            Send传递参数.状态附加响应(gameObject, "大嘴花冷却", 0.1f);
            // With all speed factors at 1, this takes 15 real seconds to reach 攻击冷却上限.
            攻击冷却 += Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
        if (目标集.Count > 0)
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
                if (目标集.Count > 0)
                {
                    // Random.Range on ints excludes the count, so the index is always in range.
                    // Successive ATTACK events may choose the same target.
                    var 随机数 = Random.Range(0, 目标集.Count);
                    if (目标集[随机数])
                    {
                        if (攻击音效.Count > 0)
                        {
                            AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                        }
                        var 啊呜 = Instantiate(子弹, new Vector2(transform.position.x, transform.position.y), Quaternion.identity);
                        var DT子弹 = 啊呜.GetComponent<Data_主属性_子弹>();
                        DT子弹.高度 = Data.高度 + 1.2f * Data.尺寸;
                        DT子弹.生命值 = 1;
                        DT子弹.攻击力 = 攻击力 * Data.攻击力倍数;
                        DT子弹.尺寸 = Data.尺寸 * 1.5f;
                        DT子弹.阵营 = Data.阵营;
                        DT子弹.目标点 = 目标集[随机数].transform.position;
                        // 移动方向 is the raw offset to the target, not normalized, and the bullet's
                        // Arm is turned to point along it.
                        DT子弹.移动方向 = 目标集[随机数].transform.position - transform.position;
                        DT子弹.Arm.transform.up = 目标集[随机数].transform.position - transform.position;
                        DT子弹.武器类型 = 武器类型;
                        DT子弹.伤害类型 = 伤害类型;
                        DT子弹.移动速度 = 30;
                        // Above five entries the chosen target is removed, which spreads later
                        // shots over other targets. With five or fewer, it stays eligible for
                        // repeat hits.
                        if (目标集.Count > 5)
                        {
                            目标集.Remove(目标集[随机数]);
                        }
                    }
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
    /// A target must be alive, not 非实体, of collision type 地面 or 浮空, and within ±过界上限. It must also
    /// be within 5 + Y体积 vertically, but there is no horizontal range limit.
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
        if (result)
        {
            if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 5 + data.Y体积)
            {
                result = false;
            }
        }
        return result;
    }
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
