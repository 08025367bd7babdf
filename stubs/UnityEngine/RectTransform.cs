// Stand-in for the Unity engine (UnityEngine.RectTransform): a Transform whose rect follows the
// parent's rect, the anchors and sizeDelta (a root one uses sizeDelta, or `sizeDriver` when a
// Canvas sets it), with localPosition tied to anchoredPosition through the anchors and pivot.
// OnRectTransformDimensionsChange is sent to the components whose rect size changed.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        private Vector2 _pivot = new Vector2(0.5f, 0.5f);
        private Vector2 _anchoredPosition;
        private Vector2 _sizeDelta = new Vector2(100f, 100f);
        private float _z;
        private Vector2 _lastSize;

        // Stand-in only: when set (by Canvas for a screen-space root), the rect size is this value.
        public Func<Vector2> sizeDriver;

        public Vector2 anchorMin
        {
            get { return _anchorMin; }
            set { _anchorMin = value; DimensionsChanged(); }
        }

        public Vector2 anchorMax
        {
            get { return _anchorMax; }
            set { _anchorMax = value; DimensionsChanged(); }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Vector2 anchoredPosition
        {
            get { return _anchoredPosition; }
            set { _anchoredPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; DimensionsChanged(); }
        }

        public Vector2 offsetMin
        {
            get { return _anchoredPosition - Vector2.Scale(_sizeDelta, _pivot); }
            set
            {
                Vector2 offset = value - offsetMin;
                _sizeDelta -= offset;
                _anchoredPosition += Vector2.Scale(offset, Vector2.one - _pivot);
                DimensionsChanged();
            }
        }

        public Vector2 offsetMax
        {
            get { return _anchoredPosition + Vector2.Scale(_sizeDelta, Vector2.one - _pivot); }
            set
            {
                Vector2 offset = value - offsetMax;
                _sizeDelta += offset;
                _anchoredPosition += Vector2.Scale(offset, _pivot);
                DimensionsChanged();
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = GetSize();
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        private Vector2 ParentSize()
        {
            return _parent is RectTransform p ? p.GetSize() : Vector2.zero;
        }

        internal Vector2 GetSize()
        {
            if (sizeDriver != null)
            {
                return sizeDriver();
            }
            return Vector2.Scale(ParentSize(), _anchorMax - _anchorMin) + _sizeDelta;
        }

        private Vector2 AnchorReference()
        {
            if (!(_parent is RectTransform p))
            {
                return Vector2.zero;
            }
            Rect pr = p.rect;
            Vector2 t = _anchorMin + Vector2.Scale(_anchorMax - _anchorMin, _pivot);
            return pr.min + Vector2.Scale(pr.size, t);
        }

        internal override Vector3 GetLocalPosition()
        {
            Vector2 v = AnchorReference() + _anchoredPosition;
            return new Vector3(v.x, v.y, _z);
        }

        internal override void SetLocalPosition(Vector3 value)
        {
            _anchoredPosition = (Vector2)value - AnchorReference();
            _z = value.z;
        }

        internal override void CopyLocal(Transform from)
        {
            base.CopyLocal(from);
            if (from is RectTransform r)
            {
                _anchorMin = r._anchorMin;
                _anchorMax = r._anchorMax;
                _pivot = r._pivot;
                _anchoredPosition = r._anchoredPosition;
                _sizeDelta = r._sizeDelta;
                _z = r._z;
                _lastSize = r._lastSize;
            }
        }

        internal override void HierarchyChanged()
        {
            DimensionsChanged();
        }

        // Sends OnRectTransformDimensionsChange here and below wherever the rect size changed.
        internal void DimensionsChanged()
        {
            Vector2 size = GetSize();
            if (size != _lastSize)
            {
                _lastSize = size;
                SendToComponents("OnRectTransformDimensionsChange");
            }
            foreach (Transform child in ChildrenSnapshot())
            {
                (child as RectTransform)?.DimensionsChanged();
            }
        }
    }
}
