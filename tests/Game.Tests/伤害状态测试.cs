/*
 * Tests drive a match through the helpers they inherit. Damage goes in through Send传递参数.伤害响应 and
 * statuses through Send传递参数.状态附加响应, and Do("wait …") lets the game run. The tests then read 生命值,
 * 防具生命值, the 状态 list with its parallel 状态时间, the speed fields and the transform. The two-player
 * cases use Do("client n") to switch sides and check that both clients end with the same numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 12 and the rules under it: damage through armour, hits, statuses, facing.</summary>
public class 伤害状态测试 : 玩法
{
    static readonly string[] 卡牌 = { "豌豆射手", "西瓜投手", "坚果墙", "土豆地雷", "樱桃炸弹", "向日葵" };

    /// <summary>
    /// The source label is always "射击" and the last argument always null. The type defaults to "物理"
    /// and 穿透 to false.
    /// </summary>
    static void 打(Data_主属性_单位 d, float 伤害, string 类型 = "物理", bool 穿透 = false) =>
        Send传递参数.伤害响应(d.gameObject, 伤害, "射击", 类型, 穿透, null);

    /// <summary>
    /// This reads the time stored at the status's index in 状态. An absent status gives IndexOf −1,
    /// so indexing throws.
    /// </summary>
    static float 时间(Data_主属性_单位 d, string 状态) => d.状态时间[d.状态.IndexOf(状态)];

    [Fact]
    public void 单位_护甲先扣_受击闪白_状态到时消失_朝向镜像()
    {
        开战(卡牌);
        var 僵尸 = 放置("路障僵尸", 0, 0);
        Do("wait 0.1");
        打(僵尸, 100);
        // 100 damage takes only armour, 370 down to 270, and health stays at 270.
        Assert.Equal((270f, 270f), (僵尸.生命值, 僵尸.防具生命值));
        Do("wait 0.1");
        Assert.Contains("受伤", 僵尸.状态);
        Assert.True(僵尸.Arm.transform.GetChild(0).GetComponent<MeshRenderer>().material.color.r > 1);
        Assert.Equal(-1, 僵尸.transform.localScale.x);
        Do("wait 0.2");
        Assert.DoesNotContain("受伤", 僵尸.状态);
    }

    /// <summary>
    /// Start from health 270 and armour 370. With 500 damage, armour absorbs 370 and the 130 left
    /// over takes health to 140. With 100 penetrating damage, health drops to 170 and armour stays
    /// at 370.
    /// </summary>
    [Theory]
    [InlineData(500f, false, 140f, 0f)]
    [InlineData(100f, true, 170f, 370f)]
    public void 伤害_护甲先承受_溢出扣血_穿透无视护甲(float 伤害, bool 穿透, float 生命值, float 护甲)
    {
        开战(卡牌);
        var 僵尸 = 放置("路障僵尸", 0, 0);
        Do("wait 0.1");
        打(僵尸, 伤害, 穿透: 穿透);
        Assert.Equal((生命值, 护甲), (僵尸.生命值, 僵尸.防具生命值));
    }

    [Theory]
    [InlineData(1, "格子3-2", 0f)]
    [InlineData(6, "格子3-5", -3f)]
    public void 伤害_两人房间里只结算一次(int 槽, string 格子, float 僵尸X)
    {
        对战("豌豆射手", "西瓜投手", "坚果墙", "普通僵尸", "市痞僵尸", "向日葵");
        种植(槽, 格子);
        Do("client 2");
        var 僵尸 = 种植(4, "格子3-8");
        // The −3 case moves the zombie to x −3 after planting it.
        if (僵尸X != 0) 僵尸.transform.position = new Vector2(僵尸X, 0);
        Do("wait 3");
        foreach (string n in new[] { "1", "2" })
        {
            Do("client " + n);
            Assert.Equal(250, 全部<Data_主属性_单位>().Single(d => d.名称 == "普通僵尸").生命值);
        }
    }

    [Theory]
    [InlineData(2, "冰冻", 280f, 270f)]
    [InlineData(3, "冰冻", 220f, 238f)]
    [InlineData(5, "毒西瓜", 220f, 250f)]
    public void 伤害_冰豌豆和冰毒西瓜在两人房间里只结算一次_溅射到下一行(int 槽, string 状态, float 目标血, float 旁边血)
    {
        对战("豌豆射手", "寒冰豌豆射手", "冰西瓜投手", "普通僵尸", "毒西瓜投手", "向日葵");
        种植(槽, "格子3-5");
        Do("client 2");
        var 目标 = 种植(6, "格子3-6");
        种植(4, "格子2-6");
        while (目标.生命值 == 300) Do("wait 0.02");
        Do("wait 0.1");
        foreach (string n in new[] { "1", "2" })
        {
            Do("client " + n);
            var 单位 = 全部<Data_主属性_单位>().Where(d => d.阵营 == 2).ToDictionary(d => d.名称);
            Assert.InRange(单位["向日葵"].生命值, 目标血 - 2, 目标血);
            Assert.InRange(单位["普通僵尸"].生命值, 旁边血 - 2, 旁边血);
            Assert.Contains(状态, 单位["向日葵"].状态);
            // The neighbour should carry the status only where its expected health is below 270.
            // That is false for the 270 row and true for 238 and 250.
            Assert.Equal(旁边血 < 270, 单位["普通僵尸"].状态.Contains(状态));
        }
    }

    [Theory]
    [InlineData("冰冻", 0.5f, 1f, 1f)]
    [InlineData("冻结", 0f, 1f, 1f)]
    [InlineData("旗帜僵尸加速", 1.5f, 1f, 1f)]
    [InlineData("愤怒肥料", 3f, 1f, 1f)]
    [InlineData("报纸僵尸", 1f, 4f, 1f)]
    [InlineData("豌豆田", 1f, 1f, 1.5f)]
    public void 状态_改变速度_到时恢复(string 状态, float 全局, float 移动, float 攻击)
    {
        开战(卡牌);
        var 僵尸 = 放置("普通僵尸", 0, 0);
        Send传递参数.状态附加响应(僵尸.gameObject, 状态, 0.5f);
        Do("wait 0.1");
        Assert.Equal((全局, 移动, 攻击), (僵尸.全局速度, 僵尸.移动速度, 僵尸.攻击速度));
        Do("wait 0.5");
        Assert.Empty(僵尸.状态);
        Assert.Equal((1f, 1f, 1f), (僵尸.全局速度, 僵尸.移动速度, 僵尸.攻击速度));
    }

    [Fact]
    public void 状态_重复施加只延长_负一永不消失()
    {
        开战(卡牌);
        var 僵尸 = 放置("普通僵尸", 0, 0);
        Send传递参数.状态附加响应(僵尸.gameObject, "冰冻", 3);
        Send传递参数.状态附加响应(僵尸.gameObject, "冰冻", 1);
        // A shorter second application (1) leaves 3, while a longer one (5) replaces it. A
        // duration of −1 outlasts wait 6.
        Assert.Equal(3, 时间(僵尸, "冰冻"));
        Send传递参数.状态附加响应(僵尸.gameObject, "冰冻", 5);
        Assert.Equal(5, 时间(僵尸, "冰冻"));
        Send传递参数.状态附加响应(僵尸.gameObject, "报纸僵尸", -1);
        Do("wait 6");
        Assert.Equal(new[] { "报纸僵尸" }, 僵尸.状态);
        Assert.Equal(-1, 时间(僵尸, "报纸僵尸"));
    }

    [Fact]
    public void 状态_冻结让单位停下_解冻后继续走()
    {
        开战(卡牌);
        var 死神 = 放置("死神僵尸", 6, 0);
        Do("wait 0.2");
        Send传递参数.状态附加响应(死神.gameObject, "冻结", 1);
        Do("wait 0.05");
        // The position is sampled 0.05 s after the freeze is applied. It is unchanged 0.8 s later,
        // and by 1.35 s, past the 1 s freeze, x has decreased.
        float x = 死神.transform.position.x;
        Do("wait 0.8");
        Assert.Equal(x, 死神.transform.position.x);
        Do("wait 0.5");
        Assert.True(死神.transform.position.x < x);
    }

    [Fact]
    public void 状态_毒西瓜每秒扣十点血()
    {
        开战(卡牌);
        var 僵尸 = 放置("普通僵尸", 0, 0);
        Send传递参数.状态附加响应(僵尸.gameObject, "毒西瓜", 1);
        Do("wait 2");
        // One second of 毒西瓜 takes 270 to about 260, which is the 10 per second the name states. By
        // then the status list is empty.
        Assert.InRange(僵尸.生命值, 259.5f, 260.5f);
        Assert.Empty(僵尸.状态);
    }
}
