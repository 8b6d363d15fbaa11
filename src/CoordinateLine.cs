/*
 * Tracks which point of a looping route each player or enemy has last crossed. Each trigger object
 * learns its own index from the route point it is parented under. When a role enters, it moves to
 * this index only if this is the next point in order, so roles cannot skip points or go backwards.
 * GetDistance measures the gap between two indices around the loop.
 */
using UnityEngine;

public class CoordinateLine : MonoBehaviour {

    private RoleBase roleBase;

    private Transform thisTF;

    private int curPointI;

    private int maxPoints;
    private int dis;

    private void Awake()
    {
        thisTF = transform;
        // Assumes a CoordinateLinePath on a parent; if this object's parent is none of its points,
        // curPointI keeps its default of 0.
        CoordinateLinePath cp = GetComponentInParent<CoordinateLinePath>();
        maxPoints = cp.pathPointTFs.Length;
        for (int i = 0; i < maxPoints; i++)
        {
            if (thisTF.parent == cp.pathPointTFs[i]){
                curPointI = i;
                break;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.layer == ConstData.PlayerLayer || other.gameObject.layer == ConstData.EnemyLayer)
        {
            roleBase = other.GetComponent<RoleBase>();
            if (roleBase == null)
            {
                roleBase = other.GetComponentInParent<RoleBase>();
            }
            if (roleBase.curCoordinateLine == null)
            {
                roleBase.curCoordinateLine = this;
            }
            // && binds tighter than ||, so the index advances either by exactly one step or by
            // wrapping from the last point to point 0. Example: with 4 points and the role at 3,
            // entering point 0 sets it to 0. The wrap uses maxPoints of the first line the role
            // touched.
            if (roleBase.CoordinateLinePointI + 1 == curPointI || roleBase.CoordinateLinePointI == roleBase.curCoordinateLine.maxPoints - 1 && curPointI == 0)
            {
                roleBase.CoordinateLinePointI = curPointI;
            }
        }
    }

    /// <summary>
    /// Counts forward steps from pb to pa around the loop, adding maxPoints when pa is behind pb.
    /// Example: with 5 points, pa=3 and pb=1 give 2, while pa=1 and pb=3 give 5+1-3=3.
    /// </summary>
    public int GetDistance(int pa,int pb)
    {
        if (pa >= pb)
            dis = pa - pb;
        else
            dis = maxPoints + pa - pb;
        return dis;
    }
}
