/*
 * Handles one clickable map cell, which either plants the current card's unit over the network or
 * shovels this side's plants from the cell. Start registers the cell in 地图格子集 and hides it. 点击
 * reads the card chosen through UI_卡牌放置, checks the cell's terrain and overlapping occupants with
 * 条件判断, then spawns the unit, resets the card's cooldown, charges sun and clears the selection.
 * Occupants are found by testing every unit in both shared unit lists for overlap with the cell's
 * position.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_地图格子 : MonoBehaviourPun
{
    public string 类型 = "草地";
    /// <summary>
    /// 阵营 and 方向 are copied to the planted unit, and a 种植 card only plants on a cell whose 阵营
    /// matches its own.
    /// </summary>
    public int 阵营;
    public float 方向;

    void Start()
    {
        Find.DT游戏主属性().地图格子集.Add(gameObject);
        // Zero alpha hides the cell while leaving its Image component enabled.
        GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Checks the cell's terrain and each grid-occupying unit overlapping this cell against the
    /// card's rules. Any rule that fails rejects the planting.
    /// </summary>
    bool 条件判断()
    {
        bool 判断 = true;

        if (Find.DT战斗UI主属性().当前选择卡牌)
        {
            UI_卡牌放置 UI卡牌放置 = Find.DT战斗UI主属性().当前选择卡牌;
            List<GameObject> 单位集 = new List<GameObject>();

            // A grass-only card is rejected on a non-grass cell, empty or not.
            if (UI卡牌放置.种植在任意格子上 == false && UI卡牌放置.种植在草地上 == true)
            {
                if (this.类型 != "草地")
                {
                    判断 = false;
                }
            }

            // Both lists: the networked units register in 单位集1, the others by side. A unit
            // destroyed since the lists were last cleared is skipped.
            单位集.AddRange(Find.DT游戏主属性().单位集1);
            单位集.AddRange(Find.DT游戏主属性().单位集2);

            for (int i = 0; i < 单位集.Count; i++)
            {
                if (!单位集[i]) continue;
                Data_主属性_单位 data = 单位集[i].GetComponent<Data_主属性_单位>();

                if (目标判断_占格单位(data))
                {
                    // Occupants only matter when the card allows empty cells; if 种植在空格子上 is false,
                    // nothing on the cell can reject it.
                    if (UI卡牌放置.种植在空格子上)
                    {
                        // A card that may sit on container plants needs every occupant to be one.
                        // Example: a non-container plant on the cell rejects it, while a container
                        // alone accepts it.
                        if (UI卡牌放置.种植在容器植物上)
                        {
                            if (data.容器植物 == false)
                            {
                                判断 = false;
                            }
                        }

                        // A container card is rejected wherever a container already stands.
                        if (UI卡牌放置.容器植物)
                        {
                            if (data.容器植物)
                            {
                                判断 = false;
                            }
                        }
                    }
                }
            }
        }

        return 判断;
    }

    /// <summary>
    /// Removes this side's plant from the cell. A non-container plant is destroyed first and ends
    /// the search. A container plant is destroyed only if no other plant of this side overlaps the
    /// cell, so a plant sitting on a container takes two shovel uses to clear.
    /// </summary>
    void 铲除植物()
    {
        List<GameObject> 单位集 = new List<GameObject>();

        单位集.AddRange(Find.DT游戏主属性().单位集1);
        单位集.AddRange(Find.DT游戏主属性().单位集2);

        GameObject PreObj = null;

        for (int i = 0; i < 单位集.Count; i++)
        {
            if (!单位集[i]) continue;
            Data_主属性_单位 data = 单位集[i].GetComponent<Data_主属性_单位>();

            if (目标判断_占格单位(data))
            {
                // Reads the current card, so 点击 must call this method before clearing the card.
                UI_卡牌放置 UI卡牌放置 = Find.DT战斗UI主属性().当前选择卡牌;

                if (data.植物类型 == "植物" && data.阵营 == UI卡牌放置.阵营)
                {
                    if (data.容器植物)
                    {
                        PreObj = data.gameObject;
                    }
                    if(data.容器植物 == false)
                    {
                        // Uses PhotonNetwork.Destroy because planted units are created with
                        // PhotonNetwork.Instantiate.
                        PhotonNetwork.Destroy(data.gameObject);
                        PreObj = null;
                        break;
                    }
                }
            }
        }

        if (PreObj)
        {
            PhotonNetwork.Destroy(PreObj);
        }
    }

    /// <summary>
    /// A unit occupies this cell if it is alive, not 非实体 and 占格, and lies within 0.5 plus its size
    /// on each axis. Example: with X体积 0.3, a unit 0.7 to the side counts because 0.7 &lt; 0.8; at
    /// 0.8 it does not.
    /// </summary>
    bool 目标判断_占格单位(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {
            if (data.生命值 <= 0 || data.非实体)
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
            if (Mathf.Abs(data.transform.position.x - this.transform.position.x) >= 0.5f + data.X体积)
            {
                判断 = false;
            }
        }
        if (判断)
        {
            if (Mathf.Abs(data.transform.position.y - this.transform.position.y) >= 0.5f + data.Y体积)
            {
                判断 = false;
            }
        }

        return 判断;
    }

    /// <summary>
    /// Uses the same overlap test, but requires 容器植物 instead of 占格.
    /// </summary>
    bool 目标判断_容器单位(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {
            if (data.生命值 <= 0 || data.非实体)
            {
                判断 = false;
            }
        }
        if (判断)
        {
            if (data.容器植物 == false)
            {
                判断 = false;
            }
        }
        if (判断)
        {
            if (Mathf.Abs(data.transform.position.x - this.transform.position.x) >= 0.5f + data.X体积)
            {
                判断 = false;
            }
        }
        if (判断)
        {
            if (Mathf.Abs(data.transform.position.y - this.transform.position.y) >= 0.5f + data.Y体积)
            {
                判断 = false;
            }
        }

        return 判断;
    }

    /// <summary>
    /// Same as 目标判断_占格单位, with the added need for 植物类型 to be "植物".
    /// </summary>
    bool 目标判断_占格植物(Data_主属性_单位 data)
    {
        bool 判断 = true;

        if (判断)
        {
            if (data.生命值 <= 0 || data.非实体)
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
            if (data.植物类型 != "植物")
            {
                判断 = false;
            }
        }
        if (判断)
        {
            if (Mathf.Abs(data.transform.position.x - this.transform.position.x) >= 0.5f + data.X体积)
            {
                判断 = false;
            }
        }
        if (判断)
        {
            if (Mathf.Abs(data.transform.position.y - this.transform.position.y) >= 0.5f + data.Y体积)
            {
                判断 = false;
            }
        }

        return 判断;
    }

    public void 点击()
    {
        if (Find.DT战斗UI主属性())
        {
            if (Find.DT战斗UI主属性().当前选择卡牌)
            {
                // Planting needs a 种植 card of the cell's side that passes 条件判断 and has a unit to
                // spawn.
                if (Find.DT战斗UI主属性().当前选择卡牌.类型 == "种植" && Find.DT战斗UI主属性().当前选择卡牌.阵营 == this.阵营)
                {
                    if (条件判断() == true && Find.DT战斗UI主属性().当前选择卡牌.生成单位)
                    {
                        List<AudioClip> AC音效 = Find.DT战斗UI主属性().种植音效;

                        if (AC音效.Count > 0)
                        {
                            AudioPlay.Play(AC音效[UnityEngine.Random.Range(0, AC音效.Count)]);
                        }

                        UI_卡牌放置 UI卡牌放置 = Find.DT战斗UI主属性().当前选择卡牌;
                        // PhotonNetwork.Instantiate looks the prefab up by name, so the prefab
                        // must be reachable under that name in Photon's prefab pool.
                        Data_主属性_单位 data = PhotonNetwork.Instantiate(UI卡牌放置.生成单位.name, this.transform.position, Quaternion.identity).GetComponent<Data_主属性_单位>();

                        if (data)
                        {
                            data.阵营 = this.阵营;
                            data.方向 = this.方向;
                        }

                        UI卡牌放置.被点击 = false;
                        UI卡牌放置.冷却时间 = 0f;
                        // Sun was checked when the card was selected, not here.
                        Find.DT战斗UI主属性().阳光值 -= UI卡牌放置.价格;
                        Find.DT战斗UI主属性().当前选择卡牌 = null;
                    }
                }
                // The card is read again because planting may have just cleared it. A shovel is
                // not checked against the cell's side; 铲除植物 limits removal to the card's side
                // instead.
                if (Find.DT战斗UI主属性().当前选择卡牌 && Find.DT战斗UI主属性().当前选择卡牌.类型 == "铲子" && Find.DT战斗UI主属性().当前选择卡牌.生成单位)
                {
                    List<AudioClip> AC音效 = Find.DT战斗UI主属性().种植音效;

                    if (AC音效.Count > 0)
                    {
                        AudioPlay.Play(AC音效[UnityEngine.Random.Range(0, AC音效.Count)]);
                    }

                    UI_卡牌放置 UI卡牌放置 = Find.DT战斗UI主属性().当前选择卡牌;

                    // The shovel's unit is created locally, not over the network.
                    Instantiate(UI卡牌放置.生成单位, this.transform.position, Quaternion.identity);
                    UI卡牌放置.被点击 = false;
                    UI卡牌放置.冷却时间 = 0f;
                    铲除植物();
                    Find.DT战斗UI主属性().当前选择卡牌 = null;
                }
            }
        }
    }
}
