/*
 * Singleton camera rig. It follows a target transform, bobs a separate transform while the player
 * is active in combat, tilts and drops the camera on death and restores it on revive, and runs a
 * damped vertical shake. Update drives all of this each frame: it switches the looping bob on or
 * off from Player.instance.isStopDoEvent and isCameraCanTrembling, eases toward the follow target,
 * then advances the shake. Update does nothing until SetFollowTarget has been called. Rotation,
 * death and shake all tween cameraTf, so the rotation and death paths kill running tweens and
 * clear isDoMove before starting their own.
 */
using DG.Tweening;
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    public static CameraManager instance;
    public float followSpeed = 5f;
    public float rotateSpeed = 2f;
    private Vector3 tempFollowV3 = Vector3.zero;
    private Transform curTransform;
    private Transform followTarget;
    public Transform cameraTf;
    /// <summary>
    /// tremblingTf carries the combat bob, while cameraTf carries rotation, death and shake, so the
    /// bob and the shake tween different transforms.
    /// </summary>
    public Transform tremblingTf;
    [System.NonSerialized]
    public bool isCameraCanTrembling;
    private bool isTrembling;
    [System.NonSerialized]
    public bool isRotating;//摄像机正在旋转
    [System.NonSerialized]
    public Vector2 curCrossPoint;

    private Vector3 DeadBeforeV3;
    public PlayerGun playerGun;
    public float tremblingHeigh;//战斗时候的震动高度
    public float tremblingdurtion;//震动频率

    #region 摇晃相关字段
    private float shakeNowStrength;//当前抖动的值
    /// <summary>
    /// nowAttenuation is the fraction of strength lost after each full swing; nowMinStrehgth is the
    /// cut-off below which shaking ends.
    /// </summary>
    private float nowAttenuation;
    private float nowMinStrehgth;
    private float durtion;//摇晃持续时间
    private float tempDurtion;//临时摇晃持续时间
    public bool isShake;//标识震动是否正在运行
    private bool isDoMove;
    private float tempStrength;
    private float tempPos;
    #endregion

    void Awake()
    {
        curTransform = transform;
        instance = this;
    }

    public void SetFollowTarget(Transform tf)
    {
        // Snaps straight to the target so the first Lerp does not sweep in from the camera's old
        // place.
        followTarget = tf;
        curTransform.position = followTarget.position;
        curTransform.rotation = followTarget.rotation;
    }

    public void SetCameraRotate(Vector3 endPos, float tm)
    {
        // DOKill stops the tween without firing its OnComplete, so isDoMove is cleared here, or
        // shakeScreen would never start another move.
        cameraTf.DOKill();
        isDoMove = false;
        isRotating = true;
        cameraTf.DOLocalRotate(endPos, tm).OnComplete(() =>
        {
            isRotating = false;
        });
    }
    

    void Update()
    {
        if (followTarget == null)
            return;
        if (!Player.instance.isStopDoEvent&&isCameraCanTrembling)
        {
            // isTrembling makes each switch happen once per change instead of restarting the yoyo
            // tween every frame.
            if (!isTrembling)
            {
                SetCameraTrembling(true);
                isTrembling = true;
            }
        }
        else
        {
            if (isTrembling)
            {
                SetCameraTrembling(false);
                isTrembling = false;
            }  
        }

        SetCameraFollow();
        shakeScreen();        
    }

    void SetCameraFollow()
    {
        if (!Player.instance.isStopDoEvent && !Player.instance.isDead)//摄像机移动跟随
        {
            // Smoothing depends on frame rate: with followSpeed 5 at 60 fps, each frame closes
            // about 8% of the remaining gap.
            curTransform.position = Vector3.Lerp(curTransform.position, followTarget.position, Time.deltaTime * followSpeed);
            curTransform.rotation = Quaternion.Slerp(curTransform.rotation, followTarget.rotation, Time.deltaTime * rotateSpeed);
            if (Player.instance.curRoadType == RoadForwardType.Up)
            {
                // On upward road segments the pitch is forced to 0 so the camera stays level.
                curTransform.eulerAngles = new Vector3(0, curTransform.eulerAngles.y, curTransform.eulerAngles.z);
            }
        }
    }


    public void SetCameraTrembling(bool isTrem)
    {
        if (isTrem)
        {
            // Loops forever between the start height and tremblingHeigh, each leg taking
            // tremblingdurtion; switching off kills it and puts localPosition back to zero.
            tremblingTf.DOLocalMoveY(tremblingHeigh, tremblingdurtion).SetLoops(-1, LoopType.Yoyo);//摄像机战斗状态震动
        }     
        else
        {
            tremblingTf.DOKill();
            tremblingTf.localPosition = Vector3.zero;
        }
    }

    public void SetFireBullet(Vector3 bulletGoal)
    {
        playerGun.SetFireBullet(bulletGoal);
    }

    public void SetCrossStarPos(Vector2 mousePos)
    {
        curCrossPoint = Singleton<UIManager>.mInstance.panelGame.SetCrossStarPos(mousePos);

    }
    public void SetPlayerDeadCamera(bool isDead)
    {
        cameraTf.DOKill();
        isDoMove = false;
        if (isDead)
        {
            // Saves the pre-death angles for revive; the relive panel opens only after the
            // one-second tilt completes.
            DeadBeforeV3 = cameraTf.localEulerAngles;
            cameraTf.DOLocalRotate(new Vector3(0, 0, 45), 1).OnComplete(() =>
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RelivePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.RelivePanel);
            });
            cameraTf.DOLocalMoveY(-0.4f, 1);
            playerGun.gameObject.SetActive(false);
        }
        else
        {                        
            cameraTf.localEulerAngles = DeadBeforeV3;
            cameraTf.localPosition = Vector3.zero;
            playerGun.gameObject.SetActive(true);
            playerGun.SetAnimation(GunState.ShowPre);
            playerGun.SetBulletNum(true,0);
        }
        
    }

    public void CameraShake(float shakeStrength,float Attenuation,float minStrehgth,float dur)
    {
        // A new shake request is ignored while one is already running.
        if (isShake)
            return;
        // Magnitudes are used, so the signs of the arguments do not matter.
        shakeNowStrength = Mathf.Abs(shakeStrength);
        nowAttenuation = Mathf.Abs(Attenuation);
        nowMinStrehgth = Mathf.Abs(minStrehgth);
        tempStrength = Mathf.Abs(shakeStrength);
        durtion = dur;
        tempDurtion = dur;
        isShake = true;
    }
    private void shakeScreen()
    {
        if (isShake)
        {
            // A new target is chosen only once the camera sits exactly on the current one, which
            // the move tween reaches at its end; otherwise a single move tween is started toward
            // it.
            if (cameraTf.localPosition.y == shakeNowStrength)
                GetShakeStrength();
            else if (!isDoMove)
            {
                isDoMove = true;
                cameraTf.DOLocalMoveY(shakeNowStrength, tempDurtion).OnComplete(() =>
                {
                    isDoMove = false;
                });
            }
        }
    }

    private void GetShakeStrength()
    {
        // Example with strength 1, attenuation 0.5, min 0.1, dur 0.1: the camera moves to +1 (0.1
        // s), to -1 (0.2 s, twice the distance), to 0 (0.1 s). It then repeats with peaks 0.5,
        // 0.25 and 0.125, and stops at 0 because the next drop, 0.0625, is at most 0.1.
        if (shakeNowStrength > 0)
        {
            shakeNowStrength = -tempStrength;//变成相反数位置比上一次的移动大一倍    
            tempDurtion = 2 * durtion;//移动时间长为设置的两倍
        }
        else if (shakeNowStrength == 0)
        {
            // The stop test uses how far the strength would fall on the next swing.
            if (Mathf.Abs(tempStrength - nowAttenuation * tempStrength) <= nowMinStrehgth)
            {
                tempStrength = 0;
                shakeNowStrength = 0;
                cameraTf.localPosition = Vector3.zero;
                isShake = false;
            }
            else
            {
                tempStrength = tempStrength - nowAttenuation * tempStrength;//每次的力度为上一次的百分比   
                shakeNowStrength = tempStrength;//正到负的变化
                tempDurtion = durtion; //持续时间不变
            }

        }
        else
        {
            shakeNowStrength = 0;//负到正的变化
            tempDurtion = durtion; //持续时间不变
        }
    }
}
