/*
 * On each enable, an attack object under an enemy deals that enemy's configured attack to the
 * player at once. The value comes from enemyConfigdata by monster id and level. A boss in violent
 * mode has it multiplied by violentDamageAdd, and every boss also gets PlayerSetEnemyStop. Objects
 * of other self types do nothing on enable.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class DistanceAttack : MonoBehaviour
{
    [System.Serializable]
    public class LoopAtt
    {
        public bool isLoopHurt;
        [VisibilityWithBool("isLoopHurt",true)]
        public float AttackCD = 0.25f;
    }


    public SelfType selfType;
    [Tooltip("是否是技能，需要读取技能表")]
    public bool IsSkill;
    [VisibilityWithBool("IsSkill",true)]
    public int CurSkillId;

    protected RoleBase roleBase;


    [NonSerialized]
    public bool isStopAtt;
    float CurAttackCD;
    float AttackBase;
    float CritRate;
    float CritDamage;

    float delayTime;
    bool isCanPlayAudio = true;


    private void Awake()
    {
        // For SelfType.Enemy the parent RoleBase must be an Enemy, since setRoleHurt uses the cast
        // result directly.
        roleBase = GetComponentInParent<RoleBase>();
    }

    void OnEnable()
    {
        isCanPlayAudio = true;
        if (IsSkill)
        {
            ReadSkillData();
        }
        setRoleHurt();
    }

    void OnDisable()
    {
        isStopAtt = false;
    }

    void setRoleHurt()
    {
        if (selfType == SelfType.Enemy)
        {
            Enemy enemy = roleBase as Enemy;

            AttackParam attP = new AttackParam();
            attP.damage = ConfigData.Instance().enemyConfigdata[(int)enemy.curMonsterId][enemy.level].atk;
            if (enemy is BossEnemy boss)
            {
                if (boss.isVoilent)
                {
                    attP.damage *= boss.violentDamageAdd;
                }
                boss.PlayerSetEnemyStop();
            }
            Player.instance.ReceiveAttack(attP);
            // The audio flag is cleared here and given a callback that sets it back, with a delay
            // of delayTime times 0.7; OnEnable also resets it.
            if (isCanPlayAudio)
            {
                isCanPlayAudio = false;
                Tool.SetCoroutine(this, () => {
                    isCanPlayAudio = true;
                }, delayTime * 0.7f);
            }
        }
    }


    void ReadSkillData()
    {
    }

}
