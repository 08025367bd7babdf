// Stand-in for the DragonBones runtime (DragonBones.BaseFactory): keeps the parsed DragonBones data
// and texture atlases by name and builds armatures from them, with their slots and the displays of
// the chosen skin; a built armature runs on the shared WorldClock and plays its default animation.
using System.Collections.Generic;

namespace DragonBones
{
    public abstract class BaseFactory
    {
        protected readonly DataParser _dataParser;
        protected readonly Dictionary<string, DragonBonesData> _dragonBonesDataMap = new Dictionary<string, DragonBonesData>();
        protected readonly Dictionary<string, List<UnityTextureAtlasData>> _textureAtlasDataMap = new Dictionary<string, List<UnityTextureAtlasData>>();

        public BaseFactory(DataParser dataParser = null)
        {
            _dataParser = dataParser != null ? dataParser : new DataParser();
        }

        public DragonBonesData ParseDragonBonesData(string rawData, string name = null, float scale = 1.0f)
        {
            var dragonBonesData = _dataParser.ParseDragonBonesData(rawData, scale);
            AddDragonBonesData(dragonBonesData, name);
            return dragonBonesData;
        }

        public UnityTextureAtlasData ParseTextureAtlasData(string rawData, string name = null, float scale = 1.0f)
        {
            var textureAtlasData = new UnityTextureAtlasData();
            _dataParser.ParseTextureAtlasData(rawData, textureAtlasData, scale);
            AddTextureAtlasData(textureAtlasData, name);
            return textureAtlasData;
        }

        public DragonBonesData GetDragonBonesData(string name)
        {
            DragonBonesData dragonBonesData;
            return name != null && _dragonBonesDataMap.TryGetValue(name, out dragonBonesData) ? dragonBonesData : null;
        }

        public void AddDragonBonesData(DragonBonesData data, string name = null)
        {
            // A repeated name replaces the stored data here. The runtime's factory keeps the first
            // data under a name and asserts when a different one is added.
            _dragonBonesDataMap[string.IsNullOrEmpty(name) ? data.name : name] = data;
        }

        public List<UnityTextureAtlasData> GetTextureAtlasData(string name)
        {
            List<UnityTextureAtlasData> textureAtlasDatas;
            return name != null && _textureAtlasDataMap.TryGetValue(name, out textureAtlasDatas) ? textureAtlasDatas : null;
        }

        public void AddTextureAtlasData(UnityTextureAtlasData data, string name = null)
        {
            name = string.IsNullOrEmpty(name) ? data.name : name;
            List<UnityTextureAtlasData> textureAtlasDatas;
            if (!_textureAtlasDataMap.TryGetValue(name, out textureAtlasDatas))
            {
                textureAtlasDatas = new List<UnityTextureAtlasData>();
                _textureAtlasDataMap[name] = textureAtlasDatas;
            }

            if (!textureAtlasDatas.Contains(data))
            {
                textureAtlasDatas.Add(data);
            }
        }

        /// <summary>
        /// Forgets every data and atlas; with disposeData the atlases also let go of their materials.
        /// </summary>
        public virtual void Clear(bool disposeData = true)
        {
            if (disposeData)
            {
                foreach (var textureAtlasDatas in _textureAtlasDataMap.Values)
                {
                    foreach (var textureAtlasData in textureAtlasDatas)
                    {
                        textureAtlasData.texture = null;
                        textureAtlasData.uiTexture = null;
                    }
                }
            }

            _dragonBonesDataMap.Clear();
            _textureAtlasDataMap.Clear();
        }

        /// <summary>
        /// Builds the named armature of the named data, or of any data when no data name is given;
        /// null when there is no such armature.
        /// </summary>
        public Armature BuildArmature(string armatureName, string dragonBonesName = null, string skinName = null, string textureAtlasName = null)
        {
            ArmatureData armatureData = null;
            foreach (var pair in _dragonBonesDataMap)
            {
                if (string.IsNullOrEmpty(dragonBonesName) || pair.Key == dragonBonesName)
                {
                    armatureData = pair.Value.GetArmature(armatureName);
                    if (armatureData != null)
                    {
                        break;
                    }
                }
            }

            if (armatureData == null)
            {
                return null;
            }

            // Only slots are built here. The runtime's factory also builds the bones and
            // constraints and sets the starting pose.
            var armature = new Armature(armatureData);
            foreach (var slotName in armatureData.slotNames)
            {
                var slot = new Slot();
                slot.name = slotName;
                var displays = armatureData.GetDisplays(skinName, slotName);
                if (displays != null)
                {
                    slot.displayDatas.AddRange(displays);
                }

                armature.AddSlot(slot);
            }

            WorldClock.clock.Add(armature);
            armature.animation.Play();
            return armature;
        }
    }
}
