using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Pointer input for registered UI objects and component types. Each frame it finds the objects
/// under the pointer, sends hover enter/exit to the select registrations, and press, click,
/// double click, long press and drag to the input registrations of the highest priority hit.
/// Touch down/up listeners hear every press and release. Registrations are static, so panels may
/// register before the manager exists.
/// </summary>
public class InputListenerManager : MonoSingleton<InputListenerManager>
{
    public enum PriorityType
    {
        UI,
        UITigger,
    }

    private class Registration
    {
        public GameObject Target;
        public Type TargetType;
        public PriorityType Priority;
        public InputListener Listener;

        /// <summary>
        /// The hit object or one of its parents is the target, or carries the target type (among the
        /// components it has: a prefab's part is not given one by asking).
        /// </summary>
        public bool Match(GameObject hit)
        {
            for (var t = hit.transform; t != null; t = t.parent)
            {
                if (Target != null ? t.gameObject == Target : Array.Exists(t.GetComponents<Component>(), TargetType.IsInstanceOfType))
                {
                    return true;
                }
            }
            return false;
        }
    }

    private const float LongPressTime = 0.5f;
    private const float DoubleClickTime = 0.3f;
    private const float DragDistance = 10f;

    private static readonly List<Registration> _inputRegistrations = new List<Registration>();
    private static readonly List<Registration> _selectRegistrations = new List<Registration>();
    private static readonly List<UnityAction> _touchDownEvents = new List<UnityAction>();
    private static readonly List<UnityAction> _touchUpEvents = new List<UnityAction>();

    /// <summary>
    /// The topmost object under the pointer, or null.
    /// </summary>
    public GameObject CurSelectObject;

    private readonly List<GameObject> _curSelectObjects = new List<GameObject>();
    private readonly List<RaycastResult> _raycastResults = new List<RaycastResult>();
    private readonly List<Registration> _pressed = new List<Registration>();
    private Vector3 _pressPosition;
    private Vector3 _lastPosition;
    private bool _dragging;
    private float _pressTime;
    private InputListener _lastClickListener;
    private float _lastClickTime = -1f;

    public static void RegisterInputEvent(GameObject target, InputCallback callback, PriorityType priority = PriorityType.UI)
    {
        UnInputRegister(target);
        _inputRegistrations.Add(new Registration { Target = target, Priority = priority, Listener = new InputListener { Callback = callback } });
    }

    public static void RegisterInputEvent(Type targetType, InputCallback callback, PriorityType priority = PriorityType.UI)
    {
        UnInputRegister(targetType);
        _inputRegistrations.Add(new Registration { TargetType = targetType, Priority = priority, Listener = new InputListener { Callback = callback } });
    }

    public static void UnInputRegister(GameObject target)
    {
        _inputRegistrations.RemoveAll(o => o.TargetType == null && o.Target == target);
    }

    public static void UnInputRegister(Type targetType)
    {
        _inputRegistrations.RemoveAll(o => o.TargetType == targetType);
    }

    public static void RegisterSelectEvent(GameObject target, InputCallback callback, PriorityType priority = PriorityType.UI)
    {
        UnSelectRegister(target);
        _selectRegistrations.Add(new Registration { Target = target, Priority = priority, Listener = new InputListener { Callback = callback } });
    }

    public static void UnSelectRegister(GameObject target)
    {
        _selectRegistrations.RemoveAll(o => o.Target == target);
    }

    /// <summary>
    /// Selection as the platform does it; on PC selecting is hovering with the mouse.
    /// </summary>
    public static void RegisterSelectEventAdjustPlatform(GameObject target, InputCallback callback, PriorityType priority = PriorityType.UI)
    {
        RegisterSelectEvent(target, callback, priority);
    }

    public static void UnSelectRegisterAdjustPlatform(GameObject target)
    {
        UnSelectRegister(target);
    }

    public static void RegisterTouchDownEvent(UnityAction action)
    {
        _touchDownEvents.Add(action);
    }

    public static void UnRegisterTouchDownEvent(UnityAction action)
    {
        _touchDownEvents.Remove(action);
    }

    public static void RegisterTouchUpEvent(UnityAction action)
    {
        _touchUpEvents.Add(action);
    }

