/*
 * Shows the player's gold and diamond totals and routes the three top-bar buttons to the shop and
 * gun store panels. Start registers one shared click handler on all three buttons, and the handler
 * compares the clicked object against each button to choose an action. Opening a panel also
 * appends it to DataManager.Instance.uiPanels, the stack of open panels that back handlers such as
 * TurntablePanel.SetBack pop from.
 */
using UnityEngine;
using UnityEngine.UI;
public class TopPanel : MonoBehaviour
{
    //金币
    public Button goldBtn;

    //钻石
    public Button DiamondBtn;
    //枪店
    public Button gunStore;

    //金币文本
    public Text gold;
    //钻石文本
    public Text diamond;


    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(goldBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(DiamondBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunStore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame, so the labels follow any change to the totals without an explicit
        // refresh call.
        gold.text = DataManager.Instance.GetGoldNum() + "";
        diamond.text = DataManager.Instance.GetDiamondNum() + "";
    }



    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == goldBtn.gameObject)
        {
            // The gold and diamond buttons open the same shop panel; only this value differs, 1
            // for gold and 2 for diamond.
            DataManager.Instance.goldAndDiamond = 1;

            SetGoldAndDiamendShop();
            
        }
        if (go == DiamondBtn.gameObject)
        {

            DataManager.Instance.goldAndDiamond = 2;

            
            SetGoldAndDiamendShop();
            
        }
        if(go == gunStore.gameObject) {
                SetGunStore();
        }
    }

    /// <summary>
    /// 枪店按钮
    /// </summary>
    public void SetGunStore()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
        
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        DataManager.Instance.isShowLanPag = true;
    }

    /// <summary>
    /// 钻石商店按钮
    /// </summary>
    public void SetGoldAndDiamendShop()
    {
        // When isShopClick is false the click does nothing at all, not even the button sound.
        if(DataManager.Instance.isShopClick) {
                SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.SelectGunPanel);
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.GoldAndDiamondShopPanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.GoldAndDiamondShopPanel);
        }
    }

}
