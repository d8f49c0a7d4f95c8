/*
 * One localization row: a key, an optional characteristic that picks between rows sharing a key,
 * and a list of language and value pairs. The named properties read and write fixed language keys
 * in that list, adding a pair when none exists, and GetValue resolves text through a fallback
 * chain that ends at the first stored value. SheetKey and FolderModel are filled in when a
 * workbook is merged, recording the file and folder mode the row came from.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using UnityEngine;

public class LocalizationSheet : MOD_ES3Data
{
    public string SheetKey;
    
    public EModFolderMode FolderModel;

    public string RemarkInfo;

    /// <summary>
    /// GameHelper.GetTarSheet compares this to choose among rows with the same Key.
    /// </summary>
    public string Characteristic;
    
    [ReadOnly]
    public string Key = string.Empty;

    public List<LanguageKeyValue> Values = new List<LanguageKeyValue>();
    
    [LabelText("中文(默认)")]
    public string Chinese
    {
        get
        {
            // Reads and updates accept both the native and the English spelling, but a new pair is
            // added as "Chinese".
            var value = Values.Find(o => o.LanguageKey == "中文" || o.LanguageKey == "Chinese");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "中文"|| o.LanguageKey == "Chinese");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "Chinese", Value = value });
        }
    }

    [LabelText("英语")]
    public string English
    {
        get
        {
            var value = Values.Find(o => o.LanguageKey == "English");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "English");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "English", Value = value });
        }
    }
    
    [LabelText("繁体中文")]
    public string TraditionalChinese
    {
        get
        {
            var value = Values.Find(o => o.LanguageKey == "TraditionalChinese");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "TraditionalChinese");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "TraditionalChinese", Value = value });
        }
    }

    [LabelText("日语")]
    public string Japanese
    {
        get
        {
            // Uses the hyphen-suffixed Japanese key that GetValue and LocalizationHandler also
            // compare against, not the AI key.
            var value = Values.Find(o => o.LanguageKey == "日本語-Ixbedor");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "日本語-Ixbedor");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "日本語-Ixbedor", Value = value });
        }
    }

    [LabelText("韩语")]
    public string Korean
    {
        get
        {
            // Same pattern with the suffixed Korean key, which GetValue backs with the Korean AI
            // pair.
            var value = Values.Find(o => o.LanguageKey == "한국어-User Developed");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "한국어-User Developed");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "한국어-User Developed", Value = value });
        }
    }

    [LabelText("葡萄牙语")]
    public string Português
    {
        get
        {
            var value = Values.Find(o => o.LanguageKey == "Português-Zalterel");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "Português-Zalterel");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "Português-Zalterel", Value = value });
        }
    }
    
    [LabelText("AI日语翻译")]
    public string JapaneseAI
    {
        get
        {
            var value = Values.Find(o => o.LanguageKey == "日本語-AI");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "日本語-AI");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "日本語-AI", Value = value });
        }
    }

    [LabelText("AI韩语翻译")]
    public string KoreanAI
    {
        get
        {
            var value = Values.Find(o => o.LanguageKey == "한국어-AI");
            return value != null ? value.Value : "";
        }
        set
        {
            var t = Values.Find(o => o.LanguageKey == "한국어-AI");
            if (t != null)
            {
                t.Value = value;
                return;
            }
            Values.Add(new LanguageKeyValue { LanguageKey = "한국어-AI", Value = value });
        }
    }

    /// <summary>
    /// Fallback order: the exact key; for TraditionalChinese the Chinese pair; for the two suffixed
    /// Japanese and Korean keys their AI pair; for any non-Chinese key English; finally the first
    /// pair. A pair that is present but empty counts as missing. Example: TraditionalChinese with
    /// only Chinese "你好" returns "你好", and the suffixed Korean key with only English and Chinese
    /// returns the English text.
    /// </summary>
    public string GetValue(string languageKey)
    {
        string currencyValue = "";
        LanguageKeyValue teValue = Values.Find(o => o.LanguageKey == languageKey);
        //1.直接获取value
        if (teValue != null) { currencyValue = teValue.Value; }
        //2.如果是繁体中文，但取不到则转换简体中文
        if (string.IsNullOrEmpty(currencyValue))
        {
            if (languageKey == "TraditionalChinese")
            {
                // Only the "Chinese" spelling is tried here, not "中文".
                teValue = Values.Find(o => o.LanguageKey == "Chinese");
                if (teValue != null) { currencyValue = teValue.Value; }
            }
        }
        //3.如果是日语或韩语，但取不到则转换AI翻译
        if (string.IsNullOrEmpty(currencyValue))
        {
            if (languageKey == "日本語-Ixbedor")
            {
                teValue = Values.Find(o => o.LanguageKey == "日本語-AI");
                if (teValue != null) { currencyValue = teValue.Value; }
            }
            if (languageKey == "한국어-User Developed")
            {
                teValue = Values.Find(o => o.LanguageKey == "한국어-AI");
                if (teValue != null) { currencyValue = teValue.Value; }
            }
        }
        //4. 如果取不到且不是中文则取英文
        if (string.IsNullOrEmpty(currencyValue))
        {
            // Requests for Chinese skip English and go straight to the first stored pair.
            if (languageKey != "中文" && languageKey != "Chinese")
            {
                teValue = Values.Find(o => o.LanguageKey == "English");
                if (teValue != null) { currencyValue = teValue.Value; }
            }
        }
        if (string.IsNullOrEmpty(currencyValue))
        {
            currencyValue = GetDefaultValue();
        }
        return currencyValue;
    }

    /// <summary>
    /// The first pair in list order; an empty list gives an empty string.
    /// </summary>
    public string GetDefaultValue()
    {
        var defaultTe = Values.FirstOrDefault();
        if (defaultTe == null)
        {
            return "";
        }
        return defaultTe.Value;
    }

    /// <summary>
    /// One language column of a row: Value holds the text for LanguageKey.
    /// </summary>
    public class LanguageKeyValue : MOD_ES3Data
    {
        [LabelText("语言标识")]
        public string LanguageKey;

        [LabelText("中文")]
        public string Value;
    }
}
