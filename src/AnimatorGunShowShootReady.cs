/*
 * Plays the gun's shootReadyAudioClip when the ready animation state starts. Returns the gun to
 * Idle once the clip has played through. Draw and reload both route through this state before idle
 * for guns that have a ready animation.
 */
using UnityEngine;

public class AnimatorGunShowShootReady : StateMachineBehaviour
{
    PlayerGun curGun;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.shootReadyAudioClip != null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.shootReadyAudioClip);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1)
        {
            curGun.SetAnimation(GunState.Idle);
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }


}
