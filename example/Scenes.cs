// The example's scenes, built in code and loaded by name (no scene files): the start scene, the level, the
// lobby "大厅" and the battle room "战斗房间", with the objects, tags, buttons and links the scripts look up.
using System;
using Photon.Chat.UtilityScripts;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const string 关卡场景 = "关卡";
    /// <summary>
    /// The list order is the layout order in the draft. Each name needs a 卡牌 price and an Obj_
    /// prefab.
    /// </summary>
    static readonly string[] 单机卡牌 = { "向日葵", "豌豆射手", "寒冰豌豆射手", "西瓜投手", "冰西瓜投手", "毒西瓜投手", "坚果墙", "土豆地雷", "樱桃炸弹", "大嘴花", "焰皇花", "流星果", "豌豆田", "芦荟护士", "阳光豆芽" };
    static readonly string[] 联机卡牌 = { "向日葵", "豌豆射手", "寒冰豌豆射手", "西瓜投手", "冰西瓜投手", "毒西瓜投手", "坚果墙", "土豆地雷", "樱桃炸弹", "豌豆田", "普通僵尸", "路障僵尸", "铁桶僵尸", "铁栅门僵尸", "市痞僵尸" };

    /// <summary>
    /// The level and the battle room share one builder and differ only in the 联机 flag.
    /// </summary>
    public static void Register()
    {
        Runtime.Scenes[UnityPlayer.开始场景] = 开始;
        Runtime.Scenes[关卡场景] = () => 战斗(false);
        Runtime.Scenes["战斗房间"] = () => 战斗(true);
        Runtime.Scenes["大厅"] = 大厅;
    }

    /// <summary>
    /// The tag is set before parenting. The position is set after parenting and is a world
    /// position, so a child given its parent's x and y sits on top of it.
    /// </summary>
    public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    public static Text Label(string name, string text, float x, float y, Transform parent = null)
    {
        Text t = Obj(name, x, y, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Button Button(GameObject go, Action onClick)
    {
        Button b = go.AddComponent<Button>();
        // Click invokes this listener only while the button is interactable.
        b.onClick.AddListener(onClick);
        return b;
    }

    static void 开始()
    {
        // Two level buttons, at y 600 and 500. Each carries its level's wave prefab from
        // Prefabs.All, so Prefabs.Build must run first.
        for (int i = 1; i <= 2; i++)
        {
            GameObject go = Label("关卡" + i, "关卡 " + i, 960, 700 - 100 * i).gameObject;
            var 转换 = go.AddComponent<UI_转换关卡场景>();
            转换.场景名 = 关卡场景;
            转换.关卡波数单位 = Prefabs.All["关卡" + i];
            Button(go, 转换.点击);
        }
        GameObject 大厅按钮 = Label("大厅", "联机大厅", 960, 300).gameObject;
        var 切换 = 大厅按钮.AddComponent<UI_切换场景>();
        切换.场景名 = "大厅";
        Button(大厅按钮, 切换.点击);
    }

    static void 大厅()
    {
        GameObject go = Obj("联网管理_大厅");
        var 大厅 = go.AddComponent<联网管理_大厅>();
        大厅.版本信息 = Label("版本信息", "", 100, 50);
        大厅.信息板 = Label("信息板", "", 960, 800);
        GameObject 按钮 = Obj("开始按钮", 960, 400);
        大厅.开始按钮 = Button(按钮, 大厅.开始匹配);
        // The start button begins not interactable, so clicking it does nothing until something
        // enables it.
        大厅.开始按钮.interactable = false;
        Text 文字 = Label("开始按钮文字", "开 始 匹 配", 960, 400, 按钮.transform);
        var 过渡 = 文字.gameObject.AddComponent<TextButtonTransition>();
        过渡.Selectable = 大厅.开始按钮;
        大厅.名字输入 = Obj("名字输入", 960, 600).AddComponent<InputField>();
        大厅.名字 = Label("名字", "", 960, 600, 大厅.名字输入.transform);
        // The label doubles as the input field's text component, so typed text shows in it.
        大厅.名字输入.textComponent = 大厅.名字;
        Obj("EventSystemSpawner").AddComponent<EventSystemSpawner>();
        Obj("OnStartDelete").AddComponent<OnStartDelete>();
    }

    /// <summary>The level (联机 false) or the battle room: camera, game and battle UI data, draft, cards, grid.</summary>
    static void 战斗(bool 联机)
    {
        Obj("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        // The game starts at GameSpeed 0.
        Obj("游戏主属性", tag: "游戏主属性").AddComponent<Data_主属性_游戏主属性>().GameSpeed = 0;
        Transform 世界画布 = Obj("UI世界画布", tag: "UI世界画布").transform;

        var UI = Obj("战斗UI主属性", tag: "战斗UI主属性").AddComponent<Data_主属性_战斗UI主属性>();
        // A battle starts with 150 sun, in the card-choosing stage.
        UI.阳光值 = 150;
        UI.选卡阶段 = true;
        UI.阳光显示框 = Label("阳光显示框", "", 100, 1040);
        UI.阳光卡牌框 = Prefabs.All["阳光卡牌框"];
        UI.种植音效.Add(Prefabs.Sound("种植"));
        GameObject 卡牌框 = Obj("卡牌框", 960, 1000);
        UI.阳光卡牌框文件夹 = Obj("卡槽", 600, 1000, 卡牌框.transform);
        // The shovel is an empty card given the slot tag, the 类型 "铲子" and the shovel effect as the
        // unit it places.
        GameObject 铲子 = Prefabs.Card("铲子", null, 1500, 1000, 卡牌框.transform);
        铲子.tag = "阳光卡牌框";
        var 铲子卡 = 铲子.GetComponent<UI_卡牌放置>();
        铲子卡.类型 = "铲子";
        铲子卡.生成单位 = Prefabs.All["铲子效果"];

        GameObject 选卡界面 = Obj("选卡界面", 960, 540);
        string[] 卡牌 = 联机 ? 联机卡牌 : 单机卡牌;
        for (int i = 0; i < 卡牌.Length; i++)
            Prefabs.Card("卡_" + 卡牌[i], 卡牌[i], 300 + 150 * (i % 8), 700 - 150 * (i / 8), 选卡界面.transform).GetComponent<UI_卡牌放置>().选卡阶段卡牌 = true;
        GameObject 开始 = Obj("开始战斗", 960, 200, 选卡界面.transform);
        var 开始战斗 = 开始.AddComponent<UI_开始战斗>();
        开始战斗.选卡界面 = 选卡界面;
        开始战斗.button = Button(开始, 开始战斗.开始战斗);

        // Cells are 2 apart on five rows; the level's lawn is one side of nine columns.
        for (int r = 1; r <= 5; r++)
            for (int c = 1; c <= (联机 ? 10 : 9); c++)
            {
                // Only the battle room has a right side, made of columns 6 to 10.
                bool 右边 = 联机 && c > 5;
                // On the left, x = -16 + 2c, so columns 1 to 9 run from -14 to 2. On the right, x
                // = -4 + 2c, so columns 6 to 10 run from 8 to 16. Row r sits at y = 6 - 2r, from 4
                // down to -4.
                GameObject cell = Obj($"格子{r}-{c}", 右边 ? -4 + 2 * c : -16 + 2 * c, 6 - 2 * r, tag: "地图格子");
                cell.AddComponent<Image>();
                var 格子 = cell.AddComponent<UI_地图格子>();
                格子.阵营 = 右边 ? 2 : 1;
                格子.方向 = 右边 ? -1 : 1;
                Button(cell, 格子.点击);
            }

        var 天降阳光 = Obj("UI_天降阳光").AddComponent<UI_天降阳光>();
        天降阳光.时间上限 = 10;
        天降阳光.阳光 = Prefabs.All["阳光"];
        天降阳光.阳光值 = 25;

        // Vanishing lines stand at x 26, and also at -26 in the battle room, each with a 1 × 40
        // collider.
        foreach (float x in 联机 ? new[] { -26f, 26f } : new[] { 26f })
            Obj("UI_消失点", x).AddComponent<UI_消失点>().gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 40);
        if (联机)
        {
            GameObject 画布 = Obj("UI屏幕画布", tag: "UI屏幕画布");
            画布.AddComponent<PhotonView>();
            var 战斗 = 画布.AddComponent<联网管理_战斗>();
            战斗.名字1 = Label("名字1", "", 300, 1040, 画布.transform);
            战斗.名字2 = Label("名字2", "", 1600, 1040, 画布.transform);
            foreach (float x in new[] { -20f, 20f })
                Obj("胜利条件", x).AddComponent<胜利条件>().gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 14);
            // The battle room stops here. Everything below is built only for the level.
            return;
        }

        GameObject 进度条 = Obj("关卡进度条", 1700, 50, tag: "关卡进度条");
        Obj("进度条底", 1700, 50, 进度条.transform);
        Obj("进度条进度", 1700, 50, 进度条.transform, "进度条进度").AddComponent<Image>().fillAmount = 0;
        foreach (string 界面 in new[] { "胜利界面", "失败界面" })
        {
            GameObject 面板 = Obj(界面, 960, 540, tag: 界面);
            GameObject 返回 = Label(界面 + "返回", "返回", 960, 300, 面板.transform).gameObject;
            var 切换 = 返回.AddComponent<UI_切换场景>();
            切换.场景名 = UnityPlayer.开始场景;
            Button(返回, 切换.点击);
        }

        // One spawn point per row at x 16, at the same y as that row's cells.
        for (int r = 1; r <= 5; r++) Obj("僵尸出兵点", 16, 6 - 2 * r, tag: "僵尸出兵点");
        var 底线 = Obj("UI_失败底线", -18).AddComponent<UI_失败底线>();
        底线.失败音效 = Prefabs.Sound("失败");
        底线.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(1, 14);

        GameObject 提示 = Label("联机提示", "请先连接", 960, 600).gameObject;
        var 进入 = Obj("进入联机").AddComponent<进入联机>();
        进入.连接按钮 = Label("连接", "连 接", 960, 500).gameObject;
        Button(进入.连接按钮, 进入.开始连接);
        进入.阳光卡牌框 = 卡牌框;
        进入.a = 提示;
        // The card frame stays hidden, while 进入联机 keeps a reference to it.
        卡牌框.SetActive(false);
    }
}
