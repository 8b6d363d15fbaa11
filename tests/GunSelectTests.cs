/*
 * Drives the gun select screen by clicks, key presses and a drag, for a player past the tutorial:
 * the purse in the top bar, the two gun slots and their swap, the task list tabs, turning the role
 * model, and the top bar's shortcuts to the shop and the store. Each test checks which screens
 * UIManager reports open and what DataManager holds after the input.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GunSelectTests : GameTest
{
    /// <summary>
    /// Each test starts as a player who has finished the tutorial; any test that calls Restart must
    /// call SkipTutorial again.
    /// </summary>
    public GunSelectTests()
    {
        SkipTutorial();
    }

    /// <summary>
    /// Reads the text of a named child of the top bar, such as gold or diamond; it throws a null
    /// reference if the bar is not open.
    /// </summary>
    static string TopText(string name)
    {
        return UIManager.Instance.GetUIObject(EnumUIType.Top).transform.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void StartOpensTheGunSelectWithBothBarsShowingTheSavedPurse()
    {
        // The purse is saved, and Restart then boots again on the same prefs, so the bar's 1234
        // and 77 can only come from saved data.
        DataManager.Instance.SetGoleNum(1234);
        DataManager.Instance.SetDiamondNum(77);
        Restart();
        SkipTutorial();

        OpenGunSelect();

        Assert.True(IsOpen(EnumUIType.SelectGunPanel) && IsOpen(EnumUIType.Top) && IsOpen(EnumUIType.Underframe));
        Assert.False(IsOpen(EnumUIType.PanelMain));
        Assert.Equal("1234", TopText("gold"));
        Assert.Equal("77", TopText("diamond"));
    }

    [Fact]
    public void AFilledSlotOpensTheUpgradeAndAnEmptyOneTheStore()
    {
        OpenGunSelect();
        // gunLan records the pressed slot: 0 for the first, which holds a gun and opens the
        // upgrade screen, and 1 for the second, which is empty in a new save and opens the store.
        Click("SelecetGunPanel/arGunBtn");
        Assert.Equal(0, DataManager.Instance._savePlayers.gunLan);
        Assert.True(IsOpen(EnumUIType.GunUpgradePanel));

        Key(KeyCode.Escape);
        Click("SelecetGunPanel/hrGunBtn");
        Assert.Equal(1, DataManager.Instance._savePlayers.gunLan);
        Assert.True(IsOpen(EnumUIType.GunStorePagePanel));
        Assert.False(IsOpen(EnumUIType.GunUpgradePanel));
    }

    [Fact]
    public void ChangeShowsOnlyWithTwoGunsAndSwapsTheSlots()
    {
        OpenGunSelect();
        var panel = UIManager.Instance.GetUIObject(EnumUIType.SelectGunPanel).GetComponent<SelecetGunPanel>();
        Assert.False(panel.gunImg2.gameObject.activeSelf);
        Assert.Null(Host.Find("gunImg2/changeBtn"));

        // A second owned gun is put into slot 1, and one frame lets the panel show gunImg2 and its
        // change button before the click.
        DataManager.Instance._savePlayers.haveGuns[1].isHave = true;
        DataManager.Instance._savePlayers.selectGunIs[1] = 1;
        Host.Frame();
        Click("SelecetGunPanel/gunImg2/changeBtn");

        // Swapping turns the slots {0, 1} into {1, 0}, and the slot sprites follow as gun1 and
        // gun0.
        Assert.Equal(new[] { 1, 0 }, DataManager.Instance._savePlayers.selectGunIs);
        Assert.Equal("gun1", panel.gunImg1.sprite.name);
        Assert.Equal("gun0", panel.gunImg2.sprite.name);
    }

    [Fact]
    public void TheTaskScreenListsFinishedAndUnfinishedTasks()
    {
        OpenGunSelect();
        // The task screen opens on unfinished tasks; achievedBtn lists only finished ones, here
        // Task1 "Pass level 1", and unachieveBtn switches back.
        Click("SelecetGunPanel/taskBtn");
        Assert.NotNull(Host.Find("TaskPanel/Task2"));
        Assert.Null(Host.Find("TaskPanel/Task1"));

        Click("TaskPanel/achievedBtn");
        Assert.Equal("Pass level 1", Find("TaskPanel/Task1").GetComponent<Text>().text);
        Assert.Null(Host.Find("TaskPanel/Task2"));
        Assert.Null(Host.Find("TaskPanel/Task3"));

        Click("TaskPanel/unachieveBtn");
        Assert.NotNull(Host.Find("TaskPanel/Task3"));
        Assert.Null(Host.Find("TaskPanel/Task1"));
        Click("TaskPanel/backBtn");
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Assert.False(IsOpen(EnumUIType.TaskPanel));
    }

    [Fact]
    public void DraggingTurnsTheRole()
    {
        OpenGunSelect();
        Transform role = UIManager.Instance.GetUIObject(EnumUIType.SelectGunPanel).GetComponent<SelecetGunPanel>().role;

        Host.Drag(Find("SelecetGunPanel/slideEventTrigger"), 40, 0);

        // 340 is -20 wrapped into the 0 to 360 range that eulerAngles reports, compared to one
        // decimal place.
        Assert.Equal(340f, role.eulerAngles.y, 1);
    }

    [Fact]
    public void TheTopBarsPurseButtonsOpenTheShopOnTheirTab()
    {
        OpenGunSelect();
        // goldAndDiamond records the chosen tab, 1 for gold and 2 for diamonds. Escape closes the
        // shop between the two clicks, so the panel is looked up again.
        Click("TopPanel/goldBtn");
        var shop = UIManager.Instance.GetUIObject(EnumUIType.GoldAndDiamondShopPanel).GetComponent<GoldAndDiamondShopPanel>();
        Assert.Equal(1, DataManager.Instance.goldAndDiamond);
        Assert.True(shop.goldPage.activeSelf && !shop.diamondPage.activeSelf);

        Key(KeyCode.Escape);
        Click("TopPanel/DiamondBtn");
        shop = UIManager.Instance.GetUIObject(EnumUIType.GoldAndDiamondShopPanel).GetComponent<GoldAndDiamondShopPanel>();
        Assert.Equal(2, DataManager.Instance.goldAndDiamond);
        Assert.True(shop.diamondPage.activeSelf && !shop.goldPage.activeSelf);
    }

    [Fact]
    public void TheTopBarsStoreButtonOpensTheStoreAndComesBack()
    {
        OpenGunSelect();
        // isShowLanPag is expected to be set when the store is entered from the top bar. Going
        // back must show the bar's StoreBtn and RoleHeadAndLV again.
        Click("TopPanel/StoreBtn");
        Assert.True(IsOpen(EnumUIType.GunStorePagePanel));
        Assert.True(DataManager.Instance.isShowLanPag);

        Click("GunStorePagePanel/backBtn");
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
        Assert.True(Find("TopPanel/StoreBtn").activeInHierarchy);
        Assert.True(Find("TopPanel/RoleHeadAndLV").activeInHierarchy);
    }
}
