// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.SceneManagement.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveListener(UnityAction call) { listeners.Remove(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
                call();
        }

        internal override UnityEventBase Copy()
        {
            UnityEvent copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList())
                call(arg0);
        }

        internal override UnityEventBase Copy()
        {
            UnityEvent<T0> copy = (UnityEvent<T0>)MemberwiseClone();
            copy.listeners = new List<UnityAction<T0>>(listeners);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    [RequireComponent(typeof(RectTransform))]
    public class Selectable : Behaviour
    {
        public bool interactable = true;

        public bool IsInteractable() { return interactable && enabled; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool on = true;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    // Left to right, the handle's size left out: dragging puts the value at the pointer's place along the bar.
    public class Scrollbar : Selectable, IDragHandler
    {
        /// <summary>
        /// This is a plain field. Setting it neither clamps to 0..1 nor raises an event, unlike
        /// Unity's value property, which clamps and fires onValueChanged.
        /// </summary>
        public float value;

        public void OnDrag(PointerEventData eventData)
        {
            if (IsInteractable() && isActiveAndEnabled)
            {
                Rect rect = ((RectTransform)transform).rect;
                value = Mathf.Clamp01((ScrollRect.Local(transform, eventData).x - rect.x) / rect.width);
            }
        }
    }

    // Moves its content by the pointer's movement while it is active (no elasticity, no inertia).
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public RectTransform content;
        Vector2 pointerStart, contentStart;
        bool dragging;

        internal static Vector2 Local(Transform view, PointerEventData eventData) { return view.InverseTransformPoint(Camera.main.ScreenToWorldPoint(eventData.position)); }

        public void OnBeginDrag(PointerEventData eventData)
        {
            if (!isActiveAndEnabled)
                return;
            pointerStart = Local(transform, eventData);
            contentStart = content.anchoredPosition;
            dragging = true;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (dragging && isActiveAndEnabled)
                content.anchoredPosition = contentStart + Local(transform, eventData) - pointerStart;
        }

        public void OnEndDrag(PointerEventData eventData) { dragging = false; }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        /// <summary>
        /// The event system argument is dropped here, while Unity's BaseEventData keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    /// <summary>
    /// Only the two drag events exist here. Unity's EventTriggerType also lists pointer, drop,
    /// scroll, select and other events, and its EventTrigger answers all of them.
    /// </summary>
    public enum EventTriggerType { BeginDrag, EndDrag }

    // Calls the entries set for an event, as wired in the inspector.
    public class EventTrigger : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.Where(e => e.eventID == id))
                entry.callback.Invoke(eventData);
        }

        public void OnBeginDrag(PointerEventData eventData) { Execute(EventTriggerType.BeginDrag, eventData); }

        public void OnEndDrag(PointerEventData eventData) { Execute(EventTriggerType.EndDrag, eventData); }
    }

    // The host is the input module: it calls the handlers and says whether the pointer is on UI.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }

        public static bool pointerOnUI;

        void OnEnable() { current = this; }

        /// <summary>
        /// The pointer id is ignored and the answer is a static flag set by the host. Unity asks
        /// the current input module about that particular pointer.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) { return pointerOnUI; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { name = World.ActiveScene }; }

        public static void LoadScene(string sceneName) { World.RequestScene(sceneName); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return World.RequestScene(sceneName); }
    }
}
