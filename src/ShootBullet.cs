/*
 * A visual bullet: it faces its goal, flies forward at moveSpeed every frame and deactivates
 * itself 0.5 seconds after Init through Tool.SetCoroutine. Disabling stops the movement, and a
 * later Init call reactivates the same object.
 */
using UnityEngine;

public class ShootBullet : MonoBehaviour
{
	private Transform curTransform;

	public float moveSpeed;

	public AudioClip bornAudioclip;

    private bool isCanMove;

	private float destroyTm;

	private Vector3 goal;

    void Awake()
    {
		curTransform = transform;
    }

	public void Init(Vector3 goal, bool isShootAny)
	{
		// Cached again in case Init runs before Awake.
		curTransform = transform;
		this.goal = goal;
		curTransform.LookAt(goal);
		isCanMove = true;
		if (isShootAny)
		{
			destroyTm = 0.5f;
		}
		else
		{
			destroyTm = 0.5f;
		}

		gameObject.SetActive(true);
        Tool.SetCoroutine(this, delegate
        {
			gameObject.SetActive(false);
        }, destroyTm);
	}

	void Update()
	{
		if (isCanMove)
		{
			// Moves along local forward, which LookAt aimed at the goal; the bullet does not stop
			// at the goal.
			curTransform.Translate(moveSpeed * Vector3.forward * Time.deltaTime);
		}
	}

    private void OnDisable()
    {
		isCanMove = false;
    }
}
