/*
 * Walk-clip behaviour that marks the Enemy as Walk. For bosses, it sets the animator speed to
 * violentSpeedAdd while isVoilent holds and to 1 otherwise, and it restores speed 1 on exit.
 */
using UnityEngine;

public class AnimationEnemyWalk : StateMachineBehaviour
{
    private Enemy curEnemy;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.Walk;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (curEnemy.isBoss)
        {
            // The as-cast requires that every enemy flagged isBoss is a BossEnemy, since otherwise
            // tempBoss is null.
            BossEnemy tempBoss = curEnemy as BossEnemy;
            if(tempBoss.isVoilent)
            {
                animator.speed = tempBoss.violentSpeedAdd;
            }
            else
            {
                animator.speed = 1f;
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.speed = 1f;
    }
}
