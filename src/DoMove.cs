/*
 * Each time the object is enabled, it tweens its local position from where it sat at Awake to
 * GoalV3, optionally looping and ignoring time scale. On disable it kills the tween and puts the
 * object back at the start, so every enable replays the same move.
 */
using UnityEngine;
using DG.Tweening;

public class DoMove : MonoBehaviour
{
  
    Transform ThisTF;
    public float Time = 1;
    Vector3 InitV3;
    public Vector3 GoalV3;
    public bool IsLoop;
    public LoopType loopType;
    public Ease easeType;

    public bool isUnscaled;
    void Awake()
    {
        ThisTF = transform;
        InitV3 = ThisTF.localPosition;
    }
    void OnEnable()
    {
        var tweener = ThisTF.DOLocalMove(GoalV3, Time).SetEase(easeType);
        if (IsLoop)
        {
            tweener.SetLoops(-1, loopType);
        }
        if (isUnscaled)
        {
            tweener.SetUpdate(true);
        }
    }

    void OnDisable()
    {
        ThisTF.DOKill();
        ThisTF.localPosition = InitV3;
    }
}
