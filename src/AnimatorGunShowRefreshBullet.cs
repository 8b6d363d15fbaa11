/*
 * Drives a reload as repeated plays of the RefreshBullet clip. Each finished play counts one step
 * on PlayerGun.curBulletReloadNum, and the clip restarts until the gun's bulletReloadNum is
 * reached. The gun then moves to ShootReady or Idle.
 */
using UnityEngine;

public class AnimatorGunShowRefreshBullet : StateMachineBehaviour
{
   

    PlayerGun curGun;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        if (curGun.curGunProperty.refreshBulletAudioClip != null)
        {
            SoundManager.self.SetEffectAC(curGun.curGunProperty.refreshBulletAudioClip);
        }
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (stateInfo.normalizedTime >= 1)
        {
            // curBulletReloadNum is not reset in this class; it counts finished plays across
            // restarts of the clip.
            curGun.curBulletReloadNum += 1;
            if (curGun.curBulletReloadNum >= curGun.curGunProperty.bulletReloadNum)
            {
                // Last step: SetBulletNum is called with true and 0 instead of adding a single
                // bullet.
                CameraManager.instance.playerGun.SetBulletNum(true, 0);
                if (curGun.curGunProperty.isHaveShootReady)
                {
                    curGun.SetAnimation(GunState.ShootReady);
                }
                else
                {
                    curGun.SetAnimation(GunState.Idle);
                }
                    
            }
            else
            {
                CameraManager.instance.playerGun.SetBulletNum(false, 1);
                // Restarting at time 0 drops normalizedTime below 1, so the next pass is counted
                // again. With bulletReloadNum 3 and the count starting at 0, the clip plays three
                // times: two SetBulletNum(false, 1) calls, then the final SetBulletNum(true, 0).
                animator.Play("RefreshBullet", -1, 0f);
            }
        }

    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

    }


}
