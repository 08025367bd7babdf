/*
 * Extends the UI Text label so its text can carry extra XML-style tags. Setting text wraps it in a
 * richText root, parses it as XML and rewrites it into an output string. That string keeps only
 * the built-in b, i, size and color tags plus quad tags, while character ranges for underline,
 * link and sprite tags are recorded in pooled lists. Layout sizes and the mesh are built from the
 * output string; once the glyph quads are placed, the recorded ranges give link bounds and extra
 * underline quads. A rebuild requested while the label is active arms a flag, and the next Update
 * then creates one placeholder transform per sprite at the position found during that rebuild.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inherits m_Text, the font settings and the cached generators from Text; the text property is
/// overridden so every change of value is reparsed.
/// </summary>
public class RichTextExt : Text
{
    public enum TagType
    {
        Underline,
        Href,
        Sprite
    }

    /// <summary>
    /// Base record for one parsed tag. startIndex and endIndex are offsets into the output string
    /// with the end exclusive, so a tag around "ab" that starts at offset 5 gets 5 and 7. Reset
    /// marks the record unused with -1, and IsValid checks only startIndex.
    /// </summary>
    public class TagInfo
    {
        public int startIndex;
        public int endIndex;

        public TagInfo()
        {
        }

        public virtual void Reset()
        {
            startIndex = -1;
            endIndex = -1;
        }

        public virtual bool IsValid()
        {
            return startIndex != -1;
        }
    }

    /// <summary>
    /// type, value and size come from the quad tag's attributes; position is filled during the mesh
    /// rebuild, and transform is filled when the placeholder is created in Update.
    /// </summary>
    public class SpriteTagInfo : TagInfo
    {
        public string type;
        public string value;
        public Vector2 position;
        public float size;
        public Transform transform;
    }

    /// <summary>
    /// bound is the box around the link's glyph vertices in the label's local units and is
    /// recomputed on every mesh rebuild; value is empty when the tag has no value attribute.
    /// </summary>
    public class HrefTagInfo : TagInfo
    {
        public string type;
        public string value;
        public Rect bound;
    }

    public class UnderlineTagInfo : TagInfo
    {
    }

    /// <summary>
    /// Built-in markup written into the output string; the size and color forms are format strings
    /// that take the attribute value.
    /// </summary>
    private static readonly string BuildInBoldNodeStart = "<b>";
    private static readonly string BuildinBoldNodeEnd = "</b>";
    private static readonly string BuildInItalicsNodeStart = "<i>";
    private static readonly string BuildInItalicsNodeEnd = "</i>";
    private static readonly string BuildInSizeNodeStart = "<size={0}>";
    private static readonly string BuildInSizeNodeEnd = "</size>";
    private static readonly string BuildInColorNodeStart = "<color={0}>";
    private static readonly string BuildInColorNodeEnd = "</color>";
    /// <summary>
    /// Wraps the raw text so it forms one XML document with a single root, even when it holds
    /// several top-level nodes or plain text.
    /// </summary>
    private static readonly string XmlFormat = @"<richText>{0}</richText>";
    /// <summary>
    /// Name of that root; ParseNode descends into it without writing any markup for it.
    /// </summary>
    private static readonly string IgnoreNode = "richText";
    private static readonly string BoldNode = "b";
    private static readonly string ItalicsNode = "i";
    private static readonly string FontNode = "font";
    /// <summary>
    /// Names XmlDocument gives to text and whitespace nodes; all three are copied through as text.
    /// </summary>
    private static readonly string TextNode = "#text";
    private static readonly string WhitespaceNode = "#whitespace";
    private static readonly string SignificantWhitespaceNode = "#significant-whitespace";
    private static readonly string SpriteNode = "quad";
    private static readonly string HrefNode = "a";
    private static readonly string UnderlineNode = "u";
    /// <summary>
    /// Pooled tag records reused across parses. The count fields below hold how many entries the
    /// current text filled, and entries past that count stay reset.
    /// </summary>
    private List<UnderlineTagInfo> _listUnderlineTag = new List<UnderlineTagInfo>();
    private List<HrefTagInfo> _listHrefTag = new List<HrefTagInfo>();
    private List<SpriteTagInfo> _listSpriteTag = new List<SpriteTagInfo>();
    /// <summary>
    /// Buffer the parsers append the output string to; it is cleared at the start of every parse.
    /// </summary>
    private StringBuilder _stringBuilder = new StringBuilder();
    private Dictionary<string, Action<XmlNode, StringBuilder>> mapType2parser;
    private int _underlineTagCount;
    private int _hrefTagCount;
    private int _spriteTagCount;
    private string _outputText;
    private TextGenerationSettings _textGenerationSettings;
    /// <summary>
    /// Scratch array of four vertices reused for both glyph quads and underline quads.
    /// </summary>
    private readonly UIVertex[] _tempVerts = new UIVertex[4];
    private static readonly int UIVertexPerChar = 4;
    /// <summary>
    /// _isDirty is set when a vertex rebuild is requested on an active label; the rebuild turns it
    /// into _createSpriteNextFrame, which Update consumes.
    /// </summary>
    private bool _isDirty;
    private bool _createSpriteNextFrame;
    private RectTransform _spriteParentTransform;
    

    public override string text
    {
        get { return base.text; }
        set
        {
            // Null or empty input parses as an empty root so the tag lists are reset; if the label
            // was already empty, nothing is redone.
            if (string.IsNullOrEmpty(value))
            {
                if (string.IsNullOrEmpty(m_Text))
                {
                    return;
                }

                m_Text = "";
                ParseText();
                SetVerticesDirty();
            }
            else if (m_Text != value)
            {
                // Assigning the same string does nothing. A new string is parsed before the
                // rebuild is requested, so OnPopulateMesh sees the new output string.
                m_Text = value;
                ParseText();
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }
    }

    public override void SetVerticesDirty()
    {
        // An inactive label skips both the rebuild and the sprite flag, so sprites are not
        // recreated until a rebuild is requested while it is active.
        if (!IsActive())
        {
            return;
        }
        base.SetVerticesDirty();
        _isDirty = true;
    }

    public override float preferredWidth
    {
        get
        {
            var generationSettings = GetGenerationSettings(Vector2.zero);
            // Measured on the converted output string, so custom tags take no width; with no size
            // limit this is the unwrapped line width.
            return this.cachedTextGeneratorForLayout.GetPreferredWidth(_outputText, generationSettings) / this.pixelsPerUnit;
        }
    }

    public override float preferredHeight
    {
        get
        {
            // Measured against the current rect width with no height limit, so wrapping matches
            // the label's width.
            var generationSettings = GetGenerationSettings(new Vector2(rectTransform.rect.size.x, 0.0f));
            return this.cachedTextGeneratorForLayout.GetPreferredHeight(_outputText, generationSettings) / this.pixelsPerUnit;
        }
    }

    /// <summary>
    /// Clears the tag pools, wraps the raw text, parses it into _stringBuilder and keeps the result
    /// as the output string. The wrapped string sits in _outputText only long enough for ParseTag
    /// to load it.
    /// </summary>
    private void ParseText()
    {
        ClearTagList();
        _outputText = string.Format(XmlFormat, text);
        ParseTag();
        _outputText = _stringBuilder.ToString();
    }

    private void ClearTagList()
    {
        var size = _listUnderlineTag.Count;
        for (var i = 0; i < size; i++)
        {
            _listUnderlineTag[i].Reset();
        }

        _underlineTagCount = 0;

        size = _listSpriteTag.Count;
        for (var i = 0; i < size; i++)
        {
            _listSpriteTag[i].Reset();
        }

        _spriteTagCount = 0;

        size = _listHrefTag.Count;
        for (var i = 0; i < size; i++)
        {
            _listHrefTag[i].Reset();
        }

        _hrefTagCount = 0;
    }

    private void ParseTag()
    {
        // Once wrapped, the text must be well-formed XML: LoadXml throws on an unclosed tag or a
        // bare ampersand, so such characters must be escaped, for example & as &amp;. Whitespace
        // is preserved so spaces between tags come back as whitespace nodes and reach the output.
        _stringBuilder.Length = 0;
        var xmlDoc = new XmlDocument();
        // With no resolver, the document does not fetch external entities or DTDs.
        xmlDoc.XmlResolver = null;
        xmlDoc.PreserveWhitespace = true;
        xmlDoc.LoadXml(_outputText);
        // The first child is the richText root, because the wrapper is the whole document.
        var rootNode = xmlDoc.ChildNodes[0];
        ParseNode(rootNode);
    }

    /// <summary>
    /// Dispatches each node by name. The root writes nothing and only recurses; every other node
    /// goes to its parser, which decides whether to visit the children.
    /// </summary>
    private void ParseNode(XmlNode node)
    {
        if (node.Name != IgnoreNode)
        {
            var parser = GetParser(node);
            parser(node, _stringBuilder);
        }
        else
        {
            ParseChildNodes(node);
        }
    }

    private void ParseChildNodes(XmlNode node)
    {
        for (var i = 0; i < node.ChildNodes.Count; i++)
        {
            ParseNode(node.ChildNodes[i]);
        }
    }

    /// <summary>
    /// Takes the next pooled record, growing the pool by one when this text has more underline tags
    /// than any earlier text. The output length is recorded before and after the children, so the
    /// range covers whatever they wrote, built-in markup included:
    /// &lt;u&gt;&lt;b&gt;hi&lt;/b&gt;&lt;/u&gt; gives start 0 and end 9 on the output
    /// &lt;b&gt;hi&lt;/b&gt;.
    /// </summary>
    private void ParseUnderlineNode(XmlNode node, StringBuilder stringBuilder)
    {
        var index = _underlineTagCount++;
        if (index >= _listUnderlineTag.Count)
        {
            _listUnderlineTag.Add(new UnderlineTagInfo());
        }

        var info = _listUnderlineTag[index];
        info.startIndex = stringBuilder.Length;
        ParseChildNodes(node);
        info.endIndex = stringBuilder.Length;
    }

    /// <summary>
    /// Uses the same pooling and range rule as underline. The type attribute is read directly,
    /// while a missing value attribute becomes an empty string.
    /// </summary>
    private void ParseHrefNode(XmlNode node, StringBuilder stringBuilder)
    {
        var index = _hrefTagCount++;
        if (index >= _listHrefTag.Count)
        {
            _listHrefTag.Add(new HrefTagInfo());
        }

        var info = _listHrefTag[index];
        info.startIndex = stringBuilder.Length;
        info.type = node.Attributes.GetNamedItem("type").Value;
        var value = node.Attributes.GetNamedItem("value");
        info.value = value == null ? string.Empty : value.Value;
        ParseChildNodes(node);
        info.endIndex = stringBuilder.Length;
    }

    /// <summary>
    /// Reads the type, value and size attributes, parsing size as a float. The quad tag is written
    /// to the output with its attributes, so the text generator lays out space for it, and the
    /// range spans the tag's own characters.
    /// </summary>
    private void ParseSpriteNode(XmlNode node, StringBuilder stringBuilder)
    {
        var index = _spriteTagCount++;
        if (index >= _listSpriteTag.Count)
        {
            _listSpriteTag.Add(new SpriteTagInfo());
        }

        var info = _listSpriteTag[index];
        info.startIndex = stringBuilder.Length;
        info.type = node.Attributes.GetNamedItem("type").Value;
        info.value = node.Attributes.GetNamedItem("value").Value;
        info.size = float.Parse(node.Attributes.GetNamedItem("size").Value);
        stringBuilder.Append(node.OuterXml);
        info.endIndex = stringBuilder.Length;
    }

    /// <summary>
    /// Writes the node's decoded text, so an entity such as &amp;amp; reaches the output as a
    /// single character.
    /// </summary>
    private void ParseTextNode(XmlNode node, StringBuilder stringBuilder)
    {
        stringBuilder.Append(node.InnerText);
        ParseChildNodes(node);
    }

    private void ParseBoldNode(XmlNode node, StringBuilder stringBuilder)
    {
        stringBuilder.Append(BuildInBoldNodeStart);
        ParseChildNodes(node);
        stringBuilder.Append(BuildinBoldNodeEnd);
    }

    private void ParseItalicsNode(XmlNode node, StringBuilder stringBuilder)
    {
        stringBuilder.Append(BuildInItalicsNodeStart);
        ParseChildNodes(node);
        stringBuilder.Append(BuildInItalicsNodeEnd);
    }

    /// <summary>
    /// Both attributes are optional. Size is opened before color and closed after it so the emitted
    /// tags nest: size 20 and color red around x give
    /// &lt;size=20&gt;&lt;color=red&gt;x&lt;/color&gt;&lt;/size&gt;. A font tag with neither
    /// attribute passes only its children through.
    /// </summary>
    private void ParseFontNode(XmlNode node, StringBuilder stringBuilder)
    {
        var hasSize = false;
        var size = string.Empty;
        var hasColor = false;
        var color = string.Empty;
        if (node.Attributes.GetNamedItem("size") != null)
        {
            hasSize = true;
            size = node.Attributes.GetNamedItem("size").Value;
        }

        if (node.Attributes.GetNamedItem("color") != null)
        {
            hasColor = true;
            color = node.Attributes.GetNamedItem("color").Value;
        }

        if (hasSize)
        {
            stringBuilder.Append(string.Format(BuildInSizeNodeStart, size));
        }

        if (hasColor)
        {
            stringBuilder.Append(string.Format(BuildInColorNodeStart, color));
        }

        ParseChildNodes(node);
        if (hasColor)
        {
            stringBuilder.Append(BuildInColorNodeEnd);
        }

        if (hasSize)
        {
            stringBuilder.Append(BuildInSizeNodeEnd);
        }
    }

    /// <summary>
    /// Builds the name-to-parser table on first use and reuses it afterwards; the three text node
    /// kinds share ParseTextNode. A name not in the table yields null.
    /// </summary>
    private Action<XmlNode, StringBuilder> GetParser(XmlNode node)
    {
        if (mapType2parser == null)
        {
            mapType2parser = new Dictionary<string, Action<XmlNode, StringBuilder>>();
            mapType2parser.Add(BoldNode, ParseBoldNode);
            mapType2parser.Add(ItalicsNode, ParseItalicsNode);
            mapType2parser.Add(FontNode, ParseFontNode);
            mapType2parser.Add(TextNode, ParseTextNode);
            mapType2parser.Add(WhitespaceNode, ParseTextNode);
            mapType2parser.Add(SignificantWhitespaceNode, ParseTextNode);
            mapType2parser.Add(UnderlineNode, ParseUnderlineNode);
            mapType2parser.Add(HrefNode, ParseHrefNode);
            mapType2parser.Add(SpriteNode, ParseSpriteNode);
        }

        Action<XmlNode, StringBuilder> parser = null;
        mapType2parser.TryGetValue(node.Name, out parser);
        return parser;
    }

    /// <summary>
    /// Builds the mesh from the output string, not the raw text. Glyph vertices are scaled into the
    /// label's units, shifted by the pixel-snapping offset and emitted four at a time as quads.
    /// They are also written back into the generator's list, which AddHrefs and AddUnderlines then
    /// read, so those two must run after the loops.
    /// </summary>
    protected override void OnPopulateMesh(VertexHelper vertexHelper)
    {
        if (font == null)
        {
            return;
        }

        m_DisableFontTextureRebuiltCallback = true;

        var extents = rectTransform.rect.size;
        _textGenerationSettings = GetGenerationSettings(extents);
        cachedTextGenerator.Populate(_outputText, _textGenerationSettings);

        var rect = rectTransform.rect;
        // Picks the rect corner that matches the alignment anchor (right edge when right-aligned,
        // bottom when bottom-aligned) and snaps it to the pixel grid. The difference is then added
        // to every vertex so the text lines up with pixels.
        var anchorPos = GetTextAnchorPivot(alignment);
        var roundingOffset = Vector2.zero;
        roundingOffset.x = (anchorPos.x == 1) ? rect.xMax : rect.xMin;
        roundingOffset.y = (anchorPos.y == 0) ? rect.yMin : rect.yMax;
        var vector = PixelAdjustPoint(roundingOffset) - roundingOffset;

        var listVertex = cachedTextGenerator.verts;
        var unitsPerPixel = 1 / pixelsPerUnit;
        // The last four generator vertices are left out of both loops and so never reach the mesh.
        var vertexCount = listVertex.Count - UIVertexPerChar;

        vertexHelper.Clear();
        // Runs on the generator's vertices before they are scaled; sprite positions are scaled and
        // shifted as the mesh is, so they are in the label's units.
        ClearQuadUv(listVertex, unitsPerPixel, vector);

        if (vector != Vector2.zero)
        {
            // i & 3 is the vertex's slot within its quad, and slot 3 completes the quad: vertices
            // 0-3 form the first quad, 4-7 the second, and so on.
            for (var i = 0; i < vertexCount; i++)
            {
                var index = i & 3;
                var tempVertex = listVertex[i];
                tempVertex.position *= unitsPerPixel;
                tempVertex.position.x += vector.x;
                tempVertex.position.y += vector.y;
                _tempVerts[index] = tempVertex;
                listVertex[i] = tempVertex;
                if (index == 3)
                {
                    vertexHelper.AddUIVertexQuad(_tempVerts);
                }
            }
        }
        else
        {
            // The same loop without the shift, for when the snapped corner already lies on a
            // pixel.
            for (var i = 0; i < vertexCount; i++)
            {
                var index = i & 3;
                var tempVertex = listVertex[i];
                tempVertex.position *= unitsPerPixel;
                _tempVerts[index] = tempVertex;
                listVertex[i] = tempVertex;
                if (index == 3)
                {
                    vertexHelper.AddUIVertexQuad(_tempVerts);
                }
            }
        }

        m_DisableFontTextureRebuiltCallback = false;
        // Link bounds and underlines use the scaled, shifted vertices written back above.
        AddHrefs(listVertex);
        AddUnderlines(listVertex, vertexHelper, unitsPerPixel);
        // Turns a requested rebuild into a one-shot request for Update, because sprite positions
        // are known only after this pass.
        if (_isDirty)
        {
            _isDirty = false;
            _createSpriteNextFrame = true;
        }
    }

    /// <summary>
    /// For each valid sprite range, zeroes uv0 from the first character's first vertex up to and
    /// including the last character's first vertex, counting four generator vertices per output
    /// character. The position is taken from the first vertex, moved right by half the size and
    /// down by three quarters of it: with size 20 and a first vertex at (10, 5) in label units,
    /// position is (20, -10).
    /// </summary>
    private void ClearQuadUv(IList<UIVertex> listVertex, float unitsPerPixel, Vector2 vector)
    {
        var size = _listSpriteTag.Count;
        if (size == 0)
        {
            return;
        }

        for (var i = 0; i < size; i++)
        {
            var info = _listSpriteTag[i];
            if (!info.IsValid())
            {
                continue;
            }

            var startIndex = info.startIndex * UIVertexPerChar;
            var endIndex = (info.endIndex - 1) * UIVertexPerChar;
            for (var j = startIndex; j <= endIndex; j++)
            {
                var v = listVertex[j];
                v.uv0 = Vector2.zero;
                listVertex[j] = v;
            }

            var vertex = listVertex[startIndex];
            vertex.position = vertex.position * unitsPerPixel + (Vector3)vector;
            info.position = new Vector2(vertex.position.x + info.size * 0.5f, vertex.position.y - info.size * 0.5f - info.size * 0.25f);
        }
    }

    /// <summary>
    /// Adds one quad per valid underline range as a thin strip under the text. A separate generator
    /// lays out a string of two dashes with the same settings, only once per call and only if some
    /// underline is valid. The first four of its vertices supply the colour and UVs for every
    /// strip.
    /// </summary>
    private void AddUnderlines(IList<UIVertex> listVertex, VertexHelper vertexHelper, float unitsPerPixel)
    {
        TextGenerator textGenerator = null;
        IList<UIVertex> underlineCharacterVertices = null;
        for (var i = 0; i < _listUnderlineTag.Count; i++)
        {
            var info = _listUnderlineTag[i];
            if (!info.IsValid())
            {
                continue;
            }

            if (textGenerator == null)
            {
                textGenerator = new TextGenerator();
                textGenerator.Populate("——", _textGenerationSettings);
                underlineCharacterVertices = textGenerator.verts;
            }

            // The strip runs from corner 3 of the first character's quad to corner 2 of the last
            // character's quad.
            var startIndex = info.startIndex * UIVertexPerChar;
            var endIndex = (info.endIndex - 1) * UIVertexPerChar;
            var top1 = listVertex[startIndex + 3];
            var top2 = listVertex[endIndex + 2];
            var p1 = top1.position;
            var p2 = top2.position;
            // The offsets scale with font size in label units: with fontSize 30 and one unit per
            // pixel, the strip spans from 0.3 to 1.8 below those corners.
            var offset = unitsPerPixel * fontSize;
            var vertPosition = new[]
            {
                p1 + new Vector3(0, offset * -0.01f),
                p2 + new Vector3(0, offset * -0.01f),
                p2 + new Vector3(0, offset * -0.06f),
                p1 + new Vector3(0, offset * -0.06f)
            };
            // Each edge takes the lower of its two ends, so the strip stays level when the first
            // and last characters sit at different heights.
            var final1 = Mathf.Min(vertPosition[0].y, vertPosition[1].y);
            var final2 = Mathf.Min(vertPosition[2].y, vertPosition[3].y);
            vertPosition[0].y = vertPosition[1].y = final1;
            vertPosition[2].y = vertPosition[3].y = final2;

            // Every corner samples the centre of the dash glyph's UV box, so the strip is filled
            // from one spot of the glyph rather than showing a stretched dash.
            var minUv = Vector2.one;
            var maxUv = Vector2.zero;
            for (var j = 0; j < _tempVerts.Length; j++)
            {
                var v = underlineCharacterVertices[j];
                v.position = vertPosition[j];
                var uv0 = v.uv0;
                minUv.x = Mathf.Min(minUv.x, uv0.x);
                minUv.y = Mathf.Min(minUv.y, uv0.y);
                maxUv.x = Mathf.Max(maxUv.x, uv0.x);
                maxUv.y = Mathf.Max(maxUv.y, uv0.y);
                _tempVerts[j] = v;
            }

            var centreUv = (minUv + maxUv) * 0.5f;
            for (int j = 0; j < _tempVerts.Length; j++)
            {
                _tempVerts[j].uv0 = centreUv;
            }

            vertexHelper.AddUIVertexQuad(_tempVerts);
        }
    }

    /// <summary>
    /// Computes each valid link's axis-aligned box over all four vertices of every character in its
    /// range, end exclusive, in the label's local units. A range with no characters leaves min at
    /// float.MaxValue and max at float.MinValue.
    /// </summary>
    private void AddHrefs(IList<UIVertex> listVertex)
    {
        for (var i = 0; i < _listHrefTag.Count; i++)
        {
            var info = _listHrefTag[i];
            if (!info.IsValid())
            {
                continue;
            }

            var startIndex = info.startIndex * UIVertexPerChar;
            var endIndex = info.endIndex * UIVertexPerChar;
            var min_x = float.MaxValue;
            var max_x = float.MinValue;
            var min_y = float.MaxValue;
            var max_y = float.MinValue;

            for (var j = startIndex; j < endIndex; j++)
            {
                var v = listVertex[j];
                if (v.position.x > max_x)
                {
                    max_x = v.position.x;
                }

                if (v.position.x < min_x)
                {
                    min_x = v.position.x;
                }

                if (v.position.y > max_y)
                {
                    max_y = v.position.y;
                }

                if (v.position.y < min_y)
                {
                    min_y = v.position.y;
                }
            }

            info.bound.xMin = min_x;
            info.bound.xMax = max_x;
            info.bound.yMin = min_y;
            info.bound.yMax = max_y;
        }
    }

    /// <summary>
    /// Runs the sprite step once per armed rebuild, on the frame after OnPopulateMesh has stored
    /// the positions.
    /// </summary>
    private void Update()
    {
        if (_createSpriteNextFrame)
        {
            _createSpriteNextFrame = false;
            CreateSprites();
        }
    }

    /// <summary>
    /// On first use, finds or creates a child named Sprites and anchors it at the label's pivot
    /// with zero offset and size, so anchoredPosition on its children matches the mesh's
    /// pivot-relative coordinates. Each call destroys every existing child. It then makes one empty
    /// RectTransform per valid sprite tag, size by size with no graphic attached, places it at the
    /// stored position and keeps it on the tag record.
    /// </summary>
    private void CreateSprites()
    {
        var childCount = 0;

        if (_spriteParentTransform == null)
        {
            _spriteParentTransform = transform.Find("Sprites") as RectTransform;
            if (_spriteParentTransform == null)
            {
                var spriteHost = new GameObject("Sprites", typeof(RectTransform));
                _spriteParentTransform = spriteHost.transform as RectTransform;
                _spriteParentTransform.SetParent(transform, false);
            }

            var pivot = (transform as RectTransform).pivot;
            _spriteParentTransform.anchorMin = pivot;
            _spriteParentTransform.anchorMax = pivot;
            _spriteParentTransform.anchoredPosition = Vector2.zero;
            _spriteParentTransform.sizeDelta = Vector2.zero;
        }

        childCount = _spriteParentTransform.childCount;
        for (var i = childCount - 1; i >= 0; --i)
        {
            Destroy(_spriteParentTransform.GetChild(i).gameObject);
        }

        childCount = _listSpriteTag.Count;
        for (var i = 0; i < childCount; i++)
        {
            var info = _listSpriteTag[i];
            if (!info.IsValid())
            {
                continue;
            }

            var spriteObj = new GameObject("Sprite_" + i, typeof(RectTransform));
            var spriteTransform = spriteObj.transform as RectTransform;

            spriteTransform.SetParent(_spriteParentTransform, false);
            spriteTransform.localScale = Vector3.one;
            spriteTransform.sizeDelta = new Vector2(info.size, info.size);
            spriteTransform.anchoredPosition = info.position;

            info.transform = spriteTransform;
        }
    }
}
