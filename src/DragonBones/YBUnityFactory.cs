using System;
using System.Collections.Generic;
using Framework;
using UnityEngine;

namespace DragonBones
{
    /// <summary>
    /// The game's DragonBones factory: loads data and atlases, builds armature components on new or
    /// given GameObjects, swaps slot displays, and keeps the UnityDragonBonesData the Lua scripts
    /// loaded so they can be found again by name.
    /// </summary>
    public class YBUnityFactory : BaseFactory
    {
        private static YBUnityFactory _factory;

        private DragonBoneEventDispatcher _soundEventManager;
        private Dictionary<string, UnityDragonBonesData> _mapName2UnityData = new Dictionary<string, UnityDragonBonesData>();
        private Dictionary<DisplayData, Material> _mapDisplay2Material = new Dictionary<DisplayData, Material>();

        public static YBUnityFactory factory
        {
            get
            {
                if (_factory == null)
                {
                    _factory = new YBUnityFactory(null);
                }

                return _factory;
            }
        }

        public IEventDispatcher<EventObject> soundEventManager
        {
            get { return _soundEventManager; }
        }

        public YBUnityFactory(DataParser dataParser = null) : base(dataParser)
        {
        }

        /// <summary>
        /// Sound events of every armature are sent to a dispatcher on the given GameObject.
        /// </summary>
        public void Init(GameObject gameObject)
        {
            _soundEventManager = gameObject.GetComponent<DragonBoneEventDispatcher>();
            if (_soundEventManager == null)
            {
                _soundEventManager = gameObject.AddComponent<DragonBoneEventDispatcher>();
            }
        }

        /// <summary>
        /// Builds on the given GameObject, or on a new one named after the armature. Null when the
        /// armature is not in the loaded data.
        /// </summary>
        public UnityArmatureComponent BuildArmatureComponent(string armatureName, string dragonBonesName = "", string skinName = "", string textureAtlasName = "", GameObject gameObject = null, bool isUGUI = false)
        {
            var armature = BuildArmature(armatureName, dragonBonesName, skinName, textureAtlasName);
            if (armature == null)
            {
                return null;
            }

            if (gameObject == null)
            {
                gameObject = CreateGameObject(armatureName, isUGUI);
            }

            return BuildComponent(armature, gameObject, textureAtlasName, isUGUI);
        }

        /// <summary>
        /// Builds on a new GameObject placed under the given one.
        /// </summary>
        public UnityArmatureComponent BuildChildArmatureComponent(string armatureName, string dragonBonesName = "", string skinName = "", string textureAtlasName = "", GameObject gameObject = null, bool isUGUI = false)
        {
            var armature = BuildArmature(armatureName, dragonBonesName, skinName, textureAtlasName);
            if (armature == null)
            {
                return null;
            }

            var child = CreateGameObject(armatureName, isUGUI);
            if (gameObject != null)
            {
                child.transform.SetParent(gameObject.transform, false);
            }

            return BuildComponent(armature, child, textureAtlasName, isUGUI);
        }

        public GameObject GetTextureDisplay(string textureName, string textureAtlasName = null)
        {
            foreach (var pair in _textureAtlasDataMap)
            {
                if (!string.IsNullOrEmpty(textureAtlasName) && pair.Key != textureAtlasName)
                {
                    continue;
                }

                foreach (var textureAtlasData in pair.Value)
                {
                    if (textureAtlasData.textureNames.Contains(textureName))
                    {
                        return new GameObject(textureName);
                    }
                }
            }

            return null;
        }

        public Material GenerateMaterial(string textureName, Texture texture, bool isUGUI = false)
        {
            var material = new Material(Shader.Find(isUGUI ? "UI/Default" : "Sprites/Default"));
            material.name = textureName + "_Mat";
            material.mainTexture = texture;
            return material;
        }

        public override void Clear(bool disposeData = true)
        {
            base.Clear(disposeData);
            _mapName2UnityData.Clear();
        }

        /// <summary>
        /// Data already loaded under the same name is returned as it is.
        /// </summary>
        public DragonBonesData LoadDataSync(UnityDragonBonesData data, bool isUGUI = false, float armatureScale = 0.01f, float texScale = 1.0f)
        {
            var dragonBonesData = GetDragonBonesData(data.dataName);
            if (dragonBonesData != null)
            {
                return dragonBonesData;
            }

            dragonBonesData = LoadDragonBonesData(data.dragonBonesJSON, data.dataName, armatureScale);
            if (dragonBonesData != null && data.textureAtlas != null)
            {
                foreach (var textureAtlas in data.textureAtlas)
                {
                    LoadTextureAtlasData(textureAtlas, data.dataName, texScale, isUGUI);
                }
            }

            return dragonBonesData;
        }

        /// <summary>
        /// Loads on the next frame and hands the data to the callback.
        /// </summary>
        public void LoadDataAsync(UnityDragonBonesData data, Action<DragonBonesData> callback, bool isUGUI = false, float armatureScale = 0.01f, float texScale = 1.0f)
        {
            Scheduler.instance.AddFrameListener(1, (deltaTime) =>
            {
                callback(LoadDataSync(data, isUGUI, armatureScale, texScale));
            }, 1);
        }

        public DragonBonesData LoadDragonBonesData(string dragonBonesJSON, string name = "", float scale = 0.01f)
        {
            var dragonBonesData = GetDragonBonesData(name);
            if (dragonBonesData != null)
            {
                return dragonBonesData;
            }

            return ParseDragonBonesData(dragonBonesJSON, name, scale);
        }

        public DragonBonesData LoadDragonBonesData(TextAsset dragonBonesJSON, string name = "", float scale = 0.01f)
        {
            return LoadDragonBonesData(dragonBonesJSON.text, name, scale);
        }

