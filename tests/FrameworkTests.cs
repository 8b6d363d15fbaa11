using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataManagerTests : GameTest
{
    [Fact]
    public void SavedProgressComesBackAfterARestart()
    {
        DataManager data = DataManager.Instance;
        data.SetGoleNum(1234);
        data.SetDiamondNum(56);
        data.SetRoleLV(3);
        data._savePlayers.haveGuns[4].isHave = true;
        data._savePlayers.selectGunIs[1] = 4;
        data.SetSaveData();
        data.SetUnclockLevelNum(2);

        Restart();

        data = DataManager.Instance;
        Assert.Equal(1234, data.GetGoldNum());
        Assert.Equal(1234, data.goldNum);
        Assert.Equal(56, data.GetDiamondNum());
        Assert.Equal(3, data.GetRoleLv());
        Assert.True(data._savePlayers.haveGuns[4].isHave);
        Assert.Equal(4, data._savePlayers.selectGunIs[1]);
        Assert.Equal(2, data.GetUnclockLevelNum());
    }

    [Fact]
    public void AVideoCountIsClearedOnlyWhenItsLastWatchIsADayOld()
    {
        DataManager data = DataManager.Instance;
        string recent = DateTime.Now.AddHours(-2).Ticks.ToString();
        string old = DateTime.Now.AddDays(-2).Ticks.ToString();
        data.SetLastWatchTime(recent);
        data.SetWatchNum(5);
        data.SetLastWatchTimeInWin(old);
        data.SetWinWatchVideoNum(3);

        data.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(recent), data.GetWatchNum());
        data.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(old), data.GetWinWatchVideoNum());

        Assert.Equal(5, data.curWatchVideoInUnderfram);
        Assert.Equal(0, data.curWinVideoShowCntConfig);
        Restart();
        Assert.Equal(5, DataManager.Instance.curWatchVideoInUnderfram);
        Assert.Equal(0, DataManager.Instance.curWinVideoShowCntConfig);
    }

    [Fact]
    public void ScreenAdsPlayAtTheSlotTheyAreGiven()
    {
        DataManager.Instance.OpenScreenAdvertisement(22);
        Assert.Contains("GMGSDK ShowAdAndVideo 22 PushTypeByInterval played", Host.Log);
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
