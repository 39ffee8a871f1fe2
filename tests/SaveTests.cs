/*
 * Checks that a first start on a new prefs file writes default values, and that a later start on
 * the same file keeps values changed in between instead of writing the defaults again.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void FirstStartWritesDefaultsAndALaterStartKeepsTheSave()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".prefs");
        Play.Start(file);
        Assert.Equal("1", PlayerPrefs.GetString("kai"));
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.Equal(1, PlayerPrefs.GetInt("gunLock00"));
        Assert.Equal(1, PlayerPrefs.GetInt("TypeGun1"));
        Assert.Equal(1, PlayerPrefs.GetInt("equipped1"));
        PlayerPrefs.SetInt("gold", 4321);
        PlayerPrefs.SetInt("showlevel", 3);

        // The same path reloads the save, so gold stays 4321 and showlevel stays 3.
        Play.Start(file);
        Assert.Equal(4321, PlayerPrefs.GetInt("gold"));
        Assert.Equal(3, PlayerPrefs.GetInt("showlevel"));
    }
}
