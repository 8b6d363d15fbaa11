/*
 * Popup with three buttons: one dismisses it, one plays a rewarded video for a diamond award, and
 * one jumps to the gold and diamond shop. Each path that closes or opens a panel through UIManager
 * also removes or adds the same enum in DataManager.Instance.uiPanels, so that list tracks what is
 * on screen. While the popup is enabled, SetBack sits in UIManager's PanelAction list, so an
 * outside back action can also dismiss it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public class GoldLackPagePanel : MonoBehaviour
{
    public Button backBtn;
    public Button goBtn;
    public Button buyBtn;
    void Start()
    {

        // All three buttons share one handler, which tells them apart by comparing the clicked
        // GameObject.
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(goBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
    }


    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == goBtn.gameObject)
        {
            SetGo();
        }
        else if (go == buyBtn.gameObject)
        {
            SetBuy();
        }
    }

    public void SetBack()
    {
        //播放按钮音效UI_OK
       SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
        // Play resumes only when the game is fully paused, so dismissing from a paused screen
        // unfreezes it; a non-zero time scale is left alone.
        if(Time.timeScale==0)
        {
            TimeScale.SetPause(false);
        }
    }
    public void SetGo()
    {
        //播放按钮音效UI_OK
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // The last watch time is stored as a tick-count string and parsed back here; Int64.Parse
        // throws if the stored text is not a number.
        DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(Int64.Parse(DataManager.Instance.GetLastWatchTime()), DataManager.Instance.curWatchVideoInUnderfram);
        // The ad is offered only while the watch count is at most the configured limit; with a
        // limit of 5, counts 0 to 5 show the ad and 6 does nothing.
        if (DataManager.Instance.curWatchVideoInUnderfram > DataManager.Instance.ShopVideoShowCntConfig)
        {
        }
        else
        {
            GMGSDK.ShowAdAndVideo(DataManager.Instance.ADPos,
             (result, adType, code, cdTime) =>
             {
                 // Only a true result closes the popup and grants the award; otherwise the panel
                 // stays open and the counters are untouched.
                 if (result)
                 {
                     Debug.Log("广告cg");
                    Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
                     DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
                     DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                     DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);
                     Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);//看广告的奖励
                     DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                 //观看时间的变化
                 time = System.DateTime.Now;
                     // Saved as ticks so the string round-trips through the Int64.Parse call
                     // above.
                     DataManager.Instance.SetLastWatchTime(time.Ticks.ToString());
                     //在主页上的次数
                     DataManager.Instance.curWatchVideoInUnderfram++;
                     DataManager.Instance.SetWatchNum(DataManager.Instance.curWatchVideoInUnderfram);
                     DataManager.Instance.GetWatchNum();
                 }
             });

        }
    }
    public void SetBuy()
    {
        //播放按钮音效UI_OK
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GoldLackPagePanel);
        DataManager.Instance.uiPanels.Remove(EnumUIType.GoldLackPagePanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
    }
    /// <summary>
    /// Holds the time of the last successful watch just long enough to convert it to ticks.
    /// </summary>
    DateTime time;
}
