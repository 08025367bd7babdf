// Stand-in for Unity UI (UnityEngine.UI.Graphic, IMaterialModifier, VertexHelper):
// a drawable UI element with colour and material. SetMaterialDirty calls the dirty-material
// callbacks at once; dirty graphics are rebuilt once a frame on EngineLoop.onFrame
// (OnPopulateMesh into a VertexHelper, material through the IMaterialModifier components), after
// the live canvases are placed again.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface IMaterialModifier
    {
        Material GetModifiedMaterial(Material baseMaterial);
    }

    /// <summary>
    /// This keeps only the added vertices and gives no way to read them back. Unity's VertexHelper
    /// also builds triangle indices and fills a Mesh from them.
    /// </summary>
    public class VertexHelper
    {
        private readonly List<UIVertex> _verts = new List<UIVertex>();

        public void Clear()
        {
            _verts.Clear();
        }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            _verts.AddRange(verts);
        }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private static readonly List<Graphic> _dirty = new List<Graphic>();
        private static bool _hooked;

        [SerializeField] protected Material m_Material;
        [SerializeField] private Color m_Color = Color.white;
        [NonSerialized] private Action _onDirtyMaterial;
        [NonSerialized] private bool _verticesDirty;
        [NonSerialized] private bool _materialDirty;
        [NonSerialized] private VertexHelper _mesh;
        [NonSerialized] private Material _renderMaterial;

        public static Material defaultGraphicMaterial
        {
            get { return Canvas.GetDefaultCanvasMaterial(); }
        }

        public virtual Color color
        {
            get { return m_Color; }
            set
            {
                if (m_Color.r != value.r || m_Color.g != value.g || m_Color.b != value.b || m_Color.a != value.a)
                {
                    m_Color = value;
                    SetVerticesDirty();
                }
            }
        }

        public virtual Material defaultMaterial
        {
            get { return defaultGraphicMaterial; }
        }

        public virtual Material material
        {
            get { return m_Material != null ? m_Material : defaultMaterial; }
            set
            {
                if (m_Material == value)
                {
                    return;
                }
                m_Material = value;
                SetMaterialDirty();
            }
        }

        public virtual Material materialForRendering
        {
            get
            {
                Material current = material;
                foreach (IMaterialModifier modifier in GetComponents<IMaterialModifier>())
                {
                    current = modifier.GetModifiedMaterial(current);
                }
                return current;
            }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var c = t.GetComponent<Canvas>();
                    if (c != null && c.isActiveAndEnabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public void RegisterDirtyMaterialCallback(Action action)
        {
            _onDirtyMaterial += action;
        }

        public void UnregisterDirtyMaterialCallback(Action action)
        {
            _onDirtyMaterial -= action;
        }

        public virtual void SetAllDirty()
        {
            SetLayoutDirty();
            SetVerticesDirty();
            SetMaterialDirty();
        }

        // The stand-in has no layout system, so there is nothing to mark.
        public virtual void SetLayoutDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
            if (!IsActive())
            {
                return;
            }
            _verticesDirty = true;
            Register(this);
        }

        public virtual void SetMaterialDirty()
        {
            if (!IsActive())
            {
                return;
            }
            _materialDirty = true;
            Register(this);
            _onDirtyMaterial?.Invoke();
        }

        /// <summary>
        /// The point comes back unchanged. Unity snaps it to the pixel grid when the canvas is
        /// pixel perfect and not in world space.
        /// </summary>
        public Vector2 PixelAdjustPoint(Vector2 point)
        {
            return point;
        }

        protected override void OnEnable()
        {
            SetAllDirty();
        }

        protected override void OnRectTransformDimensionsChange()
        {
            SetVerticesDirty();
        }

        /// <summary>
        /// This leaves the helper empty, whereas Unity's base Graphic adds one quad covering the
        /// rect in the graphic's colour.
        /// </summary>
        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }

        private void Rebuild()
        {
            if (_verticesDirty)
            {
                _verticesDirty = false;
                _mesh = _mesh ?? new VertexHelper();
                OnPopulateMesh(_mesh);
            }
            if (_materialDirty)
            {
                _materialDirty = false;
                _renderMaterial = materialForRendering;
            }
        }

        internal static void Hook()
        {
            if (!_hooked)
            {
                _hooked = true;
                EngineLoop.onFrame += RebuildAll;
            }
        }

        private static void Register(Graphic graphic)
        {
            Hook();
            if (!_dirty.Contains(graphic))
            {
                _dirty.Add(graphic);
            }
        }

        private static void RebuildAll()
        {
            foreach (Canvas c in Canvas.live.ToArray())
            {
                c.Place();
            }
            Graphic[] dirty = _dirty.ToArray();
            _dirty.Clear();
            foreach (Graphic g in dirty)
            {
                if (g != null && g.IsActive())
                {
                    g.Rebuild();
                }
            }
        }
    }
}
