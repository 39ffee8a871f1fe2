// Starts the game through the example host on a fresh save, as a player would, one test at a time
// (the engine stand-in is one static scene).
using System.IO;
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
}
