Shader "GalmeVia/UI/Opaque"
{
    // Placeholder for the stand-in engine: only the name and properties are read.
    Properties
    {
        _MainTex ("Sprite Texture", 2D) = "white" {}
        _Color ("Tint", Color) = (1,1,1,1)
        [Toggle] _UseGray ("Use Gray", Float) = 0
    }
}
