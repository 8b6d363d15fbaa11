/*
 * When the hide animation starts, plays the gun's hide sound if one is set; once the clip has
 * played through, deactivates the current gun object and asks PlayerGun to switch guns.
 */
using UnityEngine;

public class AnimatorGunShowOver : StateMachineBehaviour
{
    PlayerGun curGun;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.hideGunAudioClip!=null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.hideGunAudioClip);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // normalizedTime reaches 1 when the state's clip has played through once.
        if (stateInfo.normalizedTime >= 1)
        {
            curGun.curGunProperty.curTransform.gameObject.SetActive(false);
            curGun.SwitchGun();
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
    }


}
