using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does, with PlayerPrefs in a folder of the test's own, and boots
/// to the main menu. A restart starts the game again on the same saved data.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsDir = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(prefsDir);
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefsDir);
        Restart();
    }

    protected void Restart()
    {
        Program.Boot("Start");
        Host.Wait(3f);
    }

    /// <summary>A player who has finished the tutorial and signed in today.</summary>
    protected static void SkipTutorial()
    {
        DataManager.Instance.teacherStep = 17;
        DataManager.Instance.isShowSevenSign = 1;
        PlayerPrefs.SetString("FirstSignTime", DateTime.Now.Ticks.ToString());
    }

    protected static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go;
    }

    protected static void Click(string path)
    {
        Host.Click(Find(path));
        Host.Frames(9);
    }

    protected static void Key(KeyCode key)
    {
        Host.Key(key);
        Host.Frames(9);
    }

    protected static bool IsOpen(EnumUIType type)
    {
        return UIManager.Instance.GetUIObject(type) != null;
    }

    /// <summary>From the main menu to the gun select screen.</summary>
    protected static void OpenGunSelect()
    {
        Click("PanelMain/startBtn");
    }

    public void Dispose()
    {
        Host.Reset();
        Directory.Delete(prefsDir, true);
    }
}
