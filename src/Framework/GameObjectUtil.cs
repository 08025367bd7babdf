/*
 * Static helpers for GameObject hierarchies. They set the layer or tag on an object and,
 * optionally, on all its descendants. They fetch a component or add it when it is absent. They
 * also set the sorting layer of every Renderer below an object. The hierarchy helpers walk
 * depth-first by calling themselves on each child.
 */
using UnityEngine;

namespace Framework
{
    public class GameObjectUtil
    {
        /// <summary>
        /// 设置gameObject的Layer
        /// </summary>
        /// <param name="recursive">是否递归设置子节点</param>
        public static void SetLayer(GameObject gameObject, int layer, bool recursive)
        {
            gameObject.layer = layer;
            if (recursive)
            {
                var transform = gameObject.transform;
                // Children are visited last to first; the order has no effect, since each child is
                // only assigned.
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    SetLayer(transform.GetChild(i).gameObject, layer, true);
                }
            }
        }

        /// <summary>
        /// 设置gameObject的Tag
        /// </summary>
        /// <param name="recursive">是否递归设置子节点</param>
        public static void SetTag(GameObject gameObject, string tag, bool recursive)
        {
            // The tag must be defined in the project's tag list; Unity raises an error for an
            // unknown tag.
            gameObject.tag = tag;
            if (recursive)
            {
                var transform = gameObject.transform;
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    SetTag(transform.GetChild(i).gameObject, tag, true);
                }
            }
        }

        /// <summary>
        /// 获取或者增加某个脚本
        /// </summary>
        public static Component AddComponent(GameObject gameObject, System.Type typeOfComponent)
        {
            // An existing component of the type is returned as is, so repeated calls never add a
            // second one.
            Component component = gameObject.GetComponent(typeOfComponent);
            if (component == null)
            {
                component = gameObject.AddComponent(typeOfComponent);
            }
            return component;
        }

        /// <summary>
        /// 设置层级
        /// </summary>
        public static void SetSortingLayer(GameObject gameObject, int layerId)
        {
            // Only descendants are changed. The Renderer on gameObject itself keeps its sorting
            // layer, because the Renderer check runs on each child.
            var transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; ++i)
            {
                var child = transform.GetChild(i);
                var renderer = child.GetComponent<Renderer>();
                if (renderer != null)
                {
                    renderer.sortingLayerID = layerId;
                }
                // This recurses into every child whether or not it has a Renderer, so renderers
                // under a plain parent are still reached.
                SetSortingLayer(child.gameObject, layerId);
            }
        }

    } 

}
