/*
 * Creates UILayer objects from integer layer ids. CreateUILayer uses the same id to look up both a
 * display name and a creator delegate. The id must therefore be a valid index into UILayerNames
 * and a key in MapType2creator. Every id currently maps to BaseUILayerCreator, which builds a
 * plain UILayer under the given root.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class UILayerFcatory
    {
        public delegate UILayer UILayerCreator(string name, RectTransform root);

        public readonly static Dictionary<int, UILayerCreator> MapType2creator = new Dictionary<int, UILayerCreator>() {
            { UILayerName.SceneMovie, BaseUILayerCreator },
            { UILayerName.Base, BaseUILayerCreator },
            { UILayerName.View, BaseUILayerCreator },
            { UILayerName.Top, BaseUILayerCreator },
            { UILayerName.Tips, BaseUILayerCreator },
            { UILayerName.Mask, BaseUILayerCreator },
            { UILayerName.Warn, BaseUILayerCreator }
        };

        /// <summary>
        /// This array is indexed by layer id, so its order must match the UILayerName constants,
        /// SceneMovie = 0 through Warn = 6.
        /// </summary>
        public readonly static string[] UILayerNames = new string[] {
            "SceneMovie",
            "Base",
            "View",
            "Top",
            "Tips",
            "Mask",
            "Warn"
        };

        public static UILayer CreateUILayer(int layerName, RectTransform root)
        {
            var name = GetDesc(layerName);
            // An id with no entry in the map throws KeyNotFoundException.
            return MapType2creator[layerName].Invoke(name, root);
        }

        public static string GetDesc(int layerName)
        {
            // An id outside 0..6 throws IndexOutOfRangeException.
            return UILayerNames[layerName];
        }

        private static UILayer BaseUILayerCreator(string name, RectTransform root)
        {
            return new UILayer(name, root);
        }
    }
}
