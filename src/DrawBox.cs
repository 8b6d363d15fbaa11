/*
 * Draws a solid red cube over this object's BoxCollider in the scene view. Both the collider size
 * and its center offset are multiplied per axis by the transform's lossy scale.
 */
using UnityEngine;

public class DrawBox : MonoBehaviour
{
    private Vector3 sizeV3;

    private Vector3 centerV3;


    /// <summary>
    /// Runs only when the editor draws gizmos, and draws nothing if there is no BoxCollider on this
    /// object.
    /// </summary>
    void OnDrawGizmos()
    {
        BoxCollider collider = this.GetComponent<BoxCollider>();
        if (collider != null)
        {
            Gizmos.color = Color.red;
            sizeV3.x = collider.transform.lossyScale.x * collider.size.x;
            sizeV3.y = collider.transform.lossyScale.y * collider.size.y;
            sizeV3.z = collider.transform.lossyScale.z * collider.size.z;

            // The offset is scaled and added along world axes, e.g. center (0,1,0) at lossy scale
            // (2,2,2) puts the cube 2 units above the position.
            centerV3.x = collider.transform.position.x + collider.center.x * collider.transform.lossyScale.x;
            centerV3.y = collider.transform.position.y + collider.center.y * collider.transform.lossyScale.y;
            centerV3.z = collider.transform.position.z + collider.center.z * collider.transform.lossyScale.z;
            
            Gizmos.DrawCube(centerV3, sizeV3);

        }
    }
}
