using UnityEngine;

/// <summary>玩法 with a unit placed as a wave places one, and two players matched into the battle room.</summary>
public abstract class 场景玩法 : 玩法
{
    /// <summary>A unit placed as the wave controller places one: a plain copy, then its side and facing.</summary>
    protected static Data_主属性_单位 放置(string 单位, float x, float y = 0, int 阵营 = 2)
    {
        var data = Object.Instantiate(Prefabs.All["Obj_" + 单位], new Vector3(x, y), Quaternion.identity).GetComponent<Data_主属性_单位>();
        (data.阵营, data.方向) = (阵营, 阵营 == 2 ? -1 : 1);
        return data;
    }

    /// <summary>Players 1 (甲, the master) and 2 (乙) matched from the lobby into the battle room; player 1 is current.</summary>
    protected void 双人对战()
    {
        Do("click 大厅", "wait 0.1", "type 名字输入 甲", "click 开始按钮", "wait 0.1",
           "client 2", "click 大厅", "wait 0.1", "type 名字输入 乙", "click 开始按钮", "wait 0.3", "client 1");
    }
}
