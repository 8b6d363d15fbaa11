/*
 * Each time it is enabled, the button asks PromotionManager for a loaded promotion of its type and
 * hides itself when none is ready. Otherwise it shows the icon or banner texture, wires the click
 * and logs an impression through GMGSDK. A click opens either the detail panel or the game's link,
 * depending on hasDetail.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(RawImage))]
public class PromotionBtn : MonoBehaviour
{
    public PromotionPos pos;
    public PromotionType btnType;
    public bool hasDetail;
    private PromotionManager mgr;
    private PromotionDataVO data;

    private void OnEnable()
    {
        mgr = PromotionManager.instance;
        // Needs PromotionManager.instance to be set before this runs.
        data = mgr.GetPromontion(btnType, hasDetail);
        Debug.Log("内推按钮 pos:" + pos + " type:" + btnType + " hasDetail:" + hasDetail + " data:" + data);
        if (data == null)
        {
            gameObject.SetActive(false);

            return;
        }
        RawImage img = GetComponent<RawImage>();
        if (btnType == PromotionType.Icon)
        {
            img.texture = data.iconTexture;
        }
        if (btnType == PromotionType.Banner)
        {
            img.texture = data.bannerTexture;
        }

        Button btn = GetComponent<Button>();
        // Removing the listener before adding it keeps a single listener across repeated enables.
        btn.onClick.RemoveListener(OnBtnClick);
        btn.onClick.AddListener(OnBtnClick);
        // An impression is logged on every enable that finds data.
        GMGSDK.SendGamePromotionLog((int)pos, data.gameData.id);
    }

    private void OnBtnClick()
    {
        if (hasDetail)
        {
            PromotionDetailUI.OpenUI(pos, data);
        }
        else
        {
            mgr.OpenUrl(pos, data.gameData);
        }
    }


}
