/*
 * Makes a held newspaper follow the forearm bone of the unit in ZData, draw just above it, and
 * change its sprite as its own armour health falls. Start copies the holder's faction and adds the
 * newspaper to the shared faction list, which is the same list opposing units scan for targets.
 * Each frame, Update runs the damage-stage check before the follow step. When the holder is
 * missing or dead, the follow step zeroes the armour health. On the next frame the check then
 * scatters the newspaper pieces, releases the holder and destroys this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_单位行为_报纸 : MonoBehaviour
{
    #region 参数
    public Data_主属性_单位 Data;
    public Data_主属性_单位 ZData;

    /// <summary>
    /// Smoothed horizontal offset from the holder. 跟踪 eases it toward 0.5 or 0.4 and scales it by
    /// the holder's 方向 and 尺寸.
    /// </summary>
    private float 偏转距离 = 0.5f;
    #endregion
    #region 组件
    public List<AudioClip> 断肢音效 = new List<AudioClip>();
    public List<AudioClip> 死亡音效 = new List<AudioClip>();
    public List<AudioClip> 愤怒音效 = new List<AudioClip>();
    /// <summary>
    /// When the newspaper breaks, every sprite in this list is spawned as its own falling piece,
    /// rather than one picked at random.
    /// </summary>
    public List<Sprite> 飞物_报纸 = new List<Sprite>();
    /// <summary>
    /// Prefab instantiated once per piece; it must carry an XG_效果_飞物 component, which is read with
    /// GetComponent when the piece is set up.
    /// </summary>
    public GameObject 掉落物;
    #endregion
    void Start()
    {
        // The faction is taken from the holder before registration so the newspaper lands in the
        // holder's faction list.
        if (ZData)
        {
            Data.阵营 = ZData.阵营;
        }
        
        Data_主属性_游戏主属性 GameData = Find.DT游戏主属性();
        if (Data.阵营 == 1)
        {
            // 序号 is the count before Add, which is the newspaper's index in the list.
            Data.序号 = GameData.单位集1.Count;
            GameData.单位集1.Add(this.gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = GameData.单位集2.Count;
            GameData.单位集2.Add(this.gameObject);
        }
    }
    void Update()
    {
        // 临界点 runs first, so armour health zeroed by 跟踪 is acted on in the next frame.
        临界点();
        跟踪();
        动画深度();
    }
    void 跟踪()
    {
        if (ZData)
        {
            if (ZData.生命值 > 0)
            {
                DragonBones.Bone Arm_L_B = ZData.Arm.armature.GetBone("左小胳膊");

                Data.阵营 = ZData.阵营;
                // Height follows the holder's left forearm bone: holder height plus the bone's
                // global y, minus a fixed 0.9.
                Data.高度 = ZData.高度 + Arm_L_B.global.y - 0.9f;

                Data.Arm.animation.Play("1");

                
                // The target offset drops from 0.5 to 0.4 while this newspaper's own 状态 list
                // contains 受伤; the loop stops at the first match.
                float 偏转点 = 0.5f;
                if (Data.状态.Count > 0)
                {
                    for (int i = 0; i < Data.状态.Count; i++)
                    {
                        if (Data.状态[i] == "受伤")
                        {
                            偏转点 = 0.4f;
                            break;
                        }
                    }
                }
                // Lerp with t = 0.9 closes 90% of the remaining gap each frame, e.g. 0.5 toward
                // 0.4 gives 0.41, then 0.401.
                偏转距离 = Mathf.Lerp(偏转距离, 偏转点, 0.9f);

                // While the holder attacks, the bone's x is ignored and a fixed 0.9 reach is
                // added; e.g. holder x 10, 方向 -1, 尺寸 1 and offset 0.5 give 10 - 0.5 - 0.9 = 8.6.
                // Otherwise the bone's global x, mirrored by 方向, sets the reach.
                if (ZData.当前动画== "attack")
                {
                    transform.position = new Vector2(ZData.transform.position.x + 偏转距离 * ZData.方向 * ZData.尺寸 + 0.9f*ZData.方向, ZData.transform.position.y) ;
                }
                else
                {
                    transform.position = new Vector2(ZData.transform.position.x + Arm_L_B.global.x* ZData.方向 + 偏转距离 * ZData.方向 * ZData.尺寸 , ZData.transform.position.y);
                }
            }
            else
            {
                // A dead or missing holder zeroes armour health, so 临界点 breaks the newspaper on
                // the next frame.
                Data.防具生命值 = 0;
            }
        }
        else
        {
            Data.防具生命值 = 0;
        }
    }

    void 动画深度()
    {
        if (ZData)
        {
            // One above the holder's order, so the newspaper draws in front of the unit holding
            // it.
            Data.Arm.sortingOrder = ZData.Arm.sortingOrder+1;
        }
    }

    void 临界点()
    {
        // Four bands, in quarters of 防具生命值上限, choose frames 0 to 3 of the 报纸1 slot; e.g. with a
        // cap of 100, health 60 falls in [50, 75) and shows frame 1. 防具临界点 records the band so the
        // slot is set only when the band changes.
        if (Data.防具 == "报纸")
        {
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.75f)
            {
                if (Data.防具临界点 != 1)
                {
                    Data.防具临界点 = 1;
                    Data.Arm.armature.GetSlot("报纸1").displayIndex = 0;
                }
            }
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.5f && Data.防具生命值 < Data.防具生命值上限 * 0.75f)
            {
                if (Data.防具临界点 != 2)
                {
                    Data.防具临界点 = 2;
                    Data.Arm.armature.GetSlot("报纸1").displayIndex = 1;
                }
            }
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.25f && Data.防具生命值 < Data.防具生命值上限 * 0.5f)
            {
                if (Data.防具临界点 != 3)
                {
                    Data.防具临界点 = 3;
                    Data.Arm.armature.GetSlot("报纸1").displayIndex = 2;
                }
            }

            if (Data.防具生命值 < Data.防具生命值上限 * 0.25f)
            {
                if (Data.防具临界点 != 4)
                {
                    Data.防具临界点 = 4;
                    Data.Arm.armature.GetSlot("报纸1").displayIndex = 3;
                }
            }

            // At zero or below, one frame plays the sounds, throws all the pieces, releases the
            // holder and destroys this object.
            if (Data.防具生命值 <= 0)
            {
                if (断肢音效.Count > 0)
                {
                    AudioPlay.Play(断肢音效[UnityEngine.Random.Range(0, 断肢音效.Count)]);
                }
                if (飞物_报纸.Count > 0)
                {
                    for (int i = 0; i < 飞物_报纸.Count; i++)
                    {
                        GameObject FX = Instantiate(掉落物, transform.position, Quaternion.identity);
                        XG_效果_飞物 FX_脚本 = FX.GetComponent<XG_效果_飞物>();
                        FX_脚本.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_报纸[i];
                        // Pieces start 高度 plus 1.2 × 尺寸 above the unit and fall back to the unit's
                        // current y (落点Y).
                        FX.transform.position = new Vector2(transform.position.x, transform.position.y + Data.高度 + 1.2f * Data.尺寸);
                        FX_脚本.落点Y = transform.position.y;
                        FX_脚本.X速度 = UnityEngine.Random.Range(-6f, 6f);
                        FX_脚本.Y速度 = UnityEngine.Random.Range(4f, 8f);
                        FX_脚本.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);
                        FX_脚本.影子.localScale = new Vector2(Data.尺寸 * 7, Data.尺寸 * 4);
                    }
                }

                //释放防具
                if (ZData)
                {
                    // With 手持物品 false, the holder's clip names drop the _t suffix and it walks
                    // 1.25× faster. Clearing 当前动画 makes it pick a new animation, and its damage
                    // multiplier rises by 5.
                    ZData.手持物品 = false;
                    ZData.当前动画 = "";
                    ZData.攻击力倍数 += 5;
                    Send传递参数.状态附加响应(ZData.gameObject, "报纸僵尸", -1);

                    if (死亡音效.Count > 0)
                    {
                        AudioPlay.Play(死亡音效[UnityEngine.Random.Range(0, 死亡音效.Count)]);
                    }
                    if (愤怒音效.Count > 0)
                    {
                        AudioPlay.Play(愤怒音效[UnityEngine.Random.Range(0, 愤怒音效.Count)]);
                    }
                }
                Destroy(this.gameObject);
            }
        }      
    }
}
