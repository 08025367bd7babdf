/*
 * Lazily creates and caches one shared Material per UI shader: gray, ETC1 gray, pure color, ETC1
 * pure color, opaque, premultiplied and additive. Each property builds its material from
 * YShaderUtils.Find on first read and returns the same instance after that. Every Graphic given
 * one of these materials therefore shares it, and editing it changes all of them. GetMaterial maps
 * the enum to five of the properties. Clear destroys cached materials and nulls their fields, so
 * the next read builds a new instance.
 */
using UnityEngine;
 
namespace Framework
{
    public class UIMaterialCache
    {
        private static Material _grayMaterial;
        private static Material _etc1GrayMaterial;
        private static Material _opaqueMaterial;
        private static Material _premultipliedMaterial;
        private static Material _additiveMaterial;

        private static Material _pureColorMaterial;
        private static Material _etc1PureColorMaterial;

        /// <summary>
        /// OPAQUE is also what GetMaterial returns for any value without its own case.
        /// </summary>
        public enum UIMaterialType
        {
            GRAY,
            ETC1GRAY,
            OPAQUE,
            PREMULTIPLIED,
            ADDITIVE
        }

        public static Material grayMaterial
        {
            get
            {
                // Unity overloads == for objects, so a material that has been destroyed also tests
                // as null here and is rebuilt.
                if (_grayMaterial == null)
                {
                    _grayMaterial = new Material(YShaderUtils.Find("GalmeVia/UI/Default Gray"));
                }
                return _grayMaterial;
            }
        }


        public static Material etc1GrayMaterial
        {
            get
            {
                if (_etc1GrayMaterial == null)
                {
                    _etc1GrayMaterial = new Material(YShaderUtils.Find("GalmeVia/UI/DefaultETC1Gray"));
                }
                return _etc1GrayMaterial;
            }
        }

        /// <summary>
        /// UIPureColor uses this material and its ETC1 counterpart, swapping them in for the
        /// default UI materials.
        /// </summary>
        public static Material pureColorMaterial
        {
            get
            {
                if (_pureColorMaterial == null)
                {
                    _pureColorMaterial = new Material(YShaderUtils.Find("GalmeVia/UI/PureColor"));
                }
                return _pureColorMaterial;
            }
        }

        public static Material etc1PureColorMaterial
        {
            get
            {
                if (_etc1PureColorMaterial == null)
                {
                    _etc1PureColorMaterial = new Material(YShaderUtils.Find("GalmeVia/UI/PureColorETC"));
                }
                return _etc1PureColorMaterial;
            }
        }

        public static Material opaqueMaterial
        {
            get
            {
                if (_opaqueMaterial == null)
                {
                    _opaqueMaterial = new Material(YShaderUtils.Find("GalmeVia/UI/Opaque"));
                }
                return _opaqueMaterial;
            }
        }

        public static Material premultipliedMaterial
        {
            get
            {
                if (_premultipliedMaterial == null)
                {
                    _premultipliedMaterial = new Material(YShaderUtils.Find("GalmeVia/UI/Premultiplied"));
                }
                return _premultipliedMaterial;
            }
        }

        public static Material additiveMaterial
        {
            get
            {
                if (_additiveMaterial == null)
                {
                    _additiveMaterial = new Material(YShaderUtils.Find("GalmeVia/UI/Additive"));
                }
                return _additiveMaterial;
            }
        }

        /// <summary>
        /// The pure-color materials have no enum value; read them through their properties.
        /// </summary>
        public static Material GetMaterial(UIMaterialType type)
        {
            switch (type)
            {
                case UIMaterialType.GRAY:
                    return UIMaterialCache.grayMaterial;
                case UIMaterialType.ETC1GRAY:
                    return UIMaterialCache.etc1GrayMaterial;
                case UIMaterialType.PREMULTIPLIED:
                    return UIMaterialCache.premultipliedMaterial;
                case UIMaterialType.ADDITIVE:
                    return UIMaterialCache.additiveMaterial;
                // This covers OPAQUE and any other value, including an int cast to the enum that
                // is out of range.
                default:
                    return UIMaterialCache.opaqueMaterial;
            }
        }

        /// <summary>
        /// Destroy takes effect at the end of the frame, but the fields are nulled now, so a read
        /// later in the same frame builds a new material.
        /// </summary>
        public static void Clear()
        {
            // Clear handles five of the seven cached materials; _pureColorMaterial and
            // _etc1PureColorMaterial keep their instances across it.
            if (_grayMaterial != null)
            {
                GameObject.Destroy(_grayMaterial);
                _grayMaterial = null;
            }

            if (_etc1GrayMaterial != null)
            {
                GameObject.Destroy(_etc1GrayMaterial);
                _etc1GrayMaterial = null;
            }

            if (_opaqueMaterial != null)
            {
                GameObject.Destroy(_opaqueMaterial);
                _opaqueMaterial = null;
            }

            if (_premultipliedMaterial != null)
            {
                GameObject.Destroy(_premultipliedMaterial);
                _premultipliedMaterial = null;
            }

            if (_additiveMaterial != null)
            {
                GameObject.Destroy(_additiveMaterial);
                _additiveMaterial = null;
            }
        }
    }
}
