/*
 * Per-gun settings read by PlayerGun and the gun animator state behaviours. It holds reload step
 * count, ready animation flags, automatic charge timing, fire interval, an optional shoot skill
 * and a sound clip for each animation state.
 */
using UnityEngine;

public class GunProperty : MonoBehaviour
{
    [System.NonSerialized]
    public Transform curTransform;
    /// <summary>
    /// Not serialized, so it stays 1 unless code sets it; it is the number of RefreshBullet clip
    /// plays per reload.
    /// </summary>
    [System.NonSerialized]
    public int bulletReloadNum = 1;
    public Animator gunAnimator;
    /// <summary>
    /// isHaveShowReady is checked after drawing and isHaveShootReady after reloading; both lead to
    /// the ShootReady animation.
    /// </summary>
    public bool isHaveShowReady;
    public bool isHaveShootReady;
    public bool isCanShootWhenRefreshBullet;
    public bool isAutomaticCharge;
    [VisibilityWithBoolAttribute("isAutomaticCharge", true)]
    public int automaticAdd;
    [VisibilityWithBoolAttribute("isAutomaticCharge", true)]
    public float addSpeedTm;
    [VisibilityWithBoolAttribute("isAutomaticCharge", true)]
    public float addInterValTm;
    public GameObject BulletObj;
    public float fireInterValTm;
    public BulletCreat shootSkill;

    public CrossType crossType;
    public Gun_Data gunData;
    public AudioClip shootAudioClip;
    public AudioClip pullGunAudioClip;
    public AudioClip refreshBulletAudioClip;
    public AudioClip shootReadyAudioClip;
    public AudioClip hideGunAudioClip;
    public Transform[] gunMate;
    private void Awake()
    {
        curTransform = transform;
    }


}
