/*
 * Drives the menu scenes through Host commands such as button names, "drag", "touch" and "wait",
 * the way a player would. It then checks the loaded scene, saved PlayerPrefs values, label text,
 * object positions and the screen text that Host returns. Each test builds its host with Start,
 * which opens a fresh save through Play.Start and only then seeds integer prefs, so seeded values
 * replace the defaults written on first start. Do keeps only the last screen and fails on any
 * engine error, so chains assert on their final step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Path from the first screen to the shop: playgame starts the intro, touch skips it to
    /// "scene", and shoping loads "qiangscene".
    /// </summary>
    static readonly string[] ToShop = { "playgame", "touch", "shoping" };

    /// <summary>
    /// Takes flattened key/value pairs, with a string key at each even index and an int value after
    /// it; Start("gold", 100) sets gold to 100.
    /// </summary>
    static Host Start(params object[] prefs)
    {
        Host host = Play.Start();
        for (int i = 0; i < prefs.Length; i += 2) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
        return host;
    }

    static int Pref(string key) { return PlayerPrefs.GetInt(key); }
    static string Scene { get { return Application.loadedLevelName; } }
    static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
    static string Pos(string name) { return GameObject.Find(name).transform.localPosition.ToString(); }
    /// <summary>
    /// Cuts the screen just before its "sound:" readout so exact comparisons ignore volumes; the
    /// screen must contain "sound:", or Substring gets -1 and throws.
    /// </summary>
    static string Ui(string screen) { return screen.Substring(0, screen.IndexOf("sound:")); }

    [Fact]
    public void MainMenu()
    {
        Host h = Start("gold", 100);
        // The captured object must survive scene loads as the same instance, and returning to
        // kaishi must not create a second copy.
        GameObject sdk = GameObject.Find("jifei(Clone)");
        h.Do("playgame");
        Assert.Equal("donghuascene", Scene);
        Assert.Same(sdk, GameObject.Find("jifei(Clone)"));
        h.Do("touch", "fanhui");
        Assert.Equal("kaishi", Scene);
        Assert.Single(Engine.sceneObjects, o => o.name == "jifei(Clone)");
        Assert.Same(sdk, GameObject.Find("jifei(Clone)"));

        Assert.Equal("== kaishi ==\ntuichu\n  quit\n  fanhui\n", Ui(h.Do("tuichu")));
        Assert.StartsWith("== kaishi ==\nzhucaidan\n  playgame", h.Do("fanhui"));
        // The gift buttons duihuan and huode leave gold and gunLock11 untouched.
        Assert.Equal("== kaishi ==\nlibao\n  duihuan\n  huode\n  cancelgift\n", Ui(h.Do("gift", "duihuan", "huode")));
        Assert.Equal(100, Pref("gold"));
        Assert.Equal(0, Pref("gunLock11"));
        Assert.StartsWith("== kaishi ==\nzhucaidan\n", h.Do("cancelgift", "shares", "gengduo", "pinjia"));

        // Sound pref 1 goes with the muted readout (sources 0, buttons 0) and a kaiyin button;
        // kaiyin sets it back to 0 with sources 1 and buttons 0.7.
        string s = h.Do("guanyin");
        Assert.Equal(1, Pref("sound"));
        Assert.Contains("  kaiyin\nsound: sources 0, buttons 0\n", s);
        s = h.Do("kaiyin");
        Assert.Equal(0, Pref("sound"));
        Assert.Contains("  guanyin\nsound: sources 1, buttons 0.7\n", s);

        h.Do("tuichu", "quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void IntroStepsThroughTheStripThenOpensLevelSelectOrSkipsOnATouch()
    {
        Host h = Start();
        h.Do("playgame");
        // After the first second the strip is at x 0, and every further 3 s it sits 800 more to
        // the left, reaching -4000 at 16 s; 1.5 s later the intro still shows, and one more second
        // loads "scene".
        for (int k = 0; k < 6; k++)
        {
            h.Do(k == 0 ? "wait 1" : "wait 3");
            Assert.Equal("donghuascene", Scene);
            Assert.Equal(-800f * k, GameObject.Find("slides").transform.localPosition.x, 1);
        }
        h.Do("wait 1.5");
        Assert.Equal("donghuascene", Scene);
        h.Do("wait 1");
        Assert.Equal("scene", Scene);

        // A second fresh host checks that a touch 5 s into the intro skips straight to "scene".
        Start().Do("playgame", "wait 5", "touch");
        Assert.Equal("scene", Scene);
    }

    [Fact]
    public void LevelSelect()
    {
        // Each slot shows its gun as "gun" followed by type and id, so type 2 id 1 gives gun21 and
        // type 3 id 2 gives gun32.
        Host h = Start("showlevel", 3, "endlesslevel", 2, "TypeGun0", 2, "IdGun0", 1, "TypeGun1", 3, "IdGun1", 2);
        string opened = h.Do("playgame", "touch");
        // Of the eight "levels0-" objects, only the one at the showlevel index exists.
        for (int i = 0; i < 8; i++) Assert.Equal(i == 3, GameObject.Find("levels0-" + i) != null);
        // endlesslevel 2 lists endlessBoss and endlessRescue but not endlessSurvival.
        Assert.Contains("  endlessBoss\n  endlessRescue\ndrag\n", opened);
        Assert.Contains("zhuGun\n  gun21\nciGun\n  gun32\n", opened);
        // The map starts at (200, 85) and drags add to it within x ±360 and y ±210; the second
        // drag would reach (400, 235) but stops at (360, 210).
        Assert.Equal("(200.0, 85.0, 0.0)", Pos("map"));
        h.Do("drag 100 50");
        Assert.Equal("(300.0, 135.0, 0.0)", Pos("map"));
        h.Do("drag 100 100");
        Assert.Equal("(360.0, 210.0, 0.0)", Pos("map"));
        h.Do("drag -1000 -1000");
        Assert.Equal("(-360.0, -210.0, 0.0)", Pos("map"));

        h.Do("fanhui");
        Assert.Equal("kaishi", Scene);
        h.Do(ToShop);
        Assert.Equal("qiangscene", Scene);
        // Coming back from the shop puts the map back at its start position.
        h.Do("back");
        Assert.Equal("(200.0, 85.0, 0.0)", Pos("map"));

        // While the panel for level3 is open, level0, the drag and shoping change neither
        // curvelevel, the map nor the scene.
        string s = h.Do("level3", "level0", "drag 50 50", "shoping");
        Assert.Equal("scene", Scene);
        Assert.Equal(3, Pref("curvelevel"));
        Assert.Equal(0, Pref("wujin"));
        Assert.Equal("(200.0, 85.0, 0.0)", Pos("map"));
        Assert.Contains("enter\n  explain3 \"level 3: many hostages\"\n  gunicon3\n  playgame\n  back\n", s);
        // Once the panel is closed, dragging works again: 200-10 and 85-10 give (190, 75).
        h.Do("back", "drag -10 -10");
        Assert.Equal("(190.0, 75.0, 0.0)", Pos("map"));
        // Endless picks are numbered after the eight levels, so endlessRescue stores curvelevel 9
        // and sets wujin to 1.
        s = h.Do("endlessRescue");
        Assert.Equal(9, Pref("curvelevel"));
        Assert.Equal(1, Pref("wujin"));
        Assert.Contains("enter\n", s);

        // Entering battle loads scene1 and writes each slot's damage, ratio and clips from its
        // seeded type and id.
        h.Do("playgame");
        Assert.Equal("scene1", Scene);
        Assert.Equal(new object[] { 480, 0.9f, 8, 500, 0f, 80 }, new object[] { Pref("gunDamage0"), PlayerPrefs.GetFloat("gunRatio0"),
            Pref("gunClips0"), Pref("gunDamage1"), PlayerPrefs.GetFloat("gunRatio1"), Pref("gunClips1") });
    }

    [Fact]
    public void GunTypes()
    {
        Host h = Start("gold", 1234, "back", 1);
        h.Do(ToShop);
        Assert.Equal("1234", Text("gold"));
        string[] types = { "shouqiang", "juji", "sandan", "chongfeng" };
        // Each type button opens qiangscene1 showing group i and stores i as SelectGunType.
        for (int i = 3; i >= 0; i--)
        {
            Assert.Contains("  group" + i + "\n", h.Do(types[i]));
            Assert.Equal("qiangscene1", Scene);
            Assert.Equal(i, Pref("SelectGunType"));
            h.Do("back");
        }
        h.Do("chongzhi");
        Assert.Equal("chongscene", Scene);
        Assert.Equal(0, Pref("back"));
        // With back at 0, back from chongscene leads to qiangscene and the second back leads to
        // "scene".
        h.Do("back", "back");
        Assert.Equal("scene", Scene);
    }

    [Fact]
    public void GunList()
    {
        // The first silencer is owned and equipped and has no zuo arrow; you steps right to
        // silencer-elite, priced 4000.
        Host h = Start("gold", 5000);
        string s = h.Do(ToShop.Append("juji").ToArray());
        Assert.Equal("silencer", Text("name"));
        Assert.DoesNotContain("zuo", s);
        Assert.Contains("equipped\n", s);
        s = h.Do("you");
        Assert.Equal(new[] { "silencer-elite", "4000", "5000" }, new[] { Text("name"), Text("price"), Text("gold") });
        Assert.Equal(new[] { 0.75f, 0.5f, 0.5f }, new[] { "damage", "ratio", "clips" }.Select(n => GameObject.Find(n).GetComponent<UISprite>().fillAmount));
        Assert.DoesNotContain("equipped\n", s);
        // Buying takes 5000-4000 = 1000 gold, unlocks gunLock11 (group 1, gun 1) and offers
        // zhuwuqi on the screen.
        Assert.Contains("zhuwuqi", h.Do("buyGun"));
        Assert.Equal(1000, Pref("gold"));
        Assert.Equal("1000", Text("gold"));
        Assert.Equal(1, Pref("gunLock11"));

        // The next gun is silencer-epic, the last one in the group, so no you button shows; with
        // only 1000 gold, buyGun leaves gold and gunLock12 unchanged.
        s = h.Do("you", "buyGun", "you");
        Assert.Equal("silencer-epic", Text("name"));
        Assert.DoesNotContain("you\n", s);
        Assert.Equal(1000, Pref("gold"));
        Assert.Equal(0, Pref("gunLock12"));

        // ciwuqi equips the elite gun into slot 1; zhuwuqi then plays the refused sound and leaves
        // slot 0 at type 0, id 0.
        Assert.Contains("equipped\n", h.Do("zuo", "ciwuqi"));
        Assert.Equal(new[] { 1, 1 }, new[] { Pref("TypeGun1"), Pref("IdGun1") });
        h.Do("zhuwuqi");
        Assert.True(GameObject.Find("refused").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { 0, 0 }, new[] { Pref("TypeGun0"), Pref("IdGun0") });

        // Opening top-up from qiangscene1 stores back 1 and the current gun id, so back returns to
        // silencer-elite; leaving qiangscene1 resets SelectGunId to 0.
        h.Do("chongzhi");
        Assert.Equal("chongscene", Scene);
        Assert.Equal(new[] { 1, 1 }, new[] { Pref("back"), Pref("SelectGunId") });
        h.Do("back");
        Assert.Equal("silencer-elite", Text("name"));
        h.Do("back");
        Assert.Equal("qiangscene", Scene);
        Assert.Equal(0, Pref("SelectGunId"));
    }

    [Fact]
    public void TopUpUnpaidKeepsGoldAndBackReturnsToTheOpener()
    {
        Host h = Start("gold", 300);
        h.Do(ToShop.Append("chongzhi").ToArray());
        Assert.Equal("300", Text("gold"));
        // Without a paid answer, the four top-up buttons leave gold at 300.
        h.Do("buy0", "buy1", "buy2", "buy3");
        Assert.Equal(300, Pref("gold"));
        Assert.Equal("300", Text("gold"));
        h.Do("back");
        Assert.Equal("qiangscene", Scene);
        // back returns to whichever shop screen opened top-up.
        h.Do("juji", "chongzhi", "back");
        Assert.Equal("qiangscene1", Scene);
    }

    [Fact]
    public void TopUpPaidAddsEachChargesGold()
    {
        Host h = Start();
        h.Do(ToShop.Append("chongzhi").ToArray());
        // With paid answers each buy adds gold: +2000, +5000, +11000 and +28000 give totals of
        // 2000, 7000, 18000 and 46000. The finally block restores unpaid answers for the tests
        // that run after this one.
        com.joymeng.PaymentSdkV2.PaymentJoy.answerPaid(true);
        try
        {
            string[] buys = { "buy0", "buy1", "buy2", "buy3" };
            int[] gold = { 2000, 7000, 18000, 46000 };
            for (int i = 0; i < 4; i++)
            {
                h.Do(buys[i]);
                Assert.Equal(gold[i], Pref("gold"));
                Assert.Equal("" + gold[i], Text("gold"));
            }
        }
        finally { com.joymeng.PaymentSdkV2.PaymentJoy.answerPaid(false); }
    }

    [Fact]
    public void SoundOffStartsEveryScreenMuted()
    {
        Host h = Start();
        foreach (string c in new[] { "guanyin", "playgame", "touch", "fanhui", "playgame", "touch", "shoping", "chongzhi", "back", "juji", "back", "back", "level0", "playgame" })
        {
            string s = h.Do(c);
            // Muting once keeps every later screen muted across scene loads; the pattern also
            // accepts an empty buttons value.
            Assert.Matches("sound: sources 0, buttons 0?\n", s);
        }
        Assert.Equal("scene1", Scene);
    }

    [Fact]
    public void EveryPickStoresItsLevelAndModeWithAllUnlocked()
    {
        Host h = Start("showlevel", 7, "endlesslevel", 3);
        h.Do("playgame", "touch");
        // With showlevel 7 the map starts at (88, 135), not at the (200, 85) seen with showlevel
        // 3.
        Assert.Equal("(88.0, 135.0, 0.0)", Pos("map"));
        string[] picks = { "level0", "level1", "level2", "level3", "level4", "level5", "level6", "level7", "endlessBoss", "endlessRescue", "endlessSurvival" };
        for (int i = 0; i < picks.Length; i++)
        {
            string s = h.Do(picks[i]);
            Assert.Equal(new[] { i, i < 8 ? 0 : 1 }, new[] { Pref("curvelevel"), Pref("wujin") });
            Assert.Contains(i < 8 ? "  explain" + i + " " : "enter\n  playgame", s);
            // Level picks show exactly one explain entry; endless picks show the enter panel with
            // none.
            Assert.Equal(i < 8 ? 1 : 0, s.Split("explain").Length - 1);
            h.Do("back");
        }
    }

    [Fact]
    public void GunListBuysAtExactlyThePriceAndEachSlotRefusesTheOthersGroup()
    {
        Host h = Start("gold", 2999);
        // At 2999 gold the first gun of group 2, priced 3000, stays unbought and buyGun still
        // shows.
        Assert.Contains("buyGun", h.Do(ToShop.Concat(new[] { "sandan", "buyGun" }).ToArray()));
        Assert.Equal(2999, Pref("gold"));
        Assert.Equal(0, Pref("gunLock20"));

        h = Start("gold", 3000);
        h.Do(ToShop.Concat(new[] { "sandan", "buyGun" }).ToArray());
        Assert.Equal(0, Pref("gold"));
        Assert.Equal(1, Pref("gunLock20"));
        // A group 2 gun goes only into slot 0; ciwuqi is refused and slot 1 keeps its default type
        // 1, id 0.
        Assert.Contains("equipped\n", h.Do("zhuwuqi"));
        Assert.Equal(new[] { 2, 0, 2 }, new[] { Pref("TypeGun0"), Pref("IdGun0"), Pref("equipped0") });
        h.Do("ciwuqi");
        Assert.True(GameObject.Find("refused").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(new[] { 1, 0 }, new[] { Pref("TypeGun1"), Pref("IdGun1") });
    }
}
