/*
 * Base class for bosses that holds tuning for the attack, hurt, taunt, shield and violent phases,
 * plus their countdowns. On spawn it shows the boss health bar and registers itself as the
 * player's current boss. It also builds the HP thresholds that start hurt phases.
 */
using UnityEngine;

public class BossEnemy : Enemy
{
    public float attackRadius;
    /// <summary>
    /// 一次攻击持续时间
    /// </summary>
    public float attackStayTm;
    /// <summary>
    /// 攻击中的冒吼时间
    /// </summary>
    public float attackProvactionWaitTm;
    /// <summary>
    /// 玩家被击后的后撤持续时间
    /// </summary>
    public float setPlayerHurtStayTm;

    /// <summary>
    /// 一次受伤持续时间
    /// </summary>
    public float hurtStayTm;
    /// <summary>
    /// 受机吼叫持续时间
    /// </summary>
    public float hurtProvactionWaitTm;

    /// <summary>
    /// Countdowns for the phases configured above, which Boss0 runs down each frame and refills
    /// when a phase starts.
    /// </summary>
    protected float curAttackStayTm;
    protected float curAttackProvactionWaitTm;
    protected float curHurtStayTm;
    protected float curhurtProvactionWaitTm;

    /// <summary>
    /// 盾牌恢復速度
    /// </summary>
    public float shieldAddSpeed;
    /// <summary>
    /// 狂暴行动速度（动画速度）
    /// </summary>
    public float violentSpeedAdd;
    /// <summary>
    /// 狂暴乘受击时间的系数
    /// </summary>
    public float voilentHurtTmReduce;
    /// <summary>
    /// 狂暴伤害增加倍数
    /// </summary>
    public float violentDamageAdd;

    /// <summary>
    /// 扣血比例
    /// </summary>
    [Range(0, 1)]
    public float hpDropHurt;

    [Range(0, 1)]
    /// <summary>
    /// 进入狂暴的血量比例
    /// </summary>
    public float violentHp;

    /// <summary>
    /// 当前是不是在无敌状态
    /// </summary>
    [System.NonSerialized]
    public bool isInvincible = false;

    /// <summary>
    /// 狂暴
    /// </summary>
    [System.NonSerialized]
    public bool isVoilent;

    public float lastHurtHp;
    public float[] hpSegment;

    public override void SpawnInit(EnemyClass enemyClass)
    {
        base.SpawnInit(enemyClass);
        Singleton<UIManager>.mInstance.panelGame.IsShowBoss(true);
        Singleton<UIManager>.mInstance.panelGame.SetBossBlood(HP, curHp,ShieldNum,curShieldNum);
        Player.instance.curBoss = this;

        // Starting from full HP, the first hurt phase begins when HP first falls to or below
        // hpSegment[0].
        lastHurtHp = HP;

        SetHpSegment();
    }

    private void SetHpSegment()
    {
        // The count is truncated, so an hpDropHurt of 0.3 gives 3 thresholds at 70%, 40% and 10%
        // of HP.
        int segNum = (int)(1 / hpDropHurt);
        hpSegment = new float[segNum];
        for (int i = 0; i < segNum; i++)
        {
            hpSegment[i] = HP * (1 - hpDropHurt * (i + 1));
        }
    }

    public virtual void PlayerSetEnemyStop()
    {

    }
}
