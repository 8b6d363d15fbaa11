/*
 * On each enable, tweens the local position from the point recorded in Awake by addLocalMoveV3
 * over time seconds with the chosen ease. It can loop forever or ignore timeScale, and the tween
 * is killed on disable.
 */
using UnityEngine;
using DG.Tweening;

public class DoMoveControl : MonoBehaviour
{
    private Transform ThisTF;

    private Vector3 InitLocalPositionV3;

    public Ease ease;

    public Vector3 addLocalMoveV3;

    public bool isLoop;
    public LoopType _looptype = LoopType.Yoyo;

    public bool isUnscaled;//不受TimeScale时间影响

    public float time = 1;

    public bool beDirOnPlayer;

    void Awake()
    {
        ThisTF = transform;

        InitLocalPositionV3 = ThisTF.localPosition;
    }

    void OnEnable()
    {
        // Resetting to the recorded start stops repeated enables from pushing the end point
        // further each time.
        ThisTF.localPosition = InitLocalPositionV3;

        Tweener tw = ThisTF.DOLocalMove(ThisTF.localPosition + addLocalMoveV3, time, false).SetEase(ease);

        if (isLoop)
        {
            tw.SetLoops(-1, _looptype);
        }
        if (isUnscaled)
        {
            tw.SetUpdate(true);
        }
    }

    void OnDisable()
    {
        ThisTF.DOKill(false);
    }
}
