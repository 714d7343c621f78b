using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sprites of an image font: chars[d] is the digit d.
/// </summary>
public class ImageNumberFontData : ScriptableObject
{
    public ImageNumberFontChar[] chars = new ImageNumberFontChar[10];

    /// <summary>
    /// One sprite per digit of the text; other characters have none.
    /// </summary>
    public List<Sprite> GetSourceSprite(string text)
    {
        List<Sprite> sprites = new List<Sprite>();
        foreach (char c in text)
        {
            if (c >= '0' && c <= '9')
            {
                sprites.Add(chars[c - '0'].source);
            }
        }
        return sprites;
    }
}
