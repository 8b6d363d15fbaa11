// Stand-in for the Unity engine: UI components (keeping their values, drawing nothing), the event
// system's handler interfaces and UnityEvent.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A call set in the data file: a method of a component, with an optional argument.</summary>
    internal sealed class PersistentCall
    {
        internal readonly Object target;
        internal readonly string method;
        internal readonly object arg;
        internal PersistentCall(Object target, string method, object arg) { this.target = target; this.method = method; this.arg = arg; }

        internal void Invoke()
        {
            var m = target.GetType().GetMethod(method);
            var ps = m.GetParameters();
            m.Invoke(target, ps.Length == 0 ? null : new[] { Convert.ChangeType(arg, ps[0].ParameterType) });
        }
    }

    public abstract class UnityEventBase
    {
        internal readonly List<PersistentCall> persistent = new List<PersistentCall>();
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke()
        {
            foreach (PersistentCall c in persistent) c.Invoke();
            foreach (UnityAction a in listeners.ToArray()) a();
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown = 2, PointerUp = 3, PointerClick = 4 }

    /// <summary>Calls the entries set in the data file for the pointer events it receives.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        [Serializable]
        public class Entry
        {
            public EventTriggerType eventID;
            public UnityEvent callback = new UnityEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id) { foreach (Entry e in triggers) if (e.eventID == id) e.callback.Invoke(); }
        public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown); }
        public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp); }
        public void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick); }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
    }
}

namespace UnityEngine.UI
{
    public abstract class UIBehaviour : Behaviour { }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Unity clamps fillAmount to the range 0 to 1; here it is a plain field that keeps any
        /// value.
        /// </summary>
        public float fillAmount = 1f;
        public void SetNativeSize() { if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.width, sprite.height); }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public void SetNativeSize() { if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour { }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>
        /// Unity's Button answers only a left-button click while it is active and interactable;
        /// this stub invokes onClick on every call.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            onClick.Invoke();
        }
    }

    public class GraphicRaycaster : UIBehaviour { }

    public class Slider : Selectable
    {
        /// <summary>
        /// Unity clamps Slider.value to its minimum and maximum and raises onValueChanged; this
        /// plain field does neither, so a change shows only when the value is read.
        /// </summary>
        public float value;
    }
}
