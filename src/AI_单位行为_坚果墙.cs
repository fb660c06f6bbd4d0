/*
 * Runs a passive networked unit that only animates, changes its body and mouth art as health
 * falls, and is removed at zero health. Start registers it in 单位集1 and hooks frame events. Once
 * the REDY event ends the intro clip, 临界点 chooses "hit" or "stand" each frame from Data.状态, and
 * 动画切换 fades in whichever clip changed.
 */
using Photon.Pun;
using UnityEngine;

public class AI_单位行为_坚果墙 : MonoBehaviourPun
{
    public Data_主属性_单位 Data;
    public string 播放动画;

    void Start()
    {
        Data_主属性_游戏主属性 GM = Find.DT游戏主属性();
        Data.序号 = GM.单位集1.Count;
        GM.单位集1.Add(gameObject);
        Data.Arm.AddDBEventListener("frameEvent", 自定义事件);
        Data.当前动画 = "redy";
    }

    void Update()
    {
        动画切换();
        动画速度();
        动画深度();
        临界点();
    }

    void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            Data.Arm.animation.FadeIn(播放动画 + 0);
        }
    }
    void 动画速度()
    {
        switch (播放动画)
        {
            case "stand":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "walk":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "attack":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.攻击速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "death":
                Data.Arm.animation.timeScale = Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        // The fixed +25 places it above a unit at the same position and 序号 that has no offset.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号 + 25;
    }

    void 临界点()
    {
        // State-driven switching is held off until the intro clip has finished. After that, any
        // "受伤" entry in 状态 selects "hit".
        if (Data.当前动画 != "redy")
        {
            bool 受击 = false;
            if (Data.状态.Count > 0)
            {
                for (int i0 = 0; i0 < Data.状态.Count; i0++)
                {
                    if (Data.状态[i0] == "受伤")
                    {
                        受击 = true;
                        break;
                    }
                }
            }
            if (受击)
            {
                Data.当前动画 = "hit";
            }
            else
            {
                Data.当前动画 = "stand";
            }
        }
        // Five health bands map to display indices on the body and mouth slots. 临界点 records the
        // current band, so slots change only when health crosses a band edge. Example: with a
        // maximum of 1000, 生命值 550 lies in 400 to 600, which is band 3: body 2, mouth 0.
        if (Data.生命值 >= Data.生命值上限 * 0.8f && Data.临界点 != 1)
        {
            Data.临界点 = 1;
            Data.Arm.armature.GetSlot("身体").displayIndex = 0;
        }
        if (Data.生命值 >= Data.生命值上限 * 0.6f && Data.生命值 < Data.生命值上限 * 0.8f && Data.临界点 != 2)
        {
            Data.临界点 = 2;
            Data.Arm.armature.GetSlot("身体").displayIndex = 1;
        }
        if (Data.生命值 >= Data.生命值上限 * 0.4f && Data.生命值 < Data.生命值上限 * 0.6f && Data.临界点 != 3)
        {
            Data.临界点 = 3;
            Data.Arm.armature.GetSlot("身体").displayIndex = 2;
            Data.Arm.armature.GetSlot("嘴").displayIndex = 0;
        }
        if (Data.生命值 >= Data.生命值上限 * 0.2f && Data.生命值 < Data.生命值上限 * 0.4f && Data.临界点 != 4)
        {
            Data.临界点 = 4;
            Data.Arm.armature.GetSlot("身体").displayIndex = 3;
            Data.Arm.armature.GetSlot("嘴").displayIndex = 2;
        }

        if (Data.生命值 < Data.生命值上限 * 0.2f && Data.临界点 != 5)
        {
            Data.临界点 = 5;
            Data.Arm.armature.GetSlot("身体").displayIndex = 4;
            Data.Arm.armature.GetSlot("嘴").displayIndex = 2;
        }
        // Only the owning client issues the network destroy.
        if (Data.生命值 <= 0)
        {
            if (photonView.IsMine)
            {
                PhotonNetwork.Destroy(gameObject);
            }
        }
    }


    void 自定义事件(string type, DragonBones.EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "REDY":
                Data.当前动画 = "stand";
                break;
        }

    }
}
