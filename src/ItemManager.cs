/*
 * Item counts are kept in PlayerPrefs under the key "Item" followed by the enum's integer value,
 * and read with a default of 0. AddItem and UseItem both go through DealChangeItem, which turns
 * down a spend larger than the stored count and saves each accepted change straight away.
 */
using UnityEngine;

public class ItemManager
{
    static ItemManager mInstance = null;

    /// <summary>
    /// The shared instance is created on first access.
    /// </summary>
    public static ItemManager Instance
    {
        get
        {
            if (mInstance == null)
                mInstance = new ItemManager();
            return mInstance;
        }
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="itemId"></param>
    /// <returns></returns>
    public int GetItem(ItemIdEnum itemId)
    {
        return PlayerPrefs.GetInt("Item" + (int)itemId, 0);
    }

    /// <summary>
    /// 增加
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    public void AddItem(ItemIdEnum itemId, int num)
    {
        DealChangeItem((int)itemId, num);
    }

    /// <summary>
    /// 使用
    /// </summary>
    /// <param name="itemId"></param>
    /// <param name="num"></param>
    public bool UseItem(ItemIdEnum itemId, int num)
    {
        return DealChangeItem((int)itemId, -num);
    }


    private bool DealChangeItem(int itemId, int nums)
    {
        bool isSuccess = false;
        int old = PlayerPrefs.GetInt("Item" + itemId, 0);
        // A zero or positive delta is always applied. A negative delta is applied only when the
        // stored count covers it: old 3 with nums -5 fails and leaves 3, while old 5 with -5
        // stores 0.
        if (nums >= 0 || old >= -nums)
        {
            old += nums;
            PlayerPrefs.SetInt("Item" + itemId, old);
            // Each accepted change is flushed to disk at once.
            PlayerPrefs.Save();
            isSuccess = true;
        }
        return isSuccess;
    }
}
