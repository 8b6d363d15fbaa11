/*
 * Draws a cyan wire box of the BoxCollider's size at position plus center, ignoring scale and
 * rotation.
 */
using UnityEngine;

public class ShowGizmosBox : MonoBehaviour
{
    private BoxCollider boxCollider;

    void OnDrawGizmos()
    {
        if (boxCollider == null)
        {
            boxCollider = this.GetComponent<BoxCollider>();
        }
        Gizmos.color = Color.cyan;

        Gizmos.DrawWireCube(boxCollider.transform.position + boxCollider.center, boxCollider.size);
    }
}
