/*
 * Runs the seven-day sign-in panel: Start wires the back button and each gift button, tagging each
 * gift button with its index. Back closes the top entry of DataManager.uiPanels, removes it and
 * reopens the new top. While enabled, SetBack sits in UIManager.PanelAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
public class SevensDaySignInPagePanel : MonoBehaviour
{
    public Button backBtn;
    public Button[] getGiftBtns;
    void Start()
    {
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        for (int i = 0; i < getGiftBtns.Length; i++)
        {
            // Passes i as an extra parameter so the shared handler can tell the gift buttons
            // apart.
            EventTriggerListener.Get(getGiftBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }
    private void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }
    private void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }
    /// <summary>
    /// 按钮点击
    /// </summary>
    /// <param name="go"></param>
    /// <param name="_args"></param>
    /// <param name="_params"></param>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Takes the index from the first extra parameter; the back button has none, so it gets 0.
        int id = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == backBtn.gameObject)//返回菜单
        {
            SetBack();
        }
        else if (go == getGiftBtns[id].gameObject)
        {
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Pops the stack; the panel below, such as SelectGunPanel, reopens. uiPanels needs at
        // least two entries.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

}
