/*
 * Covers the gun store reached from gun select: tab switching, buying with gold or diamonds, the
 * shortage popup, the lock on a turntable gun, equipping into a slot, and closing the award popup.
 * Results are read from DataManager's save. Where a test calls Restart, they are read after
 * booting again on the same PlayerPrefs, so they must have been stored.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GunStoreTests : GameTest
{
    /// <summary>
    /// The path of the first card on GunsPage1, the second tab's page, which the tests use as gun
    /// 1's card.
    /// </summary>
    const string Card1 = "GunStorePagePanel/GunsPage1/content/Gun1/";

    public GunStoreTests()
    {
        SkipTutorial();
        OpenGunSelect();
    }

    /// <summary>
    /// Reads a gun's saved ownership entry directly, so tests can set isHave or isUse without going
    /// through the store.
    /// </summary>
    static DataManager.HaveGun Gun(int id) { return DataManager.Instance._savePlayers.haveGuns[id]; }

    /// <summary>
    /// Returns the open store's card for a gun id, or null if no card matches; it throws a null
    /// reference if the store is closed.
    /// </summary>
    static GunInfo Card(int id)
    {
        foreach (GunInfo card in UIManager.Instance.GetUIObject(EnumUIType.GunStorePagePanel).GetComponent<GunStorePagePanel>().guns)
            if (card.gunId == id) return card;
        return null;
    }

    [Fact]
    public void ATabShowsItsPageAndIsMarked()
    {
        Click("TopPanel/StoreBtn");
        Click("GunStorePagePanel/SGBtn");
        var store = UIManager.Instance.GetUIObject(EnumUIType.GunStorePagePanel).GetComponent<GunStorePagePanel>();
        // Only the page of the pressed tab, index 1 of three, is active, and only its button shows
        // the tabOn sprite.
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(store.GunsPage, p => p.activeSelf));
        Assert.Equal("tabOn", store.gunBtns[1].GetComponent<Image>().sprite.name);
        Assert.Equal("tabOff", store.gunBtns[0].GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void BuyingWithGoldTakesThePriceAndTheGunIsKept()
    {
        Click("TopPanel/StoreBtn");
        Click("GunStorePagePanel/SGBtn");
        Click(Card1 + "gunGoldBuy");

        // 2000 gold in a new save, less the card's 1500, leaves 500. After Restart, both the owned
        // gun and the 500 gold must come back from storage.
        Assert.Equal(2000 - 1500, DataManager.Instance.GetGoldNum());
        Assert.True(IsOpen(EnumUIType.AwardPagePanel));
        Assert.Equal(AwardType.GetGun, DataManager.Instance.awardtype);
        Assert.Equal(1, DataManager.Instance.gunsp);
        Restart();
        Assert.True(Gun(1).isHave);
        Assert.Equal(500, DataManager.Instance.GetGoldNum());
    }

    [Fact]
    public void BuyingWithTooLittleGoldOpensTheShortagePopupAndTakesNothing()
    {
        Click("TopPanel/StoreBtn");
        Click("GunStorePagePanel/ARBtn");
        Click("GunStorePagePanel/GunsPage0/content/Gun3/gunGoldBuy");

        // Gun 3 costs more than the 2000 held, so the shortage popup opens on its gold tab
        // (goldAndDiamond 1), and neither the gold nor ownership changes.
        Assert.True(IsOpen(EnumUIType.GoldLackPagePanel));
        Assert.Equal(1, DataManager.Instance.goldAndDiamond);
        Assert.Equal(2000, DataManager.Instance.GetGoldNum());
        Assert.False(Gun(3).isHave);
    }

    [Fact]
    public void BuyingWithDiamondsTakesTheirPrice()
    {
        Click("TopPanel/StoreBtn");
        Click("GunStorePagePanel/SGBtn");
        Click(Card1 + "gunDiamondBuy");

        // 50 diamonds less 30 leaves 20. Gun 4 then cannot be bought, so the popup opens on the
        // diamond tab (2).
        Assert.Equal(50 - 30, DataManager.Instance.GetDiamondNum());
        Assert.True(Gun(1).isHave);

        Click("GunStorePagePanel/GunsPage1/content/Gun4/gunDiamondBuy");
        Assert.Equal(2, DataManager.Instance.goldAndDiamond);
        Assert.False(Gun(4).isHave);
    }

    [Fact]
    public void ATurntableGunsLockLeadsToTheTurntable()
    {
        Click("TopPanel/StoreBtn");
        Click("GunStorePagePanel/HGBtn");
        // The lock on a turntable gun leaves the store for the turntable. Escape from there
        // returns to gun select, not to the store.
        Click("GunStorePagePanel/GunsPage2/content/Gun10/gunGoldBuyClock");

        Assert.True(IsOpen(EnumUIType.TurntablePanel));
        Assert.False(IsOpen(EnumUIType.GunStorePagePanel));
        Assert.False(Gun(10).isHave);
        Key(KeyCode.Escape);
        Assert.True(IsOpen(EnumUIType.SelectGunPanel));
    }

    [Fact]
    public void EquippingPutsTheGunIntoTheChosenSlotAndFreesTheOldOne()
    {
        Gun(1).isHave = true;
        Gun(4).isHave = true;
        Click("TopPanel/StoreBtn");
        Click("GunStorePagePanel/SGBtn");

        // With both slots usable, gunUse opens the gunLanObj slot picker. gunLan1 puts gun 1 in
        // the first slot and frees gun 0, and gunLan2 puts gun 4 in the second slot; Restart then
        // shows that {1, 4} was saved.
        Click(Card1 + "gunUse");
        Click("GunStorePagePanel/gunLanObj/gunLan1");
        Assert.Equal(1, DataManager.Instance._savePlayers.selectGunIs[0]);
        Assert.False(Gun(0).isUse);
        Assert.True(Card(1).equipped.activeSelf);

        Click("GunStorePagePanel/GunsPage1/content/Gun4/gunUse");
        Click("GunStorePagePanel/gunLanObj/gunLan2");
        Restart();
        Assert.Equal(new[] { 1, 4 }, DataManager.Instance._savePlayers.selectGunIs);
        Assert.True(Gun(1).isUse && Gun(4).isUse && !Gun(0).isUse);
    }

    [Fact]
    public void FromAnEmptySlotTheGunGoesStraightIntoIt()
    {
        Gun(1).isHave = true;
        // Entering through the empty second slot makes gunUse skip the picker and fill slot 1
        // directly, giving {0, 1}.
        Click("SelecetGunPanel/hrGunBtn");
        Click("GunStorePagePanel/SGBtn");
        Click(Card1 + "gunUse");

        Assert.False(UIManager.Instance.GetUIObject(EnumUIType.GunStorePagePanel).GetComponent<GunStorePagePanel>().gunLanObj.activeSelf);
        Assert.Equal(new[] { 0, 1 }, DataManager.Instance._savePlayers.selectGunIs);
        Assert.True(Card(1).equipped.activeSelf);
    }

    [Fact]
    public void TheAwardPopupClosesBackToTheStore()
    {
        Click("TopPanel/StoreBtn");
        Click("GunStorePagePanel/SGBtn");
        Click(Card1 + "gunGoldBuy");
        Assert.Equal("Purchase Succeeds", Find("AwardPagePanel/titleText").GetComponent<Text>().text);

        // Escape closes the award popup, and the store is the last entry in the uiPanels list
        // again.
        Key(KeyCode.Escape);

        Assert.False(IsOpen(EnumUIType.AwardPagePanel));
        Assert.True(IsOpen(EnumUIType.GunStorePagePanel));
        Assert.Equal(EnumUIType.GunStorePagePanel, DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
}
