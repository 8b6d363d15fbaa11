/*
 * Skin viewer for the currently selected gun. Its skin models sit at fixed local positions, and
 * the left and right buttons rotate those positions around the ring with 0.25-second DOTween
 * moves. After each rotation, the skin in one particular spot is enlarged, set spinning and made
 * the current choice, which decides whether Use or Buy shows and what price is displayed.
 * Ownership is kept per skin in PlayerPrefs, and using a skin writes its gunMate value into the
 * saved gun's mateIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using LitJson;
using System;

public class GunSkinPanel : MonoBehaviour
{
    public Button backBtn;
    public Button useBtn;
    public Button buyBtn;
    public Button leftBtn;
    public Button rightBtn;
    [System.Serializable]
    public class GunMaterial
    {
        public int gunID;
        public GameObject gun;
        public GameObject[] gunmates;
        public Guns[] guns;
    }
    [System.Serializable]
    public class Guns
    {
        public GameObject guns;
        public int gunMate;
        public bool isHave;
        public int goldBuy;
        public int DiamondBuy;
    }
    public GunMaterial[] gunmaterials;
    /// <summary>
    /// Target local positions, one per skin of the shown gun; after each rotation, guns[i] is sent
    /// to slot i.
    /// </summary>
    public Vector3[] gunPoss;
    public Text payNum;
    public Image payImg;
    public Sprite[] paySp;
    int gunid;
    int gunmateIndex;
    int gunIndex;
    /// <summary>
    /// Cleared for half a second after each left or right press, so a new rotation cannot start
    /// while the 0.25-second moves are still running.
    /// </summary>
    public bool isClick;
    public float disappearTime = 0;
    void Start()
    {
        isClick = true;
        // Loading and then saving writes every skin key back, so any missing key is stored with
        // its default.
        LoadSkinData();
        SaveSkinData();
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(useBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(leftBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(rightBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(buyBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    
    void Update()
    {
        WaitForTimeDOClick();
    }
    void OnEnable()
    {
        ShowGun();
        Singleton<UIManager>.mInstance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -20;
    }
    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count > 0)
        {
            Singleton<UIManager>.mInstance.PanelAction.Remove(SetBack);
        }
        // Leaving this panel re-enables the FightBtn child of the Underframe UI.
        Transform bg = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Underframe).transform.Find("FightBtn");
        bg.gameObject.SetActive(true);
    }
    /// <summary>
    /// 展示枪
    /// </summary>
    public void ShowGun()
    {
        // The gun shown is the one saved in the selectGunIs slot for the current gunLan.
        gunid = DataManager.Instance._savePlayers.selectGunIs[DataManager.Instance._savePlayers.gunLan];
        gunmateIndex = 0;
        // Rebuilt to the shown gun's skin count each time the panel opens, then refilled by
        // InitGunPoss.
        gunPoss = new Vector3[gunmaterials[gunid].guns.Length];
        // Only the first skin starts spinning; SetLeft and SetRight move the spin to whichever
        // skin becomes current.
        gunmaterials[gunid].guns[0].guns.transform.DOLocalRotate(new Vector3(0, 30, 0), 3, RotateMode.Fast).SetLoops(-1, LoopType.Incremental);

        for (int i = 0; i < gunmaterials.Length; i++)
        {
            if (gunmaterials[i].gunID == gunid)
            {
                gunmaterials[i].gun.SetActive(true);
            }
        }
        InitGunPoss();
    }
    /// <summary>
    /// 展示枪位置的记载
    /// </summary>
    public void InitGunPoss()
    {
        for (int i = 0; i < gunmaterials.Length; i++)
        {
            if (gunmaterials[i].gunID == gunid)
            {
                for (int j = 0; j < gunmaterials[gunid].guns.Length; j++)
                {
                    gunPoss[j] = gunmaterials[gunid].guns[j].guns.transform.localPosition;
                }
            }
        }
    }
    /// <summary>
    /// 传递枪对应的位置
    /// </summary>
    public void SetGunPos()
    {
        // Shifts every position one slot toward the start and wraps the first to the end; for
        // example, [A, B, C] becomes [B, C, A].
        Vector3 tempPos = gunPoss[0];
        for (int i = 0; i < gunPoss.Length - 1; i++)
        {
            gunPoss[i] = gunPoss[i + 1];
        }
        gunPoss[gunPoss.Length - 1] = tempPos;
    }
    /// <summary>
    /// 点击向右
    /// </summary>
    public void SetRight()
    {
        //播放按钮音效
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // With one skin or none there is nothing to rotate, so the press only plays the sound.
        if (gunPoss.Length> 1)
        {
            SetGunPos();
            for (int i = 0; i < gunPoss.Length; i++)
            {
                // The current skin is picked by where it stands before this step's move: the one
                // at negative x, y and z becomes current, and all the others are shrunk.
                if (gunmaterials[gunid].guns[i].guns.transform.localPosition.z < 0 &&(gunmaterials[gunid].guns[i].guns.transform.localPosition.x <0 && gunmaterials[gunid].guns[i].guns.transform.localPosition.y <0))
                {
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(Vector3.one, 0.25f);
                    gunmaterials[gunid].guns[i].guns.transform.DOLocalRotate(new Vector3(0, 30, 0), 3, RotateMode.Fast).SetLoops(-1, LoopType.Incremental);
                    gunmateIndex = gunmaterials[gunid].guns[i].gunMate;
                    gunIndex = i;
                    if(gunmaterials[gunid].guns[i].isHave==true)
                    {
                        useBtn.gameObject.SetActive(true);
                        buyBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        useBtn.gameObject.SetActive(false);
                        buyBtn.gameObject.SetActive(true);
                        PaySkin(i);
                    }
                }
                else
                {
                    // DOKill stops any endless spin left from when this skin was current, before
                    // shrinking it to half size.
                    gunmaterials[gunid].guns[i].guns.transform.DOKill();
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f);
                }
                gunmaterials[gunid].guns[i].guns.transform.DOLocalMove(gunPoss[i], 0.25f);
            }
        }
    }
    /// <summary>
    /// Gold wins when both prices are set; for example, goldBuy 100 with DiamondBuy 50 shows 100
    /// with paySp[0]. Only when both are zero does it show Free, with the gold icon.
    /// </summary>
    public void PaySkin(int index)
    {
        if(gunmaterials[gunid].guns[index].goldBuy>0)
        {
            payNum.text = string.Empty + gunmaterials[gunid].guns[index].goldBuy;
            payImg.sprite = paySp[0];
        }
        else if(gunmaterials[gunid].guns[index].DiamondBuy>0)
        {
            payNum.text = string.Empty + gunmaterials[gunid].guns[index].DiamondBuy;
            payImg.sprite = paySp[1];
        }else if(gunmaterials[gunid].guns[index].goldBuy == 0 && gunmaterials[gunid].guns[index].DiamondBuy ==0)
        {
            payNum.text = "Free";
            payImg.sprite = paySp[0];
        }
    }
    
    /// <summary>
    /// 点击向左
    /// </summary>
    public void SetLeft()
    {
        //播放按钮音效
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        if (gunPoss.Length > 1)
        {
            // Mirror of SetGunPos: every position moves one slot toward the end and the last wraps
            // to the start, so [A, B, C] becomes [C, A, B].
            Vector3 tempPos = gunPoss[gunPoss.Length - 1];
            for (int i = gunPoss.Length - 1; i > 0; i--)
            {
                gunPoss[i] = gunPoss[i - 1];
            }
            gunPoss[0] = tempPos;
            for (int i = 0; i < gunPoss.Length; i++)
            {
                // Same selection rule as SetRight, but here the chosen skin is the one at positive
                // x with negative y and z.
                if (gunmaterials[gunid].guns[i].guns.transform.localPosition.z < 0 && (gunmaterials[gunid].guns[i].guns.transform.localPosition.x >0 && gunmaterials[gunid].guns[i].guns.transform.localPosition.y <0))
                {
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(Vector3.one, 0.25f);
                    gunmaterials[gunid].guns[i].guns.transform.DOLocalRotate(new Vector3(0, 30, 0), 3, RotateMode.Fast).SetLoops(-1, LoopType.Incremental);
                    gunmateIndex = gunmaterials[gunid].guns[i].gunMate;
                    gunIndex = i;
                    if (gunmaterials[gunid].guns[i].isHave == true)
                    {
                        useBtn.gameObject.SetActive(true);
                        buyBtn.gameObject.SetActive(false);
                    }
                    else
                    {
                        useBtn.gameObject.SetActive(false);
                        buyBtn.gameObject.SetActive(true);
                        PaySkin(i);
                    }
                }
                else
                {
                    gunmaterials[gunid].guns[i].guns.transform.DOKill();
                    gunmaterials[gunid].guns[i].guns.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.25f);
                }
                gunmaterials[gunid].guns[i].guns.transform.DOLocalMove(gunPoss[i], 0.25f);
            }
        }
    }
    public void WaitForTimeDOClick()
    {
        // Counts down by frame time; at 60 frames per second, the 0.5 set on a press lasts about
        // 30 frames before clicks are accepted again.
        if (disappearTime > 0)
        {
            disappearTime -= Time.deltaTime;
            isClick = false;
        }
        else
        {
            // Clamps any overshoot below zero back to zero.
            disappearTime = 0;
            isClick = true;
        }
    }
private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject)
        {
            SetBack();
        }
        else if (go == useBtn.gameObject)
        {
            SetUse();
        }
        else if(go==leftBtn.gameObject)
        {
            // Presses made while isClick is false are dropped, not queued.
            if(isClick)
            {
                disappearTime = 0.5f;
                SetLeft();
            }
        }
        else if(go==rightBtn.gameObject)
        {
            if (isClick)
            {
                disappearTime = 0.5f;
                SetRight();
            }
        }
        //购买皮肤
        else if(go==buyBtn.gameObject)
        {
            SetBuySkin();
        }
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void SetBack()
    {
        //播放按钮音效UI_OK
  SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        // Treats uiPanels as a stack: it closes and pops the top entry, then reopens the new top.
        // It needs at least two entries, or the final index is out of range.
        Singleton<UIManager>.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        Singleton<UIManager>.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }
    /// <summary>
    /// 使用
    /// </summary>
    public void SetUse()
    {
        //播放按钮音效UI_OK
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Acts on the skin chosen by the last left or right press, which set gunIndex and
        // gunmateIndex.
        if (gunmaterials[gunid].guns[gunIndex].isHave == true)
        {
            // The skin's mate value, not its array index, is saved on the player's gun entry.
            DataManager.Instance._savePlayers.haveGuns[gunid].mateIndex = gunmateIndex;
            DataManager.Instance.SetSaveData();
            SetBack();
        }
        else
        {
            Debug.Log("还没有该皮肤");
        }
    }
    /// <summary>
    /// 购买皮肤
    /// </summary>
    public void SetBuySkin()
    {
        //播放按钮音效UI_OK
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
        // Both balances must cover their prices at once; a zero price always passes, so a
        // gold-only skin needs only enough gold. If either balance falls short, nothing happens.
        if (DataManager.Instance.GetGoldNum()- gunmaterials[gunid].guns[gunIndex].goldBuy>=0 && DataManager.Instance.GetDiamondNum() - gunmaterials[gunid].guns[gunIndex].DiamondBuy >= 0)
        {
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - gunmaterials[gunid].guns[gunIndex].goldBuy);
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - gunmaterials[gunid].guns[gunIndex].DiamondBuy);
            gunmaterials[gunid].guns[gunIndex].isHave = true;
            buyBtn.gameObject.SetActive(false);
            useBtn.gameObject.SetActive(true);
            // Saving and then loading re-reads every flag from PlayerPrefs, so the in-memory flags
            // match what was stored.
            SaveSkinData();
            LoadSkinData();
        }
    }
    //记载枪皮肤
    public void LoadSkinData()
    {
        for(int i= 0; i < gunmaterials.Length; i++)
        {
            // Keys follow the pattern gunmaterials{i}guns{j}ishave. The first skin of each gun
            // defaults to 1 (owned), while the others fall back to PlayerPrefs' default of 0 (not
            // owned).
            gunmaterials[i].guns[0].isHave = PlayerPrefs.GetInt("gunmaterials" + i + "guns" + 0 + "ishave", 1)==1;
            for (int j = 1; j < gunmaterials[i].guns.Length;j++)
            {
                gunmaterials[i].guns[j].isHave = PlayerPrefs.GetInt("gunmaterials" + i + "guns" + j + "ishave")==1;
            }
        }
    }
    public void SaveSkinData()
    {
        for (int i = 0; i < gunmaterials.Length; i++)
        {
            // Each flag is stored as 1 or 0 under the same key that LoadSkinData reads.
            PlayerPrefs.SetInt("gunmaterials" + i + "guns" + 0 + "ishave", gunmaterials[i].guns[0].isHave ? 1:0);
            for (int j = 1; j < gunmaterials[i].guns.Length; j++)
            {
                PlayerPrefs.SetInt("gunmaterials" + i + "guns" + j + "ishave", gunmaterials[i].guns[j].isHave? 1:0);
            }
        }
    }
}
