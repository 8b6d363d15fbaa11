/*
 * Hit handling for one enemy type. ReceiveAttack lowers HP and, when HP reaches zero, chooses a
 * death animation from the weapon. Otherwise it maps the weapon, hit count and headshot to a
 * HurtType. SetEnemyHurtType turns that type into a hurt index and calls SetEnemyHurt only if the
 * hit may interrupt. The base ReceiveAttack then plays effects and scoring.
 */
using UnityEngine;
using System;

public class NurseEnemy : NormalEnemy
{
    HurtType tempHurtType;
    //受击伤害
    public override void ReceiveAttack(AttackParam ap)
    {
        // A fully dead enemy ignores hits. A dying one skips damage but still gets the base
        // effects.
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
                // Skill, Dead, SpecialComeState and WakeUp cannot be interrupted by a hurt
                // animation.
                if (curState == EnemyState.Skill || curState == EnemyState.Dead || curState == EnemyState.SpecialComeState || curState == EnemyState.WakeUp)
                {
                    print("不能切受伤");
                }
                else
                {
                    CheckHurtType(ap);
                }
            }
        }
        base.ReceiveAttack(ap);
    }

    private void SetDeadType(AttackParam ap)
    {
        // Rapid weapons and the small grenade use death animation 1. The grenade removes the body
        // through Destroy with no death animation, and all other weapons use 0.
        if (ap.gunI == (int)GunType.TwoGun || ap.gunI == (int)GunType.CaptureGun || ap.gunI == (int)GunType.KnifeGun || ap.gunI == (int)GunType.SmallGrenade)
        {
            curDeadI = 1;
            ChangerEnemyState(EnemyState.Dead);
        }
        else if (ap.gunI == (int)GunType.Grenade)
        {
            ChangerEnemyState(EnemyState.Destroy);
        }
        else
        {
            curDeadI = 0;
            ChangerEnemyState(EnemyState.Dead);
        }
    }

    private void CheckHurtType(AttackParam ap)
    {
        // Three or more hits from a rapid weapon give a heavy reaction: HurtType2 on the head,
        // HurtType1 otherwise. Fewer hits give HurtType0.
        if (ap.gunI == (int)GunType.TwoGun || ap.gunI == (int)GunType.CaptureGun || ap.gunI == (int)GunType.KnifeGun)
        {
            if (ap.hitCnt >= 3)
            {
                if (ap.isHeadShoot)
                {
                    tempHurtType = HurtType.HurtType2;
                    hurtIntervalTm = 0;
                }
                else
                {
                    tempHurtType = HurtType.HurtType1;
                    hurtIntervalTm = 1;
                }
            }
            else
            {
                hurtIntervalTm = 0;
                tempHurtType = HurtType.HurtType0;
            }
        }
        else if (ap.gunI == (int)GunType.SmallGrenade)
        {
            hurtIntervalTm = 0;
            if (ap.isHeadShoot)
            {
                tempHurtType = HurtType.HurtType2;
            }
            else
            {
                tempHurtType = HurtType.HurtType1;
            }
        }
        else
        {
            hurtIntervalTm = 0;
            tempHurtType = HurtType.HurtType0;
            //轻微颤抖
        }
        SetEnemyHurtType(tempHurtType);
    }
    public override void SetEnemyHurtType(HurtType type)
    {
        // HurtType2 sets hurt index 2 even during Hurt. HurtType1 plays a random 0 or 1 only when
        // the previous hit was also HurtType1 and the cooldown has run out; a first HurtType1 is
        // accepted with the index unchanged. HurtType0, and other hits while already in Hurt, are
        // refused.
        isCanChangeToHurt = true;
        if (type == HurtType.HurtType2)
        {
            curHurtI = 2;
        }
        else
        {
            if (curState != EnemyState.Hurt)
            {
                if (type == HurtType.HurtType1)
                {
                    if (curHurtType == HurtType.HurtType1)
                    {
                        if (curHurtIntervalTm <= 0)
                        {
                            curHurtI = UnityEngine.Random.Range(0, 2);
                        }
                        else
                        {
                            isCanChangeToHurt = false;
                        }
                    }
                }
                else if (type == HurtType.HurtType0)
                {
                    isCanChangeToHurt = false;
                }
            }
            else
            {
                isCanChangeToHurt = false;
            }
        }


        base.SetEnemyHurtType(type);
        // Only an accepted hit updates curHurtType, which the next hit compares against.
        if (isCanChangeToHurt)
        {
            curHurtType = type;
            SetEnemyHurt();
        }
    }

}
