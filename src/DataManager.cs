/*
 * The player's data and the state the screens hand to each other. It sits on the GameManager
 * object of the UI scene: the inspector values (start values, pay configs, video caps, gun
 * materials) come from there, and Awake reads over them what earlier runs saved in PlayerPrefs.
 * Every setter of lasting data saves at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so Instance is null until this component wakes, and a DataManager waking later
    /// would replace it.
    /// </summary>
    private static DataManager instance;
    public static DataManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// One gun's entry. Awake and SetSaveData persist only isHave, isUse, gunLevel and mateIndex,
    /// keyed by the entry's array index rather than gunId, so the other fields start from the
    /// inspector.
    /// </summary>
    [System.Serializable]
    public class HaveGun
    {
        public int gunId;
        public bool isHave;
        public bool isUse;
        public int gunLevel;
        public int mateIndex;
        public Material[] gunMaterial;
        public Material[] gunMaterialUI;
        public float aimTime;
        public bool isShowAimpoint;
    }

    [System.Serializable]
    public class SavePlayers
    {
        /// <summary>角色等级</summary>
        public int level;
        /// <summary>当前选择的枪栏 0 或 1</summary>
        public int gunLan;
        /// <summary>两个枪栏里的枪ID，-1 为空</summary>
        public int[] selectGunIs = new int[2];
        /// <summary>按枪ID 0-12</summary>
        public HaveGun[] haveGuns;
    }

    /// <summary>
    /// The array lengths set in the inspector decide how many SelectGun and Gun keys are read and
    /// written; with two gun slots the keys are SelectGun0 and SelectGun1.
    /// </summary>
    public SavePlayers _savePlayers;

    /// <summary>界面历史，最后一个是当前界面</summary>
    public List<EnumUIType> uiPanels = new List<EnumUIType>();

    /// <summary>
    /// Public for reading, but only SetGoleNum also writes the GoldNum key; a value assigned to the
    /// field alone is replaced by the saved one on the next Awake.
    /// </summary>
    public int goldNum;
    /// <summary>
    /// Private, so diamonds change only through SetDiamondNum, which also saves them.
    /// </summary>
    [SerializeField]
    private int diamondNum;

    public int ChapterMaxNum;
    public int curSelectChapterI;
    public int curPlayerI;

    public AwardType awardtype;
    public int awardNum;
    public int gunsp;
    public Texture gunSkin;
    public bool lucky;
    /// <summary>1 金币，2 钻石</summary>
    public int goldAndDiamond;

    public bool isPaying;
    public bool isShowGuide;
    /// <summary>从顶栏打开枪店时为 true：装备时选择枪栏</summary>
    public bool isShowLanPag = true;
    public bool isShopClick = true;
    public bool isShowTopAndDown;
    public bool islive;
    public int isShowSevenSign;

    /// <summary>
    /// Tutorial progress: the inspector value is the first-run default, Awake overrides it with the
    /// saved TeacherStep, and ClossGuide advances and saves it.
    /// </summary>
    public int teacherStep = 1;

    public int ADPos;

    public PayConfig[] PayConfigItems;

    public int HeadKillNum;
    public int nomoreKillNum;
    public int headKillScor;
    public int score;
    public int revieveCount;

    /// <summary>
    /// Per-day video limits from the inspector; the cur fields below cache the saved watch counts
    /// and are refreshed only by the matching Get methods.
    /// </summary>
    public int ShopVideoShowCntConfig;
    public int TurntableVideoShowCntConfig;
    public int ReliveVideoShowCntConfig;
    public int WinVideoShowCntConfig;
    public int curWatchVideoInUnderfram;
    public int curTurntableVideoShowCntConfig;
    public int curReliveVideoShowCntConfig;
    public int curWinVideoShowCntConfig;

    void Awake()
    {
        instance = this;
        // Each read passes the current inspector value as the default, so on a first run with
        // nothing saved the inspector values stand, and afterwards the saved ones win.
        goldNum = PlayerPrefs.GetInt("GoldNum", goldNum);
        diamondNum = PlayerPrefs.GetInt("DiamondNum", diamondNum);
        teacherStep = PlayerPrefs.GetInt("TeacherStep", teacherStep);
        isShowSevenSign = PlayerPrefs.GetInt("IsShowSevenSign", isShowSevenSign);
        _savePlayers.level = PlayerPrefs.GetInt("RoleLevel", _savePlayers.level);
        _savePlayers.gunLan = PlayerPrefs.GetInt("GunLan", _savePlayers.gunLan);
        for (int i = 0; i < _savePlayers.selectGunIs.Length; i++)
        {
            _savePlayers.selectGunIs[i] = PlayerPrefs.GetInt("SelectGun" + i, _savePlayers.selectGunIs[i]);
        }
        for (int i = 0; i < _savePlayers.haveGuns.Length; i++)
        {
            HaveGun gun = _savePlayers.haveGuns[i];
            // Booleans are stored as 1 or 0, and any other stored number reads as false; for
            // example, Gun3IsHave holding 2 gives isHave false.
            gun.isHave = PlayerPrefs.GetInt("Gun" + i + "IsHave", gun.isHave ? 1 : 0) == 1;
            gun.isUse = PlayerPrefs.GetInt("Gun" + i + "IsUse", gun.isUse ? 1 : 0) == 1;
            gun.gunLevel = PlayerPrefs.GetInt("Gun" + i + "Level", gun.gunLevel);
            gun.mateIndex = PlayerPrefs.GetInt("Gun" + i + "MateIndex", gun.mateIndex);
        }
        GetWatchNum();
        GetWatchVideoNumInTurntable();
        GetReliveWatchVideoNum();
        GetWinWatchVideoNum();
    }

    /// <summary>
    /// 保存存档
    /// </summary>
    public void SetSaveData()
    {
        // Writes only the _savePlayers part; gold, diamonds, tutorial step, seven-day flag, level
        // progress and video counts are saved by their own setters.
        PlayerPrefs.SetInt("RoleLevel", _savePlayers.level);
        PlayerPrefs.SetInt("GunLan", _savePlayers.gunLan);
        for (int i = 0; i < _savePlayers.selectGunIs.Length; i++)
        {
            PlayerPrefs.SetInt("SelectGun" + i, _savePlayers.selectGunIs[i]);
        }
        for (int i = 0; i < _savePlayers.haveGuns.Length; i++)
        {
            HaveGun gun = _savePlayers.haveGuns[i];
            PlayerPrefs.SetInt("Gun" + i + "IsHave", gun.isHave ? 1 : 0);
            PlayerPrefs.SetInt("Gun" + i + "IsUse", gun.isUse ? 1 : 0);
            PlayerPrefs.SetInt("Gun" + i + "Level", gun.gunLevel);
            PlayerPrefs.SetInt("Gun" + i + "MateIndex", gun.mateIndex);
        }
    }

    #region 金币 钻石 等级
    public int GetGoldNum()
    {
        return goldNum;
    }

    public void SetGoleNum(int num)
    {
        goldNum = num;
        PlayerPrefs.SetInt("GoldNum", num);
    }

    public int GetDiamondNum()
    {
        return diamondNum;
    }

    public void SetDiamondNum(int num)
    {
        diamondNum = num;
        PlayerPrefs.SetInt("DiamondNum", num);
    }

    public int GetRoleLv()
    {
        return _savePlayers.level;
    }

    public void SetRoleLV(int level)
    {
        // Sets the level, then rewrites the whole _savePlayers block, including guns and gun
        // slots.
        _savePlayers.level = level;
        SetSaveData();
    }
    #endregion

    #region 关卡
    /// <summary>已解锁的最新关卡序号</summary>
    public int GetUnclockLevelNum()
    {
        // Read from PlayerPrefs on each call with no cached field; with nothing saved it is 0, so
        // only the first level counts as unlocked.
        return PlayerPrefs.GetInt("UnclockLevelNum", 0);
    }

    public void SetUnclockLevelNum(int num)
    {
        PlayerPrefs.SetInt("UnclockLevelNum", num);
    }

    /// <summary>已通过的关卡数</summary>
    public int GetPassLevelNum()
    {
        // Also uncached; 0 with nothing saved, meaning no level is passed.
        return PlayerPrefs.GetInt("PassLevelNum", 0);
    }

    public void SetPassLevelNum(int num)
    {
        PlayerPrefs.SetInt("PassLevelNum", num);
    }
    #endregion

    #region 引导
    public void OpenGuide(TeachStep teachStep)
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTutorial);
        PanelTutorial.self.SetStartTeach(teachStep);
    }

    /// <summary>
    /// 结束当前显示的引导，进入下一步并保存；没有引导显示时什么都不做
    /// </summary>
    public void ClossGuide()
    {
        // Guards on isShowGuide, so callers such as the level-start path can call this whether or
        // not a guide is open, and the step advances only while one is shown.
        if (!isShowGuide)
        {
            return;
        }
        PanelTutorial.self.SetEndTeach();
        teacherStep++;
        // Saved at once so that a restart resumes from the next tutorial step.
        PlayerPrefs.SetInt("TeacherStep", teacherStep);
    }

    public void SetSevenSign()
    {
        // Saves the field's current value, so set isShowSevenSign before calling.
        PlayerPrefs.SetInt("IsShowSevenSign", isShowSevenSign);
    }
    #endregion

    #region 广告 商品
    /// <summary>
    /// 在指定广告位显示插屏广告
    /// </summary>
    public void OpenScreenAdvertisement(int pos)
    {
        GMGSDK.ShowAdAndVideo(pos, null);
    }

    /// <summary>
    /// 商品给出的金币或钻石数
    /// </summary>
    public int ReturnGetShopNum(ItemIdEnum itemId)
    {
        // Reads numGet from the Payment config for that item, for example the gift amount for
        // ShopVideoJinBi.
        return Payment.Instance.GetPayConfig(itemId).numGet;
    }

    /// <summary>
    /// 上次观看已超过一天时，把上次观看时间为 lastWatchTime 的计数清零
    /// </summary>
    public void JudgeTimeSurpassOneDayInWatchVideo(long lastWatchTime, int watchNum)
    {
        // Ticks are 100-nanosecond units, so one day is 864,000,000,000 ticks. A watch stored at T
        // and checked at T plus 25 hours passes this guard; at T plus 23 hours it returns with
        // nothing reset.
        if (System.DateTime.Now.Ticks - lastWatchTime <= System.TimeSpan.TicksPerDay)
        {
            return;
        }
        // Each of the four counters whose saved time equals lastWatchTime is reset, so several
        // reset together when they share a stamp; a never-saved time reads "0" and matches only a
        // lastWatchTime of 0.
        if (long.Parse(GetLastWatchTime()) == lastWatchTime)
        {
            SetWatchNum(0);
            // Set only writes PlayerPrefs, so the matching Get reloads the cache field to 0.
            GetWatchNum();
        }
        if (long.Parse(GetLastWatchTimeInTurntable()) == lastWatchTime)
        {
            SetWatchVideoNumInTurntable(0);
            GetWatchVideoNumInTurntable();
        }
        if (long.Parse(GetLastWatchTimeInRelive()) == lastWatchTime)
        {
            SetReliveWatchVideoNum(0);
            GetReliveWatchVideoNum();
        }
        if (long.Parse(GetLastWatchTimeInWin()) == lastWatchTime)
        {
            SetWinWatchVideoNum(0);
            GetWinWatchVideoNum();
        }
    }

    public string GetLastWatchTime()
    {
        // Times are kept as tick strings because PlayerPrefs stores no long; "0" means never
        // watched.
        return PlayerPrefs.GetString("LastWatchTime", "0");
    }

    public void SetLastWatchTime(string ticks)
    {
        PlayerPrefs.SetString("LastWatchTime", ticks);
    }

    public int GetWatchNum()
    {
        // Reading also refreshes the cache field from the saved count.
        curWatchVideoInUnderfram = PlayerPrefs.GetInt("WatchNum", 0);
        return curWatchVideoInUnderfram;
    }

    public void SetWatchNum(int num)
    {
        // Writes only PlayerPrefs; curWatchVideoInUnderfram keeps its old value until GetWatchNum
        // runs.
        PlayerPrefs.SetInt("WatchNum", num);
    }

    public string GetLastWatchTimeInTurntable()
    {
        return PlayerPrefs.GetString("LastWatchTimeInTurntable", "0");
    }

    public void SetLastWatchTimeInTurntable(string ticks)
    {
        PlayerPrefs.SetString("LastWatchTimeInTurntable", ticks);
    }

    public int GetWatchVideoNumInTurntable()
    {
        curTurntableVideoShowCntConfig = PlayerPrefs.GetInt("WatchVideoNumInTurntable", 0);
        return curTurntableVideoShowCntConfig;
    }

    public void SetWatchVideoNumInTurntable(int num)
    {
        PlayerPrefs.SetInt("WatchVideoNumInTurntable", num);
    }

    public string GetLastWatchTimeInRelive()
    {
        return PlayerPrefs.GetString("LastWatchTimeInRelive", "0");
    }

    public void SetLastWatchTimeInRelive(string ticks)
    {
        PlayerPrefs.SetString("LastWatchTimeInRelive", ticks);
    }

    public int GetReliveWatchVideoNum()
    {
        curReliveVideoShowCntConfig = PlayerPrefs.GetInt("ReliveWatchVideoNum", 0);
        return curReliveVideoShowCntConfig;
    }

    public void SetReliveWatchVideoNum(int num)
    {
        PlayerPrefs.SetInt("ReliveWatchVideoNum", num);
    }

    public string GetLastWatchTimeInWin()
    {
        return PlayerPrefs.GetString("LastWatchTimeInWin", "0");
    }

    public void SetLastWatchTimeInWin(string ticks)
    {
        PlayerPrefs.SetString("LastWatchTimeInWin", ticks);
    }

    public int GetWinWatchVideoNum()
    {
        curWinVideoShowCntConfig = PlayerPrefs.GetInt("WinWatchVideoNum", 0);
        return curWinVideoShowCntConfig;
    }

    public void SetWinWatchVideoNum(int num)
    {
        PlayerPrefs.SetInt("WinWatchVideoNum", num);
    }
    #endregion
}
