/*
 * Gives gold or diamonds for watching a video ad, at most five of each within a day window.
 * WatchVideo stores the press time in PlayerPrefs and shows the ad. The SDK callback then either
 * counts the video, fills DataManager and opens the award panel, or shows the cooldown text. Every
 * frame, Update resets a kind's counter once more than 24 hours have passed since its last press,
 * and raises shadow1 or shadow2 once that count passes 4.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WatchVideoGetGift : MonoBehaviour {

    public GameObject shadow1;
    public GameObject shadow2;

    DateTime time;

    /// <summary>
    /// Press counts per kind, loaded from PlayerPrefs in WatchVideo and checked in Update.
    /// </summary>
    int diamondNum;
    int goldNum;

    public Text textMess;

    // Use this for initialization
    void Start () {
        // Writes the starting counts, timestamps and shadow flags on the first start only; later
        // starts keep the day's counts, which JudgeTimeSurpassOneDay resets after 24 hours.
        if (!PlayerPrefs.HasKey("DiamondTime"))
        {
            ClearData();
        }
        if (PlayerPrefs.GetInt("DiamondShadow") == 1)
        {
            shadow1.SetActive(true);
        }
        if (PlayerPrefs.GetInt("GoleShadow") == 1)
        {
            shadow2.SetActive(true);
        }
    }
	
	// Update is called once per frame
	void Update () {
        JudgeTimeSurpassOneDay();
        // A count of 5 means the limit is used up; the flag is also saved to PlayerPrefs.
        if (diamondNum > 4)
        {
            shadow1.SetActive(true);
            PlayerPrefs.SetInt("DiamondShadow", 1);
        }

        if (goldNum > 4)
        {
            shadow2.SetActive(true);
            PlayerPrefs.SetInt("GoleShadow", 1);
        }
    }

    /// <summary>
    /// index 1 is diamonds, 2 is gold, and 3 does nothing.
    /// </summary>
    public void WatchVideo(int index)
    {

        switch (index)
        {
            case 1:
                diamondNum = PlayerPrefs.GetInt("WatchVideoAwardDiamond");

                // The time is written on every press, even past the cap, so the 24-hour reset
                // counts from the latest press.
                time = System.DateTime.Now;
                PlayerPrefs.SetString("DiamondTime", time.Ticks.ToString());

                if (diamondNum > 4)
                {
                }
                else
                {
                    GMGSDK.ShowAdAndVideo(-9, (result, adType, code, cdTime) =>
                    {
                        if (result)
                        {
                            // Only a watched ad uses one of the five.
                            diamondNum++;
                            PlayerPrefs.SetInt("WatchVideoAwardDiamond", diamondNum);
                            DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                            DataManager.Instance.gunsp = 0;
                            // The amount comes from the shop table entry for video diamonds.
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoZuanShi);

                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                        else if (adType == PushType.PushTypeByInterval && cdTime > 0)
                        {
                            // Shown only when the SDK declines because of its interval cooldown;
                            // other failures show nothing.
                            textMess.text = "Watch too dense video, please try again in" + cdTime.ToString() + " seconds ";
                            textMess.gameObject.SetActive(true);
                        }


                    });
                }

                break;
            case 2:
                goldNum = PlayerPrefs.GetInt("WatchVideoAwardGold");

                time = System.DateTime.Now;
                PlayerPrefs.SetString("GoldTime", time.Ticks.ToString());

                if (goldNum > 4)
                {
                    
                }
                else
                {
                    GMGSDK.ShowAdAndVideo(-9, (result, adType, code, cdTime) =>
                    {
                        if (result)
                        {
                            goldNum++;
                            PlayerPrefs.SetInt("WatchVideoAwardGold", goldNum);
                            DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                            DataManager.Instance.gunsp = 3;
                            DataManager.Instance.awardNum = DataManager.Instance.ReturnGetShopNum(ItemIdEnum.ShopVideoJinBi);

                            UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                            DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        }
                        else if (adType == PushType.PushTypeByInterval && cdTime > 0)
                        {
                            textMess.text = "Watch too dense video, please try again in" + cdTime.ToString() + " seconds ";
                            textMess.gameObject.SetActive(true);
                        }


                    });
                }

                break;
            case 3:
                break;
        }


    }

    public void JudgeTimeSurpassOneDay()
    {
        //获取当前时间，判断是否已经超出了一天
        time = System.DateTime.Now;
        long signTimeNum = time.Ticks;
        // Both time keys must hold parseable numbers, which ClearData provides in the first Start;
        // after its "0" values, every frame resets both counters until a video is pressed.
        if (signTimeNum - long.Parse(PlayerPrefs.GetString("DiamondTime")) > TimeSpan.TicksPerDay)
        {
            PlayerPrefs.SetInt("WatchVideoAwardDiamond", 0);
            diamondNum = 0;
            shadow1.SetActive(false);
            PlayerPrefs.SetInt("DiamondShadow", 0);
        }

        if (signTimeNum - long.Parse(PlayerPrefs.GetString("GoldTime")) > TimeSpan.TicksPerDay)
        {
            PlayerPrefs.SetInt("WatchVideoAwardGold", 0);
            goldNum = 0;
            shadow2.SetActive(false);
            PlayerPrefs.SetInt("GoleShadow", 0);
        }
    }

    /// <summary>
    /// Writes the starting value of every key this class reads.
    /// </summary>
    public void ClearData()
    {
        PlayerPrefs.SetString("DiamondTime", "0");
        PlayerPrefs.SetString("GoldTime", "0");
        PlayerPrefs.SetInt("WatchVideoAwardDiamond", 0);
        shadow1.SetActive(false);
        PlayerPrefs.SetInt("DiamondShadow", 0);
        PlayerPrefs.SetInt("WatchVideoAwardGold", 0);
        shadow2.SetActive(false);
        PlayerPrefs.SetInt("GoleShadow", 0);
    }

}
