/*
 * Simulates a gardener's lobbed shot that lands at a set point. It spins and moves along x while a
 * fake height rises at 30 and falls under a gravity of 50. At landing the shot snaps to 目标点. If no
 * living unit occupying a grid cell (占格) stands there, on either side, it spawns 杂草 and plays a
 * sound. It destroys itself whether or not weeds grow.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class BAI_子弹行为_园丁僵尸子弹 : MonoBehaviour
{
    public Data_主属性_子弹 Data;

    public List<AudioClip> 攻击音效 = new List<AudioClip>();

    /// <summary>
    /// Landing spot. The flight path ends here whatever the horizontal travel was.
    /// </summary>
    public Vector2 目标点;
    public GameObject 杂草;

    private float Y速度 = 30;
    private float 时间 = 1.5f;

    // Start is called before the first frame update
    void Start()
    {
        // The clip is set up and held paused at timeScale 0.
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

            Data.Arm.transform.Rotate(new Vector3(0, 0, 1) * 400 * Data.方向 * Time.deltaTime * Find.DT游戏主属性().GameSpeed, Space.Self);
            transform.Translate(new Vector2(Data.方向, 0) * Data.移动速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed, Space.Self);

            // With 30 up and 50 down per second, the height is back to 0 after about 2 × 30 / 50 =
            // 1.2 s of game time.
            Data.高度 += Y速度 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;
            Y速度 -= 50 * Time.deltaTime * Find.DT游戏主属性().GameSpeed;

            if (Data.高度 <= 0)
            {
                transform.position = 目标点;
                // An occupied spot blocks the weeds and the sound, but the shot is still
                // destroyed.
                if (!查找占格目标_占格单位())
                {
                    Instantiate(杂草, transform.position, Quaternion.identity);

                    if (攻击音效.Count > 0)
                    {
                        AudioPlay.Play(攻击音效[Random.Range(0, 攻击音效.Count)]);
                    }
                }

                Destroy(gameObject);
            }
        }
    }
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
    /// <summary>
    /// A unit blocks only if it is alive, not 非实体, marked 占格, and close enough. For example, with
    /// X体积 0.3, |dx| must be under 0.8.
    /// </summary>
    bool 目标判断_占格单位(Data_主属性_单位 data)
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
            if (data.占格 == false)
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(Mathf.Abs(data.transform.position.x - transform.position.x) < 0.5f + data.X体积))
            {
                判断 = false;
            }
        }

        if (判断)
        {
            if (!(Mathf.Abs(data.transform.position.y - transform.position.y) < 0.5f + data.Y体积))
            {
                判断 = false;
            }
        }

        return 判断;
    }
    /// <summary>
    /// Scans 单位集1 and then 单位集2, stopping at the first unit that blocks. Destroyed entries are
    /// skipped.
    /// </summary>
    bool 查找占格目标_占格单位()
    {
        bool 判断 = false;

        if (判断 == false)
        {
            for (int i = 0; i < Find.DT游戏主属性().单位集1.Count; i++)
            {
                if (Find.DT游戏主属性().单位集1[i])
                {
                    if (目标判断_占格单位(Find.DT游戏主属性().单位集1[i].GetComponent<Data_主属性_单位>()))
                    {
                        判断 = true;
                        break;
                    }
                }
            }
        }

        if (判断 == false)
        {
            for (int i = 0; i < Find.DT游戏主属性().单位集2.Count; i++)
            {
                if (Find.DT游戏主属性().单位集2[i])
                {
                    if (目标判断_占格单位(Find.DT游戏主属性().单位集2[i].GetComponent<Data_主属性_单位>()))
                    {
                        判断 = true;
                        break;
                    }
                }
            }
        }

        return 判断;
    }
}
