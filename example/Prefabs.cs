// The example's prefabs, built in code outside any player's scene and registered by name, as Unity's
// Resources folder holds them: every unit with its data, AI, collider, PhotonView and placeholder armature,
// the shots, the debris and one-shot effects, the sun, the card slot, the wave flag and two levels' waves.
using System;
using System.Collections.Generic;
using System.Globalization;
using DragonBones;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;

public static class Prefabs
{
    /// <summary>
    /// Every prefab is registered here by name. Units go under "Obj_" plus their name, while shots,
    /// effects, the sun, the flag, the debris and the levels use their plain names. Build later
    /// copies only the "Obj_" entries into Photon's resource cache.
    /// </summary>
    public static readonly Dictionary<string, GameObject> All = new Dictionary<string, GameObject>();
    /// <summary>
    /// Cache behind Sound: the first request for a name creates its placeholder clip, and every
    /// later request returns that same clip.
    /// </summary>
    static readonly Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

    /// <summary>Price and cooldown of each card.</summary>
    static readonly Dictionary<string, (int 价格, float 冷却)> 卡牌 = new Dictionary<string, (int, float)>
    {
        // Card looks up only the units it is given. A unit with no entry here throws
        // KeyNotFoundException there. For example, 坚果墙 gives a card priced 50 with a 10 second
        // cooldown.
        ["向日葵"] = (0, 5), ["豌豆射手"] = (100, 5), ["寒冰豌豆射手"] = (175, 5), ["西瓜投手"] = (150, 5),
        ["冰西瓜投手"] = (200, 5), ["毒西瓜投手"] = (200, 5), ["坚果墙"] = (50, 10), ["土豆地雷"] = (25, 10),
        ["樱桃炸弹"] = (150, 15), ["大嘴花"] = (150, 5), ["焰皇花"] = (125, 5), ["流星果"] = (100, 5), ["豌豆田"] = (25, 5),
        ["芦荟护士"] = (100, 5), ["阳光豆芽"] = (25, 10), ["普通僵尸"] = (50, 3), ["路障僵尸"] = (75, 3),
        ["铁桶僵尸"] = (125, 5), ["铁栅门僵尸"] = (150, 5), ["市痞僵尸"] = (250, 10),
    };

    /// <summary>
    /// Each clip spec reads name:seconds:plays[:EVENT@time,...] and is parsed by Armature. Here
    /// redy0 plays once over 0.5 s and sends REDY at its end, stand0 loops (0 plays), and attack0
    /// sends ATTACK at 0.25 s and ATTACK_END at 0.5 s.
    /// </summary>
    const string 植物动画 = "redy0:0.5:1:REDY@0.5 stand0:1:0 attack0:0.5:1:ATTACK@0.25,ATTACK_END@0.5";
    /// <summary>
    /// Slot names, split on spaces by Armature.
    /// </summary>
    const string 肢体 = "右胳膊 右小胳膊 右手 头部 嘴 防具 眼镜";
    /// <summary>
    /// The tail of a walk clip after its name: 1 s, looping, with WALK_2, WALK_1, WALK_0 and
    /// WALK_END in that order of time.
    /// </summary>
    const string 行走 = "1:0:WALK_2@0.05,WALK_1@0.4,WALK_0@0.7,WALK_END@1";

    /// <summary>
    /// The suffix t goes into every clip name. With "_t" this gives stand_t0, walk_t0, walk_t1,
    /// attack_t0 and death_t0. Units that need both sets join 僵尸动画("") and 僵尸动画("_t") with a space.
    /// </summary>
    static string 僵尸动画(string t) =>
        $"stand{t}0:1:0 walk{t}0:{行走} walk{t}1:{行走} attack{t}0:1:0:ATTACK@0.5 death{t}0:1:1:DEATH_DD@0.6,DEATH@1";

