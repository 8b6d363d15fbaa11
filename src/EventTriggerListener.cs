/*
 * Lets a UI object call back a handler when it is clicked. Get reuses or adds the listener
 * component on the object. SetEventHandle stores one handler plus fixed arguments per event type,
 * replacing any earlier one. A click looks up the OnClick entry and passes the object, the event
 * data and those stored arguments; other types can be stored, but only clicks trigger a call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 控件触屏事件监听：Get 取得或添加监听，SetEventHandle 注册回调，
/// 事件触发时回调 (控件, 事件参数, 注册时的参数)
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    private class TouchHandle
    {
        public OnTouchEventHandle handle;
        public object[] param;
    }

    private Dictionary<EnumTouchEventType, TouchHandle> handles = new Dictionary<EnumTouchEventType, TouchHandle>();

    public static EventTriggerListener Get(GameObject go)
    {
        return go.GetOrAddComponent<EventTriggerListener>();
    }

    public void SetEventHandle(EnumTouchEventType type, OnTouchEventHandle handle, params object[] param)
    {
        handles[type] = new TouchHandle { handle = handle, param = param };
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        OnTouch(EnumTouchEventType.OnClick, eventData);
    }

    private void OnTouch(EnumTouchEventType type, PointerEventData eventData)
    {
        TouchHandle touch;
        if (handles.TryGetValue(type, out touch))
        {
            touch.handle(gameObject, eventData, touch.param);
        }
    }
}
