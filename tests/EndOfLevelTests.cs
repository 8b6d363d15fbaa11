/*
 * Plays a level to its end through LevelTest helpers and checks each end screen. Winning pays gold
 * and unlocks the next level, death offers a revive by video or diamonds before the lose screen,
 * and the pause menu stops time, saves its sliders and restarts or leaves the level. Kill and Win
 * produce a win from one-hit zombies and a reached goal, and Die drains the player's health. Waits
 * between clicks give timed screens the seconds they need before a button responds.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WinTests : LevelTest
{
    /// <summary>A zombie on its last hit point, shot in the head or the body; its death animation ends.</summary>
    void Kill(bool head)
    {
        // The spawn height picks the hit: 0 for a head shot, 0.5 for a body shot, with the target
        // ten units along z.
        Enemy zombie = Spawn<SmallEnemy>("Zombie", new Vector3(0, head ? 0 : 0.5f, 10));
        zombie.curHp = 1;
        Shoot();
        zombie.YeildDead(true);
        Host.Wait(0.5f);
    }

    void Win(int level = 0, int headKills = 2, int bodyKills = 5)
    {
        BuildLevel(level);
        for (int i = 0; i < headKills + bodyKills; i++) Kill(i < headKills);
        // The level counts as won only once the last enemy has been created and the player has
        // reached the goal; two frames let the win panel open.
        LevelManager.instance.isLastEnemyCreatOver = true;
        player.isArriveGoal = true;
        Host.Frames(2);
    }

    [Fact]
    public void WinningCreditsGoldUnlocksTheNextLevelAndReturnsToTheGunSelect()
    {
        Win();
        // Two head kills and five body kills give 1100, which fits 300 per head and 100 per body,
        // as the next test's single body kill scoring 100 shows.
        Assert.Equal("1100", Find("WinPanel/totalScore").GetComponent<Text>().text);
        Assert.Equal(2000 + 200, DataManager.Instance.GetGoldNum());
        Assert.Equal(5, UIManager.Instance.GetUIObject(EnumUIType.WinPanel).GetComponent<WinPanel>().openStarNum);
        Assert.Equal(1, DataManager.Instance.GetUnclockLevelNum());
        Assert.Equal(1, DataManager.Instance.GetPassLevelNum());
        Assert.Contains("GMGSDK SendGameOverLog win=True revive=0 time=1000 score=1100 level=20 gold=200", Host.Log);

        // A return click before two seconds must be ignored; after the wait it must lead back to
        // the gun select with the panel history reduced to that screen and the player gone.
        Click("WinPanel/returnBtn");
        Assert.True(IsOpen(EnumUIType.WinPanel));
        Host.Wait(2f);
        Click("WinPanel/returnBtn");
        Host.Wait(4f);
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Assert.False(IsOpen(EnumUIType.WinPanel) || IsOpen(EnumUIType.GamePanel));
        Assert.Equal(new[] { EnumUIType.SelectGunPanel }, DataManager.Instance.uiPanels);
        Assert.True(Player.instance == null);
    }

    [Fact]
    public void TheNextLevelShowsOnlyItsOwnKills()
    {
        Win();
        Host.Wait(2f);
        Click("WinPanel/returnBtn");
        Host.Wait(4f);

        Win(1, 0, 1);
        Assert.Equal("0", Find("WinPanel/headKillnum").GetComponent<Text>().text);
        Assert.Equal("1", Find("WinPanel/nomoreKillnum").GetComponent<Text>().text);
        Assert.Equal("100", Find("WinPanel/totalScore").GetComponent<Text>().text);
    }

    [Fact]
    public void TheVideoDoublesTheGoldWithinTheDailyCap()
    {
        Win();
        Host.Wait(2f);
        Click("WinPanel/watchVideo");
        Assert.Equal(2000 + 400, DataManager.Instance.GetGoldNum());
        Assert.Equal("400", Find("WinPanel/goldAward").GetComponent<Text>().text);

        // Pushing the count past the cap means the second video click pays nothing and shows a
        // text panel instead.
        DataManager.Instance.SetWinWatchVideoNum(DataManager.Instance.WinVideoShowCntConfig + 1);
        DataManager.Instance.GetWinWatchVideoNum();
        Click("WinPanel/watchVideo");
        Assert.Equal(2000 + 400, DataManager.Instance.GetGoldNum());
        Assert.True(IsOpen(EnumUIType.TextPanel));
    }

    [Fact]
    public void UpgradeLeavesForTheRoleUpgradeWithTheHistoryRebuilt()
    {
        Win();
        Host.Wait(2f);
        Click("WinPanel/upgradeBtn");
        Host.Wait(4f);
        Assert.True(IsOpen(EnumUIType.RoleupgradePanel));
        Assert.Equal(new[] { EnumUIType.SelectGunPanel, EnumUIType.RoleupgradePanel }, DataManager.Instance.uiPanels);
    }
}

public class ReliveAndLoseTests : LevelTest
{
    void Die()
    {
        BuildLevel();
        // Damage equal to full HP kills at once; 1.2 seconds later the revive offer must be open.
        player.ReceiveAttack(new AttackParam { damage = player.HP });
        Host.Wait(1.2f);
        Assert.True(IsOpen(EnumUIType.RelivePanel));
    }

    [Fact]
    public void TheVideoRevivesThePlayer()
    {
        Die();
        Click("RelivePanel/watchVideo");
        Assert.False(IsOpen(EnumUIType.RelivePanel));
        Assert.Equal(player.HP, player.curHp);
        Assert.False(player.isDead);
        Assert.Equal(GameState.GameRun, GameManager.instance.gamestate);
        Assert.Equal(1, DataManager.Instance.GetReliveWatchVideoNum());
    }

    [Fact]
    public void DiamondsReviveWhenThereAreEnoughElseTheShortagePopupPauses()
    {
        Die();
        // Four diamonds is one short of the revive price: the shortage popup stops time and back
        // resumes it; with five the revive goes through and leaves zero.
        DataManager.Instance.SetDiamondNum(4);
        Click("RelivePanel/payDiamond");
        Assert.True(IsOpen(EnumUIType.GoldLackPagePanel));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(player.isDead);

        Click("GoldLackPagePanel/backBtn");
        Assert.Equal(1f, Time.timeScale);
        DataManager.Instance.SetDiamondNum(5);
        Click("RelivePanel/payDiamond");
        Assert.False(player.isDead);
        Assert.Equal(0, DataManager.Instance.GetDiamondNum());
    }

    [Fact]
    public void TheCountdownEndsOnTheLoseScreen()
    {
        Die();
        // The revive offer lasts about ten seconds: it is still open at 9.5 and has become the
        // lose screen by 10.5.
        Host.Wait(9.5f);
        Assert.True(IsOpen(EnumUIType.RelivePanel));
        Host.Wait(1f);
        Assert.False(IsOpen(EnumUIType.RelivePanel));
        Assert.True(IsOpen(EnumUIType.LostPanel));
        Assert.Contains(Host.Log, l => l.StartsWith("GMGSDK SendGameOverLog win=False"));
        Assert.Equal("gun1", Find("LostPanel/gun").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void BackFromReliveLosesAndTheLoseScreenReturnsToTheGunSelect()
    {
        Die();
        Click("RelivePanel/back");
        Assert.True(IsOpen(EnumUIType.LostPanel));

        Host.Wait(2f);
        Click("LostPanel/returnBtn");
        Host.Wait(4f);
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Assert.False(IsOpen(EnumUIType.LostPanel) || IsOpen(EnumUIType.GamePanel));
        Assert.True(Player.instance == null);
    }
}

public class PauseTests : LevelTest
{
    [Fact]
    public void PausingStopsTimeAndNestedPausesWaitForTheirResume()
    {
        BuildLevel();
        Click("GamePanel/PauseBtn");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(panel.pausePanel.activeSelf);

        // A second pause held from code keeps time stopped after continue; timeScale returns to 1
        // only when that pause is released too.
        TimeScale.SetPause(true);
        Click("pausePanel/continueBtn");
        Assert.Equal(0f, Time.timeScale);
        TimeScale.SetPause(false);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(panel.pausePanel.activeSelf);
    }

    [Fact]
    public void TheSlidersAreSavedAndUsed()
    {
        BuildLevel();
        Click("GamePanel/PauseBtn");
        PausePanel pause = panel.pausePanel.GetComponent<PausePanel>();
        pause.curSlider.value = 0.5f;
        pause.voiceCurSlider.value = 0.25f;
        // One frame lets the game read the sliders: a speed of 0.5 gives 0.5 × 8 + 0.5 = 4.5, and
        // both values must survive a restart.
        Host.Frame();

        Assert.Equal(0.5f * 8 + 0.5f, panel.crossStarMoveSpeed);
        Assert.Equal(0.25f, SoundManager.self.bgAS.volume);
        Restart();
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("crossStarMoveSpeed"));
        Assert.Equal(0.25f, SoundManager.self.bgAS.volume);
    }

    [Fact]
    public void RestartReloadsTheLevelAndHomeReturnsToTheGunSelect()
    {
        BuildLevel();
        Click("GamePanel/PauseBtn");
        // Restart closes the game panel at once, and after four seconds the level is running again
        // at normal speed.
        Click("pausePanel/reStart");
        Assert.False(IsOpen(EnumUIType.GamePanel));
        Host.Wait(4f);
        Assert.Equal(GameState.GameRun, GameManager.instance.gamestate);
        Assert.Equal(1f, Time.timeScale);

        BuildLevel();
        Click("GamePanel/PauseBtn");
        Click("pausePanel/homePage");
        Host.Wait(4f);
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Assert.True(Player.instance == null);
        Assert.Equal(1f, Time.timeScale);
    }
}
