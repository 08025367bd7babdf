// Stand-in for the DragonBones runtime (DragonBones.DataParser): reads a DragonBones skeleton JSON
// and a texture atlas JSON as far as names go.
using System.Collections.Generic;
using System.Text.Json;

namespace DragonBones
{
    public class DataParser
    {
        /// <summary>
        /// The scale is ignored here; the runtime's parser scales the parsed positions and sizes by
        /// it.
        /// </summary>
        public virtual DragonBonesData ParseDragonBonesData(string rawData, float scale)
        {
            using (var document = JsonDocument.Parse(rawData))
            {
                var root = document.RootElement;
                var data = new DragonBonesData();
                data.name = GetString(root, "name", "");
                data.frameRate = (uint)GetInt(root, "frameRate", 24);
                foreach (var armatureObject in GetArray(root, "armature"))
                {
                    var armatureData = ParseArmature(armatureObject, data);
                    data.armatureNames.Add(armatureData.name);
                    data.armatures[armatureData.name] = armatureData;
                }

                return data;
            }
        }

        /// <summary>
        /// Only the atlas name and sub-texture names are read, and the scale is ignored. The
        /// runtime's parser also reads the atlas size, its image path and each sub-texture's
        /// region.
        /// </summary>
        public virtual void ParseTextureAtlasData(string rawData, UnityTextureAtlasData textureAtlasData, float scale)
        {
            using (var document = JsonDocument.Parse(rawData))
            {
                var root = document.RootElement;
                textureAtlasData.name = GetString(root, "name", "");
                foreach (var textureObject in GetArray(root, "SubTexture"))
                {
                    textureAtlasData.textureNames.Add(GetString(textureObject, "name", ""));
                }
            }
        }

        private static ArmatureData ParseArmature(JsonElement armatureObject, DragonBonesData data)
        {
            var armatureData = new ArmatureData();
            armatureData.parent = data;
            armatureData.name = GetString(armatureObject, "name", "");
            armatureData.frameRate = (uint)GetInt(armatureObject, "frameRate", (int)data.frameRate);
            foreach (var slotObject in GetArray(armatureObject, "slot"))
            {
                armatureData.slotNames.Add(GetString(slotObject, "name", ""));
            }

            foreach (var skinObject in GetArray(armatureObject, "skin"))
            {
                var skin = new Dictionary<string, List<DisplayData>>();
                foreach (var skinSlotObject in GetArray(skinObject, "slot"))
                {
                    var displays = new List<DisplayData>();
                    foreach (var displayObject in GetArray(skinSlotObject, "display"))
                    {
                        var displayData = new DisplayData();
                        displayData.name = GetString(displayObject, "name", "");
                        displayData.path = GetString(displayObject, "path", displayData.name);
                        displays.Add(displayData);
                    }

                    skin[GetString(skinSlotObject, "name", "")] = displays;
                }

                string skinName = GetString(skinObject, "name", "");
                armatureData.skins[skinName == "" ? "default" : skinName] = skin;
            }

            foreach (var animationObject in GetArray(armatureObject, "animation"))
            {
                var animationData = new AnimationData();
                animationData.name = GetString(animationObject, "name", "");
                // A duration of 0 stays 0 here, so Animation completes it at once. The runtime's
                // parser raises the frame count to at least 1.
                animationData.frameCount = (uint)GetInt(animationObject, "duration", 1);
                animationData.playTimes = (uint)GetInt(animationObject, "playTimes", 1);
                armatureData.animations[animationData.name] = animationData;
            }

            foreach (var actionObject in GetArray(armatureObject, "defaultActions"))
            {
                armatureData.defaultAnimation = GetString(actionObject, "gotoAndPlay", armatureData.defaultAnimation);
            }

            return armatureData;
        }

        private static string GetString(JsonElement element, string key, string defaultValue)
        {
            JsonElement value;
            return element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
        }

        private static int GetInt(JsonElement element, string key, int defaultValue)
        {
            JsonElement value;
            return element.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.Number ? (int)value.GetDouble() : defaultValue;
        }

        private static JsonElement[] GetArray(JsonElement element, string key)
        {
            JsonElement value;
            if (!element.TryGetProperty(key, out value) || value.ValueKind != JsonValueKind.Array)
            {
                return new JsonElement[0];
            }

            var items = new JsonElement[value.GetArrayLength()];
            int i = 0;
            foreach (var item in value.EnumerateArray())
            {
                items[i++] = item;
            }

            return items;
        }
    }
}
