/*
 * Controls the gun in the player's hands: which model is shown, where it aims and which animation
 * state it is in. StartSwitch either plays the put-away animation or, when no gun is out yet,
 * builds one at once with SwitchGun. SwitchGun reuses or instantiates the model under
 * creatPoint[curGunI], applies the saved material, loads level data and refills the magazine.
 * Shooting and reloading go through SetAnimation, which asks CheckCanChageState whether the change
 * is allowed before restarting the matching animator state.
 */
using UnityEngine;

public class PlayerGun : MonoBehaviour
{
	[System.NonSerialized]
	public Transform curTransform;

	public Transform[] creatPoint;

	[System.NonSerialized]
	public GunProperty curGunProperty;

	public AnimatorStateInfo animaInfo;

	[System.NonSerialized]
	public Vector3 curMousePos;

	public GunState curGunStateType;

	[System.NonSerialized]
	public int curGunI;

	public float curFireIntervalTm;

	[System.NonSerialized]
	public int curBulletReloadNum;

	[System.NonSerialized]
	public int curBulletNum;

	/// <summary>
	/// Scale factors applied to the crosshair's screen position before the aim ray is cast.
	/// </summary>
	public float offsetX = 1;
	public float offsetY = 1;

	private Vector2 crossPos;

	void Awake()
	{
		curTransform = transform;
	}


	private void OnEnable()
	{
        // When the gun's shoot skill has this flag, its laser object is hidden each time this
        // component is enabled.
        if (curGunProperty != null &&  curGunProperty.shootSkill.isMoMei)
        {
			curGunProperty.shootSkill.maoMeiJiGuang.gameObject.SetActive(false);
			
		}

	}
	void Update()
	{
		if (curGunProperty != null)
		{
			// Re-aims only when the crosshair has moved since the last aim or the camera is
			// rotating.
			if (crossPos != CameraManager.instance.curCrossPoint||CameraManager.instance.isRotating)
			{
				AdjustRotation();
			}
		}

        if (curGunProperty != null)
        {
			animaInfo = curGunProperty.gunAnimator.GetCurrentAnimatorStateInfo(0);
		}
		CheckFireIntervalTm();
	}

	/// <summary>
	/// Casts a ray from the camera child through the scaled crosshair point and turns the gun
	/// toward the point 100 units along it. Offsets of 1 leave the crosshair point unchanged.
	/// </summary>
	public void AdjustRotation()
	{
		crossPos = CameraManager.instance.curCrossPoint;
		crossPos.x *=offsetX;
		crossPos.y *= offsetY;
		Ray ray = CameraManager.instance.cameraTf.GetComponentInChildren<Camera>().ScreenPointToRay(crossPos);
        curGunProperty.curTransform.LookAt(ray.GetPoint(100));
	}

	public void SetFireBullet(Vector3 bulletGoal)
	{
		// Refused during the fire interval or when the player is dead, and an empty magazine
		// starts a reload instead. Only the target is stored and the Shoot state requested; no
		// bullet is spawned here.
		if (curFireIntervalTm > 0 || Player.instance.isDead)
		{
			return;
		}
		if(curBulletNum <= 0)
		{
			RefreshBullet();
			return;
		}
		curMousePos = bulletGoal;
		SetAnimation(GunState.Shoot);
	}

	//切枪
	public void StartSwitch(int gunI)
	{
        // With a gun already out, a switch is accepted only from Idle or RefreshBullet, and it
        // plays ShowOver. With no gun out, the new gun is built immediately.
        if (curGunProperty!=null)
        {
			if (!(curGunStateType == GunState.Idle || curGunStateType == GunState.RefreshBullet))
			{
				return;
			}
			this.curGunI = gunI;
			SetAnimation(GunState.ShowOver);
		}
        else
        {
			this.curGunI = gunI;
			SwitchGun();
        }

		// Reached only on an accepted switch, so the new gun can fire without waiting.
		curFireIntervalTm = 0;
	}

