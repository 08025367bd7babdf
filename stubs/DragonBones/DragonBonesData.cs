// Stand-in for the DragonBones runtime (DragonBones.DragonBonesData, ArmatureData, AnimationData,
// DisplayData): the names read from a DragonBones skeleton JSON — the data, its armatures, their
// slots with the displays of each skin, and their animations with frame count and play times.
using System.Collections.Generic;

namespace DragonBones
{
    public class DragonBonesData
    {
        public string name;
        public uint frameRate;
        public readonly List<string> armatureNames = new List<string>();
        public readonly Dictionary<string, ArmatureData> armatures = new Dictionary<string, ArmatureData>();

        public ArmatureData GetArmature(string armatureName)
        {
            ArmatureData armatureData;
            return armatures.TryGetValue(armatureName, out armatureData) ? armatureData : null;
        }
    }

    public class ArmatureData
    {
        public string name;
        public uint frameRate;
        public string defaultAnimation;
        public DragonBonesData parent;
        public readonly List<string> slotNames = new List<string>();
        public readonly Dictionary<string, Dictionary<string, List<DisplayData>>> skins = new Dictionary<string, Dictionary<string, List<DisplayData>>>();
        public readonly Dictionary<string, AnimationData> animations = new Dictionary<string, AnimationData>();

        /// <summary>
        /// The displays of a slot in the named skin, or in the default skin when no name is given.
        /// </summary>
        public List<DisplayData> GetDisplays(string skinName, string slotName)
        {
            Dictionary<string, List<DisplayData>> skin;
            if (string.IsNullOrEmpty(skinName) || !skins.TryGetValue(skinName, out skin))
            {
                skins.TryGetValue("default", out skin);
            }

            List<DisplayData> displays;
            return skin != null && skin.TryGetValue(slotName, out displays) ? displays : null;
        }
    }

    public class AnimationData
    {
        public string name;
        public uint frameCount;
        public uint playTimes;
    }

    public class DisplayData
    {
        public string name;
        public string path;
    }
}
