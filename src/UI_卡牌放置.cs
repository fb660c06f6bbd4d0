/*
 * Drives one card in the seed-selection and battle UI; the same component serves as a picker card
 * (选卡阶段卡牌) and as a slot card in the bar. Update redraws the picture, price, cooldown, selection
 * and affordability overlays each frame, and reprices the sunflower card. 点击 copies a picker card
 * into the first empty slot, empties a slot during selection, or, in battle, makes a cooled and
 * affordable slot the current card, which a map cell then plants. A picker and its slot stay
 * linked through 选卡关联, so emptying the slot re-enables the picker.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_卡牌放置 : MonoBehaviourPun
{
    public Sprite 显示图片;
    public GameObject 生成单位;
    public UI_卡牌放置 选卡关联;
    public int 阵营 = 1;
    public int 方向 = 1;
    public int 价格;
    public float 冷却时间;
    public float 冷却时间上限;
    public bool 立即使用;
    public string 类型 = "种植";
    public bool 选卡阶段卡牌;
    public bool 被点击;
    public bool 种植在草地上 = true;
    public bool 种植在空格子上 = true;
    public bool 种植在容器植物上 = true;
    public bool 种植在任意格子上;
    public bool 容器植物;
    public Image 显示图片组件;
    public Image 冷却覆盖组件;
    public Image 冷却进度条组件;
    public Image 点击覆盖组件;
    public Image 价格覆盖组件;
    public Text 价格文字组件;

    void Start()
    {
        // The master client plays side 1 and every other client side 2; this overrides any value
        // set in the inspector.
        if (PhotonNetwork.IsMasterClient)
        {
            阵营 = 1;
        }
        else
        {
            阵营 = 2;
        }
    }

    void Update()
    {
        状态刷新();

        // The card is matched by prefab name. Its price grows by 25 for each sunflower this side
        // owns, up to 150. Example: 4 sunflowers gives 100, 7 gives 150. An empty slot has no unit.
        if (生成单位 && 生成单位.name == "Obj_向日葵")
        {
            int 数量 = 0;
            // Only 单位集1 is scanned, and it is filtered by this card's side.
            List<GameObject> 单位集 = Find.DT游戏主属性().单位集1;

            for (int i = 0; i < 单位集.Count; i++)
            {
                if (单位集[i])
                {
                    Data_主属性_单位 data = 单位集[i].GetComponent<Data_主属性_单位>();

                    if (data.阵营 == this.阵营)
                    {
                        if (data.名称 == "向日葵")
                        {
                            数量 += 1;
                        }
                    }
                }
            }

            价格 = 数量 * 25;

            if (价格 > 150)
            {
                价格 = 150;
            }
        }
    }

    void 状态刷新()
    {
        if (显示图片组件)
        {
            if (显示图片)
            {
                显示图片组件.sprite = 显示图片;
                显示图片组件.color = new Color(1f, 1f, 1f, 1f);
            }
            else
            {
                显示图片组件.color = new Color(1f, 1f, 1f, 0f);
            }
        }

        if (价格文字组件)
        {
            价格文字组件.text = 价格.ToString();
        }

        // During selection the cooldown neither runs nor shows, so a copied cooldown only starts
        // counting when battle begins.
        if (选卡阶段卡牌 || Find.DT战斗UI主属性().选卡阶段)
        {
            if (冷却覆盖组件)
            {
                冷却覆盖组件.color = new Color(0f, 0f, 0f, 0f);
            }
            if (冷却进度条组件)
            {
                冷却进度条组件.fillAmount = 0;
            }
        }
        else
        {
            if (冷却进度条组件)
            {
                // The cooldown counts up from 0, so the bar drains as the card recovers. Example:
                // 冷却时间 3 with a limit of 10 gives a fill of 0.7.
                冷却进度条组件.fillAmount = 1 - 冷却时间 / 冷却时间上限;
            }
            // Counting stops once the value passes the limit; 点击 needs 冷却时间 to be at least the
            // limit before the card can be selected.
            if (冷却时间 <= 冷却时间上限)
            {
                if (冷却覆盖组件)
                {
                    冷却覆盖组件.color = new Color(0f, 0f, 0f, 0.25f);
                }

                冷却时间 += Time.deltaTime * Find.DT游戏主属性().GameSpeed;
            }
            else if (冷却覆盖组件)
            {
                冷却覆盖组件.color = new Color(0f, 0f, 0f, 0f);
            }
        }

        if (被点击)
        {
            if (点击覆盖组件)
            {
                点击覆盖组件.color = new Color(0f, 0f, 0f, 0.5f);
            }
        }
        else
        {
            if (点击覆盖组件)
            {
                点击覆盖组件.color = new Color(0f, 0f, 0f, 0f);
            }
        }

        // A card is only shown as unaffordable in battle: the price turns red and a dark overlay
        // appears when 阳光值 is below 价格.
        if (Find.DT战斗UI主属性().阳光值 < 价格 && !选卡阶段卡牌 && !Find.DT战斗UI主属性().选卡阶段)
        {
            if (价格文字组件 && 价格覆盖组件)
            {
                价格文字组件.color = new Color(1f, 0f, 0f);
                价格覆盖组件.color = new Color(0f, 0f, 0f, 0.5f);
            }
        }
        else
        {
            if (价格文字组件 && 价格覆盖组件)
            {
                价格文字组件.color = new Color(0f, 0f, 0f);
                价格覆盖组件.color = new Color(0f, 0f, 0f, 0f);
            }
        }
    }

    public void 点击()
    {
        // A selected picker card ignores clicks and stays greyed until its slot is emptied. A
        // selected slot card is deselected and released as the current card.
        if (被点击)
        {
            if (!选卡阶段卡牌)
            {
                被点击 = false;
                Find.DT战斗UI主属性().当前选择卡牌 = null;
            }
            return;
        }

        if (生成单位)
        {
            if (选卡阶段卡牌)
            {
                List<UI_卡牌放置> UI卡牌放置组 = Find.DT战斗UI主属性().阳光卡牌框组;

                // Takes the first slot with no unit. If every slot is full, the click does nothing
                // and the picker stays unselected.
                for (int i = 0; i < UI卡牌放置组.Count; i++)
                {
                    UI_卡牌放置 UI卡牌放置 = UI卡牌放置组[i];

                    if (UI卡牌放置.生成单位)
                    {
                        continue;
                    }
                    else
                    {
                        UI卡牌放置.生成单位 = this.生成单位;
                        UI卡牌放置.价格 = this.价格;
                        UI卡牌放置.显示图片 = this.显示图片;
                        UI卡牌放置.种植在草地上 = this.种植在草地上;
                        UI卡牌放置.种植在任意格子上 = this.种植在任意格子上;
                        UI卡牌放置.种植在空格子上 = this.种植在空格子上;
                        UI卡牌放置.容器植物 = this.容器植物;
                        UI卡牌放置.种植在容器植物上 = this.种植在容器植物上;
                        UI卡牌放置.冷却时间 = this.冷却时间;
                        UI卡牌放置.冷却时间上限 = this.冷却时间上限;
                        UI卡牌放置.立即使用 = this.立即使用;
                        // This back link lets the slot release the picker when the slot is
                        // emptied.
                        UI卡牌放置.选卡关联 = this;

                        this.被点击 = true;

                        break;
                    }
                }

                return;
            }

            // During selection, clicking a filled 种植 slot empties it and re-enables its picker. 类型
            // is not copied, so the slot's own 类型 decides.
            if (Find.DT战斗UI主属性().选卡阶段)
            {
                if (类型 == "种植")
                {
                    this.生成单位 = null;
                    this.价格 = 0;
                    this.显示图片 = null;
                    this.种植在草地上 = false;
                    this.种植在任意格子上 = false;
                    this.种植在空格子上 = false;
                    this.容器植物 = false;
                    this.种植在容器植物上 = false;
                    this.冷却时间 = 0;
                    this.冷却时间上限 = 0;
                    this.立即使用 = false;
                    this.选卡关联.被点击 = false;
                    this.选卡关联 = null;
                }

                return;
            }

            // Sun is only checked here; it is subtracted when a map cell plants the card.
            if (冷却时间 >= 冷却时间上限 && Find.DT战斗UI主属性().阳光值 >= 价格)
            {
                // Clears the highlight on every tagged slot so that only one card shows as
                // selected.
                GameObject[] 阳光卡牌框集合 = GameObject.FindGameObjectsWithTag("阳光卡牌框");

                if (阳光卡牌框集合.Length > 0)
                {
                    for (int i = 0; i < 阳光卡牌框集合.Length; i++)
                    {
                        UI_卡牌放置 UI卡牌放置 = 阳光卡牌框集合[i].GetComponent<UI_卡牌放置>();

                        if (UI卡牌放置)
                        {
                            UI卡牌放置.被点击 = false;
                        }
                    }
                }

                被点击 = true;

                Find.DT战斗UI主属性().当前选择卡牌 = this;
            }
        }
    }
}
