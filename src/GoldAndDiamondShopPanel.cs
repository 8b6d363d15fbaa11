/*
 * Shop screen with gold and diamond tabs. DataManager.goldAndDiamond picks the opening tab. While
 * the screen is enabled it registers SetBack in UIManager.PanelAction and clears isShopClick.
 * Disabling it undoes both, reopens the bottom frame and shows the top bar's store button and role
 * header again. SetBack treats DataManager.uiPanels as a stack: it closes the top panel and
 * reopens the one beneath.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoldAndDiamondShopPanel : MonoBehaviour
{
    public Button backBtn;
    public Button goldBtn;
    public Button diamondBtn;
    public Sprite[] trueBtnImg;
    public GameObject goldPage;
    public GameObject diamondPage;

    private void Start()
    {
        // All three buttons share OnButtonClick, which tells them apart by GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(goldBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(diamondBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    private void OnEnable()
    {
        DataManager.Instance.isShopClick = false;
        SetShowInit();
        UIManager.Instance.PanelAction.Add(SetBack);
    }
    private void OnDisable()
    {
        DataManager.Instance.isShopClick = true;
        UIManager.Instance.OpenUI(EnumUIType.Underframe);
        if (UIManager.Instance.PanelAction.Count > 0)
        {
            UIManager.Instance.PanelAction.Remove(SetBack);
        }


        Transform showTopTransform = UIManager.Instance.GetUIObject(EnumUIType.Top).transform.Find("StoreBtn");
        Transform roleHeadTransform = UIManager.Instance.GetUIObject(EnumUIType.Top).transform.Find("RoleHeadAndLV");
        roleHeadTransform.gameObject.SetActive(true);
        showTopTransform.gameObject.SetActive(true);
    }
    /// <summary>
    /// Value 1 opens the gold tab and 2 the diamond tab; any other value leaves the tabs unchanged.
    /// The selected tab's button gets trueBtnImg[0] and the other gets trueBtnImg[1].
    /// </summary>
    public void SetShowInit()
    {
        if (DataManager.Instance.goldAndDiamond == 1)
        {
            goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
            diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
            goldPage.SetActive(true);
            diamondPage.SetActive(false);
        }
        else if (DataManager.Instance.goldAndDiamond == 2)
        {
            goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
            diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
            goldPage.SetActive(false);
            diamondPage.SetActive(true);
        }
    }
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == goldBtn.gameObject)
        {
            SetGold();
        }
        else if (go == diamondBtn.gameObject)
        {
            SetDiamond();

        }
    }
    /// <summary>
    /// Pops the current panel off uiPanels and reopens the one now on top, so the stack needs at
    /// least two entries. It also closes the top and bottom bars if a caller asked for that, and
    /// resumes the game if time was stopped.
    /// </summary>
    public void SetBack()
    {
        DataManager.Instance.islive = true;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.Instance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        UIManager.Instance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        if (DataManager.Instance.isShowTopAndDown)
        {
            DataManager.Instance.isShowTopAndDown = false;
            UIManager.Instance.CloseUI(EnumUIType.Top);
            UIManager.Instance.CloseUI(EnumUIType.Underframe);
        }
        if (Time.timeScale == 0)
        {
            TimeScale.SetPause(false);
        }
    }
    public void SetGold()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        goldPage.SetActive(true);
        diamondPage.SetActive(false);
    }
    public void SetDiamond()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        goldBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[1];
        diamondBtn.gameObject.GetComponent<Image>().sprite = trueBtnImg[0];
        goldPage.SetActive(false);
        diamondPage.SetActive(true);
    }
}
