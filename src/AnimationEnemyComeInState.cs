/*
 * Runs a boss's entrance animation state. On entry it marks the enemy as coming in, shows the boss
 * name, hides the game buttons and enables the entrance camera if one is assigned. When the clip
 * has played once it turns the camera off and sends the enemy to Idle. Leaving the state turns the
 * camera off again and brings the buttons back.
 */
using UnityEngine;

public class AnimationEnemyComeInState : StateMachineBehaviour
{
    private Enemy curEnemy;

    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curEnemy = animator.GetComponentInParent<Enemy>();
        curEnemy.curState = EnemyState.ComeInState;
        Singleton<UIManager>.mInstance.panelGame.ShowBossName(true);
        Singleton<UIManager>.mInstance.panelGame.ShowBtns(false);

        if (curEnemy.comeInCameraTf != null)
        {
            curEnemy.comeInCameraTf.gameObject.SetActive(true);
        }

    }

    //OnStateUpdate is called right after Animator.OnAnimatorMove(). Code that processes and affects root motion should be implemented here
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1 && curEnemy.curState == EnemyState.ComeInState)
        {
            if (curEnemy.comeInCameraTf != null)
            {
                curEnemy.comeInCameraTf.gameObject.SetActive(false);
            }
            curEnemy.ChangerEnemyState(EnemyState.Idle);
        }
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The camera is switched off both here and at clip end, so it is off however the state
        // ends.
        if (curEnemy.comeInCameraTf != null)
        {
            curEnemy.comeInCameraTf.gameObject.SetActive(false);
        }
        Singleton<UIManager>.mInstance.panelGame.ShowBtns(true);
    }
}
