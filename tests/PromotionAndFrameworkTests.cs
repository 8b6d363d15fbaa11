/*
 * Drives the game through a test host and checks the promotion entries on the bottom bar and the
 * win screen, then the shared services under the screens: the module and goods registries, stored
 * items, the log writer and the coroutine owner that survives scene loads. Each test acts through
 * clicks, waits or direct calls, then reads the host's collected log lines, where SDK calls appear
 * as "GMGSDK ..." text. Steps inside a test depend on state left by the steps before them, such as
 * a removed good or a spent item.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PromotionTests : LevelTest
{
    [Fact]
    public void ThePromotedGameReachesTheBottomBarsButton()
    {
        OpenGunSelect();
        // The button's image and its display log are checked only after two frames have run.
        Host.Frames(2);
        GameObject button = Find("UnderframePanel/gdBtn");
        Assert.Equal(64, button.GetComponent<RawImage>().texture.width);
        Assert.Contains("GMGSDK SendGamePromotionLog pos=1 id=1001", Host.Log);

        Click("UnderframePanel/gdBtn");
        Assert.Contains("GMGSDK open https://example.com/zombierun from 1", Host.Log);
    }

    [Fact]
    public void TheWinScreensBannerOpensTheDetailFirst()
    {
        BuildLevel();
        // Both flags together mean the last enemy has spawned and the player reached the goal;
        // half a second later the win panel is up.
        LevelManager.instance.isLastEnemyCreatOver = true;
        player.isArriveGoal = true;
        Host.Wait(0.5f);
        Click("WinPanel/gdBtn");
        Assert.Equal(400, Find("PromotionManager/PromotionDetailUI").GetComponent<PromotionDetailUI>().img.texture.width);
        // The banner click only shows the 400-wide detail image, so no open call may be logged
        // until the detail's own button is pressed.
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("GMGSDK open"));

        Click("PromotionDetailUI/openBtn");
        Assert.Contains("GMGSDK open https://example.com/zombierun from 3", Host.Log);
    }
}

public class FrameworkTests : GameTest
{
    class Module : BaseModule
    {
        public int released;
        public override void Release() { released++; }
    }

    class Good : BaseGood
    {
        public int used;
        public Good(int id) : base(id) { }
        public override void UseGood(int count) { used += count; }
    }

    [Fact]
    public void ModulesAreKeptOncePerKeyAndReleasedWhenUnregistered()
    {
        ModuleManager modules = ModuleManager.mInstance;
        var first = new Module();
        var second = new Module();
        var custom = new Module();
        // A second instance of the same type is not kept, so the asserts below see first and never
        // second.
        modules.Register(first);
        modules.Register(second);
        modules.Register("custom", custom);

        Assert.Same(first, modules.Get<Module>());
        Assert.Same(custom, modules.Get("custom"));
        // Lookup is by the exact registered type, so asking for the base type finds nothing.
        Assert.Null(modules.Get<BaseModule>());

        // Unregistering with any instance of the type removes and releases the stored one: first
        // is released once and second never.
        modules.UnRegister(second);
        Assert.Equal(1, first.released);
        Assert.Null(modules.Get<Module>());
        modules.UnRegisterAll();
        Assert.Equal(1, custom.released);
        Assert.Equal(0, second.released);
        Assert.Null(modules.Get("custom"));
    }

    [Fact]
    public void GoodsAreKeptOncePerIdAndUsedThroughTheirOwnRule()
    {
        GoodManager goods = GoodManager.mInstance;
        var sword = new Good(7);
        goods.AddGood(sword);
        // The duplicate id 7 is ignored, so UseGood(7, 3) reaches sword and adds 3 to its count.
        goods.AddGood(new Good(7));
        goods.UseGood(7, 3);

        Assert.Equal(3, sword.used);
        Assert.Same(sword, goods.Get<Good>(7));
        goods.RemoveGood(sword);
        Assert.Null(goods.Get<Good>(7));
        // With the good removed, the use only writes an error line.
        goods.UseGood(7, 1);
        Assert.Contains("Error: There is no the good ,key:7", Host.Log);
    }

    [Fact]
    public void ItemsAreKeptInPlayerPrefsAndCannotBeOverused()
    {
        Payment.Instance.AddItem(ItemIdEnum.TiLi, 3);
        Assert.True(Payment.Instance.UseItem(ItemIdEnum.TiLi, 2, ItemIdEnum.JinBi, EnumUIType.GunStorePagePanel));
        // 3 added and 2 used leaves 1, so a second request for 2 fails; the restart shows the 1
        // was stored in PlayerPrefs.
        Assert.False(Payment.Instance.UseItem(ItemIdEnum.TiLi, 2, ItemIdEnum.JinBi, EnumUIType.GunStorePagePanel));
        Assert.Contains("GMGSDK SendConsumeLog buy=True num=2 item=3 for=2 path=12", Host.Log);

        Restart();
        Assert.Equal(1, Payment.Instance.GetItem(ItemIdEnum.TiLi));
    }

    [Fact]
    public void TheLogWriterWritesEachLevelAsItsKindOfLine()
    {
        LogWriter writer = new LogWriter();
        writer.WriteLog("loaded", E_LogLevel.INFO, true);
        writer.WriteLog("slow", E_LogLevel.WARNING, true);
        writer.WriteLog("broken", E_LogLevel.CRITICAL, true);
        writer.WriteLog("hidden", E_LogLevel.ERROR, false);

        // INFO is written plain, WARNING gets "Warning: ", CRITICAL gets "Error: ", and a false
        // flag writes nothing, so these are the last three lines.
        Assert.Equal(new[] { "loaded", "Warning: slow", "Error: broken" }, Host.Log.GetRange(Host.Log.Count - 3, 3));
        Assert.DoesNotContain("Error: hidden", Host.Log);
    }

    [Fact]
    public void TheSharedBehaviourOutlivesSceneLoadsUntilTheApplicationQuits()
    {
        CoroutineController shared = CoroutineController.mInstance;
        Assert.Same(shared, CoroutineController.mInstance);
        bool ran = false;
        shared.StartCoroutine(After(1f, () => ran = true));

        SceneManager.LoadScene("Clear");
        Host.Wait(1.5f);
        Assert.True(ran);
        // Unity's bool conversion is false for a destroyed object, so this shows the instance
        // survived loading the Clear scene.
        Assert.True(shared);
        Assert.Equal("DDOLGameObject", shared.name);

        Application.Quit();
        // After quitting, the property hands out a new instance instead of the old one.
        Assert.NotSame(shared, CoroutineController.mInstance);
    }

    static IEnumerator After(float seconds, System.Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}

public class SdkDemoTests : GameTest
{
    [Fact]
    public void EachDemoButtonAsksTheSdkAndPrintsTheAnswer()
    {
        Program.Boot("Testing");
        Host.Frame();
        // The demo buttons are clones of one template, picked here by index 0, 6 and 10; each
        // answer is printed as a log line.
        Host.Click(Host.Find("rlButtons/btnTemplate(Clone)", 0));
        Host.Click(Host.Find("rlButtons/btnTemplate(Clone)", 6));
        Host.Click(Host.Find("rlButtons/btnTemplate(Clone)", 10));

        Assert.Contains("Error: 昵称:Player", Host.Log);
        Assert.Contains("GMGSDK DoCharge 1 item 100: unpaid", Host.Log);
        Assert.Contains("Error: Vedio 播放成功", Host.Log);
    }
}
