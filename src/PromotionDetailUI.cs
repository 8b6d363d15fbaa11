/*
 * Detail panel for a promotion. The static OpenUI hands the position and data to the instance that
 * woke most recently, which shows the large image. The open button passes the stored position and
 * game to PromotionManager.OpenUrl.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PromotionDetailUI : MonoBehaviour
{
    public RawImage img;

    private PromotionManager mgr;
    private static PromotionDetailUI instance;

    private PromotionPos pos;
    private PromotionDataVO data;

    void Awake()
    {
        instance = this;
        mgr = PromotionManager.instance;
    }

    void SetData(PromotionPos pos,PromotionDataVO data)
    {
        this.pos = pos;
        this.data = data;
        img.texture = data.imgTexture;
    }

    public void OnClickClose()
    {
        Close();
    }
    public void OnClickOpen()
    {
        mgr.OpenUrl(pos,data.gameData);
        Close();
    }

    private void Close()
    {
    }

    /// <summary>
    /// Works only after an instance has run Awake; before that, instance is null.
    /// </summary>
    public static void OpenUI(PromotionPos pos,PromotionDataVO data)
    {
        instance.SetData(pos, data);
    }
}
