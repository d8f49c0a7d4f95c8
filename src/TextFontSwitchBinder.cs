/*
 * Swaps the font of a legacy Text, or if there is none a TextMeshProUGUI, to the variant for the
 * current language. Start records the original size, subscribes to SwitchlanguageModifiers, and
 * switches at once if the font's name changes when the language code is swapped.
 * OnLocalizationChanged builds the new font name, looks it up in MODToolConfig's font lists, and
 * sets the size one below the original for letter languages.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextFontSwitchBinder : MonoBehaviour
{
    private void Start()
    {
        // Text takes precedence everywhere; if both components exist, the TMP one is never
        // touched.
        text = GetComponent<Text>();
        textMeshPro = GetComponent<TextMeshProUGUI>();

        Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers += OnLocalizationChanged;
        var curLanguageCode = Singleton<LocalizationHandler>.Instance.CurrentLanguageCode;

        Font curFont = null;
        if (text != null)
        {
            curFont = text.font;
            // The size is captured once, so repeated switches don't compound. Example: 20 becomes
            // 19 for a letter language and 20 again otherwise.
            orginFontSize = text.fontSize; //存储第一起始大小
        }
        else if(textMeshPro!=null)
        {
            // A TMP asset is matched through the name of its source font file.
            curFont = textMeshPro.font.sourceFontFile;
            orginTextMeshFontSize = textMeshPro.fontSize;
        }

        if (curFont==null)
        {
            return;
        }
        //只有是多语言字体才会实现该功能
        string newFontName = GameHelper.ReplaceLocalizationCode(curFont.name,curLanguageCode);
        // Fonts whose name doesn't change are left alone here, though the subscription above is
        // already in place.
        if (curFont.name != newFontName)
        {
            OnLocalizationChanged();
        }
    }

    private void OnLocalizationChanged() //语言修改后重载字体
    {
        // Errors are logged here rather than thrown to the code raising the event. That includes a
        // null curFont, which fails at curFont.name.
        try
        {
            var curLanguageCode = Singleton<LocalizationHandler>.Instance.CurrentLanguageCode;
            Font curFont = null;
        
            if (text != null)
            {
                curFont = text.font;
            }
            else if(textMeshPro!=null)
            {
                curFont = textMeshPro.font.sourceFontFile;
            }

            // The size is set before the font lookup, so it changes even when no replacement font
            // is found.
            if (Singleton<LocalizationHandler>.Instance.IsLetterLanguage)
            {
                if (text != null)
                {
                    text.fontSize = orginFontSize - 1;
                }
                else if(textMeshPro!=null)
                {
                    textMeshPro.fontSize = orginTextMeshFontSize - 1;
                } 
            }
            else
            {
                if (text != null)
                {
                    text.fontSize = orginFontSize;
                }
                else if(textMeshPro!=null)
                {
                    textMeshPro.fontSize = orginTextMeshFontSize;
                }
            }

            string newFontName = GameHelper.ReplaceLocalizationCode(curFont.name, curLanguageCode);
            if (text != null)
            {
                var replaceFont=  MODToolConfig.Instance.LocalizationFonts.Find((font=> font.name==newFontName));
                if (replaceFont==null)
                {
                    return;
                }
                text.font = replaceFont; 
            }
            else if(textMeshPro!=null)
            {
                // TMP assets are looked up under the font name plus " SDF".
                var TMPFontName = newFontName + " SDF";

                var replaceFont = MODToolConfig.Instance.LocalizationTMPFonts.Find(font=> font.name==TMPFontName);
                if (replaceFont==null)
                {
                    return;
                }
                textMeshPro.font = replaceFont;
            } 
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message+"\n"+e.StackTrace);
        } 
    }

    private void OnDestroy()
    {
        // Unsubscribes only when the handler has an instance, so teardown doesn't call Instance
        // when none exists.
        if (Singleton<LocalizationHandler>.HasInstance)
        {
            Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers -= OnLocalizationChanged;
        }
    }
    
    Text text;
    TextMeshProUGUI textMeshPro;
    private int orginFontSize; 
    private float orginTextMeshFontSize;
}
