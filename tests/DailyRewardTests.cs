/*
 * Exercises the seven-day sign-in and the prize wheel from the gun-select screen with clicks and
 * key presses, then checks saved counters, currencies and which panels are open. The constructor
 * skips the tutorial and opens the gun select, so every test starts there. Sign-in progress is
 * faked in PlayerPrefs before a click, wheel results are fixed by rewriting the wheel's
 * probability rows, and Host.Wait lets spins and timed panels run their course.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DailyRewardTests : GameTest
{
    public DailyRewardTests()
    {
        SkipTutorial();
        OpenGunSelect();
    }

    static DataManager Data { get { return DataManager.Instance; } }

    /// <summary>
    /// Days holds how many rewards were already taken, and FirstSignTime holds a DateTime.Now tick
    /// count moved back by daysAgo, stored as a decimal string; SignedInDaysAgo(0, 2) means nothing
    /// claimed and a first sign two days ago.
    /// </summary>
    static void SignedInDaysAgo(int daysDone, int daysAgo)
    {
        PlayerPrefs.SetInt("Days", daysDone);
        PlayerPrefs.SetString("FirstSignTime", DateTime.Now.AddDays(-daysAgo).Ticks.ToString());
    }

    [Fact]
    public void SigningInOnANewDayGrantsThatDaysRewardOnce()
    {
        SignedInDaysAgo(0, 2);
        Click("SelecetGunPanel/sevensDayBtn");
        Assert.True(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(2500, Data.GetGoldNum());
        Assert.Equal(1, PlayerPrefs.GetInt("Days"));

        // Two Escapes close the award page and the sign-in screen; a second click on the same day
        // must open no award page and leave gold at 2500 and Days at 1.
        Key(KeyCode.Escape);
        Key(KeyCode.Escape);
        Click("SelecetGunPanel/sevensDayBtn");
        Assert.False(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(2500, Data.GetGoldNum());
        Assert.Equal(1, PlayerPrefs.GetInt("Days"));
    }

    [Fact]
    public void TheSeventhDayGivesAGunAndNoCurrency()
    {
        // A leftover video-diamond award is planted first; the seventh claim (six done, one day
        // later) must replace it with GetSkin, unlock gun 5 and leave diamonds at 50.
        Data.awardtype = AwardType.WatchVideoGetDiamond;
        Data.awardNum = 500;
        SignedInDaysAgo(6, 1);
        Click("SelecetGunPanel/sevensDayBtn");
        Assert.True(Data._savePlayers.haveGuns[5].isHave);
        Assert.Equal(AwardType.GetSkin, Data.awardtype);
        Assert.Equal(50, Data.GetDiamondNum());
    }

    [Fact]
    public void AfterTheSeventhDayTheScreenStillOpensAndSavesTheDay()
    {
        // Eight days done is past the seven-day run: the screen must still open, store Days as 9,
        // show every shadow, and a repeat click must keep 9 and log no exception.
        SignedInDaysAgo(8, 1);
        Click("SelecetGunPanel/sevensDayBtn");
        Assert.True(IsOpen(EnumUIType.SevenDaySignInPagePanel));
        Assert.Equal(9, PlayerPrefs.GetInt("Days"));
        Assert.True(Array.TrueForAll(UIManager.Instance.GetUIObject(EnumUIType.SevenDaySignInPagePanel).GetComponentInChildren<SignInEvent>().shadows, s => s.activeSelf));

        Key(KeyCode.Escape);
        Click("SelecetGunPanel/sevensDayBtn");
        Assert.Equal(9, PlayerPrefs.GetInt("Days"));
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void TheSignInOpensByItselfOnceTheTutorialIsOver()
    {
        Key(KeyCode.Escape);
        SignedInDaysAgo(0, 1);
        Data.isShowSevenSign = 0;
        OpenGunSelect();
        Assert.True(IsOpen(EnumUIType.SevenDaySignInPagePanel));
        Assert.Equal(1, PlayerPrefs.GetInt("IsShowSevenSign"));
    }

    static TurntableEvent Wheel()
    {
        Click("SelecetGunPanel/turntableBtn");
        return UIManager.Instance.GetUIObject(EnumUIType.TurntablePanel).GetComponent<TurntableEvent>();
    }

    /// <summary>Every row lands on the given sector; buckets go in the order 0, 2, 3, 1, 4, 5.</summary>
    static void Force(TurntableEvent wheel, int sector)
    {
        // IndexOf turns a sector into its bucket: sector 1 sits at position 3 and sector 3 at
        // position 2; each row gets a fresh six-slot array, so every other bucket is 0.
        int bucket = new List<int> { 0, 2, 3, 1, 4, 5 }.IndexOf(sector);
        foreach (TurntableEvent.Probability row in wheel.proNum)
        {
            row.num = new float[6];
            row.num[bucket] = 100;
        }
    }

    [Fact]
    public void TheFreeSpinLandsOnItsSectorAndThenWaitsADay()
    {
        TurntableEvent wheel = Wheel();
        Force(wheel, 1);
        Click("TurntablePanel/freeGetBtn");
        Assert.True(wheel.spinning);
        Click("TurntablePanel/backBtn");
        Assert.True(IsOpen(EnumUIType.TurntablePanel));

        // Ten seconds lets the spin end; sector 1 must pay 2500 gold and leave the wheel at z 60
        // degrees, compared to one decimal place.
        Host.Wait(10f);
        Assert.False(wheel.spinning);
        Assert.True(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(2500, Data.GetGoldNum());
        Assert.Equal(60f, wheel.turntable.transform.eulerAngles.z, 1);

        Key(KeyCode.Escape);
        Click("TurntablePanel/freeGetBtn");
        Assert.False(wheel.spinning);
        Assert.Equal("X0", Find("TurntablePanel/awardCount").GetComponent<Text>().text);
    }

    [Fact]
    public void ADiamondSpinCostsFiveOnceAndNeedsThem()
    {
        TurntableEvent wheel = Wheel();
        Force(wheel, 3);
        Click("TurntablePanel/diamondGetBtn");
        Assert.Equal(45, Data.GetDiamondNum());
        Host.Wait(10f);
        Assert.False(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(AwardType.None, Data.awardtype);

        // With 4 diamonds, one short of the 5 a spin takes, the click must open the shortage popup
        // with goldAndDiamond 2 and charge nothing.
        Data.SetDiamondNum(4);
        Click("TurntablePanel/diamondGetBtn");
        Assert.True(IsOpen(EnumUIType.GoldLackPagePanel));
        Assert.Equal(2, Data.goldAndDiamond);
        Assert.Equal(4, Data.GetDiamondNum());
    }

    [Fact]
    public void AVideoSpinPlaysWithinTheDailyCap()
    {
        TurntableEvent wheel = Wheel();
        Click("TurntablePanel/videoGetBtn");
        Assert.True(wheel.spinning);
        Assert.Equal(1, Data.GetWatchVideoNumInTurntable());

        Host.Wait(10f);
        Key(KeyCode.Escape);
        // The count is set to the cap and the last watch stamped as now, so the cap applies today;
        // the next click must not spin and shows a text panel that closes within three seconds.
        Data.SetWatchVideoNumInTurntable(Data.TurntableVideoShowCntConfig);
        Data.GetWatchVideoNumInTurntable();
        Data.SetLastWatchTimeInTurntable(DateTime.Now.Ticks.ToString());
        Click("TurntablePanel/videoGetBtn");
        Assert.False(wheel.spinning);
        Assert.True(IsOpen(EnumUIType.TextPanel));
        Host.Wait(3f);
        Assert.False(IsOpen(EnumUIType.TextPanel));
    }

    [Fact]
    public void TheLuckySectorRunsItsChaseAndGrantsItsPrize()
    {
        TurntableEvent wheel = Wheel();
        // Every row first lands on sector 0, the lucky one; row 3 is then pointed at bucket 4,
        // which is sector 4 in Force's order, for the chase that follows.
        Force(wheel, 0);
        wheel.proNum[3].num = new float[] { 0, 0, 0, 0, 100, 0 };
        Click("TurntablePanel/freeGetBtn");
        Host.Wait(10f);
        Assert.True(Data.lucky);
        Assert.False(wheel.isCanExit);

        Host.Wait(6f);
        Assert.True(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(12000, Data.GetGoldNum());
        Key(KeyCode.Escape);
        Assert.True(wheel.isCanExit);
        Assert.False(Data.lucky);
    }

    [Fact]
    public void TheShortagePopupsButtons()
    {
        // With no gold, the upgrade click opens the shortage popup; buy must reach the shop's gold
        // page, go must give an award taking diamonds to 70, and back must close only the popup.
        Data.SetGoleNum(0);
        Click("SelecetGunPanel/roleUpgrade");
        Click("Roleupgrade/upgradeBtn");
        Click("GoldLackPagePanel/buyBtn");
        Assert.True(IsOpen(EnumUIType.GoldAndDiamondShopPanel));
        Assert.True(Find("GoldAndDiamondShopPanel/goldPage").activeSelf);

        Key(KeyCode.Escape);
        Host.Wait(1f);
        Click("Roleupgrade/upgradeBtn");
        Click("GoldLackPagePanel/goBtn");
        Assert.True(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(70, Data.GetDiamondNum());

        Key(KeyCode.Escape);
        Host.Wait(1f);
        Click("Roleupgrade/upgradeBtn");
        Click("GoldLackPagePanel/backBtn");
        Assert.False(IsOpen(EnumUIType.GoldLackPagePanel));
        Assert.True(IsOpen(EnumUIType.RoleupgradePanel));
    }
}
