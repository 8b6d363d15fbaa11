/*
 * Moves the player along a path and decides when it must stop. Each frame, Update counts down
 * event delays, checks whether the spawners gating a stop are finished, times out hurt stops,
 * holds the player when it is too far from the boss, and runs down invincibility. Three flags
 * (isStopDoEvent, isInHurt, isStopWaitForBoss) together decide through SetPlayerMove and
 * CheckDisWithBoss whether SetRoleStopMove moves or stops the role, and a scripted stop outranks
 * the other two. SetPlayerEvent hands in an EventProperty array, which CreatEvents plays one entry
 * at a time, waiting each entry's nextTm between them.
 */
using DG.Tweening;
using UnityEngine;
public class Player : RoleBase
{
	/// <summary>
	/// Set in Awake, so other scripts reach whichever Player woke most recently.
	/// </summary>
	public static Player instance;

	public Transform headPoint;

	public RoadForwardType curRoadType;

	public EnemyCreat[] unlockEnemyCreats;

	public EventProperty[] eventPropertys;

	private float curHurtStayTm;

	public BossEnemy curBoss;

	public int maxDisWithBoss;

	public float invincibleTm;

	private float curInvincibleTm;

	private int unlockNum;

	private bool isEventStart;

	private float intervalTm;

	private int eventLength;

	private int curEventI;

	public bool isStopWaitForBoss;


	void Awake()
	{
		instance = this;
		curTransform = this.transform;
		curStayPathPoint = -1;
		curPathPoint = 0;
		CoordinateLinePointI = -1;
	}

	void Start()
	{
		Init();
	}

