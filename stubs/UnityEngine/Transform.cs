// Stand-in for the Unity engine (UnityEngine.Transform): parent/children tree with sibling order,
// local and world position and scale (nothing here rotates), Find("a/b"); OnTransformChildrenChanged
// is sent to the components of a parent whose children changed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Vector3 _localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return _children.Count; }
        }

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        internal Transform[] ChildrenSnapshot()
        {
            return _children.ToArray();
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            SetParentCore(p, worldPositionStays, true);
        }

        internal void SetParentRaw(Transform p)
        {
            SetParentCore(p, false, false);
        }

        /// <summary>
        /// Unlike Unity, which also sends OnTransformParentChanged to the transform that moved,
        /// this stub only sends OnTransformChildrenChanged to the old and new parents.
        /// </summary>
        internal void SetParentCore(Transform p, bool worldPositionStays, bool activation)
        {
            if (p == _parent)
            {
                return;
            }
            Vector3 worldPos = position;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            Transform old = _parent;
            old?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
            if (worldPositionStays)
            {
                Vector3 ps = p != null ? p.lossyScale : Vector3.one;
                localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
                position = worldPos;
            }
            old?.SendToComponents("OnTransformChildrenChanged");
            p?.SendToComponents("OnTransformChildrenChanged");
            if (activation)
            {
                bool nowActive = gameObject.activeInHierarchy;
                if (nowActive && !wasActive)
                {
                    gameObject.Activate();
                }
                else if (wasActive && !nowActive)
                {
                    gameObject.Deactivate();
                }
            }
            HierarchyChanged();
        }

        internal virtual void HierarchyChanged()
        {
        }

        private static float Div(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        internal void SendToComponents(string message)
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in gameObject.components.ToArray())
            {
                if (c._awoken && !c._destroyed)
                {
                    c.SendMessageLocal(message);
                }
            }
        }

        // Used when a RectTransform replaces this transform on the same GameObject.
        internal void TakePlaceOf(Transform old)
        {
            _parent = old._parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(old)] = this;
            }
            foreach (Transform child in old._children)
            {
                child._parent = this;
                _children.Add(child);
            }
            old._children.Clear();
            old._parent = null;
        }

        internal virtual void CopyLocal(Transform from)
        {
            _localPosition = from.localPosition;
            _localScale = from._localScale;
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t._children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        /// <summary>
        /// Private in this stub, unlike Unity, where SetSiblingIndex is public; here only
        /// SetAsFirstSibling and SetAsLastSibling reach it.
        /// </summary>
        private void SetSiblingIndex(int index)
        {
            if (_parent == null)
            {
                return;
            }
            List<Transform> list = _parent._children;
            list.Remove(this);
            list.Insert(System.Math.Clamp(index, 0, list.Count), this);
            _parent.SendToComponents("OnTransformChildrenChanged");
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public Vector3 localPosition
        {
            get { return GetLocalPosition(); }
            set { SetLocalPosition(value); }
        }

        internal virtual Vector3 GetLocalPosition()
        {
            return _localPosition;
        }

        internal virtual void SetLocalPosition(Vector3 value)
        {
            _localPosition = value;
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return _parent != null ? _parent.TransformPoint(localPosition) : localPosition; }
            set { localPosition = _parent != null ? _parent.InverseTransformPoint(value) : value; }
        }

        public Vector3 lossyScale
        {
            get { return _parent != null ? Vector3.Scale(_parent.lossyScale, _localScale) : _localScale; }
        }

        /// <summary>
        /// Applies only scale and position at each level, unlike Unity's TransformPoint, which also
        /// applies rotation.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Vector3.Scale(p, _localScale) + localPosition;
            return _parent != null ? _parent.TransformPoint(v) : v;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (_parent != null)
            {
                p = _parent.InverseTransformPoint(p);
            }
            Vector3 v = p - localPosition;
            return new Vector3(Div(v.x, _localScale.x), Div(v.y, _localScale.y), Div(v.z, _localScale.z));
        }
    }
}
