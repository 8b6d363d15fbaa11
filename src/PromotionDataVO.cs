/*
 * Holds one promoted game and its downloaded textures. isDone turns true once all three downloads
 * have been tried, whether each succeeded or not.
 */
using UnityEngine;

public class PromotionDataVO
{
    /// <summary>
    /// 点击打开的游戏数据
    /// </summary>
    public GameShowData gameData;
    /// <summary>
    /// 图标
    /// </summary>
    public Texture2D iconTexture;
    public Texture2D imgTexture;
    public Texture2D bannerTexture;
    /// <summary>
    /// 是否加载完成
    /// </summary>
    public bool isDone;

    public PromotionDataVO()
    {
        isDone = false;
    }

    public override string ToString()
    {
        // Reads gameData directly, so gameData must be set.
        return "link:" + gameData.downloadUrl + " id:" + gameData.id;
    }
}