	//拿枪
	public void SwitchGun()
	{
		// A model already parented under the slot is reused. Otherwise the prefab is instantiated,
		// its local transform is zeroed and its materials are set.
		if (creatPoint[curGunI].childCount > 0)
		{
			creatPoint[curGunI].GetChild(0).gameObject.SetActive(true);
			curGunProperty = creatPoint[curGunI].GetChild(0).GetComponentInChildren<GunProperty>();
		}
		else
		{
			GameObject go = GameObject.Instantiate(GameManager.instance.playerGunPre[curGunI], creatPoint[curGunI].position, Quaternion.identity);
			go.transform.SetParent(creatPoint[curGunI]);
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.Euler(Vector3.zero);
			go.transform.localScale = Vector3.one;

			for (int i = 0; i < go.GetComponent<GunProperty>().gunMate.Length; i++)
			{
				// Every listed renderer gets the saved material at mateIndex.
				go.GetComponent<GunProperty>().gunMate[i].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance._savePlayers.haveGuns[curGunI].gunMaterial[DataManager.Instance._savePlayers.haveGuns[curGunI].mateIndex];

				//枪材质特殊判断


                if (DataManager.Instance._savePlayers.haveGuns[curGunI].mateIndex==4)
                {
					if (curGunI==3 || curGunI == 6)
					{
						go.GetComponent<GunProperty>().gunMate[0].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance._savePlayers.haveGuns[curGunI].gunMaterial[2];
						go.GetComponent<GunProperty>().gunMate[1].GetComponent<SkinnedMeshRenderer>().material = DataManager.Instance._savePlayers.haveGuns[curGunI].gunMaterial[3];
					}
				}
				
			}


			curGunProperty = go.GetComponent<GunProperty>();
		}
		AdjustRotation();
		curGunProperty.gunData = ConfigData.Instance().gunConfigData[curGunI][DataManager.Instance._savePlayers.haveGuns[curGunI].gunLevel];
		// Guns that can fire while reloading carry a full magazine's worth of reload; all others
		// carry 1.
		curGunProperty.bulletReloadNum = curGunProperty.isCanShootWhenRefreshBullet ? curGunProperty.gunData.bulletMaxNum : 1;
		SetAnimation(GunState.ShowPre);
		SetBulletNum(true, 0);
		Singleton<UIManager>.mInstance.panelGame.ShwoCrossType();
	}

	public void RefreshBullet()
	{
		if (curBulletNum >= curGunProperty.gunData.bulletMaxNum)
		{
			return;
		}
		SetAnimation(GunState.RefreshBullet);
	}

	public void SetAnimation(GunState type)
	{
		// A refused change leaves both the state and the animator untouched.
		if (!CheckCanChageState(type))
		{
			return;
		}
		curGunStateType = type;
		string state = string.Empty;
		switch (curGunStateType)
		{
			case GunState.Idle:
				state = "Idle";
				break;
			case GunState.Shoot:
				state = "Shoot";
				break;
			case GunState.ShowPre:
				state = "ShowPre";
				break;
			case GunState.ShowOver:
				state = "ShowOver";
				break;
			case GunState.RefreshBullet:
				state = "RefreshBullet";
				break;
			case GunState.ShootReady:
				state = "ShootReady";
				break;
		}
		if (!string.IsNullOrEmpty(state))
		{
			// Layer -1 and normalized time 0 restart the state from its beginning, even if it is
			// already playing.
			curGunProperty.gunAnimator.Play(state, -1, 0);
		}

	}

	private bool CheckCanChageState(GunState type)
	{
		// Shoot is blocked while readying, showing or hiding the gun, and while reloading unless
		// the gun allows firing then. RefreshBullet is allowed only from Idle, and ShowOver only
		// from Idle or RefreshBullet. Any other target state is always allowed.
		switch (type)
		{
			case GunState.Shoot:
				if (curGunStateType == GunState.ShootReady || curGunStateType == GunState.ShowOver || curGunStateType == GunState.ShowPre || (curGunStateType == GunState.RefreshBullet && !curGunProperty.isCanShootWhenRefreshBullet))
				{
					return false;
				}
				break;
			case GunState.RefreshBullet:
				if (curGunStateType != GunState.Idle)
				{
					return false;
				}
				break;
			case GunState.ShowOver:
				if (curGunStateType != GunState.Idle && curGunStateType != GunState.RefreshBullet)
				{
					return false;
				}
				break;
		}
		return true;
	}

	private void CheckFireIntervalTm()
	{
		// The timer counts down until it goes negative, and is clamped to 0 on the following
		// frame.
		if (!(curFireIntervalTm < 0))
		{
			curFireIntervalTm -= Time.deltaTime;
		}
		else
		{
			curFireIntervalTm = 0;
		}
	}

	public void SetBulletNum(bool isReset, int num)
	{
		// A reset fills to the maximum. Otherwise num is added and the result clamped to 0..max:
		// with max 30, 2 plus -5 gives 0 and 28 plus 5 gives 30.
		if (isReset)
		{
			curBulletNum = curGunProperty.gunData.bulletMaxNum;
			curBulletReloadNum = curGunProperty.bulletReloadNum;
		}
		else
		{
			curBulletNum += num;
			if (curBulletNum < 0)
			{
				curBulletNum = 0;
			}
			if (curBulletNum >= curGunProperty.gunData.bulletMaxNum)
			{
				curBulletNum = curGunProperty.gunData.bulletMaxNum;
			}
		}

		// The reload count then mirrors the bullet count, overwriting the value set during a
		// reset.
		curBulletReloadNum = curBulletNum;
		if(curBulletReloadNum <= 0)
		{
			curBulletReloadNum = 0;
		}

		// The UI reads the bullet count from the gun held by CameraManager.
		Singleton<UIManager>.mInstance.panelGame.SetBulletNum(CameraManager.instance.playerGun.curBulletNum);
	}

	public void CheckIsRefreshBullet()
	{
		if(curBulletNum <= 0)
		{
			RefreshBullet();
		}
	}
}
