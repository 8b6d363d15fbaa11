/*
 * Checks two managers every screen relies on: DataManager's clearing of video-watch counts by the
 * age of their last watch, and UIManager's single copy per screen, the bars each screen brings and
 * the back key's action list.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataManagerTests : GameTest
{
    [Fact]
    public void AVideoCountIsClearedOnlyWhenItsLastWatchIsADayOld()
    {
        DataManager data = DataManager.Instance;
        // The shop count starts at its cap with a last watch two days back, and the win count
        // starts at 3 with a last watch two hours back; each is read once after being set.
        data.SetLastWatchTime(DateTime.Now.AddDays(-2).Ticks.ToString());
        data.SetWatchNum(data.ShopVideoShowCntConfig);
        data.GetWatchNum();
        data.SetLastWatchTimeInWin(DateTime.Now.AddHours(-2).Ticks.ToString());
        data.SetWinWatchVideoNum(3);
        data.GetWinWatchVideoNum();
        SkipTutorial();
        OpenGunSelect();

        Click("UnderframePanel/videoBtn");

        // WatchNum 1 after the click means the capped count was cleared and then took this watch,
        // while the younger win count stays at 3.
        Assert.True(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(1, PlayerPrefs.GetInt("WatchNum"));
        Assert.Equal(3, data.GetWinWatchVideoNum());
    }
}

public class UIManagerTests : GameTest
{
    [Fact]
    public void AScreenOpensOnceAndClosesOnce()
    {
        UIManager ui = UIManager.Instance;
        ui.OpenUI(EnumUIType.TaskPanel);
        GameObject first = ui.GetUIObject(EnumUIType.TaskPanel);
        ui.OpenUI(EnumUIType.TaskPanel);

        Assert.Same(first, ui.GetUIObject(EnumUIType.TaskPanel));
        Assert.Single(GameObject.Find("UIRoot").GetComponentsInChildren<TaskPanel>());

        // The second close must do nothing; Unity destroys the object only after a frame passes,
        // and Assert.False on the destroyed object relies on Unity's null comparison.
        ui.CloseUI(EnumUIType.TaskPanel);
        ui.CloseUI(EnumUIType.TaskPanel);
        Host.Frame();
        Assert.Null(ui.GetUIObject(EnumUIType.TaskPanel));
        Assert.False(first);
    }

    [Fact]
    public void EachScreenOpensItsBars()
    {
        UIManager ui = UIManager.Instance;
        SkipTutorial();
        ui.OpenUI(EnumUIType.SelectGunPanel);
        Assert.True(IsOpen(EnumUIType.Top) && IsOpen(EnumUIType.Underframe));

        ui.OpenUI(EnumUIType.TurntablePanel);
        Assert.True(IsOpen(EnumUIType.Top));
        Assert.False(IsOpen(EnumUIType.Underframe));

        ui.OpenUI(EnumUIType.GunStorePagePanel);
        Assert.False(ui.GetUIObject(EnumUIType.Top).transform.Find("StoreBtn").gameObject.activeSelf);

        ui.OpenUI(EnumUIType.PanelMain);
        Assert.False(IsOpen(EnumUIType.Top) || IsOpen(EnumUIType.Underframe));
    }

    [Fact]
    public void TheBackKeyRunsTheLastPanelActionUnlessLoading()
    {
        // Escape runs only the last action added, giving (0, 1); with the loading screen open it
        // runs none, so last stays at 1.
        int first = 0, last = 0;
        UIManager.Instance.PanelAction.Add(() => first++);
        UIManager.Instance.PanelAction.Add(() => last++);

        Key(KeyCode.Escape);
        Assert.Equal((0, 1), (first, last));

        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        Key(KeyCode.Escape);
        Assert.Equal(1, last);
    }
}
