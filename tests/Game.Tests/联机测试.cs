/*
 * Tests the lobby and the two-player battle room over Photon PUN. 大厅测试 clicks and types in the
 * lobby, then checks the info board, button text, saved name and room state. 战斗房间测试 matches two
 * players in its constructor and drafts plants for player 1 and zombie cards for player 2. It then
 * inspects each player's scene, and 单位 reads one player's units without changing the current
 * client.
 */
using System.Linq;
using Photon.Chat.UtilityScripts;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class 大厅测试 : 玩法
{
    string 信息板 => 玩家.Find("信息板").GetComponent<Text>().text;
    string 按钮文字 => 玩家.Find("开始按钮文字").GetComponent<Text>().text;

    [Fact]
    public void 大厅_连接_恢复名字_匹配保存名字_再点断开()
    {
        // The saved name fills the input. Matching as 丙 stores it as both nickname and PlayerPrefs
        // value and opens a two-player room; the button then leaves it.
        PlayerPrefs.SetString("玩家名字", "甲");
        Do("click 大厅", "wait 0.1");
        Assert.Equal("已成功连接服务器", 信息板);
        Assert.StartsWith("版本1.0", 玩家.Find("版本信息").GetComponent<Text>().text);
        Assert.Equal("甲", 玩家.Find("名字输入").GetComponent<InputField>().text);
        Assert.True(玩家.Find("开始按钮").GetComponent<Button>().interactable);
        Do("type 名字输入 丙", "click 开始按钮", "wait 0.1");
        Assert.Equal(("丙", "丙"), (PhotonNetwork.NickName, PlayerPrefs.GetString("玩家名字")));
        Assert.Equal(("匹配中...", "断 开 连 接"), (信息板, 按钮文字));
        Assert.Equal(2, PhotonNetwork.CurrentRoom.MaxPlayers);
        Do("click 开始按钮", "wait 0.1");
        Assert.False(PhotonNetwork.InRoom);
        Assert.Equal("开 始 匹 配", 按钮文字);
    }

    [Fact]
    public void 大厅_空名字叫无名氏()
    {
        // An empty name becomes 无名氏 as the nickname, while an empty string is saved rather than
        // the default x.
        Do("click 大厅", "wait 0.1", "type 名字输入", "click 开始按钮");
        Assert.Equal(("无名氏", ""), (PhotonNetwork.NickName, PlayerPrefs.GetString("玩家名字", "x")));
    }

    [Fact]
    public void 大厅_两人匹配_双方进入战斗房间_房间关闭()
    {
        双人对战();
        Assert.All(玩家.Players.Values, r => Assert.Equal("战斗房间", r.SceneName));
        Assert.Equal(2, PhotonNetwork.CurrentRoom.PlayerCount);
        // After matching, both players are in 战斗房间 and the full room is closed.
        Assert.False(PhotonNetwork.CurrentRoom.IsOpen);
    }

    [Fact]
    public void 大厅_断线后报告并重连()
    {
        // After the drop command during matching, the board reports the loss and the button
        // resets. Within 0.1 s it is connected again.
        Do("click 大厅", "wait 0.1", "click 开始按钮", "wait 0.1", "drop", "wait 0.02");
        Assert.Equal(("断开连接...服务器可能已满...", "开 始 匹 配"), (信息板, 按钮文字));
        Do("wait 0.1");
        Assert.Equal("已成功连接服务器", 信息板);
    }

    [Fact]
    public void 界面助手_补EventSystem_删除标记物体_文字按钮悬停变色()
    {
        Do("click 大厅", "wait 0.02");
        Assert.Single(全部<EventSystem>());
        Assert.Null(玩家.Find("OnStartDelete"));
        Text 文字 = 玩家.Find("开始按钮文字").GetComponent<Text>();
        Do("point 开始按钮文字");
        Assert.Equal(Color.white, 文字.color);
        Do("wait 0.1", "point 开始按钮文字");
        Assert.Equal(Color.black, 文字.color);
        Do("point 名字输入");
        Assert.Equal(Color.white, 文字.color);
        // A second EventSystemSpawner must not add another EventSystem.
        new GameObject().AddComponent<EventSystemSpawner>();
        Do("wait 0.05");
        Assert.Single(全部<EventSystem>());
    }
}

