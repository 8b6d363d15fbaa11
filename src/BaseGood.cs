/*
 * Base data for a shop item, holding its id, type, icon, price and level cap. UseGood and AddGood
 * are virtual and empty here, so derived goods supply the behaviour.
 */
using UnityEngine;

public class BaseGood 
{
    public GoodType type;
    int itemId;
    public string IconName;
    int price;   //价格
    int level;//当前等级
    int maxLevel; //最高等级

    public BaseGood(int itemId)
    {
        mItemId = itemId;
    }
    /// <summary>
    /// Leaves mItemId at 0.
    /// </summary>
    public BaseGood() { }
    /// <summary>
    /// 物品id
    /// </summary>
    public int mItemId
    {
        get { return itemId; }
        private set { itemId = value; }
    }

    /// <summary>价格</summary>
    public int mPrice { get { return price; } }

    /// <summary>当前等级</summary>
    public int mLevel
    {
        get { return level; }
        // The value is not checked against mMaxLevel, so callers keep it in range.
        set { level = value; }
    }

    /// <summary>最高等级</summary>
    public int mMaxLevel { get { return maxLevel; } }

    /// <summary>使用物品</summary>
    public virtual void UseGood(int count)
    {

    }

    /// <summary>添加物品</summary>
    public virtual void AddGood(int count)
    {

    }

}
