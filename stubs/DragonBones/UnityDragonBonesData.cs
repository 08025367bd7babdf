// Stand-in for the DragonBones runtime (DragonBones.UnityDragonBonesData, UnityTextureAtlasData):
// a data set's skeleton JSON and texture atlases as the Unity side holds them, and a loaded atlas
// with its texture names and the materials drawing it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DragonBones
{
    [Serializable]
    public class UnityDragonBonesData
    {
        [Serializable]
        public class TextureAtlas
        {
            public TextAsset textureAtlasJSON;
            public Texture2D texture;
            public Material material;
            public Material uiMaterial;
        }

        public string dataName;
        public TextAsset dragonBonesJSON;
        public TextureAtlas[] textureAtlas;
    }

    public class UnityTextureAtlasData
    {
        public string name;
        public readonly List<string> textureNames = new List<string>();
        public Material texture;
        public Material uiTexture;
    }
}
