/*
 * Runs an enemy's attack animation state. On entry it marks the enemy as attacking, shows the
 * NormalSkill picked by curAttackI and turns off the level-wide attack cooldown reduction. When
 * the clip ends, or the state is left, it hides every attack and turns that reduction back on.
 */
using UnityEngine;

public class AnimationEnemyAttack : StateMachineBehaviour
{
    private Enemy curEnemy;

    private NormalSkill curAttack;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.Attack ;
        // The length test comes first so an empty Attacks array is never indexed; otherwise
        // curAttackI must be a valid index.
        if (curEnemy.Attacks.Length > 0&&curEnemy.Attacks[curEnemy.curAttackI] != null)
        {
            curAttack = curEnemy.Attacks[curEnemy.curAttackI];
            curAttack.gameObject.SetActive (true);
        }

        LevelManager.instance.isCanReduceAttackCd = false;
    }

    //OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime reaches 1 when the clip has played once; the curState test confines this
        // block to while the enemy is still marked as attacking.
        if (stateInfo.normalizedTime >= 1 && curEnemy.curState == EnemyState.Attack)
        {
            curEnemy.HideAllAttack();
            LevelManager.instance.isCanReduceAttackCd = true;
            curEnemy.ChangerEnemyState(EnemyState.Idle);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy.HideAllAttack();
        LevelManager.instance.isCanReduceAttackCd = true;

    }
}
