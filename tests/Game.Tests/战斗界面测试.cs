/*
 * Drives the card draft and in-battle card use through clicks on named scene objects. 选卡测试 enters
 * level 1 and reads the six slots as the 生成单位 names of 阳光卡牌框组, with the start button and game
 * speed. 出卡种植测试 drafts in its constructor, so each test begins in battle with the level's own sun,
 * and checks selection, prices, planting, cooldowns, the shovel and falling sun. The click
 * "阳光卡牌框(Clone) n" and 槽(n) both refer to index n-1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 选卡测试 : 玩法
{
    static UI_卡牌放置 卡(string 名) => 全部<UI_卡牌放置>().Single(c => c.name == "卡_" + 名);
    /// <summary>
    /// Empty slots read as null, so new string[6] matches a fresh draft.
    /// </summary>
    static string[] 卡槽 => 战斗UI.阳光卡牌框组.Select(s => s.生成单位 ? s.生成单位.name : null).ToArray();

    [Fact]
    public void 选卡_填满六个卡槽后开始战斗()
    {
        进入关卡();
        Assert.Equal(new string[6], 卡槽);
        选卡开战("向日葵", "豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹", "西瓜投手");
        Assert.Equal(new[] { "Obj_向日葵", "Obj_豌豆射手", "Obj_坚果墙", "Obj_土豆地雷", "Obj_樱桃炸弹", "Obj_西瓜投手" }, 卡槽);
        // Slot 2 holds 豌豆射手 at 100. Once the draft closes, speed is 1 and the draft screen is
        // gone.
        Assert.Equal(100, 战斗UI.阳光卡牌框组[1].价格);
        Assert.False(战斗UI.选卡阶段);
        Assert.Equal(1, 游戏.GameSpeed);
        Assert.Null(玩家.Find("选卡界面"));
    }

    [Fact]
    public void 选卡_已选的卡和卡槽满时不再填卡()
    {
        进入关卡();
        // Clicking the same card twice fills one slot. With all six filled, the seventh card stays
        // unpicked.
        Do("click 卡_向日葵", "click 卡_向日葵");
        Assert.Equal(new[] { "Obj_向日葵", null, null, null, null, null }, 卡槽);
        foreach (string 名 in new[] { "豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹", "西瓜投手", "大嘴花" }) Do("click 卡_" + 名);
        Assert.DoesNotContain("Obj_大嘴花", 卡槽);
        Assert.False(卡("大嘴花").被点击);
        Assert.True(卡("西瓜投手").被点击);
    }

    [Fact]
    public void 选卡_点已填卡槽清空并放回卡牌_有空槽不能开战()
    {
        进入关卡();
        foreach (string 名 in new[] { "向日葵", "豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹", "西瓜投手" }) Do("click 卡_" + 名);
        Do("wait 0.05");
        Assert.True(玩家.Find("开始战斗").GetComponent<Button>().interactable);
        // Clicking filled slot 2 empties it and returns 豌豆射手. With a gap, the start button is
        // disabled, clicking it keeps the draft at speed 0, and the next card fills index 1
        // without a null error.
        Do("click 阳光卡牌框(Clone) 2", "wait 0.05");
        Assert.Null(卡槽[1]);
        Assert.False(卡("豌豆射手").被点击);
        Assert.False(玩家.Find("开始战斗").GetComponent<Button>().interactable);
        Do("click 开始战斗", "wait 0.05");
        Assert.True(战斗UI.选卡阶段);
        Assert.Equal(0, 游戏.GameSpeed);
        Do("click 卡_大嘴花");
        Assert.Equal("Obj_大嘴花", 卡槽[1]);
        Assert.DoesNotContain("NullReferenceException", 日志);
    }
}

public class 出卡种植测试 : 玩法
{
    public 出卡种植测试()
    {
        进入关卡();
        选卡开战("向日葵", "豌豆射手", "坚果墙", "土豆地雷", "寒冰豌豆射手", "豌豆田");
    }

    static UI_卡牌放置 槽(int n) => 战斗UI.阳光卡牌框组[n - 1];
    static Data_主属性_单位[] 单位(string 名称) => 全部<Data_主属性_单位>().Where(d => d.名称 == 名称).ToArray();

    [Fact]
    public void 出卡_点卡牌选中_选另一张换选_再点取消()
    {
        Do("click 阳光卡牌框(Clone) 2");
        Assert.True(槽(2).被点击);
        Assert.Same(槽(2), 战斗UI.当前选择卡牌);
        Do("click 阳光卡牌框(Clone) 3", "wait 0.05");
        Assert.False(槽(2).被点击);
        Assert.Same(槽(3), 战斗UI.当前选择卡牌);
        // Alpha 0.5 on the click overlay marks the selected card; 0 marks the others.
        Assert.Equal((new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.5f)), (槽(2).点击覆盖组件.color, 槽(3).点击覆盖组件.color));
        Do("click 阳光卡牌框(Clone) 3");
        Assert.False(槽(3).被点击);
        Assert.Null(战斗UI.当前选择卡牌);
    }

    [Fact]
    public void 出卡_阳光不足不能选_价格变红()
    {
        Do("wait 0.05");
        // Slot 5 costs more than the starting sun, so its price is red and its overlay dark, and
        // clicks are ignored. At 175 sun it becomes selectable and the price turns black.
        Assert.Equal(new Color(1, 0, 0), 槽(5).价格文字组件.color);
        Assert.Equal(new Color(0, 0, 0), 槽(2).价格文字组件.color);
        Assert.Equal((new Color(0, 0, 0, 0.5f), new Color(0, 0, 0, 0)), (槽(5).价格覆盖组件.color, 槽(2).价格覆盖组件.color));
        Do("click 阳光卡牌框(Clone) 5");
        Assert.False(槽(5).被点击);
        战斗UI.阳光值 = 175;
        Do("wait 0.05", "click 阳光卡牌框(Clone) 5");
        Assert.True(槽(5).被点击);
        Assert.Equal(new Color(0, 0, 0), 槽(5).价格文字组件.color);
    }

    [Fact]
    public void 种植_在格子种下单位_扣阳光_重置冷却并取消选中()
    {
        Do("click 阳光卡牌框(Clone) 3", "click 格子2-3", "wait 0.05");
        Data_主属性_单位 坚果墙 = Assert.Single(单位("坚果墙"));
        // 格子2-3 maps to (-10, 2). The unit is side 1 facing 1, sun drops to 100, and the slot's
        // 冷却时间 is back under 0.1.
        Assert.Equal(new Vector3(-10, 2), 坚果墙.transform.position);
        Assert.Equal((1, 1f), (坚果墙.阵营, 坚果墙.方向));
        Assert.Equal(100, 战斗UI.阳光值);
        Assert.True(槽(3).冷却时间 < 0.1f);
        Assert.False(槽(3).被点击);
        Assert.Null(战斗UI.当前选择卡牌);
        Assert.Contains("[1] sound 种植", 日志);
    }

    [Fact]
    public void 种植_冷却中不能选_格子被占拒绝_阳光只扣一次()
    {
        // Clicking the occupied cell, or another cell after the card is used, plants nothing more.
        // The card cannot be picked while its cooldown bar is nearly full.
        Do("click 阳光卡牌框(Clone) 3", "click 格子2-3", "wait 0.05", "click 格子2-3", "click 格子2-4", "wait 0.05");
        Assert.Single(单位("坚果墙"));
        Assert.Equal(100, 战斗UI.阳光值);
        Do("click 阳光卡牌框(Clone) 3");
        Assert.False(槽(3).被点击);
        Assert.True(槽(3).冷却进度条组件.fillAmount > 0.9f);
        Assert.Equal(new Color(0, 0, 0, 0.25f), 槽(3).冷却覆盖组件.color);
        // Marking 格子2-5 as 水 makes it refuse the land mine, as occupied 格子2-3 does. The card stays
        // selected and uncharged until free 格子2-4 is clicked.
        玩家.Find("格子2-5").GetComponent<UI_地图格子>().类型 = "水";
        Do("click 阳光卡牌框(Clone) 4", "click 格子2-3", "click 格子2-5", "wait 0.05");
        Assert.Empty(单位("土豆地雷"));
        Assert.Equal(100, 战斗UI.阳光值);
        Assert.True(槽(4).被点击);
        // After 10.1 s slot 3's cooldown is over: selectable, bar near empty, overlay clear.
        Do("click 格子2-4", "wait 10.1", "click 阳光卡牌框(Clone) 3");
        Assert.Single(单位("土豆地雷"));
        Assert.True(槽(3).被点击);
        Assert.True(槽(3).冷却进度条组件.fillAmount < 0.1f);
        Assert.Equal(new Color(0, 0, 0, 0), 槽(3).冷却覆盖组件.color);
    }

    [Fact]
    public void 向日葵价格_每株己方向日葵加25_最多150()
    {
        // The price is 25 per own sunflower, capped at 150. The first is planted without lowering
        // the 150 sun; one sunflower then gives 25, while seven would give 175 and are held at
        // 150. The side-2 one is not counted.
        Do("click 阳光卡牌框(Clone) 1", "click 格子1-1", "wait 0.05");
        Assert.Equal(150, 战斗UI.阳光值);
        Assert.Equal(25, 槽(1).价格);
        放置("向日葵", 0, 0, 2);
        Do("wait 0.05");
        Assert.Equal(25, 槽(1).价格);
        for (int i = 0; i < 6; i++) 放置("向日葵", -14 + 2 * i, -4, 1);
        Do("wait 0.05");
        Assert.Equal(150, 槽(1).价格);
    }

    [Fact]
    public void 铲子_铲掉格子上的植物()
    {
        Do("click 阳光卡牌框(Clone) 3", "click 格子2-3", "wait 0.05", "click 铲子", "click 格子2-3", "wait 0.05");
        Assert.Empty(单位("坚果墙"));
        Assert.NotNull(玩家.Find("铲子效果(Clone)"));
        // A 坚果墙 placed and destroyed elsewhere must not stop the freed 格子2-3 from taking the land
        // mine.
        var 坚果墙 = 放置("坚果墙", 0, -4, 1);
        Do("wait 0.02");
        Object.Destroy(坚果墙.gameObject);
        Do("wait 0.02", "click 阳光卡牌框(Clone) 4", "click 格子2-3", "wait 0.05");
        Assert.Single(单位("土豆地雷"));
    }

    [Fact]
    public void 铲子_先铲容器上的植物_容器最后铲_不铲对方植物()
    {
        // The 豌豆射手 goes onto the 豌豆田 on the same cell. The shovel takes the top plant first and
        // the 豌豆田 next, never the side-2 坚果墙 placed at that cell's point (-10, 0).
        Do("click 阳光卡牌框(Clone) 6", "click 格子3-3", "wait 0.05", "click 阳光卡牌框(Clone) 2", "click 格子3-3", "wait 0.05");
        Assert.Single(单位("豌豆射手"));
        放置("坚果墙", -10, 0, 2);
        Do("wait 0.05", "click 铲子", "click 格子3-3", "wait 0.05");
        Assert.Empty(单位("豌豆射手"));
        Assert.Single(单位("豌豆田"));
        Do("click 铲子", "click 格子3-3", "wait 0.05");
        Assert.Empty(单位("豌豆田"));
        Assert.Single(单位("坚果墙"));
    }

    [Fact]
    public void 阳光_天降阳光_点击只加一次_飞向计数后移除()
    {
        // No sun by 9.9 s, one by 10.1 s. Two clicks add 25 only once, and after 3 s it is gone
        // with the counter text matching.
        Do("wait 9.9");
        Assert.Null(玩家.Find("阳光(Clone)"));
        Do("wait 0.2", "click 阳光(Clone)", "click 阳光(Clone)");
        Assert.Equal(175, 战斗UI.阳光值);
        Assert.Contains("[1] sound 拾取阳光", 日志);
        Do("wait 3");
        Assert.Null(玩家.Find("阳光(Clone)"));
        Assert.Equal(175, 战斗UI.阳光值);
        Assert.Equal("175", 战斗UI.阳光显示框.text);
    }
}
