/*
 * Runs a networked mine's life cycle each frame. 攻击 builds charge until it reaches 攻击冷却上限, then
 * starts the "go" clip and sets 填装完毕; the GO frame event then lays the unit down with 1 hit point.
 * Once armed, 搜索目标 takes the first enemy in trigger range from both unit lists, and 攻击 starts
 * "attack". The ATTACK frame event applies blast damage on the owning client only, and ATTACK_END
 * removes the object over the network. 当前动画 holds the requested clip and 播放动画 the clip last faded
 * in; 动画切换 brings them back into line.
 */
using System.Collections.Generic;
using Photon.Pun;
using UnityEngine;

/// <summary>
/// Mine unit: charges for 攻击冷却上限 before it can fire, then waits armed and explodes once at every
/// valid enemy within 1.5 times its 射程 (plus the enemy's width).
/// </summary>
public class AI_单位行为_土豆地雷 : MonoBehaviourPun
{
    public Data_主属性_单位 Data;
    /// <summary>
    /// Grows by 攻击速度 × 全局速度 × GameSpeed per second until it reaches 攻击冷却上限. With all three at 1 and
    /// the default of 18, arming takes 18 seconds.
    /// </summary>
    public float 攻击冷却;
    public float 攻击冷却上限 = 18;
    public float 攻击力 = 1600f;
    public float 射程 = 1;
    /// <summary>
    /// Set once, when charging completes. It gates target search, selects the "stand_go" clip, and
    /// decides whether death detonates the mine or just removes it.
    /// </summary>
    public bool 填装完毕;
    public string 武器类型 = "灰烬";
    public string 伤害类型 = "爆炸";
    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    /// <summary>
    /// Clip name last passed to FadeIn. Writing "" guarantees a mismatch, so the next 动画切换 fades in
    /// again.
    /// </summary>
    public string 播放动画;

    void Start()
    {
        Data_主属性_游戏主属性 GM = Find.DT游戏主属性();
        // 序号 is the list size at registration and feeds the sorting order as a tie-breaker. This
        // unit goes into 单位集1 whatever its 阵营.
        Data.序号 = GM.单位集1.Count;
        GM.单位集1.Add(gameObject);
        // The listener is attached here, before 动画切换 fades in the first clip during Update,
        // because frame events drive every state change after charging.
        Data.Arm.AddDBEventListener("frameEvent", 自定义事件);
        Data.当前动画 = "redy";
    }

