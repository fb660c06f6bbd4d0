/*
 * Runs a local, non-networked support unit that never attacks. It registers in the list that
 * matches its 阵营, plays ready and idle animations, and on a staggered timer applies a "豌豆田" status
 * to nearby units from its own list. Each timed search scans that list and passes every unit that
 * passes 判断目标 to Send传递参数.状态附加响应 with 2f. Health at or below zero destroys it locally.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
public class AI_单位行为_豌豆田 : MonoBehaviour
{
    public Data_主属性_单位 Data;
    public float 攻击冷却;
    public float 攻击冷却上限 = 3;
    public string 播放动画;
    void Start()
    {
        Data_主属性_游戏主属性 GameData = Find.DT游戏主属性();
        // The first search is delayed by the shared 搜索数2, which then advances by deltaTime and
        // wraps to 0 past 搜索间隔2, so successive units search at offset times.
        InvokeRepeating("搜索目标", GameData.搜索数2, GameData.搜索间隔2);
        GameData.搜索数2 += Time.deltaTime;
        if (GameData.搜索数2 > GameData.搜索间隔2) { GameData.搜索数2 = 0; }
        // Only 阵营 1 or 2 registers. Any other value leaves the unit in no list, with 序号 unchanged.
        if (Data.阵营 == 1)
        {
            Data.序号 = GameData.单位集1.Count;
            GameData.单位集1.Add(gameObject);
        }
        if (Data.阵营 == 2)
        {
            Data.序号 = GameData.单位集2.Count;
            GameData.单位集2.Add(gameObject);
        }

        Data.Arm.AddDBEventListener(EventObject.FRAME_EVENT, 自定义事件);//帧事件发生时激活
        Data.当前动画 = "redy";
    }
    void Update()
    {
        动画切换();
        动画速度();
        动画深度();
        临界点();
    }
    private void 动画切换()
    {
        if (Data.当前动画 != 播放动画)
        {
            播放动画 = Data.当前动画;
            int 动画序列 = 0;
            switch (播放动画)
            {
                case "redy":
                    动画序列 = 1;
                    break;
                case "stand":
                    动画序列 = 1;
                    break;
            }
            动画序列 = UnityEngine.Random.Range(0, 动画序列);
            Data.Arm.animation.FadeIn((播放动画 + 动画序列), -1, -1, 0, null, AnimationFadeOutMode.SameLayerAndGroup);
        }
    }
    private void 动画速度()
    {
        switch (播放动画)
        {
            case "redy":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.9f, 1.1f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
            case "stand":
                Data.Arm.animation.timeScale = UnityEngine.Random.Range(0.7f, 1.3f) * Data.全局速度 * Data.移动速度 * Find.DT游戏主属性().GameSpeed;
                break;
        }
    }
    private void 动画深度()
    {
        // The +25 draws this unit above a unit with the same position and 序号. For example, x=2,
        // y=1 and 序号 3 give -50 + 10 + 3 + 25 = -12.
        Data.Arm.sortingOrder = -(int)((transform.position.y) * 50) + (int)transform.position.x * 5 + Data.序号 + 25;
    }
    private void 搜索目标()
    {
        // There is no cooldown gate here, so once past "redy" every timed search applies the
        // status.
        if (Find.DT游戏主属性().GameSpeed > 0 && Data.当前动画 != "redy")
        {
            攻击冷却 = 0;
            List<GameObject> 目标0 = new List<GameObject>();
            if (Data.阵营 == 1)
            {
                // This takes the shared list itself, not a copy, and scans only its own side. With
                // any other 阵营 the loop runs over an empty list.
                目标0 = Find.DT游戏主属性().单位集1;
            }
            if (Data.阵营 == 2)
            {
                目标0 = Find.DT游戏主属性().单位集2;
            }
            for (int num0 = 0; num0 < 目标0.Count; num0++)
            {
                if (目标0[num0])
                {
                    Data_主属性_单位 目标1 = 目标0[num0].GetComponent<Data_主属性_单位>();
                    if (判断目标(目标1))
                    {
                        // Every matching unit receives the call on every search, and repeats are
                        // not filtered out here.
                        Send传递参数.状态附加响应(目标0[num0], "豌豆田", 2f);
                    }
                }
            }
        }
    }
    private void 临界点()
    {
        if (Data.生命值 <= 0)
        {
            Destroy(gameObject);
        }
    }
    //自定义事件
    private void 自定义事件(string type, EventObject eventObject)
    {
        switch (eventObject.name)
        {
            case "REDY":
                Data.当前动画 = "stand";
                break;
        }
    }
    //判断目标
    private bool 判断目标(Data_主属性_单位 data)
    {
        bool 可行性 = true;
        // The unit sits in the same list it scans, so it has to exclude itself.
        if (可行性) { if (gameObject == data.gameObject) { 可行性 = false; } }//不能自己伤害自己=-=
        // Units at or below 生命值临界点 are skipped, not only those at zero health.
        if (可行性) { if (data.生命值 <= data.生命值临界点 || data.非实体) { 可行性 = false; } }
        if (可行性) { if (data.种族 != "豌豆") { 可行性 = false; } }
        // For example, a unit with X体积 0.5 must be within |dx| < 1, and one with Y体积 0.5 within
        // |dy| < 1.
        if (可行性) { if (Mathf.Abs(data.transform.position.x - transform.position.x) >= 0.5f + data.X体积) { 可行性 = false; } }
        if (可行性) { if (Mathf.Abs(data.transform.position.y - transform.position.y) >= 0.5f + data.Y体积) { 可行性 = false; } }
        return 可行性;
    }
}
