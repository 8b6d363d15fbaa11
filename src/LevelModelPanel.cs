/*
 * A mode selection panel whose back button returns to the previous panel in DataManager.uiPanels.
 * It registers SetBack with UIManager.PanelAction while it is enabled. Clicks on mkvBtn and
 * specialBtn reach SetMKV and SetSpecial.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelModelPanel : MonoBehaviour { 
    public UnityEngine.UI.Button backBtn;
    public UnityEngine.UI.Button mkvBtn;
    public UnityEngine.UI.Button specialBtn;
   
    void Start () {
        EventTriggerListener.Get (backBtn.gameObject).SetEventHandle (
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(mkvBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(specialBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
    }

    private void OnEnable()
    {
        // Added on every enable and removed on disable, so the shared back action targets this
        // panel only while it is visible.
        UIManager.mInstance.PanelAction.Add(SetBack);
    }

    private void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject) {
            SetBack();
        } else if (go == mkvBtn.gameObject) {
            SetMKV();
        } else if (go == specialBtn.gameObject) {
            SetSpecial();
        }
    }

    /// <summary>
    /// Closes and removes the last uiPanels entry, then opens the new last entry. This needs at
    /// least two entries.
    /// </summary>
    public void SetBack() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    public void SetMKV() {

    }

    public void SetSpecial() {

    }
}
