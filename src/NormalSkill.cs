/*
 * Shows a skill's effect objects in step with an animation. Each frame it reads the
 * AnimatorStateInfo of the player gun or the owning role and turns on the next SkillStep once
 * normalizedTime reaches its StartWithAnim. It hides auto-hide steps at HideWithAnim and
 * deactivates itself when the animation or its last step is done. Disabling hides every step
 * object and restores isAutoMove, and enabling restarts the steps from the first entry.
 */
using UnityEngine;

public class NormalSkill : MonoBehaviour
{
    [System.Serializable]
    public class RangeLoopAnimClass
    {
        public bool isRangeLoop;
        [Range(0, 1)]
        public float start;
        [Range(0, 1)]
        public float end;
    }

    [System.Serializable]
    public class SkillStep
    {
        [Range(0, 1)]
        public float StartWithAnim;
        [Range(0, 5)]
        public float HideWithAnim;
        public bool isAutoHide;
        public Transform skillStepTF;
        public RangeLoopAnimClass _rangeLoopAnim;
    }

    [System.Serializable]
    public class ShowEffect
    {
        public Transform targetTF;
        public Transform followTF;
        public Vector3 localOffsetV3;
    }

    public RoleBase roleBase;


    public ShowEffect[] showEffects;
    public float skillCd;
    public float skillRadius;
    public int CostMp;
    public int CostMpUpWithLevel;
    [System.NonSerialized]
    public float FireTime;
    public SkillStep[] SkillSteps;
    protected float curFireTime;


    [System.NonSerialized]
    public float moveSpeed;

    [Tooltip("攻击中断点")]
    public float interruptAnima;
    public float interruptTime;
    [Tooltip("受重力时间")]
    public float gravityAnimatime;
    public bool isAutoMove;

    public bool isPlayerGun;
    [VisibilityWithBool("isPlayerGun", true)]
    public PlayerGun curGun;

    bool oriAutoMoveValue;

    public AnimationCurve SkillAnimSpeed;

    private SkillStep CurSkillStep;
    private int CurSkillStepI;

    private RoleBase[] rolebases;


    AnimatorStateInfo curAnimatorStateInfo;

    private void Awake()
    {
        // GetComponentsInParent lists this object first and then its ancestors, so the nearest
        // active and enabled RoleBase is chosen. If none qualifies, roleBase keeps its inspector
        // value.
        rolebases = GetComponentsInParent<RoleBase>();
        for (int i = 0; i < rolebases.Length; i++)
        {
            if (rolebases[i].isActiveAndEnabled)
            {
                roleBase = rolebases[i];
                break;
            }
        }
        // Stored so OnDisable can undo any change to isAutoMove made while the skill ran.
        oriAutoMoveValue = isAutoMove;
    }


    private void OnEnable()
    {
        CurSkillStep = null;
        CurSkillStepI = 0;
    }
    void Update()
    {
        if (isPlayerGun)
        {
            curAnimatorStateInfo = curGun.animaInfo;
        }
        else
        {
            // When this check fails, nothing is shown or hidden this frame.
            if(!roleBase.isNameWithCurStateStype()){
                return;
            }
            
            curAnimatorStateInfo = roleBase.animaInfo;
        }

        SetCheckAnimState();
        HideSelf();
       
    }

    void SetCheckAnimState()
    {
        // Only the most recent step can auto-hide. An earlier step still on when the next one
        // starts stays on until OnDisable.
        if (CurSkillStep != null && CurSkillStep.isAutoHide && curAnimatorStateInfo.normalizedTime >= CurSkillStep.HideWithAnim)
        {
            CurSkillStep.skillStepTF.gameObject.SetActive(false);
        }

        // At most one step starts per frame, so a jump past several StartWithAnim values starts
        // them on successive frames. Steps start strictly in array order, so they should be listed
        // by ascending StartWithAnim.
        if (CurSkillStepI < SkillSteps.Length && curAnimatorStateInfo.normalizedTime >= SkillSteps[CurSkillStepI].StartWithAnim)
        {
            CurSkillStep = SkillSteps[CurSkillStepI];
            CurSkillStep.skillStepTF.gameObject.SetActive(true);
            CurSkillStepI++;
        }
    }

    public void SetEffectsFollow()
    {
        for (int i = 0; i < showEffects.Length; i++)
        {
            if(showEffects[i].followTF != null)
            {
                // The follow position is applied in world space, then the offset is added in local
                // space.
                showEffects[i].targetTF.position = showEffects[i].followTF.position;
                showEffects[i].targetTF.localPosition += showEffects[i].localOffsetV3;
            }
        }
    }

    bool isAllSonHide;
    /// <summary>
    /// isAllSonHide becomes true only when no step object is active; with no steps it keeps its
    /// previous value.
    /// </summary>
    private void HideSelf()
    {
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            if (SkillSteps[i].skillStepTF.gameObject.activeSelf)
            {
                isAllSonHide = false;
                break;
            }
            else
            {
                isAllSonHide = true;
            }
        }

        // After the last step has started, the skill waits until every step object is off and
        // normalizedTime passes that step's HideWithAnim. Before that, or with no steps, it ends
        // when normalizedTime reaches 1, one full play of the animation.
        if (SkillSteps.Length > 0 && CurSkillStep == SkillSteps[SkillSteps.Length - 1])
        {
            if (isAllSonHide && curAnimatorStateInfo.normalizedTime >= CurSkillStep.HideWithAnim)
            {
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (curAnimatorStateInfo.normalizedTime >= 1)
            {
                gameObject.SetActive(false);
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < SkillSteps.Length; i++)
        {
            SkillSteps[i].skillStepTF.gameObject.SetActive(false);
        }
        isAutoMove = oriAutoMoveValue;
    }
}
