/*
 * Tests for the level menu and online play, written in xUnit. Each test drives the game through
 * script commands passed to Do, such as click, wait, drop and client. It then checks the current
 * scene, the components it finds, the prefixed log text and the Photon room state.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class 菜单测试 : 玩法
{
    [Fact]
    public void 选关_载入关卡并带上该关的波数控制器()
    {
        Do("click 关卡2", "wait 0.1");
        Assert.Equal(Scenes.关卡场景, Runtime.Current.SceneName);
        UI_关卡波数 波数 = 找<UI_关卡波数>();
        // The wave controller carries Unity's "(Clone)" suffix, which shows it was instantiated
        // from the level 2 prefab.
        Assert.Equal("关卡2(Clone)", 波数.name);
    }

    [Fact]
    public void 返回_失败界面按钮先移除波数控制器并离开房间再回到开始场景()
    {
        进入关卡();
        放置("园丁僵尸", -18);
        Do("wait 0.05", "click 失败界面返回", "wait 0.05");
        Assert.Equal(UnityPlayer.开始场景, Runtime.Current.SceneName);
        Assert.Null(找<UI_关卡波数>());
        Assert.DoesNotContain("UI_关卡波数.Update", 日志);
        Assert.False(PhotonNetwork.InRoom);
        Do("click 大厅", "wait 0.1");
        Assert.Equal("已成功连接服务器", 玩家.Find("信息板").GetComponent<Text>().text);
    }

    [Fact]
    public void 进入联机_连接后建二十人房间并显示卡牌框_断线记日志()
    {
        Do("click 关卡1", "wait 0.1");
        Assert.Null(玩家.Find("卡牌框"));
        Do("click 连接", "wait 0.2");
        // Carriage returns are stripped so the newline-joined sequence matches. The sequence shows
        // that joining failed before a new room was created.
        Assert.Contains("[1] 连接成功!\n[1] PUN\n[1] 加入房间失败\n[1] 建立新房间\n[1] PUN\n[1] 加入房间成功", 日志.Replace("\r", ""));
        Assert.Equal(20, PhotonNetwork.CurrentRoom.MaxPlayers);
        Assert.NotNull(玩家.Find("卡牌框"));
        Assert.Null(玩家.Find("连接"));
        Assert.Null(玩家.Find("联机提示"));
        Do("drop", "wait 0.05");
        Assert.Contains("[1] 连接断开", 日志);
    }

    [Fact]
    public void 进入联机_已有房间时直接加入()
    {
        进入关卡();
        Do("client 2", "click 关卡1", "wait 0.1", "click 连接", "wait 0.2");
        Assert.Contains("[2] 加入房间成功", 日志);
        Assert.DoesNotContain("[2] 建立新房间", 日志);
        // A player count of two proves that client 2 joined the first client's room.
        Assert.Equal(2, PhotonNetwork.CurrentRoom.PlayerCount);
        Assert.NotNull(玩家.Find("卡牌框"));
    }
}
