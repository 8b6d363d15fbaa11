/*
 * Covers level selection from gun select's bottom bar: tiles show passed, open and locked levels
 * from the saved counts, and a locked level keeps the screen. An open level shows the loading
 * screen, then runs with its music playing.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
    public LevelSelectTests()
    {
        SkipTutorial();
        OpenGunSelect();
    }

    [Fact]
    public void TheTilesShowLockedOpenAndPassedLevels()
    {
        // With one level unlocked and one passed, tile 0 shows passed, tile 1 open and tile 2
        // locked.
        DataManager.Instance.SetUnclockLevelNum(1);
        DataManager.Instance.SetPassLevelNum(1);
        Click("UnderframePanel/FightBtn");
        LevelInfo[] tiles = UIManager.Instance.GetUIObject(EnumUIType.ChoiceLevelPanel).GetComponent<ChoiceLevelPanel>().levels;

        Assert.Equal("levelPassed", tiles[0].GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("levelOpen", tiles[1].GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("levelLocked", tiles[2].GetComponent<UnityEngine.UI.Image>().sprite.name);

        Click("ChoiceLevelPanel/Level3");
        Assert.True(IsOpen(EnumUIType.ChoiceLevelPanel));
        Click("ChoiceLevelPanel/backBtn");
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Assert.True(Find("UnderframePanel/FightBtn").activeSelf);
    }

    [Fact]
    public void AnOpenLevelLoadsItsSceneAndRuns()
    {
        Click("UnderframePanel/FightBtn");
        Click("ChoiceLevelPanel/Level1");
        Assert.True(IsOpen(EnumUIType.PanelLoading));
        // Level1 sets curSelectChapterI to its zero-based index, 0, and four seconds of frames
        // cover the load.
        Assert.Equal(0, DataManager.Instance.curSelectChapterI);

        Host.Wait(4f);
        Assert.Equal(GameState.GameRun, GameManager.instance.gamestate);
        Assert.Equal("bg_level1", SoundManager.self.bgAS.clip.name);
        Assert.True(SoundManager.self.bgAS.isPlaying);
        Assert.False(IsOpen(EnumUIType.PanelLoading) || IsOpen(EnumUIType.ChoiceLevelPanel));
    }
}
