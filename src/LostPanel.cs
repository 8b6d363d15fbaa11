/*
 * Drives the defeat screen. On enable it opens a screen advertisement chosen by the number of
 * passed levels, animates the banner in and unlocks the buttons two seconds later. Start lays out
 * the buttons, computes and shows the score, sends the game-over log and picks the gun picture for
 * the current chapter. Every click goes through OnButtonClick, which ignores input until isclick
 * is true. The upgrade and shop buttons only set a jump flag and then take the return path. After
 * the "Clear" scene loads through PanelLoading, StartGoBackCapter reads those flags to choose the
 * next panel.
 */
using DG.Tweening;
using System.Collections;
/// <summary>
/// 失败界面逻辑脚本
/// </summary>
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LostPanel : MonoBehaviour
{
    public Button returnBtn;                   //返回按钮
    public Button upgradeBtn;                  //升级按钮
    public Button gunShop;                  //武器商店按钮
    public Button gdBtn;
    public Text headKillnum;          //爆头总数
    public Text nomoreKillnum;          //普通击杀总数
    public Text totalScore;           //总得分
    public int score;                 //游戏得分
    public Transform lost;
    public Vector3 posLost;

    /// <summary>
    /// Click gate. OnEnable and OnClickExitSure set it false, and WaitForClick sets it true two
    /// seconds after enable, so early clicks and repeat clicks after leaving are dropped.
    /// </summary>
    public bool isclick;

    public Image gun;    //枪图片
    public Image gunName;    //枪名字
    //推荐枪
    [System.Serializable]
    public class gunTuiJian
    {
        public int id;                      //枪支ID
        public Sprite gunSp;                //枪支SP
        public Sprite gunNameSp;            //枪支名字
    }
    /// <summary>
    /// Matched by id against the current chapter index in Start; when no entry matches, the gun
    /// images keep the sprites they already have.
    /// </summary>
    public gunTuiJian[] gunTui;

    /// <summary>
    /// Set by SetUpgrade and SetShop respectively, and read by StartGoBackCapter only after the
    /// scene load to pick the panel to open.
    /// </summary>
    private bool isJumpRoleUpadte;    //升级跳转标志
    private bool isJumpGunShop;    //商店跳转标志
    void Start()
    {
        PromotionManager.instance.LoadData();
        // Below teacherStep 16 the shop and upgrade buttons are hidden and the return button moves
        // to the same centred position that Update also uses.
        if (DataManager.Instance.teacherStep < 16)
        {
            returnBtn.gameObject.transform.localPosition = new Vector3(0, -193, 0);
            gunShop.gameObject.SetActive(false);
            upgradeBtn.gameObject.SetActive(false);
        }
        else
        {
            gunShop.gameObject.SetActive(true);
            upgradeBtn.gameObject.SetActive(true);
        }
        // Both jump flags start false, so a plain return leads to gun selection; the three buttons
        // registered next share OnButtonClick, which tells them apart by the GameObject passed in.
        isJumpGunShop = false;
        isJumpRoleUpadte = false;
        //按钮的点击事件
        EventTriggerListener.Get(returnBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(gunShop.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Score is head kills times headKillScor plus normal kills times the per-kill score, e.g.
        // 3 × 100 + 5 × 20 = 400; it is computed before the game-over log that reports it.
        score = DataManager.Instance.HeadKillNum * DataManager.Instance.headKillScor
            + DataManager.Instance.score * DataManager.Instance.nomoreKillNum;
        nomoreKillnum.text = DataManager.Instance.nomoreKillNum + "";
        headKillnum.text = DataManager.Instance.HeadKillNum + "";
        totalScore.text = score + "";

        //上报游戏结束日志
        GMGSDK.SendGameOverLog(false, DataManager.Instance.revieveCount, 1000, score, 20);
        // The loop does not stop at a match, so if ids repeat, the last matching entry decides the
        // sprites.
        for (int i = 0; i < gunTui.Length; i++)
        {
            if (gunTui[i].id == DataManager.Instance.curSelectChapterI)
            {
                gun.sprite = gunTui[i].gunSp;
                gunName.sprite = gunTui[i].gunNameSp;
                gun.SetNativeSize();
                gunName.SetNativeSize();
                // Keeps the native aspect ratio at a fixed height: a 300×150 sprite becomes
                // 210×105, and the name image is scaled the same way to a height of 32.
                gun.rectTransform.sizeDelta = new Vector2(gun.rectTransform.sizeDelta.x / gun.rectTransform.sizeDelta.y * 105f, 105f);
                gunName.rectTransform.sizeDelta = new Vector2(gunName.rectTransform.sizeDelta.x / gunName.rectTransform.sizeDelta.y * 32f, 32f);
            }
        }
    }

    void Update()
    {
        // Consumes the one-shot flag that PromotionManager sets after the LoadData call in Start,
        // revealing gdBtn once.
        if (PromotionManager.instance.isLoadDate)
        {
            PromotionManager.instance.isLoadDate = false;
            gdBtn.gameObject.SetActive(true);
        }

        // Checked every frame, so from level 12 on the upgrade button stays hidden even if Start
        // showed it.
        if (DataManager.Instance._savePlayers.level >= 12)
        {
            upgradeBtn.gameObject.SetActive(false);
            returnBtn.gameObject.transform.localPosition = new Vector3(0, -193, 0);
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Every branch requires isclick, so nothing responds before the unlock or after an exit
        // has begun; gdBtn only plays the click sound.
        if (go == returnBtn.gameObject && isclick == true)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            //继续挑战
            SetReturnBtn();
        }

        if (go == upgradeBtn.gameObject && isclick == true)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            //继续升级
            SetUpgrade();
        }

        if (go == gunShop.gameObject && isclick == true)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
            //武器商店
            SetShop();
        }

        if (go == gdBtn.gameObject && isclick == true)
        {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        }
    }
   


    //升级按钮
    public void SetUpgrade()
    {
        // The flag must be set before SetReturnBtn, because the coroutine reads it only after the
        // scene has finished loading.
        isJumpRoleUpadte = true;
        SetReturnBtn();
    }

    //枪支商店按钮
    public void SetShop()
    {
        // Same pattern as SetUpgrade; if both flags are set, the upgrade branch wins in
        // StartGoBackCapter.
        isJumpGunShop = true;
        SetReturnBtn();
    }

    IEnumerator SetWaitForTime()
    {
        yield return new WaitForSeconds(1f);
        UIManager.mInstance.CloseUI(EnumUIType.SelectGunPanel);
        UIManager.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
    }
    /// <summary>
    /// 暂停返回选关界面按钮
    /// </summary>
    public void SetReturnBtn()
    {
        OnClickExitSure();
    }


    public void OnClickExitSure()
    {
        // Blocks further clicks, unpauses, ends the level and marks failure, then opens the
        // loading panel before the coroutine, which fetches that panel's component.
        isclick = false;
        TimeScale.SetPause(false);
        LevelManager.instance.isGameOver = true;
        GameManager.instance.gamestate = GameState.Failed;
        UIManager.mInstance.OpenUI(EnumUIType.PanelLoading);
        SoundManager.self.SetPlayBgAC(SoundManager.self.ef_UI);  //切换为UI界面的背景音效
        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        // Hides pooled objects, then runs PanelLoading.StartLoadScene as a nested coroutine and
        // waits for all of it, fake progress phase included.
        ResourcePool.Instance.SetHideAll();
        GameManager.instance.UIPool.SetHideAll();
        Coroutine LoadCoroutine = StartCoroutine(UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        UIManager.mInstance.CloseUI(EnumUIType.GamePanel);
        UIManager.mInstance.CloseUI(EnumUIType.LostPanel);
        // uiPanels is cleared and rebuilt with SelectGunPanel first, followed by the upgrade or
        // shop panel when one of them is opened.
        DataManager.Instance.uiPanels.Clear();
        if (isJumpRoleUpadte)
        {
            isJumpRoleUpadte = false;
            UIManager.mInstance.OpenUI(EnumUIType.RoleupgradePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.RoleupgradePanel);
        }
        else if(isJumpGunShop)
        {
            UIManager.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        }
        else
        {
            UIManager.mInstance.OpenUI(EnumUIType.SelectGunPanel);
            DataManager.Instance.uiPanels.Add(EnumUIType.SelectGunPanel);
        }
    }
    private void OnEnable()
    {
        // The advertisement opens before the entry animation; the banner starts at double scale at
        // (-11, 451), and WaitShowStar moves it to posLost.
        SetADPos();
        isclick = false;
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[6]);
        lost.localScale = new Vector3(2f, 2f, 2f);
        lost.localPosition = new Vector3(-11, 451, 0);
        StartCoroutine(WaitShowStar());
        StartCoroutine(WaitForClick());
    }


    public void SetADPos()
    {
        // Passed-level counts 0 to 9 map to advertisement ids 11 to 20; any other count uses 21.
        // For example, 4 passed levels opens 15.
        switch (DataManager.Instance.GetPassLevelNum())
        {
            case 0:
                DataManager.Instance.OpenScreenAdvertisement(11);
                break;
            case 1:
                DataManager.Instance.OpenScreenAdvertisement(12);
                break;
            case 2:
                DataManager.Instance.OpenScreenAdvertisement(13);
                break;
            case 3:
                DataManager.Instance.OpenScreenAdvertisement(14);
                break;
            case 4:
                DataManager.Instance.OpenScreenAdvertisement(15);
                break;
            case 5:
                DataManager.Instance.OpenScreenAdvertisement(16);
                break;
            case 6:
                DataManager.Instance.OpenScreenAdvertisement(17);
                break;
            case 7:
                DataManager.Instance.OpenScreenAdvertisement(18);
                break;
            case 8:
                DataManager.Instance.OpenScreenAdvertisement(19);
                break;
            case 9:
                DataManager.Instance.OpenScreenAdvertisement(20);
                break;
            default:
                DataManager.Instance.OpenScreenAdvertisement(21);
                break;
        }
    }
    IEnumerator WaitForClick()
    {
        yield return new WaitForSeconds(2f);
        isclick = true;
    }
    /// <summary>
    /// After half a second the banner reaches posLost at normal scale in 0.05 s, then after a 0.06
    /// s gap it pulses to 1.2 and back once as a two-loop yoyo.
    /// </summary>
    IEnumerator WaitShowStar()
    {
        yield return new WaitForSeconds(0.5f);
        lost.DOLocalMove(posLost, 0.05f);
        lost.DOScale(Vector3.one, 0.05f);
        yield return new WaitForSeconds(0.06f);

        lost.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.03f).SetLoops(2, LoopType.Yoyo);
    }
    void OnDisable()
    {
    }
}
