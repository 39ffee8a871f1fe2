/*
 * Drives whole battles through the Host and checks what they leave behind. Each test starts a
 * scene with Aiming.Battle or Play.Start, feeds named commands and timed waits through host.Do,
 * ShootAt, KillAll and WaitFor, then reads the results. It reads HUD labels, scene objects found
 * by name, the static playerManager, gameManager and cameraManager instances, Time.timeScale and
 * PlayerPrefs. Waits are given in seconds, so most timings below are fixed points, each chosen
 * just before or just after some change in the game.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Scene names in the order used by the per-level tables in the first test, so index 8 is
    /// "endlessBoss", the one pick with a boss and no enemies.
    /// </summary>
    static readonly string[] Picks = { "level0", "level1", "level2", "level3", "level4", "level5", "level6", "level7", "endlessBoss", "endlessRescue", "endlessSurvival" };

    /// <summary>
    /// Text of the UILabel on the object with this name; the tests use it to read HUD counters as
    /// strings.
    /// </summary>
    static string Text(string label) { return GameObject.Find(label).GetComponent<UILabel>().text; }


    [Fact]
    public void EachLevelStartsWithItsSpawnsCameraPointAndHud()
    {
        // Each table is indexed like Picks. For example, level 4 expects 4 enemies, all of them
        // "infected(Clone)", each with 400 health, and 4 hostages.
        int[] enemies = { 4, 5, 9, 8, 4, 9, 9, 9, 0, 3, 3 }, hostages = { 0, 2, 0, 4, 4, 4, 0, 0, 0, 5, 0 };
        int[] health = { 200, 200, 200, 400, 400, 600, 600, 800, 0, 100, 100 }, infected = { 0, 0, 0, 0, 4, 4, 0, 0, 0, 0, 0 };
        for (int level = 0; level < 11; level++)
        {
            Host host = Aiming.Battle(Picks[level]);
            Transform[] spawned = Aiming.Children("enemyParent");
            Assert.Equal(enemies[level], spawned.Length);
            Assert.Equal(infected[level], spawned.Count(e => e.name == "infected(Clone)"));
            Assert.All(spawned, e => Assert.Equal(health[level], e.GetComponent<AIproperty>().aiBlood));
            Assert.Equal(hostages[level], Aiming.Children("hostageParent").Length);
            Assert.Equal(level == 8 ? 1 : 0, Aiming.Children("bossParent").Length);
            // The player's spawn moves back 2 units per level: -6 for level 3 and -20 for
            // "endlessSurvival". The last argument is the number of decimal places compared.
            Assert.Equal(-2 * level, GameObject.Find("player").transform.position.z, 3);
            Assert.Equal("6", Text("rounds"));
            Assert.Equal("6", Text("clip"));
            Assert.NotNull(GameObject.Find("gun00"));
            Assert.NotNull(GameObject.Find("gunicon0"));
            Assert.Null(GameObject.Find("kickoff"));
        }
    }

    [Fact]
    public void HitsTakeHealthAndTheEnemyWalksOnAfterItsHitAnimationWhileTheStickTurnsWithinLimits()
    {
        // Level 3 enemies start with 400 health. The body ("shen") shot below leaves 300 and the
        // head ("tou") shot leaves 200, so each shot takes 100.
        Host host = Aiming.Battle("level3");
        Transform enemy = Aiming.Living("enemyParent")[0];
        Animation anim = enemy.FindChild("enemy").GetComponent<Animation>();
        host.ShootAt(enemy.Part("shen"));
        Assert.Equal(300, enemy.GetComponent<AIproperty>().aiBlood);
        // With 300 of 400 health left, the bar's x scale must be 1.5.
        Assert.Equal(1.5f, enemy.GetComponent<AIblood>().tr.localScale.x, 3);
        Assert.True(anim.IsPlaying("shouji"));
        // During "shouji" the NavMeshAgent is off. After a second "zou" plays, and one more second
        // must carry the enemy over 4 units.
        Assert.False(enemy.GetComponent<NavMeshAgent>().enabled);
        host.Do("wait 1");
        Assert.True(anim.IsPlaying("zou"));
        Vector3 at = enemy.position;
        host.Do("wait 1");
        Assert.True(Vector3.Distance(at, enemy.position) > 4);
        host.Do("wait 0.5");
        host.ShootAt(enemy.Part("tou"));
        Assert.Equal(200, enemy.GetComponent<AIproperty>().aiBlood);

        // A full stick push and its release. The aim limits are not symmetric: y_move stops at 100
        // and -100, but x_move stops at 44 and -55.
        host.Do("stick 1000 1000", "stick 0 0");
        Assert.Equal(100, cameraManager.cameramanager.y_move);
        Assert.Equal(44, cameraManager.cameramanager.x_move);
        host.Do("stick -1000 -1000", "stick 0 0");
        Assert.Equal(-100, cameraManager.cameramanager.y_move);
        Assert.Equal(-55, cameraManager.cameramanager.x_move);
    }

    [Fact]
    public void AnEnemyHitAsItsSpawnWaitEndsWalksOnWhenTheWaitEnds()
    {
        Host host = Aiming.Battle("level1");
        // 2.3 s puts the shot right as the first enemy's spawn wait ends. The checks after it show
        // the hit animation still ends in walking: over 1 unit covered between 0.5 s and 0.9 s
        // after the hit.
        host.Do("wait 2.3");
        Transform enemy = Aiming.Living("enemyParent")[0];
        host.ShootAt(enemy.Part("shen"));
        Assert.Equal(100, enemy.GetComponent<AIproperty>().aiBlood);
        host.Do("wait 0.5");
        Vector3 at = enemy.position;
        host.Do("wait 0.4");
        Assert.True(Vector3.Distance(at, enemy.position) > 1);
    }

    [Fact]
    public void MissesLeaveAMarkAndEachShotTakesARoundThenWaitsTheRatioAndEmptyGunsReload()
    {
        Host host = Aiming.Battle("level0");
        // The stick aims away from every enemy, so the shot misses and leaves a "danheng" mark.
        // The clip goes from 6 to 5.
        host.Do("stick 0 -10", "stick 0 0", "shoot");
        Assert.NotNull(GameObject.Find("danheng"));
        Assert.Equal("5", Text("rounds"));
        // A second shot straight away takes no round, because the gun must wait. 0.6 s is enough,
        // so each later shot counts down 4, 3, 2, 1, 0.
        host.Do("shoot");
        Assert.Equal("5", Text("rounds"));
        for (int i = 4; i >= 0; i--)
        {
            host.Do("wait 0.6", "shoot");
            Assert.Equal("" + i, Text("rounds"));
        }
        // Shooting on an empty clip starts a reload (beinChange). After 2 s the clip is full
        // again, and the shot then taken leaves 5.
        host.Do("wait 0.6", "shoot");
        Assert.True(playerManager.playermanager.beinChange);
        Assert.Equal("0", Text("rounds"));
        host.Do("wait 2", "shoot");
        Assert.Equal("5", Text("rounds"));
        // "huanzidan" starts a reload by hand. The shot right after it takes no round, and the
        // clip is back at 6 two seconds later.
        host.Do("huanzidan", "shoot");
        Assert.Equal("5", Text("rounds"));
        host.Do("wait 2");
        Assert.Equal("6", Text("rounds"));
    }

    [Fact]
    public void TheMachineGunFiresWhileHeldUntilTheFingerLifts()
    {
        // Setting TypeGun0 to 3 before the battle selects the machine gun, whose shoot button
        // fires on press rather than on click.
        Host host = Aiming.Battle("level0", () => PlayerPrefs.SetInt("TypeGun0", 3));
        Assert.Equal(UIButtonMessage.Trigger.OnPress, GameObject.Find("shoot").GetComponent<UIButtonMessage>().trigger);
        host.Do("stick 0 -10", "stick 0 0", "shoot", "wait 1");
        int rounds = int.Parse(Text("rounds"));
        // One second of holding fires enough rounds to leave 28 to 31. The range allows for frame
        // timing.
        Assert.InRange(rounds, 28, 31);
        Assert.True(GameObject.Find("gunshot").GetComponent<AudioSource>().isPlaying);
        host.Do("release", "wait 1");
        // After release at most one more round goes, and the shot sound stops.
        Assert.InRange(int.Parse(Text("rounds")), rounds - 1, rounds);
        Assert.False(GameObject.Find("gunshot").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SwappingGunsChangesSlotModelAndStatsButNotWhileTheScopeIsOpen()
    {
        Host host = Aiming.Battle("level0");
        // The swap takes effect after the 2 s wait. Slot 1's gun has 8 rounds, 200 damage, model
        // "gun10" and icon "gunicon1".
        host.Do("swappedGuns", "wait 2");
        Assert.Equal("8", Text("rounds"));
        Assert.Equal(200, playerManager.playermanager.playerDamage);
        Assert.NotNull(GameObject.Find("gun10"));
        Assert.Null(GameObject.Find("gun00"));
        Assert.NotNull(GameObject.Find("gunicon1"));
        // "kickoff" opens the scope: the crosshair is hidden and the field of view narrows to 20.
        // The swap that follows is ignored while the scope is open.
        host.Do("kickoff", "wait 1");
        Assert.NotNull(GameObject.Find("scope"));
        Assert.Null(GameObject.Find("crosshair"));
        Assert.Equal(20, GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView, 1);
        host.Do("swappedGuns", "wait 2");
        Assert.NotNull(GameObject.Find("gun10"));
        // Closing the scope first lets the swap through. The camera goes back to 60 degrees, slot
        // 0 returns with 6 rounds, and the "kickoff" button is gone again.
        host.Do("kickoff", "swappedGuns", "wait 2");
        Assert.Equal(60, GameObject.Find("MainCamera").GetComponent<Camera>().fieldOfView);
        Assert.NotNull(GameObject.Find("gun00"));
        Assert.Equal("6", Text("rounds"));
        Assert.Null(GameObject.Find("kickoff"));
    }

    [Fact]
    public void TheLastKillRidesTheBulletThenTheWinScreenCountsAndSavesTheCoins()
    {
        Host host = Aiming.Battle("level0");
        // Console output is captured so the "nihaoa" log line can be checked. The old writer is
        // put back in finally, so a failed assert does not leave later tests writing into this
        // buffer.
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            Transform first = Aiming.Living("enemyParent")[0];
            // Two head shots 0.7 s apart, then a deliberate miss, which leaves comboNumber at 0.
            // The win screen still reports 3 as the best combo.
            host.ShootAt(first.Part("tou"));
            host.Do("wait 0.7");
            host.ShootAt(first.Part("tou"));
            host.Do("wait 0.7", "stick 0 -10", "stick 0 0", "shoot", "wait 0.7");
            Assert.Equal(0, playerManager.playermanager.comboNumber);
            host.KillAll();
            // The final kill drops timeScale to 0.01 and parents the main camera to the bullet.
            // The gun must not move while the game waits for the "shengli" win screen.
            Assert.Equal(0.01f, Time.timeScale);
            Assert.Equal("bullet(Clone)", GameObject.Find("MainCamera").transform.parent.name);
            Assert.Equal("3", Text("combocount"));
            Vector3 gun = GameObject.Find("shouqiang").transform.position;
            host.WaitFor(() => GameObject.Find("shengli") != null);
            Assert.Equal(gun, GameObject.Find("shouqiang").transform.position);
        }
        finally { Console.SetOut(console); }
        Assert.Contains("nihaoa", log.ToString());
        Quaternion rays = GameObject.Find("rays").transform.localRotation;
        // "rays" keeps turning on the win screen. After 2 s the counters read 4 kills, 1 headshot,
        // best combo 3 and 500 coins. The coins are saved as "gold", and "showlevel" becomes 1
        // because level 0 was cleared.
        host.Do("wait 2");
        Assert.NotEqual(rays, GameObject.Find("rays").transform.localRotation);
        Assert.Equal(new[] { "4", "1", "3", "500" }, new[] { "kills", "headshots", "bestcombo", "coins" }.Select(Text));
        Assert.Equal(500, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("showlevel"));
        host.Do("xiaguan", "wait 1");
        Assert.Equal("scene", Application.loadedLevelName);
    }

    [Fact]
    public void ClearingALevelUnlocksTheNextOneAndTheEndlessModesOneStepAtATime()
    {
        Aiming.Battle("level2");
        // The clears are forced directly, and gameClearing saves to PlayerPrefs with no win
        // screen. endlesslevel starts from 0 so the unlock steps can be counted.
        PlayerPrefs.SetInt("endlesslevel", 0);
        playerManager p = playerManager.playermanager;
        gameManager g = gameManager.gamemanager;
        p.cjinbi = 300;
        // Four clears with 300 coins each add up to 1200 gold. endlesslevel only reaches 2 even
        // though level 3 is cleared twice, and showlevel stays at 3.
        foreach (int level in new[] { 3, 2, 3, 2 }) { g.cLevel = level; p.gameClearing(); }
        Assert.Equal(2, PlayerPrefs.GetInt("endlesslevel"));
        Assert.Equal(3, PlayerPrefs.GetInt("showlevel"));
        Assert.Equal(1200, PlayerPrefs.GetInt("gold"));
        // Clearing level 7 raises endlesslevel to 3 and sets showlevel to 0.
        g.cLevel = 7;
        p.gameClearing();
        Assert.Equal(3, PlayerPrefs.GetInt("endlesslevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("showlevel"));
        // Clearing endless index 9 with b_wujin set clears "wujin" back to 0 and leaves showlevel
        // at 0.
        PlayerPrefs.SetInt("wujin", 1);
        p.b_wujin = 1;
        g.cLevel = 9;
        p.gameClearing();
        Assert.Equal(0, PlayerPrefs.GetInt("wujin"));
        Assert.Equal(0, PlayerPrefs.GetInt("showlevel"));
    }

    [Fact]
    public void AnEnemyReachingItsHostageLosesTheLevelAndTheShopOpensOnTheRecommendedGun()
    {
        Host host = Aiming.Battle("level1");
        // The game is waited out with no shooting, so an enemy reaches its hostage. That hostage
        // is the one playing "siwang".
        host.WaitFor(() => gameManager.gamemanager.gamestate == gameState.gameOver);
        Transform hostage = Aiming.Children("hostageParent").First(h => h.FindChild("hostage").GetComponent<Animation>().IsPlaying("siwang"));
        host.Do("wait 3.5");
        Transform cam = GameObject.Find("MainCamera").transform;
        // A dot product above 0.999 between the camera's forward vector and the direction to the
        // hostage means the camera is turned toward that hostage, to within about 2.6 degrees.
        Assert.True(Vector3.Dot((cam.rotation * Vector3.forward).normalized, (hostage.position - cam.position).normalized) > 0.999f);
        Assert.Equal("beast", Text("recommended"));
        Assert.NotNull(GameObject.Find("recommendedgun1"));
        // The shop opens "qiangscene1" with the recommended gun "beast" selected.
        host.Do("shop");
        Assert.Equal("qiangscene1", Application.loadedLevelName);
        Assert.Equal("beast", Text("name"));
    }

    [Fact]
    public void OnTargetLevelsTheAttackFlashesAndDropsTheCamera()
    {
        Host host = Aiming.Battle("level2");
        // On level 2 the attack targets the point instead of a hostage. "flash" shows, then goes
        // within 2 s, and the camera sits at local y -15 (to one decimal). 1.5 s later the
        // recommended gun is "monster".
        host.WaitFor(() => gameManager.gamemanager.gamestate == gameState.gameOver);
        Assert.NotNull(GameObject.Find("flash"));
        host.Do("wait 2");
        Assert.Null(GameObject.Find("flash"));
        Assert.Equal(-15, GameObject.Find("MainCamera").transform.localPosition.y, 1);
        host.Do("wait 1.5");
        Assert.Equal("monster", Text("recommended"));
    }

    [Fact]
    public void PauseSlowsTimeUntilContinueOrQuitAndPanningStaysInTheLevelsLimits()
    {
        Host host = Aiming.Battle("level3");
        // Pause sets timeScale to 0.01, so one real second advances game time by only 0.01 s.
        // Continue ("jixu") puts it back to 1.
        host.Do("zanting");
        Assert.Equal(0.01f, Time.timeScale);
        Assert.Equal(gameState.gamePause, gameManager.gamemanager.gamestate);
        Assert.NotNull(GameObject.Find("jixu"));
        host.Do("jixu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(gameState.gamebegin, gameManager.gamemanager.gamestate);
        Transform pan = GameObject.Find("cameraObj").transform;
        // Five seconds of panning right stops at the limit of 36. A short pan left, followed by a
        // release, must leave the camera wherever it stopped, inside -36 to 35.
        host.Do("rightTranslation", "wait 5");
        Assert.Equal(36, pan.localPosition.x);
        host.Do("release", "leftTranslation", "wait 0.5", "release", "wait 1");
        float stopped = pan.localPosition.x;
        Assert.InRange(stopped, -36, 35);
        host.Do("wait 1");
        Assert.Equal(stopped, pan.localPosition.x);
        host.Do("leftTranslation", "wait 5");
        Assert.Equal(-36, pan.localPosition.x);
        // Quitting from the pause menu loads "kaishi" and resets timeScale to 1. timeScale is
        // static, so without this reset the slow rate would carry over.
        host.Do("zanting", "ztback");
        Assert.Equal("kaishi", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ScenePiecesSpinFollowFaceTheCameraAndExpire()
    {
        // Starts from the menu scene instead of a prepared battle, so menu commands ("playgame",
        // "level0") reach the level.
        Host host = Play.Start();
        host.Do("playgame", "touch");
        Quaternion gun = GameObject.Find("zhuGun").transform.localRotation;
        host.Do("wait 1");
        Assert.NotEqual(gun, GameObject.Find("zhuGun").transform.localRotation);
        host.Do("level0", "playgame");
        host.Do("stick 0 -10", "stick 0 0", "shoot");
        Transform mark = GameObject.Find("danheng").transform;
        Vector3 at = mark.position;
        host.Do("wait 1");
        // The miss mark moves over 0.5 units in its first second and is gone by 2.1 s.
        Assert.True(Vector3.Distance(at, mark.position) > 0.5f);
        host.Do("wait 1.1");
        Assert.Null(GameObject.Find("danheng"));
        host.Do("wait 0.6");
        host.ShootAt(Aiming.Living("enemyParent")[0].Part("shen"));
        // The "showblood" hit effect is gone within 1.1 s, and the health bar "xuetiao" stays
        // turned to face the main camera.
        Assert.NotNull(GameObject.Find("showblood(Clone)"));
        host.Do("wait 1.1");
        Assert.Null(GameObject.Find("showblood(Clone)"));
        Transform bar = Aiming.Children("enemyParent")[0].FindChild("xuetiao");
        Vector3 toCamera = (GameObject.Find("MainCamera").transform.position - bar.position).normalized;
        Assert.True(Vector3.Dot(bar.rotation * Vector3.forward, toCamera) > 0.999f);
        host.Do("rightTranslation", "wait 1", "release");
        // After panning, the gun's local position matches the camera rig's, so the gun follows the
        // pan.
        Assert.Equal(GameObject.Find("cameraObj").transform.localPosition, GameObject.Find("shouqiang").transform.localPosition);
    }
}
