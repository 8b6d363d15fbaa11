/*
 * Drives one monster. A scripted list of events is counted down each frame; it moves the monster
 * along its path and switches its state. Every state switch passes through CheckCanChange, then
 * writes the matching sub-index and the main StateI integer to the Animator. In the shown
 * subclasses, ReceiveAttack lowers HP with ReduceHp and marks isWillDead, then calls the base
 * version here for blood effects, head-kill scoring and the boss bar. Death ends in SetDead,
 * either at once or after a short slow-motion pause from YeildDead when every listed enemy is
 * dying and the last one has been created. SpawnInit loads HP and shield from the config by
 * monster id and level and reports the enemy to LevelManager.
 */
using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// 怪物
/// </summary>
public class Enemy : RoleBase
{
    /*****************************************************/
    //怪物的各种状态
    public EnemyState curState = EnemyState.Idle;
    //怪物类型
    public EnemyType monsterType = EnemyType.NormalEnemy;
    //怪物对应id
    public MonsterId curMonsterId;
    //是否是boss
    public bool isBoss = false;
    //具体怪物的对象
    public Animator animator;
    //怪物头像
    public GameObject enemyHead;
    //来之前位置状态
    public EnemyState stopBeforeState = EnemyState.Idle;
    //出场动画Id
    [NonSerialized]
    public int curComeStateI = 0;
    //Idle状态的Id
    [NonSerialized]
    public int curIdleI = 0;
    /******************************************************/
    [NonSerialized]
    public int curSpecialComeStateI = 0;
    /// <summary>
    /// Index 0 or 1, picked at random each time Provaction is entered and sent to the Animator as
    /// ProvactionI.
    /// </summary>
    [NonSerialized]
    public int curProvactionI = 0;
    /// <summary>
    /// Run variant index from GetStateAnimaI, sent to the Animator as RunI.
    /// </summary>
    [NonSerialized]
    public int curRunI = 0;

    /// <summary>
    /// 怪物属于的波次
    /// </summary>
    public int waveI = 0;

    /// <summary>
    /// 可执行事件数组
    /// </summary>
    /// 
    public EventEnemyProperty[] eventEnemyPropertys;
    //怪物技能
    public bool isHaveSkill;
    //是否有敌人挡着 只对玩家攻击过的怪物起作用
    public bool isHaveEnemyInFornt;
    //是否阻断执行攻击
    public bool isStopDoAttack;
    /// <summary>
    /// Latches cleared by ReceiveAttack so the kill popup is shown once. isShowHeadDead guards both
    /// the head-kill and body-kill popup; isShowNomoreDead guards only the body-kill one.
    /// </summary>
    public bool isShowHeadDead = true;
    public bool isShowNomoreDead = true;
    bool oneShowHeadKill = true;

    //玩家状态进入游戏相机
    public Transform comeInCameraTf;
    /// <summary>
    /// Walk variant index from GetStateAnimaI, sent to the Animator as WalkI.
    /// </summary>
    private int curWalkI = 0;

    //血液滴下
    public Transform bloodDrop;

    //受伤种类设定
    [NonSerialized]
    public HurtType curHurtType = HurtType.HurtType0;
    //缓冲时间
    [NonSerialized]
    public float hurtIntervalTm;
    /// <summary>
    /// Remaining hurt cooldown, counted down to zero by CheckHurtIntervalTm; the subclass hurt
    /// logic treats a value above zero as still cooling down.
    /// </summary>
    [NonSerialized]
    public float curHurtIntervalTm;
    /// <summary>
    /// Result of the latest SetEnemyHurtType call in a subclass: true means the hit should enter
    /// Hurt through SetEnemyHurt.
    /// </summary>
    public bool isCanChangeToHurt = false;

    /*****************************************************/
    void Awake()
    {
        // -1 marks that the enemy has not stopped at any path point. curTransform is cached
        // because movement tweens and the death-facing code use it.
        curStayPathPoint = -1; curTransform = transform;
    }

    /// <summary>
    /// Hook run each frame by NormalEnemy.Update to find enemies ahead on the same path; it does
    /// nothing here.
    /// </summary>
    public virtual void GetForntEnemys() { }