    /// <summary>
    /// Creates a named 0.5 s placeholder clip on first use and caches it.
    /// </summary>
    public static AudioClip Sound(string name) =>
        sounds.TryGetValue(name, out AudioClip clip)
            ? clip
            : sounds[name] = new AudioClip { name = name, length = 0.5f };

    /// <summary>
    /// Each call builds a new one-element list holding a new sprite with that name.
    /// </summary>
    static List<Sprite> Sprites(string name) => new List<Sprite> { new Sprite { name = name } };

    /// <summary>
    /// Runs once: a second call finds All filled and returns. The early return also skips the cache
    /// copy at the end, which the first call has already done.
    /// </summary>
    public static void Build()
    {
        if (All.Count > 0) return;
        Runtime current = Runtime.Current;
        // Current is cleared while building, and the finally restores it even if building throws.
        Runtime.Current = null;
        try { BuildAll(); }
        finally { Runtime.Current = current; }
        // Only keys starting with "Obj_" (the units) go into Photon's prefab cache, so Photon can
        // instantiate them by name. Shields are renamed in Shield and so are left out.
        foreach (var p in All)
            if (p.Key.StartsWith("Obj_")) PhotonNetwork.PrefabPool.ResourceCache[p.Key] = p.Value;
    }

    static void BuildAll()
    {
        // UI pieces and effects
        All["阳光卡牌框"] = Card("阳光卡牌框", null, 0, 0, null);
        // The tag goes only on this prefab. Draft cards made by Card carry none, and Scenes tags
        // the shovel itself.
        All["阳光卡牌框"].tag = "阳光卡牌框";
        // The sun prefab is shared by 向日葵, 阳光豆芽 and the falling sun that Scenes sets up.
        GameObject 阳光 = All["阳光"] = new GameObject("阳光");
        阳光.AddComponent<Image>();
        阳光.AddComponent<PhotonView>();
        var 阳光脚本 = 阳光.AddComponent<UI_阳光>();
        阳光脚本.拾取音效.Add(Sound("拾取阳光"));
        Scenes.Button(阳光, 阳光脚本.拾取阳光);
        GameObject 旗帜 = All["旗帜"] = new GameObject("旗帜");
        旗帜.AddComponent<RectTransform>();
        旗帜.AddComponent<Image>();
        // Debris: a child shadow and a child dropped-item sprite. Zombies and shields take it as
        // their 掉落物.
        GameObject 飞物 = All["飞物"] = new GameObject("飞物");
        var 飞物脚本 = 飞物.AddComponent<XG_效果_飞物>();
        飞物脚本.影子 = Scenes.Obj("影子", 0, 0, 飞物.transform).transform;
        飞物脚本.影子.gameObject.AddComponent<SpriteRenderer>();
        飞物脚本.掉落物 = Scenes.Obj("掉落物", 0, 0, 飞物.transform).transform;
        飞物脚本.掉落物.gameObject.AddComponent<SpriteRenderer>();
        // Three one-shot effects with one clip, "effect", that plays once over 0.5 s and sends END
        // at its end.
        foreach (string name in new[] { "FX_治疗", "FX_烟雾", "铲子效果" })
        {
            GameObject fx = All[name] = new GameObject(name);
            fx.AddComponent<PhotonView>();
            var 效果 = fx.AddComponent<XG_效果_动画完毕销毁>();
            效果.Arm = Armature(fx, "effect:0.5:1:END@0.5");
            效果.初始动画 = "effect";
        }

        // Shots
        Bullet<BAI_子弹行为_豌豆射手子弹>("Bullet_豌豆", "zd:0.1:1", 0.2f);
        Bullet<BAI_子弹行为_寒冰豌豆射手子弹>("Bullet_寒冰豌豆", "zd:0.1:1", 0.2f);
        // Each melon shot gets Col pointing at the 0.5-radius CircleCollider2D that Bullet just
        // added.
        Bullet<BAI_子弹行为_西瓜投手子弹>("Bullet_西瓜", "zd:0.2:1", 0.5f).Col =
            All["Bullet_西瓜"].GetComponent<CircleCollider2D>();
        Bullet<BAI_子弹行为_冰西瓜投手子弹>("Bullet_冰西瓜", "zd:0.2:1", 0.5f).Col =
            All["Bullet_冰西瓜"].GetComponent<CircleCollider2D>();
        Bullet<BAI_子弹行为_毒西瓜投手子弹>("Bullet_毒西瓜", "zd:0.2:1", 0.5f).Col =
            All["Bullet_毒西瓜"].GetComponent<CircleCollider2D>();
        // zd loops and zd_death plays once. With radius 0, the 焰皇花 shot has no collider.
        Bullet<BAI_子弹行为_焰皇花子弹>("Bullet_焰皇花", "zd:0.5:0 zd_death:0.3:1", 0);
        Bullet<BAI_子弹行为_流星果子弹>("Bullet_流星果", "zd:0.5:0 zd_death:0.3:1", 0.2f);
        // This needs FX_治疗, which is built earlier in this method.
        Bullet<BAI_子弹行为_芦荟护士子弹>("Bullet_芦荟护士", "zd:0.5:0", 0).命中效果 = All["FX_治疗"];

        // Plants
        Unit<AI_单位行为_杂草>("杂草", "植物", 300, 0, "redy0:0.5:1:REDY@0.5 stand0:1:0");
        Bullet<BAI_子弹行为_园丁僵尸子弹>("Bullet_园丁", "zd:1:0", 0).杂草 = All["Obj_杂草"];
        // 向日葵 adds sun0, which plays once over 1 s and sends SUN at 0.5 s and SUN_END at 1 s.
        Unit<AI_单位行为_向日葵>("向日葵", "植物", 300, 0, 植物动画 + " sun0:1:1:SUN@0.5,SUN_END@1").阳光 = 阳光;
        // Both peashooters share one AI type and differ only in the shot they fire. Both are
        // marked with the 种族 "豌豆".
        foreach (var (名称, 子弹) in new[] { ("豌豆射手", "Bullet_豌豆"), ("寒冰豌豆射手", "Bullet_寒冰豌豆") })
        {
            var ai = Unit<AI_单位行为_豌豆射手>(名称, "植物", 300, 0, 植物动画);
            ai.子弹 = All[子弹];
            ai.Data.种族 = "豌豆";
        }
        foreach (var (名称, 子弹) in new[] { ("西瓜投手", "Bullet_西瓜"), ("冰西瓜投手", "Bullet_冰西瓜"),
                                             ("毒西瓜投手", "Bullet_毒西瓜") })
            Unit<AI_单位行为_西瓜投手>(名称, "植物", 300, 0, 植物动画).子弹 = All[子弹];
        // The nut has 4000 health and the slots 身体 and 嘴 instead of none.
        Unit<AI_单位行为_坚果墙>("坚果墙", "植物", 4000, 0, "redy0:0.5:1:REDY@0.5 stand0:1:0 hit0:0.2:0", "身体 嘴");
        Unit<AI_单位行为_土豆地雷>("土豆地雷", "植物", 300, 0,
            "redy0:0.5:1:REDY@0.5 stand0:1:0 go0:1:1:GO@1 stand_go0:1:0"
            + " attack0:0.6:1:ATTACK@0.3,ATTACK_END@0.6").攻击冷却上限 = 10;
        Unit<AI_单位行为_樱桃炸弹>("樱桃炸弹", "植物", 300, 0, "redy0:1:1:REDY@1 death0:0.6:1:ATTACK@0.3,DEATH@0.6");
        Unit<AI_单位行为_大嘴花>("大嘴花", "植物", 300, 0,
            "redy0:0.5:1:REDY_ATTACK@0.25,REDY@0.5 stand0:1:0 attack0:0.6:1:EAT@0.2,ATTACK@0.3,ATTACK_END@0.6"
            + " eat0:3:1:EAT_JJ@0.8,EAT_JJ@1.6,EAT_T@2.4,EAT_END@3").治疗效果 = All["FX_治疗"];
        var 焰皇花 = Unit<AI_单位行为_焰皇花>("焰皇花", "植物", 300, 0,
            "redy0:0.5:1:REDY@0.5 stand0:1:0 attack0:1:1:ATTACK@0.3,ATTACK@0.5,ATTACK@0.7,ATTACK_END@1");
        焰皇花.子弹 = All["Bullet_焰皇花"];
        焰皇花.攻击冷却上限 = 8;
        Unit<AI_单位行为_流星果>("流星果", "植物", 300, 0, 植物动画).子弹 = All["Bullet_流星果"];
        // The 容器植物 flag is read back by Card into this plant's card.
        Unit<AI_单位行为_豌豆田>("豌豆田", "植物", 300, 0, "redy0:0.5:1:REDY@0.5 stand0:1:0").Data.容器植物 = true;
        Unit<AI_单位行为_芦荟护士>("芦荟护士", "植物", 300, 0, 植物动画).子弹 = All["Bullet_芦荟护士"];
        var 豆芽 = Unit<AI_单位行为_阳光豆芽>("阳光豆芽", "植物", 300, 0,
            "redy0:0.5:1:REDY@0.5 stand0:1:0 attack0:1:1:ATTACK@0.5,DEATH@1");
        豆芽.阳光 = 阳光;
        豆芽.攻击冷却上限 = 15;

        // Zombies
        foreach (var (名称, 防具, 防具生命值) in new[] { ("普通僵尸", "", 0f), ("路障僵尸", "路障", 370f),
                                                    ("铁桶僵尸", "铁桶", 1100f), ("铁栅门僵尸", "", 0f) })
        {
            // Each of the four types has 270 health, a 临界点 of 90, and both the plain and "_t" clip
            // sets. 联机 true also adds a PhotonTransformView.
            var ai = Unit<AI_单位行为_普通僵尸>(名称, "僵尸", 270, 90, 僵尸动画("") + " " + 僵尸动画("_t"), 肢体, true);
            ai.掉落物 = 飞物;
            ai.飞物_胳膊 = Sprites("胳膊");
            ai.飞物_头部 = Sprites("头部");
            ai.飞物_路障 = Sprites("路障");
            ai.飞物_铁桶 = Sprites("铁桶");
            // Armour starts full, for example 370 of 370 for 路障. 普通僵尸 and 铁栅门僵尸 get none here.
            ai.Data.防具 = 防具;
            ai.Data.防具生命值上限 = 防具生命值;
            ai.Data.防具生命值 = 防具生命值;
        }
        // The gate shield is attached only after its carrier, Obj_铁栅门僵尸, exists. It has 1100
        // armour and two looping clips.
        Shield<AI_单位行为_铁栅门>("铁栅门僵尸", "铁栅门", 1100, "1:1:0 2:1:0", true);
        // 市痞 has its own clip set with no "_t" variants, 800 health and a 临界点 of 200.
        var 市痞 = Unit<AI_单位行为_市痞僵尸>("市痞僵尸", "僵尸", 800, 200,
            "walk0:" + 行走 + " attack0:1:1:ATTACK@0.5,ATTACK_END@1 stand0:1:0 death0:1:1:DEATH_DD@0.6,DEATH@1",
            肢体, true);
        市痞.掉落物 = 飞物;
        市痞.飞物_胳膊 = Sprites("胳膊");
        市痞.飞物_头部 = Sprites("头部");
        市痞.Data.体型 = 3;
        // The flag zombie has only the "_t" clips and is marked as holding an item.
        var 旗帜僵尸 = Unit<AI_单位行为_旗帜僵尸>("旗帜僵尸", "僵尸", 270, 90, 僵尸动画("_t"), 肢体);
        旗帜僵尸.掉落物 = 飞物;
        旗帜僵尸.飞物_胳膊 = Sprites("胳膊");
        旗帜僵尸.飞物_头部 = Sprites("头部");
        旗帜僵尸.激励冷却上限 = 2.5f;
        旗帜僵尸.Data.手持物品 = true;
        var 报纸僵尸 = Unit<AI_单位行为_报纸僵尸>("报纸僵尸", "僵尸", 270, 90, 僵尸动画("") + " " + 僵尸动画("_t"), 肢体);
        报纸僵尸.掉落物 = 飞物;
        报纸僵尸.飞物_胳膊 = Sprites("胳膊");
        报纸僵尸.飞物_头部 = Sprites("头部");
        报纸僵尸.飞物_眼镜 = Sprites("眼镜");
        // The newspaper is attached to the already built 报纸僵尸, with 150 armour and no
        // PhotonTransformView.
        Shield<AI_单位行为_报纸>("报纸僵尸", "报纸", 150, "1:1:0", false);
        var 园丁 = Unit<AI_单位行为_园丁僵尸>("园丁僵尸", "僵尸", 270, 90,
            僵尸动画("") + " splle0:1:1:SPLLE@0.5,SPLLE_END@1", 肢体);
        园丁.掉落物 = 飞物;
        园丁.子弹 = All["Bullet_园丁"];
        园丁.飞物_胳膊 = Sprites("胳膊");
        园丁.飞物_头部 = Sprites("头部");
        // 小鬼 has 150 health and run clips. Its walk clip is 1 s long with three events.
        var 小鬼 = Unit<AI_单位行为_小鬼僵尸>("小鬼僵尸", "僵尸", 150, 50,
            "run0:1:0 run_attack0:0.6:1:ATTACK_RUN@0.3,RUN_END@0.6 attack0:1:0:ATTACK@0.5"
            + " walk0:1:0:WALK_1@0.1,WALK_0@0.5,WALK_END@1 stand0:1:0 death0:1:1:DEATH_DD@0.6,DEATH@1", 肢体);
        小鬼.掉落物 = 飞物;
        小鬼.飞物_胳膊 = Sprites("胳膊");
        小鬼.飞物_头部 = Sprites("头部");
        // 死神 has no 临界点 and uses FX_烟雾 as its smoke.
        var 死神 = Unit<AI_单位行为_死神僵尸>("死神僵尸", "僵尸", 250, 0,
            "stand0:1:0 walk0:1:0 attack0:1:1:ATTACK@0.5,ATTACK_END@1 death0:1:1:DEATH@1");
        死神.烟雾 = All["FX_烟雾"];
        死神.Data.体型 = 2;
        // 机车 has only a stand clip and a death clip. Its X体积 of 0.8 replaces the 0.3 that Unit
        // sets.
        var 机车 = Unit<AI_单位行为_根除者机车僵尸>("根除者机车僵尸", "僵尸", 400, 0,
            "stand0:1:0 death0:1:1:DEATH_YX@0.2,DEATH@1", "身体 头部");
        机车.Data.体型 = 3;
        机车.Data.X体积 = 0.8f;

        // Two levels' waves: between them every single-player zombie, each with a 一大波僵尸 wave.
        Waves("关卡1", new[] { false, false, true },
            ("旗帜僵尸", new[] { 0, 0, 1, 0 }), ("报纸僵尸", new[] { 1, 1, 1, 0 }), ("园丁僵尸", new[] { 0, 1, 1, 0 }));
        // Each type fills the next 僵尸类型N and 僵尸数量N fields in the order given. The bool array marks
        // which of the three waves are big ones: wave 3 in 关卡1, waves 2 and 3 here.
        Waves("关卡2", new[] { false, true, true },
            ("旗帜僵尸", new[] { 0, 1, 0, 0 }), ("小鬼僵尸", new[] { 2, 1, 1, 0 }), ("死神僵尸", new[] { 0, 1, 0, 0 }),
            ("根除者机车僵尸", new[] { 0, 0, 1, 0 }));
    }

