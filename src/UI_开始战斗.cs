/*
 * Enables the start button only when every sun card slot holds a unit. Its click handler ends card
 * selection, sets game speed to 1 and removes the selection screen.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class UI_开始战斗 : MonoBehaviour
{
    public Button button;
    public GameObject 选卡界面;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        条件判断();
    }




    void 条件判断()
    {
        List<UI_卡牌放置> 阳光卡牌框组 = Find.DT战斗UI主属性().阳光卡牌框组;

        // With no slots at all, no slot counts as empty, so the button is enabled.
        bool 有空位 = false;
        for (int i = 0; i < 阳光卡牌框组.Count; i++)
        {
            if (!阳光卡牌框组[i].生成单位)
            {
                有空位 = true;
                break;
            }
        }
        if (有空位)
        {
            button.interactable = false;
        }
        else
        {
            button.interactable = true;
        }
    }




    //事件
    public void 开始战斗()
    {
        Find.DT战斗UI主属性().选卡阶段 = false;
        Find.DT游戏主属性().GameSpeed = 1f;

        Destroy(选卡界面);
    }
}
