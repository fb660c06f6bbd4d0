/*
 * Moves a frost-pea shot straight along x while its 生命值 is above zero. Each trigger contact with
 * an enemy ground or floating unit plays a hit sound and applies a 3 s freeze. It damages the unit
 * only if that unit has a PhotonView owned by another client. It also uses up one point of 生命值. At
 * zero the shot stops moving and plays its paused clip, whose "complete" event destroys it. 生命值
 * therefore counts how many units the shot can hit: with 2, it passes through the first and stops
 * at the second.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Photon.Pun;

public class BAI_子弹行为_寒冰豌豆射手子弹 : MonoBehaviour
{
    public Data_主属性_子弹 Data;

    public List<AudioClip> 攻击音效 = new List<AudioClip>();
    public List<AudioClip> 冻结音效 = new List<AudioClip>();

    // Start is called before the first frame update
    void Start()
    {
        Data.Arm.AddDBEventListener("complete", 动画结束);

        Data.Arm.animation.Play("zd", -1);
        // The clip stays paused at timeScale 0 until the last hit starts it.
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
            transform.Translate(new Vector2(Data.方向, 0) * Data.移动速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed, Space.Self);
        }
    }
    void 动画结束(string type, EventObject eventObject)
    {
        Destroy(gameObject);
    }
    bool 判断目标(Data_主属性_单位 data)
    {
        bool 判断 = true;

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
            // Only 地面 and 浮空 collision types are hit. Other units are passed through without a
            // hit.
            if (!(data.碰撞类型 == "地面" || data.碰撞类型 == "浮空"))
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
            Data_主属性_单位 data = collision.GetComponent<Data_主属性_单位>();

            if (data)
            {
                if (判断目标(data))
                {

                    if (攻击音效.Count > 0)
                    {
                        AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                    }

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

                        // The freeze sound plays only for a unit not already 冰冻 or 冻结. The 3 s
                        // freeze is still sent to refresh it.
                        if (!是否冰冻)
                        {
                            if (冻结音效.Count > 0)
                            {
                                AudioPlay.Play(冻结音效[Random.Range(0, 冻结音效.Count)]);
                            }
                        }

                        Send传递参数.状态附加响应(collision.gameObject, "冰冻", 3);
                    }

                    PhotonView photonView = collision.gameObject.GetPhotonView();
                    if (photonView != null && photonView.IsMine == false)
                    {
                        Send传递参数.伤害响应(collision.gameObject, Data.攻击力, Data.武器类型, Data.伤害类型, false, gameObject);
                    }

                    Data.生命值--;
                    if (Data.生命值 <= 0)
                    {
                        // Starting the clip here is what later triggers 动画结束, and with 生命值 at zero
                        // 移动 no longer moves the shot.
                        Data.Arm.animation.timeScale = 1;
                    }
                }
            }
        }
    }
}
