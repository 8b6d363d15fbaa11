/*
 * Adds per-frame behaviour to the base enemy. Update does nothing unless the game is running.
 * Otherwise it caches the Animator state and finds the nearest enemy ahead on the same path. It
 * then decides whether to stop, resume or idle, and finally ticks the event script and the hurt
 * cooldown. Movement is paused and resumed through SetRoleStopMove, and the state to return to is
 * kept in stopBeforeState, which SetEnemyHurt and CheckCanMove both write.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NormalEnemy : Enemy
{
    //先获取到的在前面的怪数组
    public List<Enemy> frontEnemys = new List<Enemy>();
    //依据在前面所处位置远近排序
    public Enemy lastEmy;
    private float dis;
    private float disTemp;
    /// <summary>
    /// Set once the enemy has reached its goal and been handed to
    /// LevelManager.AddDistancePlayNearEmy, so the hand-off happens only once.
    /// </summary>
    bool isAddToNearEnemy;
    private void Update()
    {
        if (GameManager.instance.gamestate != GameState.GameRun)
        {
            return;
        }

        // Cached for isNameWithCurStateStype; layer 0 only. The front-enemy search runs next, so
        // CheckCanMove uses this frame's lastEmy.
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
        GetForntEnemys();
        CheckCanMove();
        CheckEventIntervalTm();
        CheckHurtIntervalTm();
    }

    /// <summary>
    /// 获得出现的时候距离玩家远，但是玩家攻击时候是同一条延长线的敌人
    /// </summary>
    public override void GetForntEnemys()
    {
        frontEnemys.Clear();
        for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
        {
            // Only enemies on the same path point that are nearer the player count, and only if
            // this enemy attacks the player. The enemy itself fails the strict less-than test.
            if (LevelManager.instance.LevelEnemys[i].curPathPoint == curPathPoint && isAttackPlay && Vector3.Distance(LevelManager.instance.LevelEnemys[i].curTransform.position, Player.instance.curTransform.position) < Vector3.Distance(curTransform.position, Player.instance.curTransform.position))
            {
                frontEnemys.Add(LevelManager.instance.LevelEnemys[i]);
            }
        }
        if (frontEnemys.Count <= 0)
        {
            lastEmy = null;
        }
        else
            EnemySort();
    }

    /// <summary>
    /// 比较距离
    /// </summary>
    private void EnemySort()
    {
        // lastEmy becomes the farthest of the nearer enemies, which is the one directly ahead.
        // Example: this enemy is 10 units from the player and the others are at 4 and 7, so
        // lastEmy is the one at 7.
        if (frontEnemys == null)
        {
            lastEmy = null;
            return;
        }
        disTemp = 0;
        foreach (Enemy i in frontEnemys)
        {
            dis = Vector3.Distance(i.transform.position, Player.instance.transform.position);
            if (dis > disTemp)
            {
                disTemp = dis;
                lastEmy = i;
            }
        }
    }

    //判断是否能动
    public void CheckCanMove()
    {
        if (isWillDead)
        {
            return;
        }
        // On first arrival at the goal, an attacking enemy is handed to LevelManager once and set
        // to Idle.
        if (isArriveGoal && !isAddToNearEnemy && isAttackPlay)
        {
            LevelManager.instance.AddDistancePlayNearEmy(this);
            ChangerEnemyState(EnemyState.Idle);
            isAddToNearEnemy = true;
        }
        if (lastEmy != null)
        {
            // Blocking uses hysteresis: the enemy is blocked within enemyDistance and unblocked
            // only past twice that. With enemyDistance 2, a gap of 3 keeps the current flag and a
            // gap above 4 clears it.
            if (Vector3.Distance(lastEmy.transform.position, transform.position) <= this.enemyDistance)
            {
                if (!isHaveEnemyInFornt)
                {
                    SetNormalEnemyHaveForntEnemy();
                }
            }
            else
            {
                if (isHaveEnemyInFornt && Vector3.Distance(lastEmy.transform.position, transform.position) > this.enemyDistance * 2)
                {
                    SetNormalEnemyNoForntEnemy();
                }
            }
        }
        else
        {
            if (isHaveEnemyInFornt)
            {
                SetNormalEnemyNoForntEnemy();
            }
        }
        // isInHurt drops as soon as the state has left Hurt.
        if (curState != EnemyState.Hurt && isInHurt)
        {
            isInHurt = false;
        }




        /*******************************************************************/

        if (isStopDoEvent || isArriveGoal)
        {
            // When halted or arrived, the enemy does not move on its own; it only leaves Hurt for
            // stopBeforeState once isInHurt is false.
            if (isInHurt == false && curState == EnemyState.Hurt)
            {
                ChangerEnemyState(stopBeforeState);
            }
        }
        else if (isInHurt)
        {
            // Otherwise a hit pauses the move tween. It resumes through the last branch once
            // isInHurt clears and nothing blocks.
            if (curRoleMoveState == RoleMoveState.Move)
            {
                SetRoleStopMove(RoleMoveState.Stop);
            }
        }
        else if (isHaveEnemyInFornt)
        {
            if (curRoleMoveState == RoleMoveState.Move)
            {
                // Blocked while moving: pause, remember the gait and idle until the gap opens.
                SetRoleStopMove(RoleMoveState.Stop);
                stopBeforeState = curState;
                ChangerEnemyState(EnemyState.Idle);
            }
            else
            {
                if (curState == EnemyState.Hurt)
                {//受伤时候靠近去你死吧
                    ChangerEnemyState(EnemyState.Idle);
                }
            }
        }
        else
        {
            // Nothing blocks: resume a paused move and restore the remembered state.
            if (curRoleMoveState == RoleMoveState.Stop)
            {
                SetRoleStopMove(RoleMoveState.Move);
                ChangerEnemyState(stopBeforeState);
            }

        }

    }

    public override void SetEnemyAttack()
    {
        // Attack is only started from Idle.
        if (curState == EnemyState.Idle)
        {
            ChangerEnemyState(EnemyState.Attack);
        }
    }

    public void SetEnemyHurt()
    {
        isInHurt = true;
        // An Attack interrupted by a hit raises the level's isCanReduceAttackCd.
        if (curState == EnemyState.Attack && !LevelManager.instance.isCanReduceAttackCd)
        {
            LevelManager.instance.isCanReduceAttackCd = true;
        }
        if (isArriveGoal || isStopDoEvent)
        {
            // Stationary: remember the state to return to, but an interrupted Attack returns to
            // Idle.
            if (curState != EnemyState.Attack)
            {
                stopBeforeState = curState;
            }
            else
                stopBeforeState = EnemyState.Idle;
            ChangerEnemyState(EnemyState.Hurt);
        }
        else
        {
            // Moving: keep the stopBeforeState saved when the enemy was blocked, and never save
            // Hurt itself.
            if (!isHaveEnemyInFornt && curState != EnemyState.Hurt)
            {
                stopBeforeState = curState;
            }
            ChangerEnemyState(EnemyState.Hurt);
        }
    }
    private void SetNormalEnemyHaveForntEnemy()
    {
        isHaveEnemyInFornt = true;
        
    }
    private void SetNormalEnemyNoForntEnemy()
    {
        isHaveEnemyInFornt = false;

    }

}
