/*
 * Slides the object to vet1 whenever it is enabled and can add a quick sideways jolt. When
 * disabled, it jumps back to the local position saved in Start.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class IsOnEnableState : MonoBehaviour {
    public float PosX;
    public bool isShack;
    public Vector3 vet1;
    private Vector3 vet2;
    public float mtime = 0.2f;

    void Start () {
        vet2 = transform.localPosition;
    }

    private void OnEnable()
    {
        // SetUpdate(true) makes the tween ignore Time.timeScale, so it also plays while the game
        // is paused.
        transform.DOLocalMove(vet1, mtime, false).SetUpdate(true);
        if (isShack) {
            StartCoroutine(WaitforScale());
        }
    }

    private void OnDisable()
    {
        transform.localPosition = vet2;
    }

    IEnumerator WaitforScale() {
        yield return new WaitForSeconds(0.1f);
        Vector3 pos = transform.localPosition;
        transform.DOLocalMove(new Vector3(pos.x - PosX, pos.y, pos.z), 0.05f, false).SetLoops(2, LoopType.Yoyo);
    }
}
