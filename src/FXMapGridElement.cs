/*
 * One grid cell marker with green, red and outline child sprites. FreshSprite hides all three and
 * then shows only the one matching the tip type, so at most one is ever visible. Awake finds the
 * three children by name.
 */
using DG.Tweening;
using UnityEngine;

public class FXMapGridElement : MonoBehaviour
{
    public SpriteRenderer Sprite_Render_Green;
    public SpriteRenderer Sprite_Render_Red;
    public SpriteRenderer Sprite_Render_OutLine;

    public void FreshSprite(FXMapGridTip.ETipType type)
    {
        this.Sprite_Render_Green.gameObject.SetActive(false);
        this.Sprite_Render_Red.gameObject.SetActive(false);
        this.Sprite_Render_OutLine.gameObject.SetActive(false);
        // A type outside the three listed cases leaves all the sprites hidden.
        switch (type)
        {
            case FXMapGridTip.ETipType.Outline:
                this.Sprite_Render_OutLine.gameObject.SetActive(true);
                break;
            case FXMapGridTip.ETipType.Move:
                this.Sprite_Render_Green.gameObject.SetActive(true);
                break;
            case FXMapGridTip.ETipType.Alert:
                this.Sprite_Render_Red.gameObject.SetActive(true);
                break;
        }
    }

    public void Awake()
    {
        // Each child path must exist in the prefab, or Find returns null.
        this.Sprite_Render_Green = ((Transform)this.gameObject.transform.Find("Sprite_Render_Green")).GetComponent<SpriteRenderer>();
        this.Sprite_Render_Red = ((Transform)this.gameObject.transform.Find("Sprite_Render_Red")).GetComponent<SpriteRenderer>();
        this.Sprite_Render_OutLine = ((Transform)this.gameObject.transform.Find("Sprite_Render_OutLine")).GetComponent<SpriteRenderer>();
    }
}
