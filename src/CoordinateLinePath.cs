/*
 * Draws the route through the assigned point transforms as editor gizmos, in array order and in
 * white, so the path can be seen in the scene view.
 */
using UnityEngine;

public class CoordinateLinePath : MonoBehaviour {

	public Transform[] pathPointTFs = new Transform[0];


	private void OnDrawGizmos()
	{

        // Nothing is drawn with fewer than two points or while any slot is still unassigned.
        if (pathPointTFs.Length <= 1)
            return;
        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            if (pathPointTFs[i] == null)
                return;
        }

        //Draw Curve
        Vector3[] startPoint = new Vector3[pathPointTFs.Length];
        for (int i = 0; i < this.pathPointTFs.Length; i++)
        {
            startPoint[i] = pathPointTFs[i].position;
        }

        Gizmos.color = Color.white;
        Tool.SetDrawGizmosStraight(startPoint);
	}
}
