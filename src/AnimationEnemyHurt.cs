/*
 * Hurt-clip behaviour: on entry it marks the Enemy as Hurt and hides its attacks. When the clip
 * finishes or the state is left, a boss still flagged isInHurt is sent back to Idle, while other
 * enemies just clear isInHurt. curHurtIntervalTm is reset to hurtIntervalTm in both cases.
 */
using UnityEngine;

public class AnimationEnemyHurt : StateMachineBehaviour
{
    private Enemy curEnemy;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.Hurt;
        curEnemy.HideAllAttack();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The curState test stops this block once the enemy has moved to another state.
        // OnStateExit repeats the same handling, so it also runs when the clip is cut short.
        if (stateInfo.normalizedTime >= 1 && curEnemy.curState == EnemyState.Hurt)
        {
            if (curEnemy.isInHurt)
            {
                if (curEnemy.isBoss)
                {
                    curEnemy.ChangerEnemyState(EnemyState.Idle);
                }
                else
                {
                    curEnemy.isInHurt = false;
                }
            }
            curEnemy.curHurtIntervalTm = curEnemy.hurtIntervalTm;
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (curEnemy.isInHurt)
        {
            if (curEnemy.isBoss)
            {
                curEnemy.ChangerEnemyState(EnemyState.Idle);
            }
            else
            {
                curEnemy.isInHurt = false;
            }
        }
        curEnemy.curHurtIntervalTm = curEnemy.hurtIntervalTm;
    }
}
