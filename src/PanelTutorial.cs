/*
 * Runs one tutorial step at a time over the game's UI. SetStartTeach finds the configured
 * TeachStage for a step's teachEnum and lifts the step's target into this panel above the dim
 * background. It also places and animates the hand, positions the explanation text and optionally
 * pauses the game. SetEndTeach undoes all of this through SetHideTeach and closes the panel.
 * curTeachStage holds the active stage between the two calls, and its _teachStep keeps the
 * target's original parent, sibling and sorting order for the restore.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelTutorial : MonoBehaviour {
    /// <summary>
    /// Set in Awake so other code can reach the live instance.
    /// </summary>
    public static PanelTutorial self;
    [System.Serializable]
    public class TeachStage
    {
        public TeachEnum teachEnum;
        [NonSerialized]
        public TeachStep _teachStep;
        public string explainString;
        public ExplainEnum _explainEnum;
        public bool isPause;
        public bool isHideexplainTF;
        public bool isNeedSetPos;
        /// <summary>
        /// pos is used only when isNeedSetPos is set; otherwise the hand is placed from the
        /// target's position.
        /// </summary>
        [VisibilityWithBoolAttribute("isNeedSetPos", true)]
        public Vector3 pos;
        public AudioClip audioClip;//音效音乐
        public bool isBgTransparent;
    }
    public RectTransform bgRTF;
    public RectTransform handParentRTF;
    public Text explainText;
    public Transform explainTF;
    public GameObject birdObj;
    private Transform thisTF;
    public Transform upfinger;
    public Transform downfinger;
    public enum ExplainEnum
    {
        Top,
        Middle,
        Bottom,
    }
    public enum HandEnum
    {
        Click,
        Drag,
    }
    [NonSerialized]
    public bool isTeaching;
    private TeachStage curTeachStage;
    public TeachStage[] teachStages;
    private int sortingOrder;//记录该teach的sortingorder
    /// <summary>
    /// Indexed by ExplainEnum (Top 0, Middle 1, Bottom 2), so it needs three entries.
    /// </summary>
    public  Vector3[] explainPos = new Vector3[3];
    void Awake()
    {
        self = this;
        thisTF = transform;
        // Read once here; highlighted renderers are raised to one above this value so they draw
        // over this canvas.
        sortingOrder = GetComponent<Canvas>().sortingOrder;
    }
    #region switch the hand
    void OnEnable()
    {
        DataManager.Instance.isShowGuide = true;
        // The hand stays hidden until SetShowCurTeach places it.
        handParentRTF.gameObject.SetActive(false);
    }
    void OnDisable()
    {
        DataManager.Instance.isShowGuide = false;
    }
    #endregion

    public void FigerMove()
    {
        // Slides the hand 100 units right and back every 0.5 s without end; SetUpdate(true) keeps
        // it running while the game is paused.
        handParentRTF.transform.DOLocalMove(new Vector3(handParentRTF.localPosition.x+100f,handParentRTF.localPosition.y,handParentRTF.localPosition.z), 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }
    public void FigerClick()
    {
        handParentRTF.transform.DOScale(new Vector3(1.3f,1.3f,1.3f),0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true);
    }
    /// <summary>
    /// Steps 4, 5 and 14 first re-show the game panel's buttons. The first stage whose teachEnum
    /// matches is used; if none matches, it only logs and returns.
    /// </summary>
    public void SetStartTeach(TeachStep teachMove)
    {
        if(DataManager.Instance.teacherStep ==4||DataManager.Instance.teacherStep == 5||DataManager.Instance.teacherStep==14) {
            GamePanel.instance.ShowBtns(true);
        }
        #region 寻找是否存在该教程stage
        curTeachStage = null;
        for (int i = 0; i < teachStages.Length; i++)
        {
            if (teachStages[i].teachEnum == teachMove.teachEnum)
            {
                curTeachStage = teachStages[i];
                break;
            }
        }
        if (curTeachStage == null)
        {
            Debug.Log("not found teachStage,teachEnum is " + teachMove.teachEnum);
            return;
        }
        #endregion
        isTeaching = true;
        curTeachStage._teachStep = teachMove;
        SetShowCurTeach(teachMove);
    }
    public void ShowTip(TeachStep teachMove)
    {
        birdObj.SetActive(false);
        SetStartTeach(teachMove);
    }

    /// <summary>
    /// 指引结束
    /// </summary>
    public void SetEndTeach()
    {
        // Returns early when no step is active, so a second call does nothing.
        if (curTeachStage == null)
        {
            return;
        }
        SetHideTeach();
        birdObj.SetActive(true);
        isTeaching = false;
        curTeachStage = null;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelTutorial);
    }

    /// <summary>
    /// 设置关于教程的隐藏
    /// </summary>
    private void SetHideTeach()
    {
        // Restores in order: original parent, saved sorting order, scale 1, then a sibling index
        // just after OriginalTopTF, or first when there is none.
        curTeachStage._teachStep.TeachTF.SetParent(curTeachStage._teachStep.OriginalParentTF);
        if (curTeachStage._teachStep.setSortingOrder)
        {
            SetSortingOrder(curTeachStage._teachStep.TeachTF, curTeachStage._teachStep.oriSortingOrder);
        }
        curTeachStage._teachStep.TeachTF.localScale = Vector3.one;
        if (curTeachStage._teachStep.OriginalTopTF == null)
        {
            curTeachStage._teachStep.TeachTF.SetSiblingIndex(0);
        }
        else
        {
            curTeachStage._teachStep.TeachTF.SetSiblingIndex(curTeachStage._teachStep.OriginalTopTF.GetSiblingIndex() + 1);
        }
        if (curTeachStage.isPause)
        {
            TimeScale.SetPause(false);
        }
    }
    /// <summary>
    /// 设置该光圈教程显示具体东西
    /// </summary>
    private void SetShowCurTeach(TeachStep teachMove)
    {
        // The target is reparented here and placed just above bgRTF, so it draws over the dimmed
        // background while everything else stays under it.
        curTeachStage._teachStep.TeachTF.SetParent(thisTF);
        if (curTeachStage._teachStep.setSortingOrder)
        {
            //记录这个光圈的之前的sortingorder
            curTeachStage._teachStep.oriSortingOrder = GetSortingOrder(curTeachStage._teachStep.TeachTF);
            SetSortingOrder(curTeachStage._teachStep.TeachTF, sortingOrder + 1);
        }
        Vector3 tempPos = Vector3.zero;
        if (curTeachStage.isNeedSetPos)
        {
            tempPos = curTeachStage.pos;
        }
        else
        {
            tempPos = curTeachStage._teachStep.TeachTF.position;
        }
        // The hand keeps its own z, so only x and y come from the stage or the target.
        tempPos.z = handParentRTF.position.z;
        handParentRTF.localPosition = tempPos;
        handParentRTF.gameObject.SetActive(true);
        curTeachStage._teachStep.TeachTF.SetSiblingIndex(bgRTF.GetSiblingIndex() + 1);
		//显示隐藏explaintext
        if (!curTeachStage.isHideexplainTF)
        {
            explainTF.gameObject.SetActive(true);
            explainText.text = curTeachStage.explainString;
            explainTF.localPosition = explainPos[(int)curTeachStage._explainEnum];
        }
        else
        {
            explainTF.gameObject.SetActive(false);
        }
        // Pausing goes through TimeScale, and SetHideTeach unpauses only when this same stage flag
        // is set.
        if (curTeachStage.isPause)
        {
            TimeScale.SetPause(true);
        }
		//背景是否透明
        if (curTeachStage.isBgTransparent)
        {
            Color color = bgRTF.GetComponent<Image>().color;
            color.a = 0;
            bgRTF.GetComponent<Image>().color = color;
        }
		//修改手指的方向
        if(teachMove.teachEnum==TeachEnum.Slider||teachMove.teachEnum == TeachEnum.ARBtn
			||teachMove.teachEnum == TeachEnum.GoldBuy||teachMove.teachEnum == TeachEnum.UseGun
            ||teachMove.teachEnum == TeachEnum.Back||teachMove.teachEnum == TeachEnum.ChoiceGun
            ||teachMove.teachEnum == TeachEnum.SelecetGunLan||teachMove.teachEnum==TeachEnum.Slider) {
            handParentRTF.transform.Rotate(new Vector3(0, 0, 180));
        }
        //判断是否有浮动
        if (teachMove.teachEnum == TeachEnum.Slider) {
            FigerMove();
        } else {
            FigerClick();
        }
    }
    private void SetSortingOrder(Transform targetTF, int sortingOrder)
    {
        var Renderers = targetTF.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < Renderers.Length; i++)
        {
            Renderers[i].sortingOrder = sortingOrder;
        }
    }
    /// <summary>
    /// Reads only the first renderer. With no renderers it logs and returns -1, which SetHideTeach
    /// later restores as the order.
    /// </summary>
    private int GetSortingOrder(Transform targetTF)
    {
        var Renderers = targetTF.GetComponentsInChildren<Renderer>(true);
        if (Renderers.Length <= 0)
        {
            Debug.LogError("引导教程不需要设置sortingorder,你设置了也没用");
            return -1;
        }
        return Renderers[0].sortingOrder;
    }
}
