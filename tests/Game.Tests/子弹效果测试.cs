/*
 * Checks what shots do once fired. Each test starts a single-player battle with 卡牌, plants a
 * shooter, places side-2 zombies in its path, waits, and compares health and statuses. The last
 * test follows flying debris, a one-shot effect, a sound object and the log through their
 * lifetimes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 15 and 35, and the rules of the shots: whom a pea or melon hits, the splash, the variants' statuses.</summary>
public class 子弹效果测试 : 玩法
{
    static readonly string[] 卡牌 = { "西瓜投手", "冰西瓜投手", "毒西瓜投手", "豌豆射手", "坚果墙", "向日葵" };

    [Theory]
    [InlineData(2, "冰冻")]
    [InlineData(3, "毒西瓜")]
    public void 西瓜投手_吊射打中目标_冰西瓜溅射冰冻_毒西瓜溅射中毒(int 槽, string 状态)
    {
        开战(卡牌);
        种植(槽, "格子3-2");
        var 目标 = 放置("普通僵尸", 0, 0);
        var 旁边 = 放置("普通僵尸", 0, -2);
        Do("wait 4.2");
        // One melon takes 80 to 85 of 270. Apart from 受伤, the target and the zombie 2 units away
        // must carry exactly the variant's status.
        Assert.InRange(目标.生命值, 185, 190);
        Assert.Equal(new[] { 状态 }, 目标.状态.Except(new[] { "受伤" }));
        Assert.Equal(new[] { 状态 }, 旁边.状态.Except(new[] { "受伤" }));
    }

    [Fact]
    public void 西瓜_溅射伤到旁边但不重复伤目标()
    {
        开战(卡牌);
        种植(1, "格子3-2");
        var 目标 = 放置("普通僵尸", 0, 0);
        var 旁边 = 放置("普通僵尸", 2, 0);
        var 波次 = 放置("旗帜僵尸", 2, -2);
        Do("wait 4.2");
        // Splash takes 32 from each neighbour, 旗帜僵尸 included, while the target takes only the
        // direct 80.
        Assert.Equal((190f, 238f, 238f), (目标.生命值, 旁边.生命值, 波次.生命值));
    }

    [Theory]
    [InlineData(1, 270f)]
    [InlineData(2, 250f)]
    public void 豌豆_穿过友方_命中数等于生命值(int 生命值, float 后面的血)
    {
        开战(卡牌);
        种植(4, "格子3-2");
        var 坚果 = 种植(5, "格子3-5");
        var 前面 = 放置("普通僵尸", 0, 0);
        var 后面 = 放置("普通僵尸", 1.5f, 0);
        while (!全部<BAI_子弹行为_豌豆射手子弹>().Any()) Do("wait 0.02");
        // The pea's health counts the enemies it may hit. With 1, only the front zombie loses 20;
        // with 2, the one behind does too. The 坚果墙 it passes stays at 4000.
        全部<Data_主属性_子弹>().Single().生命值 = 生命值;
        Do("wait 1");
        Assert.Equal((4000f, 250f, 后面的血), (坚果.生命值, 前面.生命值, 后面.生命值));
        Assert.Empty(全部<BAI_子弹行为_豌豆射手子弹>());
    }

    [Fact]
    public void 效果_飞物弹跳淡出后消失_一次性效果播完就走_音效物体按时长销毁()
    {
        开战(卡牌);
        var 僵尸 = 放置("普通僵尸", 0, 0);
        Do("wait 0.1");
        僵尸.生命值 = 170;
        Do("wait 0.02");
        var 飞物 = 全部<XG_效果_飞物>().Single();
        Do("wait 2");
        // Zero health on a zombie sheds a part whose debris bounces three times, fades, and is
        // gone after 5.5 s.
        Assert.Equal(3, 飞物.落地次数);
        Do("wait 2.5");
        Assert.InRange(飞物.掉落物.GetComponent<SpriteRenderer>().color.a, 0.01f, 0.99f);
        Do("wait 1");
        Assert.False(飞物);
        种植(5, "格子3-3");
        Do("wait 1", "click 铲子", "click 格子3-3");
        Assert.Single(全部<XG_效果_动画完毕销毁>());
        Assert.Single(全部<AudioSource>());
        Do("wait 0.6");
        Assert.Empty(全部<XG_效果_动画完毕销毁>());
        Assert.Empty(全部<AudioSource>());
        Assert.EndsWith("sound 种植", 日志.Trim());
    }
}
