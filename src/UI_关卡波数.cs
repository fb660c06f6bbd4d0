/*
 * Runs a level's zombie waves: it waits on a timer, starts the next wave, spawns that wave's
 * zombies in timed batches across the tagged spawn points, moves a progress bar and declares
 * victory once the last wave is cleared. On its first frame, Update does the scene lookups and
 * places the flags, then calls 时间判断, 出兵 and 进度条 every frame in that order. 时间判断 and 出兵 hand off
 * through 出兵中: the first sets it when a wave starts, the second clears it when the wave's counts
 * run out, and the wave timer only runs while it is false. All timers scale by the shared
 * GameSpeed, so a speed of 0 freezes them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_关卡波数 : MonoBehaviour
{
    /// <summary>
    /// Set on the first Update so the scene lookups and flag creation run once per instance.
    /// </summary>
    public bool 初始化;
    public bool 出兵中;
    public int 最大波数;
    /// <summary>
    /// -1 is the wait before the first wave. The counter runs from 0 up to 最大波数 inclusive, so 最大波数
    /// + 1 waves spawn, and victory is checked once it has reached 最大波数.
    /// </summary>
    public int 当前波数 = -1;
    public float 时间;
    public float 第一波时间上限;
    /// <summary>
    /// Indexed by the current wave, it holds the wait after wave i before wave i + 1, for i from 0
    /// to 最大波数 - 1, so it needs 最大波数 entries.
    /// </summary>
    public float[] 时间上限 = new float[0]; //各波次间的时间
    /// <summary>
    /// Counts up toward 出兵间隔上限. Because it starts equal to that limit, the first wave's first batch
    /// spawns on its first spawning frame.
    /// </summary>
    public float 出兵间隔 = 1.2f;
    public float 出兵间隔上限 = 1.2f;
    /// <summary>
    /// Index into 出兵位置 for the next zombie. It is randomized at each wave start and then advances
    /// cyclically.
    /// </summary>
    public int 出兵序号;
    public Transform[] 出兵位置 = new Transform[0]; //僵尸出现的位置
    public GameObject 僵尸类型1; //依次代表出现的僵尸种类
    public GameObject 僵尸类型2;                         
    public GameObject 僵尸类型3;
    public GameObject 僵尸类型4;
    public GameObject 僵尸类型5;
    public GameObject 僵尸类型6;
    public GameObject 僵尸类型7;
    public GameObject 僵尸类型8;
    public GameObject 僵尸类型9;
    public GameObject 僵尸类型10;
    /// <summary>
    /// Both values are copied onto every spawned zombie. 阵营 also picks which unit list 存活判断 scans.
    /// </summary>
    public int 方向 = -1;
    public int 阵营 = 2; // 1代表左边，2代表右边
    /// <summary>
    /// Read for waves 0 to 最大波数 - 1 when placing flags. At each wave start it is read only if the
    /// index is within its length.
    /// </summary>
    public bool[] 一大波僵尸 = new bool[0]; //该波次是否为一大波僵尸
    /// <summary>
    /// Each array is indexed by wave and decremented in place as zombies spawn, so the configured
    /// counts are used up. An array whose prefab is set is read at every wave index up to 最大波数
    /// without a length check, so it needs 最大波数 + 1 entries.
    /// </summary>
    public int[] 僵尸数量1 = new int[0]; //依次代表各个种类的僵尸在各波次出现的数量                           
    public int[] 僵尸数量2 = new int[0];
    public int[] 僵尸数量3 = new int[0];
    public int[] 僵尸数量4 = new int[0];
    public int[] 僵尸数量5 = new int[0];
    public int[] 僵尸数量6 = new int[0];
    public int[] 僵尸数量7 = new int[0];
    public int[] 僵尸数量8 = new int[0];
    public int[] 僵尸数量9 = new int[0];
    public int[] 僵尸数量10 = new int[0];
    public GameObject 旗帜;
    public GameObject 总进度条;
    public GameObject 胜利界面;
    public Image 进度条进度;
    public List<AudioClip> 第一波僵尸音效 = new List<AudioClip>();
    public List<AudioClip> 一大波僵尸音效 = new List<AudioClip>();
    public AudioClip 胜利音效;

    void Start()
    {
        
    }

    void Update()
    {
        if (初始化 == false)
        {
            初始化 = true;

            // Requires an object tagged 进度条进度 that carries an Image. The bar and victory screen
            // are optional at this point, but later code uses them directly when placing flags and
            // when showing victory.
            总进度条 = GameObject.FindGameObjectWithTag("关卡进度条");
            进度条进度 = GameObject.FindGameObjectWithTag("进度条进度").GetComponent<Image>();
            GameObject[] 出兵点物体 = GameObject.FindGameObjectsWithTag("僵尸出兵点");
            // At least one tagged spawn point is needed, because 出兵 indexes this array.
            出兵位置 = new Transform[出兵点物体.Length];
            胜利界面 = GameObject.FindGameObjectWithTag("胜利界面");

            if (胜利界面)
            {
                // The victory screen starts hidden and is shown only on victory.
                胜利界面.SetActive(false);
            }

            if (总进度条)
            {
                // The bar starts hidden and appears when the first wave begins.
                总进度条.SetActive(false);
            }

            for (int i = 0; i < 出兵点物体.Length; i++)
            {
                出兵位置[i] = 出兵点物体[i].transform;
            }

            // Must follow the bar lookup, because the flags are parented to 总进度条.
            初始化旗帜();
        }

        // Order matters: 时间判断 can start a wave and set 出兵中, which lets 出兵 spawn in the same frame.
        时间判断();

        出兵();

        进度条();
    }

    void 时间判断()
    {
        // Victory needs the counter at 最大波数, no living non-grid unit on this side and no unspawned
        // counts left for the current wave.
        if (当前波数 >= 最大波数 && 存活判断() == false && 剩余出兵判断() == false)
        {
            // Testing for GameSpeed 1 makes this fire once, because setting the speed to 0 fails
            // the test on later frames. It also means victory waits while the speed is anything
            // other than 1.
            if (Find.DT游戏主属性().GameSpeed == 1 && 当前波数 >= 最大波数)
            {
                Find.DT游戏主属性().GameSpeed = 0;

                AudioPlay.Play(胜利音效);

                胜利界面.SetActive(true);
            }
            return;
        }

        if (当前波数 < 最大波数)
        {
            // Before the first wave, the timer runs to 第一波时间上限. During wave i, it runs to 时间上限[i]
            // before the next wave starts.
            if (当前波数 == -1? 时间 < 第一波时间上限: 时间 < 时间上限[当前波数])
            {
                // The timer is frozen while a wave is still spawning, so each gap is measured from
                // the end of spawning.
                if (出兵中 == false)
                {
                    时间 += Time.deltaTime * Find.DT游戏主属性().GameSpeed;

                    // If none of this side's non-grid units are alive, the timer jumps to its
                    // limit and the next wave starts on the following frame. Example: with a limit
                    // of 30, a wave cleared at 12 seconds brings the next one a frame later rather
                    // than 18 seconds later.
                    if (当前波数 >= 0 && 存活判断() == false)
                    {
                        时间 = 时间上限[当前波数];
                    }
                }
            }
            else
            {
                // Reset before the counter advances; the new gap only starts counting once the new
                // wave has finished spawning.
                时间 = 0;

                if (当前波数 == -1)
                {
                    if (总进度条)
                    {
                        总进度条.SetActive(true);
                    }
                    if (第一波僵尸音效.Count > 0)
                    {
                        AudioPlay.Play(第一波僵尸音效[UnityEngine.Random.Range(0, 第一波僵尸音效.Count)]);
                    }
                }
                当前波数 += 1;

                // The length check lets 一大波僵尸 be shorter than the number of waves; waves beyond
                // its length play no alert.
                if (当前波数 > -1 && 当前波数 < 一大波僵尸.Length && 一大波僵尸[当前波数] == true)
                {
                    if (一大波僵尸音效.Count > 0)
                    {
                        AudioPlay.Play(一大波僵尸音效[UnityEngine.Random.Range(0, 一大波僵尸音效.Count)]);
                    }
                }

                // Each wave starts at a random spawn point. The integer form of Random.Range
                // excludes its upper bound, so the index runs from 0 to Length - 1.
                出兵序号 = UnityEngine.Random.Range(0, 出兵位置.Length);
                出兵中 = true;
            }
        }
    }

    /// <summary>
    /// Each interval spawns at most one zombie of each type that still has a count for this wave,
    /// in type order 1 to 10. Consecutive zombies go to successive spawn points, wrapping back to
    /// 0. Example: with 3 points, a start index of 2 and types 1 and 2 pending, type 1 spawns at
    /// point 2 and type 2 at point 0.
    /// </summary>
    void 出兵()
    {
        if (出兵中)
        {
            if (出兵间隔 >= 出兵间隔上限)
            {
                // With the default values, the last batch leaves this at 0 just as spawning ends,
                // so every later wave waits one full interval before its first batch.
                出兵间隔 = 0;

                if (僵尸类型1)
                {
                    if (僵尸数量1[当前波数] > 0)
                    {
                        僵尸数量1[当前波数] -= 1;

                        // Every zombie prefab needs Data_主属性_单位; its side and direction are taken
                        // from this controller.
                        Data_主属性_单位 data = Instantiate(僵尸类型1, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型2)
                {
                    if (僵尸数量2[当前波数] > 0)
                    {
                        僵尸数量2[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型2, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型3)
                {
                    if (僵尸数量3[当前波数] > 0)
                    {
                        僵尸数量3[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型3, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型4)
                {
                    if (僵尸数量4[当前波数] > 0)
                    {
                        僵尸数量4[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型4, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型5)
                {
                    if (僵尸数量5[当前波数] > 0)
                    {
                        僵尸数量5[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型5, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型6)
                {
                    if (僵尸数量6[当前波数] > 0)
                    {
                        僵尸数量6[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型6, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型7)
                {
                    if (僵尸数量7[当前波数] > 0)
                    {
                        僵尸数量7[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型7, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型8)
                {
                    if (僵尸数量8[当前波数] > 0)
                    {
                        僵尸数量8[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型8, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型9)
                {
                    if (僵尸数量9[当前波数] > 0)
                    {
                        僵尸数量9[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型9, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
                if (僵尸类型10)
                {
                    if (僵尸数量10[当前波数] > 0)
                    {
                        僵尸数量10[当前波数] -= 1;

                        Data_主属性_单位 data = Instantiate(僵尸类型10, 出兵位置[出兵序号].position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        data.阵营 = 阵营;
                        data.方向 = 方向;

                        出兵序号 += 1;
                        if (出兵序号 >= 出兵位置.Length)
                        {
                            出兵序号 = 0;
                        }
                    }
                }
            }
            else
            {
                // Scaled by GameSpeed, so a speed of 0 halts spawning.
                出兵间隔 += Time.deltaTime * Find.DT游戏主属性().GameSpeed;
            }

            // Spawning ends once every count for this wave reaches zero; 剩余出兵判断 returns
            // true while any remain.
            if (当前波数 >= 0 && 剩余出兵判断() == false)
            {
                出兵中 = false;
            }
        }
    }

    void 进度条()
    {
        if (进度条进度)
        {
            // Each frame the fill moves 10% of the way toward (当前波数 + 2) / (最大波数 + 2). Example
            // with 最大波数 3: the target is 1/5 = 0.2 before the first wave, 0.4 at wave 0 and 1 at
            // wave 3. The easing is per frame, not per second.
            进度条进度.fillAmount = Mathf.Lerp(进度条进度.fillAmount, (float)(当前波数 + 2) / (最大波数 + 2), 0.1f);
        }
    }

    /// <summary>
    /// Puts a flag on the progress bar for each wave from 0 to 最大波数 - 1 that is marked in 一大波僵尸,
    /// spread from x 100 for wave 0 to x -90 for the last. Example: with 最大波数 5, waves 0, 2 and 4
    /// sit at 100, 5 and -90; wave 最大波数 never gets a flag.
    /// </summary>
    void 初始化旗帜()
    {
        // Needs 一大波僵尸 to have at least 最大波数 entries. With 最大波数 1 the divisor is kept at 1.
        for (int i = 0; i < 最大波数; i++)
        {
            if (一大波僵尸[i])
            {
                GameObject Obj = Instantiate(旗帜, Vector2.zero, Quaternion.identity);
                RectTransform rect = Obj.GetComponent<RectTransform>();

                Obj.transform.SetParent(总进度条.transform);
                // Sibling index 1 draws the flag after the bar's first child and before the bar's
                // other children.
                Obj.transform.SetSiblingIndex(1);
                // Scale is set after SetParent, which keeps world scale by adjusting localScale.
                // The x scale is this object's own x scale, negated.
                Obj.transform.localScale = new Vector2(-transform.localScale.x * 0.5f, transform.localScale.y * 0.75f);
                // Set after parenting, so the position is relative to the bar.
                rect.anchoredPosition = new Vector2(100 - 200 * ((float)i / Mathf.Max(最大波数 - 1, 1)) * 0.95f, -15);
            }
        }
    }

    /// <summary>
    /// True while any count array holds a positive count for the current wave; an array too short
    /// for the index counts as finished. All ten arrays are checked whether or not the matching
    /// prefab is set, so every positive count needs its prefab for the wave to finish. Callers only
    /// reach it with 当前波数 of 0 or more, given that 最大波数 is not negative; -1 would pass the length
    /// test but is not a valid index.
    /// </summary>
    bool 剩余出兵判断()
    {
        bool 判断 = false;

        if (僵尸数量1.Length > 当前波数)
        {
            if (僵尸数量1[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量2.Length > 当前波数)
        {
            if (僵尸数量2[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量3.Length > 当前波数)
        {
            if (僵尸数量3[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量4.Length > 当前波数)
        {
            if (僵尸数量4[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量5.Length > 当前波数)
        {
            if (僵尸数量5[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量6.Length > 当前波数)
        {
            if (僵尸数量6[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量7.Length > 当前波数)
        {
            if (僵尸数量7[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量8.Length > 当前波数)
        {
            if (僵尸数量8[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量9.Length > 当前波数)
        {
            if (僵尸数量9[当前波数] > 0)
            {
                判断 = true;
            }
        }
        if (僵尸数量10.Length > 当前波数)
        {
            if (僵尸数量10[当前波数] > 0)
            {
                判断 = true;
            }
        }

        return 判断;
    }

    /// <summary>
    /// Scans the unit list for this controller's side: 1 uses 单位集1, 2 uses 单位集2, and any other side
    /// leaves the list empty, which returns false. Destroyed entries are skipped, and the scan
    /// stops at the first unit that 判断目标 accepts.
    /// </summary>
    bool 存活判断()
    {
        bool 判断 = false;

        List<GameObject> 单位集 = new List<GameObject>();

        if (阵营 == 1)
        {
            单位集 = Find.DT游戏主属性().单位集1;
        }
        if (阵营 == 2)
        {
            单位集 = Find.DT游戏主属性().单位集2;
        }

        for (int i = 0; i < 单位集.Count; i++)
        {
            if (单位集[i])
            {
                Data_主属性_单位 data = 单位集[i].GetComponent<Data_主属性_单位>();

                if (判断目标(data))
                {
                    判断 = true;

                    break;
                }
            }
        }

        return 判断;
    }

    /// <summary>
    /// A unit counts as alive only if its 生命值 is above 0 and it is not 占格, so grid-occupying units
    /// never hold back the next wave or victory.
    /// </summary>
    bool 判断目标(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {
            if (data.生命值 <= 0)
            {
                判断 = false;
            }
        }
        if (判断)
        {
            if (data.占格)
            {
                判断 = false;
            }
        }

        return 判断;
    }
}
