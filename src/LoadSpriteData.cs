/*
 * Pairs a string image key with the Sprite loaded for it.
 */
using UnityEngine;

public class LoadSpriteData
{
    public string ImageKey;

    public Sprite TarLoadSpr;
}
