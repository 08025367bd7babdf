/*
 * Shared static scratch values: vector, colour and colour-block slots, one list per timeline cache
 * record type, and an integer set. Any caller may overwrite them, and nothing here clears or
 * guards them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Core
{
    public class GlobalCache
    {
        public static Vector2 Vector2 = Vector2.zero;
        public static Vector3 Vector3 = Vector3.zero;
        public static Color Color = Color.black;
        public static ColorBlock ColorBlock = new ColorBlock();
        public static List<CacheBoneTimeline> ListCacheBoneTimelines = new List<CacheBoneTimeline>();
        public static List<CacheSlotTimeline> ListCacheSlotTimelines = new List<CacheSlotTimeline>();
        public static List<CacheConstraintTimeline> ListCacheConstraintTimelines = new List<CacheConstraintTimeline>();
        public static HashSet<int> IntHashSet = new HashSet<int>();
    }
}