    void Update()
    {
        // 搜索目标 runs before 攻击, so a target found this frame can trigger "attack" in the same
        // frame; the clip itself fades in during the next Update's 动画切换.
        重定义目标();
        搜索目标();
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
            // Once the mine is armed, its idle clip is the "stand_go" variant rather than plain
            // "stand".
            if (填装完毕 && 播放动画 == "stand")
            {
                Data.Arm.animation.FadeIn(播放动画 + "_go" + 0);
            }
            else
            {
                Data.Arm.animation.FadeIn(播放动画 + 0);
            }
        }
    }
    void 动画速度()
    {
        switch (播放动画)
        {
            case "redy":
                // Idle clips scale with 移动速度, while the arming and attack clips scale with 攻击速度. A
                // GameSpeed of 0 freezes them.
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "go":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        if (Data.当前动画 == "attack")
        {
            // Lower y and larger x draw later, and x is truncated before scaling. Example: x 3.4,
            // y -1, 序号 2 gives 50 + 15 + 2 = 67, or 167 while attacking.
            Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号 + 100;
        }
        else
        {
            Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
        }

    }
    void 搜索目标()
    {
        // Searching is skipped while paused, before arming, and while the arming clip plays.
        if (Find.DT游戏主属性().GameSpeed > 0 && 填装完毕==true && Data.当前动画 != "go")
        {
            if (Data.目标 && 判断目标(Data.目标.GetComponent<Data_主属性_单位>()) == false)
            {
                Data.目标 = null;
            }

            // Both lists: the networked units register in 单位集1, the others by side.
            List<GameObject> TEMP0 = new List<GameObject>();
            TEMP0.AddRange(Find.DT游戏主属性().单位集1);
            TEMP0.AddRange(Find.DT游戏主属性().单位集2);

            // Takes the first valid unit in list order, not the nearest one.
            for (int i0 = 0; i0 < TEMP0.Count; i0++)
            {
                if (TEMP0[i0])
                {
                    Data_主属性_单位 data = TEMP0[i0].GetComponent<Data_主属性_单位>();

                    if (判断目标(data))
                    {
                        Data.目标 = TEMP0[i0];

                        break;
                    }
                }
            }
        }
    }
    void 临界点()
    {
        if (Data.生命值 <= 0)
        {
            // An armed mine that is killed still plays "attack", so its blast goes off through the
            // ATTACK frame event.
            if (填装完毕)
            {
                if (Data.当前动画 != "attack")
                {
                    播放动画 = "";
                    Data.当前动画 = "attack";
                }
            }
            else
            {
                // Only the owning client issues the network destroy.
                if (photonView.IsMine)
                {
                    PhotonNetwork.Destroy(gameObject);
                }
            }
        }
    }
    void 攻击()
    {
        if (攻击冷却 < 攻击冷却上限)
        {
            攻击冷却 += Data.攻击速度 * Data.全局速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
        }
        else
        {
            // Starts the arming clip on the first frame the charge is full; 填装完毕 keeps this from
            // repeating.
            if (填装完毕 == false && Data.当前动画 != "go")
            {
                播放动画 = "";
                Data.当前动画 = "go";
                填装完毕 = true;
            }
        }

        // The mine must be above its own 生命值临界点 to act. If 无法攻击 is set, it holds "stand" instead
        // of attacking.
        if (Data.目标 && Data.生命值 > Data.生命值临界点 && 攻击冷却 >= 攻击冷却上限)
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

    void 自定义事件(string type, DragonBones.EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "ATTACK":
                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);

                }
                // Damage is sent only from the owning client, while the sound above plays on every
                // client.
                if (photonView.IsMine)
                {
                    #region 爆炸
                    List<GameObject> TEMP0 = new List<GameObject>();
                    TEMP0.AddRange(Find.DT游戏主属性().单位集1);
                    TEMP0.AddRange(Find.DT游戏主属性().单位集2);

                    // This loop has no break, so it damages each match rather than only Data.目标.
                    for (int i0 = 0; i0 < TEMP0.Count; i0++)
                    {
                        if (TEMP0[i0])
                        {
                            Data_主属性_单位 data = TEMP0[i0].GetComponent<Data_主属性_单位>();

                            if (判断目标_爆炸(data))
                            {
                                Send传递参数.伤害响应(TEMP0[i0], 攻击力 * Data.攻击力倍数, 武器类型, 伤害类型, true, gameObject);

                            }

                        }
                    }
                    #endregion
                }
                break;
            case "ATTACK_END":
                if (photonView.IsMine)
                {
                    PhotonNetwork.Destroy(gameObject);
                }
                break;
            // The armed mine becomes 伏地 with 1 of 1 hit points. Any damage then drops it to 0, and
            // 临界点 detonates it.
            case "GO":
                Data.当前动画 = "stand";
                Data.碰撞类型 = "伏地";
                Data.生命值 = 1;
                Data.生命值上限 = 1;
                break;
            case "REDY":
                Data.当前动画 = "stand";
                break;
        }
    }
    bool 判断目标(Data_主属性_单位 data)
    {
        // Each check runs only while bo is still true, so the first failed rule decides. A target
        // must be alive, solid and on another 阵营, have one of four collision types, sit inside
        // ±过界上限, and fall within 射程 + X体积 horizontally and 1 + Y体积 vertically. Example: with 射程 1
        // and X体积 0.5, a unit 1.4 away passes (1.4 < 1.5).
        bool bo = true;
        if (bo)
        {
            if (data.生命值 <= 0 || (data.非实体))
            { bo = false; };
        }
        if (bo)
        {
            if (data.阵营 == Data.阵营)
            { bo = false; }
        }
        if (bo)
        { if (data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮" || data.碰撞类型 == "伏地") { } else { bo = false; } }
        if (bo)
        {
            if (data.transform.position.x >= Find.DT游戏主属性().过界上限 || data.transform.position.x <= -Find.DT游戏主属性().过界上限)
            {
                bo = false;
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
    bool 判断目标_爆炸(Data_主属性_单位 data)
    {
        // Applies the same rules as 判断目标 except for the wider horizontal reach.
        bool bo = true;
        if (bo)
        {
            if (data.生命值 <= 0 || (data.非实体))
            { bo = false; };
        }
        if (bo)
        {
            if (data.阵营 == Data.阵营)
            { bo = false; }
        }
        if (bo)
        { if (data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮" || data.碰撞类型 == "伏地") { } else { bo = false; } }
        if (bo)
        {
            if (data.transform.position.x >= Find.DT游戏主属性().过界上限 || data.transform.position.x <= -Find.DT游戏主属性().过界上限)
            {
                bo = false;
            }
        }
        if (bo)
        {
            // The blast reaches 1.5 times 射程 plus the target's width. With range 1 and width 0.5, that
            // is under 2 units.
            if (Mathf.Abs(data.transform.position.x - transform.position.x) < 射程 * 1.5f + data.X体积) { } else { bo = false; };
        }
        if (bo)
        {
            if (Mathf.Abs(data.transform.position.y - transform.position.y) < 1 + data.Y体积) { } else { bo = false; };
        }
        return bo;
    }

}
