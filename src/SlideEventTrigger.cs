/*
 * Turns pointer drags on this UI object into per-axis screen-pixel deltas, which go to two
 * callbacks set by setMoveAction. The position is recorded when a drag may begin, and each drag
 * event reports only the change since the previous event, so the deltas add up to the total
 * movement.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
 
/// <summary> 滑动控制Scroll View垂直位置 </summary>
public class SlideEventTrigger : MonoBehaviour,IDragHandler, IInitializePotentialDragHandler, IEndDragHandler
{

    /// <summary>水平滑动的改变</summary>
    Action<float> BtnMoveX;

    /// <summary>垂直滑动的改变</summary>
    Action<float> BtnMoveY;

    /// <summary>最后一次的鼠标位置</summary>
    Vector2 LastMousePosition;

    // Use this for initialization
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Must be called before the first drag, since OnDrag invokes the callbacks without a null
    /// check.
    /// </summary>
    public void setMoveAction(Action<float> btnMoveX, Action<float> btnMoveY)
    {
        this.BtnMoveX = btnMoveX;
        this.BtnMoveY = btnMoveY;
    }

    #region 拖动Scroll View实现滚动事件
    public void OnInitializePotentialDrag(PointerEventData eventData)
    {
        LastMousePosition = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            LastMousePosition = eventData.position;
        }
        else
        {
            LastMousePosition = eventData.position;
        }
    }
    public void OnDrag(PointerEventData eventData)
    {
        // An axis with no change is skipped, e.g. moving from (100,200) to (130,200) calls only
        // BtnMoveX, with 30.
        if (eventData.position.x != LastMousePosition.x)
        {
            BtnMoveX(eventData.position.x - LastMousePosition.x);
        }
        if (eventData.position.y != LastMousePosition.y)
        {
            BtnMoveY(eventData.position.y - LastMousePosition.y);
        }

        // Makes the next delta relative to this event rather than to the drag start.
        LastMousePosition = eventData.position;
    }
    #endregion
}