    /// <summary>
    /// Gatekeeper for ChangerEnemyState; returning false drops the requested state. Dead only
    /// leaves to Destroy, and Destroy is final. Hurt may only go to Dead, Destroy, Idle or the
    /// saved stopBeforeState. SpecialComeState may only go to WakeUp, Destroy or Dead. Every other
    /// state accepts anything.
    /// </summary>
    bool CheckCanChange(EnemyState state)
    {
        switch (curState)
        {
            case EnemyState.Dead:
                if (state != EnemyState.Destroy)
                {
                    return false;
                }
                break;
            // Because stopBeforeState is an allowed exit, callers set it first when they want to
            // leave Hurt for a state other than Idle. A repeated Hurt request is refused unless
            // stopBeforeState is itself Hurt.
            case EnemyState.Hurt:
                if (state != EnemyState.Dead && state != stopBeforeState && state != EnemyState.Destroy && state != EnemyState.Idle)
                {
                    return false;
                }
                break;
            case EnemyState.SpecialComeState:
                if (state != EnemyState.WakeUp && state != EnemyState.Destroy && state != EnemyState.Dead)
                {
                    return false;
                }
                break;
            case EnemyState.Destroy:
                return false;
            // Leaving Attack is always allowed. When the attack is cut short by Hurt, Dead or
            // Destroy, the level's shared isCanReduceAttackCd flag is raised.
            case EnemyState.Attack:
                if (state == EnemyState.Destroy || state == EnemyState.Dead || state == EnemyState.Hurt)
                {
                    if (!LevelManager.instance.isCanReduceAttackCd)
                    {
                        LevelManager.instance.isCanReduceAttackCd = true;
                    }
                }
                return true;

        }
        return true;
    }

    /// <summary>
    /// 改变敌人的状态
    /// </summary>
    /// <param name="state"></param>
    public void ChangerEnemyState(EnemyState state)
    {

        // A refused request leaves both curState and the Animator untouched.
        if (!CheckCanChange(state))
        {
            return;
        }

        // An oil enemy whose box is still standing idles in its own OilEnemyIdle state instead.
        // This branch reads the OilEnemy component on the same object.
        if (monsterType == EnemyType.OilEnemy && state == EnemyState.Idle && GetComponent<OilEnemy>().curOilBox != null && GetComponent<OilEnemy>().curOilBox.isDead == false)
        {
            curState = EnemyState.OilEnemyIdle;
            animator.SetInteger(StateI, (int)EnemyState.OilEnemyIdle);
            return;
        }

        curState = state;
        switch (state)
        {
            case EnemyState.Idle:
                // Idle, Attack, Walk and Run draw a fresh variant on every entry. Hurt and Dead
                // use indices already chosen by the subclass hit logic, and ComeState and
                // SpecialComeState use indices set by events.
                curIdleI = GetStateAnimaI(state);
                animator.SetInteger("IdleI", curIdleI);
                break;
            case EnemyState.Attack:
                curAttackI = GetStateAnimaI(state);
                animator.SetInteger("AttackI", curAttackI);
                break;
            case EnemyState.Skill:
                // Skill always uses variant 0.
                curSkillI = 0;
                animator.SetInteger("SkillI", curSkillI);
                break;
            case EnemyState.Hurt:
                animator.SetInteger("HurtI", curHurtI);
                break;
            case EnemyState.Dead:
                // The angle is under 90 degrees when the enemy faces away from the player, so it
                // turns to face the player before the death animation. An enemy already facing the
                // player keeps its rotation.
                if (Vector3.Angle(curTransform.position - Player.instance.curTransform.position, curTransform.forward) < 90)
                {
                    curTransform.LookAt(Player.instance.curTransform);
                }
                animator.SetInteger("DeadI", curDeadI);
                // Kills the movement tweens unless the enemy is halted by isStopDoEvent.
                SetEnemyDeadStop();
                break;
            case EnemyState.ComeState:
                animator.SetInteger("ComeStateI", curComeStateI);
                break;
            case EnemyState.Walk:
                curWalkI = GetStateAnimaI(state);
                animator.SetInteger("WalkI", curWalkI);
                break;
            case EnemyState.Run:
                curRunI = GetStateAnimaI(state);
                animator.SetInteger("RunI", curRunI);
                break;
            case EnemyState.SpecialComeState:
                animator.SetInteger("SpecialComeI", curSpecialComeStateI);
                break;
            case EnemyState.Destroy:
                // Destroy has no animation: it goes straight to removal through YeildDead, and
                // StateI is not written below.
                YeildDead(true);
                break;
            case EnemyState.Provaction:
                // Int Range excludes its upper bound, so this gives 0 or 1.
                curProvactionI = UnityEngine.Random.Range(0, 2);
                animator.SetInteger("ProvactionI", curProvactionI);
                break;
        }
        if (curState != EnemyState.Destroy)
        {
            animator.SetInteger(StateI, (int)state);
        }
    }

