/*
 * Handles one shot of the gun animation. On entry it prepares the gun's optional shoot skill,
 * restarts the fire-interval timer and plays the shot sound on the speech source, which cuts off
 * any clip already playing there. While the clip runs it sets the aim-point display. At the end it
 * returns the gun to Idle, hides the skill object and sets GamePanel.isClick back to true.
 */
using UnityEngine;

public class AnimatorGunShowShoot : StateMachineBehaviour
{
    PlayerGun curGun;
    BulletCreat curSkill;
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        curGun = animator.GetComponentInParent<PlayerGun>();

        if(curGun.curGunProperty.shootSkill != null)
        {
            curSkill = curGun.curGunProperty.shootSkill;
            // For an isMoMei skill, maoMeiJiGuang is shown here and hidden again when the shot
            // clip ends.
            curSkill.SetInit();
            if (curSkill.isMoMei&&!curSkill.maoMeiJiGuang.gameObject.activeSelf)
                curSkill.maoMeiJiGuang.gameObject.SetActive(true);
        }
        // Each shot restarts curFireIntervalTm from the gun's configured fire interval.
        curGun.curFireIntervalTm = curGun.curGunProperty.fireInterValTm;
        if (curGun.curGunProperty.shootAudioClip != null)
        {
            SoundManager.self.SetPlaySpeakAC(curGun.curGunProperty.shootAudioClip);                  
        }
     
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if(stateInfo.normalizedTime >= 1)
        {
            curGun.SetAnimation(GunState.Idle);
            if (curSkill != null && curSkill.isMoMei && curSkill.maoMeiJiGuang.gameObject.activeSelf)
                curSkill.maoMeiJiGuang.gameObject.SetActive(false);
            // Aim point mode 2 is shown only if the gun has already left the Shoot state by the
            // time the clip ends.
            GamePanel.instance.isClick = true;
            if (CameraManager.instance.playerGun.curGunStateType != GunState.Shoot)
            {
                GamePanel.instance.ShowAimPoint(2);
            }
            
        }
        else
        {
            if (CameraManager.instance.playerGun.curGunStateType == GunState.Shoot)
            {
                // While the gun stays in Shoot, the aim point uses mode 3 or mode 1, depending on
                // the isShowAimpoint flag of the saved gun at GamePanel.instance.gunI.
                if (DataManager.Instance._savePlayers.haveGuns[GamePanel.instance.gunI].isShowAimpoint)
                {
                    GamePanel.instance.ShowAimPoint(3);
                }
                else
                {
                    GamePanel.instance.ShowAimPoint(1);
                }
            }
            
        }
        
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
       
    }
    
}
