/*
 * Hit handling for an enemy tied to an explosive box. Damage, death and hurt selection follow the
 * same path as the other hit-reacting enemy here, with hurt indices 0 to 5 and death indices 0 to
 * 6. When the enemy is dying and its box still stands, each hit also sends int.MaxValue damage to
 * the box. SetEnemyHurtType compares the new HurtType with the previous one to pick a hurt index,
 * alternating between paired variants on repeated light hits.
 */
using UnityEngine;
using System;

public class OilEnemy : NormalEnemy
{
    //属于那个油桶
    public OilBox curOilBox;
    /// <summary>
    /// Scratch value passed from CheckHurtType to SetEnemyHurtType.
    /// </summary>
    HurtType tempHurtType;
    //受击伤害
    public override void ReceiveAttack(AttackParam ap)
    {
        if (isDead)
        {
            return;
        }
        if (!isWillDead)
        {
            ReduceHp(ap);

            if (curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                SetDeadType(ap);
            }
            else
            {
                // Besides the common uninterruptible states, the oil-specific walk and idle states
                // and Climb also ignore hurt reactions.
                if (curState == EnemyState.Skill || curState == EnemyState.OilEnemyWalk || curState == EnemyState.Dead || curState == EnemyState.OilEnemyIdle
                   || curState == EnemyState.SpecialComeState || curState == EnemyState.WakeUp || curState == EnemyState.Climb)
                {
                    print("不能切受伤");
                }
                else
                {
                    CheckHurtType(ap);
                }
            }
        }
        //小怪会切受击状态
        base.ReceiveAttack(ap);
        //死亡后引爆炸药桶
        if (curOilBox.isDead == false && isWillDead)
        {
            // This check runs after the base call, so the box takes int.MaxValue damage on the
            // killing hit and on any later hit while it stands.
            curOilBox.ReceiveAttack(int.MaxValue);
        }
    }

    private void SetDeadType(AttackParam ap)
    {
        // Rapid weapons and the small grenade pick death index 4 to 6, and the grenade goes
        // through Destroy. Other weapons pick 0 to 3, since int Range excludes its upper bound.
        if (ap.gunI == (int)GunType.TwoGun || ap.gunI == (int)GunType.CaptureGun || ap.gunI == (int)GunType.KnifeGun || ap.gunI == (int)GunType.SmallGrenade)
        {
            curDeadI = UnityEngine.Random.Range(4, 7);
            ChangerEnemyState(EnemyState.Dead);
        }
        else if (ap.gunI == (int)GunType.Grenade)
        {
            ChangerEnemyState(EnemyState.Destroy);
        }
        else
        {
            curDeadI = UnityEngine.Random.Range(0, 4);
            ChangerEnemyState(EnemyState.Dead);
        }
    }

    private void CheckHurtType(AttackParam ap)
    {
        // Three or more rapid hits give HurtType3 on the head and HurtType2 otherwise. Fewer hits
        // give HurtType0 and set ap.showInterval to 0.5.
        if (ap.gunI == (int)GunType.TwoGun || ap.gunI == (int)GunType.CaptureGun || ap.gunI == (int)GunType.KnifeGun)
        {
            //如果连击大于两下 不随机
            if (ap.hitCnt >= 3)
            {
                if (ap.isHeadShoot)
                {
                    tempHurtType = HurtType.HurtType3;
                    hurtIntervalTm = 0;
                }
                else
                {
                    tempHurtType = HurtType.HurtType2;
                    hurtIntervalTm = 0;
                }
            }
            else
            {
                ap.showInterval = 0.5f;
                tempHurtType = HurtType.HurtType0;
            }
        }
        else if (ap.gunI == (int)GunType.SmallGrenade)
        {
            hurtIntervalTm = 0;
            if (ap.isHeadShoot)
            {
                tempHurtType = HurtType.HurtType3;
            }
            else
            {
                tempHurtType = HurtType.HurtType2;
            }
        }
        else
        {
            // The listed weapons give HurtType0; all others give HurtType1.
            if (ap.gunI == (int)GunType.Sword || ap.gunI == (int)GunType.Shotgun || ap.gunI == (int)GunType.AK47 || ap.gunI == (int)GunType.Sickle || ap.gunI == (int)GunType.Sicker)//喷火器,,三棱刃,辣椒水,弓箭,燃烧瓶
            {
                hurtIntervalTm = 1;
                tempHurtType = HurtType.HurtType0;
            }
            else
            {
                hurtIntervalTm = 0.5f;
                tempHurtType = HurtType.HurtType1;
            }
        }
        // The cooldown kept is ap.showInterval, which replaces the value set in the branches
        // above; for a short rapid burst it is the 0.5 set there.
        hurtIntervalTm = ap.showInterval;
        SetEnemyHurtType(tempHurtType);
    }

