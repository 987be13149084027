using UnityEngine;

/// <summary>
/// One custom ad: the image the panel shows and the link its play button opens.
/// </summary>
[System.Serializable]
public class AdPair
{
    public Sprite adImage;
    public string adPath;
}
