// Stand-in for NGUI's UIAtlas and UISpriteData: the atlas material and its sprites, found by name.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    public Material spriteMaterial;
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    /// <summary>The sprite of that name, or null when the atlas has none.</summary>
    public UISpriteData GetSprite(string name)
    {
        foreach (UISpriteData sprite in spriteList)
        {
            if (sprite.name == name) return sprite;
        }
        return null;
    }
}

[Serializable]
public class UISpriteData
{
    public string name;
}
