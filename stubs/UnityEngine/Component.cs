// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): components on a
// GameObject. Messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy,
// OnApplicationPause, OnTransformChildrenChanged, ...) are found by reflection like Unity does, on
// every component type; an exception in a message is logged and the caller goes on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private GameObject _gameObject;
        internal bool _awoken;
        internal bool _enableSent;
        internal bool _started;

        internal void Attach(GameObject go)
        {
            _gameObject = go;
        }

        internal override string GetName()
        {
            return _gameObject != null ? _gameObject.name : base.GetName();
        }

        internal override void SetName(string value)
        {
            if (_gameObject != null)
            {
                _gameObject.name = value;
            }
            else
            {
                base.SetName(value);
            }
        }

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject != null ? _gameObject.transform : null; }
        }

        public string tag
        {
            get { return _gameObject.tag; }
            set { _gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return _gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return _gameObject.GetComponentsInChildren<T>(false);
        }

        internal virtual bool IsEnabledFlag
        {
            get { return true; }
        }

        internal bool isLive
        {
            get { return !_destroyed && _enableSent; }
        }

        internal void Activated()
        {
            if (_destroyed)
            {
                return;
            }
            if (!_awoken)
            {
                _awoken = true;
                EngineLoop.Register(this);
                SendMessageLocal("Awake");
            }
            if (IsEnabledFlag && !_enableSent && !_destroyed && _gameObject.activeInHierarchy)
            {
                _enableSent = true;
                SendMessageLocal("OnEnable");
            }
        }

        internal void Deactivated()
        {
            if (_enableSent)
            {
                _enableSent = false;
                SendMessageLocal("OnDisable");
            }
        }

        internal void SendDestroy()
        {
            if (_destroyed)
            {
                return;
            }
            Deactivated();
            if (_awoken)
            {
                SendMessageLocal("OnDestroy");
            }
            _destroyed = true;
        }

        internal override void DestroyNow()
        {
            // Destroying a Transform is silently ignored here, while Unity logs an error and keeps
            // the component.
            if (_destroyed || this is Transform)
            {
                return;
            }
            SendDestroy();
            _gameObject?.RemoveComponent(this);
        }

        internal void SendMessageLocal(string method, params object[] args)
        {
            MethodInfo m = FindMessage(GetType(), method, args.Length);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static MethodInfo FindMessage(Type type, string method, int argCount)
        {
            if (_messages.TryGetValue((type, method), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == argCount && !m.IsAbstract)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            _messages[(type, method)] = found;
            return found;
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (_awoken && !_destroyed && gameObject != null && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        Activated();
                    }
                    else
                    {
                        Deactivated();
                    }
                }
            }
        }

        internal void SetEnabledRaw(bool value)
        {
            _enabled = value;
        }

        internal override bool IsEnabledFlag
        {
            get { return _enabled; }
        }

        public bool isActiveAndEnabled
        {
            get { return _enabled && _enableSent; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }
}