public class 战斗房间测试 : 玩法
{
    public 战斗房间测试()
    {
        双人对战();
        选卡开战("向日葵", "豌豆射手", "坚果墙", "土豆地雷", "樱桃炸弹", "西瓜投手");
        Do("client 2");
        选卡开战("普通僵尸", "路障僵尸", "铁桶僵尸", "坚果墙", "向日葵", "豌豆田");
    }

    Data_主属性_单位[] 单位(int n, string 名称)
    {
        Runtime 当前 = Runtime.Current;
        // Swaps Runtime.Current only for the query and restores it, so the active client is
        // unchanged; 文字, by contrast, switches clients with a command.
        Runtime.Current = 玩家.Players[n];
        Data_主属性_单位[] 结果 = 全部<Data_主属性_单位>().Where(d => d.名称 == 名称).ToArray();
        Runtime.Current = 当前;
        return 结果;
    }

    string 文字(int n, string 名)
    {
        Do("client " + n);
        return 玩家.Find(名).GetComponent<Text>().text;
    }

    [Fact]
    public void 战斗房间_显示双方名字_僵尸越过对面底线_赢家1输家2回大厅()
    {
        Assert.Equal(("甲", "乙"), (文字(1, "名字1"), 文字(1, "名字2")));
        Assert.Equal(("甲", "乙"), (文字(2, "名字1"), 文字(2, "名字2")));
        // Player 2 is current after the constructor, so slot 1 is 普通僵尸. It appears on both players
        // as side 2 facing -1. Moved past x = -19.5, it sends both players to the lobby with
        // player 2 as winner.
        Do("click 阳光卡牌框(Clone) 1", "click 格子3-6", "wait 0.1");
        Data_主属性_单位 僵尸 = Assert.Single(单位(2, "普通僵尸"));
        Assert.Equal((2, -1f), (僵尸.阵营, 僵尸.方向));
        Assert.Single(单位(1, "普通僵尸"));
        僵尸.transform.position = new Vector3(-19.5f, 0);
        Do("wait 0.3");
        Assert.All(玩家.Players.Values, r => Assert.Equal("大厅", r.SceneName));
        Assert.Equal("你胜利了", 文字(2, "信息板"));
        Assert.Equal("你失败了", 文字(1, "信息板"));
    }

    [Fact]
    public void 战斗房间_主机种左边_另一方种右边_对方格子拒绝()
    {
        // Each player has one of two clicks refused. Player 1's wall lands at (-6, 2) as side 1;
        // player 2's lands at (8, -2) as side 2 facing -1.
        Do("client 1", "click 阳光卡牌框(Clone) 3", "click 格子2-6", "click 格子2-5", "wait 0.1");
        Do("client 2", "click 阳光卡牌框(Clone) 4", "click 格子4-5", "click 格子4-6", "wait 0.1");
        Data_主属性_单位[] 坚果墙 = 单位(1, "坚果墙").OrderBy(d => d.transform.position.x).ToArray();
        Assert.Equal(2, 坚果墙.Length);
        Assert.Equal((new Vector3(-6, 2), 1, 1f), (坚果墙[0].transform.position, 坚果墙[0].阵营, 坚果墙[0].方向));
        Assert.Equal((new Vector3(8, -2), 2, -1f), (坚果墙[1].transform.position, 坚果墙[1].阵营, 坚果墙[1].方向));
        Assert.Equal(100, 战斗UI.阳光值);
        // After the 5.1 s cooldown, planting again on the taken 格子3-8 adds nothing, so one 豌豆田
        // remains until the shovel removes it.
        Do("click 阳光卡牌框(Clone) 6", "click 格子3-8", "wait 5.1", "click 阳光卡牌框(Clone) 6", "click 格子3-8", "wait 0.1");
        Assert.Single(单位(2, "豌豆田"));
        Do("click 铲子", "click 格子3-8", "wait 0.1");
        Assert.Empty(单位(2, "豌豆田"));
    }
}
