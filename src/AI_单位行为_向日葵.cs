/*
 * Runs a networked plant unit that produces sun and can also bite enemies. It keeps its shared
 * state on its Data component and drives DragonBones animations. Each frame, Update retargets,
 * applies the chosen animation and its speed, sets draw order, advances two cooldowns and has the
 * owner destroy the unit at zero health. The cooldowns only pick an animation. The bite, the sun
 * spawn and the cooldown resets happen in frame events fired by that animation, so those events
 * set both the damage timing and the sun output. Target search runs on a repeating timer rather
 * than every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using Photon.Pun;
using DragonBones;

public class AI_单位行为_向日葵 : MonoBehaviourPun
{
    public Data_主属性_单位 Data;

    public float 攻击力=20;
    public float 射程=4;
    public string 武器类型 = "近战";
    public string 伤害类型 = "啃咬";
    /// <summary>
    /// Counts up toward 攻击冷却上限 and stays there until the ATTACK_END frame event sets it back to 0.
    /// </summary>
    public float 攻击冷却;
    public float 攻击冷却上限 = 1.1f;

    /// <summary>
    /// Starts at 5 of 15, so the first sun comes about 10 scaled seconds after spawning, and later
    /// suns come 15 apart.
    /// </summary>
    public float 阳光冷却 = 5;
    public float 阳光冷却上限 = 15;
    public int 阳光值 = 25;

    public string 播放动画;

    public GameObject 阳光;
    public List<AudioClip> 攻击音效 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        //定时搜索目标
        Data_主属性_游戏主属性 游戏主属性 = Find.DT游戏主属性();
        // 搜索数2 is the initial delay and 搜索间隔2 the repeat period. The shared counter is then
        // advanced and wrapped, so units spawned in later frames get a different start delay.
        InvokeRepeating("搜索目标", 游戏主属性.搜索数2, 游戏主属性.搜索间隔2);
        游戏主属性.搜索数2 += Time.deltaTime;
        if (游戏主属性.搜索数2 > 游戏主属性.搜索间隔2)
        {
            游戏主属性.搜索数2 = 0;
        }

        // 序号 is the list size before adding, so each registered unit gets a distinct tiebreak
        // value for 动画深度.
        Data.序号 = 游戏主属性.单位集1.Count;
        游戏主属性.单位集1.Add(gameObject);

        //添加帧事件监听
        Data.Arm.AddDBEventListener("frameEvent", 自定义事件);

        //以下为数据赋值
        Data.当前动画 = "redy";
    }

    // Update is called once per frame
    void Update()
    {
        // 攻击 runs after 动画切换 in the same frame, so an animation it picks is only faded in on the
        // next frame.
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
            // Retarget as soon as the current target's health drops to zero.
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
            // The clip name is the animation name with "0" appended, e.g. "attack" plays
            // "attack0". Clearing 播放动画 elsewhere forces this fade-in to run again.
            Data.Arm.animation.FadeIn(播放动画+0, -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
    }
    void 动画速度()
    {
        // Idle clips scale with 移动速度, and attack and sun clips with 攻击速度. All of them scale with
        // 全局速度 and GameSpeed, so a GameSpeed of 0 freezes the animation.
        switch (播放动画)
        {
            case "redy":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;

            case "stand":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;

            case "attack":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;

            case "sun":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        // Lower units draw in front. Example: position (2.4, 1.5) with 序号 3 gives -(int)75 + 2*5 +
        // 3 = -62. x is truncated to an int before the multiply.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }
    void 搜索目标()
    {
        if (Find.DT游戏主属性().GameSpeed > 0)
        {
            Data.目标 = null;
            // Searching only happens once the attack is ready and the intro animation has
            // finished. Until then the target stays cleared.
            if (攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "redy")
            {
                if (Data.目标)
                {
                    if(!判断目标(Data.目标.GetComponent<Data_主属性_单位>()))
                    {
                        Data.目标 = null;
                    }
                }

                // Both lists: the networked units register in 单位集1, the others by side.
                List<GameObject> 数据队列 = new List<GameObject>();
                数据队列.AddRange(Find.DT游戏主属性().单位集1);
                数据队列.AddRange(Find.DT游戏主属性().单位集2);
                // The first unit that passes 判断目标 becomes the target, and the loop stops there.
                for (int i = 0; i < 数据队列.Count; i++)
                {
                    if (数据队列[i])
                    {
                        Data_主属性_单位 拾取数据 = 数据队列[i].GetComponent<Data_主属性_单位>();
                        if (判断目标(拾取数据) && 距离比较(拾取数据))
                        {
                            Data.目标 = 数据队列[i];
                            break;
                        }
                    }
                }
            }
        }
    }
    void 临界点()
    {
        // Only the owner destroys the object, and PhotonNetwork.Destroy removes it on every
        // client.
        if(Data.生命值<=0 && photonView.IsMine)
        {
            PhotonNetwork.Destroy(gameObject);
        }
    }


    //攻击
    void 攻击()
    {
        // Both cooldowns grow by the unit's speed multipliers. Example: with 攻击速度 1.5 from a
        // status, the 1.1 attack cooldown fills in about 0.73 seconds.
        if (阳光冷却 < 阳光冷却上限)
        {
            阳光冷却 += Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
        if (攻击冷却 < 攻击冷却上限)
        {
            攻击冷却 += Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }

        // Sun takes priority. It starts whenever it is ready, unless an attack or sun animation is
        // already playing.
        if (阳光冷却 >= 阳光冷却上限 && Data.当前动画 != "attack" && Data.当前动画 != "sun")
        {
            播放动画 = "";
            Data.当前动画 = "sun";
        }

        // A unit flagged 无法攻击 still leaves its intro and idles in "stand" instead of attacking.
        if (Data.目标 && 攻击冷却 >= 攻击冷却上限 && Data.当前动画 != "sun")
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


    //事件
    void 自定义事件(string type, EventObject eventObject)
    {
        // These names are frame events authored in the animations. Without the *_END events, the
        // cooldowns would never reset and the animation would stay on attack or sun.
        switch (eventObject.name)
        {
            case "ATTACK":
                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                }

                if (Data.目标 && photonView.IsMine)
                {
                    // Only the owner bites, so the damage counts once across the network. Damage
                    // is sent through SendMessage, so a target without a receiver is silently
                    // ignored.
                    Send传递参数.伤害响应(Data.目标, 攻击力 * Data.攻击力倍数, 武器类型, 伤害类型, false, gameObject);
                }
                break;
            case "SUN":
                if (阳光 && photonView.IsMine)
                {
                    // The sun spawns 2.6 units above the plant, scaled by its size. It is parented
                    // to the world-space UI canvas, and its floor is the plant's own y.
                    GameObject Obj = Instantiate(阳光, new Vector2(transform.position.x, transform.position.y + 2.6f * Data.尺寸), Quaternion.identity);
                    UI_阳光 脚本 = Obj.GetComponent<UI_阳光>();
                    Obj.transform.SetParent(GameObject.FindGameObjectWithTag("UI世界画布").transform);
                    脚本.阳光值 = 阳光值;
                    脚本.Y底线 = transform.position.y;
                    // It rises at 12 and slows by 24 per second, so it climbs for about half a
                    // second, about 3 units, before falling back to the floor.
                    脚本.Y速度 = 12;
                    脚本.Y速度衰减 = 24;
                    // The integer overload of Random.Range gives -3 to 3. The decay is twice the
                    // speed, so the sideways drift stops in about half a second.
                    脚本.X速度 = Random.Range(-3, 4);
                    脚本.X速度衰减 = Mathf.Abs(脚本.X速度) * 2;
                }
                break;
            case "ATTACK_END":
                攻击冷却 = 0;
                Data.当前动画 = "stand";
                break;
            case "SUN_END":
                阳光冷却 = 0;
                Data.当前动画 = "stand";
                break;
            case "REDY":
                Data.当前动画 = "stand";
                break;
        }

    }



    /// <summary>
    /// Checks run in order and each one can only reject: the target must be alive and solid, on
    /// another side, of a ground, floating or low collision type, and in front according to 方向. It
    /// must also lie inside the range box. Example: with 射程 4 and a target X体积 of 0.5, the
    /// horizontal gap must be under 4.5.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data)
    {
        bool 为有效目标 = true;

        if (为有效目标)
        {
            if (data.生命值 <= 0 || data.非实体)
            {
                为有效目标 = false;
            }
        }

        if (为有效目标)
        {
            if (data.阵营 == Data.阵营)
            {
                为有效目标 = false;
            }
        }

        if (为有效目标)
        {
            if (data.碰撞类型 != "地面" && data.碰撞类型 != "浮空" && data.碰撞类型 != "低矮")
            {
                为有效目标 = false;
            }
        }

        if (为有效目标)
        {
            if (Data.方向 > 0)
            {
                if (data.transform.position.x < Data.transform.position.x)
                {
                    为有效目标 = false;
                }
            }
            else
            {
                if (data.transform.position.x > Data.transform.position.x)
                {
                    为有效目标 = false;
                }
            }
        }
        
        if (为有效目标)
        {
            if (Mathf.Abs(data.transform.position.x - transform.position.x) >= 射程 + data.X体积)
            {
                为有效目标 = false;
            }
        }

        if (为有效目标)
        {
            // The vertical reach is a fixed 1 plus the target's Y体积. A gap exactly at the limit is
            // rejected.
            if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 1 + data.Y体积)
            {
                为有效目标 = false;
            }
        }

        return 为有效目标;
    }
    /// <summary>
    /// Returns true when there is no current target, or when the candidate's edge-adjusted
    /// horizontal distance is strictly smaller than the current target's.
    /// </summary>
    bool 距离比较(Data_主属性_单位 data)
    {
        bool 为有效目标 = true;

        if (Data.目标)
        {
            if (Mathf.Abs(data.transform.position.x - transform.position.x) + data.X体积 >= Mathf.Abs(Data.目标.transform.position.x - transform.position.x) + Data.目标.GetComponent<Data_主属性_单位>().X体积)
            {
                为有效目标 = false;
            }
        }
        return 为有效目标;
    }
}
