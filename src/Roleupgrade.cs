/*
 * Shows the role's stats at its current level next to the stats for the next level, taken from row
 * 0 of the role config table indexed by level, and lets the player pay coins or diamonds to raise
 * that level. Start fills the panel through SetRoleInit, then wires the drag rotation and the two
 * buttons. Each frame Update ticks a one-second click cooldown and rewrites the cost label.
 * SetRoleUpgrade checks the cooldown and both currencies, deducts them, saves the new level,
 * re-runs SetRoleInit and shows an effect object for one second; when funds are short it opens the
 * gold-lack panel instead. While enabled, SetBack is registered in UIManager.PanelAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class Roleupgrade : MonoBehaviour
{
    public Button upgradeBtn;
    public Button backBtn;

    /// <summary>
    /// One object per life point; SetRoleInit activates the first `life` entries, so the array
    /// needs at least as many entries as the largest configured life.
    /// </summary>
    public GameObject[] bloods;
    /// <summary>
    /// Index into roleConfigData[0]; 12 is the top level here: upInfo is hidden there and
    /// next-level rows at curRoleLV + 1 are read only while this is 11 or less.
    /// </summary>
    public int curRoleLV;//角色等级
    public int life;//生命值
    /// <summary>
    /// SetRoleInit treats 0 and any other value as the two skill states, for the first and second
    /// skill respectively.
    /// </summary>
    public int isUnclock1;//技能状态
    public int isUnclock2;//技能状态
    public int curGunLV;

    public GameObject bloodBG;
    public GameObject skill1;
    public GameObject skill2;
    public GameObject upInfo;
    public SlideEventTrigger slideEventTrigger;

    public Text beforLife;//下面信息
    public Text beforM134;
    public Text beforRecover;
    public Text upLife;
    public Text upM134;
    public Text upRecover;
    public GameObject efectGameobj;

    public Transform role;

    public Text PayNum;//消耗文本
    public Image PayImg;//消耗图标
    public Sprite[] PaySp;
    /// <summary>
    /// Upgrade gate written every frame by WaitForTimeDOClick; SetRoleUpgrade does nothing while it
    /// is false.
    /// </summary>
    public bool isClick;
    /// <summary>
    /// Seconds left of the click cooldown; SetRoleUpgrade sets it to 1 and WaitForTimeDOClick
    /// counts it down to 0.
    /// </summary>
    public float disappearTime;
    private void Start()
    {
        SetRoleInit();
        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    private void Update()
    {
        // Runs the cooldown before the label refresh so isClick is current for any click handled
        // later in the frame.
        WaitForTimeDOClick();
        // Coin cost wins if positive, otherwise diamond cost if positive, otherwise "Free" when
        // both are zero; e.g. costCoin 0 and costDaimond 50 shows "50" with PaySp[1]. "Full" is
        // reached only when neither cost is positive and they are not both zero.
        if (ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin > 0)
        {
            PayNum.text = string.Empty + ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin;
            PayImg.sprite = PaySp[0];
        }
        else if (ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond > 0)
        {
            PayNum.text = string.Empty + ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond;
            PayImg.sprite = PaySp[1];
        }
        else if (ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin == 0 && ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond == 0)
        {
            PayNum.text = "Free";
            PayImg.sprite = PaySp[0];
        }
        else
        {
            PayNum.text = "Full";
            PayImg.sprite = PaySp[0];
        }
    }

    public void OnClickMoveX(float coefficient)
    {
        // Turns the role about the world Y axis by minus half the drag amount; a coefficient of 10
        // turns it by -5 degrees.
        role.Rotate(new Vector3(0, -coefficient, 0) * 0.5f, Space.World);
    }
    public void OnClickMoveY(float coefficient)
    {
        // The rotation vector is zero, so vertical drags leave the role unchanged.
        role.Rotate(new Vector3(0, 0, 0) * 0.5f, Space.World);
    }
    /// <summary>
    /// 设置角色等级信息
    /// </summary>
    public void SetRoleInit()
    {
        // The level is re-read from DataManager on every call, so this also refreshes the panel
        // after an upgrade.
        curRoleLV = DataManager.Instance.GetRoleLv();//获取角色等级
        if (curRoleLV == 12)
        {
            upInfo.SetActive(false);
        }
        life = ConfigData.Instance().roleConfigData[0][curRoleLV].life;
        isUnclock1 = ConfigData.Instance().roleConfigData[0][curRoleLV].Skill0UnLock;
        isUnclock2 = ConfigData.Instance().roleConfigData[0][curRoleLV].Skill1UnLock;
        if (isUnclock1 == 0)//技能是否可用
        {
            skill1.SetActive(true);
            beforM134.text = "UnClock";
            // Guard so the lookup at curRoleLV + 1 is only made below level 12; at 12 the "up"
            // texts keep whatever they held before.
            if (curRoleLV <= 11)
            {
                if (ConfigData.Instance().roleConfigData[0][curRoleLV + 1].Skill0UnLock == 1)
                {
                    // The first skill's number is the damage in gunConfigData row 12, indexed by
                    // role level rather than by a gun level.
                    upM134.text = "" + ConfigData.Instance().gunConfigData[12][curRoleLV + 1].damage;
                }
                else
                {
                    upM134.text = "UnClock";
                }
            }
        }
        else
        {
            skill1.SetActive(false);
            beforM134.text = "" + ConfigData.Instance().gunConfigData[12][curRoleLV].damage;
            // Whenever the first skill's state is non-zero, the saved level of gun slot 12 is set
            // to the role level and the save is written, on every SetRoleInit call.
            DataManager.Instance._savePlayers.haveGuns[12].gunLevel = curRoleLV;
            DataManager.Instance.SetSaveData();
            if (curRoleLV <= 11)
            {
                upM134.text = "" + ConfigData.Instance().gunConfigData[12][curRoleLV + 1].damage;
            }
        }

        if (isUnclock2 == 0)
        {
            skill2.SetActive(true);
            beforRecover.text = "UnClock";
            if (curRoleLV <= 11)
            {
                if (ConfigData.Instance().roleConfigData[0][curRoleLV + 1].Skill1UnLock == 1)
                {
                    upRecover.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV + 1].HpAdd;
                }
                else
                {
                    upRecover.text = "UnClock";
                }
            }
        }
        else
        {
            skill2.SetActive(false);
            beforRecover.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV].HpAdd;
            if (curRoleLV <= 11)
            {
                upRecover.text = "" + ConfigData.Instance().roleConfigData[0][curRoleLV + 1].HpAdd;
            }
        }

        // With life 5, bloods[0] through bloods[4] are activated.
        for (int i = 0; i < life; i++)
        {
            bloods[i].SetActive(true);
        }
        // The background is shown only for more than 3 life points.
        if (life > 3)
        {
            bloodBG.SetActive(true);
        }
        beforLife.text = life + "";
        if (curRoleLV <= 11)
        {
            upLife.text = ConfigData.Instance().roleConfigData[0][curRoleLV + 1].life + "";
        }

    }
    private void OnEnable()
    {
        // Hides any effect left from a previous visit before the panel is seen again.
        efectGameobj.SetActive(false);
        // Adds SetBack to the shared PanelAction list; OnDisable removes it again.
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
        // Independent checks; the first branch plays the click sound before the cooldown and funds
        // checks.
        if (go == upgradeBtn.gameObject)//升级
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetRoleUpgrade();
        }
        if (go == backBtn.gameObject)//返回菜单
        {
            SetBack();
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Pops the panel stack: closes the top entry, removes it, then reopens the new top; e.g.
        // [PanelMain, SelectGunPanel, RoleupgradePanel] closes RoleupgradePanel and opens
        // SelectGunPanel. The list needs at least two entries.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    /// <summary>
    /// 限定按钮点击次数
    /// </summary>
    public void WaitForTimeDOClick()
    {
        if (disappearTime > 0)
        {
            // Counts down by frame time and blocks clicks; at 60 fps a 1-second cooldown lasts
            // about 60 frames.
            disappearTime -= Time.deltaTime;
            isClick = false;
        }
        else
        {
            // Clamps any overshoot below zero back to 0.
            disappearTime = 0f;
            isClick = true;
        }
    }

    /// <summary>
    /// 升级角色等级
    /// </summary>
    public void SetRoleUpgrade()
    {
        if (isClick)
        {
            // The cooldown restarts on every accepted click, including one that fails for lack of
            // funds or is made at level 12.
            disappearTime = 1f;
            if (curRoleLV < 12)
            {
                int costCoin = ConfigData.Instance().roleConfigData[0][curRoleLV].costCoin;
                int costDiamond = ConfigData.Instance().roleConfigData[0][curRoleLV].costDaimond;
                // Both currencies must cover their cost together; a zero cost always passes its
                // check.
                if (DataManager.Instance.GetGoldNum() - costCoin >= 0 && DataManager.Instance.GetDiamondNum() - costDiamond >= 0)//判断金币和钻石是否够用
                {
                    SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[4]);
                    DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - costCoin);
                    DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - costDiamond);//设置钻石数量

                    // Stores the new level and then reads it back, so the panel shows the value
                    // DataManager holds.
                    DataManager.Instance.SetRoleLV(curRoleLV + 1);//设置角色等级
                    curRoleLV = DataManager.Instance.GetRoleLv();
                    efectGameobj.SetActive(true);
                    // Redraws the current and next-level stats for the new level.
                    SetRoleInit();
                    // Turns the effect object back off after one second.
                    StartCoroutine(WaitForTiem());
                }
                else
                {
                    // A gold shortage is checked first, so when both are short the gold values 1
                    // and -7 are used.
                    if (DataManager.Instance.GetGoldNum() - costCoin < 0)
                    {
                        DataManager.Instance.goldAndDiamond = 1;
                        DataManager.Instance.ADPos = -7;
                    }
                    else if (DataManager.Instance.GetDiamondNum() - costDiamond < 0)
                    {
                        DataManager.Instance.goldAndDiamond = 2;
                        DataManager.Instance.ADPos = -3;
                    }
                    // Opens the lack panel on top without closing this one and pushes it onto
                    // uiPanels, so its own back action can pop it.
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
                    DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
                }
            }
        }
    }
    IEnumerator WaitForTiem()//动画时长
    {
        yield return new WaitForSeconds(1f);
        efectGameobj.SetActive(false);
    }
}
