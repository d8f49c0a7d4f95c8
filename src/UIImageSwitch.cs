using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one of a fixed list of sprites on an Image, chosen by index; the sprite order set up on the
/// object is what the callers' indices mean (0 normal, 1 selected, ...).
/// </summary>
public class UIImageSwitch : MonoBehaviour
{
    /// <summary>
    /// The image whose sprite is switched; the Image on this object when none is set.
    /// </summary>
    public Image TargetImage;

    public List<Sprite> Sprites = new List<Sprite>();

    /// <summary>
    /// Index of the sprite last chosen with SetImage.
    /// </summary>
    public int CurIndex;

    private void Awake()
    {
        if (TargetImage == null)
        {
            TargetImage = GetComponent<Image>();
        }
    }

    /// <summary>
    /// Shows the sprite at index; an index outside the list is remembered but changes nothing.
    /// </summary>
    public void SetImage(int index)
    {
        CurIndex = index;
        if (TargetImage == null)
        {
            TargetImage = GetComponent<Image>();
        }
        if (TargetImage != null && Sprites != null && index >= 0 && index < Sprites.Count)
        {
            TargetImage.sprite = Sprites[index];
        }
    }
}
