/*
 * Moves a transform along a path of point transforms one segment at a time with DOTween, and draws
 * the path as gizmos. SetPathMove builds a two-point path from the given stay point to the next
 * and starts a linear, speed-based tween. The tween is kept in curTween so ChangeSpeed can rescale
 * it later. On a close spring path, the point after the last wraps to the index of the Spring
 * under closePoint.
 */
using DG.Tweening;
using UnityEngine;

public class PathBase : MonoBehaviour
{
    public AxisConstraint lockRotation = AxisConstraint.X;
    public AxisConstraint lockPosition;
    public PathMode pathMode = PathMode.Full3D;
    public PathType pathType;
    public TimeValue timeValue = TimeValue.speed;
    public Transform[] pathPointTFs = new Transform[0];
    public Vector3[] pathPoints;

    [System.NonSerialized]
    public bool isClosePath;
    bool isMoveToPath;
    [System.NonSerialized]
    public Transform thisTF;
    public Tweener curTween;
    [System.NonSerialized]
    public float curMoveSpeed;

    public RoleType curRoleType;
    public int curPathPoint;

    public bool isCloseSpringPath;
    [VisibilityWithBool("isCloseSpringPath", true)]
    public Transform closePoint;




    void Awake()
    {
        thisTF = transform;
    }

    public Tween SetPathMove(Transform moveTF, float moveSpeed, int curStayPathPoint)
    {
        // No segment starts from the last point unless the path wraps; callers get null in that
        // case.
        if (curStayPathPoint >=pathPointTFs.Length-1 && !isCloseSpringPath)
        {
            return null;
        }
        curMoveSpeed = moveSpeed;
        GetPathPoints(curStayPathPoint);
        TweenParams tp = new TweenParams();
        // Speed-based tweens read moveSpeed as units per second rather than as a duration.
        tp.SetSpeedBased(true);

        curTween = moveTF.DOPath(pathPoints, moveSpeed, pathType, pathMode).SetAs(tp).SetEase(Ease.Linear).SetOptions(isClosePath, lockPosition, lockRotation).SetLookAt(0f, null, null);
        return curTween;
    }

    public void ChangeSpeed(float value)
    {
        float speed;
        // Rescales the running tween by the ratio of new to old value, inverted when the value is
        // a time. Example: in speed mode, going from 2 to 4 doubles timeScale; in time mode it
        // halves it.
        if (timeValue == TimeValue.speed)
        {
            speed = value / curMoveSpeed;
        }
        else
        {
            speed = curMoveSpeed / value;
        }
        curMoveSpeed = value;
        if (curTween != null)
        {
            curTween.timeScale *= speed;
        }
    }

    void GetPathPoints(int stayPoint)
    {
        // Always two points, the stay point and the next. Example: with four points and stay point
        // 3 on a close spring path, index 4 is past the end. It becomes the closePoint Spring's
        // curPointI, so if that Spring sits at point 0 the segment runs from point 3 to point 0.
        pathPoints = new Vector3[2];

        for (int i = 0; i < pathPoints.Length; i++)
        {
            int index = stayPoint + i;
            if(index >= pathPointTFs.Length)
            {
                index = closePoint.GetComponentInChildren<Spring>().curPointI;
            }
            
            // A null point transform leaves that slot at the zero vector.
            if (pathPointTFs[index] != null)
            {
                pathPoints[i] = pathPointTFs[index].position;
            }
        }
    }

    void OnDrawGizmos()
    {
        // Nothing is drawn with fewer than two points or when any point is unassigned.
        if (pathPointTFs.Length <= 1)
        {
            return;
        }
        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            if (pathPointTFs[i] == null)
            {
                return;
            }
        }


        // A closed path repeats the first point at the end so the drawn line returns to the start.
        Vector3[] p = new Vector3[pathPointTFs.Length+(isClosePath?1:0)];

        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            p[i] = pathPointTFs[i].position;
        }
        if (isClosePath)
        {
            p[p.Length - 1] = p[0];
        }
        if (curRoleType == RoleType.Player)
        {
            Gizmos.color = Color.red;
        }
        else
        {
            Gizmos.color = Color.green;
        }

        if (pathType == PathType.Linear)
        {
            Tool.SetDrawGizmosStraight(p);
        }
        else
        {
            Tool.SetDrawGizmosCurved(p);
        }
    }
}
