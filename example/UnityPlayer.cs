// The example plays the Unity player's part: it runs the frame loop for one or two players in step, loads
// the scenes the example builds, and turns typed commands into clicks, typing and pointer moves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UnityPlayer
{
    public const string 开始场景 = "开始";
    /// <summary>
    /// Sorted by number, so Wait advances players in ascending order.
    /// </summary>
    public readonly SortedDictionary<int, Runtime> Players = new SortedDictionary<int, Runtime>();
    /// <summary>
    /// The last object pointed at. It gets the exit event when another object is pointed at, and is
    /// forgotten when the player switches.
    /// </summary>
    GameObject pointed;

    public UnityPlayer()
    {
        // Prefabs are built before any scene exists, because the start scene's level buttons read
        // Prefabs.All.
        Prefabs.Build();
        Scenes.Register();
        PhotonServer.Cloud = new PhotonServer();
        PhotonNetwork.PhotonServerSettings.AppSettings.AppVersion = "1.0";
        Client(1);
    }

    public Runtime Current => Runtime.Current;

    public static void Main()
    {
        var player = new UnityPlayer();
        string line;
        while ((line = Console.ReadLine()) != null) player.Do(line);
    }

    /// <summary>Player n becomes current, started in the start scene if it was not running.</summary>
    public void Client(int n)
    {
        // A player is created and started in the start scene only on the first request. Later
        // requests just make it current again.
        if (!Players.TryGetValue(n, out Runtime r))
        {
            Players[n] = r = new Runtime(n);
            r.Start(开始场景);
        }
        Runtime.Current = r;
        pointed = null;
    }

    /// <summary>Every running player advances, frame by frame, in step.</summary>
    public void Wait(float seconds)
    {
        // The frame count uses the current player's deltaTime. For example, 1 s at 0.02 gives 50
        // frames, each of which advances every player. Current is restored afterwards whatever the
        // frames leave in it.
        Runtime current = Current;
        for (int i = 0; i < Math.Round(seconds / current.deltaTime); i++)
            foreach (Runtime r in Players.Values) r.Frame();
        Runtime.Current = current;
    }

    /// <summary>
    /// n counts from 1 among active objects of the current player with that name. It returns null
    /// if there are fewer; n of 0 or below gives the first.
    /// </summary>
    public GameObject Find(string name, int n = 1) =>
        Current.Live().Where(g => g.activeInHierarchy && g.name == name).Skip(n - 1).FirstOrDefault();

    public void Do(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return;
        // At most three parts, so the text after "type NAME" keeps its spaces.
        string[] part = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (part[0])
            {
                case "wait": Wait(float.Parse(part[1], CultureInfo.InvariantCulture)); return;
                case "click": Click(part[1], part.Length > 2 ? int.Parse(part[2]) : 1); return;
                case "type": Target(part[1]).GetComponent<InputField>().text = part.Length > 2 ? part[2] : ""; return;
                case "point": Point(Target(part[1])); return;
                case "show": Show(); return;
                case "client": Client(int.Parse(part[1])); return;
                case "drop": PhotonServer.Cloud.Drop(Current); return;
            }
            Console.WriteLine("unknown command: " + line + " (wait S, click NAME [N], type NAME TEXT, point NAME, show, client N, drop)");
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException || e is ArgumentException)
        {
            Console.WriteLine("cannot do: " + line);
        }
    }

    GameObject Target(string name) => Find(name) ?? throw new ArgumentException(name);

    /// <summary>As a mouse click: the Button's onClick runs only when it is interactable.</summary>
    public void Click(string name, int n = 1)
    {
        GameObject go = Find(name, n) ?? throw new ArgumentException(name);
        Button button = go.GetComponent<Button>();
        // Does nothing if the object has no Button.
        if (button && button.IsInteractable()) button.onClick.Invoke();
    }

    void Point(GameObject go)
    {
        // The exit and enter handlers share one event with no event system. Each call runs through
        // Runtime.Guard.
        var data = new PointerEventData(null);
        if (pointed)
            foreach (IPointerExitHandler h in pointed.GetComponents<IPointerExitHandler>()) Runtime.Guard("OnPointerExit", () => h.OnPointerExit(data));
        pointed = go;
        foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>()) Runtime.Guard("OnPointerEnter", () => h.OnPointerEnter(data));
    }

    /// <summary>
    /// Up to two decimals, for example 2.5 prints "2.5" and 3 prints "3".
    /// </summary>
    static string F(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
    static string P(Vector3 v) => $"({F(v.x)}, {F(v.y)})";

    public void Show()
    {
        Runtime r = Current;
        var game = GameObject.FindGameObjectWithTag("游戏主属性")?.GetComponent<Data_主属性_游戏主属性>();
        var ui = GameObject.FindGameObjectWithTag("战斗UI主属性")?.GetComponent<Data_主属性_战斗UI主属性>();
        var wave = UnityEngine.Object.FindObjectOfType<UI_关卡波数>();
        // 当前波数 counts from 0, so it is shown plus one.
        r.Log($"scene {r.SceneName} time {F(r.time)}" + (game ? $" GameSpeed {F(game.GameSpeed)}" : "") + (ui ? $" sun {ui.阳光值} 选卡阶段 {ui.选卡阶段}" : "")
            + (wave ? $" wave {wave.当前波数 + 1}/{wave.最大波数}" : "") + (PhotonNetwork.InRoom ? $" room {PhotonNetwork.CurrentRoom.PlayerCount} players" : ""));
        if (ui)
            for (int i = 0; i < ui.阳光卡牌框组.Count; i++)
            {
                UI_卡牌放置 s = ui.阳光卡牌框组[i];
                if (s) r.Log($"  slot {i + 1}: {(s.生成单位 ? s.生成单位.name : "empty")} price {s.价格} {s.价格文字组件?.color} cooldown {F(s.冷却时间)}/{F(s.冷却时间上限)}{(s.被点击 ? " selected" : "")}");
            }
        // Objects inside a unit, shot or card are left out, such as armature children and card
        // images, so each appears only as its owner's line.
        foreach (GameObject go in r.Live().Where(g => g.activeInHierarchy && !InUnit(g.transform.parent)))
        {
            string line = $"  {go.name} {P(go.transform.position)}";
            if (go.GetComponent<Text>() is Text text) line += $" text \"{text.text.Replace("\n", " ")}\" {text.color}";
            if (go.GetComponent<Button>() is Button b) line += b.interactable ? " button on" : " button off";
            if (go.GetComponent<UI_卡牌放置>() is UI_卡牌放置 card) line += $" card {(card.生成单位 ? card.生成单位.name : "-")} {card.类型} side {card.阵营}{(card.被点击 ? " selected" : "")}";
            if (go.GetComponent<Data_主属性_单位>() is Data_主属性_单位 d)
                line += $" unit {d.名称} side {d.阵营} hp {F(d.生命值)}/{F(d.生命值上限)} armour {F(d.防具生命值)}/{F(d.防具生命值上限)}"
                    + $" clip {d.Arm?.animation.lastAnimationName} statuses [{string.Join(", ", d.状态.Select((s, i) => s + " " + F(d.状态时间[i])))}]";
            r.Log(line);
        }
    }

    /// <summary>
    /// Walks up the parents until the root, where t is null.
    /// </summary>
    static bool InUnit(Transform t) => t != null && (t.GetComponent<Data_主属性_单位>() || t.GetComponent<Data_主属性_子弹>() || t.GetComponent<UI_卡牌放置>() || InUnit(t.parent));
}
