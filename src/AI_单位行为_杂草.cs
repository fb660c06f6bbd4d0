/*
 * Runs a passive local unit. Start registers it in its side's list and hooks frame events, and the
 * REDY event switches the intro clip to "stand". Each frame it then updates the clip, playback
 * speed and draw order, and it destroys itself once health reaches 0.
 */
using UnityEngine;

public class AI_单位行为_杂草 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public string 播放动画;

    void Start()
    {
        Data_主属性_游戏主属性 GM = Find.DT游戏主属性();
        if (Data.阵营 == 1)
        {
            Data.序号 = GM.单位集1.Count;
            GM.单位集1.Add(gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = GM.单位集2.Count;
            GM.单位集2.Add(gameObject);
        }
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
            int TEMP0 = 0;

            switch (播放动画)
            {
                case "redy":
                    TEMP0 = 1;
                    break;
                case "stand":
                    TEMP0 = 1;
                    break;
            }

            // Integer Range(0, 1) returns 0, so clips always use variant 0.
            TEMP0 = Random.Range(0, TEMP0);

            Data.Arm.animation.FadeIn(播放动画 + TEMP0);
        }
    }
    void 动画速度()
    {
        switch (播放动画)
        {
            case "redy":
                Data.Arm.animation.timeScale = Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    void 动画深度()
    {
        // Lower y and larger x draw later, and 序号 breaks ties; x is truncated before scaling.
        Data.Arm.sortingOrder = -(int)(transform.position.y * 50) + (int)transform.position.x * 5 + Data.序号;
    }

    void 临界点()
    {
        // Uses a local Destroy, without the ownership check that the networked units make.
        if (Data.生命值 <= 0)
        { Destroy(gameObject); }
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
