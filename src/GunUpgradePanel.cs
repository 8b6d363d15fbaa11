/*
 * Shows the currently selected gun, with its model, stats, level text, skin and upgrade cost, and
 * lets the player upgrade it. Start reads the active slot from the save data, takes that slot's
 * gun id and caches the level and costs. Update redraws everything from config and save data every
 * frame and advances a one-second cooldown that controls upgrades. An upgrade spends gold and
 * diamonds, raises the level to at most 8, saves, and shows an effect for one second. If money is
 * short, the shortage screen is pushed instead. The change and skin buttons swap this panel for
 * another one and push that panel onto DataManager.uiPanels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GunUpgradePanel : MonoBehaviour {
    public UnityEngine.UI.Button backBtn;
    public UnityEngine.UI.Button changeBtn;
    public UnityEngine.UI.Button upgradeBtn;
    public UnityEngine.UI.Button skinBtn;
    /// <summary>
    /// Refreshed from the save data each frame in SetShowGunInfo. SetUpgrade refuses to act once it
    /// reaches 8.
    /// </summary>
    public int curGunLV;
    public GameObject effectgame;
    public UnityEngine.UI.Image gunNameImg;
    public UnityEngine.UI.Text gunLV;
    public UnityEngine.UI.Text gunDemage;
    public UnityEngine.UI.Text gunBulletNum;
    public UnityEngine.UI.Text jieshao;
    public UnityEngine.UI.Text gunInfos1;
    public UnityEngine.UI.Text gunInfos2;
    public UnityEngine.UI.Text gunInfos3;
    public UnityEngine.UI.Text gunInfos4;
    public TeachStep teachStep;
    /// <summary>
    /// Read only in Start, which runs once per component, so choosing another slot later does not
    /// change which gun this panel shows.
    /// </summary>
    private int gunId;
    private int index;
    public UnityEngine.UI.Text payNum;
    public UnityEngine.UI.Image payImg;
    public Sprite[] paySp;
    /// <summary>
    /// Set by WaitForTimeDOClick: true only once disappearTime has counted down to zero.
    /// </summary>
    public bool isClick;
    /// <summary>
    /// Upgrade cooldown in seconds. SetUpgrade sets it to 1 and Update counts it down.
    /// </summary>
    public float disappearTime;
    /// <summary>
    /// Recomputed in SetUpgrade just before use, so the values cached in Start only matter until
    /// then.
    /// </summary>
    private int payGold;
    private int payDiamond;
    /// <summary>
    /// Each entry is matched to the selected gun by its gunId field, not by its position in the
    /// array.
    /// </summary>
    public gunInfo[] guns = new gunInfo[12];

    void Start () {
        StartCoroutine(WaitTime());
        // The save's gunLan chooses the slot, the slot gives the gun id, and the level selects the
        // config row gunConfigData[gunId][level].
        index = DataManager.Instance._savePlayers.gunLan;
        gunId = DataManager.Instance._savePlayers.selectGunIs[index];
        curGunLV = DataManager.Instance._savePlayers.haveGuns[gunId].gunLevel;
        payGold = ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin;
        payDiamond = ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond;
        EventTriggerListener.Get(backBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(changeBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(upgradeBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(skinBtn.gameObject).SetEventHandle(
                                                          EnumTouchEventType.OnClick, OnButtonClick);
    }

    /// <summary>
    /// Opens the tutorial prompt half a second after start, only if teacherStep is exactly 16.
    /// </summary>
    IEnumerator WaitTime() {
        yield return new WaitForSeconds(0.5f);
        if (DataManager.Instance.teacherStep == 16) {
            DataManager.Instance.OpenGuide(teachStep);
        }
    }

    void Update () {
        // Redrawing every frame makes a new level or cost appear right after an upgrade without an
        // explicit refresh.
        SetShowGunInfo();
        WaitForTimeDOClick();
    }

    private void OnEnable()
    {
        // Deactivating a GameObject stops its coroutines, so an effect left on by an interrupted
        // WaitForTiem is hidden here instead.
        effectgame.SetActive(false);
        UIManager.mInstance.PanelAction.Add(SetBack);
        DataManager.Instance.ADPos = -2;
    }

    private void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count > 0)
        {
            UIManager.mInstance.PanelAction.Remove(SetBack);
        }
    }

    /// <summary>
    /// Cost display order: coins if positive, else diamonds if positive, else "Free" when both are
    /// zero, else "Full". "Full" is reachable only when a cost is negative. Example: coins 0 and
    /// diamonds 50 show "50" with paySp[1]. The cost is read with curGunLV before this call
    /// refreshes it, so the cost appears one frame after the level changes.
    /// </summary>
    public void SetShowGunInfo() {
        var cost = ConfigData.Instance().gunConfigData[gunId][curGunLV];
        if (cost.costCoin > 0) {
            payNum.text = cost.costCoin.ToString();
            payImg.sprite = paySp[0];
        } else if (cost.costDiamond > 0) {
            payNum.text = cost.costDiamond.ToString();
            payImg.sprite = paySp[1];
        } else if (cost.costCoin == 0 && cost.costDiamond == 0) {
            payNum.text = "Free";
            payImg.sprite = paySp[0];
        } else {
            payNum.text = "Full";
            payImg.sprite = paySp[0];
        }

        if (gunId < 0) {
            return;
        }

        curGunLV = DataManager.Instance._savePlayers.haveGuns[gunId].gunLevel;
        int level = curGunLV;
        // Searches for the save entry whose own gunId matches. If several match, the last one sets
        // level and the label. If none matches, the label keeps its old text.
        for (int i = 0; i < DataManager.Instance._savePlayers.haveGuns.Length; i++) {
            if (DataManager.Instance._savePlayers.haveGuns[i].gunId == gunId) {
                level = DataManager.Instance._savePlayers.haveGuns[i].gunLevel;
                gunLV.text = level.ToString();
            }
        }

        // Every model except the matching one is hidden on each call. Only the matching entry gets
        // its name, stats and skin filled in.
        for (int m = 0; m < guns.Length; m++) {
            if (gunId != guns[m].gunId) {
                guns[m].gun.SetActive(false);
                continue;
            }

            var config = ConfigData.Instance().gunConfigData[gunId][level];
            gunNameImg.sprite = guns[m].gunName;
            // For these three gun types, damage is shown as text, for example "20*3" for damage 20
            // and bulletMaxNum 3, not as the product.
            if (gunId == (int)GunType.TwoGun || gunId == (int)GunType.CaptureGun || gunId == (int)GunType.KnifeGun) {
                gunDemage.text = config.damage + "*" + config.bulletMaxNum;
            } else {
                gunDemage.text = config.damage.ToString();
            }
            gunBulletNum.text = config.bulletMaxNum.ToString();
            jieshao.text = guns[m].jieshao;

            // Picks the four description lines whose gunLV equals the current level. If none
            // matches, the previous texts stay.
            for (int p = 0; p < guns[m].gunmess.Length; p++) {
                if (level == guns[m].gunmess[p].gunLV) {
                    gunInfos1.text = guns[m].gunmess[p].guninfo1;
                    gunInfos2.text = guns[m].gunmess[p].guninfo2;
                    gunInfos3.text = guns[m].gunmess[p].guninfo3;
                    gunInfos4.text = guns[m].gunmess[p].guninfo4;
                }
            }

            var haveGun = DataManager.Instance._savePlayers.haveGuns[gunId];
            // Gives every renderer the skin material at mateIndex. For gun ids 3 and 6 with
            // mateIndex 4, the first two renderers get materials 2 and 3 instead, so those models
            // need at least two gunMaterial entries.
            for (int s = 0; s < guns[m].gunMaterial.Length; s++) {
                guns[m].gunMaterial[s].GetComponent<SkinnedMeshRenderer>().material = haveGun.gunMaterialUI[haveGun.mateIndex];
                if ((guns[m].gunId == 3 || guns[m].gunId == 6) && haveGun.mateIndex == 4) {
                    guns[m].gunMaterial[0].GetComponent<SkinnedMeshRenderer>().material = haveGun.gunMaterialUI[2];
                    guns[m].gunMaterial[1].GetComponent<SkinnedMeshRenderer>().material = haveGun.gunMaterialUI[3];
                }
            }
            guns[m].gun.SetActive(true);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == backBtn.gameObject) {
            // No click sound is played here because SetBack plays its own.
            SetBack();
        } else if (go == changeBtn.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetChange();
        } else if (go == upgradeBtn.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetUpgrade();
        } else if (go == skinBtn.gameObject) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[1]);
            SetSKin();
        }
    }

    /// <summary>
    /// Pops the top of uiPanels and reopens the entry below it, the same as the other panels. It
    /// needs at least two entries.
    /// </summary>
    public void SetBack() {
        SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[2]);
        UIManager.mInstance.CloseUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
        DataManager.Instance.uiPanels.RemoveAt(DataManager.Instance.uiPanels.Count - 1);
        UIManager.mInstance.OpenUI(DataManager.Instance.uiPanels[DataManager.Instance.uiPanels.Count - 1]);
    }

    /// <summary>
    /// Counts down with Time.deltaTime, which is scaled time, so the cooldown pauses while
    /// Time.timeScale is 0.
    /// </summary>
    public void WaitForTimeDOClick() {
        if (disappearTime > 0f) {
            disappearTime -= Time.deltaTime;
            isClick = false;
        } else {
            disappearTime = 0f;
            isClick = true;
        }
    }

    public void SetUpgrade() {
        // The tutorial prompt is closed even when the press is then ignored because of the
        // cooldown.
        DataManager.Instance.ClossGuide();
        if (!isClick) {
            return;
        }
        // The cooldown starts before the level cap check, so a press at level 8 still blocks
        // presses for a second.
        disappearTime = 1f;
        if (curGunLV >= 8) {
            return;
        }

        payGold = ConfigData.Instance().gunConfigData[gunId][curGunLV].costCoin;
        payDiamond = ConfigData.Instance().gunConfigData[gunId][curGunLV].costDiamond;
        // Both currencies must cover their cost at once. Example: 500 gold, 10 diamonds and a cost
        // of 300 coins and 0 diamonds leave 200 gold, 10 diamonds and a level one higher.
        if (DataManager.Instance.GetGoldNum() - payGold >= 0 && DataManager.Instance.GetDiamondNum() - payDiamond >= 0) {
            SoundManager.self.SetPlayUIBtnSound(SoundManager.self.uiBtnAudioClip[4]);
            DataManager.Instance.SetGoleNum(DataManager.Instance.GetGoldNum() - payGold);
            DataManager.Instance.SetDiamondNum(DataManager.Instance.GetDiamondNum() - payDiamond);
            if (DataManager.Instance._savePlayers.haveGuns[gunId].gunLevel < 8) {
                DataManager.Instance._savePlayers.haveGuns[gunId].gunLevel++;
            }
            DataManager.Instance.SetSaveData();
            effectgame.SetActive(true);
            StartCoroutine(WaitForTiem());
        } else {
            // Gold is checked first, so when both currencies are short the shortage screen is set
            // up for gold (goldAndDiamond 1).
            if (DataManager.Instance.GetGoldNum() - payGold < 0) {
                DataManager.Instance.goldAndDiamond = 1;
                DataManager.Instance.ADPos = -7;
            } else if (DataManager.Instance.GetDiamondNum() - payDiamond < 0) {
                DataManager.Instance.goldAndDiamond = 2;
                DataManager.Instance.ADPos = -3;
            }
            UIManager.mInstance.OpenUI(EnumUIType.GoldLackPagePanel);
            // The shortage screen is pushed onto uiPanels so that its back action returns here.
            DataManager.Instance.uiPanels.Add(EnumUIType.GoldLackPagePanel);
        }
    }

    /// <summary>
    /// Hides the upgrade effect one second after it was shown.
    /// </summary>
    IEnumerator WaitForTiem() {
        yield return new WaitForSeconds(1f);
        effectgame.SetActive(false);
    }

    /// <summary>
    /// Closes this panel by type without popping uiPanels, so it stays below the gun store entry,
    /// and the store's back action reopens it.
    /// </summary>
    public void SetChange() {
        UIManager.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
        UIManager.mInstance.OpenUI(EnumUIType.GunStorePagePanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunStorePagePanel);
        DataManager.Instance.isShowLanPag = false;
    }

    /// <summary>
    /// Same pattern as SetChange for the skin panel.
    /// </summary>
    public void SetSKin() {
        UIManager.mInstance.CloseUI(EnumUIType.GunUpgradePanel);
        UIManager.mInstance.OpenUI(EnumUIType.GunSkinPanel);
        DataManager.Instance.uiPanels.Add(EnumUIType.GunSkinPanel);
    }

    [System.Serializable]
    public class gunInfo {
        public int gunId;
        public Sprite gunName;
        public string jieshao;
        public gunMess[] gunmess;
        public GameObject gun;
        public GameObject[] gunMaterial;
    }

    [System.Serializable]
    public class gunMess {
        public int gunLV;
        public string guninfo1;
        public string guninfo2;
        public string guninfo3;
        public string guninfo4;
    }
}
