/*
 * A named UI layer. The constructor creates a RectTransform under root and stretches it to fill
 * root. Children move in and out through AddChild and RemoveChild, and the sibling helpers reorder
 * them; each of these calls an empty hook afterwards. The fill setters pull the layer's anchors in
 * symmetrically to leave equal margins on both sides.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UILayer
    {
        protected GameObject _gameObject;
        protected RectTransform _transform;

        public UILayer(string name, Transform root)
        {
            _gameObject = new GameObject(name, typeof(RectTransform));
            _transform = _gameObject.transform as RectTransform;
            // With worldPositionStays false, zero-to-one anchors and zero offsets, the layer
            // exactly matches root's rect.
            _transform.SetParent(root, false);
            _transform.anchorMin = Vector2.zero;
            _transform.anchorMax = Vector2.one;
            _transform.offsetMin = Vector2.zero;
            _transform.offsetMax = Vector2.zero;
        }

        public RectTransform GetTransform()
        {
            return _transform;
        }

        public void AddChild(Transform child, bool worldPositionStays)
        {
            child.SetParent(_transform, worldPositionStays);
            OnChildAdd();
        }

        public void RemoveChild(Transform child)
        {
            // Passing null detaches the child to the scene root.
            child.SetParent(null, false);
            OnChildRemove();
        }

        public void SetAsFirstSibling(Transform child)
        {
            child.SetAsFirstSibling();
            OnChildSetAsFirstSibling();
        }

        public void SetAsLastSibling(Transform child)
        {
            child.SetAsLastSibling();
            OnChildSetAsLastSibling();
        }

        public virtual void SetFillWidth(float fillWidth, float width)
        {
            // A fillWidth of 200 on a width of 1000 gives a ratio of 0.1. The anchors become 0.1
            // to 0.9, leaving 100 units on each side. The width must be nonzero, because float
            // division by zero gives infinity or NaN.
            var fillRatio = 0.5f * fillWidth / width;
            var anchorMin = GlobalCache.Vector2;
            anchorMin.x = fillRatio;
            anchorMin.y = 0;
            _transform.anchorMin = anchorMin;
            var anchorMax = GlobalCache.Vector2;
            anchorMax.x = 1 - fillRatio;
            anchorMax.y = 1;
            _transform.anchorMax = anchorMax;
        }

        public virtual void SetFillHeight(float fillHeight, float height)
        {
            // Same as SetFillWidth, applied to the vertical anchors.
            var fillRatio = 0.5f * fillHeight / height;
            var anchorMin = GlobalCache.Vector2;
            anchorMin.x = 0;
            anchorMin.y = fillRatio;
            _transform.anchorMin = anchorMin;
            var anchorMax = GlobalCache.Vector2;
            anchorMax.x = 1;
            anchorMax.y = 1 - fillRatio;
            _transform.anchorMax = anchorMax;
        }

        protected void OnChildAdd()
        {

        }

        protected void OnChildRemove()
        {

        }

        protected void OnChildSetAsFirstSibling()
        {

        }

        protected void OnChildSetAsLastSibling()
        {

        }
    }
}
