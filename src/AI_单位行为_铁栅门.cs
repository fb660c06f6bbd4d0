/*
 * Positions an iron-gate armour piece on its owner unit (ZData). Each frame it copies the owner's
 * side and follows the owner's left forearm bone, or a fixed offset while the owner attacks, and
 * it draws one order above the owner. It switches the gate's slot image as armour health drops
 * through quarters. When armour health reaches zero, or the owner dies or is missing, it throws a
 * debris sprite, frees the owner's hand and destroys itself. Update runs 临界点 before 跟踪, so a break
 * triggered in 跟踪 takes effect on the next frame.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using Photon.Pun;

public class AI_单位行为_铁栅门 : MonoBehaviourPun
{
    public Data_主属性_单位 Data;
    public Data_主属性_单位 ZData;

    public List<AudioClip> 断肢音效 = new List<AudioClip>();
    public List<Sprite> 飞物_铁栅门 = new List<Sprite>();
    public GameObject 掉落物;
    /// <summary>
    /// Smoothed extra offset toward 方向, scaled by the owner's 尺寸. It moves toward 0.1 normally and
    /// toward 0 while the gate has the 受伤 state.
    /// </summary>
    private float 偏转距离 = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        if (ZData)
        {
            Data.阵营 = ZData.阵营;

        }

        // The gate always registers in 单位集1, whatever its 阵营.
        var Find游戏单机主属性 = Find.DT游戏主属性();
        Data.序号 = Find游戏单机主属性.单位集1.Count;
        Find游戏单机主属性.单位集1.Add(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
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
                // The forearm bone's global position gives the gate its height and its x offset
                // when the owner is not attacking.
                Bone 小胳膊 = ZData.Arm.armature.GetBone("左小胳膊");
                Data.阵营 = ZData.阵营;


                if (ZData.当前动画 == "attack")
                {
                    // While the owner attacks, the gate sits 0.3 above the owner's height and
                    // plays clip "2". Otherwise it follows the bone, 1.5 below it, with clip "1".
                    Data.高度 = ZData.高度 + 0.3f;
                    Data.Arm.animation.Play("2", -1);
                }
                else
                {
                    Data.高度 = ZData.高度 + 小胳膊.global.y - 1.5f;
                    Data.Arm.animation.Play("1", -1);
                }

                float 偏转点 = 0.1f;

                if (Data.状态.Count > 0)
                {
                    for (int i = 0; i < Data.状态.Count; i++)
                    {
                        if (Data.状态[i] == "受伤")
                        {
                            偏转点 = 0;
                            break;
                        }
                    }
                }

                // Each frame moves 70% of the remaining gap, which depends on frame rate. For
                // example, from 0.1 toward 0 the offset goes 0.03, then 0.009.
                偏转距离 = Mathf.Lerp(偏转距离, 偏转点, 0.7f);

                if (ZData.当前动画 == "attack")
                {
                    // While attacking, the gate sits a fixed 0.9 ahead of the owner plus the
                    // smoothed offset, and takes the owner's ground y.
                    transform.position = new Vector2(ZData.transform.position.x + 偏转距离 * ZData.方向 * ZData.尺寸 + 0.9f * ZData.方向, ZData.transform.position.y);
                }
                else
                {
                    transform.position = new Vector2(ZData.transform.position.x + 小胳膊.global.x * ZData.方向 + 偏转距离 * ZData.方向 * ZData.尺寸, ZData.transform.position.y);
                }
            }
            else
            {
                // A dead or missing owner sets armour health to 0, so 临界点 breaks the gate on the
                // next frame.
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
            Data.Arm.sortingOrder = ZData.Arm.sortingOrder + 1;
        }
    }
    /// <summary>
    /// Quarter bands of 防具生命值上限 map to display indices 0 to 3. 防具临界点 records the band so the slot
    /// is set only on a change. For example, with a maximum of 1100, 600 lies between 550 and 825,
    /// so it is band 2 and display 1.
    /// </summary>
    void 临界点()
    {
        if (Data.防具 == "铁栅门")
        {
            if (Data.防具生命值 >= Data.防具生命值上限 * 0.75f)
            {
                if (Data.防具临界点 != 1)
                {
                    Data.防具临界点 = 1;
                    Data.Arm.armature.GetSlot("铁栅门").displayIndex = 0;
                }
            }

            if (Data.防具生命值 >= Data.防具生命值上限 * 0.5f && Data.防具生命值 < Data.防具生命值上限 * 0.75f)
            {
                if (Data.防具临界点 != 2)
                {
                    Data.防具临界点 = 2;
                    Data.Arm.armature.GetSlot("铁栅门").displayIndex = 1;
                }
            }

            if (Data.防具生命值 >= Data.防具生命值上限 * 0.25f && Data.防具生命值 < Data.防具生命值上限 * 0.5f)
            {
                if (Data.防具临界点 != 3)
                {
                    Data.防具临界点 = 3;
                    Data.Arm.armature.GetSlot("铁栅门").displayIndex = 2;
                }
            }
            if (Data.防具生命值 < Data.防具生命值上限 * 0.25f)
            {
                if (Data.防具临界点 != 4)
                {
                    Data.防具临界点 = 4;
                    Data.Arm.armature.GetSlot("铁栅门").displayIndex = 3;
                }
            }

            // A value of zero or below first falls in the under-25% band above. Here it is
            // overwritten to 5 and the gate breaks.
            if (Data.防具生命值 <= 0)
            {
                Data.防具临界点 = 5;

                if (断肢音效.Count > 0)
                {
                    AudioPlay.Play(断肢音效[Random.Range(0, 断肢音效.Count)]);
                }

                if (飞物_铁栅门.Count > 0)
                {
                    // Debris is spawned only when sprites are set. It starts 1.2 × 尺寸 above the
                    // gate's height and lands back at the gate's y. It gets random speeds of -6 to
                    // 6 along x and 4 to 8 upward, and half-size scale mirrored by 方向.
                    GameObject 飞物obj = Instantiate(掉落物, transform.position, Quaternion.identity);
                    XG_效果_飞物 效果飞物 = 飞物obj.GetComponent<XG_效果_飞物>();

                    效果飞物.掉落物.GetComponent<SpriteRenderer>().sprite = 飞物_铁栅门[Random.Range(0, 飞物_铁栅门.Count)];

                    飞物obj.transform.position = new Vector2(transform.position.x, transform.position.y + Data.高度 + 1.2f * Data.尺寸);

                    效果飞物.落点Y = transform.position.y;
                    效果飞物.X速度 = Random.Range(-6f, 6f);
                    效果飞物.Y速度 = Random.Range(4f, 8f);

                    效果飞物.掉落物.localScale = new Vector2(Data.尺寸 * Data.方向 * 0.5f, Data.尺寸 * 0.5f);

                    效果飞物.影子.localScale = new Vector2(Data.尺寸 * 12, Data.尺寸 * 4);
                }


                if (ZData)
                {
                    ZData.手持物品 = false;
                    // Clearing the owner's 当前动画 makes it differ from any clip name, so the owner's
                    // own animation code re-selects a clip.
                    ZData.当前动画 = "";
                }

                Destroy(GetComponent<PhotonTransformView>());
                Destroy(GetComponent<PhotonView>());
                Destroy(gameObject);
            }
        }
    }
}
