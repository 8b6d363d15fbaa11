/*
 * Exercises gun, skin and role upgrades from the gun select screen with the tutorial skipped.
 * Costs come from ConfigData rows indexed by id, then level. Levels and balances are read back
 * through DataManager and the saved player data, and Restart checks what was stored. Upgrade
 * clicks are a second apart where both must count, and the shortage popup records which currency
 * was short in goldAndDiamond.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpgradeTests : GameTest
{
    public UpgradeTests()
    {
        SkipTutorial();
        OpenGunSelect();
    }

    static DataManager Data { get { return DataManager.Instance; } }
    /// <summary>
    /// Saved state of the gun with this id, the entry the upgrade panel changes.
    /// </summary>
    static DataManager.HaveGun Gun(int id) { return Data._savePlayers.haveGuns[id]; }
    /// <summary>
    /// Config row for a gun at a level; the row for level 0 holds the cost of going from 0 to 1.
    /// </summary>
    static Gun_Data GunRow(int id, int level) { return ConfigData.Instance().gunConfigData[id][level]; }

    [Fact]
    public void AGunUpgradeTakesItsCostOnceASecondAndIsKept()
    {
        Data.SetGoleNum(100000);
        Click("SelecetGunPanel/arGunBtn");
        Click("GunUpgradePanel/upgradeBtn");
        Click("GunUpgradePanel/upgradeBtn");

        // The second immediate click is ignored: level 1, with row 0's cost taken once.
        Assert.Equal(1, Gun(0).gunLevel);
        Assert.Equal(100000 - GunRow(0, 0).costCoin, Data.GetGoldNum());
        Assert.Equal("1", Find("GunUpgradePanel/gunLV").GetComponent<Text>().text);
        Assert.Equal(GunRow(0, 1).damage.ToString(), Find("GunUpgradePanel/gunDemage").GetComponent<Text>().text);

        Host.Wait(1f);
        // After one second the next click counts, giving level 2 after the restart.
        Click("GunUpgradePanel/upgradeBtn");
        Restart();
        Assert.Equal(2, Gun(0).gunLevel);
    }

    [Fact]
    public void AGunUpgradeShortOfGoldOrDiamondsOpensTheShortagePopup()
    {
        Data.SetGoleNum(10);
        Click("SelecetGunPanel/arGunBtn");
        Click("GunUpgradePanel/upgradeBtn");
        Assert.True(IsOpen(EnumUIType.GoldLackPagePanel));
        // Short of gold, the popup records 1 and the level stays 0.
        Assert.Equal(1, Data.goldAndDiamond);
        Assert.Equal(0, Gun(0).gunLevel);

        Key(KeyCode.Escape);
        Gun(0).gunLevel = 5;
        Data.SetGoleNum(100000);
        Data.SetDiamondNum(0);
        Host.Wait(1f);
        // At level 5 the cost is in diamonds; with 0 diamonds the popup records 2, and the level
        // and gold stay as they were.
        Click("GunUpgradePanel/upgradeBtn");
        Assert.Equal(2, Data.goldAndDiamond);
        Assert.Equal(5, Gun(0).gunLevel);
        Assert.Equal(100000, Data.GetGoldNum());
    }

    [Fact]
    public void AGunAtTheTopLevelIsNotUpgraded()
    {
        Gun(0).gunLevel = 8;
        Data.SetGoleNum(100000);
        Data.SetDiamondNum(1000);
        Click("SelecetGunPanel/arGunBtn");
        Click("GunUpgradePanel/upgradeBtn");
        // Level 8 is the top: nothing is taken and the price text reads "Full".
        Assert.Equal(8, Gun(0).gunLevel);
        Assert.Equal(100000, Data.GetGoldNum());
        Assert.Equal("Full", Find("GunUpgradePanel/payNum").GetComponent<Text>().text);
    }

    [Fact]
    public void ASkinIsBoughtThenUsed()
    {
        Data.SetDiamondNum(500);
        Click("SelecetGunPanel/arGunBtn");
        Click("GunUpgradePanel/skinBtn");
        // The starting skin shows no buy button; the next one costs 80, so 500 − 80 = 420 and its
        // ownership is stored in PlayerPrefs.
        Assert.Null(Host.Find("GunSkinPanel/buyBtn"));
        Click("GunSkinPanel/rightBtn");
        Assert.Equal("80", Find("GunSkinPanel/payNum").GetComponent<Text>().text);

        Click("GunSkinPanel/buyBtn");
        Assert.Equal(420, Data.GetDiamondNum());
        Assert.Equal(1, PlayerPrefs.GetInt("gunmaterials0guns4ishave"));

        Click("GunSkinPanel/useBtn");
        Assert.True(IsOpen(EnumUIType.GunUpgradePanel));
        Restart();
        Assert.Equal(4, Gun(0).mateIndex);
    }

    [Fact]
    public void ARoleUpgradeRaisesTheLevelAndTheGatlingFollowsIt()
    {
        Data.SetGoleNum(100000);
        Data.SetRoleLV(2);
        Click("SelecetGunPanel/roleUpgrade");
        Click("Roleupgrade/upgradeBtn");

        Hero_Data row = ConfigData.Instance().roleConfigData[0][3];
        Assert.Equal(3, Data.GetRoleLv());
        // Going from 2 to 3 takes row 2's gold, and the life shown comes from row 3.
        Assert.Equal(100000 - ConfigData.Instance().roleConfigData[0][2].costCoin, Data.GetGoldNum());
        Assert.Equal(row.life.ToString(), Find("Roleupgrade/beforLife").GetComponent<Text>().text);
        // Gun 12's level is set to the new role level, and both are kept after the restart.
        Assert.Equal(3, Gun(12).gunLevel);
        Restart();
        Assert.Equal(3, DataManager.Instance.GetRoleLv());
        Assert.Equal(3, DataManager.Instance._savePlayers.haveGuns[12].gunLevel);
    }

    [Fact]
    public void AnUpgradeTakesOnlyThePriceItShows()
    {
        Data.SetGoleNum(0);
        Data.SetRoleLV(6);
        Click("SelecetGunPanel/roleUpgrade");
        // At role level 6 the shown price is 10, taken from diamonds: 50 → 40, while gold stays 0.
        Assert.Equal("10", Find("Roleupgrade/PayNum").GetComponent<Text>().text);
        Click("Roleupgrade/upgradeBtn");
        Assert.Equal(7, Data.GetRoleLv());
        Assert.Equal(40, Data.GetDiamondNum());

        Key(KeyCode.Escape);
        Gun(0).gunLevel = 5;
        Click("SelecetGunPanel/arGunBtn");
        Assert.Equal("5", Find("GunUpgradePanel/payNum").GetComponent<Text>().text);
        // Gun level 5 shows a price of 5 and takes 5 diamonds: 40 → 35.
        Click("GunUpgradePanel/upgradeBtn");
        Assert.Equal(6, Gun(0).gunLevel);
        Assert.Equal(35, Data.GetDiamondNum());
        Assert.Equal(0, Data.GetGoldNum());
    }

    [Fact]
    public void ARoleUpgradeShortOfGoldOrAtTheTopChangesNothing()
    {
        Data.SetGoleNum(0);
        Click("SelecetGunPanel/roleUpgrade");
        Click("Roleupgrade/upgradeBtn");
        Assert.True(IsOpen(EnumUIType.GoldLackPagePanel));
        Assert.Equal(0, Data.GetRoleLv());

        Key(KeyCode.Escape);
        // The first back key closes the popup, the second the role panel.
        Key(KeyCode.Escape);
        Data.SetRoleLV(12);
        Data.SetGoleNum(100000);
        Click("SelecetGunPanel/roleUpgrade");
        Click("Roleupgrade/upgradeBtn");
        // At level 12 nothing happens: no upLife object appears, and the level and gold are
        // unchanged.
        Assert.Null(Host.Find("upLife"));
        Assert.Equal(12, Data.GetRoleLv());
        Assert.Equal(100000, Data.GetGoldNum());
    }

    [Fact]
    public void TheChangeButtonOpensTheStoreForThatSlot()
    {
        Click("SelecetGunPanel/arGunBtn");
        Click("GunUpgradePanel/changeBtn");
        Assert.True(IsOpen(EnumUIType.GunStorePagePanel));
        // Opened from the upgrade panel, the store leaves isShowLanPag false, and its back button
        // returns to the upgrade panel.
        Assert.False(Data.isShowLanPag);

        Click("GunStorePagePanel/backBtn");
        Assert.True(IsOpen(EnumUIType.GunUpgradePanel));
    }
}
