// Starts the game through the example host on a fresh save, as a player would, one test at a time
// (the engine stand-in is one static scene).
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static Host Start(string file = null)
    {
        file = file ?? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".prefs");
        return new Host(file);
    }

    /// <summary>Runs the commands in turn and returns the last screen.</summary>
    public static string Do(this Host host, params string[] commands)
    {
        string screen = null;
        foreach (string c in commands) screen = host.Run(c);
        Assert.Equal(0, Engine.errors);
        return screen;
    }

    /// <summary>Lets time pass, half a second at a time, until the condition holds.</summary>
    public static void WaitFor(this Host host, System.Func<bool> done, int seconds = 90)
    {
        for (int i = 0; i < seconds * 2 && !done(); i++) host.Do("wait 0.5");
        Assert.True(done());
    }
}

public static class Aiming
{
    /// <summary>Turns the crosshair onto a point with the joystick, as a player would, in two passes.</summary>
    public static void AimAt(this Host host, Transform target)
    {
        for (int pass = 0; pass < 2; pass++)
        {
            Transform cam = GameObject.Find("MainCamera").transform;
            Vector3 v = Quaternion.Inverse(cam.rotation) * (target.position - cam.position);
            double right = System.Math.Atan2(v.x, v.z) * 180 / System.Math.PI;
            double up = System.Math.Atan2(v.y, System.Math.Sqrt(v.x * v.x + v.z * v.z)) * 180 / System.Math.PI;
            host.Do(string.Format(System.Globalization.CultureInfo.InvariantCulture, "stick {0} {1}", right / 0.64, up / 0.64), "stick 0 0");
        }
    }

    public static string ShootAt(this Host host, Transform target)
    {
        host.AimAt(target);
        return host.Do("shoot");
    }

    /// <summary>Shoots the nearest living enemy, waiting the gun's ratio after each shot, until none is left or
    /// the level is over, or until the given condition.</summary>
    public static void KillAll(this Host host, string part = "shen", System.Func<bool> until = null)
    {
        until = until ?? (() => Living("enemyParent").Length == 0 || gameManager.gamemanager.gamestate == gameState.gameOver);
        for (int i = 0; i < 400 && !until(); i++)
        {
            Transform[] living = Living("enemyParent");
            if (living.Length == 0) { host.Do("wait 0.5"); continue; }
            host.ShootAt(living[0].Part(part));
            host.Do("wait " + System.Math.Max(0.1f, playerManager.playermanager.shejitiaozheng + 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }

    /// <summary>Starts the battle on a level, picked in level select as a player would.</summary>
    public static Host Battle(string pick, System.Action save = null)
    {
        Host host = Play.Start();
        PlayerPrefs.SetInt("showlevel", 7);
        PlayerPrefs.SetInt("endlesslevel", 3);
        if (save != null) save();
        host.Do("playgame", "touch", pick, "playgame");
        Assert.Equal("scene1", Application.loadedLevelName);
        return host;
    }

    public static Transform[] Living(string parent)
    {
        Vector3 cam = GameObject.Find("MainCamera").transform.position;
        return GameObject.Find(parent).GetComponentsInChildren<AIproperty>().Where(a => a.aiBlood > 0).Select(a => a.transform)
            .OrderBy(t => Vector3.Distance(t.position, cam)).ToArray();
    }

    public static Transform Part(this Transform t, string name)
    {
        return t.GetComponentsInChildren<Collider>().First(c => c.name == name).transform;
    }

    public static Transform[] Children(string parent)
    {
        return GameObject.Find(parent).transform.Children();
    }
}
