/*
 * Cascades greying through a hierarchy. Enabling adds or enables UIGray on its own Graphic and
 * adds or enables UIGrayFilter on each direct child, whose own OnEnable continues downward.
 * Disabling turns off its UIGray and the child filters, which cascade the same way.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIGrayFilter : MonoBehaviour
    {
        private bool _isEnable;

        public void OnEnable()
        {
            GrayChildrens(transform);
        }

        public void OnDisable()
        {
            UnGrayChildrens(transform);
        }

        public void OnTransformChildrenChanged()
        {
            if (enabled)
            {
                // Children added while enabled are greyed too.
                GrayChildrens(transform);
            }
        }

        private void GrayChildrens(Transform grayTransform)
        {
            if (grayTransform.GetComponent<Graphic>() != null)
            {
                var uiGray = grayTransform.GetComponent<UIGray>();
                if (uiGray == null)
                {
                    uiGray = grayTransform.gameObject.AddComponent<UIGray>();
                }
                else if (!uiGray.enabled)
                {
                    uiGray.enabled = true;
                }
            }

            // Visits direct children only. Deeper levels are handled by each child's own filter.
            for (int i = grayTransform.childCount - 1; i >= 0; i--)
            {
                var child = grayTransform.GetChild(i);
                var grayFilter = child.GetComponent<UIGrayFilter>();
                if (grayFilter == null)
                {
                    // On an active child, AddComponent runs OnEnable immediately and recurses. On
                    // an inactive child, the cascade waits until the child is activated.
                    grayFilter = child.gameObject.AddComponent<UIGrayFilter>();
                }
                else if (!grayFilter.enabled)
                {
                    grayFilter.enabled = true;
                }
            }
        }

        private void UnGrayChildrens(Transform grayTransform)
        {
            var uiGray = grayTransform.GetComponent<UIGray>();
            if (uiGray != null)
            {
                uiGray.enabled = false;
            }

            for (int i = grayTransform.childCount - 1; i >= 0; i--)
            {
                var child = grayTransform.GetChild(i);
                var grayFilter = child.GetComponent<UIGrayFilter>();
                if (grayFilter != null)
                {
                    grayFilter.enabled = false;
                }
            }
        }
    }
}
