/*
 * Level select screen. Each enable recomputes every level button's unlocked and passed flags from
 * the saved counts and adds this screen's back action to UIManager's back-key list. Start sends
 * clicks on the back button and on each level button to one handler, with the level buttons
 * carrying their index, and opens a tutorial step when the saved step is 2 or 13. Disabling
 * removes the back action and shows the bottom bar's FightBtn again.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 选关界面：每个关卡按钮按已解锁、已通关显示，点击已解锁的关卡进入游戏
/// </summary>
public class ChoiceLevelPanel : MonoBehaviour
{
    public Button backBtn;
    /// <summary>
    /// 关卡按钮，按关卡序号排列
    /// </summary>
    public LevelInfo[] levels;
    public TeachStep teachStep;
    public TeachStep teachStep2;

    void Start()
    {
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        for (int i = 0; i < levels.Length; i++)
        {
            // The index i is stored as the handler's parameter, so OnButtonClick reads it back as
            // _params[0]; the back button registers none.
            EventTriggerListener.Get(levels[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
        if (DataManager.Instance.teacherStep == 2)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }
        if (DataManager.Instance.teacherStep == 13)
        {
            DataManager.Instance.OpenGuide(teachStep2);
        }
    }

    void OnEnable()
    {
        SetLevelState();
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
        Transform fightBtn = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe).transform.Find("FightBtn");
        fightBtn.gameObject.SetActive(true);
    }

    /// <summary>
    /// 序号不大于已解锁关卡的可进入，小于已通关数的已通关
    /// </summary>
    public void SetLevelState()
    {
        for (int i = 0; i < levels.Length; i++)
        {
            // Example: with unlocked level 2 and 1 level passed, buttons 0 to 2 can be entered and
            // only button 0 shows as passed.
            levels[i].isUnclock = i <= DataManager.Instance.GetUnclockLevelNum();
            levels[i].isPassLevel = i < DataManager.Instance.GetPassLevelNum();
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (levels[(int)_params[0]].isUnclock)
        {
            SetStartLevel((int)_params[0]);
        }
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    public void SetStartLevel(int levelI)
    {
        // Ends any open guide first, which advances the tutorial step when a guide is shown.
        DataManager.Instance.ClossGuide();
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[0]);
        DataManager.Instance.curSelectChapterI = levelI;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.ChoiceLevelPanel);
        LevelManager.instance.loadGameLevel(levelI);
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Pops the screen history: it closes the last entry, removes it and opens the one before,
        // so it needs at least two entries; for example, [PanelMain, ChoiceLevelPanel] leaves
        // PanelMain open.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
}
