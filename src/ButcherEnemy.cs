/*
 * Handles hits on the butcher enemy: each hit takes HP, and a kill picks a death clip by weapon. A
 * surviving hit picks a hurt type from the weapon, hit count and remaining HP. No hurt type is
 * picked while the butcher is rolling, using a skill, dying, coming in or waking up.
 * SetEnemyHurtType then decides whether the hurt clip actually plays.
 */
using UnityEngine;

public class ButcherEnemy : NormalEnemy
{
    private HurtType tempHurtType;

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
                if (curState == EnemyState.Roll || curState == EnemyState.Skill || curState == EnemyState.Dead

                    || curState == EnemyState.SpecialComeState || curState == EnemyState.WakeUp)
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
        // These weapons play death clip 0. Other weapons pick clip 1 or 2, because int
        // Random.Range excludes the upper bound.
        if (ap.gunI == (int)GunType.TwoGun || ap.gunI == (int)GunType.CaptureGun || ap.gunI == (int)GunType.KnifeGun || ap.gunI == (int)GunType.SmallGrenade)
        {
            curDeadI = 0;
            ChangerEnemyState(EnemyState.Dead);
        }
        else
        {
            curDeadI = Random.Range(1, 3);
            ChangerEnemyState(EnemyState.Dead);
        }
    }

    private void CheckHurtType(AttackParam ap)
    {
        // Three or more hits from these guns give HurtType2 with a one-second hurtIntervalTm.
        // Fewer hits give HurtType0 with no interval.
        if (ap.gunI == (int)GunType.TwoGun || ap.gunI == (int)GunType.CaptureGun || ap.gunI == (int)GunType.KnifeGun)
        {
            if (ap.hitCnt >= 3)
            {
                tempHurtType = HurtType.HurtType2;
                hurtIntervalTm = 1f;
            }
            else
            {
                hurtIntervalTm = 0;
                tempHurtType = HurtType.HurtType0;
            }
        }
        else if (ap.gunI == (int)GunType.SmallGrenade)
        {
            hurtIntervalTm = 1;
            tempHurtType = HurtType.HurtType2;
        }
        else
        {
            hurtIntervalTm = 0;
            // At or below 30% HP, e.g. 25 of 100, other weapons give HurtType1; above that they
            // give HurtType0.
            if (curHp / HP <= 0.3f)
            {
                tempHurtType = HurtType.HurtType1;
            }
            else
            {
                tempHurtType = HurtType.HurtType0;
            }
        }
        SetEnemyHurtType(tempHurtType);
    }

    public override void SetEnemyHurtType(HurtType type)
    {
        isCanChangeToHurt = true;
        // HurtType0 never switches to the hurt clip, and HurtType1 always uses clip 0. HurtType2
        // uses clip 1 only once curHurtIntervalTm has run out. A butcher already in Hurt is not
        // restarted, and the base method runs in every case before the flag is checked.
        if (curState != EnemyState.Hurt)
        {
            if (type == HurtType.HurtType0)
            {
                isCanChangeToHurt = false;
            }
            else if (type == HurtType.HurtType1)
            {
                curHurtI = 0;
            }
            else
            {
                if (curHurtIntervalTm <= 0)
                {
                    curHurtI = 1;
                }
                else
                {
                    isCanChangeToHurt = false;
                }
            }
        }
        else
        {
            isCanChangeToHurt = false;
        }
        base.SetEnemyHurtType(type);
        if (isCanChangeToHurt)
        {
            curHurtType = type;
            SetEnemyHurt();
        }
    }
}
