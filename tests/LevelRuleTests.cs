/*
 * Checks each level's own rules, such as boss weak points, endless waves, infected enemies and the
 * timed level. Every test starts with Aiming.Battle, usually with a setup that writes gun choices
 * into PlayerPrefs before the scene loads. It then drives time and shots through the Host and
 * reads NavMeshAgent speeds, animations, colliders, labels and saved PlayerPrefs values.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelRuleTests
{
    /// <summary>
    /// Selects gun type 1 with id 2 in slot 0 before the battle starts. Several tests use it so
    /// that fights go the same way each time.
    /// </summary>
    static readonly Action Epic = () => { PlayerPrefs.SetInt("TypeGun0", 1); PlayerPrefs.SetInt("IdGun0", 2); };

    /// <summary>
    /// Gives null once no child is named "boss" any more. A killed boss is renamed "siwangboss", so
    /// this is also how the tests see that no live boss is left.
    /// </summary>
    static Transform Boss() { return GameObject.Find("bossParent").transform.FindChild("boss"); }


    /// <summary>
    /// Names of the boss's colliders. Only the weak point that can be hit next has one, so this
    /// shows which one is open.
    /// </summary>
    static string[] Open(Transform boss)
    {
        return boss.GetComponentsInChildren<Collider>().Select(c => c.name).ToArray();
    }

    [Fact]
    public void TheBossComesAfterTheWaveAndItsWeakPointsInTurnEndTheLevel()
    {
        Host host = Aiming.Battle("level2", Epic);
        host.KillAll();
        Transform boss = Boss();
        // The level 2 boss arrives at speed 6, starting beyond z 290. One second later it is below
        // z 295, so it is moving in.
        Assert.Equal(6, boss.GetComponent<NavMeshAgent>().speed);
        Assert.True(boss.position.z > 290);
        host.Do("wait 1");
        Assert.True(boss.position.z < 295);
        Animation anim = boss.FindChild("boss").GetComponent<Animation>();
        Assert.Equal(new[] { "weakness0" }, Open(boss));
        // Hitting the open weak point plays "bossshouji" and opens the next one. Each 1.1 s wait
        // lets the hit animation end before the next shot.
        host.ShootAt(boss.Part("weakness0"));
        Assert.Equal(new[] { "weakness1" }, Open(boss));
        Assert.True(anim.IsPlaying("bossshouji"));
        host.Do("wait 1.1");
        host.ShootAt(boss.Part("weakness1"));
        Assert.Equal(new[] { "weakness2" }, Open(boss));
        host.Do("wait 1.1");
        int coins = playerManager.playermanager.cjinbi;
        host.ShootAt(boss.Part("weakness2"));
        // The last weak point adds 200 coins and sends the camera with the bullet. Winning then
        // unlocks an endless mode and sets showlevel to 3.
        Assert.Equal(coins + 200, playerManager.playermanager.cjinbi);
        Assert.Equal("bullet(Clone)", GameObject.Find("MainCamera").transform.parent.name);
        host.WaitFor(() => GameObject.Find("shengli") != null);
        Assert.True(anim.IsPlaying("bosssiwang") || anim["bosssiwang"].time > 0);
        Assert.Equal(1, PlayerPrefs.GetInt("endlesslevel") > 0 ? 1 : 0);
        Assert.Equal(3, PlayerPrefs.GetInt("showlevel"));
    }

    [Fact]
    public void OnLevelSixTheBossComesFromItsOwnPointAtSpeedSixteen()
    {
        Host host = Aiming.Battle("level6", Epic);
        host.KillAll();
        Assert.Equal(16, Boss().GetComponent<NavMeshAgent>().speed);
        Assert.True(Boss().position.x > 50);
    }

    [Fact]
    public void EndlessBossesComeFasterOneAfterAnotherUntilOneReachesItsTargetWhichCountsAsWon()
    {
        Host host = Aiming.Battle("endlessBoss", Epic);
        // Endless bosses get faster by 3 each time: 23 for the first, 26 for the second and 29 for
        // the third. The third is not shot, so it reaches its target, and that counts as a win.
        // The coins come to 400, or 200 for each boss killed.
        for (int k = 1; k <= 2; k++)
        {
            Transform boss = Boss();
            Assert.Equal(20 + 3 * k, boss.GetComponent<NavMeshAgent>().speed);
            Assert.True(boss.position.z > 250);
            foreach (string weak in new[] { "weakness0", "weakness1", "weakness2" })
            {
                host.ShootAt(boss.Part(weak));
                host.Do("wait 1.1");
            }
            Assert.Equal("siwangboss", boss.name);
        }
        Assert.Equal(26 + 3, Boss().GetComponent<NavMeshAgent>().speed);
        host.WaitFor(() => GameObject.Find("shengli") != null);
        host.Do("wait 2");
        Assert.Equal("400", GameObject.Find("coins").GetComponent<UILabel>().text);
        Assert.Equal(400, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void OnTheShotgunTheNextEndlessBossWaitsFiveSeconds()
    {
        // Gun type 2 with id 1 is the shotgun. With it, no boss is present 3 s after a kill; one
        // appears within 4.5 s, and it comes at 26.
        Host host = Aiming.Battle("endlessBoss", () => { PlayerPrefs.SetInt("TypeGun0", 2); PlayerPrefs.SetInt("IdGun0", 1); });
        Transform boss = Boss();
        foreach (string weak in new[] { "weakness0", "weakness1", "weakness2" })
        {
            host.ShootAt(boss.Part(weak));
            host.Do("wait 1");
        }
        Assert.Null(Boss());
        host.Do("wait 3");
        Assert.Null(Boss());
        host.Do("wait 1.5");
        Assert.Equal(26, Boss().GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void InfectedFallLieThenCrawlInfectedAndWalkToTheirHostage()
    {
        Host host = Aiming.Battle("level4", Epic);
        // The infected with the smallest suijidaoditime is the first one to fall, which gives the
        // test a fixed timeline to follow.
        enemymove infected = Aiming.Children("enemyParent").Select(e => e.GetComponent<enemymove>()).OrderBy(e => e.suijidaoditime).First();
        Animation anim = infected.transform.FindChild("enemy").GetComponent<Animation>();
        Assert.True(anim.IsPlaying("daiji"));
        // It idles ("daiji") for 2 s plus its own delay, then plays "qiandaosiwang". 4.4 s later
        // its material is still "skin". After another 0.2 s it plays "paqi", uses the "infected"
        // material and has not moved.
        host.Do("wait " + (2 + infected.suijidaoditime));
        Assert.True(anim.IsPlaying("qiandaosiwang"));
        host.Do("wait 4.4");
        Assert.Equal("skin", infected.tu.GetComponent<SkinnedMeshRenderer>().material.name);
        Vector3 at = infected.transform.position;
        host.Do("wait 0.2");
        Assert.True(anim.IsPlaying("paqi"));
        Assert.Equal("infected", infected.tu.GetComponent<SkinnedMeshRenderer>().material.name);
        Assert.Equal(at, infected.transform.position);
        // After crawling it walks ("zou") and gets over 4 units closer to its target within a
        // second. That target must be one of enemyManager's targetHostage objects.
        host.Do("wait 2");
        Assert.True(anim.IsPlaying("zou"));
        float before = Vector3.Distance(infected.transform.position, infected.mubiao.position);
        host.Do("wait 1");
        Assert.True(Vector3.Distance(infected.transform.position, infected.mubiao.position) < before - 4);
        Assert.Contains(infected.mubiao.gameObject, enemyManager.enemymanager.targetHostage);
        host.KillAll();
        host.WaitFor(() => GameObject.Find("shengli") != null);
        Assert.Equal("4", GameObject.Find("kills").GetComponent<UILabel>().text);
    }

    [Fact]
    public void AnInfectedHitWhileCrawlingWalksOnWhenTheCrawlEnds()
    {
        Host host = Aiming.Battle("level4");
        enemymove infected = Aiming.Children("enemyParent").Select(e => e.GetComponent<enemymove>()).OrderBy(e => e.suijidaoditime).First();
        // The three waits land the shot while the enemy is crawling. 400 health less a 100 body
        // shot leaves 300, and it is walking again 0.5 s later.
        host.Do("wait " + (2 + infected.suijidaoditime), "wait 4.6", "wait 1.2");
        host.ShootAt(infected.transform.Part("shen"));
        Assert.Equal(300, infected.GetComponent<AIproperty>().aiBlood);
        host.Do("wait 0.5");
        Assert.True(infected.transform.FindChild("enemy").GetComponent<Animation>().IsPlaying("zou"));
        Vector3 at = infected.transform.position;
        host.Do("wait 0.4");
        Assert.True(Vector3.Distance(at, infected.transform.position) > 1);
    }

    [Fact]
    public void EndlessRescueSendsAStrongerEnemyEveryFiveSecondsAndEndsWonWhenOneReachesAHostage()
    {
        Host host = Aiming.Battle("endlessRescue", Epic);
        // Endless rescue pays 50 coins per kill. Three enemies are on the field at 4.9 s, and a
        // fourth with 110 health comes at 5.1 s. Each 5 s adds another with 10 more health, so the
        // next has 120.
        Assert.Equal(50, playerManager.playermanager.i_jinbi);
        host.Do("wait 4.9");
        Assert.Equal(3, Aiming.Children("enemyParent").Length);
        host.Do("wait 0.2");
        Assert.Equal(110, Aiming.Children("enemyParent").Last().GetComponent<AIproperty>().aiBlood);
        host.Do("wait 5");
        Assert.Equal(120, Aiming.Children("enemyParent").Last().GetComponent<AIproperty>().aiBlood);
        host.ShootAt(Aiming.Living("enemyParent")[0].Part("shen"));
        Assert.Equal(50, playerManager.playermanager.cjinbi);
        // An enemy reaching a hostage ends the game as won here. The 50 coins are saved as gold,
        // and "wujin" is cleared to 0.
        host.WaitFor(() => GameObject.Find("shengli") != null);
        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("wujin"));
    }

    [Fact]
    public void EndlessSurvivalSendsAnEnemyEveryOneAndAHalfSecondsToTheTarget()
    {
        Host host = Aiming.Battle("endlessSurvival");
        // At 3.1 s, spawns at 1.5 s and 3.0 s have joined the 3 starting enemies, 5 in all.
        // Starting at 100 health, each spawn adds 10, so the newest has 120. Every spawn heads for
        // "target".
        host.Do("wait 3.1");
        Transform[] spawned = Aiming.Children("enemyParent");
        Assert.Equal(5, spawned.Length);
        Assert.Equal(120, spawned.Last().GetComponent<AIproperty>().aiBlood);
        Assert.Equal(GameObject.Find("target").transform, spawned.Last().GetComponent<enemymove>().mubiao);
        host.WaitFor(() => GameObject.Find("shengli") != null);
        Assert.NotNull(GameObject.Find("xiaguan"));
    }

    [Fact]
    public void TheTimedLevelAddsEnemiesEveryTwentySecondsAndIsWonWhenItsSixtySecondsRunOut()
    {
        Host host = Aiming.Battle("level7", Epic);
        // Enemies are counted just before the 20 s mark, then again after it; the later count must
        // be 2 to 4 higher.
        host.Do("wait 19.5");
        int before = Aiming.Children("enemyParent").Length;
        host.Do("wait 1");
        Assert.InRange(Aiming.Children("enemyParent").Length - before, 2, 4);
        // Enemies are killed as they come until the game ends, which must happen at about 60 s of
        // game time. The "pass" sound plays, and each surviving enemy's current animation is
        // frozen at speed 0.
        host.KillAll(until: () => gameManager.gamemanager.gamestate == gameState.gameOver);
        Assert.InRange(Time.time, 59f, 61f);
        Assert.True(GameObject.Find("pass").GetComponent<AudioSource>().isPlaying);
        Assert.All(Aiming.Children("enemyParent").Where(e => e.GetComponent<AIproperty>().aiBlood > 0),
            e => Assert.Equal(0, e.FindChild("enemy").GetComponent<Animation>()[e.GetComponent<AIproperty>().str_anim].speed));
        host.WaitFor(() => GameObject.Find("shengli") != null);
        Assert.Equal(3, PlayerPrefs.GetInt("endlesslevel"));
    }
}
