/*
 * Spreads a pure-color tint down a UI hierarchy. When enabled, it adds or re-enables a UIPureColor
 * on its own Graphic and a UIPureColorFilter on each direct child. Each child filter's own
 * OnEnable then repeats this one level deeper. Disabling turns off its own UIPureColor and the
 * direct children's filters, which cascade the same way. SetPureColor pushes a new color down
 * through the existing filters.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIPureColorFilter : MonoBehaviour
    {
        /// <summary>
        /// The default is white, so a filter that is never given a color tints to white.
        /// </summary>
        private Color _pureColor = Color.white;
        private bool _isEnable;

        public void SetPureColor(Color color)
        {
            this._pureColor = color;
            // Only this object's UIPureColor is set here; deeper levels are reached through the
            // child filters' own SetPureColor.
            UIPureColor pureColor = transform.GetComponent<UIPureColor>();
            if (pureColor != null)
            {
                pureColor.color = this._pureColor;
            }
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                UIPureColorFilter filter = transform.GetChild(i).GetComponent<UIPureColorFilter>();
                if (filter != null)
                {
                    filter.SetPureColor(color);
                }
            }
        }

        public void OnEnable()
        {
            SetColorToChildrens(transform);
        }

        public void OnDisable()
        {
            UnSetColorToChildrens(transform);
        }

        /// <summary>
        /// Unity calls this when direct children are added or removed, so new children get a filter
        /// and a tint too. While the filter is disabled, nothing is added.
        /// </summary>
        public void OnTransformChildrenChanged()
        {
            if (this.enabled)
            {
                this.SetColorToChildrens(transform);
            }
        }

        private void SetColorToChildrens(Transform transform)
        {
            if (transform.GetComponent<Graphic>() != null)
            {
                // Only objects with a Graphic get a UIPureColor. An existing but disabled one is
                // re-enabled with its color unchanged.
                var pureColor = transform.GetComponent<UIPureColor>();
                if (pureColor == null)
                {
                    pureColor = transform.gameObject.AddComponent<UIPureColor>();
                    pureColor.color = _pureColor;
                }
                else if (!pureColor.enabled)
                {
                    pureColor.enabled = true;
                }
            }
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                var child = transform.GetChild(i);
                var filter = child.GetComponent<UIPureColorFilter>();
                if (filter == null)
                {
                    // On an active object, AddComponent runs the new filter's OnEnable at once,
                    // before SetPureColor. Its subtree is first set up in the default white and
                    // then recolored to _pureColor by SetPureColor.
                    filter = child.gameObject.AddComponent<UIPureColorFilter>();
                    filter.SetPureColor(_pureColor);
                }
                else if (!filter.enabled)
                {
                    filter.enabled = true;
                }
            }
        }

        private void UnSetColorToChildrens(Transform transform)
        {
            var pureColor = transform.GetComponent<UIPureColor>();
            if (pureColor != null)
            {
                // Components are disabled, not removed, so enabling the filter again reuses them
                // with their existing colors.
                pureColor.enabled = false;
            }
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                var child = transform.GetChild(i);
                var filter = child.GetComponent<UIPureColorFilter>();
                if (filter != null)
                {
                    filter.enabled = false;
                }
            }
        }

    }
}
