/*
 * Runs while the gun sits in its idle animation state. On entry it looks up the owning PlayerGun,
 * resets the charge timers and asks the gun whether a reload should start. Each update, guns with
 * isAutomaticCharge get bullets added on a timer.
 */
using UnityEngine;

public class AnimatorGunShowIdle : StateMachineBehaviour
{
    PlayerGun curGun;
    private float automaticChargeTm;//自动充能的时间
    private float startChargeTm;//开始自动充能时间

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();
        automaticChargeTm = Time.time;
        // Example: entering idle at 10 s with addInterValTm 1 and addSpeedTm 0.5 gives the first
        // SetBulletNum call just after 11 s, then one every 0.5 s; re-entering idle restarts the
        // delay.
        startChargeTm = Time.time + curGun.curGunProperty.addInterValTm;
        curGun.CheckIsRefreshBullet();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateUpdate(animator, stateInfo, layerIndex);
        if (curGun.curGunProperty.isAutomaticCharge && Time.time>startChargeTm && Time.time - automaticChargeTm >= curGun.curGunProperty.addSpeedTm)
        {
            CameraManager.instance.playerGun.SetBulletNum(false, curGun.curGunProperty.automaticAdd);
            automaticChargeTm = Time.time;
        }
    }
}