    /// <summary>A card: a draft card, a slot, or the shovel; a Button runs its 点击.</summary>
    public static GameObject Card(string name, string unit, float x, float y, Transform parent)
    {
        // All five images sit at the card's own position, and the price label sits 40 below it.
        GameObject go = Scenes.Obj(name, x, y, parent);
        var card = go.AddComponent<UI_卡牌放置>();
        card.显示图片组件 = Scenes.Obj("图片", x, y, go.transform).AddComponent<Image>();
        card.冷却覆盖组件 = Scenes.Obj("冷却覆盖", x, y, go.transform).AddComponent<Image>();
        card.冷却进度条组件 = Scenes.Obj("冷却进度条", x, y, go.transform).AddComponent<Image>();
        card.点击覆盖组件 = Scenes.Obj("点击覆盖", x, y, go.transform).AddComponent<Image>();
        card.价格覆盖组件 = Scenes.Obj("价格覆盖", x, y, go.transform).AddComponent<Image>();
        card.价格文字组件 = Scenes.Label("价格", "", x, y - 40, go.transform);
        Scenes.Button(go, card.点击);
        // A null unit leaves the card empty. This is how the sun slot and the shovel are made.
        if (unit != null)
        {
            // The unit's prefab must already be built and have an entry in 卡牌, or these lookups
            // throw.
            card.生成单位 = All["Obj_" + unit];
            card.价格 = 卡牌[unit].价格;
            card.冷却时间上限 = 卡牌[unit].冷却;
            // Cooldown starts at its maximum.
            card.冷却时间 = card.冷却时间上限;
            card.显示图片 = new Sprite { name = unit };
            card.容器植物 = card.生成单位.GetComponent<Data_主属性_单位>().容器植物;
        }
        return go;
    }

