/*
 * Each enable snaps the object to scale 2 and tweens it to mScale over mTime. With isShack set,
 * 0.1 seconds later it also tweens to 0.5 and back once, as a two-loop yoyo of 0.05 seconds each
 * way.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class AutoToScale : MonoBehaviour
{

    public Vector3 mScale;
    public float mTime;
    public bool isShack = false;

    void OnEnable()
    {
        this.transform.localScale = new Vector3(2.0f, 2.0f, 2.0f);
        this.transform.DOScale(mScale, mTime);
        if (isShack)
        {
            StartCoroutine(WaitforScale());
        }
    }

    IEnumerator WaitforScale()
    {

		yield return new WaitForSeconds(0.1f);
		this.transform.DOScale (new Vector3 (0.5f, 0.5f, 0.5f), 0.05f).SetLoops (2, LoopType.Yoyo);
    }
}
