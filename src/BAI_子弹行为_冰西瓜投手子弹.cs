/*
 * Simulates a lobbed frozen-melon shot. It spins its sprite, moves along x at a speed re-aimed at
 * the target, and tracks a fake height under gravity. Reaching the target's trigger or the ground
 * sets 生命值 to 0. The next Update then handles impact once: it plays a sound and starts the paused
 * clip, whose end destroys the shot. It also freezes enemies within 5 units of the landing point,
 * and networked ones it does not own also take 40% splash damage. A direct hit on the target
 * applies a 6 s freeze and full damage first. The target is excluded from the splash.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Photon.Pun;

public class BAI_子弹行为_冰西瓜投手子弹 : MonoBehaviour
{
    public Data_主属性_子弹 Data;

    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 冻结音效 = new List<AudioClip>();

    public CircleCollider2D Col;

    /// <summary>
    /// Set once at impact so the splash runs only once, even though Update keeps calling 移动.
    /// </summary>
    public bool 击中;
    private float Y速度 = 30;
    /// <summary>
    /// Flight time the horizontal speed aims to use. It counts down in game time.
    /// </summary>
    private float 时间 = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        Data.Arm.AddDBEventListener("complete", 动画结束);

        // The clip is paused at timeScale 0 until impact. Starting it then lets the "complete"
        // event reach 动画结束.
        Data.Arm.animation.Play("zd", -1);
        Data.Arm.animation.timeScale = 0;
    }

    // Update is called once per frame
    void Update()
    {
        移动();
    }
    void 移动()
    {
        if (Data.生命值 > 0)
        {

            if (时间 > 0)
            {
                时间 -= Time.deltaTime * Find.DT游戏主属性().GameSpeed;
            }

            //跟据自己的弹着点，移动碰撞点偏移
            Col.offset = Data.Arm.transform.position - transform.position;

            // The sprite spins 400 degrees per second of game time, in the direction of 方向.
            Data.Arm.transform.Rotate(new Vector3(0, 0, 1) * 400 * Data.方向 * Time.deltaTime * Find.DT游戏主属性().GameSpeed, Space.Self);
            transform.Translate(new Vector2(Data.方向, 0) * Data.移动速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed, Space.Self);

            if (Data.目标)
            {
                bool 速度方向是否正确 = false;

                if (Data.方向 > 0)
                {
                    // The speed is re-aimed only while the target is still ahead along 方向, so an
                    // overshoot keeps the last speed.
                    速度方向是否正确 = Data.目标.transform.position.x > transform.position.x;
                }
                else
                {
                    速度方向是否正确 = Data.目标.transform.position.x < transform.position.x;
                }

                if (速度方向是否正确 && 时间 > 0)
                {
                    // The speed is the remaining gap over the remaining time. For example, a gap
                    // of 6 with 1.5 s left gives 4 units/s.
                    Data.移动速度 = Mathf.Abs(Data.目标.transform.position.x - transform.position.x) / 时间;
                }

            }

            // Height starts rising at 30 and loses 45 each second, so the arc returns to 0 after
            // about 2 × 30 / 45 ≈ 1.33 s of game time.
            Data.高度 += Y速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
            Y速度 -= 45 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;

            if (Data.高度 <= 0)
            {
                Data.高度 = 0;
                Data.生命值 = 0;
            }
        }

        if (击中 == false)
        {
            bool 清除溅射 = false;
            if (Data.目标)
            {
                // A target flagged 消除溅射 cancels the whole splash, freeze included. The flag is
                // read again each frame, and only its value at impact counts.
                if (Data.目标.GetComponent<Data_主属性_单位>().消除溅射)
                {
                    清除溅射 = true;
                }
            }

            if (Data.生命值 <= 0)
            {
                击中 = true;
                Data.Arm.animation.timeScale = 1;

                if (攻击音效.Count > 0)
                {
                    AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                }

                if (!清除溅射)
                {
                    List<GameObject> gameObjects = new List<GameObject>();

                    // Both lists, whatever the shot's 阵营: the networked units register in
                    // 单位集1, the others by side.
                    gameObjects.AddRange(Find.DT游戏主属性().单位集1);
                    gameObjects.AddRange(Find.DT游戏主属性().单位集2);

                    for (int i = 0; i < gameObjects.Count; i++)
                    {
                        if (gameObjects[i])
                        {

                            Data_主属性_单位 unit = gameObjects[i].GetComponent<Data_主属性_单位>();

                            // This excludes the primary target and same-side units, and requires
                            // |dx| and |dy| each under 5 plus the unit's size.
                            if (判断目标_范围伤害(unit))
                            {

                                if (!unit.无法冰冻)
                                {
                                    bool 是否冰冻 = false;

                                    for (int t = 0; t < unit.状态.Count; t++)
                                    {
                                        if (unit.状态[t] == "冰冻")
                                        {
                                            是否冰冻 = true;
                                            break;
                                        }
                                        else if (unit.状态[t] == "冻结")
                                        {
                                            是否冰冻 = true;
                                            break;
                                        }
                                    }

                                    // The freeze sound plays only for a unit not already 冰冻 or 冻结.
                                    // The 6 s freeze is sent either way.
                                    if (!是否冰冻)
                                    {
                                        if (冻结音效.Count > 0)
                                        {
                                            AudioPlay.Play(冻结音效[Random.Range(0, 冻结音效.Count)]);
                                        }
                                    }

                                    Send传递参数.状态附加响应(gameObjects[i], "冰冻", 6);
                                }

                                PhotonView photonView = gameObjects[i].GetPhotonView();
                                // Damage is sent only to units that have a PhotonView owned by
                                // another client. Other units in range are frozen but take no
                                // damage here.
                                if (photonView != null && photonView.IsMine == false)
                                {
                                    Send传递参数.伤害响应(gameObjects[i], Data.攻击力 * 0.4f, Data.武器类型, "溅射", false, gameObject);
                                }
                            }


                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Bound to the armature's "complete" event, which can occur only after impact restarts the
    /// paused clip.
    /// </summary>
    void 动画结束(string type, EventObject eventObject)
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// When the shot has a target, only that unit passes. It must also be on another side, alive,
    /// not 非实体, and of a listed collision type, flying included.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {
            if (Data.目标)
            {
                if (Data.目标 != data.gameObject)
                {
                    判断 = false;
                }
            }
        }

        if (判断)
        {
            if (data.阵营 == Data.阵营)
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(data.生命值 > 0 && !data.非实体))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮" || data.碰撞类型 == "飞行"))
            {
                判断 = false;
            }
        }

        return 判断;
    }
    bool 判断目标_范围伤害(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {
            if (Data.目标)
            {
                if (Data.目标 == data.gameObject)
                {
                    判断 = false;
                }
            }
        }

        if (判断)
        {
            if (data.阵营 == Data.阵营)
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(Mathf.Abs(data.transform.position.x - transform.position.x) < 5 + data.X体积))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(Mathf.Abs(data.transform.position.y - transform.position.y) < 5 + data.Y体积))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(data.生命值 > 0 && !data.非实体))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空" || data.碰撞类型 == "低矮" || data.碰撞类型 == "飞行"))
            {
                判断 = false;
            }
        }

        return 判断;
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (Data.生命值 > 0)
        {
            // Contact counts only while the shot is in flight and has a target, so it cannot hit
            // anything but that target.
            if (Data.目标)
            {
                Data_主属性_单位 data = collision.GetComponent<Data_主属性_单位>();

                if (data)
                {
                    if (判断目标(data))
                    {
                        if (!data.无法冰冻)
                        {
                            bool 是否冰冻 = false;

                            for (int i = 0; i < data.状态.Count; i++)
                            {
                                if (data.状态[i] == "冰冻")
                                {
                                    是否冰冻 = true;
                                    break;
                                }
                                else if (data.状态[i] == "冻结")
                                {
                                    是否冰冻 = true;
                                    break;
                                }
                            }

                            if (!是否冰冻)
                            {
                                if (冻结音效.Count > 0)
                                {
                                    AudioPlay.Play(冻结音效[Random.Range(0, 冻结音效.Count)]);
                                }
                            }

                            Send传递参数.状态附加响应(collision.gameObject, "冰冻", 6);
                        }

                        PhotonView photonView = collision.gameObject.GetPhotonView();
                        if (photonView != null && photonView.IsMine == false)
                        {
                            Send传递参数.伤害响应(collision.gameObject, Data.攻击力, Data.武器类型, Data.伤害类型, false, gameObject);
                        }

                        // Ending flight here makes the next 移动 call run the splash around this
                        // point.
                        Data.生命值 = 0;
                    }
                }
            }
        }
    }
}
