/*
 * Checks each plant by starting a battle with a six-card set and planting from a slot. Where
 * needed, a behaviour cooldown is set through 脚本 so the action falls inside the wait. Side-2
 * zombies are placed at chosen points, and health, statuses, animations and sprites are read
 * afterwards. The 联机 tests run two players and switch clients to see which player an effect
 * appears for.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 13 to 25: each plant planted from its card, a zombie sent at it, frames run.</summary>
public class 植物测试 : 玩法
{
    static readonly string[] 联机 = { "向日葵", "豌豆射手", "寒冰豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹" };
    static readonly string[] 单机 = { "大嘴花", "焰皇花", "流星果", "芦荟护士", "阳光豆芽", "坚果墙" };

    static T 脚本<T>(Data_主属性_单位 d) => d.GetComponent<T>();

    [Fact]
    public void 向日葵_只给主人产阳光_咬近处的敌人()
    {
        对战(联机);
        var 向日葵 = 种植(1, "格子3-2");
        Do("wait 0.02", "client 2");
        // On client 2 the only unit is the copy of player 1's sunflower. Its cooldown is set too,
        // so the final check on client 2 would see any sun the copy made.
        脚本<AI_单位行为_向日葵>(全部<Data_主属性_单位>().Single()).阳光冷却 = 14.5f;
        Do("client 1");
        脚本<AI_单位行为_向日葵>(向日葵).阳光冷却 = 14.5f;
        var 僵尸 = 放置("普通僵尸", -9, 0);
        Do("wait 4");
        UI_阳光 阳光 = 全部<UI_阳光>().Single();
        // One 25-sun drop lies at y = 0, within 0.8 of the sunflower's x = -12. The zombie at x =
        // -9 was bitten to 250.
        Assert.Equal(25, 阳光.阳光值);
        Assert.Equal(0, 阳光.transform.position.y);
        Assert.InRange(阳光.transform.position.x, -12.8f, -11.2f);
        Assert.Equal(250, 僵尸.生命值);
        Do("client 2");
        Assert.Empty(全部<UI_阳光>());
    }

    [Theory]
    [InlineData(2, false, "普通僵尸")]
    [InlineData(3, true, "普通僵尸")]
    [InlineData(2, false, "旗帜僵尸")]
    public void 豌豆射手_打中同行的敌人_寒冰豌豆还冰冻(int 槽, bool 冰冻, string 名称)
    {
        开战(联机);
        种植(槽, "格子3-2");
        var 僵尸 = 放置(名称, 0, 0);
        // Three seconds give one 20-damage hit to a zombie in the row; only slot 3 (寒冰豌豆射手) adds
        // 冰冻.
        Do("wait 3");
        Assert.Equal(250, 僵尸.生命值);
        Assert.Equal(冰冻, 僵尸.状态.Contains("冰冻"));
    }

    [Fact]
    public void 坚果墙_挡住僵尸_按血量显示磨损_归零消失()
    {
        开战(单机);
        var 坚果 = 种植(6, "格子3-5");
        var 僵尸 = 放置("园丁僵尸", -4, 0);
        Do("wait 3");
        Assert.True(僵尸.transform.position.x > -5.5f);
        Assert.InRange(坚果.生命值, 3700, 3950);
        坚果.生命值 = 2000;
        Do("wait 0.1");
        // At 2000 of 4000 health the body shows stage 2.
        Assert.Equal(2, 坚果.Arm.armature.GetSlot("身体").displayIndex);
        坚果.生命值 = 0;
        Do("wait 0.1");
        Assert.False(坚果);
    }

    [Theory]
    [InlineData(0.9f, 0)]
    [InlineData(0.7f, 1)]
    [InlineData(0.3f, 3)]
    [InlineData(0.1f, 4)]
    public void 坚果墙_磨损分档(float 血量比, int 身体)
    {
        开战(单机);
        var 坚果 = 种植(6, "格子3-5");
        Do("wait 0.1");
        坚果.生命值 = 2000;
        Do("wait 0.1");
        坚果.生命值 = 4000 * 血量比;
        Do("wait 0.1");
        Assert.Equal(身体, 坚果.Arm.armature.GetSlot("身体").displayIndex);
    }

    [Theory]
    [InlineData(true, "普通僵尸")]
    [InlineData(false, "普通僵尸")]
    [InlineData(true, "旗帜僵尸")]
    public void 土豆地雷_装填后才炸_炸完自己消失(bool 装填, string 名称)
    {
        开战(联机);
        var 地雷 = 种植(5, "格子3-5");
        // A 攻击冷却 of 9.9 arms the mine in time. Unarmed, it neither kills the zombie at x = -5.5
        // nor disappears.
        if (装填) 脚本<AI_单位行为_土豆地雷>(地雷).攻击冷却 = 9.9f;
        var 僵尸 = 放置(名称, -5.5f, 0);
        Do("wait 3");
        Assert.Equal(装填, 僵尸.生命值 <= 0);
        Assert.Equal(装填, !地雷);
    }

    [Fact]
    public void 樱桃炸弹_炸穿近处所有敌人后消失()
    {
        开战(联机);
        var 樱桃 = 种植(6, "格子3-5");
        var 己方 = 种植(4, "格子2-5");
        var 铁桶 = 放置("铁桶僵尸", -2, 0);
        var 邻行 = 放置("普通僵尸", -6, 4);
        var 远处 = 放置("普通僵尸", 4, 0);
        var 波次 = 放置("旗帜僵尸", -4, -2);
        Do("wait 2.5");
        // Around the cherry at (-6, 0), the zombies at (-2, 0), (-6, 4) and (-4, -2) die. The one
        // at (4, 0) keeps 270, and the side-1 坚果墙 above keeps 4000.
        Assert.True(铁桶.生命值 <= 0 && 邻行.生命值 <= 0 && 波次.生命值 <= 0);
        Assert.Equal(270, 远处.生命值);
        Assert.Equal(4000, 己方.生命值);
        Assert.False(樱桃);
    }

    [Fact]
    public void 大嘴花_吞下小僵尸_咀嚼回血_然后冷却()
    {
        开战(单机);
        var 大嘴花 = 种植(1, "格子3-2");
        大嘴花.生命值 = 100;
        var 僵尸 = 放置("园丁僵尸", -10, 0);
        Do("wait 4.5");
        Assert.False(僵尸);
        // Starting at 100, it swallows the zombie and chews back to 300 within 4.5 s, then carries
        // 大嘴花冷却. A second zombie is hurt but not eaten within 2 s.
        Assert.Equal(300, 大嘴花.生命值);
        Assert.Contains("大嘴花冷却", 大嘴花.状态);
        var 第二个 = 放置("园丁僵尸", -10, 0);
        Do("wait 2");
        Assert.True(第二个 && 第二个.生命值 < 270);
    }

    [Fact]
    public void 大嘴花_不吞大型僵尸()
    {
        开战(单机);
        var 大嘴花 = 种植(1, "格子3-2");
        var 机车 = 放置("根除者机车僵尸", -8, 0);
        // 无法攻击 stops the bike from crushing the plant. The 大嘴花 damages it but does not play eat,
        // and 吞噬冷却 stays 25.
        机车.无法攻击 = true;
        Do("wait 3");
        Assert.True(机车 && 机车.生命值 < 400);
        Assert.NotEqual("eat", 大嘴花.当前动画);
        Assert.Equal(25, 脚本<AI_单位行为_大嘴花>(大嘴花).吞噬冷却);
    }

    [Fact]
    public void 焰皇花_打射程内的敌人_死时爆开()
    {
        开战(单机);
        var 焰皇花 = 种植(2, "格子3-2");
        // A cooldown of 7.9 fires within 2 s at the zombie two rows up. At death, the burst kills
        // the zombie placed at (-10, -2).
        脚本<AI_单位行为_焰皇花>(焰皇花).攻击冷却 = 7.9f;
        var 远处 = 放置("园丁僵尸", 6, 4);
        Do("wait 2");
        Assert.True(远处.生命值 < 270);
        var 近处 = 放置("园丁僵尸", -10, -2);
        焰皇花.生命值 = 0;
        Do("wait 0.1");
        Assert.False(焰皇花);
        Assert.True(近处.生命值 <= 0);
    }

    [Fact]
    public void 流星果_追踪弹打中别行的敌人()
    {
        开战(单机);
        种植(3, "格子3-2");
        var 僵尸 = 放置("园丁僵尸", 6, 4);
        Do("wait 3");
        // The homing shot reaches the zombie two rows up (y = 4) and takes 25.
        Assert.Equal(245, 僵尸.生命值);
    }

    [Fact]
    public void 流星果_目标没了就换一个()
    {
        开战(单机);
        种植(3, "格子3-2");
        var 近处 = 放置("园丁僵尸", 0, 0);
        var 远处 = 放置("园丁僵尸", 6, 4);
        while (!全部<BAI_子弹行为_流星果子弹>().Any()) Do("wait 0.02");
        var 子弹 = 全部<Data_主属性_子弹>().Single();
        // Within 0.04 s of the first target dying, the shot's target becomes the other zombie.
        Assert.Equal(近处.gameObject, 子弹.目标);
        近处.生命值 = 0;
        Do("wait 0.04");
        Assert.Equal(远处.gameObject, 子弹.目标);
        Do("wait 3");
        Assert.True(远处.生命值 < 270);
    }

    [Fact]
    public void 豌豆田_只给同格的豌豆射手加攻速()
    {
        开战("豌豆田", "豌豆射手", "寒冰豌豆射手", "西瓜投手", "坚果墙", "向日葵");
        种植(1, "格子3-3");
        var 同格 = 种植(2, "格子3-3");
        var 邻格 = 种植(3, "格子3-4");
        Do("wait 2");
        // Only the 豌豆射手 sharing the 豌豆田's cell gets the status and an attack speed of 1.5; the one
        // on 格子3-4 gets nothing.
        Assert.Contains("豌豆田", 同格.状态);
        Assert.Equal(1.5f, 同格.攻击速度);
        Assert.Empty(邻格.状态);
    }

    [Fact]
    public void 豌豆田_不给别的植物加速()
    {
        开战("豌豆田", "豌豆射手", "寒冰豌豆射手", "西瓜投手", "坚果墙", "向日葵");
        种植(1, "格子3-3");
        var 西瓜 = 种植(4, "格子3-3");
        Do("wait 2");
        Assert.Empty(西瓜.状态);
    }

    [Fact]
    public void 芦荟护士_射出治疗弹给受伤的友方回血()
    {
        开战(单机);
        var 护士 = 种植(4, "格子3-2");
        // A cooldown of 3.5 fires within 2 s, and the 坚果墙 two cells right gains exactly 400.
        脚本<AI_单位行为_芦荟护士>(护士).攻击冷却 = 3.5f;
        var 坚果 = 种植(6, "格子3-4");
        坚果.生命值 = 1000;
        Do("wait 2");
        Assert.Equal(1400, 坚果.生命值);
    }

    [Fact]
    public void 芦荟护士_不给敌人回血()
    {
        开战(单机);
        var 护士 = 种植(4, "格子3-2");
        脚本<AI_单位行为_芦荟护士>(护士).攻击冷却 = 3.5f;
        var 僵尸 = 放置("园丁僵尸", -6, 2);
        僵尸.生命值 = 150;
        Do("wait 3");
        Assert.Equal(150, 僵尸.生命值);
        // The hurt enemy at (-6, 2) keeps 150, and no healing shot is in flight.
        Assert.Empty(全部<BAI_子弹行为_芦荟护士子弹>());
    }

    [Fact]
    public void 阳光豆芽_等够时间掉二到四个阳光后消失()
    {
        开战(单机);
        var 豆芽 = 种植(5, "格子3-2");
        var ai = 脚本<AI_单位行为_阳光豆芽>(豆芽);
        // Setting 攻击冷却 0.1 below its cap makes the sprout act in the first frames.
        ai.攻击冷却 = ai.攻击冷却上限 - 0.1f;
        Random.InitState(2); // some of the suns are thrown to the left
        Do("wait 2.5");
        Assert.False(豆芽);
        UI_阳光[] 阳光 = 全部<UI_阳光>();
        Assert.InRange(阳光.Length, 2, 4);
        // Two to four suns, each landing within 0.8 of the sprout's x = -12.
        Assert.All(阳光, a => Assert.InRange(a.transform.position.x, -12.8f, -11.2f));
    }

    [Fact]
    public void 杂草_占住格子_挡住僵尸()
    {
        开战(单机);
        var 杂草 = 放置("杂草", -10, 0, 阵营: 1);
        Do("wait 0.1");
        种植(6, "格子3-3");
        // The side-1 weed at (-10, 0) occupies 格子3-3, so the 坚果墙 is refused. The zombie at -8.5
        // then bites the weed and stays right of -9.
        Assert.Empty(全部<AI_单位行为_坚果墙>());
        var 僵尸 = 放置("园丁僵尸", -8.5f, 0);
        Do("wait 2");
        Assert.True(杂草.生命值 < 300);
        Assert.True(僵尸.transform.position.x > -9);
    }
}
