/*
 * Animator state behaviour for the death clip. On entry it finds the Enemy above the animator,
 * marks it Dead and hides its attacks. It then plays a random death sound chosen by enemy type and
 * calls YeildDead(false). Once the clip has played through, it asks the enemy to switch to
 * Destroy.
 */
using UnityEngine;

public class AnimationEnemyDead : StateMachineBehaviour
{
    private Enemy curEnemy;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.Dead;
        curEnemy.HideAllAttack();
        //play sound
        if (curEnemy.monsterType == EnemyType.NormalEnemy || curEnemy.monsterType == EnemyType.OilEnemy)
        {
            // Random.Range with int bounds excludes the upper bound, so any clip in the array can
            // be picked. Enemy types not listed here play no sound.
            SoundManager.self.SetEffectAC(SoundManager.self.normalEnemyDead[Random.Range(0, SoundManager.self.normalEnemyDead.Length)]);
        }
        else if (curEnemy.monsterType == EnemyType.NurseEnemy)
        {
            SoundManager.self.SetEffectAC(SoundManager.self.nurseEnemyDead[Random.Range(0, SoundManager.self.nurseEnemyDead.Length)]);
        }
        else if (curEnemy.monsterType == EnemyType.ButcherEnemy)
        {
            SoundManager.self.SetEffectAC(SoundManager.self.butchEnemyDead[Random.Range(0, SoundManager.self.butchEnemyDead.Length)]);
        }

        curEnemy.YeildDead(false);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1)
        {
            curEnemy.ChangerEnemyState(EnemyState.Destroy);
        }
    }
}
