/*
 * Holds the running state of a level as a singleton: which enemies exist, which are near the
 * player, the wave-based attack cooldowns and the win flags. Enemies register and unregister
 * through RefeshEnemyList, and spawners append one cooldown per wave. Each GameRun frame, Update
 * counts a shared timer down, lets one nearby enemy attack when it expires, then checks for a win.
 * loadGameLevel resets this data and loads the chapter scene.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using System;

public class LevelManager : MonoBehaviour
{	[System.Serializable]
	public class LevelInfor
	{

		public string chapterName;
		public AudioClip level_bgfight;
		public bool isBossChapter;
	}
    public static LevelManager instance;
    /// <summary>
    /// Raised by EnemyCreat each time a spawner moves past a wave, and stamped onto newly spawned
    /// enemies.
    /// </summary>
    public int curCreatEnemyWaves;
    public int curAttackNormalEnemyNum;//场景中普通攻击怪物的数量(不包括Boss)
    public int curAttackBossEnemyNum;//场景中boss怪的数量
    public int curKillEnemyNum;
    public int curHeadKillNum;
    /// <summary>
    /// When this enemy is dead, EnemyCreat clears it and spawns its next enemy at once.
    /// </summary>
    public Enemy keyEnemy; //死亡必须被击杀的敌人(怪物死亡的判断标准：怪物对玩家进行射击)

    public List<Enemy> LevelEnemys;
    public List<Enemy> NearPlayEnemy;
    /// <summary>
    /// Path indices of attacking enemies are only added here, without duplicates; they are cleared
    /// in InitData.
    /// </summary>
    public List<int> lineList; //不同路线上的点位
    /// <summary>
    /// Indexed in the order spawners register waves.
    /// </summary>
    public List<float> levelEnemyAttackCds; //每一波的射击间隔

    public float curEnemyAttackCd;
    /// <summary>
    /// Countdown until the next enemy may attack; 0 means an attacker is being chosen.
    /// </summary>
    public float tempEnemyAttackCd;
    

    public bool isGameOver = false;
	public bool isLastEnemyCreatOver = false;
    public bool isLastEnemyCreat = false;

    public bool isSetLastEnmyDeadTime = false;

    public int enemyIndex; //索引

    public LevelInfor[] levelInfors;

	public Enemy lastAttackEnemy;
    private Enemy selectAttackenemy;


	public bool isCanReduceAttackCd = true;
	public List<Enemy> tempEnemyList = new List<Enemy>();
    private void Awake()
    {
        // Whichever instance wakes last becomes the shared instance.
        instance = this;
        isGameOver = false;
    }
    /// <summary>
    /// 进入关卡时的初始化
    /// </summary>
    public void InitData()
    {
        // Called from loadChapterScene before the scene loads, so the new level starts with empty
        // lists and zeroed counters.
        LevelEnemys.Clear();
        NearPlayEnemy.Clear();
        lineList.Clear();
        levelEnemyAttackCds.Clear();
        curCreatEnemyWaves = 0;
        curAttackNormalEnemyNum = 0;
        curAttackBossEnemyNum = 0;
        keyEnemy = null;
        tempEnemyAttackCd = 0;
        isCanReduceAttackCd = true;
		isLastEnemyCreatOver = false;
        isGameOver = false;
        isLastEnemyCreat = false;
        curKillEnemyNum = 0;
        curHeadKillNum = 0;
        DataManager.Instance.HeadKillNum = 0;
        DataManager.Instance.nomoreKillNum = 0;
        DataManager.Instance.revieveCount = 0;
        isSetLastEnmyDeadTime = false;
    }

    public void AddDistancePlayNearEmy(Enemy nearEmy)
    {
        if (!NearPlayEnemy.Contains(nearEmy))
        {
            NearPlayEnemy.Add(nearEmy);
        }
    }

    public void DeleteDistancePlayNearEmy(Enemy nearEmy)
    {
        if (NearPlayEnemy.Contains(nearEmy))
        {
            NearPlayEnemy.Remove(nearEmy);
        }
    }

    /// <summary>
    /// Every removal counts as a kill. After any change, each enemy recomputes its front enemies
    /// and the shared cooldown is updated.
    /// </summary>
    public void RefeshEnemyList(bool isAdd,Enemy enemy)
    {
        if (isAdd)
        {
            curAttackNormalEnemyNum++;
            LevelEnemys.Add(enemy);
            if(!lineList.Contains(enemy.curPathPoint) && enemy.isAttackPlay)
            {
                lineList.Add(enemy.curPathPoint);
            }
        }
        else
        {
            curAttackNormalEnemyNum--;
            LevelEnemys.Remove(enemy);
            if (NearPlayEnemy.Contains(enemy))
            {
                DeleteDistancePlayNearEmy(enemy);
            }
            curKillEnemyNum++;
        }
        for(int i = 0; i < LevelEnemys.Count; i++)
        {
            LevelEnemys[i].GetForntEnemys();
        }
        SetEnemyAttackCd();
    }

    /// <summary>
    /// Picks the cooldown of the oldest wave still alive: j starts at the last entry and drops to
    /// the smallest waveI among living enemies. Example: cooldowns [2, 1.5, 1] with enemies from
    /// waves 1 and 2 give index 1, so 1.5. With no enemies the last entry is used; with no entries
    /// nothing changes.
    /// </summary>
    void SetEnemyAttackCd()
    {

        int j = levelEnemyAttackCds.Count-1;//获取列表count - 1 是因为序列号从0开始
        for (int i = 0; i < LevelEnemys.Count; i++)
        {
            if(LevelEnemys[i].waveI < j)
            {
                j = LevelEnemys[i].waveI;
            }
        }
        if(j >= 0)
        {
            curEnemyAttackCd = levelEnemyAttackCds[j];
        }
    }
    public void SetEnemyCreat(float cd)
    {
        levelEnemyAttackCds.Add(cd);
    }
	

	/// <summary>
	/// Lets one nearby enemy attack. With one candidate or no previous attacker the first is
	/// chosen; otherwise a random one that is not the previous attacker and not about to die. If
	/// none qualifies, or the chosen one is about to die, the timer stays at 0 and selection is
	/// tried again next frame.
	/// </summary>
	public void SelectEnemyToAttack()//第一个可以攻击的玩家，被索引
    {
		if(NearPlayEnemy.Count > 0)
		{
            if(NearPlayEnemy.Count == 1 || lastAttackEnemy == null)
            {
                selectAttackenemy = NearPlayEnemy[0];
            }
            else
            {
				tempEnemyList.Clear();

				//select random
				for(int i = 0; i < NearPlayEnemy.Count; i++)
				{
					if(NearPlayEnemy[i] != lastAttackEnemy && !NearPlayEnemy[i].isWillDead)
					{
						tempEnemyList.Add(NearPlayEnemy[i]);
					}
                    
				} 

				if(tempEnemyList.Count <= 0)
				{
					return;
				}
				selectAttackenemy = tempEnemyList[UnityEngine.Random.Range(0, tempEnemyList.Count)];
            }
            if (selectAttackenemy.isWillDead)
            {
                return;
            }
			selectAttackenemy.SetEnemyAttack();
            // A successful attack restarts the countdown and remembers the attacker so it is
            // skipped next time while others are available.
            tempEnemyAttackCd = curEnemyAttackCd;
            lastAttackEnemy = selectAttackenemy;
        }
    }
    void CheckEnemyAttackCd()
    {
        if (tempEnemyAttackCd > 0)
        {
            tempEnemyAttackCd -= Time.deltaTime;
        }
        else
        {
            tempEnemyAttackCd = 0;
            SelectEnemyToAttack();
        }
    }
	// Update is called once per frame
	void Update()
	{
		// Attack timing and win checks run only in GameRun, which loadChapterScene sets after the
		// scene has loaded.
		if(GameManager.instance.gamestate != GameState.GameRun)
			return;

        if (isCanReduceAttackCd)
        {
            CheckEnemyAttackCd();
        }
        SetGameWin();
    }

    public void loadGameLevel(int levelid)
    {

        StartCoroutine(goIntoLevel(levelid));
    }

    private IEnumerator goIntoLevel(int levelid)
    {



        // levelid indexes levelInfors, and its chapterName is passed on as the scene to load.
        var levelStr = levelInfors[levelid].chapterName;

        yield return StartCoroutine(loadChapterScene(levelStr));

    }

    private IEnumerator loadChapterScene(string levelstr)
    {
        // The loading panel is opened first because the scene load is run from that panel's
        // PanelLoading component.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        System.GC.Collect();
        this.InitData();

        Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene(levelstr));
        yield return LoadCoroutine;

        GameManager.instance.gamestate = GameState.GameRun;
        SoundManager.self.PlayBgAudioClip();
    }

    public void SetGameWin()
    {
			// A win needs no enemies left and the last spawner finished. Boss chapters then win at
			// once and stop the player; other chapters also need the player to have reached the
			// goal.
			if(LevelEnemys.Count <= 0 && GameManager.instance.gamestate != GameState.Win && isLastEnemyCreatOver)
			{
				if(levelInfors[DataManager.Instance.curSelectChapterI].isBossChapter)
				{
					GameManager.instance.gamestate = GameState.Win;
    				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.WinPanel);
                    Player.instance.SetRoleStopMove(RoleMoveState.Stop);
				}
				else if(Player.instance != null && Player.instance.isArriveGoal)
                {
                    GameManager.instance.gamestate = GameState.Win;
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.WinPanel);
				}
			}
        
    }

}
