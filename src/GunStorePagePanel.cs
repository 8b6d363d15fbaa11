/*
 * A shop panel for guns with three tab buttons, each showing one page from GunsPage, and a slot
 * picker (gunLanObj) that puts gunId into save slot 0 or 1. All clicks go through OnButtonClick.
 * OnEnable goes back to the first tab and registers SetBack with UIManager.PanelAction. OnDisable
 * undoes that, shows the Top bar items again and opens Underframe. Tutorial prompts open only when
 * DataManager.teacherStep is exactly 7, 8 or 11. Going back treats DataManager.uiPanels as a
 * stack: the last entry is the panel on screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GunStorePagePanel : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it stays unset until this panel has started once, and the most
    /// recently started panel wins.
    /// </summary>
    public static GunStorePagePanel instance;
    /// <summary>
    /// Matched by index with GunsPage. OpenOrCloseGunsPage moves the entry for the page it shows,
    /// so this array needs at least as many elements as GunsPage.
    /// </summary>
    public Transform[] trans;
    public UnityEngine.UI.Button backBtn;
    public UnityEngine.UI.Button backGunLanBtn;
    public UnityEngine.UI.Button[] gunBtns;
    /// <summary>
    /// Element 0 is the highlighted tab sprite and element 1 is the sprite for every other tab.
    /// </summary>
    public Sprite[] trueBtnImg;
    public GameObject[] GunsPage;
    /// <summary>
    /// Slot chosen by the last gunLan1 (0) or gunLan2 (1) click, used to index selectGunIs.
    /// </summary>
    public int gunLan;
    public GameObject gunLanObj;
    public UnityEngine.UI.Button gunLan1;
    public UnityEngine.UI.Button gunLan2;
    /// <summary>
    /// Gun that a slot button assigns. This class only reads it.
    /// </summary>
    public int gunId;
    public GunInfo[] guns;
    public TeachStep teachStep1;
    public TeachStep teachStep2;
    public TeachStep teachStep3;
    public TeachStep teachStep4;
    public TeachStep teachStep5;

    void Start () {
        // The coroutine waits half a second before checking the tutorial step, so the check
        // happens after the panel has appeared.
        StartCoroutine(WaitTime());
        instance = this;
        // All seven buttons share one handler, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[0].gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[1].gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunBtns[2].gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunLan1.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunLan2.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(backGunLanBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Update () {

    }

    /// <summary>
    /// Opens the first tutorial prompt only if teacherStep is exactly 7 when the half second is
    /// over.
    /// </summary>
    IEnumerator WaitTime() {
        yield return new WaitForSeconds(0.5f);
        if (DataManager.Instance.teacherStep == 7) {
            DataManager.Instance.OpenGuide(teachStep1);
        }
    }

    /// <summary>
    /// Same pattern for step 8. Only the second tab button starts it, after it has closed the
    /// current prompt.
    /// </summary>
    IEnumerator WaitTime2() {
        yield return new WaitForSeconds(0.5f);
        if (DataManager.Instance.teacherStep == 8) {
            DataManager.Instance.OpenGuide(teachStep2);
        }
    }

    private void OnEnable()
    {
        DataManager.Instance.ADPos = -9;
        // Every enable starts on tab 0 with only page 0 active, whichever tab was open when the
        // panel was last closed.
        ShowTrueBtnImg(0);
        for (int i = 0; i < GunsPage.Length; i++) {
            GunsPage[i].SetActive(i == 0);
        }
        // Lets the shared UI manager trigger this panel's back action. It is removed again in
        // OnDisable so no stale handler is left after closing.
        UIManager.mInstance.PanelAction.Add(SetBack);
    }

    private void OnDisable()
    {
        // The removal is only tried while the list has entries.
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
        // Leaves page 0 active and its transform repositioned, so the panel is in that state the
        // next time it becomes active.
        OpenOrCloseGunsPage(0);
        // The Top bar children are found by name. If RoleHeadAndLV or StoreBtn is renamed, Find
        // returns null and the following call throws.
        Transform roleHead = UIManager.mInstance.GetUIObject(EnumUIType.Top).transform.Find("RoleHeadAndLV");
        roleHead.gameObject.SetActive(true);
        UIManager.mInstance.GetUIObject(EnumUIType.Top).transform.Find("StoreBtn").gameObject.SetActive(true);
        UIManager.mInstance.OpenUI(EnumUIType.Underframe);
    }

    /// <summary>
    /// Sets each tab button's Image sprite. For example, index 2 gives buttons 0 and 1
    /// trueBtnImg[1] and button 2 trueBtnImg[0]. An index outside the array highlights no tab.
    /// </summary>
    public void ShowTrueBtnImg(int index) {
        for (int i = 0; i < gunBtns.Length; i++) {
            gunBtns[i].gameObject.GetComponent<UnityEngine.UI.Image>().sprite = (i == index) ? trueBtnImg[0] : trueBtnImg[1];
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The first chain handles back, the tabs and cancelling the slot picker. Only one of these
        // can match. The two slot buttons are checked separately below.
        if (go == backBtn.gameObject) {
            SetBack();
        } else if (go == gunBtns[1].gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            // The prompt is closed before WaitTime2 runs, so a step-8 prompt can replace it half a
            // second later.
            DataManager.Instance.ClossGuide();
            StartCoroutine(WaitTime2());
            OpenOrCloseGunsPage(1);
            ShowTrueBtnImg(1);
        } else if (go == gunBtns[0].gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ShowTrueBtnImg(0);
            OpenOrCloseGunsPage(0);
        } else if (go == gunBtns[2].gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ShowTrueBtnImg(2);
            OpenOrCloseGunsPage(2);
        } else if (go == backGunLanBtn.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            // Cancelling the picker clears the flag on gunId without saving.
            SetGunLanObjActive();
        }

        // Assigns gunId to slot 0. The gun previously in the slot loses its isUse flag, unless the
        // slot is empty (negative value). Example: slot 0 holds 3 and gunId is 5, so
        // haveGuns[3].isUse becomes false, haveGuns[5].isUse becomes true and selectGunIs[0]
        // becomes 5. If the slot already holds gunId, the flag is cleared and then set again, so
        // it ends true.
        if (go == gunLan1.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            gunLan = 0;
            int oldGun = DataManager.Instance._savePlayers.selectGunIs[gunLan];
            if (oldGun >= 0) {
                DataManager.Instance._savePlayers.haveGuns[oldGun].isUse = false;
            }
            DataManager.Instance._savePlayers.haveGuns[gunId].isUse = true;
            DataManager.Instance._savePlayers.selectGunIs[gunLan] = gunId;
            DataManager.Instance.SetSaveData();
            gunLanObj.SetActive(false);
        }

        if (go == gunLan2.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            // For slot 1 the tutorial is handled first: the prompt is closed, then step 5 opens if
            // teacherStep is 11. The assignment then follows the same steps as slot 0.
            DataManager.Instance.ClossGuide();
            if (DataManager.Instance.teacherStep == 11) {
                DataManager.Instance.OpenGuide(teachStep5);
            }
            gunLan = 1;
            int oldGun = DataManager.Instance._savePlayers.selectGunIs[gunLan];
            if (oldGun >= 0) {
                DataManager.Instance._savePlayers.haveGuns[oldGun].isUse = false;
            }
            DataManager.Instance._savePlayers.haveGuns[gunId].isUse = true;
            DataManager.Instance._savePlayers.selectGunIs[gunLan] = gunId;
            DataManager.Instance.SetSaveData();
            gunLanObj.SetActive(false);
        }
    }

    /// <summary>
    /// Closes the panel at the end of uiPanels, removes that entry and opens the new last entry.
    /// For example, [Main, GunUpgrade, GunStore] becomes [Main, GunUpgrade] and GunUpgrade opens.
    /// It needs at least two entries, or the final lookup uses index -1.
    /// </summary>
    public void SetBack() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        DataManager.Instance.ClossGuide();
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    /// <summary>
    /// Backs out of the picker. selectGunIs is left unchanged and nothing is saved here.
    /// </summary>
    public void SetGunLanObjActive() {
        DataManager.Instance._savePlayers.haveGuns[gunId].isUse = false;
        gunLanObj.SetActive(false);
    }

    /// <summary>
    /// Activates only the page at index and sets its transform's y to -519, keeping x and setting z
    /// to 0. An out-of-range index hides every page.
    /// </summary>
    public void OpenOrCloseGunsPage(int index) {
        for (int i = 0; i < GunsPage.Length; i++) {
            if (i == index) {
                GunsPage[i].SetActive(true);
                trans[i].localPosition = new Vector3(trans[i].localPosition.x, -519f, 0f);
            } else {
                GunsPage[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Removes this panel from uiPanels by value rather than from the end, then pushes
    /// TurntablePanel. A back action from the turntable therefore reopens whatever was below this
    /// panel.
    /// </summary>
    public void GotoTurnTable() {
        UIManager.mInstance.CloseUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GunStorePagePanel);
        UIManager.mInstance.OpenUI(EnumUIType.TurntablePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TurntablePanel);
    }

    public enum GunState {
        AR = 0,
        SG = 1,
        HG = 2,
    }
}
