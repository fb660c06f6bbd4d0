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
}
