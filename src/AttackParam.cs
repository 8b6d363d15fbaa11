/*
 * Carries the data of one hit: weapon index, damage, shield damage, head-shot flag, hit point, hit
 * count and a show interval. It starts from zeroed defaults and is filled through one setter per
 * field.
 */
using UnityEngine;

public class AttackParam
{
    //武器id

    public int gunI;

    public int hitCnt;

    /// <summary>
    /// 伤害
    /// </summary>
    public float damage;

    /// <summary>
    /// 护盾伤害
    /// </summary>
    public float shieldDamage;

    public bool isHeadShoot;

    public Vector3 hitPoint;

    public float showInterval;

    /// <summary>
    /// Each unset field reads as no damage, no head shot and a hit at the origin.
    /// </summary>
    public AttackParam()
    {
        gunI = 0;
        damage = 0;
        shieldDamage = 0;
        hitCnt = 0;
        isHeadShoot = false;
        hitPoint = Vector3.zero;
        showInterval = 0;
    }

    public void SetGunI(int id)
    {
        gunI = id;
    }

    public void SetDamage(float damage)
    {
        this.damage = damage;
    }
    public void SetShieldDamage(float damage)
    {
        this.shieldDamage = damage;
    }

    public void SetHeadShoot(bool isTrue)
    {
        this.isHeadShoot = isTrue;
    }

    public void SetHitPoint(Vector3 point)
    {
        this.hitPoint = point;
    }
   public void SetShowInterval(float tm)
    {
        showInterval = tm;
    }

    public void SetHitCnt(int cnt)
    {
        hitCnt = cnt;
    }
}
