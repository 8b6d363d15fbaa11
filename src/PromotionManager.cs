/*
 * Loads the promoted-games list, from testData in the editor and from GMGSDK otherwise. The list
 * is cut to MAX_NUM random entries, each wrapped in a PromotionDataVO, and a coroutine then
 * downloads each entry's icon, banner and large image with up to ERROR_COUNT attempts apiece.
 * GetPromontion picks a random entry that is finished and has the textures a caller needs. OpenUrl
 * fires the game's click event with the position.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine.Events;

public class PromotionManager : MonoBehaviour
{
    public static PromotionManager instance;

    private List<int> randomList = new List<int>();
    /// <summary>
    /// Turns true as soon as the first entry has finished downloading, not after all of them.
    /// </summary>
    public bool isLoadDate = false;
    private PromotionDataVO[] data;

    public List<GameShowData> testData = new List<GameShowData>();

    private bool isLoadData = false;
    private const int ERROR_COUNT = 3;

    void Awake()
    {
        instance = this;
    }

    public void LoadData()
    {
        if (Application.isEditor)
        {
            LoadDataCallback(testData);
        }
        else
        {
            GMGSDK.GetGamePromotionData(false, 1, LoadDataCallback);
        }
    }

    private void LoadDataCallback(List<GameShowData> dataList)
    {
        // A null or empty list returns early and leaves any earlier data in place.
        if (dataList == null || dataList.Count == 0)
        {
            Debug.Log("内推游戏为空");
            return;
        }
        // Random entries are removed until MAX_NUM remain, so 5 entries become 2. This changes the
        // list that was passed in.
        while (dataList.Count > MAX_NUM)
        {
            dataList.RemoveAt(UnityEngine.Random.Range(0, dataList.Count));
        }
        // Replaces any earlier array; each new entry starts with isDone false.
        data = new PromotionDataVO[dataList.Count];
        for (int i = 0; i < dataList.Count; i++)
        {
            PromotionDataVO vo = new PromotionDataVO();
            vo.gameData = dataList[i];
            data[i] = vo;
        }
        StartCoroutine(DownImg());
    }

    public void OpenUrl(PromotionPos pos,GameShowData vo)
    {
        if (vo == null)
        {
            return;
        }
        // Requires clickEvt on the game data to be non-null.
        vo.clickEvt.Invoke((int)pos);
    }

    const int MAX_NUM = 2;
    private IEnumerator DownImg()
    {
        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO vo = data[i];
            int count = ERROR_COUNT;
            // count-- > 0 allows exactly ERROR_COUNT attempts: the test sees 3, 2 and 1, then
            // stops at 0.
            while (count-- > 0)
            {
                WWW iconWWW = new WWW(vo.gameData.icon);
                yield return iconWWW;
                // A download counts only with no error and a texture wider than 32 pixels;
                // anything else is disposed and retried. If every attempt fails, the texture stays
                // null.
                if (string.IsNullOrEmpty(iconWWW.error) && iconWWW.texture != null && iconWWW.texture.width > 32)
                {
                    vo.iconTexture = iconWWW.texture;
                    break;
                }
                else
                {
                    iconWWW.Dispose();
                    iconWWW = null;
                }
            }
            //广告条
            count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW bannerWWW = new WWW(vo.gameData.banner);
                yield return bannerWWW;
                if (string.IsNullOrEmpty(bannerWWW.error) && bannerWWW.texture != null && bannerWWW.texture.width > 32)
                {
                    vo.bannerTexture = bannerWWW.texture;
                    break;
                }
                else
                {
                    bannerWWW.Dispose();
                    bannerWWW = null;
                }
            }

            count = ERROR_COUNT;
            while (count-- > 0)
            {
                WWW imgWWW = new WWW(vo.gameData.img);
                yield return imgWWW;
                if (string.IsNullOrEmpty(imgWWW.error) && imgWWW.texture != null && imgWWW.texture.width > 32)
                {
                    vo.imgTexture = imgWWW.texture;
                    break;
                }
                else
                {
                    imgWWW.Dispose();
                    imgWWW = null;
                }
            }

            // Marks the entry as tried even when textures are missing, which is why GetPromontion
            // checks each texture itself.
            vo.isDone = true;
            Debug.Log("内推加载完成:" + vo.gameData.downloadUrl + " icon:" + vo.iconTexture + " banner:" + vo.bannerTexture + " img:" + vo.imgTexture);
            isLoadDate = true;
        }
    }

    public PromotionDataVO GetPromontion(PromotionType type,bool hasDetail)
    {
        if (data == null || data.Length == 0)
        {
            return null;
        }
        // The candidate indices are rebuilt on every call.
        randomList.Clear();
        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO vo = data[i];
            if (!vo.isDone)
            {
                continue;
            }
            bool ok = false;
            switch (type)
            {
                case PromotionType.Icon:
                    ok = vo.iconTexture != null;
                    break;
                case PromotionType.Banner:
                    ok = vo.bannerTexture != null;
                    break;
            }
            // When a detail panel is wanted, the large image must also be present.
            if (ok && hasDetail)
            {
                ok = vo.imgTexture != null;
            }

            if (ok)
            {
                randomList.Add(i);
            }
        }
        if (randomList.Count > 0)
        {
            int i = 0;
            if (randomList.Count == 1)
            {
                i = randomList[0];
            }
            else
            {
                // Random.Range with ints excludes the upper bound, so every candidate is equally
                // likely.
                i = randomList[UnityEngine.Random.Range(0, randomList.Count)];
            }
            return data[i];
        }

        return null;
    }

    /// <summary>
    /// Editor context-menu action that logs each entry's textures next to their source addresses.
    /// </summary>
    [ContextMenu("输出Data")]
    public void LogTestData()
    {
        if (data == null || data.Length == 0)
        {
            Debug.Log("数据为空");
            return;
        }
        for (int i = 0; i < data.Length; i++)
        {
            PromotionDataVO p = data[i];
            Debug.Log(i + " Icon：[" + p.iconTexture + "] -- [" + p.gameData.icon + "]");
            Debug.Log(i + " Banner：[" + p.bannerTexture + "] -- [" + p.gameData.banner + "]");
            Debug.Log(i + " Img：[" + p.imgTexture + "] -- [" + p.gameData.img + "]");
        }
    }
}
