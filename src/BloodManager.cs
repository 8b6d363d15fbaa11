/*
 * Each release of the left mouse button hides the last still-shown health segment and shows its
 * matching burst object, from index 7 down to 0.
 */
using UnityEngine;
using System.Collections.Generic;
     
public class BloodManager : MonoBehaviour {
    public static BloodManager instance;
	public List<GameObject> bloodList;
    public List<GameObject> boomBloodList;

    private int bloodCount = 0;

    void Start () {
        bloodCount = 8;
    }

	void Update () {
		if(Input.GetMouseButtonUp(0))
        {
            DestroyBlood();
        }
	}

    public void DestroyBlood()
    {
        if (bloodCount <= 0) return;
        // Both lists need at least eight entries, because a bloodCount of 8 first touches index 7.
        bloodList[bloodCount - 1].SetActive(false);
        boomBloodList[bloodCount - 1].SetActive(true);
        bloodCount--;
    }
}
