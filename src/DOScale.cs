/*
 * While enabled, the object pulses without end between its current scale and 1.15, one second each
 * way. Disabling kills the tween and restores scale one.
 */
using UnityEngine;
using DG.Tweening;

public class DOScale : MonoBehaviour
{

    void OnEnable()
    {
        this.transform.DOScale(new Vector3(1.15f, 1.15f, 1.15f), 1.0f).SetLoops(-1, LoopType.Yoyo);
    }

    void OnDisable()
    {
        this.transform.DOKill();
        this.transform.localScale = Vector3.one;
    }
}
