/*
 * Marks a pooled copy with the folder it returns to. It records the scale in Awake and restores it
 * each time the copy is deactivated, undoing scale changes made while the copy was in use.
 */
using UnityEngine;

// Pool script : method sign
public class PoolSign : MonoBehaviour {

    public Transform spawnParentTF;     // Where is spawn? (position or folder)
    Vector3 localScale;     // Mark local zoom value

    // when awaken create mark of local scale
    void Awake()
    {
        localScale = transform.localScale;
    }

    // related balance value when sleep
    void OnDisable()
    {
        transform.localScale = localScale;
    }
}
