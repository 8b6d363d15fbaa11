/*
 * Shop entry button that buys its configured item. Start hooks a click handler onto btnBuy through
 * EventTriggerListener. A click plays a UI sound and passes itemId to
 * Payment.Instance.StartBuyItem. The result arrives later in a callback. That callback always
 * clears DataManager's isPaying flag. Only on success does it fill DataManager's award fields,
 * open the award panel, record it in uiPanels and send a consume log, in that order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : MonoBehaviour {
    /// <summary>
    /// Set in the Inspector. Only the six values handled in OnClickBuy start a purchase; any other
    /// value just plays the click sound.
    /// </summary>
    public ItemIdEnum itemId;

    public Button btnBuy;

    private void Start() {
        // Registered once, in Start. The handler receives the GameObject that was touched, and
        // OnButtonClick compares it against btnBuy.
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable() {
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params) {
        // Only the buy button triggers a purchase. OnClickBuy is public, so it can also be called
        // directly without going through this check.
        if (go == btnBuy.gameObject) {
            OnClickBuy();
        }
    }

    public void OnClickBuy() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[3]);
        // The cases differ only in the item id, the currency group (JinBi or ZuanShi), the gunsp
        // value and the award type. The third argument 17 and the SendConsumeLog arguments are the
        // same in every case.
        switch (itemId) {
            case ItemIdEnum.JinBi20000:
                Payment.Instance.StartBuyItem(ItemIdEnum.JinBi20000, ItemIdEnum.JinBi, 17, (payResult) => {
                    // Runs before the result is checked, so a false payResult also releases the
                    // flag.
                    DataManager.Instance.isPaying = false;
                    if (payResult) {
                        // The award fields are written before OpenUI, so anything that reads them
                        // when the panel opens sees this purchase. Gold packs use gunsp 3, 4 and
                        // 5; diamond packs use 0, 1 and 2.
                        DataManager.Instance.awardtype = AwardType.BuyGold;
                        DataManager.Instance.gunsp = 3;
                        // The amount comes from DataManager for the same id rather than being a
                        // constant here.
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi20000);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        // Logged only after a successful payment; a failed one sends nothing and
                        // opens no panel.
                        GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
                    }
                });
                break;
            case ItemIdEnum.JinBi65000:
                Payment.Instance.StartBuyItem(ItemIdEnum.JinBi65000, ItemIdEnum.JinBi, 17, (payResult) => {
                    DataManager.Instance.isPaying = false;
                    if (payResult) {
                        DataManager.Instance.awardtype = AwardType.BuyGold;
                        DataManager.Instance.gunsp = 4;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi65000);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
                    }
                });
                break;
            case ItemIdEnum.JinBi150000:
                Payment.Instance.StartBuyItem(ItemIdEnum.JinBi150000, ItemIdEnum.JinBi, 17, (payResult) => {
                    DataManager.Instance.isPaying = false;
                    if (payResult) {
                        DataManager.Instance.awardtype = AwardType.BuyGold;
                        DataManager.Instance.gunsp = 5;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.JinBi150000);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
                    }
                });
                break;
            case ItemIdEnum.ZuanShi165:
                Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi165, ItemIdEnum.ZuanShi, 17, (payResult) => {
                    DataManager.Instance.isPaying = false;
                    if (payResult) {
                        DataManager.Instance.awardtype = AwardType.BuyDiamond;
                        DataManager.Instance.gunsp = 0;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi165);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
                    }
                });
                break;
            case ItemIdEnum.ZuanShi715:
                Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi715, ItemIdEnum.ZuanShi, 17, (payResult) => {
                    DataManager.Instance.isPaying = false;
                    if (payResult) {
                        DataManager.Instance.awardtype = AwardType.BuyDiamond;
                        DataManager.Instance.gunsp = 1;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ZuanShi715);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
                    }
                });
                break;
            case ItemIdEnum.Zuanshi1500:
                Payment.Instance.StartBuyItem(ItemIdEnum.Zuanshi1500, ItemIdEnum.ZuanShi, 17, (payResult) => {
                    DataManager.Instance.isPaying = false;
                    if (payResult) {
                        DataManager.Instance.awardtype = AwardType.BuyDiamond;
                        DataManager.Instance.gunsp = 2;
                        DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.Zuanshi1500);
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        GMGSDK.SendConsumeLog(true, 100, 1, 100, 2);
                    }
                });
                break;
        }
    }
}
