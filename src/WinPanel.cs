/*
 * Shows the end-of-level results. On enable it computes the score from kill counts and looks up
 * the chapter's passAward entry to grant gold and pick a star count. It then advances the unlocked
 * and passed level counters, starts the star animations and sets the ad slot. Buttons do nothing
 * for two seconds. After that, they either leave through a coroutine that loads a scene and opens
 * the gun or upgrade panel, or play a rewarded video that adds gold again. OnDisable parks the
 * title and stars so the next enable replays the animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

public class WinPanel : MonoBehaviour {
	public Button returnBtn;
	public Button gdBtn;
	public Button upgradeBtn;
	public Button watchVideo;
	/// <summary>
	/// Title transform: OnDisable parks it at scale 2 above the panel, and WaitShowStar moves it to
	/// posStar at scale 1.
	/// </summary>
	public Transform win;

	public Vector3 posStar;
	public GameObject[] stars;
	public Transform[] starPos;
	/// <summary>
	/// Set by SetGoldAward to a value from 0 to 5 and read by OnEnable to decide how many of stars
	/// and starPos are animated, so both arrays need at least five entries.
	/// </summary>
	public int openStarNum;
	public GameObject top;
	/// <summary>
	/// Gate for every button: false on enable and once the panel is left, set true by WaitForClick
	/// after two seconds.
	/// </summary>
	public bool isclick;
	public int score;
	public Text nomoreKillnum;
	public Text headKillnum;
	public Text totalScore;
	public Text goldAward;
	public Text textMess;
	/// <summary>
	/// Set by the upgrade button so StartGoBackCapter opens the role upgrade panel instead of the
	/// gun panel; cleared in Start and again after use.
	/// </summary>
	bool isJumpRoleUpadte=false;
	/// <summary>
	/// Base gold of the current chapter; the win grants twice this and a watched video adds twice
	/// this again.
	/// </summary>
	int awardNumber;
	System.DateTime time;

	[System.Serializable]
	public class PassAward {
		public int curLevel;
		public float totalscore;
		public int awarrdGold;
	}

	public List<PassAward> passAward = new List<PassAward>();
	// Use this for initialization
	void Start () {
		PromotionManager.instance.LoadData();//先请求手机壁纸信息
		isJumpRoleUpadte = false;
		
		// Until tutorial step 16 only the return button is offered, moved to (0, -179), the same
		// spot the level-12 branch in Update uses.
		if (DataManager.Instance.teacherStep < 16)
		{
			returnBtn.gameObject.transform.localPosition = new Vector3(0f, -179f, 0f);
			upgradeBtn.gameObject.SetActive(false);
			watchVideo.gameObject.SetActive (false);
		}
		else
		{	
			watchVideo.gameObject.SetActive (true);
			upgradeBtn.gameObject.SetActive(true);
		}

		//添加事件
		EventTriggerListener.Get(returnBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(watchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);//看视频双倍奖励
		EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}
	
	// Update is called once per frame
	void Update () {
		// The flag is cleared after one read, so the button is switched on once per load result.
		if (PromotionManager.instance.isLoadDate == true) {
			PromotionManager.instance.isLoadDate = false;
			gdBtn.gameObject.SetActive (true);
		}

		// Checked every frame: from player level 12 the upgrade button is hidden and the return
		// button takes its place.
		if(DataManager.Instance._savePlayers.level >= 12) {
			upgradeBtn.gameObject.SetActive(false);
			returnBtn.gameObject.transform.localPosition = new Vector3(0f, -179f, 0f);
		}
	}
	/// <summary>
	/// Picks the first band the score beats, comparing strictly. Above sc gives 5 stars and full
	/// gold; above 0.8, 0.6, 0.4 or 0.2 of sc gives 4 down to 1 stars and that fraction of gold,
	/// truncated; anything else gives 0. Example: sc 1000, goldNum 200, score 700 beats 600 but not
	/// 800, so 3 stars and 120 gold. The gold goes into the saved total immediately.
	/// </summary>
	public void SetGoldAward(float sc,int goldNum)
	{
		if (score>sc) 
		{
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + goldNum);
			goldAward.text = goldNum + string.Empty;
			openStarNum = 5;
		}
		else if(score>sc*0.8)
		{
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + (int)(goldNum * 0.8));
			goldAward.text =  (int)(goldNum * 0.8) + string.Empty;
			openStarNum = 4;
		}
		else if(score>sc*0.6)
		{
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + (int)(goldNum * 0.6));
			goldAward.text = (int)(goldNum * 0.6) + string.Empty;
			openStarNum = 3;
		}
		else if(score>sc*0.4)
		{
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + (int)(goldNum * 0.4));
			goldAward.text = (int)(goldNum * 0.4) + string.Empty;
			openStarNum = 2;
		}
		else if(score>sc*0.2)
		{
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + (int)(goldNum * 0.2));
			goldAward.text = (int)(goldNum * 0.2) + string.Empty;
			openStarNum = 1;
		}
		else
		{
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + (goldNum * 0));
			goldAward.text = 0 + string.Empty;
			openStarNum = 0;
		}
	}

	/// <summary>
	/// All three buttons share this handler, and each click is ignored until isclick is set.
	/// </summary>
	void OnButtonClick(GameObject go,  object _args, params object[] _params)
	{
		if (go == returnBtn.gameObject&&isclick)
		{
			SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
			SetReturnBtn();
		}
		if (go == watchVideo.gameObject&&isclick) {
			SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
			SetWatchVideo ();
		}
		if (go == upgradeBtn.gameObject&&isclick) {
			SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
			SetUpgrade();
		}
	}
	/// <summary>
	/// Same exit path as the return button, plus the flag that sends the player to the upgrade
	/// panel.
	/// </summary>
	public void SetUpgrade() {
		isJumpRoleUpadte = true;
		SetReturnBtn();
	}
	public void SetReturnBtn()
	{
		OnClickExitSure ();
	}
	/// <summary>
	/// Unpauses, marks the level over and opens the loading panel before starting the coroutine,
	/// because the coroutine looks that panel up by type and needs it open.
	/// </summary>
	public void OnClickExitSure()
	{
		isclick = false;
		TimeScale.SetPause(false);
		LevelManager.instance.isGameOver = true;
		GameManager.instance.gamestate = GameState.Failed;
		Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);			
		SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);
		StartCoroutine(StartGoBackCapter());

	}
		
	/// <summary>
	/// Hides pooled objects and waits for the loading panel to finish loading "Clear". It then
	/// closes the game and win panels and rebuilds uiPanels as a back stack: the gun panel alone,
	/// or the gun panel under the upgrade panel.
	/// </summary>
	IEnumerator StartGoBackCapter()
	{
		ResourcePool.Instance.SetHideAll();
		GameManager.instance.UIPool.SetHideAll();
		Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
		//等刚开始的加载完
		yield return LoadCoroutine;
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.WinPanel);
		DataManager.Instance.uiPanels.Clear();
		if(isJumpRoleUpadte) {
			isJumpRoleUpadte = false;
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
			DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
			DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
		} else {
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SelectGunPanel);//开启武器
			DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
		}

	}
	/// <summary>
	/// Chapters 0 to 9 map to ADPos -10 to -19 and screen ad 22 to 31; any other chapter reuses -19
	/// with screen ad 32. SetWatchVideo later passes ADPos to the rewarded video call.
	/// </summary>
	public void SetADPos()
	{
		switch (DataManager.Instance.curSelectChapterI) {
		case 0:
			DataManager.Instance.ADPos = -10;
			DataManager.Instance.OpenScreenAdvertisement(22);
			break;
		case 1:
			DataManager.Instance.ADPos = -11;
			DataManager.Instance.OpenScreenAdvertisement(23);
			break;
		case 2:
			DataManager.Instance.ADPos = -12;
			DataManager.Instance.OpenScreenAdvertisement(24);
			break;
		case 3:
			DataManager.Instance.ADPos = -13;
			DataManager.Instance.OpenScreenAdvertisement(25);
			break;
		case 4:
			DataManager.Instance.ADPos = -14;
			DataManager.Instance.OpenScreenAdvertisement(26);
			break;
		case 5:
			DataManager.Instance.ADPos = -15;
			DataManager.Instance.OpenScreenAdvertisement(27);
			break;
		case 6:
			DataManager.Instance.ADPos = -16;
			DataManager.Instance.OpenScreenAdvertisement(28);
			break;
		case 7:
			DataManager.Instance.ADPos = -17;
			DataManager.Instance.OpenScreenAdvertisement(29);
			break;
		case 8:
			DataManager.Instance.ADPos = -18;
			DataManager.Instance.OpenScreenAdvertisement(30);
			break;
		case 9:
			DataManager.Instance.ADPos = -19;
			DataManager.Instance.OpenScreenAdvertisement(31);
			break;
		default:
			DataManager.Instance.ADPos = -19;
			DataManager.Instance.OpenScreenAdvertisement(32);
			break;
		}
	}
	void OnEnable()
	{
		// Score is headshots times headKillScor plus nomoreKillNum times the per-kill score, for
		// example 3 × 50 + 12 × 10 = 270. It must be set before SetGoldAward compares against it.
		score = DataManager.Instance.HeadKillNum*DataManager.Instance.headKillScor +DataManager.Instance.score*DataManager.Instance.nomoreKillNum;
		nomoreKillnum.text = DataManager.Instance.nomoreKillNum+string.Empty;
		headKillnum.text = DataManager.Instance.HeadKillNum+string.Empty;
		totalScore.text = score+string.Empty;
		// Each matching entry grants gold with goldNum doubled. If no entry matches, openStarNum
		// and awardNumber keep their earlier values.
		for (int i = 0; i < passAward.Count; i++) {
			if (DataManager.Instance.curSelectChapterI == passAward [i].curLevel) {
				awardNumber = passAward [i].awarrdGold;
				SetGoldAward(passAward[i].totalscore,2*awardNumber);
			}
		}
		isclick = false;
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[5]);
		// Progress moves only when the won level is the newest unlocked one. The unlocked count
		// rises by one, capped at 25 and only while below ChapterMaxNum. The passed count rises
		// while below ChapterMaxNum - 1.
		if (DataManager.Instance.GetUnclockLevelNum() == DataManager.Instance.curSelectChapterI)
		{
			if (DataManager.Instance.GetUnclockLevelNum() < DataManager.Instance.ChapterMaxNum)
			{
				if (DataManager.Instance.GetUnclockLevelNum() + 1 >25)
				{
					DataManager.Instance.SetUnclockLevelNum(25);
				}
				else
				{
					DataManager.Instance.SetUnclockLevelNum(DataManager.Instance.GetUnclockLevelNum() + 1);
				}
			}
			if (DataManager.Instance.GetPassLevelNum() < DataManager.Instance.ChapterMaxNum - 1)
			{
				DataManager.Instance.SetPassLevelNum(DataManager.Instance.GetPassLevelNum() + 1);
			}
		}

		// The title lands at 0.5 s and star i at 0.4 + 0.2·i s, because timerAnim grows before
		// each use: 0.4, 0.6, 0.8 and so on.
		float timerAnim = 0.2f;
		StartCoroutine(WaitShowStar(win, posStar, new Vector3(1.2f, 1.2f, 1.2f), 0.5f));
		for (int i = 0; i < openStarNum; i++)
		{
			timerAnim = timerAnim + 0.2f;
			stars[i].SetActive(true);
			stars[i].transform.SetParent(top.transform);
			StartCoroutine(WaitShowStar(stars[i].transform, starPos[i].localPosition, new Vector3(1.35f, 1.35f, 1.35f), timerAnim));
		}
		StartCoroutine(WaitForClick());
		// Called here so ADPos is set before the video button becomes clickable.
		SetADPos();
		GMGSDK.SendGameOverLog(true,DataManager.Instance.revieveCount,1000f,score,20,2*awardNumber);
	}
	IEnumerator WaitForClick()
	{
		yield return new WaitForSeconds(2f);
		isclick = true;
	}

	#region 商星显示动画过程
	/// <summary>
	/// After mtime, moves obj to pos1 and scales it from its parked size to 1 in 0.1 s, then pulses
	/// it out to scale and back once (two yoyo loops).
	/// </summary>
	IEnumerator WaitShowStar(Transform obj, Vector3 pos1, Vector3 scale,float mtime)
	{
		yield return new WaitForSeconds(mtime);
		SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[7]);
		obj.DOLocalMove(pos1, 0.1f);
		obj.DOScale(Vector3.one, 0.1f);
		yield return new WaitForSeconds(0.1f);
		obj.DOScale(scale, 0.1f).SetLoops(2, LoopType.Yoyo);
	}
	#endregion

	/// <summary>
	/// Puts the title and every star back at scale 2 in their start positions and hides the stars;
	/// the next OnEnable animation starts from there.
	/// </summary>
	void OnDisable()
	{
		win.localScale = new Vector3(2f, 2f, 2f);
		win.localPosition = new Vector3(0f, 506f, 0);
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i].transform.localScale = new Vector3(2f, 2f, 2f);
			stars[i].transform.localPosition = new Vector3(3.3f,423f,0f);
			stars[i].SetActive(false);
		}
	}
	/// <summary>
	/// The daily check uses the saved last-watch time, which long.Parse reads and which throws if
	/// the saved string is not a number. Past the daily limit a text panel shows for three seconds.
	/// Otherwise the ad is requested, and a watched ad raises and saves the watch count.
	/// </summary>
	public void SetWatchVideo() {
		Debug.Log ("1");
		DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo (long.Parse (DataManager.Instance.GetLastWatchTimeInWin ()), DataManager.Instance.curWinVideoShowCntConfig);
		if (DataManager.Instance.curWinVideoShowCntConfig > DataManager.Instance.WinVideoShowCntConfig) {
			Debug.Log ("当天看视频次数已过");
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TextPanel);	
			StartCoroutine (WaitForTimeClossTextPanel ());
		}else {
			GMGSDK.ShowAdAndVideo (DataManager.Instance.ADPos, (bool result, PushType adType, AdPlayResultCode code, int cdTime) => {   
				if (result) {
					// 弹出了广告
					if(code == AdPlayResultCode.Play) {
					}
					Debug.Log ("广告cg");
					textMess.text = "Congratulations! Double reward";
					textMess.gameObject.SetActive (true);
					// Adds another 2 × awardNumber and shows 4 × awardNumber. With a base of 50,
					// the win gives 100, this adds 100 and the label reads 200. The success time
					// is saved as DateTime ticks.
					DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() + 2 * awardNumber);
					goldAward.text = awardNumber * 4 + string.Empty;
					time = System.DateTime.Now;
					DataManager.Instance.SetLastWatchTimeInWin (time.Ticks.ToString ());
					DataManager.Instance.curWinVideoShowCntConfig++;
					DataManager.Instance.SetWinWatchVideoNum (DataManager.Instance.curWinVideoShowCntConfig);
					DataManager.Instance.GetWinWatchVideoNum ();
				} else {
					if (adType == PushType.Vedio && cdTime > 0) {                // 显示游戏 - 视频广告 - 间隔时间相关操作
						textMess.text =("Watch too dense video, please try again in" + cdTime+" seconds ");
						textMess.gameObject.SetActive (true);
					}
				}
			});
		}
	}

	IEnumerator WaitForTimeClossTextPanel() {
		yield return new WaitForSeconds (3f);
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TextPanel);
	}
}
