/*
 * Idle-clip behaviour that only records Idle as the current state of the Enemy found above the
 * animator on entry.
 */
using UnityEngine;

public class AnimationEnemyIdle : StateMachineBehaviour
{
    private Enemy curEnemy;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.Idle;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
