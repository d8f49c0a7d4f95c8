/*
 * Swaps the sprite on this object's Image or SpriteRenderer to match the current language. Awake
 * subscribes OnRefresh to LocalizationHandler's SwitchlanguageModifiers, caches both renderers,
 * and applies the sprite once. OnDestroy unsubscribes while a handler instance exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SwitchRenderData : MOD_ES3Data
{
    public ELanguageType LanguageType;
    public Sprite ImgSprite;
}

public class UIRenderLocalization : MonoBehaviour,IMOD_ES3Data
{
    public List<SwitchRenderData> SwitchDatas = new List<SwitchRenderData>();

    [HideInInspector]
    public Image ImageRender;

    [HideInInspector]
    public SpriteRenderer spriteRenderer;
    public void Awake()
    {
        Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers += OnRefresh;


        ImageRender = GetComponent<Image>();
        spriteRenderer = GetComponent<SpriteRenderer> ();
        OnRefresh();
    }
    public void OnDestroy()
    {
        if (Singleton<LocalizationHandler>.HasInstance)
        {
            Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers -= OnRefresh;
        }
    }

    public void OnRefresh()
    {
        Sprite TargetSprite = null;

        // A Chinese language selects the SimpleChinese entry, and any other language the English
        // entry. The loop does not break, so with several matches the last one wins.
        for (int i = 0; i < SwitchDatas.Count; i++)
        {
            if (Singleton<LocalizationHandler>.Instance.IsChineseLanguage)
            {
                if (SwitchDatas[i].LanguageType == ELanguageType.SimpleChinese)
                {
                    TargetSprite = SwitchDatas[i].ImgSprite;
                }
            }
            else
            {
                if (SwitchDatas[i].LanguageType == ELanguageType.English)
                {
                    TargetSprite = SwitchDatas[i].ImgSprite;
                }
            }
        }

        // With no matching entry, the current sprite is kept.
        if(TargetSprite != null)
        {
            if (ImageRender != null)
            {
                ImageRender.sprite = TargetSprite;
                // SetNativeSize resizes the Image's RectTransform to the new sprite's pixel size.
                ImageRender.SetNativeSize();
            }
            if(spriteRenderer!=null)
            {
                spriteRenderer.sprite = TargetSprite;
            }
        }

    }
}
