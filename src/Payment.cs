/*
 * Wraps the item store and the GMGSDK charge and logging calls. StartBuyItem raises DataManager's
 * paying flag and passes DoCharge a charge id looked up by item type in
 * DataManager.Instance.PayConfigItems. UseItem logs the consumption and then spends through
 * ItemManager.
 */
using UnityEngine;

public class Payment
{
    static Payment mInstance = null;

    public static Payment Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new Payment();
            return mInstance;
        }
    }

    /// <summary>
    /// itemFor and consumePath are passed to DoCharge as ints, along with buyBack, without being
    /// changed.
    /// </summary>
    public void StartBuyItem(ItemIdEnum itemId, ItemIdEnum itemFor, int consumePath, System.Action<bool> buyBack)
    {
        DataManager.Instance.isPaying = true;
        GMGSDK.DoCharge(GetPayConfigCid(itemId), true, (int)itemFor, consumePath, buyBack);
    }

    public void AddItem(ItemIdEnum itemId, int num)
    {
        ItemManager.Instance.AddItem(itemId, num);
    }

    public bool UseItem(ItemIdEnum itemId, int num,ItemIdEnum forItemId,EnumUIType panelType)
    {
        // The consume log goes out before the spend is tried, so it is sent even when UseItem
        // returns false for a count that is too low.
        GMGSDK.SendConsumeLog(true, num, (int)itemId, (int)forItemId, (int)panelType);
        return ItemManager.Instance.UseItem(itemId, num);
    }
    public int GetItem(ItemIdEnum itemId)
    {
        return ItemManager.Instance.GetItem(itemId);
    }

    /// <summary>
    /// Linear scan that returns the chargId of the first entry whose itemType matches, or 0 when
    /// none matches.
    /// </summary>
    public int GetPayConfigCid(ItemIdEnum itemId)
    {
        for (int i = 0; i < DataManager.Instance.PayConfigItems.Length; i++)
        {
            if (itemId == DataManager.Instance.PayConfigItems[i].itemType)
            {
                return DataManager.Instance.PayConfigItems[i].chargId;
            }
        }
        return 0;
    }
    /// <summary>
    /// Returns the first matching entry, or a default-constructed PayConfig when nothing matches.
    /// </summary>
    public PayConfig GetPayConfig(ItemIdEnum itemId)
    {
        PayConfig payConfig = new PayConfig();
        for (int i = 0; i < DataManager.Instance.PayConfigItems.Length; i++)
        {
            if (itemId == DataManager.Instance.PayConfigItems[i].itemType)
            {
                payConfig = DataManager.Instance.PayConfigItems[i];
                break;
            }
        }
        return payConfig;
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