    public override void ReceiveAttack(AttackParam ap)
    {
        // Subclasses call this after ReduceHp, so isWillDead already reflects the current hit.
        if (ap.isHeadShoot)
        {
            ResourcePool.Instance.Spawn(GameManager.instance.headbloodEffect, ap.hitPoint, transform.rotation);
            // Head-kill extras: hide the head object, show the dripping blood, play a random
            // headshot clip and count the kill on LevelManager.
            if (ap.isHeadShoot && isWillDead)
            {
                if (enemyHead != null)
                {
                    enemyHead.SetActive(false);
                }
                if (bloodDrop != null)
                {
                    bloodDrop.gameObject.SetActive(true);
                }
                SoundManager.self.SetEffectAC(SoundManager.self.headShootAudioClip[UnityEngine.Random.Range(0, SoundManager.self.headShootAudioClip.Length)]);
                LevelManager.instance.curHeadKillNum++;
            }
            // isShowHeadDead latches, so the kill popup appears once even if more hits land on the
            // dying enemy.
            if (isWillDead && isShowHeadDead)
            {
                isShowHeadDead = false;
                UIManager.mInstance.panelGame.ShowScoreAndHead(ap.isHeadShoot, oneShowHeadKill);
            }
        }
        else
        {
            ResourcePool.Instance.Spawn(GameManager.instance.bloodEffect, ap.hitPoint, transform.rotation);
            // A body kill shows the popup only while both latches are still set, so a head-kill
            // popup already shown suppresses it.
            if (isShowHeadDead && isWillDead && isShowNomoreDead)
            {
                isShowNomoreDead = false;
                UIManager.mInstance.panelGame.ShowScoreAndHead(false, oneShowHeadKill);
            }
        }
        if (isBoss)
        {
            // The boss bar is refreshed on every hit with maximum and current HP and shield.
            UIManager.mInstance.panelGame.SetBossBlood(HP, curHp, ShieldNum, curShieldNum);
        }
    }

    //检查是否在受伤缓冲时间内
    public void CheckHurtIntervalTm()
    {
        // Counts down by frame time and clamps at zero, so callers test it with <= 0.
        if (curHurtIntervalTm > 0)
        {
            curHurtIntervalTm -= Time.deltaTime;
        }
        else
        {
            curHurtIntervalTm = 0;
        }
    }

    public virtual void SetEnemyHurtType(HurtType type)
    {
    }
    /// <summary>
    /// While shield remains, ap.shieldDamage is the share of damage that goes straight to HP; the
    /// rest hits the shield, and any shield overflow carries into HP. Example: shield 10, damage
    /// 20, shieldDamage 0.25. The shield drops by 15 to -5 and HP loses 5. The -5 overflow is then
    /// added to HP, for a total HP loss of 10, and the shield is set to 0.
    /// </summary>
    public virtual void ReduceHp(AttackParam ap)
    {
        if (curShieldNum > 0)
        {
            curShieldNum -= (1 - ap.shieldDamage) * ap.damage;
            curHp -= ap.damage * ap.shieldDamage;
            if (curShieldNum <= 0)
            {
                curHp += curShieldNum;
                curShieldNum = 0;
            }
        }
        else
            curHp -= ap.damage;
    }

