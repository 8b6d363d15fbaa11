/*
 * Runs the revive offer shown after death. Enabling it starts a ten-step countdown that ends on
 * the defeat screen. Before that, the player can revive by watching a rewarded video or paying
 * diamonds, or can leave with the back button. Both revive paths call Player.SetPlayerRevive,
 * close this panel and call GamePanel.ShowRoleInit. The video path is capped by a daily watch
 * count kept in DataManager. Update can start the diamond path by itself when DataManager's islive
 * flag is set and at least five diamonds are held.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;


public class RelivePanel : MonoBehaviour {
    //看视频复活按钮
    public Button watchVideo;
    //钻石复活按钮
    public Button payDiamond;
    //返回按钮
    public Button back;
    public Transform cuntDown;
    /// <summary>
    /// Indexed by the seconds remaining, so it must hold at least ten sprites for the countdown
    /// from 9.
    /// </summary>
    public Sprite[] cuntDownNums;

    DateTime time;
    /// <summary>
    /// Diamond cost of one revive, compared against the balance in SetPayDiamond.
    /// </summary>
    public int payDaimondNum;   //付费金额
    
	// Use this for initialization
	void Start () {
        EventTriggerListener.Get(watchVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        //钻石复活按钮的点击事件
        EventTriggerListener.Get(payDiamond.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        //返回按钮的点击事件
        EventTriggerListener.Get(back.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }


    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        //看视频复活
        if (go == watchVideo.gameObject)
        {
            SetWatchVideo();
        }

        //钻石复活
        if (go == payDiamond.gameObject)
        {
            SetPayDiamond();
        }

        //返回
        if (go == back.gameObject)
        {
            SetBack();

        }
    }
    void OnEnable()
    {
        // Restarts the countdown every time the panel is shown.
        ShowcCuntDown(9);
    }
    // Update is called once per frame
    void Update () {
        // islive is cleared before paying, so the automatic revive fires once each time the flag
        // is set.
        if (DataManager.Instance.GetDiamondNum() - 5 >= 0 && DataManager.Instance.islive)
        {
            DataManager.Instance.islive = false;
            SetPayDiamond();
        }
    }

    /// <summary>
    /// 返回按钮
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.mInstance.CloseUI(EnumUIType.RelivePanel);
        // After this panel closes, LostPanel is recorded in uiPanels and then opened.
        DataManager.Instance.uiPanels.Add(EnumUIType.LostPanel);
        UIManager.mInstance.OpenUI(EnumUIType.LostPanel);
    }

    public void SetADPos() {
        // Chapters 0 to 9 map to ADPos -21 to -30 and advertisement ids 22 to 31; any other
        // chapter uses -31 and 32. Chapter 3, for example, gives -24 and 25.
        switch (DataManager.Instance.curSelectChapterI)
        {
            case 0:
                DataManager.Instance.ADPos = -21;
                DataManager.Instance.OpenScreenAdvertisement(22);
                break;
            case 1:
                DataManager.Instance.ADPos = -22;
                DataManager.Instance.OpenScreenAdvertisement(23);
                break;
            case 2:
                DataManager.Instance.ADPos = -23;
                DataManager.Instance.OpenScreenAdvertisement(24);
                break;
            case 3:
                DataManager.Instance.ADPos = -24;
                DataManager.Instance.OpenScreenAdvertisement(25);
                break;
            case 4:
                DataManager.Instance.ADPos = -25;
                DataManager.Instance.OpenScreenAdvertisement(26);
                break;
            case 5:
                DataManager.Instance.ADPos = -26;
                DataManager.Instance.OpenScreenAdvertisement(27);
                break;
            case 6:
                DataManager.Instance.ADPos = -27;
                DataManager.Instance.OpenScreenAdvertisement(28);
                break;
            case 7:
                DataManager.Instance.ADPos = -28;
                DataManager.Instance.OpenScreenAdvertisement(29);
                break;
            case 8:
                DataManager.Instance.ADPos = -29;
                DataManager.Instance.OpenScreenAdvertisement(30);
                break;
            case 9:
                DataManager.Instance.ADPos = -30;
                DataManager.Instance.OpenScreenAdvertisement(31);
                break;
            default:
                DataManager.Instance.ADPos = -31;
                DataManager.Instance.OpenScreenAdvertisement(32);
                break;
        }
    }
    void OnDisable()
    {
    }

    public void SetWatchVideo()
    {
        // Counted on every press, even when the daily limit blocks the video; LostPanel reports
        // this count in its game-over log.
        DataManager.Instance.revieveCount++;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // The stored last watch time is parsed as ticks with long.Parse, which throws if the saved
        // string is not a number; the day check runs before the limit comparison.
        DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTimeInRelive()), DataManager.Instance.curReliveVideoShowCntConfig);
        // At or above the configured daily limit, a text panel is shown for three seconds instead
        // of the video.
        if (DataManager.Instance.curReliveVideoShowCntConfig >= DataManager.Instance.ReliveVideoShowCntConfig)
        {
            UIManager.mInstance.OpenUI(EnumUIType.TextPanel);
            StartCoroutine(WaitForTimeClossTextPanel());
        }
        else
        { 
            GMGSDK.ShowAdAndVideo(DataManager.Instance.ADPos, (result, adType, code, cdTime) =>
            {
                // Only a successful result revives. Otherwise nothing changes, and the countdown
                // keeps running.
                if (result)
                {
                    UnityEngine.Debug.Log("广告cg");
                    Player.instance.SetPlayerRevive();

                    UIManager.mInstance.CloseUI(EnumUIType.RelivePanel);

                    //记录观看时间并继续游戏
                    time = System.DateTime.Now;
                    // Saved as DateTime ticks, the same format parsed at the top of this method;
                    // the incremented watch count is then saved too.
                    DataManager.Instance.SetLastWatchTimeInRelive(time.Ticks.ToString());
                    GamePanel.instance.ShowRoleInit();
                    DataManager.Instance.curReliveVideoShowCntConfig++;
                    DataManager.Instance.SetReliveWatchVideoNum(DataManager.Instance.curReliveVideoShowCntConfig);
                    DataManager.Instance.GetReliveWatchVideoNum();
                }
            });
        } 
    }

    IEnumerator WaitForTimeClossTextPanel()
    {
        yield return new WaitForSeconds(3f);
        UIManager.mInstance.CloseUI(EnumUIType.TextPanel);
    }

    public void SetPayDiamond()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Example: with 12 diamonds and a cost of 10, the revive goes through and leaves 2; with 8
        // diamonds the shortfall branch runs.
        if (DataManager.Instance.GetDiamondNum() - payDaimondNum >= 0)
        {
            Player.instance.SetPlayerRevive();
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - payDaimondNum);
            UIManager.mInstance.CloseUI(EnumUIType.RelivePanel);
            GamePanel.instance.ShowRoleInit();
        }
        else {
            // Shortfall path: pauses time, sets ADPos to -3, and opens the gold-lack page and
            // records it in uiPanels; this panel is not closed.
            DataManager.Instance.goldAndDiamond = 2;
            TimeScale.SetPause(true);
            DataManager.Instance.isShowTopAndDown = true;
            DataManager.Instance.ADPos = -3;
            UIManager.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }

    }
    public void ShowcCuntDown(int mtime) {
        StartCoroutine(WaitShowcCuntDown(mtime));
    }
    IEnumerator WaitShowcCuntDown(int mtime) {
        // Shows cuntDownNums[mtime] for one second each, from the given value down to 0. The loop
        // exits with mtime at -1, so closing this panel and opening LostPanel always follow.
        while (mtime >= 0)
        {
            cuntDown.GetComponent<Image>().sprite = cuntDownNums[mtime];
            yield return new WaitForSeconds(1f);
            mtime--;
        }
        if (mtime < 0)
        {
            UIManager.mInstance.CloseUI(EnumUIType.RelivePanel);
            UIManager.mInstance.OpenUI(EnumUIType.LostPanel);
        }
    }
}
