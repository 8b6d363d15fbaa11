/*
 * Daily sign-in panel that grants one reward per elapsed day. Start measures whole days since the
 * tick count stored under "FirstSignTime". If at least one day has passed, it greys out the days
 * already claimed and calls SignIn for today's reward. It then increments "Days" and stores the
 * current ticks. Otherwise it only greys out the claimed days. SignIn uses the pre-increment day
 * count to choose the reward and slides SinginAwards left.
 */
using UnityEngine;
using DG.Tweening;

public class SignInEvent : MonoBehaviour {

    /// <summary>
    /// shadows and lights are indexed by the same day number; claimed days show their shadow and
    /// hide their light.
    /// </summary>
    public GameObject[] shadows;
    public GameObject[] lights;
    public GameObject SinginAwards;

    private int days=0;//签到第几天

    private string nowSignTime;//现在时间
    private long nowSignTimeNum;//现在时间
    private string lastSignTime;//上次时间
    private long lastSignTimeNum;//上次时间

    /// <summary>
    /// Whole days elapsed since the last sign-in, truncated by integer division.
    /// </summary>
    private long mistiming; 



    public class Awards
    {
        public int awardId;
    }


    /// <summary>
    /// These textures are handed to DataManager.gunSkin by the gun and skin rewards on days 2, 4
    /// and 6.
    /// </summary>
    public Texture gunSkin1;//自然炎枪3天
    public Texture gunSkin2;//自然炎狙7天
    public Texture gun3;



    // Use this for initialization
    void Start () {

        System.DateTime nowTime = System.DateTime.Now;
        nowSignTimeNum = nowTime.Ticks;
        nowSignTime = nowTime.Ticks.ToString();
        lastSignTime = PlayerPrefs.GetString("FirstSignTime", "0");
        // With no stored value the default "0" parses to tick zero, so the difference is a very
        // large day count and the first launch can always sign in.
        lastSignTimeNum = long.Parse(lastSignTime);
        // Integer division drops partial days; for example, 1.9 days of ticks gives 1, and 0.9
        // days gives 0.
        mistiming = (nowSignTimeNum - lastSignTimeNum)/ System.TimeSpan.TicksPerDay;
        
        if(mistiming >= 1)
        {
            days = PlayerPrefs.GetInt("Days");

            // Bounded by shadows.Length as well, so a Days count beyond the array marks every slot
            // without indexing past it.
            for (int i=0;i< days && i < shadows.Length;i++)
            {
                shadows[i].SetActive(true);
                lights[i].SetActive(false);
            }
            // Called before Days is incremented, so days is today's zero-based reward index; a
            // stored 2 grants the case 2 reward, then 3 is saved.
            SignIn();
            PlayerPrefs.SetInt("Days", (days += 1));
            // The stored time is the moment of this claim, so the next claim needs a full 24 hours
            // from now, not a new calendar day.
            PlayerPrefs.SetString("FirstSignTime", nowSignTime);
        }
        else
        {
            Debug.Log("时间没到，还不能签到");
            days = PlayerPrefs.GetInt("Days");

            for (int i = 0; i < days && i < shadows.Length; i++)
            {
                shadows[i].SetActive(true);
                lights[i].SetActive(false);
            }
        }

    }


   

    /// <summary> 
    ///  SignIn Awards
    /// </summary> 
    public void SignIn()
    {
        // Days 0 to 6 each give a reward; 7 or more only slide the strip. Each reward sets
        // DataManager fields before opening AwardPagePanel.
        switch (days)
        {
            case 0:

                shadows[0].SetActive(true);
                lights[0].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 3;
                DataManager.Instance.awardNum = 500;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;

            case 1:
                shadows[1].SetActive(true);
                lights[1].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 1;
                DataManager.Instance.awardNum = 25;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                // Each slide is relative to the current local position over 0.5 seconds; the
                // offsets grow 100, 500, 900, 1300, 1700, 2100, 2500 by day.
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x-100, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);

                break;

            case 2:
                shadows[2].SetActive(true);
                lights[2].SetActive(false);
                // If the gun flag in PlayerPrefs is already 1, 30 of the diamond-type award is
                // given instead. The GetGun branch sets the flag, so the gun is granted only once.
                if (PlayerPrefs.GetInt("gunmaterials" + 0 + "guns" + 1 + "ishave") == 1)
                {
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                    DataManager.Instance.gunsp = 1;
                    DataManager.Instance.awardNum = 30;
                }
                else
                {
                    // This branch does not assign gunsp or awardNum, so those keep whatever values
                    // DataManager already held.
                    DataManager.Instance.awardtype = AwardType.GetGun;
                    PlayerPrefs.SetInt("gunmaterials" + 0 + "guns" + 1 + "ishave", 1);
                    DataManager.Instance.gunSkin = gunSkin1;

                }
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 500, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;

            case 3:
                shadows[3].SetActive(true);
                lights[3].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 3;
                DataManager.Instance.awardNum = 1000;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 900, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;

            case 4:
                shadows[4].SetActive(true);
                lights[4].SetActive(false);
                // Same pattern as day 2 with a different PlayerPrefs key: 50 of the diamond-type
                // award if already owned, otherwise gunSkin2.
                if (PlayerPrefs.GetInt("gunmaterials" + 1 + "guns" + 3 + "ishave") == 1)
                {
                    DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                    DataManager.Instance.gunsp = 1;
                    DataManager.Instance.awardNum = 50;
                }
                else
                {
                    DataManager.Instance.awardtype = AwardType.GetGun;
                    PlayerPrefs.SetInt("gunmaterials" + 1 + "guns" + 3 + "ishave", 1);
                    DataManager.Instance.gunSkin = gunSkin2;

                }
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 1300, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;

            case 5:
                shadows[5].SetActive(true);
                lights[5].SetActive(false);
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 3;
                DataManager.Instance.awardNum = 3000;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 1700, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
            case 6:
                shadows[6].SetActive(true);
                lights[6].SetActive(false);
                // Unlike days 2 and 4, ownership is recorded in _savePlayers.haveGuns and then
                // SetSaveData is called, rather than written to a PlayerPrefs key.
                DataManager.Instance._savePlayers.haveGuns[5].isHave =true;
                DataManager.Instance.SetSaveData();
                DataManager.Instance.awardtype = AwardType.GetSkin;
                DataManager.Instance.gunSkin = gun3;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 2100, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);

                // The final reward hides the seven-day button on SelecetGunPanel, which requires
                // SelecetGunPanel.instance to exist at this point.
                SelecetGunPanel.instance.sevensDayBtn.gameObject.SetActive(false);
                break;
            default:
                // Past day 6 there is no reward or panel; the strip only moves, yet Start still
                // increments Days and stores the time.
                SinginAwards.transform.DOLocalMove(new Vector3(SinginAwards.transform.localPosition.x - 2500, SinginAwards.transform.localPosition.y, SinginAwards.transform.localPosition.z), 0.5f);
                break;
        }
    }


}