    public override void SetEnemyHurtType(HurtType type)
    {
        isCanChangeToHurt = true;
        // Index map: HurtType0 gives 0 or 1, HurtType1 gives 2 or 3, HurtType2 gives 4 and
        // HurtType3 gives 5. A repeat of the previous light type flips within its pair once the
        // cooldown has ended and keeps the index before that; a different light type picks at
        // random.
        switch (curHurtType)
        {
            case HurtType.HurtType0:
                // Example: with curHurtI 0, a new HurtType0 hit after the cooldown gives 1. Any
                // hit during Hurt is refused.
                if (curState != EnemyState.Hurt)
                {
                    if (type == HurtType.HurtType0)
                    {
                        if (curHurtIntervalTm <= 0)
                        {
                            if (curHurtI == 0)
                            {
                                curHurtI = 1;
                            }
                            else
                            {
                                curHurtI = 0;
                            }
                        }
                    }
                    else if (type == HurtType.HurtType1)
                    {
                        curHurtI = UnityEngine.Random.Range(2, 4);
                    }
                    else if (type == HurtType.HurtType2)
                    {
                        curHurtI = 4;
                    }
                    else if (type == HurtType.HurtType3)
                    {
                        curHurtI = 5;
                    }
                }
                else
                {
                    isCanChangeToHurt = false;
                }
                break;
            case HurtType.HurtType1:
                if (curState != EnemyState.Hurt)
                {
                    if (type == HurtType.HurtType0)
                    {
                        curHurtI = UnityEngine.Random.Range(0, 2);
                    }
                    else if (type == HurtType.HurtType1)
                    {
                        if (curHurtIntervalTm <= 0)
                        {
                            if (curHurtI == 2)
                            {
                                curHurtI = 3;
                            }
                            else
                            {
                                curHurtI = 2;
                            }
                        }
                    }
                    else if (type == HurtType.HurtType2)
                    {
                        curHurtI = 4;
                    }
                    else if (type == HurtType.HurtType3)
                    {
                        curHurtI = 5;
                    }
                }
                else
                {
                    isCanChangeToHurt = false;
                }
                break;

            case HurtType.HurtType2:
                // After a HurtType2 reaction, a HurtType3 hit may interrupt even a running Hurt;
                // everything else waits for Hurt to end.
                if (type == HurtType.HurtType3)
                {
                    curHurtI = 5;
                }
                else
                {
                    if (curState != EnemyState.Hurt)
                    {
                        if (type == HurtType.HurtType0)
                        {
                            curHurtI = UnityEngine.Random.Range(0, 2);
                        }
                        else if (type == HurtType.HurtType1)
                        {
                            curHurtI = UnityEngine.Random.Range(2, 4);
                        }
                        else if (type == HurtType.HurtType2)
                        {
                            curHurtI = 4;
                        }
                    }
                    else
                    {
                        isCanChangeToHurt = false;
                    }
                }
                break;

            case HurtType.HurtType3:
                if (curState != EnemyState.Hurt)
                {
                    if (type == HurtType.HurtType0)
                    {
                        curHurtI = UnityEngine.Random.Range(0, 2);
                    }
                    else if (type == HurtType.HurtType1)
                    {
                        curHurtI = UnityEngine.Random.Range(2, 4);
                    }
                    else if (type == HurtType.HurtType2)
                    {
                        curHurtI = 4;
                    }
                    else if (type == HurtType.HurtType3)
                    {
                        curHurtI = 5;
                    }
                }
                else
                {
                    isCanChangeToHurt = false;
                }
                break;
        }



        base.SetEnemyHurtType(type);
        // An accepted hit stores its type for the next comparison and enters Hurt through
        // SetEnemyHurt.
        if (isCanChangeToHurt)
        {
            curHurtType = type;
            SetEnemyHurt();
        }
    }
}
