/*
 * Keeps one shared table of goods keyed by integer id. The table is created empty in Init, which
 * the Singleton base constructor calls when mInstance is first read. A good is added under its own
 * mItemId or an explicit key, read back with a typed cast, and removed. UseGood passes a count on
 * to the stored good's own UseGood method.
 */
using System.Collections.Generic;

using UnityEngine;

public class GoodManager:Singleton<GoodManager>
{
    public Dictionary<int, BaseGood> dicGoods;              //store all items

    public override void Init()
    {
        dicGoods = new Dictionary<int, BaseGood>();
    }

    #region get method
    /// <summary>
    /// Returns null when the id is missing, and also when the stored good is not a T, because the
    /// as cast yields null rather than throwing.
    /// </summary>
    public T Get<T>(int itemId) where T : BaseGood
    {
        if (dicGoods.ContainsKey(itemId))
        {
            return dicGoods[itemId] as T;
        }
        else
            return null;
    }
    #endregion

    #region register some good buy id,test

        //a combo way to add good,
        //add good with goodBase default good id
    public void AddGood(BaseGood baseGood)
    {
        AddGood(baseGood.mItemId, baseGood);
    }
        //add good with good id
    public void AddGood(int key, BaseGood baseGood)
    {
        // A key already present keeps its first good, and the later one is silently dropped rather
        // than replacing it or throwing.
        if (!dicGoods.ContainsKey(key))
        {
            dicGoods.Add(key, baseGood);
        }
    }
    #endregion

    #region unRegister some good buy id

        //a combo way to remove good,
        //remove good with goodBase default good id
    public void RemoveGood(BaseGood baseGood)
    {
        RemoveGood(baseGood.mItemId);
    }
        //remove good with good id
    public void RemoveGood(int key)
    {
        if (dicGoods.ContainsKey(key))
        {
            dicGoods.Remove(key);
        }
    }
    #endregion

    //execute behaviour of use goods
    public void UseGood(int key,int count)
    {
        // An unknown key only logs a message: nothing is thrown and no good is used.
        if (dicGoods.ContainsKey(key))
        {
            BaseGood baseGood = dicGoods[key];
            baseGood.UseGood(count);
        }
        else
        {
            DebugUtil.Debug("There is no the good ,key:"+key, true);
        }
    }
}
