// Stand-in for the Unity engine (UnityEngine.EventSystems): UI behaviours, event data, handler interfaces and the selection of the EventSystem; the pointer is over what the player (the start) puts it over.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    /// <summary>
    /// Unity's EventSystem runs its input modules every Update, but this one has no Update, so
    /// nothing here turns input into pointer, submit or selection events by itself.
    /// </summary>
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> s_Systems = new List<EventSystem>();
        GameObject m_Selected;

        public static EventSystem current => s_Systems.Count > 0 ? s_Systems[0] : null;
        public GameObject currentSelectedGameObject => m_Selected;
        public bool alreadySelecting { get; private set; }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (alreadySelecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            alreadySelecting = true;
            try
            {
                if (selected != m_Selected)
                {
                    Send<IDeselectHandler>(m_Selected, h => h.OnDeselect(pointer));
                    m_Selected = selected;
                    Send<ISelectHandler>(m_Selected, h => h.OnSelect(pointer));
                }
            }
            finally { alreadySelecting = false; }
        }

        /// <summary>The objects under the pointer, topmost first: set by the player when it clicks one.</summary>
        public static readonly List<GameObject> PointerOver = new List<GameObject>();
        /// <summary>
        /// Unity asks the current input module whether its last pointer is over an object, but this
        /// stub answers true when any non-null object in PointerOver finds a UIBehaviour through
        /// GetComponentInParent.
        /// </summary>
        public bool IsPointerOverGameObject() => PointerOver.Exists(o => o != null && o.GetComponentInParent<UIBehaviour>() != null);
        /// <summary>
        /// The pointerId is ignored here, whereas Unity passes it to the input module so that each
        /// pointer is checked on its own.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) => IsPointerOverGameObject();
        /// <summary>
        /// Unity has every active raycaster hit-test the event's position and sorts the hits, but
        /// this stub ignores eventData and lists the active objects of PointerOver in their order,
        /// setting only gameObject.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var o in PointerOver) if (o != null && o.activeInHierarchy) raycastResults.Add(new RaycastResult { gameObject = o });
        }

        // Calls the handler on every enabled component of the object that implements it.
        internal static void Send<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
        {
            if (go == null) return;
            foreach (var c in go.GetComponents<Component>())
                if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) call(h);
        }

        protected override void OnEnable() { if (!s_Systems.Contains(this)) s_Systems.Add(this); }
        protected override void OnDisable() { s_Systems.Remove(this); }
    }

    public class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 scrollDelta { get; set; }
        public InputButton button { get; set; }
        public int pointerId { get; set; }
        public int clickCount { get; set; }
        public GameObject pointerEnter { get; set; }
        public GameObject pointerPress { get; set; }
        public RaycastResult pointerCurrentRaycast { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public Vector3 worldPosition;
    }

    /// <summary>
    /// These classes have no bodies here, whereas in Unity a raycaster finds what lies under a
    /// pointer and an input module turns input into events.
    /// </summary>
    public abstract class BaseRaycaster : UIBehaviour { }
    public abstract class BaseInputModule : UIBehaviour { }
    public abstract class PointerInputModule : BaseInputModule { }
    public class StandaloneInputModule : PointerInputModule { }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface ICancelHandler : IEventSystemHandler { void OnCancel(BaseEventData eventData); }

    public enum EventTriggerType
    {
        PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected,
        Select, Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
    }

    // Calls the callbacks of its entries whose eventID matches the event it receives.
    public class EventTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler,
        IPointerClickHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler, IScrollHandler, ISelectHandler,
        IDeselectHandler, ISubmitHandler
    {
        [Serializable] public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
        [Serializable] public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        List<Entry> m_Delegates;
        public List<Entry> triggers { get => m_Delegates ??= new List<Entry>(); set => m_Delegates = value; }

        /// <summary>
        /// Unlike Unity's EventTrigger, this one has no Cancel, Move, UpdateSelected or
        /// InitializePotentialDrag handlers, so entries with those IDs never run.
        /// </summary>
        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (var e in triggers.ToArray())
                if (e.eventID == id) e.callback?.Invoke(eventData);
        }

        public virtual void OnPointerEnter(PointerEventData eventData) => Execute(EventTriggerType.PointerEnter, eventData);
        public virtual void OnPointerExit(PointerEventData eventData) => Execute(EventTriggerType.PointerExit, eventData);
        public virtual void OnPointerDown(PointerEventData eventData) => Execute(EventTriggerType.PointerDown, eventData);
        public virtual void OnPointerUp(PointerEventData eventData) => Execute(EventTriggerType.PointerUp, eventData);
        public virtual void OnPointerClick(PointerEventData eventData) => Execute(EventTriggerType.PointerClick, eventData);
        public virtual void OnBeginDrag(PointerEventData eventData) => Execute(EventTriggerType.BeginDrag, eventData);
        public virtual void OnDrag(PointerEventData eventData) => Execute(EventTriggerType.Drag, eventData);
        public virtual void OnEndDrag(PointerEventData eventData) => Execute(EventTriggerType.EndDrag, eventData);
        public virtual void OnDrop(PointerEventData eventData) => Execute(EventTriggerType.Drop, eventData);
        public virtual void OnScroll(PointerEventData eventData) => Execute(EventTriggerType.Scroll, eventData);
        public virtual void OnSelect(BaseEventData eventData) => Execute(EventTriggerType.Select, eventData);
        public virtual void OnDeselect(BaseEventData eventData) => Execute(EventTriggerType.Deselect, eventData);
        public virtual void OnSubmit(BaseEventData eventData) => Execute(EventTriggerType.Submit, eventData);
    }

    // A prefab part's EventTrigger whose entries call the public On<event>(BaseEventData) methods of the components beside
    // it (a list element's click, enter, drag...). No prefab ships: a template's part that carries such a component carries
    // this trigger too, and a copy calls the copy's components.
    internal sealed class TemplateEventTrigger : EventTrigger
    {
        static readonly string[] s_Names = { "OnPointerEnter", "OnPointerExit", "OnPointerDown", "OnPointerUp", "OnPointerClick", "OnBeginDrag", "OnDrag", "OnEndDrag", "OnDrop", "OnScroll", "OnSelect", "OnDeselect", "OnSubmit" };

        static System.Reflection.MethodInfo Method(Type type, string name)
        {
            if (typeof(IEventSystemHandler).IsAssignableFrom(type)) return null;
            var m = type.GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public, null, new[] { typeof(BaseEventData) }, null);
            return m != null && m.DeclaringType.Assembly != typeof(Object).Assembly ? m : null;
        }

        internal static bool Wires(Type type) => Array.Exists(s_Names, n => Method(type, n) != null);

        void Call(string name, BaseEventData data)
        {
            foreach (var c in GetComponents<MonoBehaviour>())
                if (c != this && c.isActiveAndEnabled && Method(c.GetType(), name) is System.Reflection.MethodInfo m)
                    ((Action<BaseEventData>)Delegate.CreateDelegate(typeof(Action<BaseEventData>), c, m))(data);
        }

        public override void OnPointerEnter(PointerEventData eventData) { base.OnPointerEnter(eventData); Call(nameof(OnPointerEnter), eventData); }
        public override void OnPointerExit(PointerEventData eventData) { base.OnPointerExit(eventData); Call(nameof(OnPointerExit), eventData); }
        public override void OnPointerDown(PointerEventData eventData) { base.OnPointerDown(eventData); Call(nameof(OnPointerDown), eventData); }
        public override void OnPointerUp(PointerEventData eventData) { base.OnPointerUp(eventData); Call(nameof(OnPointerUp), eventData); }
        public override void OnPointerClick(PointerEventData eventData) { base.OnPointerClick(eventData); Call(nameof(OnPointerClick), eventData); }
        public override void OnBeginDrag(PointerEventData eventData) { base.OnBeginDrag(eventData); Call(nameof(OnBeginDrag), eventData); }
        public override void OnDrag(PointerEventData eventData) { base.OnDrag(eventData); Call(nameof(OnDrag), eventData); }
        public override void OnEndDrag(PointerEventData eventData) { base.OnEndDrag(eventData); Call(nameof(OnEndDrag), eventData); }
        public override void OnDrop(PointerEventData eventData) { base.OnDrop(eventData); Call(nameof(OnDrop), eventData); }
        public override void OnScroll(PointerEventData eventData) { base.OnScroll(eventData); Call(nameof(OnScroll), eventData); }
        public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); Call(nameof(OnSelect), eventData); }
        public override void OnDeselect(BaseEventData eventData) { base.OnDeselect(eventData); Call(nameof(OnDeselect), eventData); }
        public override void OnSubmit(BaseEventData eventData) { base.OnSubmit(eventData); Call(nameof(OnSubmit), eventData); }
    }
}
