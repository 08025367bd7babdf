/*
 * A layer that covers margins with black bars instead of shrinking itself. The constructor creates
 * four black Images anchored along the left, right, top and bottom edges. The fill setters size
 * each pair to half the fill amount, so the two bars of a pair together cover it.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIFillLayer : UILayer
    {
        private RectTransform _transfLeft;
        private RectTransform _transfRight;
        private RectTransform _transfTop;
        private RectTransform _transfBottom;

        public UIFillLayer(string name, Transform root) : base(name, root)
        {
            // Each bar spans its whole edge through its anchors, with the pivot on that edge so
            // its size grows inward. Zero offsets leave it zero-thick until a fill setter runs.
            _transfLeft = CreateFillObject("Left", new Vector2(0, 0.5f), new Vector2(0, 0), new Vector2(0, 1), Vector2.zero, Vector2.zero);
            _transfRight = CreateFillObject("Right", new Vector2(1, 0.5f), new Vector2(1, 0), new Vector2(1, 1), Vector2.zero, Vector2.zero);
            _transfTop = CreateFillObject("Top", new Vector2(0.5f, 1), new Vector2(0, 1), new Vector2(1, 1), Vector2.zero, Vector2.zero);
            _transfBottom = CreateFillObject("Bottom", new Vector2(0.5f, 0), new Vector2(0, 0), new Vector2(1, 0), Vector2.zero, Vector2.zero);
        }

        /// <summary>
        /// A fillWidth of 200 makes each side bar 100 units wide.
        /// </summary>
        public override void SetFillWidth(float fillWidth, float width)
        {
            float fillOffset = fillWidth * 0.5f;
            // Both fields are assigned before use, so the cached value's prior contents do not
            // matter.
            var sizeDelta = GlobalCache.Vector2;
            sizeDelta.x = fillOffset;
            // A zero height keeps the bar at the full height given by its vertical anchors.
            sizeDelta.y = 0;
            _transfLeft.sizeDelta = sizeDelta;
            _transfRight.sizeDelta = sizeDelta;
        }

        public override void SetFillHeight(float fillHeight, float height)
        {
            float fillOffset = fillHeight * 0.5f;
            var sizeDelta = GlobalCache.Vector2;
            sizeDelta.x = 0;
            sizeDelta.y = fillOffset;
            _transfTop.sizeDelta = sizeDelta;
            _transfBottom.sizeDelta = sizeDelta;
        }

        private RectTransform CreateFillObject(string name, Vector2 pivot, Vector2 anchorMin, Vector2 anchorMax, Vector2 offsetMin, Vector2 offsetMax)
        {
            // The Image supplies the visible bar, coloured black.
            var go = new GameObject(name, typeof(RectTransform), typeof(Image));
            go.GetComponent<Image>().color = Color.black;
            var transfRect = go.transform as RectTransform;
            transfRect.SetParent(_transform, false);
            transfRect.pivot = pivot;
            transfRect.anchorMin = anchorMin;
            transfRect.anchorMax = anchorMax;
            transfRect.offsetMin = offsetMin;
            transfRect.offsetMax = offsetMax;
            return transfRect;
        }
    }
}
