// The scenes the game loads by name, built as the plainest objects that their scripts look up or are
// handed, with the inspector values they read. Art is left out; sounds are blank clips with a length.
// Each scene's visible interface sits under "UI Root".
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Unknown scene names throw an ArgumentException rather than building an empty scene.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "kaishi": Kaishi(); break;
            case "donghuascene": Donghua(); break;
            case "scene": LevelSelect(); break;
            case "qiangscene": GunTypes(); break;
            case "qiangscene1": GunList(); break;
            case "chongscene": TopUp(); break;
            case "scene1": Battle(); break;
            default: throw new ArgumentException("no scene " + scene);
        }
    }

    /// <summary>
    /// The parent is set before SetActive, so an object passed active = false starts hidden under
    /// its parent.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Obj(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// The object takes the message as its name. The button sends that message to the target with
    /// its own object, and its UIPlaySound lets Clicks find it later.
    /// </summary>
    static GameObject Button(GameObject parent, string message, GameObject target, bool active = true)
    {
        GameObject go = Obj(message, parent, active);
        UIButtonMessage m = go.AddComponent<UIButtonMessage>();
        m.target = target;
        m.functionName = message;
        go.AddComponent<UIPlaySound>();
        return go;
    }

    static UILabel Label(GameObject parent, string name, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The clip has the same name as the object and the given length in seconds. Only looping
    /// sources are started here.
    /// </summary>
    static AudioSource Sound(string name, GameObject parent = null, float length = 1, bool loop = false)
    {
        AudioSource source = Add<AudioSource>(name, parent);
        source.clip = new AudioClip(name, length);
        source.loop = loop;
        if (loop) source.Play();
        return source;
    }

    /// <summary>The click sounds of every button built so far, shown or not.</summary>
    static UIPlaySound[] Clicks() { return Engine.sceneObjects.Select(o => o.GetComponent<UIPlaySound>()).Where(c => c != null).ToArray(); }

    /// <summary>Main menu: the save data, the menu panels and the charging prefab that holds the billing SDK.</summary>
    static void Kaishi()
    {
        // The data object is created first, before the menu's objects.
        Obj("data").AddComponent<data>();
        GameObject ui = Obj("UI Root");
        GameObject manager = Obj("uikaishiManager");
        // Only the main menu starts visible; the exit and gift panels are hidden.
        GameObject main = Obj("zhucaidan", ui), exit = Obj("tuichu", ui, false), gift = Obj("libao", ui, false);
        foreach (string m in new[] { "playgame", "tuichu", "gift", "shares", "gengduo", "pinjia", "kaiyin", "guanyin" }) Button(main, m, manager);
        foreach (string m in new[] { "quit", "fanhui" }) Button(exit, m, manager);
        foreach (string m in new[] { "duihuan", "huode", "cancelgift" }) Button(gift, m, manager);
        GameObject jifei = Obj("jifei");
        jifei.AddComponent<JoyUnitySdk>();
        uikaishiManager k = manager.AddComponent<uikaishiManager>();
        // FindChild finds "gift" because Button names each button after its message.
        k.giftTR = main.transform.FindChild("gift").gameObject;
        k.charging = Engine.Prefab(jifei);
        // The order is main, exit, gift, and the same order is used for the two sound buttons
        // below: kaiyin, then guanyin.
        k.zhuciObj = new[] { main, exit, gift };
        k.shengyin = new[] { main.transform.FindChild("kaiyin").gameObject, main.transform.FindChild("guanyin").gameObject };
        // The menu music is a 60 s clip that loops, so Sound starts it at once.
        k.shengyinObj = new[] { Sound("music", null, 60, true) };
        k.shengyinObj1 = Clicks();
    }

    /// <summary>Intro: a strip of six slides, 800 apart.</summary>
    static void Donghua()
    {
        GameObject ui = Obj("UI Root");
        GameObject strip = Obj("slides", ui);
        // The slides sit 800 apart on x, from 0 to 4000.
        for (int i = 0; i < 6; i++) Obj("slide" + i, strip).transform.localPosition = new Vector3(800 * i, 0, 0);
        uidonghua d = Add<uidonghua>("uidonghua");
        d.obj = strip;
        d.shengyinObj = new[] { Sound("music", null, 60, true) };
    }

    /// <summary>Level select: the map, the level groups (group n holds levels 0 to n), the endless modes,
    /// the explanation panel and the two equipped guns.</summary>
    static void LevelSelect()
    {
        GameObject ui = Obj("UI Root");
        GameObject manager = Obj("xuanzelevel");
        GameObject map = Obj("map", ui);
        xuanzelevel x = manager.AddComponent<xuanzelevel>();
        // Group i holds the buttons level0 to level i, so the eight groups hold 1 + 2 + … + 8 = 36
        // buttons in all, each sending to xuanzelevel.
        for (int i = 0; i < 8; i++)
        {
            x.ui_CurveLevel[i] = Obj("levels0-" + i, map);
            for (int j = 0; j <= i; j++) Button(x.ui_CurveLevel[i], "level" + j, manager);
        }
        string[] endless = { "endlessBoss", "endlessRescue", "endlessSurvival" };
        // The three endless-mode buttons sit directly on the map and start hidden.
        for (int i = 0; i < 3; i++) x.ui_EndlessLevel[i] = Button(map, endless[i], manager, false);
        // Dragging moves the whole map, with its level groups and endless buttons.
        x.ui_dragobj = Add<UIDragObject>("drag", ui);
        x.ui_dragobj.target = map.transform;
        Button(ui, "shoping", manager);
        Button(ui, "fanhui", manager);
        x.enterObj = Obj("enter", ui, false);
        string[] names = { "first shots", "hostages", "the first boss", "many hostages", "infected", "infected crowd", "the fast boss", "hold for 60 s" };
        for (int i = 0; i < 8; i++)
        {
            // Each label reads, for example, "level 3: many hostages".
            x.ui_explain[i] = Label(x.enterObj, "explain" + i, "level " + i + ": " + names[i]);
            x.uis_gun[i] = Add<UISprite>("gunicon" + i, x.enterObj);
        }
        Button(x.enterObj, "playgame", manager);
        Button(x.enterObj, "back", manager);
        x.zhuGun = Obj("zhuGun", ui);
        x.ciGun = Obj("ciGun", ui);
        // Every gun model appears twice, hidden: once under zhuGun and once under ciGun.
        foreach (string g in GunModels)
        {
            Obj("gun" + g, x.zhuGun, false);
            Obj("gun" + g, x.ciGun, false);
        }
        x.zhuGun.AddComponent<zixuan>().zizhuansu = 1;
        x.ciGun.AddComponent<zixuan>().zizhuansu = 1;
        x.shengyinObj = new[] { Sound("music", null, 60, true) };
        x.ui_playSound = Clicks();
        Add<toudongbeijing>("toudongbeijing").beijingtu = map;
    }

    /// <summary>Type and id of every gun, as the models are named.</summary>
    static readonly string[] GunModels = { "00", "01", "10", "11", "12", "20", "21", "30", "31", "32" };

    /// <summary>Gun types: one button a group, top-up, back and the gold.</summary>
    static void GunTypes()
    {
        GameObject ui = Obj("UI Root");
        GameObject manager = Obj("qiang0");
        // All six buttons sit directly under UI Root and send to qiang0.
        foreach (string m in new[] { "shouqiang", "juji", "sandan", "chongfeng", "chongzhi", "back" }) Button(ui, m, manager);
        qiang0 q = manager.AddComponent<qiang0>();
        q.ui_goid = Label(ui, "gold");
        q.shengyinObj = new[] { Sound("music", null, 60, true) };
        q.ui_playSound = Clicks();
    }

    /// <summary>Gun list: a strip with the four groups' models (2, 3, 2 and 3), browsing, buying and equipping.</summary>
    static void GunList()
    {
        GameObject ui = Obj("UI Root");
        GameObject manager = Obj("qiang1");
        qiang1 q = manager.AddComponent<qiang1>();
        q.moveGun = Obj("guns", ui);
        int[] counts = { 2, 3, 2, 3 };
        for (int g = 0; g < 4; g++)
        {
            // Each group starts hidden. Its models sit 100 apart on x, named "gun" plus the group
            // number plus the index.
            q.i_GunTypeNumber[g] = Obj("group" + g, q.moveGun, false);
            for (int i = 0; i < counts[g]; i++) Obj("gun" + g + i, q.i_GunTypeNumber[g]).transform.localPosition = new Vector3(100 * i, 0, 0);
        }
        // The order is left then right: zuo, you.
        q.zuoyouObj = new[] { Button(ui, "zuo", manager), Button(ui, "you", manager) };
        q.ui_GunName = Label(ui, "name");
        q.ui_Gold = Label(ui, "price");
        q.ui_jinbi = Label(ui, "gold");
        q.ui_damage = Add<UISprite>("damage", ui);
        q.ui_ratio = Add<UISprite>("ratio", ui);
        q.ui_clips = Add<UISprite>("clips", ui);
        q.ui_Equipped = Obj("equipped", ui);
        // Index 0 is the buy panel; index 1 is the equip panel, with a button for each of the two
        // gun slots.
        q.showBuyAndEquip[0] = Obj("buy", ui);
        Button(q.showBuyAndEquip[0], "buyGun", manager);
        q.showBuyAndEquip[1] = Obj("equip", ui);
        Button(q.showBuyAndEquip[1], "zhuwuqi", manager);
        Button(q.showBuyAndEquip[1], "ciwuqi", manager);
        Button(ui, "chongzhi", manager);
        Button(ui, "back", manager);
        q.shengyinObj = new[] { Sound("music", null, 60, true) };
        // The order is equipped, then refused. Neither sound loops, so neither is started here.
        q.losewin = new[] { Sound("equipped"), Sound("refused") };
        q.ui_playSound = Clicks();
    }

    /// <summary>Top-up: four charges, back and the gold.</summary>
    static void TopUp()
    {
        GameObject ui = Obj("UI Root");
        GameObject manager = Obj("jiefeijiemian");
        // The four charge buttons and back all send to jiefeijiemian.
        foreach (string m in new[] { "buy0", "buy1", "buy2", "buy3", "back" }) Button(ui, m, manager);
        jiefeijiemian j = manager.AddComponent<jiefeijiemian>();
        j.ui_gold = Label(ui, "gold");
        j.shengyinObj = new[] { Sound("music", null, 60, true) };
        j.shengyinObj1 = Clicks();
    }
}
