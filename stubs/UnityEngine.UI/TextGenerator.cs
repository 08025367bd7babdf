// Stand-in for the Unity engine (UnityEngine.Font, TextAnchor, UIVertex, TextGenerationSettings,
// TextGenerator): text layout with plain metrics. Every glyph is a cell half the font size wide and
// the font size tall; lines break only at '\n'. As in Unity 5, every character of the string gets
// one quad (rich text tags and '\n' a zero-size one) and one more zero-size quad ends the list.
// <quad size=N> draws an N x N quad in its first character. Positions are in pixels around the
// pivot of the extents (extents and font sizes times scaleFactor).
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public class Font : Object
    {
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color color;
        public Vector2 uv0;
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public TextAnchor textAnchor;
        public Vector2 generationExtents;
        public Vector2 pivot;
    }

    public sealed class TextGenerator
    {
        private static readonly Regex Tag = new Regex(@"\G<(/?)(b|i|color|material|size|quad)\b[^<>]*>");
        private static readonly Regex SizeValue = new Regex(@"size\s*=\s*""?([0-9.]+)");
        private readonly List<UIVertex> _verts = new List<UIVertex>();

        public IList<UIVertex> verts
        {
            get { return _verts; }
        }

        public bool Populate(string str, TextGenerationSettings settings)
        {
            _verts.Clear();
            var widths = new List<float>();
            Layout(str, settings, widths, null);
            Layout(str, settings, widths, _verts);
            return true;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            var widths = new List<float>();
            Layout(str, settings, widths, null);
            float widest = 0f;
            foreach (float w in widths)
            {
                widest = Mathf.Max(widest, w);
            }
            return widest;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            var widths = new List<float>();
            return Layout(str, settings, widths, null) * widths.Count;
        }

        // Without verts, collects the width of each line; with verts, adds the quads, each line
        // placed by its width and the anchor. Returns the line height.
        private static float Layout(string str, TextGenerationSettings settings, List<float> widths, List<UIVertex> verts)
        {
            str = str ?? "";
            float scale = settings.scaleFactor > 0 ? settings.scaleFactor : 1f;
            float size = settings.fontSize * scale;
            float lineHeight = size * (settings.lineSpacing > 0 ? settings.lineSpacing : 1f);
            int anchor = (int)settings.textAnchor;
            float width = settings.generationExtents.x * scale;
            float height = settings.generationExtents.y * scale;
            float top = (1f - settings.pivot.y) * height - (height - widths.Count * lineHeight) * (anchor / 3) * 0.5f;
            var sizes = new Stack<float>();
            int line = 0;
            float pen = 0f;
            for (int i = 0; i <= str.Length; i++)
            {
                Match m = i < str.Length && settings.richText ? Tag.Match(str, i) : Match.Empty;
                bool newLine = !m.Success && i < str.Length && str[i] == '\n';
                float w = 0f;
                float h = 0f;
                if (m.Success && m.Groups[2].Value == "size")
                {
                    bool closing = m.Groups[1].Value == "/";
                    if (!closing)
                    {
                        sizes.Push(size);
                    }
                    size = closing ? (sizes.Count > 0 ? sizes.Pop() : size) : ParseSize(m.Value, size / scale) * scale;
                }
                else if (m.Success && m.Groups[2].Value == "quad")
                {
                    w = h = ParseSize(m.Value, size / scale) * scale;
                }
                else if (!m.Success && !newLine && i < str.Length)
                {
                    w = size * 0.5f;
                    h = size;
                }
                if (verts != null)
                {
                    float x = -settings.pivot.x * width + (width - widths[line]) * (anchor % 3) * 0.5f + pen;
                    float y = top - line * lineHeight;
                    AddQuad(verts, x, m.Success && h > 0f ? y - size + h : y, w, h, settings.color, w > 0f && !m.Success ? str[i] : ' ');
                    for (int j = 1; j < m.Length; j++)
                    {
                        AddQuad(verts, x, y, 0f, 0f, settings.color, ' ');
                    }
                }
                pen += w;
                if (verts == null && (newLine || i == str.Length))
                {
                    widths.Add(pen);
                }
                if (newLine)
                {
                    line++;
                    pen = 0f;
                }
                i += m.Success ? m.Length - 1 : 0;
            }
            return lineHeight;
        }

        private static float ParseSize(string tag, float fallback)
        {
            Match m = SizeValue.Match(tag);
            return m.Success ? float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : fallback;
        }

        // Corners in Unity's order: top-left, top-right, bottom-right, bottom-left. A glyph's uv is
        // its cell in a 16 x 16 atlas (zero-size quads get an empty cell).
        private static void AddQuad(List<UIVertex> verts, float x, float top, float w, float h, Color color, char c)
        {
            float u = (c % 16) / 16f;
            float v = (c / 16 % 16) / 16f;
            float cell = w > 0f ? 1f / 16f : 0f;
            verts.Add(new UIVertex { position = new Vector3(x, top, 0f), color = color, uv0 = new Vector2(u, v + cell) });
            verts.Add(new UIVertex { position = new Vector3(x + w, top, 0f), color = color, uv0 = new Vector2(u + cell, v + cell) });
            verts.Add(new UIVertex { position = new Vector3(x + w, top - h, 0f), color = color, uv0 = new Vector2(u + cell, v) });
            verts.Add(new UIVertex { position = new Vector3(x, top - h, 0f), color = color, uv0 = new Vector2(u, v) });
        }
    }
}
