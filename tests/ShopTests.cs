/*
 * Covers the gold and diamond shop opened from the gun select screen: charges with and without
 * payment, the video gift that stops after five grants, the bottom bar's diamond video with its
 * watch count and cap, and leaving the shop. GMGSDK.paid decides whether a charge succeeds, and
 * balances start at 2000 gold and 50 diamonds.
 */
using System;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts past the tutorial on the gun
    /// select screen.
    /// </summary>
    public ShopTests()
    {
        SkipTutorial();
        OpenGunSelect();
    }

    static DataManager Data { get { return DataManager.Instance; } }

    [Fact]
    public void AnUnpaidPurchaseCreditsNothingAndFreesTheBackKey()
    {
        Click("TopPanel/goldBtn");
        Click("GoldAndDiamondShopPanel/goldPage/JinBi20000/btnBuy");

        Assert.Contains("GMGSDK DoCharge 1 item 2: unpaid", Host.Log);
        Assert.False(Data.isPaying);
        Assert.False(IsOpen(EnumUIType.AwardPagePanel));
        // Gold stays at its starting 2000, and the back key closes the shop again, showing the
        // paying state was cleared.
        Assert.Equal(2000, Data.GetGoldNum());
        Key(KeyCode.Escape);
        Assert.False(IsOpen(EnumUIType.GoldAndDiamondShopPanel));
    }

    [Fact]
    public void APaidPurchaseCreditsThePack()
    {
        GMGSDK.paid = true;
        Click("TopPanel/DiamondBtn");
        Click("GoldAndDiamondShopPanel/diamondPage/ZuanShi715/btnBuy");

        Assert.True(IsOpen(EnumUIType.AwardPagePanel));
        // The pack adds 715 to the starting 50, giving 765.
        Assert.Equal(50 + 715, Data.GetDiamondNum());
        Assert.False(Data.isPaying);
    }

    [Fact]
    public void TheShopsVideoGiftGrantsFiveTimesThenIsShaded()
    {
        Click("TopPanel/goldBtn");
        for (int i = 0; i < 6; i++)
        {
            Click("GoldAndDiamondShopPanel/goldPage/videoGoldBtn");
            if (IsOpen(EnumUIType.AwardPagePanel)) Key(KeyCode.Escape);
        }
        // Six clicks give five grants of 500: 2000 + 2500 = 4500; the sixth is refused and the
        // shade is shown.
        Assert.Equal(2000 + 5 * 500, Data.GetGoldNum());
        Assert.True(UIManager.Instance.GetUIObject(EnumUIType.GoldAndDiamondShopPanel).GetComponent<WatchVideoGetGift>().shadow2.activeSelf);

        Click("GoldAndDiamondShopPanel/backBtn");
        Click("TopPanel/goldBtn");
        // The shade is still there after reopening, so the grant count is kept outside the panel.
        Assert.True(UIManager.Instance.GetUIObject(EnumUIType.GoldAndDiamondShopPanel).GetComponent<WatchVideoGetGift>().shadow2.activeSelf);
        Click("GoldAndDiamondShopPanel/goldPage/videoGoldBtn");
        Assert.Equal(2000 + 5 * 500, Data.GetGoldNum());
    }

    [Fact]
    public void TheBottomBarsVideoGrantsDiamondsWithinTheDailyCap()
    {
        Click("UnderframePanel/videoBtn");
        // One video adds 20 to the starting 50 diamonds and records the watch count and time.
        Assert.Equal(70, Data.GetDiamondNum());
        Assert.Equal(1, PlayerPrefs.GetInt("WatchNum"));
        Assert.NotEqual("0", Data.GetLastWatchTime());

        Key(KeyCode.Escape);
        // The count is forced to the cap and read back; the next watch grants nothing and shows a
        // text panel that closes on its own within two seconds.
        Data.SetWatchNum(Data.ShopVideoShowCntConfig);
        Data.GetWatchNum();
        Click("UnderframePanel/videoBtn");
        Assert.Equal(70, Data.GetDiamondNum());
        Assert.True(IsOpen(EnumUIType.TextPanel));
        Host.Wait(2f);
        Assert.False(IsOpen(EnumUIType.TextPanel));
    }

    [Fact]
    public void BackFromTheShopReturnsWithTheBarsAsTheyWere()
    {
        Click("TopPanel/goldBtn");
        Assert.False(IsOpen(EnumUIType.Underframe));
        Click("GoldAndDiamondShopPanel/backBtn");

        Assert.True(IsOpen(EnumUIType.SelectGunPanel) && IsOpen(EnumUIType.Underframe));
        Assert.True(Find("TopPanel/StoreBtn").activeSelf && Find("TopPanel/RoleHeadAndLV").activeSelf);
    }
}
