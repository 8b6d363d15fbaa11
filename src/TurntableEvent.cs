/*
 * Runs the prize wheel and its bonus light-chase round. A button handler (free daily spin, a spin
 * paid with 5 diamonds, or a spin after a video) picks randomTime and a sector from one row of
 * proNum, then sets isStart. Update starts SpinTheWheel once; that coroutine turns the wheel,
 * snaps it onto the sector, fills DataManager with the prize and opens the award panel. Sector 0
 * instead keeps spinning true and sets isLuckyHour, so the next Update rolls randNum from
 * proNum[3] and starts WaitTime and two ShowLight chases; the step where the chase ends picks the
 * bonus reward. The time of the last free spin is kept in PlayerPrefs as DateTime ticks, and
 * ShowResidueTime redraws the countdown every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class TurntableEvent : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so it holds the most recently started instance.
    /// </summary>
    public static TurntableEvent self;

    public GameObject[] luckyhourShadow;
    public float speed;
    public GameObject turntable;

    bool isStart;
    bool isLuckyHour;

    /// <summary>
    /// Wraps one probability row so Unity can serialize it in the inspector, which it does not do
    /// for a list of arrays directly.
    /// </summary>
    [System.Serializable]
    public class Probability
    {
        /// <summary>
        /// Percent chances per outcome, read cumulatively by GetNumber or GetNumberInPaoMaLight; up
        /// to six entries are read, depending on how far the roll falls.
        /// </summary>
        public float[] num;
    }

    /// <summary>
    /// Row 0 drives the paid spin, row 1 the free daily spin, row 2 the video spin and row 3 the
    /// bonus chase.
    /// </summary>
    public List<Probability> proNum = new List<Probability>();
    /// <summary>
    /// Only its Count is used, to size the wheel's sectors in Start.
    /// </summary>
    public List<int> prize;
    /// <summary>
    /// Easing curves for the spin; one is picked at random per spin, and its value scales the whole
    /// turn, so it needs to run from 0 to 1 over time 0 to 1.
    /// </summary>
    public List<AnimationCurve> animationCurves;

    public GameObject luckHour;
    /// <summary>
    /// True while a spin or bonus chase runs; it blocks new spins and stops Update from restarting
    /// SpinTheWheel.
    /// </summary>
    public bool spinning;

    private float anglePerItem;
    /// <summary>
    /// Full turns before landing, 1 to 3; the spin also lasts 3 seconds per turn.
    /// </summary>
    private int randomTime;
    /// <summary>
    /// Chosen wheel sector 0..5; GetNumberInPaoMaLight also writes this field when it rolls the
    /// bonus.
    /// </summary>
    private int itemNumber;
    /// <summary>
    /// Bonus result, 0 or 25..29, used both as the chase's step count and as the reward case in
    /// WaitTime.
    /// </summary>
    private int randNum;

    public Text awardCount;
    public Text residueTime;
    bool isclock;
    int isCanDaily;

    public int payDiamondNum;

    /// <summary>
    /// Resting and raised local positions of luckHour, tweened to on leaving the award page and on
    /// a bonus.
    /// </summary>
    public Vector3 luckhourVet;
    public Vector3 newLuckhourVet;

    /// <summary>
    /// This class only ever sets it true, once a bonus chase has paid out.
    /// </summary>
    public bool isRote;

    public GameObject luckhourLight1;
    public GameObject luckhourLight2;

    public GameObject[] lights1;
    public GameObject[] lights2;

    public GameObject pointer;

    /// <summary>
    /// False while a spin or chase is in progress; true again once it ends or the award page is
    /// closed.
    /// </summary>
    public bool isCanExit;

    /// <summary>
    /// Countdown values in DateTime ticks (10,000,000 per second); lastAwardTimeNum is stored in
    /// PlayerPrefs as a string because PlayerPrefs has no 64-bit integer setter.
    /// </summary>
    long signTimeNum;
    long lastAwardTimeNum;
    long mistiming;
    System.DateTime signTime;
    long hour, minute, second;

    public Texture jiguanqiang;
    public Texture gunSkin1;

    // Use this for initialization
    void Start()
    {
        isCanExit = true;
        isRote = false;
        self = this;
        isclock = false;
        isStart = false;
        spinning = false;
        isLuckyHour = false;

        // 360 / prize.Count is integer division done before the float store: 6 prizes give 60
        // degrees, 7 would give 51, and an empty list throws.
        anglePerItem = 360 / prize.Count;
    }

    void OnEnable()
    {
        // Reloads the last free-spin time whenever the panel is shown, because the countdown reads
        // this field every frame.
        lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime", "0"));
    }

    // Update is called once per frame
    void Update()
    {
        // SpinTheWheel sets spinning to true before its first yield, so this block starts only one
        // spin per press. Example: randomTime 2, sector 3 and 60 degrees a sector give a 6-second
        // spin to 720 + 180 = 900 degrees.
        if (isStart && !spinning)
        {
            pointer.transform.DOShakeRotation(3f * randomTime, new Vector3(0, 0, 15), 80, 80);
            float angle = 360 * randomTime + itemNumber * anglePerItem;
            StartCoroutine(SpinTheWheel(3 * randomTime, angle));
        }


        // WaitTime clears isLuckyHour on its first step, so the chase and both light runs start
        // only once.
        if (isLuckyHour)
        {
            randNum = GetNumberInPaoMaLight(proNum[3].num);
            StartCoroutine(WaitTime());
            StartCoroutine(ShowLight(lights1));
            StartCoroutine(ShowLight(lights2));
        }

        ShowResidueTime();
    }

    public void ShowResidueTime()
    {
        //当前时间
        signTime = System.DateTime.Now;
        //当前时间对应的标记数字
        signTimeNum = signTime.Ticks;
        //距离上次签到的差值
        mistiming = signTimeNum - lastAwardTimeNum;

        // Once more than a day has passed since the last free spin, the free spin is available.
        if (mistiming > System.TimeSpan.TicksPerDay)
        {
            residueTime.text = "PLAY";
            awardCount.text = "X1";
        }
        else
        {
            // The remaining ticks are split into hours, minutes and seconds, with no zero padding.
            // Example: 80,000 seconds elapsed leave 6,400 seconds, shown as 1:46:40.
            hour = (System.TimeSpan.TicksPerDay - mistiming) / System.TimeSpan.TicksPerHour;
            minute = (System.TimeSpan.TicksPerDay - mistiming) % System.TimeSpan.TicksPerHour / System.TimeSpan.TicksPerMinute;
            second = (System.TimeSpan.TicksPerDay - mistiming) % System.TimeSpan.TicksPerHour % System.TimeSpan.TicksPerMinute / System.TimeSpan.TicksPerSecond;
            residueTime.text = "" + hour + ":" + minute + ":" + second;
            awardCount.text = "X0";
        }
        
    }

    IEnumerator WaitTime()
    {
        // Cleared at once so Update does not start another chase on the next frame.
        isLuckyHour = false;
        float timer = 0f;
        int timeCount = luckyhourShadow.Length;
        int i = 0;

        // i wraps to 0 below, so the loop ends only through the break after the reward; an empty
        // luckyhourShadow array skips the loop entirely.
        while (i < timeCount)
        {
            timer += 1f;
            luckyhourShadow[i].SetActive(true);
            // Keeps only shadow i lit, moving the highlight one slot per step.
            for (int y = 0; y < luckyhourShadow.Length; y++)
            {
                if (luckyhourShadow[i] != luckyhourShadow[y])
                {
                    luckyhourShadow[y].SetActive(false);
                }
            }
            i++;
            if (i >= luckyhourShadow.Length)
            {
                i = 0;
            }
            float waiteTime;
            // The step delay eases in and then out. Steps 1 to 4 wait 0.42 down to 0.18 seconds,
            // steps 5 to 20 wait 0.1, and later steps slow down; step 25, for example, waits 0.55.
            if (timer < 5f)
            {
                waiteTime = -0.08f * timer + 0.5f;
            }
            else if (timer <= 20f)
            {
                waiteTime = 0.1f;
            }
            else
            {
                waiteTime = 0.09f * timer - 1.7f;
            }
            yield return new WaitForSeconds(waiteTime);

            // The chase stops after randNum steps, leaving shadow (randNum - 1) modulo the array
            // length lit, and randNum also selects the reward.
            if (timer >= randNum)
            {
                // Unlocks the wheel that sector 0 kept locked.
                spinning = false;

                // 25 grants gold and diamonds, 26 grants 500 diamonds, 27 grants gun 11 and saves
                // at once, 28 grants 10,000 gold, and 29 grants gun 10 or 500 diamonds if it is
                // already owned; a result of 0 matches no case and grants nothing.
                switch (randNum)
                {
                    case 26:
                        DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                        DataManager.Instance.gunsp = 2;
                        DataManager.Instance.awardNum = 500;
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        break;
                    case 27:
                        DataManager.Instance.gunSkin = jiguanqiang;
                        DataManager.Instance.awardtype = AwardType.AwardInTurntable;
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        DataManager.Instance._savePlayers.haveGuns[11].isHave = true;
                        DataManager.Instance.SetSaveData();
                        break;
                    case 28:
                        DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                        DataManager.Instance.gunsp = 5;
                        DataManager.Instance.awardNum = 10000;
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        break;
                    case 29:
                        if (DataManager.Instance._savePlayers.haveGuns[10].isHave)
                        {
                            DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;

                            DataManager.Instance.gunsp = 2;
                            DataManager.Instance.awardNum = 500;
                        }
                        else {
                            DataManager.Instance.awardtype = AwardType.AwardInTurntable;
                            // Besides marking gun 10 as owned, this writes the two PlayerPrefs
                            // flags whose keys combine 10 with 1 and with 2.
                            DataManager.Instance._savePlayers.haveGuns[10].isHave = true;
                            PlayerPrefs.SetInt("gunmaterials" + 10 + "guns" + 1 + "ishave", 1);
                            PlayerPrefs.SetInt("gunmaterials" + 10 + "guns" + 2 + "ishave", 1);
                            DataManager.Instance.gunSkin = gunSkin1;
                        }
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        break;
                    case 25:
                        DataManager.Instance.awardtype = AwardType.GoldAndDiam;
                        UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                        DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                        break;
                }

                isRote = true;
                break;

            }
        }
    }

    /// <summary>
    /// Turns the wheel to maxAngle over time seconds along a randomly chosen curve, then applies
    /// the landed sector's prize.
    /// </summary>
    IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        spinning = true;

        float timer = 0.0f;
        float startAngle = turntable.transform.eulerAngles.z;
        // Made relative to the current angle, so each spin continues from where the last one
        // stopped.
        maxAngle = maxAngle - startAngle;

        int animationCurveNumber = Random.Range(0, animationCurves.Count);

        while (timer < time)
        {
            // Adds 1800 degrees (five extra turns); because that is a whole number of turns, the
            // final snap shows the same angle as a curve ending at 1.
            float angle = (maxAngle + 1800) * animationCurves[animationCurveNumber].Evaluate(timer / time);
            turntable.transform.eulerAngles = new Vector3(0.0f, 0.0f, angle + startAngle);
            timer += Time.deltaTime;
            yield return 0;
        }
        // Snaps exactly onto the target, removing any overshoot from the frame steps or the curve.
        turntable.transform.eulerAngles = new Vector3(0.0f, 0.0f, maxAngle + startAngle);
        spinning = false;
        isStart = false;
        
        isCanExit = true;
        // Sector 0 starts the bonus: exit is blocked, luckHour moves up, the lights swap, and
        // spinning stays true so no spin can start until WaitTime pays out.
        if (itemNumber == 0)
        {
            DataManager.Instance.lucky = true;
            isCanExit = false;

            luckHour.transform.DOLocalMove(newLuckhourVet, 0.5f);
            luckhourLight1.SetActive(false);
            luckhourLight2.SetActive(true);
            spinning = true;
            isLuckyHour = true;


        }

        // Sector 1 gives 500 gold, 2 gives 25 diamonds, 3 gives nothing and opens no panel, 4
        // gives 5 diamonds and 5 gives 100 gold.
        switch (itemNumber)
        {
            case 0:
                break;

            case 1:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.awardNum = 500;
                DataManager.Instance.gunsp = 4;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 2:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;

                DataManager.Instance.gunsp = 2;
                DataManager.Instance.awardNum = 25;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 3:
                DataManager.Instance.awardtype = AwardType.None;
                break;
            case 4:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetDiamond;
                DataManager.Instance.gunsp = 0;
                DataManager.Instance.awardNum = 5;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            case 5:
                DataManager.Instance.awardtype = AwardType.WatchVideoGetGold;
                DataManager.Instance.gunsp = 3;
                DataManager.Instance.awardNum = 100;
                UIManager.mInstance.OpenUI(EnumUIType.AwardPagePanel);
                DataManager.Instance.uiPanels.Add(EnumUIType.AwardPagePanel);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Free daily spin, allowed only if more than 24 hours have passed since the stored
    /// lastAwardTime.
    /// </summary>
    public void ClickStartTurntable()
    {
        isCanExit = false;

        System.DateTime signTime = System.DateTime.Now;
        long signTimeNum = signTime.Ticks;

        string signTimeNumDown = signTimeNum.ToString();
        //上次签到时间->取出来//判断结果是否可签到
        string lastAwardTimeDown = PlayerPrefs.GetString("lastAwardTime", "0");
        lastAwardTimeNum = long.Parse(lastAwardTimeDown);

        mistiming = signTimeNum - lastAwardTimeNum;
        if (mistiming > System.TimeSpan.TicksPerDay)
        {
            // The new time is stored before the spin starts, so the countdown restarts
            // immediately.
            PlayerPrefs.SetString("lastAwardTime", signTimeNumDown);
            lastAwardTimeNum = long.Parse(PlayerPrefs.GetString("lastAwardTime"));
            if (!spinning)
            {
                // Random.Range on ints excludes the upper bound, giving 1 to 3 turns.
                randomTime = Random.Range(1, 4);
                itemNumber = GetNumber(proNum[1].num);

                isStart = true;
                isclock = true;
            }
        }
        else {
            isCanExit = true;
        }
            
    }

    /// <summary>
    /// Spin costing 5 diamonds; with fewer, goldAndDiamond is set to 2 and the shortage panel opens
    /// instead.
    /// </summary>
    public void PayDiamondStartTurntable()
    {
        if (DataManager.Instance.GetDiamondNum() - 5 < 0)
        {
            DataManager.Instance.goldAndDiamond = 2;
            UIManager.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
        else {
            isCanExit = false;
            
            if (!spinning)
            {
                randomTime = Random.Range(1, 4);
                itemNumber = GetNumber(proNum[0].num);
                // Diamonds are taken only when a spin actually starts.
                DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - 5);
                isStart = true;
            }
        }

    }

    /// <summary>
    /// Video spin using row 2; the spin itself begins in Update once spinning is false.
    /// </summary>
    public void WatchVideoStartTurntable()
    {
        isCanExit = false;

        randomTime = Random.Range(1, 4);
        itemNumber = GetNumber(proNum[2].num);

        isStart = true;

    }

    /// <summary>
    /// Returns the bonus visuals to their resting state and allows leaving.
    /// </summary>
    public void ClickExitAwardPage() {
        isCanExit = true;

        luckhourLight1.SetActive(true);
        luckhourLight2.SetActive(false);

        luckHour.transform.DOLocalMove(luckhourVet, 0.5f);
    }

    /// <summary>
    /// Runs the same eased chase over one lights array, alongside WaitTime and with the same
    /// randNum.
    /// </summary>
    IEnumerator ShowLight(GameObject[] lights)
    {
        
        int timeCount = lights.Length;
        int i = 0;
        int y = 0;

        while (i < timeCount)
        {
            lights[i].SetActive(true);
            for (int j = 0; j < lights.Length; j++)
            {
                if (lights[i] != lights[j])
                {
                    lights[j].SetActive(false);
                }
            }
            i++;
            if (i >= lights.Length)
            {
                i = 0;
            }
            // y counts the steps already shown, so the run stops after randNum + 2 lights, one
            // delay after WaitTime has chosen the reward.
            if (y > randNum )
            {
                lights[i].SetActive(false);
                break;
            }
            y+= 1;
            float waiteTime;
            // Same delay curve as WaitTime; at y = 5 both formulas give 0.1 seconds.
            if (y <= 5)
            {
                waiteTime = -0.08f * y + 0.5f;
            }
            else if (y <= 20)
            {
                waiteTime = 0.1f;
            }
            else
            {
                waiteTime = 0.09f * y - 1.7f;
            }
            yield return new WaitForSeconds(waiteTime);

            
            
        }
    }

    int randNumber;
    /// <summary>
    /// Maps a roll of 0..9999 onto cumulative percentages at 0.01% resolution, with buckets going
    /// in order to sectors 0, 2, 3, 1, 4, 5. Example: with {10, 20, 30, 20, 10, 10}, a roll of 2500
    /// is past 1000 but under 3000, so the result is sector 2.
    /// </summary>
    public int GetNumber(float[] pro)
    {
        randNumber = Random.Range(0, 10000);

        if (randNumber < pro[0] * 100)
        {
            itemNumber = 0;
        }
        else if (randNumber < (pro[1] + pro[0]) * 100)
        {
            itemNumber = 2;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2]) * 100)
        {
            itemNumber = 3;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2] + pro[3]) * 100)
        {
            itemNumber = 1;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4]) * 100)
        {
            itemNumber = 4;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4] + pro[5]) * 100)
        {
            itemNumber = 5;
        }

        // If the row sums to less than 100 and the roll lands above it, the previous itemNumber
        // comes back unchanged; the result is also left in itemNumber.
        return itemNumber;
    }

    /// <summary>
    /// Same cumulative roll for the bonus: the buckets give 0, then 25 to 29, each of which is both
    /// a chase length and a reward case in WaitTime.
    /// </summary>
    public int GetNumberInPaoMaLight(float[] pro)
    {
        randNumber = Random.Range(0, 10000);

        if (randNumber < pro[0] * 100)
        {
            itemNumber = 0;
        }
        else if (randNumber < (pro[1] + pro[0]) * 100)
        {
            itemNumber = 25;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2]) * 100)
        {
            itemNumber = 26;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2] + pro[3]) * 100)
        {
            itemNumber = 27;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4]) * 100)
        {
            itemNumber = 28;
        }
        else if (randNumber < (pro[1] + pro[0] + pro[2] + pro[3] + pro[4] + pro[5]) * 100)
        {
            itemNumber = 29;
        }

        return itemNumber;
    }
}