        public UnityTextureAtlasData LoadTextureAtlasData(string textureAtlasJSON, string name = "", float scale = 1.0f, bool isUGUI = false)
        {
            return ParseTextureAtlasData(textureAtlasJSON, name, scale);
        }

        /// <summary>
        /// The atlas draws with the material it carries, or with one made from its texture; the
        /// made one is kept on the atlas for the next load.
        /// </summary>
        public UnityTextureAtlasData LoadTextureAtlasData(UnityDragonBonesData.TextureAtlas textureAtlas, string name = "", float scale = 1.0f, bool isUGUI = false)
        {
            var textureAtlasData = LoadTextureAtlasData(textureAtlas.textureAtlasJSON.text, name, scale, isUGUI);
            if (textureAtlas.material == null && textureAtlas.texture != null)
            {
                textureAtlas.material = GenerateMaterial(textureAtlasData.name, textureAtlas.texture, false);
            }

            textureAtlasData.texture = textureAtlas.material;
            if (isUGUI)
            {
                if (textureAtlas.uiMaterial == null && textureAtlas.texture != null)
                {
                    textureAtlas.uiMaterial = GenerateMaterial(textureAtlasData.name, textureAtlas.texture, true);
                }

                textureAtlasData.uiTexture = textureAtlas.uiMaterial;
            }

            return textureAtlasData;
        }

        /// <summary>
        /// Points every slot at the materials of the atlases loaded now, e.g. after they were loaded
        /// again.
        /// </summary>
        public void RefreshAllTextureAtlas(UnityArmatureComponent armatureComponent)
        {
            foreach (var slot in armatureComponent.armature.GetSlots())
            {
                RefreshSlotDisplay(slot, armatureComponent.armature.armatureData.parent.name);
            }
        }

        /// <summary>
        /// A negative index replaces the display now shown.
        /// </summary>
        public void ReplaceDisplay(Slot slot, DisplayData displayData, int displayIndex = -1)
        {
            slot.ReplaceDisplayData(displayData, displayIndex);
            RefreshSlotDisplay(slot, slot.armature.armatureData.parent.name);
        }

        /// <summary>
        /// Shows on the slot the named display of a slot of the loaded data; false when the data,
        /// armature, slot or display is not there.
        /// </summary>
        public bool ReplaceSlotDisplay(string dragonBonesName, string armatureName, string slotName, string displayName, Slot slot, int displayIndex = -1)
        {
            var dragonBonesData = GetDragonBonesData(dragonBonesName);
            var armatureData = dragonBonesData != null ? dragonBonesData.GetArmature(armatureName) : null;
            var displays = armatureData != null ? armatureData.GetDisplays(null, slotName) : null;
            var displayData = displays != null ? displays.Find(display => display.name == displayName) : null;
            if (displayData == null)
            {
                return false;
            }

            ReplaceDisplay(slot, displayData, displayIndex);
            return true;
        }

        /// <summary>
        /// Shows the texture on the slot under the display's name, drawn with the given material or
        /// with one made from the texture.
        /// </summary>
        public void ReplaceSlotDisplay(string dragonBonesName, string armatureName, string slotName, string displayName, Slot slot, Texture2D texture, Material material, bool isUGUI = false, int displayIndex = -1)
        {
            var displayData = new DisplayData();
            displayData.name = displayName;
            displayData.path = texture.name;
            _mapDisplay2Material[displayData] = material != null ? material : GenerateMaterial(texture.name, texture, isUGUI);
            ReplaceDisplay(slot, displayData, displayIndex);
        }

        public UnityDragonBonesData GetCacheUnityDragonBonesData(string name)
        {
            UnityDragonBonesData data;
            _mapName2UnityData.TryGetValue(name, out data);
            return data;
        }

        public void AddCacheUnityDragonBonesData(UnityDragonBonesData data)
        {
            _mapName2UnityData[data.dataName] = data;
        }

        private static GameObject CreateGameObject(string name, bool isUGUI)
        {
            return isUGUI ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        }

        private UnityArmatureComponent BuildComponent(Armature armature, GameObject gameObject, string textureAtlasName, bool isUGUI)
        {
            var armatureComponent = gameObject.GetComponent<UnityArmatureComponent>();
            if (armatureComponent == null)
            {
                armatureComponent = gameObject.AddComponent<UnityArmatureComponent>();
            }

            armatureComponent.DBInit(armature);
            string atlasName = string.IsNullOrEmpty(textureAtlasName) ? armature.armatureData.parent.name : textureAtlasName;
            foreach (var slot in armature.GetSlots())
            {
                slot.display = CreateGameObject(slot.name, isUGUI);
                slot.display.transform.SetParent(gameObject.transform, false);
                RefreshSlotDisplay(slot, atlasName);
            }

            return armatureComponent;
        }

        /// <summary>
        /// A display made from a texture keeps its own material; any other takes the material of the
        /// atlas holding its texture, the UI one for slots under a RectTransform.
        /// </summary>
        private void RefreshSlotDisplay(Slot slot, string atlasName)
        {
            var displayData = slot.displayData;
            Material material = null;
            if (displayData != null && !_mapDisplay2Material.TryGetValue(displayData, out material))
            {
                bool isUGUI = slot.display.transform is RectTransform;
                var textureAtlasDatas = GetTextureAtlasData(atlasName);
                var textureAtlasData = textureAtlasDatas != null ? textureAtlasDatas.Find(atlas => atlas.textureNames.Contains(displayData.path)) : null;
                if (textureAtlasData != null)
                {
                    material = isUGUI ? textureAtlasData.uiTexture : textureAtlasData.texture;
                }
            }

            slot.material = material;
        }
    }
}
