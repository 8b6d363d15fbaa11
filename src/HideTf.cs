/*
 * Deactivates each listed transform's object every time this object is enabled.
 */
using UnityEngine;

public class HideTf : MonoBehaviour
{
    public Transform[] tfs;

    void OnEnable()
    {
        for (int i = 0; i < tfs.Length; i++)
        {
            tfs[i].gameObject.SetActive(false);
        }
    }
}
