/*
 * On Awake, anchors its RectTransform to the parent's full height and to the width between the
 * insets from GetFringePersent. Offsets are zeroed, so the rect fills exactly that anchored
 * region.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class UIStretch : MonoBehaviour
    {
        void Awake()
        {
            RectTransform rect = GetComponent<RectTransform>();
            float fringePersent = GetFringePersent();
            Vector2 anchor = GlobalCache.Vector2;
            anchor.x = fringePersent;
            anchor.y = 0;
            rect.anchorMin = anchor;
            anchor = GlobalCache.Vector2;
            anchor.x = 1.0f - fringePersent;
            anchor.y = 1f;
            rect.anchorMax = anchor;
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
        }

        float GetFringePersent()
        {
            // This is a fixed inset of 0.1 per side, so the anchors run from 0.1 to 0.9 and the
            // rect covers the middle 80% of the width.
            return 0.1f;
        }
    } 
}
