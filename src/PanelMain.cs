/// <summary>
/// 主界面逻辑脚本
/// </summary>
using UnityEngine;
using UnityEngine.UI;
public class PanelMain : MonoBehaviour
{
    public Text Uid;          //用户ID
    public Button startBtn;          //开始按钮
    public Button BackBtn;          //退出按钮

    // Use this for initialization
    void Start ()
    {
        //开始按钮的点击事件
        EventTriggerListener.Get(startBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        //退出按钮的点击事件
        EventTriggerListener.Get(BackBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Shows the uid from the SDK user object; screen advertisement 34 opens each time this
        // panel starts.
        Uid.text = "" + GMGSDK.user.getUid();

        DataManager.Instance.OpenScreenAdvertisement(34);
    }

    void OnEnable()
    {
        // Resets the shared advertisement position whenever the main panel becomes active;
        // RelivePanel sets other values on the same field.
        DataManager.Instance.ADPos = -1;
    }
    // Update is called once per frame
    void Update () {
		
	}
    /// <summary>
    /// 按键的点击事件
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Both buttons share this handler and are told apart by the GameObject that raised the
        // click.
        if (go == startBtn.gameObject)
        {
            //开始游戏
            SetStart();

        }

        if (go == BackBtn.gameObject)
        {
            //设置退出游戏
            SetQuitGame();
        }
    }
    /// <summary>
    /// 退出
    /// </summary>
    public void SetQuitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// 开始
    /// </summary>
    public void SetStart()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[0]);
        // The main panel closes before gun selection opens, and the new panel is recorded in
        // uiPanels.
        UIManager.mInstance.CloseUI(EnumUIType.PanelMain);
        UIManager.mInstance.OpenUI(EnumUIType.SelectGunPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
        
    }
}
