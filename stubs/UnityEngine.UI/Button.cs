// Stand-in for Unity UI (UnityEngine.UI.Selectable, Button, ColorBlock): a selectable's
// interactable flag and its colour tints. Pointer events reach project components directly.
using System;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor;
        public Color highlightedColor;
        public Color pressedColor;
        public Color disabledColor;
        public float colorMultiplier;
        public float fadeDuration;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private ColorBlock m_Colors;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public ColorBlock colors
        {
            get { return m_Colors; }
            set { m_Colors = value; }
        }
    }

    public class Button : Selectable
    {
    }
}
