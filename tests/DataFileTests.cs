/*
 * Checks the game data read from files: the rows in ConfigData, how ReadXML fills a row type from
 * XML attributes, localization lookups, and the reuse of pooled effect objects.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataFileTests : GameTest
{
    [Fact]
    public void ConfigDataHoldsEveryRowTheScreensIndex()
    {
        ConfigData config = ConfigData.Instance();
        // OrderBy makes the key check independent of dictionary order: role rows must be exactly 0
        // to 12, guns 0 to 11 exactly 0 to 8, and gun 12 0 to 12.
        Assert.Equal(Enumerable.Range(0, 13), config.roleConfigData[0].Keys.OrderBy(k => k));
        Assert.Equal(8, config.roleConfigData[0].Values.Max(h => h.life));
        for (int gun = 0; gun < 12; gun++)
            Assert.Equal(Enumerable.Range(0, 9), config.gunConfigData[gun].Keys.OrderBy(k => k));
        Assert.Equal(Enumerable.Range(0, 13), config.gunConfigData[12].Keys.OrderBy(k => k));
        foreach (MonsterId id in Enum.GetValues(typeof(MonsterId)))
            Assert.True(config.enemyConfigdata[(int)id].ContainsKey(1));
        Assert.True(config.enemyConfigdata[(int)MonsterId.Boss0][1].shieldValue > 0);
        Assert.True(config.gunConfigData[1][1].costCoin > config.gunConfigData[1][0].costCoin);
    }

    [Fact]
    public void ReadXmlConvertsAttributesToFieldTypesAndIgnoresUnknownOnes()
    {
        string dir = Path.Combine(Path.GetTempPath(), "res-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // The resources path points at a fresh temp folder holding one row; colour matches no
        // Gun_Data field, so name stays null, and the finally block restores the path and culture.
        File.WriteAllText(Path.Combine(dir, "Guns.xml"), "<r><row id=\"3\" headDamage=\"2.5\" colour=\"red\" /></r>");
        string old = Host.ResourcesPath;
        CultureInfo culture = CultureInfo.CurrentCulture;
        Host.ResourcesPath = dir;
        try
        {
            Gun_Data row = ReadXML<Gun_Data>.ReadElements("Guns").Single();
            Assert.Equal(3, row.id);
            Assert.Equal(2.5f, row.headDamage);
            Assert.Null(row.name);

            // Under de-DE the decimal separator is a comma, so reading 2.5 again here shows that
            // parsing does not follow the current culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(2.5f, ReadXML<Gun_Data>.ReadElements("Guns").Single().headDamage);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
            Host.ResourcesPath = old;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void LocalizationAnswersAKeyAndNullForAnUnknownOne()
    {
        Assert.Equal("Get Award", LocalizationManager.GetInstance.GetValue("GetAward"));
        Assert.Null(LocalizationManager.GetInstance.GetValue("NoSuchKey"));
    }

    [Fact]
    public void ThePoolHandsOutAPrefabFromItsListAndTakesItBack()
    {
        GameObject effect = GameManager.instance.bulletHoleEffect;
        Transform first = ResourcePool.Instance.Spawn(effect, Vector3.one, Quaternion.identity);
        Assert.True(first.gameObject.activeSelf);
        Assert.Equal("Effect/bulletHoleEffect", first.parent.name);
        Assert.Equal(Vector3.one, first.position);

        // Deactivating the instance hands it back to the pool: the next Spawn must return that
        // same transform, not a new one.
        first.gameObject.SetActive(false);
        Assert.Same(first, ResourcePool.Instance.Spawn(effect, Vector3.zero, Quaternion.identity));
    }
}
