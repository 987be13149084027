/*
 * Serializable visual theme, identified by a tag, holding tunnel material and colors.
 */
using UnityEngine;

[System.Serializable]
public class Theme
{
    public string tag;

    public Material tunnelMaterial;
    public Color color, color2;
    public Color particleColor;
}
