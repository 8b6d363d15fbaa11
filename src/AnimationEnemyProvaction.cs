/*
 * Behaviour for the taunt clip: on entry the Enemy is marked Provaction. Once the clip finishes
 * while that state still holds, the enemy is sent back to Idle, which Boss0 waits for before
 * ending a phase.
 */
using UnityEngine;

/// <summary>
/// 挑衅
/// </summary>
public class AnimationEnemyProvaction : StateMachineBehaviour
{
    private Enemy curEnemy;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.Provaction;
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1 && curEnemy.curState == EnemyState.Provaction)
        {
            curEnemy.ChangerEnemyState(EnemyState.Idle);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
