/*
 * Runs one boss through attack and hurt phases driven by per-frame timers. Each frame it first
 * checks whether the moving boss has reached attackRadius of the player, then ticks the interval,
 * attack and hurt timers and caches the layer-0 animator state. While a phase timer runs, the boss
 * taunts whenever it is idle and its taunt wait has expired, and its shield refills. When the
 * timer expires and the boss is stopped and idle, it returns to the state saved in
 * stopBeforeState.
 */
using UnityEngine;

public class Boss0 : BossEnemy
{
    private float lastShieldTm = 0;

    private void Update()
    {
        CheckCanMove();

        CheckEventIntervalTm();
        CheckHurtIntervalTm();
        CheckAttackTm();
        CheckHurtTm();
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
    }

    private void CheckCanMove()
    {
        // This fires only while the boss is moving. SetBossAttack stops it unless isStopDoEvent is
        // set, so the attack is not re-triggered every frame.
        if (Vector3.Distance(curTransform.position, Player.instance.curTransform.position) < attackRadius && curRoleMoveState == RoleMoveState.Move)
        {
            SetBossAttack();
        }
    }

    private void SetBossAttack()
    {
        isStopDoAttack = true;
        if (!isStopDoEvent)
        {
            SetRoleStopMove(RoleMoveState.Stop);
        }

        stopBeforeState = curState;
        ChangerEnemyState(EnemyState.Attack);
    }

    private void SetBossAttackOver()
    {
        isStopDoAttack = false;
        if (!isStopDoEvent)
        {
            if (!isInHurt)
            {
                SetRoleStopMove(RoleMoveState.Move);
                ChangerEnemyState(stopBeforeState);
            }
        }
        else
        {
            ChangerEnemyState(stopBeforeState);
        }
        isInvincible = false;
    }

    private void SetBossHurt()
    {
        // In violent mode the hurt phase is scaled, e.g. a hurtStayTm of 4 with a
        // voilentHurtTmReduce of 0.5 gives 2 seconds.
        curHurtStayTm = isVoilent ? hurtStayTm * voilentHurtTmReduce : hurtStayTm;
        isInHurt = true;
        // A hit during an attack keeps the pre-attack state already saved in stopBeforeState and
        // only clears the attack flag. Otherwise the current state is saved and the boss is
        // stopped.
        if (isStopDoAttack)
        {
            isStopDoAttack = false;
        }
        else
        {
            stopBeforeState = curState;
            if (!isStopDoEvent)
            {
                SetRoleStopMove(RoleMoveState.Stop);
            }
        }
        ChangerEnemyState(EnemyState.Hurt);

        isInvincible = true;
    }

    private void SetBossHurtOver()
    {
        isInHurt = false;
        if (!isStopDoEvent)
        {
            SetRoleStopMove(RoleMoveState.Move);
        }
         ChangerEnemyState(stopBeforeState);
        isInvincible = false;
    }

    private void CheckAttackTm()
    {
        // The attack phase ends only once the timer has expired and the boss is stopped, idle and
        // still attacking, so a running taunt clip must finish first.
        if (curAttackStayTm <= 0)
        {
            if (curRoleMoveState == RoleMoveState.Stop && curState == EnemyState.Idle && isStopDoAttack)
            {
                SetBossAttackOver();
            }
        }
        else
        {
            curAttackStayTm -= Time.deltaTime;
            if (curAttackProvactionWaitTm <= 0)
            {
                if (curState == EnemyState.Idle)
                {
                    curAttackProvactionWaitTm = attackProvactionWaitTm;
                    //播放挑衅动作
                    ChangerEnemyState(EnemyState.Provaction);
                }
            }
            else
            {
                curAttackProvactionWaitTm -= Time.deltaTime;
            }
            SetAddShield();
        }
    }

    private void CheckHurtTm()
    {
        if (curHurtStayTm <= 0)
        {
            if (curRoleMoveState == RoleMoveState.Stop && isInHurt  && curState == EnemyState.Idle)
            {
                SetBossHurtOver();
            }
        }
        else
        {
            curHurtStayTm -= Time.deltaTime;
            if (curhurtProvactionWaitTm <= 0)
            {
                if (curState == EnemyState.Idle)
                {
                    curhurtProvactionWaitTm = hurtProvactionWaitTm;
                    //播放挑衅动作
                    ChangerEnemyState(EnemyState.Provaction);
                }
            }
            else
            {
                curhurtProvactionWaitTm -= Time.deltaTime;
            }

            SetAddShield();
        }
    }

    public override void ReceiveAttack(AttackParam ap)
    {
        if (isDead || isInvincible || curState == EnemyState.ComeInState)
        {
            return;
        }

        // After isWillDead is set, no more HP is taken. base.ReceiveAttack still runs for every
        // hit that passes the first check.
        if (!isWillDead)
        {
            ReduceHp(ap);
            if (curHp <= 0)
            {
                curHp = 0;
                isWillDead = true;
                SetDeadType(ap);
            }
            else//受伤判定
            {
                if (ChcekChangeHurt() && curState != EnemyState.Dead)
                {
                    lastHurtHp = curHp;
                    SetHurtType();
                }
            }
        }
        base.ReceiveAttack(ap);
    }

    private void SetHurtType()
    {
        curHurtType = HurtType.HurtType0;
        SetBossHurt();
    }

    private void SetDeadType(AttackParam ap)
    {
        // A grenade kill skips the death clip and goes straight to Destroy. Any other weapon plays
        // death clip 0.
        if (ap.gunI == (int)GunType.Grenade)
        {
            ChangerEnemyState(EnemyState.Destroy);
        }
        else
        {
            curDeadI = 0;
            ChangerEnemyState(EnemyState.Dead);
        }
    }

    public override void PlayerSetEnemyStop()
    {
        isInvincible = true;
        curAttackStayTm = attackStayTm;
        curAttackProvactionWaitTm = attackProvactionWaitTm;
        Player.instance.SetPlayerHurtStop(setPlayerHurtStayTm);
    }

    private bool ChcekChangeHurt()
    {
        // Returns true when this hit crosses a threshold since the last hurt phase, e.g. with
        // thresholds 75 and 50, a lastHurtHp of 80 and a curHp of 60 crosses 75.
        for (int i = 0; i < hpSegment.Length; i++)
        {
            if (lastHurtHp > hpSegment[i] && curHp <= hpSegment[i])
                return true;
        }
        return false;
    }

    private void SetAddShield()
    {
        // This runs at most once a second, and each step adds ShieldNum * shieldAddSpeed, capped
        // at ShieldNum. For example, a ShieldNum of 100 with a speed of 0.1 refills from 0 in ten
        // steps, and the boss bar is redrawn after each step.
        if (Time.time - lastShieldTm >= 1)
        {
            if (curShieldNum <= ShieldNum)
            {
                curShieldNum += ShieldNum * shieldAddSpeed;
                if (curShieldNum >= ShieldNum)
                {
                    curShieldNum = ShieldNum;
                }
                Singleton<UIManager>.mInstance.panelGame.SetBossBlood(HP, curHp, ShieldNum, curShieldNum);
            }
            lastShieldTm = Time.time;
        }
    }
}
