// Stand-in for the Unity engine (UnityEngine.GameObject): a named object holding components, with
// activeSelf/activeInHierarchy; AddComponent runs Awake then OnEnable at once on an active object and
// adds [RequireComponent] types first; SetActive runs OnEnable/OnDisable down the hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private Transform _transform;
        private bool _activeSelf = true;

        /// <summary>
        /// Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error for
        /// any other value.
        /// </summary>
        public int layer;
        /// <summary>
        /// Any string can be stored here, unlike Unity, where setting a tag that is not defined in
        /// the Tag Manager throws.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, Type.EmptyTypes)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            _transform = rect ? new RectTransform() : new Transform();
            _transform.Attach(this);
            this.components.Add(_transform);
            live.Add(this);
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value || _destroyed)
            {
                return;
            }
            bool parentActive = _transform.parent == null || _transform.parent.gameObject.activeInHierarchy;
            _activeSelf = value;
            if (parentActive)
            {
                if (value)
                {
                    Activate();
                }
                else
                {
                    Deactivate();
                }
            }
        }

        internal void SetActiveRaw(bool value)
        {
            _activeSelf = value;
        }

        // Awake (first time) and OnEnable for this now active object and its active children.
        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                if (!_activeSelf || _destroyed)
                {
                    return;
                }
                c.Activated();
            }
            Transform t = _transform;
            foreach (Transform child in t.ChildrenSnapshot())
            {
                if (child.gameObject._activeSelf && child._parent == t)
                {
                    child.gameObject.Activate();
                }
            }
        }

        internal void Deactivate()
        {
            foreach (Component c in components.ToArray())
            {
                c.Deactivated();
            }
            foreach (Transform child in _transform.ChildrenSnapshot())
            {
                if (child.gameObject._activeSelf)
                {
                    child.gameObject.Deactivate();
                }
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(_transform is RectTransform))
                {
                    SwapTransform(new RectTransform());
                }
                return componentType.IsInstanceOfType(_transform) ? _transform : null;
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.type) == null)
                {
                    AddComponent(req.type);
                }
            }
            Component c = AddComponentRaw(componentType);
            if (activeInHierarchy)
            {
                c.Activated();
            }
            return c;
        }

        internal Component AddComponentRaw(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            return c;
        }

        private void SwapTransform(Transform next)
        {
            Transform old = _transform;
            next.Attach(this);
            next.CopyLocal(old);
            next.TakePlaceOf(old);
            components[components.IndexOf(old)] = next;
            _transform = next;
            old._destroyed = true;
        }

        internal void RemoveComponent(Component c)
        {
            components.Remove(c);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (!c._destroyed && c is T t)
                {
                    list.Add(t);
                }
            }
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(typeof(T), includeInactive, list);
            var result = new T[list.Count];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (T)(object)list[i];
            }
            return result;
        }

        private void CollectInChildren(Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component c in components)
            {
                if (!c._destroyed && type.IsInstanceOfType(c))
                {
                    list.Add(c);
                }
            }
            foreach (Transform child in _transform.ChildrenSnapshot())
            {
                child.gameObject.CollectInChildren(type, includeInactive, list);
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (GameObject go in live.ToArray())
                {
                    if (go._transform.parent == null && go.name == rootName && go.activeInHierarchy)
                    {
                        Transform t = slash < 0 ? go._transform : go._transform.Find(path.Substring(slash + 1));
                        if (t != null && t.gameObject.activeInHierarchy)
                        {
                            return t.gameObject;
                        }
                    }
                }
                return null;
            }
            foreach (GameObject go in live)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        internal override void DestroyNow()
        {
            if (_destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                Deactivate();
            }
            _transform.SetParentCore(null, false, false);
            DestroyTree();
        }

        private void DestroyTree()
        {
            foreach (Transform child in _transform.ChildrenSnapshot())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component c in components.ToArray())
            {
                c.SendDestroy();
            }
            _destroyed = true;
            live.Remove(this);
        }
    }
}