    public static void UnRegisterTouchUpEvent(UnityAction action)
    {
        _touchUpEvents.Remove(action);
    }

    /// <summary>
    /// Every object under the pointer, topmost first.
    /// </summary>
    public List<GameObject> GetCurSelectObject()
    {
        return _curSelectObjects;
    }

    /// <summary>
    /// The topmost object under the pointer that carries a component of the type, or null.
    /// </summary>
    public GameObject GetSelectObject(Type type)
    {
        return _curSelectObjects.Find(o => o != null && o.GetComponent(type) != null);
    }

    private void Update()
    {
        _UpdateSelectObjects();
        _UpdateHover();

        Vector3 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            _Invoke(_touchDownEvents);
            _pressed.Clear();
            _pressed.AddRange(_TopPriorityHits());
            _pressPosition = pos;
            _pressTime = Time.time;
            _dragging = false;
            for (int i = 0; i < _pressed.Count; i++)
            {
                var listener = _pressed[i].Listener;
                listener.OnPointerDown();
                if (listener == _lastClickListener && Time.time - _lastClickTime <= DoubleClickTime)
                {
                    listener.OnDoubleClick();
                }
            }
        }
        else if (Input.GetMouseButton(0) && _pressed.Count > 0)
        {
            // Moving past DragDistance from the press starts a drag; after that every move drags.
            bool moved = pos != _lastPosition;
            if (!_dragging && (pos - _pressPosition).magnitude >= DragDistance)
            {
                _dragging = true;
                moved = true;
            }
            for (int i = 0; i < _pressed.Count; i++)
            {
                var listener = _pressed[i].Listener;
                if (_dragging && moved)
                {
                    listener.OnDrag();
                }
                else if (!_dragging && Time.time - _pressTime >= LongPressTime)
                {
                    listener.OnLongPress();
                }
            }
        }
        _lastPosition = pos;

        if (Input.GetMouseButtonUp(0))
        {
            for (int i = 0; i < _pressed.Count; i++)
            {
                var listener = _pressed[i].Listener;
                listener.OnPointerUp();
                if (listener.CurState == InputListener.State.Click)
                {
                    _lastClickListener = listener;
                    _lastClickTime = Time.time;
                }
            }
            _pressed.Clear();
            _Invoke(_touchUpEvents);
        }
    }

    private void _UpdateSelectObjects()
    {
        _curSelectObjects.Clear();
        CurSelectObject = null;
        if (EventSystem.current == null)
        {
            return;
        }
        _raycastResults.Clear();
        EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current) { position = Input.mousePosition }, _raycastResults);
        for (int i = 0; i < _raycastResults.Count; i++)
        {
            if (_raycastResults[i].gameObject != null)
            {
                _curSelectObjects.Add(_raycastResults[i].gameObject);
            }
        }
        if (_curSelectObjects.Count > 0)
        {
            CurSelectObject = _curSelectObjects[0];
        }
    }

    private void _UpdateHover()
    {
        var registrations = new List<Registration>(_selectRegistrations);
        for (int i = 0; i < registrations.Count; i++)
        {
            var registration = registrations[i];
            bool over = registration.Target != null && _curSelectObjects.Exists(registration.Match);
            if (over)
            {
                registration.Listener.OnPointEnter();
            }
            else
            {
                registration.Listener.OnPointExit();
            }
        }
    }

    /// <summary>
    /// The input registrations under the pointer that share the highest priority among them.
    /// </summary>
    private List<Registration> _TopPriorityHits()
    {
        var hits = _inputRegistrations.FindAll(o => (o.Target != null || o.TargetType != null) && _curSelectObjects.Exists(o.Match));
        if (hits.Count == 0)
        {
            return hits;
        }
        PriorityType top = PriorityType.UI;
        hits.ForEach(o => { if (o.Priority > top) top = o.Priority; });
        return hits.FindAll(o => o.Priority == top);
    }

    private static void _Invoke(List<UnityAction> actions)
    {
        var copy = new List<UnityAction>(actions);
        for (int i = 0; i < copy.Count; i++)
        {
            copy[i]?.Invoke();
        }
    }
}
