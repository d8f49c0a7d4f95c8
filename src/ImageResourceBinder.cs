/*
 * Loads a sprite through TextureResource and puts it on the Image and/or SpriteRenderer of the
 * same GameObject. When IsLocalizedImage is set, Awake subscribes to the localization handler's
 * LanguageModifiers and OnDestroy unsubscribes. Each notification loads the variant for every
 * language code not yet cached, then shows the variant for the current code. Other images are
 * loaded once in Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

 

public class ImageResourceBinder : MOD_MonoBehaviour
{
    //图片资源
    public TextureResourceReference TextureResource = new TextureResourceReference();
    /// <summary>
    /// Sprites by language code. Entries are only added, so each code's variant is fetched at most
    /// once per component.
    /// </summary>
    private Dictionary<string, Sprite> _languageSprites = new Dictionary<string, Sprite>();
    
    //对于多语言图片的支持
    public bool IsLocalizedImage=false; 

    private Image _imageComponent;
    private SpriteRenderer _spriteRenderer; 
    
    private async void Awake()
    {
        _imageComponent = gameObject.GetComponent<Image>();
        _spriteRenderer = GetComponent<SpriteRenderer>();

        if (IsLocalizedImage)
        {
            Singleton<LocalizationHandler>.Instance.LanguageModifiers += UpdateLocalizedImage;
            // Called once directly so the current language is shown without waiting for a change
            // notification.
            UpdateLocalizedImage(); 
        }
        else
        {
            await TextureResource.GetRes((o) => { _SetSprite(o as Sprite); }); 
        }
    }

    private void OnDestroy()
    {
        if (IsLocalizedImage)
        {
            Singleton<LocalizationHandler>.Instance.LanguageModifiers -= UpdateLocalizedImage;
        }
    }

    /// <summary>
    /// Either component may be missing. A result that is not a Sprite arrives here as null and is
    /// assigned as is.
    /// </summary>
    void _SetSprite(Sprite sprite)
    {
        if (_imageComponent != null)
        {
            _imageComponent.sprite = sprite;
        }
        if (_spriteRenderer != null)
        {
            _spriteRenderer.sprite = sprite;
        }
    }

    async void UpdateLocalizedImage()
    {
        foreach (var code in Singleton<LocalizationHandler>.Instance.LanguageCodeTypes)
        {
            if (!_languageSprites.ContainsKey(code))
            {
                // The variant key is the base key with its language code swapped. The reference
                // type is kept from TextureResource.
                string localizedPath = GameHelper.ReplaceLocalizationCode(TextureResource.Key, code);
                TextureResourceReference replaceTexture = new TextureResourceReference();
                replaceTexture.ReferenceType = TextureResource.ReferenceType;
                replaceTexture.Key = localizedPath;
                // Codes whose variant fails Check or loads as null are not cached, so they are
                // tried again on the next notification.
                if (replaceTexture.Check())
                {
                    await replaceTexture.GetRes((res) =>
                    {
                        if (res != null)
                        {
                            _languageSprites.Add(code, res as Sprite);
                        }
                    }); 
                } 
            } 
        } 
        var curCode = Singleton<LocalizationHandler>.Instance.CurrentLanguageCode;
        // If the current code has no variant, the sprite already shown stays.
        if (_languageSprites.ContainsKey(curCode))
        {
            _SetSprite( _languageSprites[curCode]);
        }
        
    }
}
