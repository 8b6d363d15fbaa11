/*
 * Marks a path point that a role passes through. A subclass trigger checks whether the role is due
 * at this point, records it here and stops its current move, and SetPlayerMove later starts the
 * role's next segment from that point. Awake finds this spring's index by matching its parent
 * against the path's point transforms, so a spring must sit directly under one of them.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 路径上的对象，触发是生效
/// </summary>
public class Spring : MonoBehaviour
{
    [System.NonSerialized]
    public int curPointI;
    
    [System.NonSerialized]
    public PathBase springPath;
    public float moveSpeed;

    Transform thisTF;
    protected RoleBase roleBase;
    Enemy curEnemy;

    void Awake()
    {
        thisTF = transform;
        // springPath is kept if code set it before Awake; otherwise the nearest PathBase above is
        // used.
        if (springPath == null)
        {
            springPath = thisTF.GetComponentInParent<PathBase>();
        }
        for (int i = 0; i < springPath.pathPointTFs.Length; i++)
        {
            if (thisTF.parent == springPath.pathPointTFs[i])
            {
                curPointI = i;
                break;
            }
        }
    }

    protected void SetPathPointActive(GameObject obj)
    {
        roleBase.curSpring = this;
        // Kills the running move tween so the role halts at this point.
        if (roleBase.moveTween != null)
        {
            roleBase.moveTween.Kill();
        }
        roleBase.curStayPathPoint = curPointI;
        // Reaching the last point marks the goal on a player path and for non-boss enemies; a boss
        // on an enemy path is not marked.
        if(curPointI == springPath.pathPointTFs.Length - 1)
        {
            if(springPath.curRoleType == RoleType.Enemy)
            {
                if(!(roleBase as Enemy).isBoss)
                {
                    roleBase.isArriveGoal = true;
                }
            }
            else
            {
                roleBase.isArriveGoal = true;
            }
        }
        roleBase.isStopDoEvent = true;
    }

    public void SetPlayerMove(RoleBase roleBase)
    {
        float speed = moveSpeed;
        // A violent boss moves at moveSpeed times violentSpeedAdd.
        if(roleBase is BossEnemy boss)
        {
            if (boss.isVoilent)
            {
                speed *= boss.violentSpeedAdd;
            }
        }

        roleBase.moveTween = springPath.SetPathMove(roleBase.curTransform, speed, roleBase.curStayPathPoint);
        roleBase.PathPoints(springPath.pathPoints);
    }

    public bool isCanSetActive()
    {
        // A spring fires only for a living role on the same path index that is not already at this
        // point, and only if this is its next point. Example: a role staying at point 2 is
        // accepted by the spring at point 3 alone. On a close spring path, a role at the last
        // point is accepted by any other point.
        if(roleBase.curPathPoint != springPath.curPathPoint || roleBase.curStayPathPoint == curPointI)
        {
            return false;
        }
        if (roleBase.isDead)
        {
            return false;
        }
        if (springPath.isCloseSpringPath)
        {
            if(roleBase.curStayPathPoint < springPath.pathPointTFs.Length - 1)
            {
                return roleBase.curStayPathPoint + 1 == curPointI;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return roleBase.curStayPathPoint + 1 == curPointI;
        }
        
    }
}
