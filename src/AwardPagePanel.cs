/*
 * Shows a reward popup each time it is enabled, picking title, image and amount from DataManager's
 * awardtype and crediting currency for the coin, gem and bundle awards. Every enable adds SetBack
 * to UIManager's PanelAction and every disable removes it, so SetBack can be triggered from there
 * as well as by the done button. SetBack may open a tutorial guide and notify the turntable, then
 * closes this panel and reopens the panel now last in the uiPanels history.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardPagePanel : MonoBehaviour {

	public static AwardPagePanel instance;

	#region 
	public Text titleText;
	public Text awardText;
	public RawImage awardImg;
	public GameObject goldAndDiamond;
	public GameObject sorry;
	public Button doneBtn;

	public GameObject light1, light2;

	public Texture[] awardsp;
	public Texture[] gunsprite;

	#endregion

	void Start ()
	{
		EventTriggerListener.Get (doneBtn.gameObject).SetEventHandle (EnumTouchEventType.OnClick, OnButtonClick);
	}

	/// <summary>
	/// Spins the two lights opposite ways at 100 degrees per second (10 × 10) of unscaled time, so
	/// they keep turning while timeScale is zero.
	/// </summary>
	void Update ()
	{
		light1.transform.Rotate (new Vector3(0,0,10) * Time.unscaledDeltaTime * 10f);
		light2.transform.Rotate (new Vector3(0,0,-10) * Time.unscaledDeltaTime * 10f);
	}

	/// <summary>
	/// Currency is credited on every enable, so each activation of the panel adds the amount again.
	/// </summary>
	void OnEnable ()
	{
		switch (DataManager.Instance.awardtype) 
		{
		case AwardType.BuyDiamond:
			titleText.text = "Purchase Succeeds";
			awardText.text = "+" + DataManager.Instance.awardNum;
			awardImg.texture = awardsp [DataManager.Instance.gunsp];
			awardImg.SetNativeSize ();
				DataManager.Instance.SetDiamondNum (DataManager.Instance.GetDiamondNum () + DataManager.Instance.awardNum);
			break;
		case AwardType.BuyGold:
			titleText.text = "Purchase Succeeds";
			awardText.text = "+" + DataManager.Instance.awardNum;
			awardImg.texture = awardsp [DataManager.Instance.gunsp];
			awardImg.SetNativeSize ();
				DataManager.Instance.SetGoleNum (DataManager.Instance.GetGoldNum () + DataManager.Instance.awardNum);
			break;
		case AwardType.WatchVideoGetGold:
			titleText.text = "Get Award";
			awardText.text = "+" + DataManager.Instance.awardNum;
			awardImg.texture = awardsp [DataManager.Instance.gunsp];
			awardImg.SetNativeSize ();
				DataManager.Instance.SetGoleNum (DataManager.Instance.GetGoldNum () + DataManager.Instance.awardNum);
			break;
		case AwardType.WatchVideoGetDiamond:
			titleText.text = "Get Award";
			awardText.text = "+" + DataManager.Instance.awardNum;
			awardImg.texture = awardsp [DataManager.Instance.gunsp];
			awardImg.SetNativeSize ();
				DataManager.Instance.SetDiamondNum (DataManager.Instance.GetDiamondNum () + DataManager.Instance.awardNum);
			break;
		case AwardType.AwardInTurntable:
			titleText.text = "Get Award";
			awardText.text = string.Empty;
			awardImg.texture = DataManager.Instance.gunSkin;
			awardImg.SetNativeSize ();
			break;
		case AwardType.GetGun:
			titleText.text = "Purchase Succeeds";
			awardImg.texture = gunsprite [DataManager.Instance.gunsp];
			awardImg.SetNativeSize ();
			// Only the gun and skin cases move the image; the other cases leave its position as it
			// was.
			awardImg.transform.localPosition = new Vector3 (-45, -170, -700);
			break;
		case AwardType.GetSkin:
			titleText.text = "Get Award";
			awardImg.texture = DataManager.Instance.gunSkin;
			awardImg.SetNativeSize ();
			awardImg.transform.localPosition = new Vector3 (-45, -170, -700);
			break;
		case AwardType.GoldAndDiam:
			titleText.text = "Get Award";
			// This bundle grants a fixed 5000 gold and 250 diamonds and ignores awardNum.
			awardImg.gameObject.SetActive (false);
			goldAndDiamond.SetActive (true);
			sorry.SetActive (false);
			DataManager.Instance.SetGoleNum (DataManager.Instance.GetGoldNum () + 5000);
			DataManager.Instance.SetDiamondNum (DataManager.Instance.GetDiamondNum () + 250);
			break;
		case AwardType.None:
			titleText.text = "Get Award";
			awardImg.gameObject.SetActive (false);
			goldAndDiamond.SetActive (false);
			sorry.SetActive (true);
			break;
		}
		// Rescales the image to 95 high while keeping its native aspect ratio: for example,
		// 300×150 becomes 190×95. This also runs when the image is hidden.
		awardImg.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (awardImg.gameObject.GetComponent<RectTransform> ().sizeDelta.x / awardImg.gameObject.GetComponent<RectTransform> ().sizeDelta.y * 95, 95);
		Singleton<UIManager>.mInstance.PanelAction.Add (SetBack);
	}

	void OnDisable ()
	{
		if (Singleton<UIManager>.mInstance.PanelAction.Count > 0) {
			Singleton<UIManager>.mInstance.PanelAction.Remove (SetBack);
		}
	}

	void OnButtonClick(GameObject go , object _args, params object[] _params)
	{
		if (go == doneBtn.gameObject) 
		{
			// Plays the third clip in the UI button sound array.
			SoundManager.self.SetPlayUIBtnSound (SoundManager.self.uiBtnAudioClip [2]);
			SetBack ();
		}
	}

	public void SetBack ()
	{
		switch (DataManager.Instance.awardtype) 
		{
		case AwardType.BuyDiamond:
			break;
		case AwardType.BuyGold:
			break;
		case AwardType.GetGun:
			// The guide opens only when teacherStep is exactly 9.
			if (DataManager.Instance.teacherStep == 9) {
				DataManager.Instance.OpenGuide (GunStorePagePanel.instance.teachStep3);
			}
			break;
		case AwardType.WatchVideoGetDiamond:
			break;
		case AwardType.WatchVideoGetGold:
			break;
		case AwardType.AwardInTurntable:
			break;
		}
		
		if (DataManager.Instance.lucky) {
			// The flag is cleared before notifying the turntable, so the exit notice is sent once
			// per lucky award.
			DataManager.Instance.lucky = false;
			TurntableEvent.self.ClickExitAwardPage ();
		}
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.AwardPagePanel);
		DataManager.Instance.uiPanels.Remove (EnumUIType.AwardPagePanel);
		// uiPanels must still hold at least one entry after this panel is removed, or the
		// last-index lookup fails.
		Singleton<UIManager> .mInstance.OpenUI (DataManager.Instance.uiPanels [DataManager.Instance.uiPanels.Count - 1]);
	}

}
