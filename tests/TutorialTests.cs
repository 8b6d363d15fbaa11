/*
 * Walks the new-player guide, whose progress is the integer teacherStep in DataManager, saved
 * across restarts. Tests set the step directly, open the gun select screen, then click the guide's
 * copies of buttons under PanelTutorial and check the step each click moves to. While a guide
 * shows, the back key does nothing; ClossGuide turns the guide off.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
    static DataManager Data { get { return DataManager.Instance; } }

    /// <summary>
    /// Advances the host clock 0.6 seconds between guide steps before the next target is clicked.
    /// </summary>
    static void Wait() { Host.Wait(0.6f); }

    [Fact]
    public void ANewPlayersFirstGuideIsOnTheBottomBarAndClosingItIsSaved()
    {
        OpenGunSelect();
        Assert.True(Data.isShowGuide);
        Assert.NotNull(Host.Find("PanelTutorial/FightBtn"));

        Click("PanelTutorial/FightBtn");

        Assert.Equal(2, Data.teacherStep);
        // After the guide's fight button is clicked, the step is 2 and the real FightBtn is found
        // back on the bottom bar.
        Assert.NotNull(UIManager.Instance.GetUIObject(EnumUIType.Underframe).transform.Find("FightBtn"));
        Restart();
        Assert.Equal(2, DataManager.Instance.teacherStep);
    }

    [Fact]
    public void TheBackKeyIsIgnoredWhileAGuideShows()
    {
        OpenGunSelect();
        Key(KeyCode.Escape);
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));

        Data.ClossGuide();
        Assert.False(Data.isShowGuide);
        Key(KeyCode.Escape);
        Assert.True(IsOpen(EnumUIType.PanelMain));
    }

    [Fact]
    public void TheStoreStepsLeadFromTheGunsButtonToTheSecondSlot()
    {
        // Starting at step 6, the gold buy reaches 9 and the back button after equipping the
        // second slot reaches 12.
        Data.teacherStep = 6;
        OpenGunSelect();
        Click("PanelTutorial/GunsBtn");
        Wait();
        Click("PanelTutorial/SGBtn");
        Wait();
        Click("PanelTutorial/gunGoldBuy");
        Assert.Equal(9, Data.teacherStep);
        Click("AwardPagePanel/doneBtn");
        Click("PanelTutorial/gunUse");
        Wait();
        Click("PanelTutorial/gunLan2");
        // Slot two now holds gun 1 next to gun 0.
        Assert.Equal(new[] { 0, 1 }, Data._savePlayers.selectGunIs);
        Click("PanelTutorial/backBtn");

        Assert.Equal(12, Data.teacherStep);
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Assert.NotNull(Host.Find("PanelTutorial/FightBtn"));
    }

    [Fact]
    public void TheSecondRoundGuidesFromFightToALevel()
    {
        Data.teacherStep = 12;
        OpenGunSelect();
        Click("PanelTutorial/FightBtn");
        Assert.Equal(13, Data.teacherStep);

        Click("PanelTutorial/Level1");
        Assert.Equal(14, Data.teacherStep);
        Assert.Equal(0, Data.curSelectChapterI);
        Assert.True(IsOpen(EnumUIType.PanelLoading));
    }

    [Fact]
    public void TheLastStepsLeadToTheGunUpgrade()
    {
        Data.teacherStep = 15;
        // Gun 1 is owned and put in slot two, and the gold covers the upgrade; the step is set to
        // 15 again after ClossGuide, so the clicks below run from that step.
        Data._savePlayers.haveGuns[1].isHave = true;
        Data._savePlayers.selectGunIs[1] = 1;
        Data.SetGoleNum(100000);
        OpenGunSelect();
        Data.ClossGuide();
        Data.teacherStep = 15;
        Wait();
        Click("PanelTutorial/hrGunBtn");
        Wait();
        Click("PanelTutorial/upgradeBtn");

        // The upgrade moves the step to 17, raises gun 1 to level 1 and ends the guide.
        Assert.Equal(17, Data.teacherStep);
        Assert.Equal(1, Data._savePlayers.haveGuns[1].gunLevel);
        Assert.False(Data.isShowGuide);
    }

    [Fact]
    public void TheBackKeyWalksBackThroughTheScreens()
    {
        SkipTutorial();
        OpenGunSelect();
        Click("SelecetGunPanel/arGunBtn");
        Click("GunUpgradePanel/skinBtn");
        // uiPanels lists screens in the order opened; each back key leaves one, and leaving
        // SelectGunPanel also closes both bars and empties PanelAction.
        Assert.Equal(new[] { EnumUIType.PanelMain, EnumUIType.SelectGunPanel, EnumUIType.GunUpgradePanel, EnumUIType.GunSkinPanel }, Data.uiPanels);

        Key(KeyCode.Escape);
        Assert.True(IsOpen(EnumUIType.GunUpgradePanel));
        Key(KeyCode.Escape);
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Key(KeyCode.Escape);
        Assert.True(IsOpen(EnumUIType.PanelMain));
        Assert.False(IsOpen(EnumUIType.SelectGunPanel) || IsOpen(EnumUIType.Top) || IsOpen(EnumUIType.Underframe));
        Assert.Empty(UIManager.Instance.PanelAction);
    }
}
