/*
 * A popup that tweens to vet1 when enabled and can give a short sideways jolt. It hides itself
 * when its disappearTime countdown reaches zero, and whenever GamePanel.instance.resetTime is set,
 * the countdown restarts at one second.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class HeadKillEvent : MonoBehaviour {
    public Vector3 vet1;
    public float mtime;
    public float PosX;
    public bool isShack;
    public float disappearTime;

    void Start () {

    }

    void Update () {
        // The flag is consumed here, so each new event extends the display by a full second.
        if (GamePanel.instance.resetTime) {
            GamePanel.instance.resetTime = false;
            disappearTime = 1f;
        }
        CheckDisappearTime();
    }

    private void OnEnable()
    {
        transform.DOLocalMove(vet1, mtime, false);
        if (isShack) {
            StartCoroutine(WaitforScale());
        }
    }

    private void OnDisable()
    {
        transform.localPosition = new Vector3(-705f, 150f, 0f);
    }

    /// <summary>
    /// After 0.1 s it moves PosX to the left over 0.05 s and comes back, because a Yoyo loop count
    /// of 2 is one trip each way.
    /// </summary>
    IEnumerator WaitforScale() {
        yield return new WaitForSeconds(0.1f);
        Vector3 pos = transform.localPosition;
        transform.DOLocalMove(new Vector3(pos.x - PosX, pos.y, pos.z), 0.05f, false).SetLoops(2, LoopType.Yoyo);
    }

    public void CheckDisappearTime() {
        if (disappearTime > 0f) {
            disappearTime -= Time.deltaTime;
        } else {
            disappearTime = 0f;
            DoHeadDisappear();
        }
    }

    /// <summary>
    /// Resetting the timer to 1 means the next enable shows for one second unless a reset arrives.
    /// </summary>
    public void DoHeadDisappear() {
        gameObject.SetActive(false);
        disappearTime = 1f;
        GamePanel.instance.resetTime = false;
    }
}
