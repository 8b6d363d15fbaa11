/*
 * Each time the object is enabled, its local rotation is tweened from the Awake-time angles to
 * those angles plus RotateV3. Disabling kills the tween and restores the starting angles, so the
 * next enable replays the same motion.
 */
using UnityEngine;
using DG.Tweening;

public class DoRotate : MonoBehaviour
{
    Transform ThisTF;
    Vector3 InitV3;
    public Vector3 RotateV3;
    public bool IsLoop;
    public LoopType _looptype;
    public bool isUnscaled;
    public Ease ease; //缓动
    public float time = 1f;

    void Awake()
    {
        ThisTF = transform;
        InitV3 = ThisTF.localEulerAngles;
    }

    void OnEnable()
    {
        // FastBeyond360 lets a RotateV3 component above 360 make full turns instead of the
        // shortest path, e.g. 720 on y spins twice.
        var d = ThisTF.DOLocalRotate(InitV3 + RotateV3, time, RotateMode.FastBeyond360)
            .SetEase(ease);
        if (IsLoop)
        {
            d.SetLoops(-1, _looptype);
        }
        if (isUnscaled)
        {
            d.SetUpdate(true);
        }
    }

    void OnDisable()
    {
        ThisTF.DOKill();
        ThisTF.localEulerAngles = InitV3;
    }
}
