using UnityEngine;
using Xunit;

public class 菜单测试 : 玩法
{
    [Fact]
    public void 选关_载入关卡并带上该关的波数控制器()
    {
        Do("click 关卡2", "wait 0.1");
        Assert.Equal(Scenes.关卡场景, Runtime.Current.SceneName);
        UI_关卡波数 波数 = 找<UI_关卡波数>();
        Assert.Equal("关卡2(Clone)", 波数.name);
        Assert.Equal(Prefabs.All["Obj_小鬼僵尸"], 波数.僵尸类型2);
    }
}
