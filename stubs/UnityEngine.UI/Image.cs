// Stand-in for Unity UI (UnityEngine.UI.Image, RawImage, Text): an image with a fill amount, an
// image showing a texture, and a text label laid out by the stand-in TextGenerator (see
// TextGenerator.cs for its metrics).
using System;

namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        private static Material _etc1Material;
        [SerializeField] private float m_FillAmount = 1f;

        public static Material defaultETC1GraphicMaterial
        {
            get
            {
                if (_etc1Material == null)
                {
                    _etc1Material = new Material(Shader.Find("UI/DefaultETC1"));
                }
                return _etc1Material;
            }
        }

        public float fillAmount
        {
            get { return m_FillAmount; }
            set
            {
                // The vertices are marked dirty on every set, even when the clamped value equals
                // the old one. Unity's Image does so only when the value changes.
                m_FillAmount = Mathf.Clamp01(value);
                SetVerticesDirty();
            }
        }
    }

    public class RawImage : Graphic
    {
        [SerializeField] private Texture m_Texture;

        public Texture texture
        {
            get { return m_Texture; }
            set
            {
                // Both dirty calls run even when the same texture is set again. Unity's RawImage
                // returns early when the texture is unchanged.
                m_Texture = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] protected string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private float m_LineSpacing = 1f;
        [SerializeField] private bool m_RichText = true;
        [SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;
        [NonSerialized] private TextGenerator _generator;
        [NonSerialized] private TextGenerator _generatorForLayout;
        [NonSerialized] protected bool m_DisableFontTextureRebuiltCallback;
        private readonly UIVertex[] _quad = new UIVertex[4];

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text))
                    {
                        return;
                    }
                    m_Text = "";
                    SetVerticesDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public Font font
        {
            get { return m_Font; }
            set
            {
                m_Font = value;
                SetAllDirty();
            }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set
            {
                m_FontSize = value;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set
            {
                m_Alignment = value;
                SetVerticesDirty();
            }
        }

        public TextGenerator cachedTextGenerator
        {
            get { return _generator ?? (_generator = new TextGenerator()); }
        }

        public TextGenerator cachedTextGeneratorForLayout
        {
            get { return _generatorForLayout ?? (_generatorForLayout = new TextGenerator()); }
        }

        public float pixelsPerUnit
        {
            // This is always the canvas scale factor, or 1 without a canvas. Unity returns that
            // only for dynamic fonts and otherwise gives the font's own size divided by fontSize.
            get
            {
                Canvas c = canvas;
                return c != null ? c.scaleFactor : 1f;
            }
        }

        public virtual float preferredWidth
        {
            get { return cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero)) / pixelsPerUnit; }
        }

        public virtual float preferredHeight
        {
            get
            {
                var settings = GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0f));
                return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, settings) / pixelsPerUnit;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                font = m_Font,
                color = color,
                fontSize = m_FontSize,
                lineSpacing = m_LineSpacing,
                richText = m_RichText,
                scaleFactor = pixelsPerUnit,
                textAnchor = m_Alignment,
                generationExtents = extents,
                pivot = rectTransform.pivot
            };
        }

        public static Vector2 GetTextAnchorPivot(TextAnchor anchor)
        {
            int i = (int)anchor;
            return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            toFill.Clear();
            if (m_Font == null)
            {
                return;
            }
            cachedTextGenerator.Populate(m_Text, GetGenerationSettings(rectTransform.rect.size));
            var verts = cachedTextGenerator.verts;
            float unitsPerPixel = 1f / pixelsPerUnit;
            for (int i = 0; i < verts.Count - 4; i++)
            {
                UIVertex v = verts[i];
                v.position *= unitsPerPixel;
                _quad[i & 3] = v;
                if ((i & 3) == 3)
                {
                    toFill.AddUIVertexQuad(_quad);
                }
            }
        }
    }
}
