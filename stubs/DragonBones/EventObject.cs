// Stand-in for the DragonBones runtime (DragonBones.EventObject, IEventDispatcher,
// DragonBoneEventDispatcher): armature events and the component that hands them to listeners by type.
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    /// <summary>
    /// Only the type is carried here; the runtime's EventObject also holds the armature, bone, slot
    /// and animation state it concerns.
    /// </summary>
    public class EventObject
    {
        public const string COMPLETE = "complete";
        public const string LOOP_COMPLETE = "loopComplete";

        public string type;
    }

    public interface IEventDispatcher<T>
    {
    }

    public class DragonBoneEventDispatcher : MonoBehaviour, IEventDispatcher<EventObject>
    {
        private readonly Dictionary<string, ListenerDelegate<EventObject>> _listeners = new Dictionary<string, ListenerDelegate<EventObject>>();

        public void AddDBEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            ListenerDelegate<EventObject> listeners;
            _listeners.TryGetValue(type, out listeners);
            _listeners[type] = listeners + listener;
        }

        public void DispatchDBEvent(string type, EventObject eventObject)
        {
            ListenerDelegate<EventObject> listeners;
            if (_listeners.TryGetValue(type, out listeners) && listeners != null)
            {
                listeners(type, eventObject);
            }
        }

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            AddDBEventListener(type, listener);
        }

        public void RemoveEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            ListenerDelegate<EventObject> listeners;
            if (_listeners.TryGetValue(type, out listeners))
            {
                _listeners[type] = listeners - listener;
            }
        }
    }
}
