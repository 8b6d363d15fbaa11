/*
 * Runs the gun-selection screen: shows the two chosen gun slots from save data, lets the role
 * model be turned by a horizontal drag, and sends buttons to other panels while keeping
 * DataManager.uiPanels as a stack. Start loads promotion data, compares the current time with a
 * stored tick count to re-arm the seven-day sign-in, starts tutorial guides, and wires every
 * button. Each frame Update redraws both slots, and once the tutorial step reaches 16 it opens the
 * sign-in panel a single time per re-arm. Most navigation methods close this panel, open the
 * target and push it onto uiPanels; SetBack pops the top entry and opens the main panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class SelecetGunPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it points at the most recently started panel.
    /// </summary>
    public static SelecetGunPanel instance;
    public Button backBtn;//返回
    public Button sevensDayBtn;//七日签到
    public Button turntableBtn;//大转盘
    public Button GunsBtn;//枪库
    public Button changeBtn;//切换
    public Button taskBtn;//任务
    public Button roleUpgrade;//升级
    public Button arGunBtn;//购买ar
    public Button hrGunBtn;//购买hr
    /// <summary>
    /// Copied from selectGunIs[0]; a negative value means the slot is empty and its image and name
    /// are hidden.
    /// </summary>
    private int gunID1;
    private int gunID2;
    public Image gunImg1;
    public Image gunName1;
    public Image gunImg2;
    public Image gunName2;
    public SlideEventTrigger slideEventTrigger;

    public Transform role;

    public TeachStep teachStep;
    public TeachStep teachSte2;
    private string nowSignTime; //本次打开时间
    private long nowSignTimeNum;
    /// <summary>
    /// Tick count read from PlayerPrefs key "FirstSignTime", kept as a string; it defaults to "0".
    /// </summary>
    public string lastSignTime = null;//上次打开时间
    private long lastSignTimeNum;
    private long mistiming;//打开时间相差的时间
    /// <summary>
    /// Lookup table searched by gunId, not by array position.
    /// </summary>
    public ShowGun[] guns = new ShowGun[12];

    [System.Serializable]
    public class ShowGun
    {
        public int gunId;//枪的ID
        public Sprite gunSprite;
        public Sprite gunName;
    }

    void Start()
    {
        PromotionManager.instance.LoadData();
        System.DateTime currentTime = System.DateTime.Now;//获取当前时间
        nowSignTimeNum = currentTime.Ticks;
        nowSignTime = currentTime.Ticks.ToString();
        // With the "0" default the computed gap is the whole tick count, so the first run always
        // re-arms the sign-in. long.Parse throws if the stored text is not a whole number.
        lastSignTime = PlayerPrefs.GetString("FirstSignTime", "0");
        lastSignTimeNum = long.Parse(lastSignTime);
        // Integer division keeps only whole days: a gap of 36 hours gives 1 and a gap of 23 hours
        // gives 0.
        mistiming = (nowSignTimeNum - lastSignTimeNum) / System.TimeSpan.TicksPerDay;//计算时间间隔
        if (mistiming >= 1)
        {
            // Re-arms the sign-in so Update opens the sign-in panel once the tutorial step allows
            // it.
            DataManager.Instance.isShowSevenSign = 0;
        }
        // Tutorial step 6 opens its guide at once; step 15 is handled after a 0.5 s delay in
        // WaitTime.
        if (DataManager.Instance.teacherStep == 6)
        {
            DataManager.Instance.OpenGuide(teachStep);
        }
        StartCoroutine(WaitTime());
        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        gunID1 = DataManager.Instance._savePlayers.selectGunIs[0];
        gunID2 = DataManager.Instance._savePlayers.selectGunIs[1];

        instance = this;
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(sevensDayBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(turntableBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(taskBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(roleUpgrade.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(arGunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(hrGunBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(GunsBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(changeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Passes 35 to DataManager's screen advertisement call.
        DataManager.Instance.OpenScreenAdvertisement(35);
    }
    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(0.5f);
        if (DataManager.Instance.teacherStep == 15)
        {
            DataManager.Instance.OpenGuide(teachSte2);
        }
    }
    void Update()
    {
        SetShowGun();
        if (DataManager.Instance.teacherStep >= 16 && DataManager.Instance.isShowSevenSign == 0)
        {
            // The flag is set to 1 first, so the panel opens only once per re-arm even though
            // Update runs every frame.
            DataManager.Instance.isShowSevenSign = 1;
            DataManager.Instance.SetSevenSign();
            SetSevenDaySign();
        }
    }

    private void OnEnable()
    {
        // Every time the panel is enabled it resets ADPos to -1, sets the game state to ChooseGun
        // and registers SetBack in PanelAction.
        DataManager.Instance.ADPos = -1;
        GameManager.instance.gamestate = GameState.ChooseGun;
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
    }

    public void SetShowGun()
    {
        gunID1 = DataManager.Instance._savePlayers.selectGunIs[0];
        gunID2 = DataManager.Instance._savePlayers.selectGunIs[1];
        // For each table entry, a slot whose id matches gets its sprite; a negative slot id is
        // hidden again on every iteration.
        for (int i = 0; i < guns.Length; i++)
        {
            if (gunID1 >= 0)
            {
                if (guns[i].gunId == gunID1)
                {
                    gunImg1.gameObject.SetActive(true);
                    gunName1.gameObject.SetActive(true);
                    gunImg1.sprite = guns[i].gunSprite;
                    // Sets native size, then scales to a height of 55 keeping the aspect ratio; a
                    // 220x110 sprite becomes 110x55. The name image is scaled the same way to a
                    // height of 24.
                    gunImg1.SetNativeSize();
                    gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunImg1.gameObject.GetComponent<RectTransform>().sizeDelta.y * 55f, 55f);

                    gunName1.sprite = guns[i].gunName;
                    gunName1.SetNativeSize();
                    gunName1.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunName1.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunName1.gameObject.GetComponent<RectTransform>().sizeDelta.y * 24f, 24f);
                }
            }
            else
            {
                gunImg1.gameObject.SetActive(false);
                gunName1.gameObject.SetActive(false);
            }
            if (gunID2 >= 0)
            {
                if (guns[i].gunId == gunID2)
                {
                    gunImg2.gameObject.SetActive(true);
                    gunName2.gameObject.SetActive(true);
                    gunImg2.sprite = guns[i].gunSprite;
                    gunImg2.SetNativeSize();
                    gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunImg2.gameObject.GetComponent<RectTransform>().sizeDelta.y * 55f, 55f);


                    gunName2.sprite = guns[i].gunName;
                    gunName2.SetNativeSize();
                    gunName2.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gunName2.gameObject.GetComponent<RectTransform>().sizeDelta.x / gunName2.gameObject.GetComponent<RectTransform>().sizeDelta.y * 24f, 24f);
                }
            }
            else
            {
                gunImg2.gameObject.SetActive(false);
                gunName2.gameObject.SetActive(false);
            }
        }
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
        if (go == backBtn.gameObject)//返回菜单
        {
            SetBack();
        }
        if (go == sevensDayBtn.gameObject)//七日签到
        {
            SetSevenDaySign();
        }
        if (go == turntableBtn.gameObject)//打开大转盘
        {
            SetTurntable();
        }
        if (go == taskBtn.gameObject)//打开任务
        {
            SetTask();
        }
        if (go == roleUpgrade.gameObject)//升级
        {
            SetRoleUpgrade();
        }
        if (go == arGunBtn.gameObject)//从枪库选
        {
            // gunLan records which slot (0 or 1) SetSelecetGun should look at.
            DataManager.Instance._savePlayers.gunLan = 0;
            SetSelecetGun();
        }
        if (go == hrGunBtn.gameObject)//从枪库选
        {
            DataManager.Instance._savePlayers.gunLan = 1;
            // Only this slot's button also closes the active tutorial guide.
            DataManager.Instance.ClossGuide();
            SetSelecetGun();
        }
        if (go == changeBtn.gameObject)//交换位置
        {
            // Swaps the two slots in save data, then redraws at once rather than waiting for the
            // next Update.
            int firstGunId = DataManager.Instance._savePlayers.selectGunIs[0];
            DataManager.Instance._savePlayers.selectGunIs[0] = DataManager.Instance._savePlayers.selectGunIs[1];
            DataManager.Instance._savePlayers.selectGunIs[1] = firstGunId;
            SetShowGun();
        }
        if (go == GunsBtn.gameObject)//打开枪库
        {
            DataManager.Instance.ClossGuide();
            // Opens the gun store directly, without the slot check done in SetSelecetGun.
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        }
    }

    public void OnClickMoveX(float coefficient)
    {
        role.Rotate(new Vector3(0, -coefficient, 0) * 0.5f, Space.World);
    }
    public void OnClickMoveY(float coefficient)
    {
        role.Rotate(new Vector3(0, 0, 0) * 0.5f, Space.World);
    }

    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Pops the top entry of uiPanels, then always opens PanelMain rather than the new top
        // entry.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
    }
    /// <summary>
    /// 七日签到
    /// </summary>
    public void SetSevenDaySign()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Opens the sign-in panel on top without closing this one, unlike the other navigation
        // methods.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.SevenDaySignInPagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.SevenDaySignInPagePanel);
    }
    /// <summary>
    /// 打开转盘
    /// </summary>
    public void SetTurntable()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TurntablePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TurntablePanel);
    }
    /// <summary>
    /// 打开金币钻石商店
    /// </summary>
    public void SetGoldAndDiamendShop()
    {
        // Same close, open and push sequence as the other navigation methods, but plays no click
        // sound.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
    }
    /// <summary>
    /// 打开升级界面
    /// </summary>
    public void SetRoleUpgrade()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
    }
    /// <summary>
    /// 打开枪械界面
    /// </summary>
    public void SetSelecetGun()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // If the slot picked by gunLan holds a gun (id 0 or more) its upgrade panel opens; an
        // empty slot opens the gun store instead and clears isShowLanPag.
        if (DataManager.Instance._savePlayers.selectGunIs[DataManager.Instance._savePlayers.gunLan] >= 0)
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunUpgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunUpgradePanel);
        }
        else
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
            DataManager.Instance.isShowLanPag = false;
        }
    }
    /// <summary>
    /// 打开任务界面
    /// </summary>
    public void SetTask()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.TaskPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.TaskPanel);
    }
}
