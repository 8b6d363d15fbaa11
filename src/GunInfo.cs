/*
 * One entry in the gun store. Each frame it reads the owned and equipped flags for its gunId from
 * saved player data and shows exactly one state: an equipped marker, a Use button, an unlock
 * button, or gold and diamond buy buttons. Buying deducts currency, marks the gun owned, saves,
 * and opens the award panel; if funds are short, it opens the lack popup with
 * DataManager.Instance.goldAndDiamond set to 1 for gold or 2 for diamond. Using a gun writes it
 * into the selected-gun slot for the current gunLan and clears the gun that slot held before.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GunInfo : MonoBehaviour
{
    public GunType mGunState;
    public int gunId;
    public Button gunUse;
    public Button gunGoldBuy;
    public Button gunDiamondBuy;
    public Button gunGoldBuyClock;
    public int goldPrice;
    public int diamondPrice;
    public GameObject equipped;
    public bool isUnClockGoldBuy;
    public bool isAlreadyBuy;
    public bool isUse;
    void Start()
    {

        EventTriggerListener.Get(gunGoldBuyClock.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunDiamondBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunGoldBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunUse.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    void Update()
    {
        // Re-reading save data every frame keeps the buttons correct after purchases or equips
        // made elsewhere, with no explicit refresh call.
        SetInit();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void SetInit()
    {
        isAlreadyBuy= DataManager.Instance._savePlayers.haveGuns[gunId].isHave;
        isUse= DataManager.Instance._savePlayers.haveGuns[gunId].isUse;
        // Branch order sets priority: equipped beats owned, and owned beats the unlock flag, so an
        // owned gun never shows buy buttons whatever isUnClockGoldBuy holds.
        if (isUse==true)
        {
            //当isUse==true的时候什么按钮都不显示，显示CurrentEquipped
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(true);
        }
        else if(isAlreadyBuy==true)
        {
            //当isAlreadyBuy==true 显示Use按钮
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(true);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(false);
        }
        else if(isUnClockGoldBuy==false)
        {
            //当isUnClockGoldBuy==false 显示Unclock按钮
            gunGoldBuyClock.gameObject.SetActive(true);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            equipped.SetActive(false);
        }
        else if(isUnClockGoldBuy==true)
        {
            //当isUnClockGoldBuy==ture 显示diamondbuy和goldbuy
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(true);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(true);
            equipped.SetActive(false);
        }
    }
   
    /// <summary>
    /// The unlock button hands off to GunStorePagePanel's turntable; the gold buy and use buttons
    /// also call ClossGuide before acting.
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == gunGoldBuyClock.gameObject)
        {
            SetUnclock();
        }
        if (go == gunGoldBuy.gameObject)
        {
            //播放按钮音效UI_OK
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            DataManager.Instance.ClossGuide();
            SetGoldBuy();
        }
        if (go == gunDiamondBuy.gameObject)
        {
            //播放按钮音效
  SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
            SetDiamondBuy();
        }
        if (go == gunUse.gameObject)
        {
            //播放按钮音效UI_OK
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            DataManager.Instance.ClossGuide();
            // The coroutine is started before SetUse, but its guide check runs half a second
            // later, after the equip has already been saved.
            StartCoroutine(WaitTime3());
            SetUse();
        }
    }
    IEnumerator WaitTime3()
    {

        yield return new WaitForSeconds(0.5f);

        // Only guide step 10 advances, by opening the store panel's teachStep4 target; any other
        // step leaves the guide alone.
        if (DataManager.Instance.teacherStep == 10)
        {
            DataManager.Instance.OpenGuide(GunStorePagePanel.instance.teachStep4);
        }
    }
    /// <summary>
    /// 点击购买goldbuy
    /// </summary>
    public void SetGoldBuy()
    {
        //如果金币数够，--》转到成功购买界面
        //金币数不够--》提示金币不够
       if ((DataManager.Instance.GetGoldNum()- goldPrice)>=0)
        {
            isAlreadyBuy = true;
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - goldPrice);
            DataManager.Instance.GetGoldNum();
            DataManager.Instance._savePlayers.haveGuns[gunId].isHave = isAlreadyBuy;
            // Ownership is saved before the award panel opens, so the purchase is already stored
            // when that panel appears.
            DataManager.Instance.SetSaveData();
            DataManager.Instance.awardtype = AwardType.GetGun;
            // Award data is written before OpenUI so it is in place when the award panel opens.
            DataManager.Instance.gunsp = gunId;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
         
        }
        else
        {
            // Marks the shortfall as gold (SetDiamondBuy writes 2) before opening the lack popup
            // and pushing it onto uiPanels.
            DataManager.Instance.goldAndDiamond = 1;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
    }
    /// <summary>
    /// 钻石点击购买
    /// </summary>
    public void SetDiamondBuy()
    {
        //如果钻石数够，--》转到成功购买界面
        //钻石数不够--》提示钻石不够
        if ((DataManager.Instance.GetDiamondNum() - diamondPrice) >= 0)
        {
            // Same rule as the gold path, checked against the diamond balance and diamondPrice.
            isAlreadyBuy = true;
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - diamondPrice);
            DataManager.Instance.GetDiamondNum();
            DataManager.Instance._savePlayers.haveGuns[gunId].isHave = isAlreadyBuy;
            DataManager.Instance.SetSaveData();
            DataManager.Instance.awardtype = AwardType.GetGun;
            DataManager.Instance.gunsp = gunId;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.AwardPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
        }
        else
        {
            //钻石购买
            DataManager.Instance.goldAndDiamond = 2;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
    }
    public void SetUnclock()
    {
        GunStorePagePanel.instance.GotoTurnTable();
    }
    public void SetUse()
    {
        // When isShowLanPag is set, equipping is deferred: the store panel's gunLanObj is shown
        // and handed this gunId, and nothing is saved here.
        if (DataManager.Instance.isShowLanPag)
        {
            GunStorePagePanel.instance.gunLanObj.SetActive(true);
            GunStorePagePanel.instance.gunId = gunId;
        }
        else
        {
            isUse = true;
            DataManager.Instance._savePlayers.haveGuns[gunId].isUse = isUse;
            equipped.SetActive(true);
            gunGoldBuyClock.gameObject.SetActive(false);
            gunDiamondBuy.gameObject.SetActive(false);
            gunUse.gameObject.SetActive(false);
            gunGoldBuy.gameObject.SetActive(false);
            DataManager.Instance.SetSaveData();

            int id = DataManager.Instance._savePlayers.gunLan;

            // selectGunIs maps each gunLan slot to the gun it holds; a negative entry skips the
            // clearing step below.
            int openSelectGunID = DataManager.Instance._savePlayers.selectGunIs[id];

            if (openSelectGunID >= 0)
            {
                DataManager.Instance._savePlayers.haveGuns[openSelectGunID].isUse = false;
            }
            // The slot is overwritten after the old gun's flag is cleared, and then saved again so
            // both changes persist.
            DataManager.Instance._savePlayers.selectGunIs[id]=gunId;
            DataManager.Instance.SetSaveData();
        }
    }
}
