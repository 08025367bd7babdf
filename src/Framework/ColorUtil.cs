/*
 * Sets the color of a UI Image, UI Text, SpriteRenderer or TextMesh from four float channels,
 * building a new Color on each call.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class ColorUtil
    {
        /// <summary>
        /// The channels go to Unity's Color constructor unchanged, so they are expected in the 0 to
        /// 1 range, not 0 to 255.
        /// </summary>
        public static void SetColor(Image image, float r, float g, float b, float a)
        {
            image.color = new Color(r, g, b, a);
        }

        public static void SetColor(Text text, float r, float g, float b, float a)
        {
            text.color = new Color(r, g, b, a);
        }
        public static void SetColor(SpriteRenderer sr, float r, float g, float b, float a)
        {
            sr.color = new Color(r, g, b, a);
        }

        public static void SetColor(TextMesh tm, float r, float g, float b, float a)
        {
            tm.color = new Color(r, g, b, a);
        }
    } 
}
