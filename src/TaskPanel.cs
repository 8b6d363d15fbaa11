/*
 * Runs the task list panel: the back button pops DataManager.uiPanels and reopens the panel below,
 * and the two list buttons filter which TaskInit entries are shown. Filtering toggles each child
 * task's active state by its isFinish flag, so only one group is visible at a time. Inactive
 * children are included in the search, so a task hidden by one filter can be shown again by the
 * other. SetBack is registered in UIManager.PanelAction while the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class TaskPanel : MonoBehaviour
{
    public Button backBtn;//返回
    public Button achievedBtn;//完成任务列表
    public Button unachieveBtn;//未完成任务列表

    void Start()
    {
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(achievedBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(unachieveBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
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

        // Only one branch runs per click because of the else-if chain.
        if (go == backBtn.gameObject)//返回菜单
        {
            SetBack();
        }
        else if (go == achievedBtn.gameObject)//完成任务列表
        {
            SetAchieved();
        }
        else if (go == unachieveBtn.gameObject)//未完成任务列表
        {
            SetUnachieve();
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Closes the top entry, removes it and opens the new top, so uiPanels needs at least two
        // entries.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    public void SetAchieved()
    {
        // Shows finished tasks and hides unfinished ones; the true argument makes the search
        // include tasks already hidden.
        foreach (TaskInit task in GetComponentsInChildren<TaskInit>(true))
        {
            task.gameObject.SetActive(task.isFinish);
        }
    }

    public void SetUnachieve()
    {
        // The reverse filter: shows only tasks whose isFinish is false.
        foreach (TaskInit task in GetComponentsInChildren<TaskInit>(true))
        {
            task.gameObject.SetActive(!task.isFinish);
        }
    }
}
