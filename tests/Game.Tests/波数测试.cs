/*
 * Covers the level's wave timeline and the lose and removal lines. 波数测试 and 波数规则测试 enter level 1
 * and compare 当前波数 from UI_关卡波数 with the clock and the log. 清场 removes every side-2 unit to force
 * the next wave. 底线测试 drafts in its constructor and then places units at x = -18 or x = 26.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class 波数测试 : 玩法
{
    static readonly string[] 六卡 = { "向日葵", "豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹", "西瓜投手" };

    [Fact]
    public void 波数_第一波按时出兵_进度条和旗帜()
    {
        进入关卡(1);
        选卡开战(六卡);
        // The wave index is -1 at 14.8 s and 0 by 15.1 s. The first wave spawns one 报纸僵尸 beyond x
        // = 15, logs its sound and adds the progress bar with one flag.
        Do("wait 14.8");
        UI_关卡波数 波数 = 找<UI_关卡波数>();
        Assert.Equal(-1, 波数.当前波数);
        Do("wait 0.3");
        Assert.Equal(0, 波数.当前波数);
        Assert.Contains("[1] sound 第一波僵尸", 日志);
        Assert.Single(全部<Data_主属性_单位>(), d => d.名称 == "报纸僵尸" && d.阵营 == 2 && d.transform.position.x > 15);
        Assert.NotNull(玩家.Find("关卡进度条"));
        Assert.Single(全部<Transform>(), t => t.name == "旗帜(Clone)" && t.parent.name == "关卡进度条");
        Do("wait 1");
        // One second later the fill is 0.4, compared to two decimals.
        Assert.Equal(0.4f, 玩家.Find("进度条进度").GetComponent<UnityEngine.UI.Image>().fillAmount, 2);
    }
}

public class 波数规则测试 : 玩法
{
    static void 清场()
    {
        // The test expects the next wave within 0.1 s of this removal.
        foreach (Data_主属性_单位 d in 全部<Data_主属性_单位>().Where(d => d.阵营 == 2)) Object.Destroy(d.gameObject);
    }

    [Fact]
    public void 波数_清场立即下一波_最后一波清完才胜利()
    {
        进入关卡(1);
        选卡开战("向日葵", "豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹", "西瓜投手");
        UI_关卡波数 波数 = 找<UI_关卡波数>();
        Do("wait 15.1", "wait 5");
        Assert.Equal(0, 波数.当前波数);
        清场();
        Do("wait 0.1");
        Assert.Equal(1, 波数.当前波数);
        Do("wait 1.5");
        // Without a clear, wave 1 holds for 1.5 s. Clearing brings wave 2 with the 一大波僵尸 sound.
        // Wave 3 comes by time after 21.5 s, with no victory until its units are cleared too.
        Assert.Equal(1, 波数.当前波数);
        清场();
        Do("wait 0.1");
        Assert.Equal(2, 波数.当前波数);
        Assert.Contains("[1] sound 一大波僵尸", 日志);
        Do("wait 21.5");
        Assert.Equal(3, 波数.当前波数);
        Assert.Null(玩家.Find("胜利界面"));
        Assert.Equal(1, 游戏.GameSpeed);
        清场();
        Do("wait 0.1");
        Assert.NotNull(玩家.Find("胜利界面"));
        Assert.Equal(0, 游戏.GameSpeed);
        // The 胜利 sound must appear on exactly one log line.
        Assert.Single(日志.Split('\n'), l => l.Trim() == "[1] sound 胜利");
    }
}

public class 底线测试 : 玩法
{
    public 底线测试()
    {
        进入关卡();
        选卡开战("向日葵", "豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹", "西瓜投手");
    }

    [Fact]
    public void 失败底线_僵尸越线_停止游戏并显示失败界面()
    {
        // A side-2 园丁僵尸 at x = -18 stops the game within 0.05 s.
        放置("园丁僵尸", -18);
        Do("wait 0.05");
        Assert.Equal(0, 游戏.GameSpeed);
        Assert.NotNull(玩家.Find("失败界面"));
        Assert.Contains("[1] sound 失败", 日志);
    }

    [Theory]
    [InlineData("园丁僵尸", 2, 90)]
    [InlineData("园丁僵尸", 1, 270)]
    [InlineData("坚果墙", 2, 4000)]
    public void 失败底线_临界点以下_己方或植物不触发(string 单位, int 阵营, float 生命值)
    {
        // A side-2 zombie at 90 health, a side-1 zombie, or a side-2 坚果墙 at x = -18 all leave the
        // game running.
        放置(单位, -18, 0, 阵营).生命值 = 生命值;
        Do("wait 0.05");
        Assert.Equal(1, 游戏.GameSpeed);
        Assert.Null(玩家.Find("失败界面"));
        Assert.DoesNotContain("sound 失败", 日志);
    }

    [Fact]
    public void 消失点_进入的单位和子弹都被移除()
    {
        放置("报纸僵尸", 26);
        // Units and bullets at x = 26 are removed within 0.05 s.
        Object.Instantiate(Prefabs.All["Bullet_豌豆"], new Vector3(26, 2), Quaternion.identity);
        Do("wait 0.05");
        Assert.Null(玩家.Find("Obj_报纸僵尸(Clone)"));
        Assert.Null(玩家.Find("Bullet_豌豆(Clone)"));
    }
}
