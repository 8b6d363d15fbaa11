/*
 * Decides for each screen type which of the shared top and bottom bars are open, and which of
 * their buttons show. HideButton is the single entry point. Some screens open both bars, some open
 * only the top and close the bottom, and listed popups and result screens leave the bars alone.
 * Any unlisted screen closes both bars. Buttons are hidden by finding bar children by name, so
 * each bar is opened before it is searched.
 */
using UnityEngine;
using System;
using DG.Tweening;
public class Version :Singleton<Version>{
	public EnumUIType curUIType;
	private string uiName;

	void OpenTop()
	{
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.Top);
	}

	void openUnderframe()
	{
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.Underframe);
	}

    public void HideButton(EnumUIType uiType)
    {
        switch (uiType)
        {
            // Passing a bar type itself changes nothing, whereas falling to the default case would
            // close that bar.
            case EnumUIType.Top:
                break;
            case EnumUIType.Underframe:
                break;
            case EnumUIType.SelectGunPanel:
                OpenTop();
                openUnderframe();
                break;
            case EnumUIType.RoleupgradePanel:
                OpenTop();
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Underframe);
                break;
            case EnumUIType.TaskPanel:
                OpenTop();
                break;
            case EnumUIType.GunSkinPanel:
                OpenTop();
                openUnderframe();
                // Requires the bottom bar to have a direct child named FightBtn, since
                // Transform.Find returns null when no child has that name.
                Transform fightBtn = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe).transform.Find("FightBtn");
                fightBtn.gameObject.SetActive(false);
                break;
            case EnumUIType.TurntablePanel:
                OpenTop();
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Underframe);
                break;
            case EnumUIType.GunStorePagePanel:
                OpenTop();
                // On the store screen the top bar hides its own store button and its player
                // head-and-level block, and the bottom bar is closed.
                Transform storeBtn = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).transform.Find("StoreBtn");
                Transform HeadAndLv = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).transform.Find("RoleHeadAndLV");
                storeBtn.gameObject.SetActive(false);
                HeadAndLv.gameObject.SetActive(false);
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Underframe);
                break;
            case EnumUIType.GunUpgradePanel:
                OpenTop();
                openUnderframe();
                break;
            case EnumUIType.ChoiceLevelPanel:
                OpenTop();
                openUnderframe();
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe).transform.Find("FightBtn").gameObject.SetActive(false);
                break;
            case EnumUIType.GoldAndDiamondShopPanel:
                OpenTop();
                Transform store = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).transform.Find("StoreBtn");
                Transform personInfo = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).transform.Find("RoleHeadAndLV");
                store.gameObject.SetActive(false);
                personInfo.gameObject.SetActive(false);
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Underframe);
                break;
            // Tutorial, popup, result and text screens fall through with no change, so the bars
            // stay as the screen underneath left them.
            case EnumUIType.PanelTutorial:
                break;
            case EnumUIType.GoldLackPagePanel:
                break;
            case EnumUIType.RelivePanel:
                break;
            case EnumUIType.WinPanel:
                break;
            case EnumUIType.LostPanel:
                break;
            case EnumUIType.TextPanel:
                break;
            // Unlisted screens close both bars, and the GetUIObject checks skip CloseUI for a bar
            // that is not open.
            default:
                if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top))
                {
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Top);
                }
                if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe))
                {
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.Underframe);
                }
                break;
        }

    }

}
