/*
 * Spins light about Z at 10 × speed degrees per unscaled second, so a paused time scale doesn't
 * stop it.
 */
using UnityEngine;

public class LightaRotation : MonoBehaviour {
	public GameObject light;
	public float speed;

	// Update is called once per frame
	void Update () {
		light.transform.Rotate(new Vector3(0f,0f,10f)*Time.unscaledDeltaTime*speed);
	}
}
