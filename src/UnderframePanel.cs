/*
 * Runs the bottom bar of the main screen: a play button that leads to level choice, a rewarded
 * video button that grants diamonds, and a promotion button shown once PromotionManager reports
 * loaded data. Enabling the panel starts a data load, and Update polls the loaded flag each frame.
 * Video views are capped by ShopVideoShowCntConfig, and every panel opened here is appended to
 * DataManager.Instance.uiPanels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 底部面板脚本
/// </summary>

public class UnderframePanel : MonoBehaviour
{
    //闯关游戏
    public Button playBtn;
    //视频
    public Button videoBtn;
    //广点通
    public Button gdBtn;
    //文本
    public Text textMess;
    // 底部面板
    private GameObject underframePanel;
    //加载引导
    public TeachStep teachStep;
    //时间计时
    private System.DateTime time;
    // 初始化
    void Start()
    {
        // The tutorial guide is opened from this panel only at steps 1 and 12.
        if(DataManager.Instance.teacherStep == 1) {
            DataManager.Instance.OpenGuide(teachStep);
        }
        if(DataManager.Instance.teacherStep == 12) {
            DataManager.Instance.OpenGuide(teachStep);
        }

        EventTriggerListener.Get(playBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(videoBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    /// <summary>
    /// 动态请求广点通数据
    /// </summary>
    private void OnEnable()
    {
        PromotionManager.instance.LoadData();
    }

    void Update()
    {
        // The flag is cleared once read, so the button is activated once per finished load rather
        // than every frame.
        if (PromotionManager.instance.isLoadDate)
        {
            PromotionManager.instance.isLoadDate = false;
            // gdBtn gets no click handler in Start; only its visibility is managed here.
            gdBtn.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 界面中的按钮监听
    /// </summary>
    /// <param name="go">GameObject按钮</param>
    /// <param name="_args">按钮成功返回一个参数</param>
    /// <param name="_params">按钮成功返回多个参数</param>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == playBtn.gameObject)
        {
            SetStartGame();
        }
        if (go == videoBtn.gameObject)
        {
            SetVideo();
        }
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void SetStartGame()
    {     
        DataManager.Instance.ClossGuide();
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[0]);
        // The path depends on what sits beneath. If the upgrade panel is in the stack, it is
        // closed; otherwise the gun selection panel is closed. Both branches then hide FightBtn
        // and push the level choice panel.
        if (DataManager.Instance.uiPanels.Contains(EnumUIType.GunUpgradePanel))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
            underframePanel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe);
            // Looked up by child name on the Underframe object; renaming that child makes Find
            // return null and the next line throw.
            Transform FightBtn = underframePanel.transform.Find("FightBtn");
            FightBtn.gameObject.SetActive(false);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
        }
        else
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            underframePanel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe);
            Transform FightBtn = underframePanel.transform.Find("FightBtn");
            FightBtn.gameObject.SetActive(false);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.ChoiceLevelPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.ChoiceLevelPanel);
        }

    }

    /// <summary>
    /// 视频
    /// </summary>
    public void SetVideo()
    {

        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);

        DataManager.Instance.JudgeTimeSurpassOneDayInWatchVideo(long.Parse(DataManager.Instance.GetLastWatchTime()), DataManager.Instance.curWatchVideoInUnderfram);

        // Once the view count reaches ShopVideoShowCntConfig, a text notice is shown for 2 seconds
        // instead of an ad.
        if (DataManager.Instance.curWatchVideoInUnderfram >= DataManager.Instance.ShopVideoShowCntConfig)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TextPanel);
            StartCoroutine(WaitForTimeClossTextPanel());

        }
        else
        {
            // Uses whatever ADPos was last written; TurntablePanel sets it to -6 when enabled.
            GMGSDK.ShowAdAndVideo(DataManager.Instance.ADPos, (result, adType, code, cdTime) => {
                Debug.Log(adType);
                if (result)
                {
                    // On success the award panel is set up through DataManager fields before it
                    // opens: award type, gunsp reset to 0, and the amount read from the shop
                    // config for video diamonds.
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                    DataManager.Instance.gunsp = 0;

                    DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);

                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);

                    DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                    time = System.DateTime.Now;
                    DataManager.Instance.SetLastWatchTime(time.Ticks.ToString());
                    DataManager.Instance.curWatchVideoInUnderfram++;
                    DataManager.Instance.SetWatchNum(DataManager.Instance.curWatchVideoInUnderfram);
                    DataManager.Instance.GetWatchNum();
                }
                else
                {
                    // Only a video cooldown produces a message. For example, cdTime 30 shows a
                    // retry hint naming 30 seconds. Other failures show nothing.
                    if (adType == PushType.ADTYPE_VIDEO && cdTime > 0)
                    {
                        textMess.text = "Watch too dense video, please try again in " + cdTime + " seconds ";
                        textMess.gameObject.SetActive(true);
                    }
                }

            });
        }
    }

    /// <summary>
    /// 2秒后关闭文本提示
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitForTimeClossTextPanel()
    {

        yield return new WaitForSeconds(2f);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.TextPanel);
    }
}
