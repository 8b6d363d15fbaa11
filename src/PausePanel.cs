/// <summary>
/// 暂停界面控制逻辑脚本
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class PausePanel : MonoBehaviour {
    /// <summary>
    /// Set in Start, so it refers to the most recently started pause panel.
    /// </summary>
    public static PausePanel instance;
    public Slider curSlider;                //速度调节滑动条
    public Slider voiceCurSlider;           //声音调节滑动条
    /// <summary>
    /// Starts at 0, so the first Update applies the loaded slider value unless that value is
    /// exactly 0.
    /// </summary>
    private float tempSliderValue;		    //用以判断滑动条值是否发生改变的值
    private float voiceSliderValue;		    //用以判断滑动条值是否发生改变的值
    public Button reStart;                  //重新开始
    public Button homePage;                 //返回主页

    // Use this for initialization
    void Start () {
        instance = this;
        // The defaults 0.1 and 0.5 apply when nothing has been saved yet.
        curSlider.value = PlayerPrefs.GetFloat("crossStarMoveSpeed", 0.1f);		//初始化建议视野速度的滑动条值：从上次保存的值进行初始化
        voiceCurSlider.value = PlayerPrefs.GetFloat("voiceCurSlider", 0.5f);	    //初始化声音的滑动条值：从上次保存的值进行初始化
        EventTriggerListener.Get(reStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(homePage.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        DataManager.Instance.OpenScreenAdvertisement(37);
    }

    /// <summary>
    /// 在Update函数内部进行更新实时滑动条
    /// </summary>
    void Update()
    {
        if (tempSliderValue != curSlider.value)
        {
            tempSliderValue = curSlider.value;
            // Maps the slider linearly onto crosshair speed: 0 gives 0.5, 0.1 gives 1.3 and 1
            // gives 8.5. The raw slider value is saved, not the speed.
            GamePanel.instance.crossStarMoveSpeed = tempSliderValue*8+0.5f;

            PlayerPrefs.SetFloat("crossStarMoveSpeed", curSlider.value);//保存视野速度
        }

        if (voiceSliderValue != voiceCurSlider.value)
        {
            voiceSliderValue = voiceCurSlider.value;
            // The volume is stored on SoundManager, pushed to all sounds, then saved so Start
            // restores it next time.
            SoundManager.self.soundvoice = voiceSliderValue;
            SoundManager.self.SetAllSoundVoice();
            PlayerPrefs.SetFloat("voiceCurSlider", voiceCurSlider.value);//保存音量
        }
    }

    /// <summary>
    /// 按键的点击事件
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == reStart.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            ReStartGame();
        }
       

        if (go == homePage.gameObject)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            OnClickExitSure();
        }
    }

    /// <summary>
    /// 暂停界面的再次开始游戏按钮
    /// </summary>
    public void ReStartGame()
    {
        // Unpauses first, then marks the run failed, closes the game panel and hides pooled
        // objects before reloading the current chapter without a scene change.
        ContinueGame();
        GameManager.instance.gamestate = GameState.Failed;
        UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        LevelManager.instance.loadGameLevel(DataManager.Instance.curSelectChapterI);
    }
    /// <summary>
    /// 点击继续按钮
    /// </summary>
    public void ContinueGame()
    {
        GamePanel.instance.SetGameNotPause();
    }



    public void OnClickExitSure()
    {
        // Same exit path as the defeat screen: unpause, end the level, mark failure, show loading
        // and switch to UI music, then the coroutine loads the Clear scene.
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;
        UIManager.mInstance.OpenUI(EnumUIType.PanelLoading);
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);  //切换为UI界面的背景音效
        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        Coroutine LoadCoroutine = StartCoroutine(UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        // After the load, the game panel closes, gun selection opens and uiPanels is reset to hold
        // only SelectGunPanel.
        UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
        UIManager.mInstance.OpenUI(EnumUIType.SelectGunPanel);
        DataManager.Instance.uiPanels.Clear();
        DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
    }
}
