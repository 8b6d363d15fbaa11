/*
 * Plays the gun's pull-out sound when the draw animation state starts. When the clip finishes,
 * moves the gun on to the ShootReady animation or straight to Idle, according to the gun's
 * settings.
 */
using UnityEngine;

public class AnimatorGunShowPre : StateMachineBehaviour
{
    PlayerGun curGun;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.pullGunAudioClip != null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.pullGunAudioClip);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1)
        {           
            // Guns without a ready animation go directly to idle after drawing.
            if (curGun.curGunProperty.isHaveShowReady)
            {
                curGun.SetAnimation(GunState.ShootReady);
            }
            else
            {
                curGun.SetAnimation(GunState.Idle);
            }
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }


}
