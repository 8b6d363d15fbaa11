/*
 * Spawns enemies for a level in configured waves, one enemy at a time. Update only runs once the
 * delayed start flag is set, pauses while the scene holds the maximum enemy count, and calls
 * createEnemyWithWaves, which counts WaitTime down and calls CreatEnemy when it runs out.
 * CreatEnemy walks the current wave's enemies, then moves to the next wave. A wave with bosses
 * spawns them first through a coroutine, then spawns its normal enemies. After the last wave, the
 * spawner waits until every enemy it spawned is dead before marking itself over and, if isLast,
 * telling LevelManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//敌人个体
[System.Serializable]
public class EnemyClass
{
    public GameObject Obj;//生成敌人的对象
    public float NextTime;//下一个怪物生成的等待时间 
    public Transform CreatPos;//生成该怪物的坐标 
    public int enemyLevel = 1; //怪物类型 
    public bool isKeyEnemy = false;//是否是关键敌人 
    public int curPathPoint; //行驶路线
    public bool isAttackPlayer; //是否攻击主角
    /// <summary>
    /// Filled at spawn time with LevelManager.curCreatEnemyWaves, before this object is handed to
    /// the enemy's SpawnInit.
    /// </summary>
    [NonSerialized]
    public int curWaveI;
}

[System.Serializable]
public class BossClass
{
    public GameObject Obj;
    public Transform CreatPos;
    public int enemyLevel;
    public bool isKeyEnemy = false;//是否是关键敌人
    public int curPathPoint; //行驶路线
    /// <summary>
    /// Only the first boss of a wave supplies these two delays.
    /// </summary>
    [Tooltip("与boss同一波怪物的第一次生成时间")]
    public float firstWaveDelay = 5;
    [Tooltip("与boss同一波怪物第一次生成之后的每波生成时间")]
    public float waveDelay = 10;
}


//敌人波数类（一波是多个怪物一起生成） 
[System.Serializable]
public class Wave
{
    /// <summary>
    /// Handed to LevelManager.SetEnemyCreat when the wave starts, so each wave appends one cooldown
    /// entry there.
    /// </summary>
    public float enemyAttackCd;//增加各类怪物的攻击速度（站在场景中的怪要减少间隔时间）
    public EnemyClass[] Enemys; //生成敌人数组 
    public BossClass[] BossEnemys;
    /// <summary>
    /// Becomes WaitTime when the spawner moves into this wave, and for wave 0 is added to
    /// FirstEnemyCreatTm. The large default means the wave waits until createEnemyWithWaves zeroes
    /// the timer.
    /// </summary>
    public float creatDelayTm = 1000000;//每一波到下一波相隔生成时间 
}

//生成敌人类
public class EnemyCreat : MonoBehaviour
{

    public float FirstEnemyCreatTm; //第一次生成敌人之间的等待时间 
    public Wave[] EnemyWaves;//所生成敌人波数a	

	private Enemy LastBiontOfWave;
	private Enemy keyEnemy;
	
	private bool isModeStart;//模式是否已经开始
    private bool isSpawnOver;
    private bool isCreatBoss;
	private bool isCreatingBoss;

    private float WaitTime;//等待时间 
    private int CurWaveI;//当前波数 
    private int CurBiontCreatI;//怪物的数量 

    private List<Enemy> curEnemyCreatlist = new List<Enemy>();

   /// <summary>
   /// Stalls the timer after the last normal enemy of a boss wave; createEnemyWithWaves later
   /// replaces it with the boss's waveDelay once no normal attackers remain.
   /// </summary>
   const float MAX_WAIT_TIME = 1000000;//此数值是为了防止在boss没有死亡的时候，spawn创建会接游戏过程中已经死亡的怪物，隐藏产生bug



    int bossEnemyCreatLoopI;
    Vector3 creatPos;
	Enemy boss;
    /// <summary>
    /// When false, the boss wave's waveDelay has not yet been applied after the stall; it is reset
    /// to true once applied, so the delay is set only once.
    /// </summary>
    bool isSetDelay = false;
	float waveDelayTmWhenBossStay;

    public bool isLast;
    [NonSerialized]
    public bool isAllOver = false;
    /// <summary>
    /// Resets counters and schedules the start each time the spawner is enabled. EnemyWaves must
    /// hold at least one wave, since wave 0 is read here and in StartSpawnEnemy.
    /// </summary>
    private void OnEnable()
    {
        CurWaveI = 0;
        CurBiontCreatI = 0;
        isSetDelay = true;
        StartSpawnEnemy();
        LevelManager.instance.SetEnemyCreat(EnemyWaves[CurWaveI].enemyAttackCd);
        curEnemyCreatlist.Clear();
    }

    private void CreatEnemy()
    {
        if (CurWaveI < EnemyWaves.Length)
        {
            // A wave with bosses takes this branch once: StartCoroutine runs StartSetBoss up to
            // its first yield, which sets isCreatingBoss before this call returns, so later calls
            // fall through to spawning the normal enemies.
            if(EnemyWaves[CurWaveI].BossEnemys.Length > 0 && !isCreatingBoss)
            {
                StartCoroutine(StartSetBoss(EnemyWaves[CurWaveI].BossEnemys));
                bossEnemyCreatLoopI = CurWaveI;
                waveDelayTmWhenBossStay = EnemyWaves[CurWaveI].BossEnemys[0].waveDelay;
                WaitTime = EnemyWaves[CurWaveI].BossEnemys[0].firstWaveDelay;
            }
            else if (CurBiontCreatI < EnemyWaves[CurWaveI].Enemys.Length)
            {
                creatPos = GetSpawnPoint(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI]);
                var newbiont = Instantiate(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].Obj, creatPos, EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].CreatPos.rotation).transform.GetComponent<Enemy>();
                EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].curWaveI = LevelManager.instance.curCreatEnemyWaves;
                curEnemyCreatlist.Add(newbiont);

                if (newbiont != null)
                {
                    newbiont.SpawnInit(EnemyWaves[CurWaveI].Enemys[CurBiontCreatI]);
                }
                if (CurBiontCreatI <= EnemyWaves[CurWaveI].Enemys.Length)
                {
                    // The delay before the next spawn comes from the enemy just spawned.
                    WaitTime = EnemyWaves[CurWaveI].Enemys[CurBiontCreatI].NextTime;
                }
                CurBiontCreatI++;
				// After the last normal enemy of a boss wave the spawner stalls instead of moving
				// on to the next wave.
				if(isCreatingBoss && CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length)
				{
                    isSetDelay = false;
					WaitTime = MAX_WAIT_TIME;
					LastBiontOfWave = newbiont;
				}
                else if(CurBiontCreatI >= EnemyWaves[CurWaveI].Enemys.Length && CurWaveI >= EnemyWaves.Length - 1 && isLast)
                {
                    LevelManager.instance.isLastEnemyCreat = isLast;

                }
            }
            else
            {
                // Moving past the last wave sets isSpawnOver; the shared wave counter goes up in
                // both cases.
                CurWaveI++;
                CurBiontCreatI = 0;
                isCreatingBoss = false;

                if (CurWaveI < EnemyWaves.Length)
                {
                    WaitTime = EnemyWaves[CurWaveI].creatDelayTm;
                    LevelManager.instance.SetEnemyCreat(EnemyWaves[CurWaveI].enemyAttackCd);
                }
                else
                {
                    isSpawnOver = true;
                }
                LevelManager.instance.curCreatEnemyWaves++;
            }
        }
    }

	IEnumerator StartSetBoss(BossClass[] BossEnemys)
	{
		isCreatingBoss = true;
        // Defers boss creation until after the current frame.
        yield return new WaitForSeconds(0f);
        for (int i = 0; i < BossEnemys.Length; i++)
		{
			creatPos = BossEnemys[i].CreatPos.position;
			boss = Instantiate(BossEnemys[i].Obj, creatPos, BossEnemys[i].CreatPos.rotation).GetComponent<Enemy>();
			if(boss != null)
			{
				if(GameManager.instance.gamestate == GameState.Failed || GameManager.instance.gamestate == GameState.Win) 
					break;

                boss.gameObject.SetActive(true);

                // The bosses get a fresh EnemyClass carrying only level and key flag; its other
                // fields keep their defaults, such as curPathPoint 0 and isAttackPlayer false.
                EnemyClass everyBoss = new EnemyClass();
                everyBoss.enemyLevel = BossEnemys[i].enemyLevel;
                everyBoss.isKeyEnemy = BossEnemys[i].isKeyEnemy;
                boss.SpawnInit(everyBoss);
			}
		}
        isCreatBoss = true;
        if(isLast)
        {
            LevelManager.instance.isLastEnemyCreat = isLast;
        }
	}


	/// <summary>
	/// Shortens the wait when no normal attackers remain, or when the key enemy has died, then
	/// counts down by frame time. During a boss wave, an empty field does not skip the wait; the
	/// stalled timer is replaced once by waveDelayTmWhenBossStay.
	/// </summary>
	void createEnemyWithWaves()
	{
        if (LevelManager.instance.curAttackNormalEnemyNum <= 0 )
        {
			if(!isCreatingBoss)
				WaitTime = 0;
			else if(!isSetDelay)
			{
                isSetDelay = true;
				WaitTime = waveDelayTmWhenBossStay;
			}
        }

		else if(LevelManager.instance.keyEnemy  != null && LevelManager.instance.keyEnemy.isDead )
        { //如果没有怪物，或者当前最想击杀的怪物已经死亡，那么就直接创建下一波怪物
            LevelManager.instance.keyEnemy = null;
            WaitTime = 0;
        }

        WaitTime -= Time.deltaTime;
        if (WaitTime <= 0)
        {
            CreatEnemy();
        }

    }

    // Update is called once per frame
    void Update()
    {
		// Spawning pauses, without counting down, while LevelEnemys is at or above
		// GameManager.maxEnemyCount.
		if(!isModeStart || isAllOver || LevelManager.instance.LevelEnemys.Count >= GameManager.instance.maxEnemyCount || GameManager.instance.gamestate == GameState.Failed) return;
		// Once spawning has ended or the game is won or over, nothing more spawns; the spawner
		// only waits for every enemy it created to be dead.
		if(isSpawnOver || LevelManager.instance.isGameOver || GameManager.instance.gamestate == GameState.Win)
		{
            for (int i = 0; i < curEnemyCreatlist.Count; i++)
            {
                if (!curEnemyCreatlist[i].isDead)
                {
                    return;
                }
            }
            isAllOver = true;
            if (isLast)
            {
                LevelManager.instance.isLastEnemyCreatOver = true;
            }
			return;
        }
        createEnemyWithWaves();

    }
    void SetAttackUnLock()
    {
        isAllOver = true;
    }

    void StartSpawnEnemy()
    {
		// Schedules isModeStart through Tool.SetCoroutine, with FirstEnemyCreatTm plus wave 0's
		// creatDelayTm as the time argument.
		Tool.SetCoroutine(this, () => {  //开始生成
			isModeStart = true;
		},  FirstEnemyCreatTm + EnemyWaves[0].creatDelayTm, false);
		LastBiontOfWave = null;
    }

    //获取生成点位置
    Vector3 getPosition(Vector3 Point)
    {
        RaycastHit Hit;
        // Casts 100 units straight down from 50 units above the point against the ground mask, so
        // ground up to 50 units below the point is found; a miss returns the point unchanged.
        if (Physics.Raycast(Point + Vector3.up * 50, -Vector3.up, out Hit, 100, ConstData.GroundLayerMask))
        {
            return Hit.point;
        }
        return Point;
        
    }
    /// <summary>
    /// Spawns at the configured transform's position as is, without ground snapping.
    /// </summary>
    Vector3 GetSpawnPoint(EnemyClass enemyClass)
    {
        return enemyClass.CreatPos.position;
    }


}
