/*
 * Checks the startup path: the loading bar fills until the main menu opens with the player id
 * shown. The main menu's back button must end the whole program, so that test runs the game as a
 * separate process and watches it exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheLoadingBarRunsAndTheMainMenuShowsThePlayersId()
    {
        Program.Boot("Start");
        float fill = 0f;
        // At most 150 frames run, and the highest fill seen is kept because the loading panel
        // closes once done.
        for (int i = 0; i < 150 && !IsOpen(EnumUIType.PanelMain); i++)
        {
            Host.Frame();
            GameObject loading = UIManager.Instance.GetUIObject(EnumUIType.PanelLoading);
            if (loading != null) fill = Math.Max(fill, loading.GetComponent<PanelLoading>().progressImg.fillAmount);
        }
        Host.Frame();

        Assert.True(fill >= 0.98f);
        Assert.True(IsOpen(EnumUIType.PanelMain));
        Assert.False(IsOpen(EnumUIType.PanelLoading));
        Assert.Equal("100001", Find("PanelMain/Uid").GetComponent<Text>().text);
        Assert.Contains("GMGSDK SendStartGameLog", Host.Log);
    }

    [Fact]
    public void TheMainMenusBackButtonEndsTheRun()
    {
        var start = new ProcessStartInfo("dotnet", "Example.dll")
        {
            WorkingDirectory = AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
        };
        // The child run reads the same PlayerPrefs folder as this test run.
        start.Environment["PLAYERPREFS_DIR"] = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
        using (Process run = Process.Start(start))
        {
            run.StandardInput.WriteLine("click PanelMain/BackBtn");
            run.StandardInput.Flush();
            // It waits up to 30 seconds; a run still alive is killed before the assert fails.
            bool ended = run.WaitForExit(30000);
            if (!ended) run.Kill();
            Assert.True(ended);
            Assert.Contains("Application.Quit", run.StandardOutput.ReadToEnd());
        }
    }
}
