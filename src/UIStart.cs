/*
 * Turns each back-key press into a call of the last panel action in the UI manager's list. The
 * object persists across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIStart : MonoBehaviour {

	public static UIStart instance;
	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading) != null || DataManager.Instance.isPaying)return;

		if (!DataManager.Instance.isShowGuide && Input.GetKeyDown(KeyCode.Escape) && Singleton<UIManager>.mInstance.PanelAction.Count > 0)
		{
			// The list is indexed at Count - 1, so the most recently added action runs, once per
			// key press.
			Singleton<UIManager>.mInstance.PanelAction [Singleton<UIManager>.mInstance.PanelAction.Count - 1]();
		}
	}
}