	public void Init()
	{
		gameObject.SetActive(true);
		CameraManager.instance.SetFollowTarget(headPoint);
		CameraManager.instance.SetCrossStarPos(Vector2.zero);
		CameraManager.instance.playerGun.StartSwitch(DataManager.Instance._savePlayers.selectGunIs[0]);
		isStopDoEvent = false;
		isArriveGoal = false;
		curRoleMoveState = RoleMoveState.Move;
		// Max HP comes from the role config row for the current player at its saved level, so both
		// indices must be in range.
		HP = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers.level].life;
		curHp = HP;
		curInvincibleTm = 0;
	}

	void Update()
	{
		CheckEventIntervalTm();
		CheckUnlockEnemy();
		CheckHurtStayTm();
		CheckDisWithBoss();
		CheckcInvincibleTm();
	}

	public void SetCameraBack(bool isBack)
	{
		if(isBack)
		{
			curSpring.springPath.pathMode = PathMode.Ignore;
		}
		else
		{
			curSpring.springPath.pathMode = PathMode.Full3D;
		}
	}

	public void SetCameraRotate(Vector3 endPos, float tm)
	{
		CameraManager.instance.SetCameraRotate(endPos, tm);
	}

	public void PathPoints(Vector3[] pathPoints)
	{
		// The direction comes only from the heights of the first two points, which must exist.
		// Normal needs exactly equal y values.
		if (pathPoints[1].y > pathPoints[0].y)
		{
			curRoadType = RoadForwardType.Up;
		}
		else if (pathPoints[1].y == pathPoints[0].y)
		{
			curRoadType = RoadForwardType.Normal;
		}
		else
		{
			curRoadType = RoadForwardType.Down;
		}
	}

	public void SetUnlockenemyCreats(EnemyCreat[] ec)
	{
		unlockEnemyCreats = ec;
	}

	private void CheckUnlockEnemy()
	{
		// Finished spawners are recounted every frame. With 3 spawners of which 2 are over, the
		// stop holds; once all 3 are over during a scripted stop, the list is cleared and movement
		// resumes.
		if (unlockEnemyCreats != null && unlockEnemyCreats.Length > 0)
		{
			unlockNum = 0;
			for (int i = 0; i < unlockEnemyCreats.Length; i++)
			{
				if (unlockEnemyCreats[i].isAllOver)
				{
					unlockNum++;
				}
			}
			if (unlockNum >= unlockEnemyCreats.Length && isStopDoEvent)
			{
				unlockEnemyCreats = null;
				SetPlayerMove(RoleStopType.DoEvent, false);
			}
		}
	}

	/// <summary>
	/// The sequence restarts at index 0 with no wait, so the first event fires on the next Update.
	/// </summary>
	public void SetPlayerEvent(EventProperty[] Propertys)
	{
		isEventStart = true;
		curEventI = 0;
		intervalTm = 0;
		eventPropertys = Propertys;
	}

	private void CheckEventIntervalTm()
	{
		if (isEventStart)
		{
			// A nextTm of 1.5 means about 1.5 seconds of frames pass before the next event. Once
			// the index passes the last entry, the sequence switches off.
			if (intervalTm > 0)
			{
				intervalTm -= Time.deltaTime;
			}
			else
			{
				if (curEventI <= eventPropertys.Length - 1)
				{
					CreatEvents();
				}
				else
				{
					isEventStart = false;
				}
			}
		}
	}

	/// <summary>
	/// Plays one event, then moves the index on and sets the wait to that event's nextTm. A Stop
	/// event that carries spawners leaves its release to CheckUnlockEnemy.
	/// </summary>
	private void CreatEvents()
	{
		EventProperty evp = eventPropertys[curEventI];
		switch (evp.eventType)
		{
			case EventType.CameraRotate:
				SetCameraRotate(evp.rotateGoal, evp.rotateTm);
				break;
			case EventType.MoveBack:
				SetCameraBack(true);
				break;
			case EventType.CreatEnemy:
				evp.enemyCreatTf.gameObject.SetActive(true);
				break;
			case EventType.Relive:
				SetPlayerMove(RoleStopType.DoEvent, false);
				break;
			case EventType.Stop:
				SetPlayerMove(RoleStopType.DoEvent, true);
				if (evp.unlockEnemyCreats != null && evp.unlockEnemyCreats.Length > 0)
				{
					SetUnlockenemyCreats(evp.unlockEnemyCreats);
				}
				break;
		}
		curEventI++;
		intervalTm = evp.nextTm;
	}

	private void SetPlayerMove(RoleStopType type, bool isStop)
	{
		// Requests are ignored while dead, except the death stop itself, and after a win.
		if ((isDead && type != RoleStopType.DoDead) || GameManager.instance.gamestate == GameState.Win)
		{
			return;
		}
		switch (type)
		{
			case RoleStopType.DoEvent:
				isStopDoEvent = isStop;
				// Releasing a scripted stop moves on to the next path point. The role then stops
				// again at once if a hurt or boss-wait hold is still active.
				if (!isStopDoEvent)
				{
					SetMoveToNext();
					if (isInHurt || isStopWaitForBoss || GameManager.instance.gamestate == GameState.Win)
					{
						SetRoleStopMove(RoleMoveState.Stop);
					}
				}
				break;
			case RoleStopType.DoHurt:
				isInHurt = isStop;
				// A hurt change moves or stops the role only when no scripted stop is active.
				// Recovering from a hit still leaves the role stopped while it waits for the boss.
				if (!isStopDoEvent)
				{
					if (isInHurt)
					{
						if (curRoleMoveState == RoleMoveState.Move)
						{
							SetRoleStopMove(RoleMoveState.Stop);
						}
					}
					else
					{
						if (!isStopWaitForBoss && curRoleMoveState == RoleMoveState.Stop)
						{
							SetRoleStopMove(RoleMoveState.Move);
						}
					}
				}
				break;
			case RoleStopType.DoDead:
				if (!isStopDoEvent)
				{
					SetRoleStopMove(RoleMoveState.Stop);
				}
				break;
		}
	}

	void CheckDisWithBoss()
	{
		if (curBoss != null && curCoordinateLine != null && !isDead)
		{
			// Acts only when the state changes: it holds once the distance along the line reaches
			// maxDisWithBoss and releases once the distance falls below it. A scripted or hurt
			// stop keeps control of movement.
			if (curCoordinateLine.GetDistance(CoordinateLinePointI, curBoss.CoordinateLinePointI) >= maxDisWithBoss)
			{
				if (!isStopWaitForBoss)
				{
					isStopWaitForBoss = true;
					if (!isStopDoEvent && !isInHurt)
					{
						SetRoleStopMove(RoleMoveState.Stop);
					}
				}
			}
			else
			{
				if (isStopWaitForBoss)
				{
					isStopWaitForBoss = false;
					if (!isStopDoEvent && !isInHurt)
					{
						SetRoleStopMove(RoleMoveState.Move);
					}
				}
			}
		}
	}

	private void CheckHurtStayTm()
	{
		// The timer keeps falling while the role moves. So whenever the role is stopped with the
		// timer spent, for any reason, the hurt hold is released in that frame.
		if (!(curHurtStayTm <= 0 && curRoleMoveState == RoleMoveState.Stop))
		{
			curHurtStayTm -= Time.deltaTime;
		}
		else
		{
			curHurtStayTm = 0;
			SetPlayerMove(RoleStopType.DoHurt, false);
		}
	}

	private void CheckcInvincibleTm()
	{
		if (curInvincibleTm > 0)
		{
			curInvincibleTm -= Time.deltaTime;
		}
		else
		{
			curInvincibleTm = 0;
		}
	}

	public override void ReceiveAttack(AttackParam ap)
	{
		// Hits are ignored while dead or during the invincibility window after a revive.
		if (isDead || curInvincibleTm > 0)
		{
			return;
		}
		curHp -= ap.damage;
		// HP is clamped at 0. Death switches the camera, stops movement through DoDead and sets
		// the game to Failed. The hurt sound, shake and UI below still play on the killing hit.
		if (curHp <= 0)
		{
			curHp = 0;
			isDead = true;
			CameraManager.instance.SetPlayerDeadCamera(true);
			SetPlayerMove(RoleStopType.DoDead, true);
			GameManager.instance.gamestate = GameState.Failed;
		}
		
		SoundManager.self.SetEffectAC(SoundManager.self.playerHurtAudioClip);
		CameraManager.instance.CameraShake(0.04f, 0.035f, 0.05f, 0.02f);
		Singleton<UIManager>.mInstance.panelGame.ChackPlayerIsHurt(ap.damage);
		Singleton<UIManager>.mInstance.panelGame.ShowRoleHurt(true);
    }

	public void SetPlayerRevive()
	{
		// Grants invincibleTm seconds of immunity, restores full HP and resumes movement unless a
		// scripted stop holds.
		curInvincibleTm = invincibleTm;
		if(!isStopDoEvent)
		{
			SetRoleStopMove(RoleMoveState.Move);
		}
		curHp = HP;
		isDead = false;
		
		CameraManager.instance.SetPlayerDeadCamera(false);
		GameManager.instance.gamestate = GameState.GameRun;
	}

	/// <summary>
	/// After hurtTm seconds, CheckHurtStayTm releases this stop once the role is standing still.
	/// </summary>
	public void SetPlayerHurtStop(float hurtTm)
	{
		curHurtStayTm = hurtTm;
		SetPlayerMove(RoleStopType.DoHurt, true);
	}

	public override void AddHp(int rate)
	{
		base.AddHp(rate);
		// The heal effect spawns at the player's position after the base heal.
		ResourcePool.Instance.Spawn(GameManager.instance.hpAddEffect, curTransform.position, Quaternion.identity);
	}
}
