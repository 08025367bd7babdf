// Stand-in for the Unity engine (UnityEngine.Object): base of every engine object. A destroyed
// object compares equal to null; Instantiate copies GameObject hierarchies; Destroy is carried out
// at the end of the running EngineLoop frame, or at once outside a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private static int _nextId;
        private readonly int _id = ++_nextId;
        private string _name = "";
        internal bool _destroyed;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return _name;
        }

        internal virtual void SetName(string value)
        {
            _name = value;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return _id;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return _destroyed;
            }
            return other is Object o && this == o;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x._destroyed;
            bool yNull = (object)y == null || y._destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        // Only GameObjects are instantiated by the callers: the copy is a new live root object.
        public static T Instantiate<T>(T original) where T : Object
        {
            if (!(original is GameObject go) || go == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null or not a GameObject.");
            }
            return (T)(Object)Cloner.CloneTree(go);
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            if (EngineLoop.inFrame)
            {
                EngineLoop.ScheduleDestroy(obj);
                return;
            }
            obj.DestroyNow();
        }

        internal static void DestroyImmediate(Object obj)
        {
            if (obj != null)
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            _destroyed = true;
        }
    }

    // Copies a GameObject tree: components are created fresh, then their serialized fields (public or
    // [SerializeField], and every field of the engine stand-ins) are copied, with references to
    // objects inside the copied tree pointed at their copies.
    internal static class Cloner
    {
        public static GameObject CloneTree(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyShells(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (copy.activeInHierarchy)
            {
                copy.Activate();
            }
            return copy;
        }

        private static GameObject CopyShells(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            go.SetActiveRaw(original.activeSelf);
            go.layer = original.layer;
            go.tag = original.tag;
            map[original] = go;
            Transform st = original.transform;
            Transform dt = go.transform;
            dt.CopyLocal(st);
            if (parent != null)
            {
                dt.SetParentRaw(parent);
            }
            map[st] = dt;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component nc = go.AddComponentRaw(c.GetType());
                if (c is Behaviour b)
                {
                    ((Behaviour)nc).SetEnabledRaw(b.enabled);
                }
                map[c] = nc;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                CopyShells(st.GetChild(i).gameObject, dt, map);
            }
            return go;
        }

        private static bool IsEngineType(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns.StartsWith("UnityEngine", StringComparison.Ordinal);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                    {
                        yield return f;
                    }
                }
            }
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : value;
            }
            if (value is Array arr)
            {
                var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
