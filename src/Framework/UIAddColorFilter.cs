/*
 * Spreads a colour tint down a hierarchy. When enabled, the filter puts a UIAddColor on its own
 * Graphic and a UIAddColorFilter on each direct child. Each child filter does the same from its
 * own OnEnable, so the tint reaches every active descendant. Disabling turns off its own
 * UIAddColor and the child filters, which cascade the same way. SetAddColor pushes a new colour
 * into the existing components.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIAddColorFilter : MonoBehaviour
    {
        private Color _addColor = Color.white;
        private bool _isEnable;

        public void SetAddColor(Color addColor)
        {
            _addColor = addColor;

            var comp = transform.GetComponent<UIAddColor>();
            if (comp != null)
            {
                comp.addColor = addColor;
            }

            // Recurses only into children that already carry a filter.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                var filter = transform.GetChild(i).GetComponent<UIAddColorFilter>();
                if (filter != null)
                {
                    filter.SetAddColor(addColor);
                }
            }
        }

        public void OnEnable()
        {
            AddColorToChildrens(transform);
        }

        public void OnDisable()
        {
            UnAddColorToChildrens(transform);
        }

        /// <summary>
        /// Children added while the filter is enabled receive a filter too.
        /// </summary>
        public void OnTransformChildrenChanged()
        {
            if (enabled)
            {
                AddColorToChildrens(transform);
            }
        }

        private void AddColorToChildrens(Transform transform)
        {
            if (transform.GetComponent<Graphic>() != null)
            {
                var uiAddColor = transform.GetComponent<UIAddColor>();
                if (uiAddColor == null)
                {
                    uiAddColor = transform.gameObject.AddComponent<UIAddColor>();
                    // Only a newly added UIAddColor gets this filter's colour; an existing one
                    // keeps its own.
                    uiAddColor.addColor = _addColor;
                }
                else if (!uiAddColor.enabled)
                {
                    uiAddColor.enabled = true;
                }
            }

            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                var child = transform.GetChild(i);
                var filter = child.GetComponent<UIAddColorFilter>();
                if (filter == null)
                {
                    filter = child.gameObject.AddComponent<UIAddColorFilter>();
                    // On an active child, AddComponent runs OnEnable before this call, so the
                    // child's subtree first gets white. SetAddColor then pushes the real colour
                    // down the new filters.
                    filter.SetAddColor(_addColor);
                }
                else if (!filter.enabled)
                {
                    // Re-enabling runs the child's OnEnable, which continues the cascade below it.
                    filter.enabled = true;
                }
            }
        }

        private void UnAddColorToChildrens(Transform transform)
        {
            var uiAddColor = transform.GetComponent<UIAddColor>();
            if (uiAddColor != null)
            {
                uiAddColor.enabled = false;
            }

            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                var child = transform.GetChild(i);
                var filter = child.GetComponent<UIAddColorFilter>();
                if (filter != null)
                {
                    filter.enabled = false;
                }
            }
        }
    }
}
