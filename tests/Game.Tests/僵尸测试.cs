/*
 * Drives each zombie scenario through the 玩法 helpers. A battle starts with a six-card set: 单机 goes
 * through 开战 and 联机 through the two-player 对战. Units are planted from card slots or placed
 * directly as side 2, frames advance with wait commands, and the assertions read health, armour,
 * positions, statuses and armature slot display indices. In two-player tests the 两边 helper looks
 * up the same-named unit on client 1 and then client 2, so each check must hold on both players'
 * copies.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 26 to 34: each zombie sent as a wave sends it, or planted from a card in the battle room.</summary>
public class 僵尸测试 : 玩法
{
    static readonly string[] 单机 = { "大嘴花", "焰皇花", "流星果", "芦荟护士", "向日葵", "坚果墙" };
    static readonly string[] 联机 = { "豌豆射手", "向日葵", "坚果墙", "路障僵尸", "市痞僵尸", "铁栅门僵尸" };

    /// <summary>
    /// Reads which image the named armature slot shows: 0 for the intact look, higher indices for
    /// wear stages, and -1 on 头部 or 防具 once they are gone.
    /// </summary>
    static int 槽位(Data_主属性_单位 d, string 槽) => d.Arm.armature.GetSlot(槽).displayIndex;

    /// <summary>The unit of that name on each player, player 1 first.</summary>
    Data_主属性_单位[] 两边(string 名称) => new[] { "1", "2" }.Select(n =>
    {
        // Switching clients changes what 全部 searches, so the lookup is per player and leaves
        // client 2 current. FirstOrDefault yields null when that player has no such unit, which
        // the removal checks rely on.
        Do("client " + n);
        return 全部<Data_主属性_单位>().FirstOrDefault(d => d.名称 == 名称);
    }).ToArray();

    [Fact]
    public void 普通僵尸_走过去啃_掉胳膊掉头掉防具_死后两边都消失()
    {
        对战(联机);
        种植(3, "格子3-5");
        Do("client 2");
        // In 联机, slot 4 is 路障僵尸; client 2 plants it on 格子3-6, next to player 1's 坚果墙 from slot 3
        // on 格子3-5.
        var 僵尸 = 种植(4, "格子3-6");
        // Starting it at x = -4.5 puts it at the wall. After 3 s it must be further left, and the
        // wall must be bitten down to 3700 to 3990 on both players.
        僵尸.transform.position = new Vector2(-4.5f, 0);
        Do("wait 3");
        Assert.True(僵尸.transform.position.x < -4.5f);
        Assert.All(两边("坚果墙"), 坚果 => Assert.InRange(坚果.生命值, 3700, 3990));
        Do("client 2");
        // Health 30, set on client 2, must shed arm, head and armour on both players' copies.
        僵尸.生命值 = 30;
        Do("wait 0.1");
        Assert.All(两边("路障僵尸"), d => Assert.Equal((1, -1, -1, 0f), (槽位(d, "右胳膊"), 槽位(d, "头部"), 槽位(d, "防具"), d.防具生命值)));
        Do("wait 4");
        Assert.All(两边("路障僵尸"), d => Assert.Null(d));
    }

    /// <summary>
    /// At 200 health nothing is shed. At 170 the arm falls (index 1) while the head stays. Armour
    /// 200 on 路障僵尸 and 300 on 铁桶僵尸 select wear stages 1 and 5.
    /// </summary>
    [Theory]
    [InlineData("路障僵尸", 200f, 370f, 0, 0, 0)]
    [InlineData("路障僵尸", 170f, 200f, 1, 0, 1)]
    [InlineData("铁桶僵尸", 170f, 300f, 1, 0, 5)]
    public void 僵尸_按血量掉胳膊掉头_按护甲显示磨损(string 名称, float 生命值, float 护甲, int 胳膊, int 头, int 防具)
    {
        开战(单机);
        var 僵尸 = 放置(名称, 0, 0);
        // The first wait lets the placed unit start before its values are overwritten; the second
        // lets the slots update.
        Do("wait 0.1");
        (僵尸.生命值, 僵尸.防具生命值) = (生命值, 护甲);
        Do("wait 0.05");
        Assert.Equal((胳膊, 头, 防具), (槽位(僵尸, "右胳膊"), 槽位(僵尸, "头部"), 槽位(僵尸, "防具")));
    }

    [Fact]
    public void 旗帜僵尸_给本方加速()
    {
        开战(单机);
        var 坚果 = 种植(6, "格子1-1");
        // The 旗帜僵尸 is in another row (y = 4), yet the 园丁僵尸 still gets the boost; the player's 坚果墙
        // gets no status.
        放置("旗帜僵尸", 8, 4);
        var 僵尸 = 放置("园丁僵尸", 8, 0);
        Do("wait 0.1");
        Assert.Contains("旗帜僵尸加速", 僵尸.状态);
        Assert.Equal(1.5f, 僵尸.全局速度);
        Assert.Empty(坚果.状态);
    }

    [Fact]
    public void 报纸僵尸_报纸挡伤害_报纸破了就发怒()
    {
        开战(单机);
        var 坚果 = 种植(6, "格子3-5");
        var 僵尸 = 放置("报纸僵尸", -4, 0);
        // The newspaper has its own Data component, found through its behaviour, and damage is
        // sent to it directly.
        var 报纸 = 全部<AI_单位行为_报纸>().Single().Data;
        Do("wait 1");
        Send传递参数.伤害响应(报纸.gameObject, 100, "射击", "物理", false, null);
        Do("wait 0.05");
        // 100 damage leaves the zombie at 270 and the paper at 50 armour, drawn at stage 2.
        Assert.Equal((270f, 50f, 2), (僵尸.生命值, 报纸.防具生命值, 槽位(报纸, "报纸1")));
        float 之前 = 坚果.生命值;
        Do("wait 1");
        // 怒前 is the wall damage in one second before the paper breaks. After the second hit
        // removes paper and held item, the bite rate must be 5 to 7 times that.
        float 怒前 = 之前 - 坚果.生命值;
        Send传递参数.伤害响应(报纸.gameObject, 100, "射击", "物理", false, null);
        Do("wait 0.05");
        Assert.False(报纸);
        Assert.False(僵尸.手持物品);
        Assert.Equal(-1, 僵尸.状态时间[僵尸.状态.IndexOf("报纸僵尸")]);
        之前 = 坚果.生命值;
        Do("wait 1");
        Assert.InRange(之前 - 坚果.生命值, 怒前 * 5, 怒前 * 7);
    }

    [Fact]
    public void 铁栅门_替僵尸挨打_显示磨损_打破后掉落()
    {
        对战(联机);
        种植(1, "格子3-2");
        Do("client 2");
        种植(6, "格子3-8");
        Do("wait 3");
        // Player 2's slot 6 puts a 铁栅门僵尸 on 格子3-8 opposite player 1's 豌豆射手. After 3 s both players
        // must still show the gate at 1080 armour and the carrier at 270.
        Assert.All(两边("铁栅门"), 门 => Assert.Equal(1080, 门.防具生命值));
        Assert.All(两边("铁栅门僵尸"), d => Assert.Equal(270, d.生命值));
        Do("client 1");
        // Damage goes to player 1's copy. 500 of 1080 moves the gate to sprite stage 1 on both
        // players, and 600 more removes it and the carrier's held item everywhere.
        Send传递参数.伤害响应(两边("铁栅门")[0].gameObject, 500, "射击", "物理", false, null);
        Do("wait 0.05");
        Assert.All(两边("铁栅门"), 门 => Assert.Equal(1, 槽位(门, "铁栅门")));
        Send传递参数.伤害响应(两边("铁栅门")[0].gameObject, 600, "射击", "物理", false, null);
        Do("wait 0.1");
        Assert.All(两边("铁栅门"), 门 => Assert.Null(门));
        Assert.All(两边("铁栅门僵尸"), d => Assert.False(d.手持物品));
    }

    [Fact]
    public void 铁栅门_携带者倒下就掉落()
    {
        开战(单机);
        var 僵尸 = 放置("铁栅门僵尸", 0, 0);
        Do("wait 0.1");
        僵尸.生命值 = 0;
        Do("wait 0.1");
        Assert.Empty(全部<AI_单位行为_铁栅门>());
    }

    [Fact]
    public void 园丁僵尸_把种子扔到本行空格子长出杂草()
    {
        开战(单机);
        种植(6, "格子3-1");
        var 园丁 = 放置("园丁僵尸", 4, 0);
        // A cooldown of 14.9 makes the gardener throw almost at once. The one at y = 4 has 80
        // health, and Single expects one weed in total, at (-12, 0). Cells are 2 apart, so that is
        // the cell right of the 坚果墙 on 格子3-1 (x = -14).
        园丁.GetComponent<AI_单位行为_园丁僵尸>().技能冷却 = 14.9f;
        var 无头 = 放置("园丁僵尸", 4, 4);
        无头.生命值 = 80;
        无头.GetComponent<AI_单位行为_园丁僵尸>().技能冷却 = 14.9f;
        Do("wait 3");
        Assert.Equal(new Vector3(-12, 0), 全部<AI_单位行为_杂草>().Single().transform.position);
    }

    [Fact]
    public void 小鬼僵尸_冲过去撞一下_然后啃()
    {
        开战(单机);
        var 坚果 = 种植(6, "格子3-6");
        var 小鬼 = 放置("小鬼僵尸", 4, 0);
        Do("wait 1.5");
        // After 1.5 s the 小鬼 is still right of x = -4, playing attack, with the wall at 3600 to
        // 3700. One more second takes 100 more.
        Assert.True(小鬼.transform.position.x > -4);
        Assert.InRange(坚果.生命值, 3600, 3700);
        Assert.Equal("attack", 小鬼.当前动画);
        Do("wait 1");
        Assert.InRange(坚果.生命值, 3500, 3600);
    }

    [Fact]
    public void 市痞僵尸_一下啃一千_掉胳膊()
    {
        对战(联机);
        种植(3, "格子3-5");
        Do("client 2");
        var 市痞 = 种植(5, "格子3-6");
        // From x = -3, one bite within 1.2 s takes exactly 1000 on both players. At 400 health the
        // arm falls.
        市痞.transform.position = new Vector2(-3, 0);
        Do("wait 1.2");
        Assert.All(两边("坚果墙"), 坚果 => Assert.Equal(3000, 坚果.生命值));
        Do("client 2");
        市痞.生命值 = 400;
        Do("wait 0.1");
        Assert.All(两边("市痞僵尸"), d => Assert.Equal(1, 槽位(d, "右胳膊")));
    }

    [Fact]
    public void 死神僵尸_重击_挨打后闪到同行另一个单位并回满血()
    {
        开战(单机);
        var 坚果 = 种植(6, "格子3-5");
        种植(5, "格子3-2");
        var 死神 = 放置("死神僵尸", -4, 0);
        Do("wait 1");
        // One heavy hit in 1 s leaves the wall at 3000.
        Assert.Equal(3000, 坚果.生命值);
        死神.生命值 = 100;
        // No wait follows, so the jump is immediate: 50 damage at 100 health moves it to x = -12,
        // the 向日葵 on 格子3-2, refills it to 250, and leaves one one-shot effect.
        Send传递参数.伤害响应(死神.gameObject, 50, "射击", "物理", false, null);
        Assert.Equal((-12f, 250f), (死神.transform.position.x, 死神.生命值));
        Assert.Single(全部<XG_效果_动画完毕销毁>());
    }

    [Theory]
    [InlineData("爆炸", true)]
    [InlineData("溅射", true)]
    [InlineData("火焰", false)]
    public void 死神僵尸_只在这几种伤害下闪现(string 类型, bool 闪现)
    {
        开战(单机);
        种植(5, "格子3-2");
        var 死神 = 放置("死神僵尸", 0, 0);
        Do("wait 0.1");
        Send传递参数.伤害响应(死神.gameObject, 50, "射击", 类型, false, null);
        Assert.Equal(闪现, 死神.transform.position.x == -12);
    }

    [Fact]
    public void 根除者机车僵尸_碾碎前面的植物后继续开()
    {
        开战(单机);
        var 向日葵 = 种植(5, "格子3-5");
        var 机车 = 放置("根除者机车僵尸", -2, 0);
        // The 向日葵 on 格子3-5 (x = -6) is crushed within 1.5 s, and the bike is then past x = -3.
        Do("wait 1.5");
        Assert.False(向日葵);
        Assert.True(机车.transform.position.x < -3);
    }
}