    /// <summary>
    /// The AI type T must declare a public field named Data. Without it, GetField returns null and
    /// the SetValue call throws NullReferenceException.
    /// </summary>
    static T Unit<T>(string 名称, string 植物类型, float 生命值, float 临界点, string clips, string slots = "", bool 联机 = false)
        where T : Component, new()
    {
        var go = new GameObject("Obj_" + 名称);
        var data = go.AddComponent<Data_主属性_单位>();
        data.名称 = 名称;
        data.植物类型 = 植物类型;
        data.生命值上限 = 生命值;
        data.生命值 = 生命值;
        data.生命值临界点 = 临界点;
        // Only plants occupy a grid cell.
        data.占格 = 植物类型 == "植物";
        data.X体积 = 0.3f;
        data.Y体积 = 0.3f;
        // Every unit gets the bone 左小胳膊 at (0.5, 2).
        data.Arm = Armature(go, clips, slots, ("左小胳膊", 0.5f, 2f));
        // Every unit gets a 1.2 × 1.2 box collider.
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 1.2f);
        go.AddComponent<PhotonView>();
        if (联机) go.AddComponent<PhotonTransformView>();
        T ai = go.AddComponent<T>();
        typeof(T).GetField("Data").SetValue(ai, data);
        // A later unit with the same name replaces the earlier entry.
        All[go.name] = go;
        return ai;
    }

    /// <summary>
    /// A shield carried as a child of its zombie: its own data (the 防具 it wears), AI, collider and view.
    /// </summary>
    static void Shield<T>(string 携带者, string 名称, float 防具生命值, string clips, bool 联机) where T : Component, new()
    {
        // The carrier must already be registered. It is marked 手持物品 before its shield is built.
        GameObject carrier = All["Obj_" + 携带者];
        var carrierData = carrier.GetComponent<Data_主属性_单位>();
        carrierData.手持物品 = true;
        // The shield has 100 health. It gets the slot "报纸1" if it is the newspaper, and "铁栅门"
        // otherwise.
        T ai = Unit<T>(名称, "僵尸", 100, 0, clips, 名称 == "报纸" ? "报纸1" : "铁栅门", 联机);
        GameObject go = ai.gameObject;
        // Removed from All and renamed, so the shield exists only as a child of its carrier and
        // stays out of Photon's cache.
        All.Remove(go.name);
        go.name = 名称;
        go.transform.SetParent(carrier.transform);
        var data = go.GetComponent<Data_主属性_单位>();
        data.防具 = 名称;
        data.防具生命值上限 = 防具生命值;
        data.防具生命值 = 防具生命值;
        data.体型 = 3;
        data.生物类型 = "物品";
        // T must declare ZData, 掉落物 and a field named 飞物_ plus the shield's name, such as 飞物_报纸.
        // Any missing field makes SetValue throw.
        typeof(T).GetField("ZData").SetValue(ai, carrierData);
        typeof(T).GetField("掉落物").SetValue(ai, All["飞物"]);
        typeof(T).GetField("飞物_" + 名称).SetValue(ai, Sprites(名称));
    }

    static T Bullet<T>(string name, string clips, float radius) where T : Component, new()
    {
        // Registered under its plain name, so Build does not add it to Photon's cache.
        var go = All[name] = new GameObject(name);
        var data = go.AddComponent<Data_主属性_子弹>();
        // Shots have 1 health.
        data.生命值上限 = 1;
        data.生命值 = 1;
        data.Arm = Armature(go, clips);
        if (radius > 0) go.AddComponent<CircleCollider2D>().radius = radius;
        go.AddComponent<PhotonView>();
        T ai = go.AddComponent<T>();
        typeof(T).GetField("Data").SetValue(ai, data);
        return ai;
    }

    /// <summary>
    /// The armature child with its placeholder art: "clip:length:plays[:EVENT@time,...]" separated by spaces.
    /// </summary>
    static UnityArmatureComponent Armature(GameObject owner, string clips, string slots = "",
        params (string, float, float)[] bones)
    {
        // The armature sits on a child "Arm", which has a "Mesh" child with a MeshRenderer.
        GameObject arm = Scenes.Obj("Arm", 0, 0, owner.transform);
        Scenes.Obj("Mesh", 0, 0, arm.transform).AddComponent<MeshRenderer>();
        var art = new ArmatureData();
        foreach (string spec in clips.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] p = spec.Split(':');
            var clip = new AnimationData { name = p[0], duration = Number(p[1]), playTimes = int.Parse(p[2]) };
            if (p.Length > 3)
                foreach (string e in p[3].Split(','))
                    clip.frames.Add((Number(e.Split('@')[1]), e.Split('@')[0]));
            art.animations[clip.name] = clip;
        }
        art.slots.AddRange(slots.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        foreach (var (bone, x, y) in bones) art.bones[bone] = new Vector2(x, y);
        var component = arm.AddComponent<UnityArmatureComponent>();
        component.armatureData = art;
        return component;
    }

    /// <summary>
    /// Uses the invariant culture, so "0.5" parses the same in every locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Waves(string name, bool[] 一大波, params (string unit, int[] counts)[] types)
    {
        // The level has three waves. The first comes after 15 s, and each later one after 20 s.
        var go = All[name] = new GameObject(name) { tag = "关卡波数控制器" };
        var waves = go.AddComponent<UI_关卡波数>();
        waves.最大波数 = 3;
        waves.第一波时间上限 = 15;
        waves.时间上限 = new float[] { 20, 20, 20 };
        waves.一大波僵尸 = 一大波;
        waves.旗帜 = All["旗帜"];
        waves.胜利音效 = Sound("胜利");
        waves.第一波僵尸音效.Add(Sound("第一波僵尸"));
        waves.一大波僵尸音效.Add(Sound("一大波僵尸"));
        // Fills the fields by reflection. This throws if UI_关卡波数 has no 僵尸类型N field for the Nth
        // type.
        for (int i = 0; i < types.Length; i++)
        {
            typeof(UI_关卡波数).GetField("僵尸类型" + (i + 1)).SetValue(waves, All["Obj_" + types[i].unit]);
            typeof(UI_关卡波数).GetField("僵尸数量" + (i + 1)).SetValue(waves, types[i].counts);
        }
    }
}
