/*
 * Drives one melee unit through its shared Data component. It registers the unit in its side's
 * list and periodically picks the closest valid enemy from the other side's list. It turns the
 * requested animation in Data.当前动画 into the DragonBones clip it plays, which it tracks in 播放动画.
 * Each frame runs target checks, idle walking, the animation apply, movement, attack requests and
 * the death check, in that order. Damage lands on the ATTACK frame event, and the DEATH event
 * destroys the object. When hit by 物理, 爆炸 or 溅射 damage while off cooldown, the unit refills its
 * health and jumps onto another enemy.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class AI_单位行为_死神僵尸 : MonoBehaviour
{
    public Data_主属性_单位 Data;

    public float 攻击力 = 1000;
    public float 射程 = 2;
    public string 武器类型 = "近战";
    public string 伤害类型 = "能量";
    public float 移动速度 = 1;
    public bool 闲置移动 = true;
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 死亡音效 = new List<AudioClip>();

    /// <summary>
    /// Cooldown length for the jump in 伤害响应. 闪现 holds the time left, 攻击 counts it down, and a jump
    /// is allowed only once it is zero or below.
    /// </summary>
    public float 闪现间隔 = 5;
    public float 闪现;
    public bool 移动中;
    /// <summary>
    /// Name of the clip last faded in. Setting it to "" makes it differ from any request, so 动画切换
    /// fades the clip again even when 当前动画 is unchanged.
    /// </summary>
    public string 播放动画;
    public GameObject 烟雾;

    // Start is called before the first frame update
    void Start()
    {
        // 搜索数 is a shared counter, so each unit that starts here shifts it for the next unit.
        var Find游戏单机主属性 = Find.DT游戏主属性();

        // 搜索数 is the first delay and 搜索间隔 is the repeat period. Each spawn adds one frame's
        // deltaTime to 搜索数, so units start searching at different moments. Once the counter passes
        // the interval it wraps to 0. For example, with an interval of 0.5, 0.49 + 0.02 = 0.51, so
        // it resets to 0.
        InvokeRepeating("搜索目标", Find游戏单机主属性.搜索数, Find游戏单机主属性.搜索间隔);
        Find游戏单机主属性.搜索数 += Time.deltaTime;
        if (Find游戏单机主属性.搜索数 > Find游戏单机主属性.搜索间隔)
        {
            Find游戏单机主属性.搜索数 = 0;
        }

        if (Data.阵营 == 1)
        {
            // 序号 is the list count taken before the Add, which is this unit's index. 动画深度 adds it
            // to break ties in draw order. A 阵营 other than 1 or 2 registers nowhere, and such a
            // unit finds no enemies.
            Data.序号 = Find游戏单机主属性.单位集1.Count;
            Find游戏单机主属性.单位集1.Add(gameObject);
        }

        if (Data.阵营 == 2)
        {
            Data.序号 = Find游戏单机主属性.单位集2.Count;
            Find游戏单机主属性.单位集2.Add(gameObject);
        }

        // 自定义事件 handles the DEATH, ATTACK_END and ATTACK frame events from the armature.
        Data.Arm.AddDBEventListener("frameEvent", 自定义事件);
    }

    // Update is called once per frame
    void Update()
    {
        // A dead target is replaced first, so 闲置移动切换 and 攻击 see the target for this frame.
        重定义目标();
        闲置移动切换();

        // The clip is applied before 移动, so 移动 checks the clip chosen this frame.
        动画切换();
        动画速度();
        动画深度();

        移动();
        攻击();

        临界点();
    }
    /// <summary>
    /// Walk is requested only when idle walking is on, the unit can move, its health is above
    /// 生命值临界点 and it has no target. With a target, 攻击 takes over the choice of animation.
    /// </summary>
    void 闲置移动切换()
    {
        if (闲置移动)
        {
            if (!Data.无法移动)
            {
                if (Data.生命值 > Data.生命值临界点)
                {
                    if (!Data.目标)
                    {
                        if (Data.当前动画 != "walk")
                        {
                            播放动画 = "";
                            Data.当前动画 = "walk";
                        }
                    }
                }
            }
        }
    }
    void 重定义目标()
    {
        if (Data.目标)
        {
            // Health at zero or below forces a new search here, where 判断目标 drops the target.
            if (Data.目标.GetComponent<Data_主属性_单位>().生命值 <= 0)
            {
                搜索目标();
            }
        }
    }
    /// <summary>
    /// obj[2] must be a string naming the damage type. 搜索目标2 clears the current target and keeps
    /// the closest other enemy within the vertical band, with no horizontal range limit. If it
    /// finds none, the unit is left with no target and does not jump.
    /// </summary>
    void 伤害响应(object[] obj)
    {
        if (闪现 <= 0)
        {
            if ((string)obj[2] == "物理" || (string)obj[2] == "爆炸" || (string)obj[2] == "溅射")
            {

                搜索目标2();
                if (Data.目标)
                {

                    if (死亡音效.Count > 0)
                    {
                        AudioPlay.Play(死亡音效[Random.Range(0, 死亡音效.Count)]);
                    }
                    // The jump restarts the cooldown, restores full health, leaves smoke at the
                    // old spot and puts the unit exactly on the new target's position.
                    闪现 = 闪现间隔;
                    Data.生命值 = Data.生命值上限;
                    Instantiate(烟雾, transform.position, Quaternion.identity);
                    transform.position = Data.目标.transform.position;
                }
            }
        }
    }

    void 动画切换()
    {
        // Nothing is done while the request matches the playing clip, so the fade happens once per
        // change and not every frame.
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            int 动画数量 = 0;

            // Each listed name has one clip. An unlisted name keeps 0, and Random.Range(0, 0) also
            // yields 0.
            switch (播放动画)
            {
                case "stand":
                    动画数量 = 1;
                    break;

                case "walk":
                    动画数量 = 1;
                    break;

                case "attack":
                    动画数量 = 1;
                    break;

                case "death":
                    动画数量 = 1;
                    break;
            }

            // Random.Range(int,int) excludes the maximum, so with 动画数量 of 1 the result is
            // always 0 and the clip played is the name followed by "0", for example "walk0".
            动画数量 = Random.Range(0, 动画数量);

            Data.Arm.animation.FadeIn(播放动画 + 动画数量, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
    }
    /// <summary>
    /// The random factor is drawn again every frame: ±10% for walk and ±30% for the other clips.
    /// Attack scales with 攻击速度 and the others with 移动速度. A GameSpeed of 0 stops the animation.
    /// </summary>
    void 动画速度()
    {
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
        // Lower units draw in front. x is cast to int before it is multiplied. For example, y 1.2,
        // x 3.7 and 序号 4 give -60 + 15 + 4 = -41.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    /// <summary>
    /// Runs on the repeating timer and from 重定义目标, and does nothing while GameSpeed is 0 or below.
    /// An invalid current target is dropped first. A candidate then replaces the target only if
    /// 距离比较 prefers it, and each replacement becomes the new reference, so the loop ends on the
    /// preferred closest enemy.
    /// </summary>
    void 搜索目标()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            if (Data.目标)
            {
                if (!判断目标(Data.目标.GetComponent<Data_主属性_单位>()))
                {
                    Data.目标 = null;
                }
            }

            List<GameObject> gameObjects = new List<GameObject>();

            //选定阵营
            if (Data.阵营 == 1)
            {
                gameObjects = Find.DT游戏主属性().单位集2;
            }

            //选定阵营
            if (Data.阵营 == 2)
            {
                gameObjects = Find.DT游戏主属性().单位集1;
            }

            for (int i = 0; i < gameObjects.Count; i++)
            {
                // Destroyed list entries test false under Unity's object check and are skipped.
                if (gameObjects[i])
                {

                    Data_主属性_单位 unit = gameObjects[i].GetComponent<Data_主属性_单位>();

                    if (判断目标(unit))
                    {
                        if (距离比较(unit))
                        {
                            Data.目标 = gameObjects[i];
                        }
                    }


                }
            }

        }
    }
    /// <summary>
    /// Like 搜索目标, but it starts with no target so the first valid enemy is accepted. It skips the
    /// previous target and checks only the vertical band, so a jump can reach any distance along x.
    /// </summary>
    void 搜索目标2()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            GameObject 目标;
            目标 = null;

            if (Data.目标)
            {
                目标 = Data.目标;
                Data.目标 = null;
            }

            List<GameObject> gameObjects = new List<GameObject>();

            //选定阵营
            if (Data.阵营 == 1)
            {
                gameObjects = Find.DT游戏主属性().单位集2;
            }

            //选定阵营
            if (Data.阵营 == 2)
            {
                gameObjects = Find.DT游戏主属性().单位集1;
            }

            for (int i = 0; i < gameObjects.Count; i++)
            {
                if (gameObjects[i])
                {

                    if (gameObjects[i] != 目标)
                    {
                        Data_主属性_单位 unit = gameObjects[i].GetComponent<Data_主属性_单位>();

                        if (判断目标2(unit))
                        {
                            if (距离比较(unit))
                            {
                                Data.目标 = gameObjects[i];
                            }
                        }
                    }

                }
            }

        }
    }
    /// <summary>
    /// Death is requested only once, because the check stops once 当前动画 is "death". The death clip's
    /// DEATH event then destroys the object.
    /// </summary>
    void 临界点()
    {
        if (Data.生命值 <= 0)
        {
            if (Data.当前动画 != "death")
            {

                if (死亡音效.Count > 0)
                {
                    AudioPlay.Play(死亡音效[Random.Range(0, 死亡音效.Count)]);
                }
                播放动画 = "";
                Data.当前动画 = "death";
            }
        }
    }
    void 攻击()
    {
        if (闪现 > 0)
        {
            // The cooldown drains at the unit's speed scales. With 移动速度 1, 全局速度 1 and GameSpeed 1,
            // a 5 s cooldown takes 5 s.
            闪现 -= Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }

        if (Data.目标)
        {
            // No range check is made here. The range was checked when 判断目标 chose the target, and
            // 搜索目标 re-checks it on each pass.
            if (Data.生命值 > Data.生命值临界点)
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
    void 移动()
    {

        // This requests stand without changing 播放动画, so the walk below still moves the unit this
        // frame. Stand is applied by the next 动画切换.
        if (播放动画 == "walk")
        {
            if (Data.无法移动)
            {
                Data.当前动画 = "stand";
            }
        }

        if (播放动画 == "walk")
        {
            // 方向 sets the sign along x. The script's own 移动速度 is multiplied by Data.移动速度.
            transform.Translate(new Vector2(1, 0) * Data.方向 * 移动速度 * Data.移动速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed);
        }


    }

    void 自定义事件(string type, EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "DEATH":
                Destroy(gameObject);
                break;

            // ATTACK_END goes back to stand. On the next frame 攻击 requests attack again while a
            // target remains, so attacks repeat.
            case "ATTACK_END":
                播放动画 = "";
                Data.当前动画 = "stand";
                break;

            case "ATTACK":
                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                }

                if (Data.目标)
                {
                    // Damage is 攻击力 × 攻击力倍数, for example 1000 × 1.5 = 1500, and is sent only if
                    // the target still exists at the frame event.
                    Send传递参数.伤害响应(Data.目标, 攻击力 * Data.攻击力倍数, 武器类型, 伤害类型, false, gameObject);
                }
                break;
        }
    }

    /// <summary>
    /// A candidate must be alive and not 非实体, have collision type 地面, 浮空 or 低矮, and lie within the
    /// range box. For example, with 射程 2 and X体积 0.5, |dx| must be under 2.5, and with Y体积 0.3,
    /// |dy| must be under 1.3.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {

            if (!(data.生命值 > 0 && !data.非实体))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮"))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(Mathf.Abs(data.transform.position.x - transform.position.x) < 射程 + data.X体积))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(Mathf.Abs(data.transform.position.y - transform.position.y) < 1 + data.Y体积))
            {
                判断 = false;
            }
        }

        return 判断;
    }
    bool 判断目标2(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {

            if (!(data.生命值 > 0 && !data.非实体))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮"))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(Mathf.Abs(data.transform.position.y - transform.position.y) < 1 + data.Y体积))
            {
                判断 = false;
            }
        }

        return 判断;
    }
    /// <summary>
    /// With no current target, any candidate wins. Otherwise the candidate must be strictly closer,
    /// where each distance is |dx| plus that unit's X体积. The obstacle rules below can then override
    /// that result.
    /// </summary>
    bool 距离比较(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (Data.目标)
        {
            if (判断)
            {
                if (!(Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 <
                        Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积))
                {
                    判断 = false;
                }
            }

            //如果目前目标不是障碍物
            //则不改选障碍物
            if (Data.目标.GetComponent<Data_主属性_单位>().障碍物 == false && data.障碍物)
            {
                判断 = false;
            }

            //如果目前目标是障碍物
            //则选择不是障碍物的目标
            if (Data.目标.GetComponent<Data_主属性_单位>().障碍物 && data.障碍物 == false)
            {
                判断 = true;
            }
        }

        return 判断;
    }
}
