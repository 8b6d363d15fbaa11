/*
 * Shared data and defaults for game characters: health and shield values, animation indices, path
 * and movement flags, and virtual hooks for damage and hits that subclasses override. Movement is
 * handed to curSpring. Pausing or resuming a role pauses or plays every DOTween tween on its
 * transform.
 */
using UnityEngine;
using System;
using DG.Tweening;

public class RoleBase : MonoBehaviour
{
    [NonSerialized]
    public Transform curTransform;
    public RoleType curRoleType;
    public NormalSkill[] Attacks;
    public NormalSkill[] Skills;
    public float HP;
    public float curHp;
    /// <summary>
    /// Gap to the enemy ahead within which NormalEnemy stops; it resumes once the gap exceeds twice
    /// this value.
    /// </summary>
    public float enemyDistance;

    /// <summary>
    /// The shield fields carry a VisibilityWithEnum attribute tied to curRoleType being Enemy.
    /// </summary>
    [VisibilityWithEnum("curRoleType", true, (int)RoleType.Enemy)]
    public float ShieldNum;
    [VisibilityWithEnum("curRoleType", true, (int)RoleType.Enemy)]
    public float curShieldNum;

    //重力
    [NonSerialized]
    public float gravity = 50f;

    [NonSerialized]
    public bool isGravity = false;
    public bool isDead = false;
    /// <summary>
    /// isWillDead is set on the lethal hit while the death plays; isDead is set by Enemy.SetDead
    /// just before the object is destroyed.
    /// </summary>
    public bool isWillDead = false;
    [NonSerialized]
    public int curAttackI = 0;
    [NonSerialized]
    public int curSkillI = 0;
    [NonSerialized]
    public int curHurtI = 0;
    [NonSerialized]
    public int curDeadI = 0;
    /*********************************************/
    /***********玩家专属**********/
    [NonSerialized]
    public Vector3 characterControllerCenter;
    [NonSerialized]
    public float characterControllerRadius;
    [NonSerialized]
    public float characterControllerHeight;
    /****************************/
    //动画状态
    [NonSerialized]
    public AnimatorStateInfo animaInfo;

    //生成循环列表
    public Spring curSpring;

    //当前用的Tween
    [NonSerialized]
    public Tween moveTween;
    //停止循环列表操作
    public bool isStopDoEvent;
    public RoleMoveState curRoleMoveState= RoleMoveState.Move;

    //停在那个节点 -1 还没停，  
    //当前为第0个节点
    public int curStayPathPoint = -1;
    public bool isAttackPlay;

    [NonSerialized]
    public float AnimSpeed;
    public bool isArriveGoal;
    public bool isInHurt = false;


    public int curPathPoint;
    public CoordinateLine curCoordinateLine;
    public int CoordinateLinePointI=-1;


    [NonSerialized]
    public int level=-1;
 
    public virtual float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        return 0;
    }

    public virtual bool GetDamageIsCritical()
    {
        return false;
    }

    /// <summary>
    /// The default accepts any animation; Enemy compares state names.
    /// </summary>
    public virtual bool isNameWithCurStateStype()
    {
        return true;
    }

    public virtual void SetObjInRole(GameObject objInRoles)
    { }

    /// <summary>
    /// 接收子弹伤害
    /// </summary>
    /// <param name="ap"></param>
    public virtual void ReceiveAttack(AttackParam ap)
    {

    }

    /// <summary>
    /// 接收路径设置
    /// </summary>
    /// <param name="pathPoints"></param>
    public virtual void PathPoints(Vector3[] pathPoints)
    {
 
    }

    /// <summary>
    /// 增加速度
    /// </summary>
    public virtual void ChangeSpeed(float addSpeed,float tm)
    {

    }
    public virtual void SetMoveToNext()
    {
        // Does nothing without a curSpring.
        if (curSpring != null)
        {
            curSpring.SetPlayerMove(this);
        }
    }

    public virtual void SetRoleStopMove(RoleMoveState state)
    {
        // Stop pauses all tweens on curTransform with DOPause; any other value resumes them with
        // DOPlay. curRoleMoveState records the result for NormalEnemy.CheckCanMove.
        if (state == RoleMoveState.Stop)
        {
            curRoleMoveState = RoleMoveState.Stop;
            curTransform.DOPause();
        }
        else
        {
            curRoleMoveState = RoleMoveState.Move;
            curTransform.DOPlay();
        }

    }

    #region 增加回复血，以及百分比
    public virtual void AddHp(int rate)
    {
        // Adds rate and caps the result at HP. A negative rate lowers curHp with no floor.
        curHp += rate;
        if (curHp > HP)
        {
            curHp = HP;
        }
    }
    #endregion
}
