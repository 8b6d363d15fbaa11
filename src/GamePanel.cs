/*
 * Drives the in-game HUD for a shooter. Touch slides move a crosshair on a 960×540 reference
 * canvas, and the result is turned into screen pixels for CameraManager to fire at. Holding the
 * fire button repeats shots from Update. The panel also runs tutorial gating by
 * DataManager.teacherStep, the Gatling and cure skills, gun switching, health icons, digit-sprite
 * counters for ammo, score and headshots, boss bars, and pause. ShowRoleInit must run before the
 * crosshair or slide callbacks are used, because it assigns the static instance and registers
 * those callbacks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using DG.Tweening;
using System.Collections.Generic;

public class GamePanel : MonoBehaviour
{
    public GameObject FightBtn;
    public GameObject ChangeGun;
    public GameObject PauseBtn;
    public GameObject ChangeBullit;
    public GameObject Skill1Btn;
    public GameObject Skill2Btn;
    public GameObject bloods;
    public static GamePanel instance = null;
    public RectTransform crossStar;
    public Transform bulletNumTran;
    public GameObject effectBullet;
    public SlideEventTrigger slideEventTrigger;
    public float crossStarMoveSpeed = 0;
    public float offsetLeft;
    public float offsetRight;
    public float offsetUp;
    public float offsetDown;

    public GameObject gamePauseImg;
    public GameObject notGamePauseImg;
    public GameObject pausePanel;
    public Image[] aimPoint;
    public GunCrossType[] gunCrossTypes;
    [Serializable]
    public class GunCrossType
    {
        public CrossType type;
        public Sprite[] aimPointImg;
        public float scale;
    }
    private bool isAttack = false;
    public float timeCD = 0;
    public GameObject headKill;
    public GameObject nomoreKill;
    public GameObject headKillImg;
    public GameObject roleHurt;
    private GameObject beCreatObj;
    private int headkillnumber;
    private int nomorenumber;
    public int RecoverHpNum;
    public List<GameObject> scoreList = new List<GameObject>();
    public List<GameObject> scoreObj = new List<GameObject>();
    public Vector3 roleHurtStartVet;
    public Vector3 roleHurtOverVet;
    public int killScore;
    public int headKillNum;
    private Vector2 tempV2;
    private Vector3 curMousePos;
    /// <summary>
    /// Shows or hides the combat buttons. The pause button appears only once the tutorial is past
    /// step 15, and each skill button appears only when the current level's config unlocks it.
    /// Health icons up to bloodCount are switched on in either case.
    /// </summary>
    public void ShowBtns(bool isshow)
    {
        FightBtn.SetActive(isshow);
        ChangeGun.SetActive(isshow);
        if (DataManager.Instance.teacherStep > 15 && isshow)
        {
            PauseBtn.SetActive(true);
        }
        else
        {
            PauseBtn.SetActive(false);
        }
        
        ChangeBullit.SetActive(isshow);
        if (ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers.level].Skill0UnLock == 1 && isshow)
        {
            gatlinSkill.SetActive(true);
        }
        else
        {
            gatlinSkill.SetActive(false);
        }
        if (ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers.level].Skill1UnLock == 1 && isshow)
        {
            cureSkill.SetActive(true);
        }
        else
        {
            cureSkill.SetActive(false);
        }
        for (int i = 0; i < bloodCount; i++)
        {
            bloodList[i].SetActive(true);
        }
        bloods.SetActive(isshow);
    }
    /// <summary>
    /// At tutorial step 4 or below, all combat buttons start hidden. Steps 3 and 14 open their
    /// guide overlays, and the step-14 guide opens after a delay.
    /// </summary>
    void Start()
    {  
        if (DataManager.Instance.teacherStep <= 4)
        {
            ShowBtns(false);
        }
        else
        {
            ShowBtns(true);
        }
        ShowRoleInit();
        if (DataManager.Instance.teacherStep == 3)
        {
            DataManager.Instance.OpenGuide(teachStep1);
        }
        if (DataManager.Instance.teacherStep == 14)
        {
            StartCoroutine(WaitForOpguide());
        }
        // Maps the stored sensitivity to a multiplier. The default 0.3 gives 0.3*2+0.5 = 1.1, and
        // the range 0–1 gives 0.5–2.5.
        crossStarMoveSpeed = PlayerPrefs.GetFloat("crossStarMoveSpeed",0.3f) * 2+0.5f;
        // This repeats the pause-button rule from ShowBtns, so the button state holds even when
        // ShowBtns ran with true.
        if (DataManager.Instance.teacherStep <= 15)
        {
            PauseBtn.SetActive(false);
        }
        else
        {
            PauseBtn.SetActive(true);
        }
    }
    IEnumerator WaitForOpguide()
    {
        yield return new WaitForSeconds(2);
        DataManager.Instance.OpenGuide(teachStep4);
    }
    /// <summary>
    /// Resets per-round state from the player's level row in roleConfigData: recovery amount, life
    /// count and the first selected gun. This is the only place the static instance is assigned.
    /// </summary>
    public void ShowRoleInit()
    {
        timeCD = 0;
        instance = this;
        isAttack = false;
        // Centre of the 960×540 reference canvas.
        crossStar.anchoredPosition = new Vector2(480, 270);
        // The slide trigger reports horizontal and vertical drags separately. Each one reaches
        // SetCrossStarPos through CameraManager.
        slideEventTrigger.setMoveAction(OnClickMoveX, OnClickMoveY);
        isCanSwitchGun = true;
        RecoverHpNum = ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers.level].HpAdd;
        bloodCount = ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers.level].life;
        gunI = DataManager.Instance._savePlayers.selectGunIs[0];
        if (ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers.level].Skill0UnLock == 0)
        {
            gatlinSkill.SetActive(false);
        }
        else
        {
            gatlinSkill.SetActive(true);
        }
        if (ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers.level].Skill1UnLock == 0)
        {
            cureSkill.SetActive(false);
        }
        else
        {
            cureSkill.SetActive(true);
        }
        for (int i = 0; i < bloodCount; i++)
        {
            bloodList[i].SetActive(true);
        }
    }
    /// <summary>
    /// Space fires at the current crosshair every frame it is held. Releasing Q sends a
    /// maximum-damage headshot to every enemy in the level.
    /// </summary>
    private void Update()
    {
        if (Input.GetKey(KeyCode.Space))
        {
            CameraManager.instance.SetFireBullet(curMousePos);
        }
        if (Input.GetKeyUp(KeyCode.Q) && LevelManager.instance.LevelEnemys.Count > 0)
        {

            for (int i = 0; i < LevelManager.instance.LevelEnemys.Count; i++)
            {
                AttackParam ap = new AttackParam();
                ap.damage = int.MaxValue;
                ap.isHeadShoot = true;
                ap.hitPoint = Vector3.zero;
                LevelManager.instance.LevelEnemys[i].ReceiveAttack(ap);
            }
        }
        // Runs the held-fire repeat; see CheckAttack.
        CheckAttack();
    }
    public bool isClick = true;
    public void ShowRoleHurt(bool ishurt)
    {
        if (ishurt)
        {
            CreatThing(roleHurt, roleHurtStartVet, new Vector3(1, 1, 1), false);
        }
    }
    /// <summary>
    /// A headshot raises the headshot count, mirrors it to DataManager, redraws the headshot
    /// counter, shows the headshot image and pops a 300 score. Any other kill adds to the normal
    /// kill count and pops 100.
    /// </summary>
    public void ShowScoreAndHead(bool isShootHead,bool oneShowHeadKill)
    {
        if (isShootHead && oneShowHeadKill)
        {
            headkillnumber += 1;
            // The assignment changes only this method's copy of the parameter.
            oneShowHeadKill = false;
            DataManager.Instance.HeadKillNum = headkillnumber;
            CreatHeadKill(headkillnumber);
            CreatHeadKillImg();
            
            CreatNomoreKill(300);
        }
        else
        {
            nomorenumber += 1;
            DataManager.Instance.nomoreKillNum = nomorenumber;
            CreatNomoreKill(100);
        }
    }
    public void ChackPlayerIsHurt(float hurt)
    {
        DestroyBlood(hurt);
    }
    /// <summary>
    /// Adds the drag delta, scaled by sensitivity, to the crosshair. It then clamps the result
    /// inside margins given as fractions of 960 and 540 and returns the matching screen-pixel
    /// point. For example, with offsetRight 0.1 the largest x is 864; x 480 on a 1920-wide screen
    /// maps to 960.
    /// </summary>
    public Vector2 SetCrossStarPos(Vector2 mousePos)
    {
        tempV2 = crossStar.anchoredPosition + mousePos * crossStarMoveSpeed;  
        if (tempV2.x >= 960 * (1 - offsetRight))
        {
            tempV2.x = 960 * (1 - offsetRight);
        }
        if (tempV2.x <= offsetLeft * 960)
        {
            tempV2.x = offsetLeft * 960;
        }
        if (tempV2.y >= 540 * (1 - offsetUp))
        {
            tempV2.y = 540 * (1 - offsetUp);
        }
        if (tempV2.y <= offsetDown *540)
        { 
            tempV2.y = offsetDown * 540;
        }
        crossStar.anchoredPosition = tempV2;
        //在画布中的像素点集e的y轴原点在下方
        curMousePos = new Vector3(crossStar.anchoredPosition.x / 960 * Screen.width, (crossStar.anchoredPosition.y) / 540 * Screen.height);
        // The same point is cached in curMousePos, so Space and held fire aim where the crosshair
        // is.
        return curMousePos;
    }
    /// <summary>
    /// Unscaled time of the last shot, used by CheckAttack to space repeated shots.
    /// </summary>
    private float time;
    public bool isEnterAttack = false;  
    public float aimPointTime;
    public int gunI = 0;
    public GameObject gatlinSkill;
    public GameObject cureSkill;
    public GameObject shadow;
    /// <summary>
    /// This field is private and nothing here sets it back to true, so the Gatling skill can be
    /// used once per panel instance.
    /// </summary>
    private bool isCanGatlinSkill = true;
    public float gatlinSkilltime;
    private bool isCanSwitchGun = true;
    /// <summary>
    /// Fires one shot at the cached crosshair point and stamps the time. The fire button calls it
    /// once, and CheckAttack calls it again while isEnterAttack stays true.
    /// </summary>
    public void SetAttack()
    { 
        isEnterAttack = true;
        time = Time.unscaledTime;
        CameraManager.instance.SetFireBullet(curMousePos);
        DataManager.Instance.ClossGuide();
    }
    /// <summary>
    /// Chooses one of three aim-point animations. Indices outside 1–3 do nothing.
    /// </summary>
    public void ShowAimPoint(int index)
    {
        switch (index)
        {
            case 1:
                StartCoroutine(ShowAimPoint1());
                break;
            case 2:
                StartCoroutine(ShowAimPoint2());
                break;
            case 3:
                StartCoroutine(ShowAimPoint3());
                break;
        }
    }
    /// <summary>
    /// Waits a frame, then leaves only aim image 2 visible.
    /// </summary>
    IEnumerator ShowAimPoint1()
    {
        yield return new WaitForSeconds(0);
        aimPoint[0].gameObject.SetActive(false);
        aimPoint[1].gameObject.SetActive(false);
        aimPoint[2].gameObject.SetActive(true);
    }
    /// <summary>
    /// After the current gun's aimTime, shows aim images 2, then 1, then 0, one at a time, each for
    /// aimPointTime.
    /// </summary>
    IEnumerator ShowAimPoint2()
    {
        yield return new WaitForSeconds(DataManager.Instance._savePlayers.haveGuns[instance.gunI].aimTime);
        for (int i = 2; i >= 0; i--)
        {
            aimPoint[i].gameObject.SetActive(true);
            for (int j = 0; j < aimPoint.Length; j++)
            {
                if (i != j)
                {
                    aimPoint[j].gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(aimPointTime);

        }
    }
    /// <summary>
    /// Shows aim image 1, then 2, one at a time. This reads exactly three entries of aimPoint.
    /// </summary>
    IEnumerator ShowAimPoint3()
    {
        for (int i = 1; i < 3; i++)
        {
            aimPoint[i].gameObject.SetActive(true);
            for (int j = 0; j < 3; j++)
            {
                if (i != j)
                {
                    aimPoint[j].gameObject.SetActive(false);
                }
            }
            yield return new WaitForSeconds(aimPointTime);

        }
    }
    public Transform gatlinSkillTran;
    public GameObject skillTime;
    /// <summary>
    /// Requires an unused skill and an idle gun. It locks gun switching, hides reload, starts the
    /// countdown, switches to gun index 12 and schedules the return.
    /// </summary>
    public void GatlinSkill()
    {
        if (isCanGatlinSkill && CameraManager.instance.playerGun.curGunStateType == GunState.Idle)
        {
            isCanGatlinSkill = false;
            isCanSwitchGun = false;
            ChangeBullit.SetActive(false);
            shadow.SetActive(true); 
            // The countdown coroutine runs synchronously up to its first yield, before any
            // decrement. OverGatlinSkill, started next, therefore still reads the full duration.
            SetGatlinSkillTime();
            CameraManager.instance.playerGun.StartSwitch(12);
            StartCoroutine(OverGatlinSkill());
        }
    }
    /// <summary>
    /// Restores switching and reload, forces the gun state back to Idle and switches back to the
    /// gun held before the skill. The Gatling button stays hidden afterwards.
    /// </summary>
    IEnumerator OverGatlinSkill()
    {
        yield return new WaitForSeconds(gatlinSkilltime);
        gatlinSkill.SetActive(false);
        isCanSwitchGun = true;
        ChangeBullit.SetActive(true);
        CameraManager.instance.playerGun.curGunStateType = GunState.Idle;
        CameraManager.instance.playerGun.StartSwitch(gunI);
    }
    public void SetGatlinSkillTime()
    {
        StartCoroutine(WaitGatlinSkillTime());
    }

    /// <summary>
    /// Displays the remaining seconds once per second. For example, 3 shows 3, 2, 1 and the loop
    /// stops at 0.
    /// </summary>
    private IEnumerator WaitGatlinSkillTime()
    {
        while (gatlinSkilltime>0)
        {
            ShowGatlinSkillTime(gatlinSkilltime, bulletSprite);
            yield return new WaitForSeconds(1);
            gatlinSkilltime -= 1;
        }
    }

    /// <summary>
    /// Turns each character of num into a digit index by subtracting '0' (48) and spawns one pooled
    /// image per digit under gatlinSkillTran. Values must print as plain digits; a sign or decimal
    /// point gives an index outside the sprite array.
    /// </summary>
    public void ShowGatlinSkillTime(float num, Sprite[] sprites)
    {
        string str = num.ToString();
        char[] charNum = str.ToCharArray();
        for (int i = 0; i < charNum.Length; i++)
        {
            int nownum = charNum[i] - 48;
            GameObject digit = GameManager.instance.UIPool.SetSpawn(skillTime, gatlinSkillTran.position, Quaternion.identity);
            digit.transform.SetParent(gatlinSkillTran);
            digit.transform.localScale = new Vector3(1, 1, 1);
            digit.GetComponent<Image>().sprite = sprites[nownum];
        }
    }
    /// <summary>
    /// Heals by the level's HpAdd only when health is below maximum and the gun is not shooting,
    /// then redraws the health icons. The button is hidden afterwards; ShowRoleInit shows it again
    /// if the skill is unlocked.
    /// </summary>
    public void CureSkill()
    {
        if (Player.instance.curHp < Player.instance.HP && CameraManager.instance.playerGun.curGunStateType!=GunState.Shoot)
        {
            Player.instance.AddHp(RecoverHpNum);
            CureBlood(RecoverHpNum);
            cureSkill.SetActive(false);
        }
    }
    private int selectGunIndex;
    /// <summary>
    /// Alternates between the two selected gun slots. A negative second slot means there is no
    /// second gun, and switching is also blocked during the Gatling skill.
    /// </summary>
    public void SwitchGun()
    {
        DataManager.Instance.ClossGuide();
        if (isCanSwitchGun && DataManager.Instance._savePlayers.selectGunIs[1]>=0)
        {
            selectGunIndex++;
            if (selectGunIndex > 1)
            {
                selectGunIndex = 0;
            }
            gunI = DataManager.Instance._savePlayers.selectGunIs[selectGunIndex];
            CameraManager.instance.playerGun.StartSwitch(gunI);
        }
        

    }
    /// <summary>
    /// Switches straight to any gun index, without the slot checks in SwitchGun.
    /// </summary>
    public void TextSwitch(int gunI)
    {
        CameraManager.instance.playerGun.StartSwitch(gunI);
    }
    /// <summary>
    /// The gun's crossType enum value indexes gunCrossTypes. Each aimPoint image takes the sprite
    /// at the same index, so every aimPointImg array needs at least aimPoint.Length entries.
    /// </summary>
    public void ShwoCrossType()
    {
        int indexType = (int)CameraManager.instance.playerGun.curGunProperty.crossType;
        for (int i = 0; i < aimPoint.Length; i++)
        {
            aimPoint[i].transform.localScale = Vector3.one * gunCrossTypes[indexType].scale;
            aimPoint[i].sprite = gunCrossTypes[indexType].aimPointImg[i];
        }

    }
    public void RefreshBullet()
    {
        DataManager.Instance.ClossGuide();
        CameraManager.instance.playerGun.RefreshBullet();
    }
    /// <summary>
    /// At tutorial step 3 the first horizontal drag closes the guide.
    /// </summary>
    public void OnClickMoveX(float coefficient)
    {

        if (DataManager.Instance.teacherStep == 3)
        {
            DataManager.Instance.ClossGuide();
        }
        Vector2 mv = new Vector2();
        mv.x = coefficient;
        CameraManager.instance.SetCrossStarPos(mv);
    }
    public void OnClickMoveY(float coefficient)
    {
        Vector2 mv = new Vector2();
        mv.y = coefficient;
        CameraManager.instance.SetCrossStarPos(mv);
    }
    public Sprite[] bulletSprite;
    public GameObject bullteNum;
    /// <summary>
    /// Hides every digit already under bulletNumTran so the old count disappears, then builds the
    /// new one.
    /// </summary>
    public  void SetBulletNum(int num)
    {
        if (bulletNumTran.childCount>0)
        {
            for (int i = 0; i < bulletNumTran.childCount; i++)
            {
                bulletNumTran.GetChild(i).gameObject.SetActive(false);
            }
        }
        ShowBulletNum(num, bulletSprite);
    }
    /// <summary>
    /// Spawns one pooled digit image per character, in order. For example, 30 yields sprites 3 then
    /// 0 under bulletNumTran.
    /// </summary>
    public  void ShowBulletNum(int num, Sprite[] sprites)
    {
        string str = num.ToString();
        char[] charNum = str.ToCharArray();
        for (int i = 0; i < charNum.Length; i++)
        {
            int nownum = charNum[i] - 48;
            GameObject digit = GameManager.instance.UIPool.SetSpawn(bullteNum, bulletNumTran.position, Quaternion.identity);
            digit.transform.SetParent(bulletNumTran);
            digit.transform.localScale = new Vector3(1, 1, 1);
            digit.GetComponent<Image>().sprite = sprites [nownum];
        }
    }
    /// <summary>
    /// Releasing the fire button stops the repeat in CheckAttack.
    /// </summary>
    public void OnClickButtonUp()
    {
        isEnterAttack = false;  
        isAttack = false;
    }
    /// <summary>
    /// While fire is held, shoots again once more than 0.02 unscaled seconds have passed since the
    /// last shot. SetAttack restarts the timer, so shots repeat at roughly that interval or at the
    /// frame rate, whichever is slower.
    /// </summary>
    private  void CheckAttack()
    {
        if (isEnterAttack)
        {
            if (Time.unscaledTime - time > 0.02f)
            {
                isAttack = true;
                SetAttack();
            }
        }

    }
    /// <summary>
    /// The two pause handlers swap the pause and resume images, show or hide the pause panel, and
    /// toggle TimeScale.
    /// </summary>
    public void SetGamePause()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        gamePauseImg.SetActive(false);
        notGamePauseImg.SetActive(true);
        pausePanel.SetActive(true);
        TimeScale.SetPause(true);
    }
    public void SetGameNotPause()
    {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        gamePauseImg.SetActive(true);
        notGamePauseImg.SetActive(false);
        pausePanel.SetActive(false);
        TimeScale.SetPause(false);
    }
    public float DownVety = 0f;
    public float moveTime1=0;
    public float moveTime2=0;
    public float destroyTime=0;
    /// <summary>
    /// Spawns a pooled UI object and sets localPosition to vet, so vet is read in the parent's
    /// space. When flag is true and obj is headKill or nomoreKill, it writes num as digits on the
    /// new object. The spawned object is also kept in beCreatObj.
    /// </summary>
    public GameObject CreatThing(GameObject obj, Vector3 vet, Vector3 vet2,bool flag,int num=0)
    {    
        beCreatObj = GameManager.instance.UIPool.SetSpawn(obj, vet, Quaternion.identity);
        beCreatObj.transform.localPosition = vet;
        beCreatObj.transform.localScale = vet2;
        if (flag)
        {
            if (obj == headKill)
            {

                ShowScoreNumber(num, beCreatObj.transform, headKillNums,180,2.5f);
            }
            else if (obj == nomoreKill)
            {
                ShowScoreNumber(num, beCreatObj.transform, scoreNums,70);
            }
        }
        return beCreatObj;
    }
    public Vector3 headKillStartVet;
    public Vector3 headKillImgStartVet;
    public Vector3 nomoreKillStartVet;
    public Vector3 headKillOverVet;
    public Vector3 headKillImgOvetVet;
    public Vector3 nomoreKillOverVet;
    public GameObject headKillObj;
    /// <summary>
    /// Set when a headshot arrives while the counter is already showing.
    /// </summary>
    public bool resetTime = false;

    public TeachStep teachStep1;
    public TeachStep teachStep2;
    public TeachStep teachStep3;
    public TeachStep teachStep4;
    /// <summary>
    /// Clears the old digits on the persistent headshot counter and writes the new count. The
    /// counter is activated if hidden; if already visible, resetTime is raised instead.
    /// </summary>
    public void CreatHeadKill(int score)
    {
        for (int i = 0; i < headKillObj.transform.childCount; i++)
        {
            headKillObj.transform.GetChild(i).gameObject.SetActive(false);
        }
        ShowScoreNumber(score, headKillObj.transform,  headKillNums, 180, 2.5f);
        if (headKillObj.activeSelf)
        {
            resetTime = true;
        }
        else
        {
            headKillObj.SetActive(true);
        }
  
    }

    public void CreatHeadKillImg()
    {
        CreatThing(headKillImg, headKillImgStartVet, new Vector3(2, 2, 2), false);
    }
    public void CreatNomoreKill(int score)
    {
        // Each score popup is appended to scoreList.
        scoreList.Add(CreatThing(nomoreKill, nomoreKillStartVet, new Vector3(1, 1, 1), true, score));
    }
    public List<GameObject> bloodList;
    public List<GameObject> boomBloodList;
    private int bloodCount;
    /// <summary>
    /// Shows one icon per whole HP point and hides the rest up to index 7, so bloodList needs at
    /// least eight entries. For example, curHp 5.6 shows icons 0–4.
    /// </summary>
    public void ShowRoleBlood()
    {
        bloodCount = (int)Player.instance.curHp;
        for (int j = bloodCount; j < 8; j++)
        {
            bloodList[j].SetActive(false);
        }
        for (int i = 0; i < bloodCount; i++)
        {
            bloodList[i].SetActive(true);
            
        }
    }
    /// <summary>
    /// Flashes the slots just lost, starting at the updated bloodCount. For example, bloodCount 5
    /// and hurt 2 flash slots 5 and 6. At 2 HP or fewer only one slot flashes.
    /// </summary>
    public void ShowRoleBoomBlood(float hurt)
    {
        float zhi;
        if (bloodCount > 2)
        {
            zhi = bloodCount + hurt;
        }
        else
        {
            zhi = bloodCount + 1;
        }
        for (int i = bloodCount; i < zhi; i++)
        {  
            boomBloodList[i].SetActive(true);
            StartCoroutine(WaitForDestroyBlood(boomBloodList[i]));
        }
    }
    /// <summary>
    /// ShowRoleBlood must run first. It lowers bloodCount to the new HP, and ShowRoleBoomBlood
    /// starts its flash from there.
    /// </summary>
    public void DestroyBlood(float hurt)
    {
        ShowRoleBlood();
        ShowRoleBoomBlood(hurt);
    }
    public void CureBlood(int num)
    {
        ShowRoleBlood();
    }
    /// <summary>
    /// Hides a flash icon after half a second.
    /// </summary>
    IEnumerator WaitForDestroyBlood(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        obj.SetActive(false);

    }
    public GameObject numberObj;
    public Sprite[] scoreNums;
    public Sprite[] headKillNums;
    /// <summary>
    /// Lays out one pooled digit per character, left to right, starting at posX and spaced 15*dou
    /// apart. For example, 300 at posX 180 with dou 2.5 lands at 180, 217.5 and 255.
    /// </summary>
    public void ShowScoreNumber(int num,Transform tran, Sprite[] sprites,float posX,float dou =1)
    {
        string str = num.ToString();
        char[] charNum = str.ToCharArray();
        for (int i = 0; i < charNum.Length; i++)
        {
            int nownum = charNum[i] - 48;
            GameObject digit = GameManager.instance.UIPool.SetSpawn(numberObj, new Vector3(0,0,0), Quaternion.identity,tran);
            digit.transform.localPosition = new Vector3(posX + 15 * i * dou,0,0);
            digit.transform.localScale = new Vector3(1,1,1);
            digit.GetComponent<Image>().sprite = sprites[nownum];
            digit.GetComponent<Image>().SetNativeSize();
        }
    }
    public Transform bossBlood;
    public Transform bossArmor;
    /// <summary>
    /// Bar widths scale with the remaining fraction: 418 for health and 295 for armour at full. For
    /// example, 50 of 200 HP gives 104.5.
    /// </summary>
    public void SetBossBlood(float Hp,float curHp,float Ar,float curar)
    {
        bossBlood.GetComponent<RectTransform>().sizeDelta = new Vector2(curHp/Hp*418,12);
        bossArmor.GetComponent<RectTransform>().sizeDelta = new Vector2(curar / Ar * 295, 12);
    }
    public GameObject BossHeadImg;
    public void IsShowBoss(bool flag)
    {
        if (flag)
        {
            BossHeadImg.SetActive(true);
        }
        else
        {
            BossHeadImg.SetActive(false);
        }
    }
    public Transform bossName;
    /// <summary>
    /// The flag is not read. The name slides in within 0.05 s and slides back out after a 1.5 s
    /// delay.
    /// </summary>
    public void ShowBossName(bool flag)
    {
        bossName.gameObject.SetActive(true);
        bossName.DOLocalMove(new Vector3(-220, -89, 0), 0.05f);
        bossName.DOLocalMove(new Vector3(-734, -89, 0), 0.05f).SetDelay(1.5f);
    }
}
