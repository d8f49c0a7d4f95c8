using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Game event hub. Events are the values of the EGameEvent_* enums; a listener takes the event id
/// and the trigger's parameters. A listener is added for one event, or for every event of an enum
/// type. TriggerEvent awaits the listeners one at a time, in the order they were added.
/// </summary>
[AutoCreateSingleton]
public class GameEventManager : Singleton<GameEventManager>
{
    private readonly Dictionary<Type, Dictionary<int, List<Func<int, object[], Task>>>> _eventListeners = new Dictionary<Type, Dictionary<int, List<Func<int, object[], Task>>>>();
    private readonly Dictionary<Type, List<Func<int, object[], Task>>> _typeListeners = new Dictionary<Type, List<Func<int, object[], Task>>>();

    /// <summary>
    /// Listens to one event.
    /// </summary>
    public void AddListener<T>(T eventType, Func<int, object[], Task> listener) where T : Enum
    {
        if (!_eventListeners.TryGetValue(typeof(T), out var events))
        {
            events = new Dictionary<int, List<Func<int, object[], Task>>>();
            _eventListeners.Add(typeof(T), events);
        }
        int id = Convert.ToInt32(eventType);
        if (!events.TryGetValue(id, out var listeners))
        {
            listeners = new List<Func<int, object[], Task>>();
            events.Add(id, listeners);
        }
        listeners.Add(listener);
    }

    /// <summary>
    /// Listens to every event of the enum type T.
    /// </summary>
    public void AddListener<T>(Func<int, object[], Task> listener) where T : Enum
    {
        if (!_typeListeners.TryGetValue(typeof(T), out var listeners))
        {
            listeners = new List<Func<int, object[], Task>>();
            _typeListeners.Add(typeof(T), listeners);
        }
        listeners.Add(listener);
    }

    public void RemoveListener<T>(T eventType, Func<int, object[], Task> listener) where T : Enum
    {
        if (_eventListeners.TryGetValue(typeof(T), out var events) && events.TryGetValue(Convert.ToInt32(eventType), out var listeners))
        {
            listeners.Remove(listener);
        }
    }

    public void RemoveListener<T>(Func<int, object[], Task> listener) where T : Enum
    {
        if (_typeListeners.TryGetValue(typeof(T), out var listeners))
        {
            listeners.Remove(listener);
        }
    }

    /// <summary>
    /// Runs the listeners of the event, then those of its whole enum type. The lists are copied
    /// first, so a listener may add or remove listeners; a listener that throws is logged and the
    /// rest still run.
    /// </summary>
    public async Task TriggerEvent<T>(T eventType, params object[] param) where T : Enum
    {
        int id = Convert.ToInt32(eventType);
        if (param == null)
        {
            param = new object[0];
        }
        var targets = new List<Func<int, object[], Task>>();
        if (_eventListeners.TryGetValue(typeof(T), out var events) && events.TryGetValue(id, out var listeners))
        {
            targets.AddRange(listeners);
        }
        if (_typeListeners.TryGetValue(typeof(T), out var typeListeners))
        {
            targets.AddRange(typeListeners);
        }
        for (int i = 0; i < targets.Count; i++)
        {
            try
            {
                var task = targets[i](id, param);
                if (task != null)
                {
                    await task;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
