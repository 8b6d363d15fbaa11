/*
 * Plain record classes for rows of the configuration tables. ConfigData groups hero, monster and
 * gun rows by id and level, and stage produce rows by id and stars. Item and gift rows are keyed
 * by id alone, and ItemList holds entries parsed from a produce string.
 */
using UnityEngine;


public class Hero_Data
{

    public int id;

    public int level;

    public int life;

    public int levelLimit;

    public int costCoin;

    public int costDaimond;

    public int Skill0UnLock;

    public int Skill1UnLock;

    public int HpAdd;
}

public class Monster_Data
{
    public int id;

    public string name;

    public int level;

    public int life;

    public int atk;

    public int shieldValue;

    public int levelLimit;
}

public class Item_Data
{
    public int id;
    public string name;

    public string classify;

    public int relatedIconID;
}

public class Gun_Data
{

    public int id;

    public string name;

    public int level;

    public int damage;

    public int bulletMaxNum;

    public int shrapnelNum;

    public float damageRadius;

    public float expAdd;

    public float atkAdd;

    public float shieldDamage;

    public int levelLimit;

    public int costCoin;

    public int costDiamond;

    public int relatedGunId;

    public int throughNum;

    public float headDamage;
}

public class StageProduce_Data
{
    public int id;
    public int stageMode;
    public int stars;
    public int level;
    public string produces;

    public string produces2;

}

public class GiftData
{
    public int id;

    public string name;

    public string awards;
}

/// <summary>
/// ConfigData.GetItemList fills this from one comma-separated entry, in the order id, name, minNum,
/// maxNum, achiveRate.
/// </summary>
public class ItemList
{
    public int id;

    public string name;

    public int minNum;

    public int maxNum;

    public float achiveRate;
}
