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
    // The sprite's rectangle in the atlas texture, and the transparent border trimmed around it.
    public int x;
    public int y;
    public int width;
    public int height;
    public int paddingLeft;
    public int paddingRight;
    public int paddingTop;
    public int paddingBottom;
}
