using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example, as a player does: scenes, clicks, waits, then the game's state.</summary>
public abstract class 玩法
{
    protected readonly StringWriter 输出 = new StringWriter();
    protected readonly UnityPlayer 玩家;

    protected 玩法()
    {
        Runtime.Out = 输出;
        Random.InitState(1);
        玩家 = new UnityPlayer();
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) 玩家.Do(line);
    }

    protected string 日志 => 输出.ToString();

    protected static T 找<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static T[] 全部<T>() => Runtime.Current.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();

    /// <summary>Level N, connected to a one-player room, so the cards are this player's (side 1).</summary>
    protected void 进入关卡(int n = 1) => Do($"click 关卡{n}", "wait 0.1", "click 连接", "wait 0.2");

    /// <summary>Drafts the cards in order (six fill the slots) and starts the battle.</summary>
    protected void 选卡开战(params string[] 卡牌)
    {
        foreach (string 卡 in 卡牌) Do("click 卡_" + 卡);
        Do("wait 0.05", "click 开始战斗", "wait 0.05");
    }

    protected static Data_主属性_战斗UI主属性 战斗UI => Find.DT战斗UI主属性();
    protected static Data_主属性_游戏主属性 游戏 => Find.DT游戏主属性();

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

    /// <summary>Level 1 with plenty of sun, the cards drafted and the battle started.</summary>
    protected void 开战(params string[] 卡牌)
    {
        进入关卡();
        战斗UI.阳光值 = 10000;
        选卡开战(卡牌);
    }

    /// <summary>Plants slot N's unit on the cell, as a player does; returns the newest unit standing there.</summary>
    protected Data_主属性_单位 种植(int 槽, string 格子)
    {
        Do($"click 阳光卡牌框(Clone) {槽}", "click " + 格子);
        Vector2 p = 玩家.Find(格子).transform.position;
        return 全部<Data_主属性_单位>().Last(d => Vector2.Distance(d.transform.position, p) < 0.01f);
    }

    /// <summary>双人对战, then each player drafts the cards and starts; player 1 current.</summary>
    protected void 对战(params string[] 卡牌)
    {
        双人对战();
        foreach (string n in new[] { "2", "1" })
        {
            Do("client " + n);
            战斗UI.阳光值 = 10000;
            选卡开战(卡牌);
        }
    }
}