    /// <summary>
    /// 敌人设置死亡
    /// </summary>
    public virtual void SetDead()
    {
        // In chapter 0 at tutorial step 5, this death opens the next guide panel.
        if (DataManager.Instance.curSelectChapterI == 0)
        {
            if (DataManager.Instance.teacherStep == 5)
                DataManager.Instance.OpenGuide(GamePanel.instance.teachStep3);
        }
        // If this enemy started the last-kill slow motion in YeildDead, normal speed is restored
        // here, so destroying it does not leave the game running at 0.2.
        if (isSetTimeScale)
        {
            Time.timeScale = 1;
        }
        isDead = true;
        // Reports removal to LevelManager with false; SpawnInit reports the spawn with true.
        LevelManager.instance.RefeshEnemyList(false, this);
        if (isBoss)
        {
            UIManager.mInstance.panelGame.IsShowBoss(false);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// 敌人出生状态初始化
    /// </summary>
    public virtual void SpawnInit(EnemyClass enemyClass)
    {
        // A level of 0 or below is treated as 1. The level selects the config row for this monster
        // id that supplies life and shield.
        level = enemyClass.enemyLevel <= 0 ? 1 : enemyClass.enemyLevel;
        isDead = false;
        HP = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].life;
        curHp = HP;
        ShieldNum = ConfigData.Instance().enemyConfigdata[(int)curMonsterId][level].shieldValue;
        curShieldNum = ShieldNum;
        isAttackPlay = enemyClass.isAttackPlayer;
        waveI = enemyClass.curWaveI;
        curPathPoint = enemyClass.curPathPoint;
        curStayPathPoint = -1;
        CoordinateLinePointI = -1;
        curRoleMoveState = RoleMoveState.Move;
        isInHurt = false;
        // The enemy starts halted. Movement begins only when a Relive event calls
        // SetEnemyMoveToNextPoint, which clears this flag.
        isStopDoEvent = true;
        isWillDead = false;
        isDead = false;
        isArriveGoal = false;
        gameObject.SetActive(true);
        if (bloodDrop != null)
        {
            bloodDrop.gameObject.SetActive(false);
        }

        if (enemyHead != null)
        {
            enemyHead.SetActive(true);
        }

        // Reports the spawn to LevelManager with true, before the spawn sound plays.
        LevelManager.instance.RefeshEnemyList(true, this);
        SoundManager.self.SetEffectAC(SoundManager.self.enemyBornAudioClip[UnityEngine.Random.Range(0, SoundManager.self.enemyBornAudioClip.Length)]);
    }

    public virtual void SetEnemyAttack() { }

    /// <summary>
    /// 设置敌人事件
    /// </summary>
    /// <param name="Propertys"></param>

    public void SetEnemyEvent(EventEnemyProperty[] Propertys)
    {
        // Restarting resets the cursor and the delay, so the first event fires on the next
        // CheckEventIntervalTm call.
        isEventStart = true;
        curEventI = 0;
        intervalTm = 0;
        eventEnemyPropertys = Propertys;
    }
    //检查事件的间隔时间
    public void CheckEventIntervalTm()
    {
        // Runs once per frame. While the delay is positive it counts down; otherwise the next
        // event fires, and after the last event the script stops. An empty array stops the script
        // on the first call.
        if (isEventStart)
        {
            if (intervalTm > 0)
            {
                intervalTm -= Time.deltaTime;
            }
            else if (curEventI <= eventEnemyPropertys.Length - 1)
            {
                CreatEvents();
            }
            else
            {
                isEventStart = false;
            }
        }
    }
    /// <summary>
    /// Event-script state: SetEnemyEvent sets isEventStart, the countdown intervalTm and the cursor
    /// curEventI, and CreatEvents advances them.
    /// </summary>
    private bool isEventStart = false;
    private float intervalTm;
    private int eventLength;
    private int curEventI;
    /// <summary>
    /// isCancelIntervalTm lets CreatEvents skip an event's delay; isSetTimeScale marks that this
    /// enemy slowed time in YeildDead.
    /// </summary>
    private bool isCancelIntervalTm = false;
    private bool isSetTimeScale = false;

    /*事件创建*/
    private void CreatEvents()
    {
        // Fires the event at curEventI and always advances the cursor. It then loads that event's
        // nextTm as the delay before the next event.
        isCancelIntervalTm = false;
        EventEnemyProperty temp = eventEnemyPropertys[curEventI];
        switch (temp.eventType)
        {

            // Relive starts or resumes path movement. Stop only sets isStopDoEvent, which
            // CheckCanMove treats like arrival.
            case EventEnemyType.Relive:
                SetEnemyMoveToNextPoint();
                break;

            case EventEnemyType.Stop:
                isStopDoEvent = true;
                break;

            case EventEnemyType.ChangeState:
                if (temp.enemyState == EnemyState.ComeState)
                {
                    curComeStateI = temp.specialI;
                }
                if (temp.enemyState == EnemyState.SpecialComeState)
                {
                    curSpecialComeStateI = temp.specialI;
                }

                // A Skill event for an enemy without a skill is skipped and its delay dropped, so
                // the following event fires on the next frame.
                if (temp.enemyState == EnemyState.Skill && isHaveSkill == false)
                {
                    isCancelIntervalTm = true;
                    break;
                }
                else
                {
                    // While the enemy is hurt, the target state is stored in stopBeforeState
                    // first. CheckCanChange only lets Hurt exit to that state, Idle, Dead or
                    // Destroy, so without this step the change would be refused.
                    if (curState == EnemyState.Hurt && temp.enemyState != EnemyState.Idle)
                    {
                        stopBeforeState = temp.enemyState;
                    }
                    // Movement states are remembered so that recovery from a stop or a hurt
                    // resumes the same gait.
                    if (temp.enemyState == EnemyState.Run || temp.enemyState == EnemyState.Walk || temp.enemyState == EnemyState.Roll)
                    {
                        stopBeforeState = temp.enemyState;
                    }
                    ChangerEnemyState(temp.enemyState);
                }
                break;
        }
        curEventI += 1;
        if (isCancelIntervalTm == false)
        {
            intervalTm = temp.nextTm;
        }
    }

    /// <summary>
    /// 动画名字的后面数字与currentIndex所代表的是否对应
    /// </summary>
    /// <returns></returns>
    public override bool isNameWithCurStateStype()
    {
        // Compares the Animator's current state, cached in animaInfo, with a name built from the
        // state and its index. For example, Attack with curAttackI 2 must be playing Attack2.
        // States other than Attack, Skill and Hurt return false.
        if (curState == EnemyState.Attack && animaInfo.IsName("Attack" + curAttackI))
        {
            return true;
        }
        else if (curState == EnemyState.Skill && animaInfo.IsName("Skill" + curSkillI))
        {
            return true;
        }
        else if (curState == EnemyState.Hurt && animaInfo.IsName("Hurt" + curHurtI))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Chooses the animation variant for a state by monster type. Int Range excludes its upper
    /// bound, so Range(0, 3) gives 0 to 2. Types or states not listed get 0.
    /// </summary>
    int GetStateAnimaI(EnemyState state)
    {
        int reValue = 0;
        switch (state)
        {
            case EnemyState.Attack:
                if (monsterType == EnemyType.NormalEnemy)
                {
                    reValue = UnityEngine.Random.Range(0, 3);
                }
                else if (monsterType == EnemyType.NurseEnemy)
                {
                    reValue = 0;
                }
                else if (monsterType == EnemyType.ButcherEnemy)
                {
                    reValue = UnityEngine.Random.Range(0, 2);
                }
                else if (monsterType == EnemyType.Boss0)
                {
                    reValue = UnityEngine.Random.Range(0, 2);
                }
                break;
            case EnemyState.Idle:
                if (monsterType == EnemyType.Boss0)
                {
                    reValue = 0;
                }
                else
                {
                    reValue = UnityEngine.Random.Range(0, 2);
                }
                break;
            case EnemyState.Walk:
                if (monsterType == EnemyType.NormalEnemy)
                {
                    reValue = UnityEngine.Random.Range(0, 3);
                }
                else if (monsterType == EnemyType.NurseEnemy)
                {
                    reValue = UnityEngine.Random.Range(0, 2);
                }
                else if (monsterType == EnemyType.ButcherEnemy)
                {
                    reValue = 0;
                }
                else if (monsterType == EnemyType.Boss0)
                {
                    reValue = 0;
                }
                break;
            case EnemyState.Run:
                if (monsterType == EnemyType.NormalEnemy)
                {
                    reValue = UnityEngine.Random.Range(0, 2);
                }
                else
                {
                    reValue = 0;
                }
                break;
        }
        return reValue;
    }

    //隐藏敌人的攻击范围模块
    public void HideAllAttack()
    {
        // Deactivates every entry of Attacks.
        for (int i = 0; i < Attacks.Length; i++)
        {
            Attacks[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置怪物的下一个路径点
    /// </summary>
    public void SetEnemyMoveToNextPoint()
    {
        // Clears the halt first so that SetEnemyDeadStop below kills the tweens. A dying enemy
        // does not advance.
        isStopDoEvent = false;
        if (isWillDead)
        {
            SetEnemyDeadStop();
            return;
        }
        // Hands the enemy to curSpring through SetMoveToNext.
        SetMoveToNext();
        if (curState == EnemyState.Run || curState == EnemyState.Walk || curState == EnemyState.Roll)
        {
            stopBeforeState = curState;
        }
        // A boss that is hurt or blocked from attacking starts its new move paused.
        if (isBoss)
        {
            if (isInHurt || isStopDoAttack)
            {
                SetRoleStopMove(RoleMoveState.Stop);
            }
        }
    }
    /// <summary>
    /// 敌人设置死亡移动
    /// </summary>
    public void SetEnemyDeadStop()
    {
        // Kills all DOTween tweens on the transform, but only when the enemy is not halted by
        // isStopDoEvent.
        if (!isStopDoEvent)
        {
            curTransform.DOKill();
        }
    }

    /// <summary>
    /// 等待销毁敌人
    /// <param name="isDestroy"> 血归零 or 最后一个敌人 </param>
    /// </summary>
    public void YeildDead(bool isDestroy)
    {
        // true means this enemy is being removed now; false means it is only dying, and the slow
        // motion may start without removal.
        if (isDestroy)
        {
            // Last-kill slow motion runs only if all of these hold: no enemy has triggered it yet,
            // this enemy has not already slowed time, every listed enemy is dying, the game is not
            // won, and the last enemy has been created. Time then runs at 0.2. After the 0.4 delay
            // given to Tool.SetCoroutine, normal speed returns and the enemy is removed; if the
            // condition fails, the enemy is removed at once.
            if (!LevelManager.instance.isSetLastEnmyDeadTime && !isSetTimeScale && IsAllEnemyDead() && GameManager.instance.gamestate != GameState.Win && LevelManager.instance.isLastEnemyCreat)
            {
                isSetTimeScale = true;
                Time.timeScale = 0.2f;
                Tool.SetCoroutine(this, () =>
                {
                    // Setting isSetLastEnmyDeadTime on LevelManager keeps later deaths from
                    // starting the effect again.
                    LevelManager.instance.isSetLastEnmyDeadTime = true;
                    Time.timeScale = 1;
                    SetDead();
                }, 0.4f, false);
            }
            else
            {
                SetDead();
            }
        }
        else
        {
            // Same slow motion, without removal. isSetTimeScale is set so that SetDead restores
            // speed if the enemy is destroyed first.
            if (!LevelManager.instance.isSetLastEnmyDeadTime && IsAllEnemyDead() && GameManager.instance.gamestate != GameState.Win && LevelManager.instance.isLastEnemyCreat)
            {
                isSetTimeScale = true;
                Time.timeScale = 0.2f;
                Tool.SetCoroutine(this, () =>
                {
                    LevelManager.instance.isSetLastEnmyDeadTime = true;
                    Time.timeScale = 1;
                }, 0.4f, false);
            }
        }
    }

    /// <summary>
    /// 当是最后一个enemy时候，所有存在的敌人都是死亡状态
    /// </summary>
    bool IsAllEnemyDead()
    {
        // Returns true when every enemy in LevelManager.LevelEnemys is marked isWillDead, and also
        // for an empty list. Enemies that are only dying already count as dead.
        for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
        {
            if (!LevelManager.instance.LevelEnemys[i].isWillDead)
            {
                return false;
            }
        }
        return true;
    }
    /// <summary>
    /// Name of the Animator integer that selects the main state; ChangerEnemyState writes the
    /// EnemyState value to it.
    /// </summary>
    public static string StateI = "StateI";
}
