/*
 * Drives a prize wheel screen with three ways to start a spin (paid with diamonds, free, or after
 * a rewarded video) plus a back button. The spin itself and the isCanExit and spinning flags live
 * in TurntableEvent.self; this panel only checks them and asks it to start. While the panel is
 * enabled, SetBack is registered in UIManager's PanelAction list, and OnDisable removes it again.
 * Navigation treats DataManager.Instance.uiPanels as a stack of open panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 转盘界面
/// </summary>

public class TurntablePanel : MonoBehaviour {
    //返回按钮
    public Button backBtn;
    //钻石领奖按钮
    public Button diamondGetBtn;
    //免费领奖按钮
    public Button freeGetBtn;
    //视频领奖
    public Button videoGetBtn;
    //文本提示
    public GameObject textMess;
    //钻石转一次的价格
    public int payDiamond;

    private System.DateTime time;
    // Use this for initialization
    void Start () {
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(diamondGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(freeGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(videoGetBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// 打开界面
    /// </summary>
    private void OnEnable()
    {
        // Each time the panel is shown, the shared ad position becomes -6, the same value
        // SetVideoGet passes to the ad call; UnderframePanel.SetVideo later reads ADPos.
        DataManager.Instance.ADPos = -6;
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    /// <summary>
    /// 关闭界面  从列表里移除优化内存
    /// </summary>
    private void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            // Removing the method-group delegate matches the one added in OnEnable, since
            // delegates to the same method on the same instance compare equal.
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        if (go == diamondGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetDiamondGet();

        }
        if (go == videoGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetVideoGet();
        }
        if (go == freeGetBtn.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetFreeGet();
        }

    }
    /// <summary>
    /// 返回按钮回到主界面
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // While TurntableEvent reports that it cannot exit, the back click only plays its sound.
        if (TurntableEvent.self.isCanExit)
        {
            // Closes the topmost panel, pops it, then reopens the panel now on top; the list needs
            // at least two entries or the last-index read throws.
            Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);

            DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);

            Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);

        }
    }
    /// <summary>
    /// 免费领奖
    /// </summary>
    public void SetFreeGet()
    {
        if (TurntableEvent.self.isCanExit)
        {
            TurntableEvent.self.ClickStartTurntable();
        }
    }
    /// <summary>
    /// 钻石领奖
    /// </summary>
    public void SetDiamondGet()
    {
        if (TurntableEvent.self.isCanExit)
        {
            // Example: with 50 diamonds and payDiamond 30, 50 - 30 = 20 is not negative, so the
            // paid spin starts. With 20 diamonds the result is -10, and the shortage panel opens
            // instead, pushed on the stack so SetBack can close it.
            if (DataManager.Instance.GetDiamondNum() - payDiamond >= 0) {
                TurntableEvent.self.PayDiamondStartTurntable();
            }
            else
            {
                
                // 2 is the value TopPanel writes for the diamond button.
                DataManager.Instance.goldAndDiamond = 2;

                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
            }
            
        }

    }
    /// <summary>
    /// 视频领奖
    /// </summary>
    public void SetVideoGet()
    {

        DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTimeInTurntable()), DataManager.Instance.curTurntableVideoShowCntConfig);
        // A video spin is refused while the wheel is still turning, but the check on the last
        // watch time above has already run.
        if (TurntableEvent.self.spinning)
        {
            return;
        }
        else
        {
            if (DataManager.Instance.curTurntableVideoShowCntConfig >= DataManager.Instance.TurntableVideoShowCntConfig)
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TextPanel);
                StartCoroutine(WaitForTimeClossTextPanel());
            }
            else
            {
                GMGSDK.ShowAdAndVideo(-6, (result, adType, code, cdTime) => {
                    if (result)
                    {
                        textMess.SetActive(true);
                        TurntableEvent.self.WatchVideoStartTurntable();
                        time = System.DateTime.Now;
                        DataManager.Instance.SetLastWatchTimeInTurntable(time.Ticks.ToString());
                        // The counter is raised only inside the success branch, then stored and
                        // read back, so a failed ad leaves the view count unchanged.
                        DataManager.Instance.curTurntableVideoShowCntConfig++;
                        DataManager.Instance.SetWatchVideoNumInTurntable(DataManager.Instance.curTurntableVideoShowCntConfig);
                        DataManager.Instance.GetWatchVideoNumInTurntable();
                    }

                });
            }
        }
    }

    /// <summary>
    /// 3秒后关闭文本提示
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForTimeClossTextPanel()
    {

        yield return new WaitForSeconds(3f);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TextPanel);
    }
}
