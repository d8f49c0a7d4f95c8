/*
 * Holds the current display language and answers text lookups against the tables loaded into a
 * MODLocalizationData. On initialize it loads the built-in workbooks, rebuilds the language list
 * and a parallel list of short language codes, then restores the language saved in PlayerPrefs or
 * picks Chinese or English from the Steam language. Any later workbook load must be followed by
 * FreshLanguageType so the two lists stay index-aligned. A language switch writes the choice to
 * PlayerPrefs and raises two delegate callbacks so listeners can refresh, and lookups fall back to
 * the key itself when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Steamworks;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class LocalizationHandler : Singleton<LocalizationHandler>
{
    /// <summary>
    /// These defaults apply only until Initialize runs; ChangeLanguege always sets this together
    /// with CurrentLanguageCode.
    /// </summary>
    public string CurrentLanguage = "中文";

    public string CurrentLanguageCode = "zh";

    public string DefaultLanguage;

    /// <summary>
    /// After FreshLanguageType this is the same list instance as Data.Languages, so entries removed
    /// there disappear here too; each index lines up with LanguageCodeTypes.
    /// </summary>
    public List<string> _currentExitLanguageTypes = new List<string>();

    /// <summary>
    /// One code per entry of LanguageTypes at the same index; ChangeLanguege reads it through the
    /// index it finds in LanguageTypes.
    /// </summary>
    public List<string> LanguageCodeTypes = new List<string>();

    public MODLocalizationData Data = new MODLocalizationData();

    public List<string> LanguageTypes
    {
        get
        {
            return _currentExitLanguageTypes;
        }
        set
        {
            _currentExitLanguageTypes = value;
        }
    }

    /// <summary>
    /// Three named keys are excluded first, then any language other than the first loaded one
    /// counts, as does SimpleChinese. Example: with LanguageTypes starting "Chinese", "English",
    /// the value "English" gives true and "Chinese" gives false; an empty list gives false.
    /// </summary>
    public bool IsLetterLanguage
    {
        get
        {
            if (LanguageTypes.Count == 0)
            {
                return false;
            }

            if (CurrentLanguage == "TraditionalChinese")
            {
                return false;
            }
            if (CurrentLanguage == "日本語-Ixbedor")
            {
                return false;
            }
            if (CurrentLanguage == "한국어-User Developed")
            {
                return false;
            }

            if (CurrentLanguage != LanguageTypes[0] || CurrentLanguage == "SimpleChinese")
            {
                return true;
            }

            return false;
        }
    }
    /// <summary>
    /// With no languages loaded this assumes Chinese; otherwise the first loaded language,
    /// SimpleChinese and TraditionalChinese count.
    /// </summary>
    public bool IsChineseLanguage
    {
        get
        {
            if (LanguageTypes.Count == 0)
            {
                return true;
            }
            if (CurrentLanguage == LanguageTypes[0] || CurrentLanguage == "SimpleChinese" || CurrentLanguage == "TraditionalChinese")
            {
                return true;
            }
            return false;
        }
    }

    #region 生命周期
    /// <summary>
    /// Order matters: workbooks must be loaded before FreshLanguageType builds the lists, and the
    /// lists must exist before ChangeLanguege looks up the code index.
    /// </summary>
    protected override void Initialize()
    {
        Data.LoadInterExcel();
        FreshLanguageType();
        // A saved choice wins over the Steam language; a saved value no longer in the list is
        // turned into Chinese inside ChangeLanguege.
        if (PlayerPrefs.HasKey("ELanguageType"))
        {
            string curLanguage = PlayerPrefs.GetString("ELanguageType");
            ChangeLanguege(curLanguage);
            Debug.Log("ChangeLanguege成功:" + curLanguage);
            return;
        }
        _ChangeLanguageBySteamLanguage();
        Debug.Log("_ChangeLanguageBySteamLanguage");
    }

    /// <summary>
    /// Clearing _currentExitLanguageTypes also empties Data.Languages when they share one instance,
    /// before Unstall clears the map.
    /// </summary>
    protected override void Uninitialize()
    {
        _currentExitLanguageTypes.Clear();
        LanguageCodeTypes.Clear();
        Data.Unstall();
    }
    #endregion
    
    //加载ExtraExcel
    public async Task LoadExtraExcel()
    {
        // Refreshes the lists after the external workbooks merge, so newly seen language columns
        // get codes.
        await Data.LoadExternalExcel();
        FreshLanguageType();
    }

    public void FreshRTEExcel()
    {
        // Passes false so files are read straight from the given folder without a mode subfolder
        // appended, tagged as RTE.
        Data.LoadFolderAllExcel(MODHelper.GetCreateAssetPath(CreatorHelper.CreatorMode),EModFolderMode.RTE,false);
        FreshLanguageType();
    }

    /// <summary>
    /// Rebuilds LanguageCodeTypes from scratch on each call. Blank and Remark entries are dropped
    /// first, walking backwards so removals do not shift unvisited indexes. Each name is then cut
    /// at its first hyphen and resolved as a culture name, or else by a whole-word match against
    /// culture names, and the two-letter ISO code is stored. Example: a column "zh-Hans" is cut to
    /// "zh", which GetCultureInfo accepts, giving "zh".
    /// </summary>
    public void FreshLanguageType()
    {
        LanguageTypes = Data.Languages;
        //创建对应项目的LanguageCode
        LanguageCodeTypes.Clear();
        //remark process
        for (int i = Data.Languages.Count - 1; i >= 0; i--)
        {
            var cueLanguageStr = Data.Languages[i];
            if (string.IsNullOrEmpty(cueLanguageStr) || cueLanguageStr == "Remark")
            {
                Data.Languages.Remove(cueLanguageStr);
            }
        }
        for (int i = 0; i < LanguageTypes.Count; i++)
        {
            var cueLanguageStr = LanguageTypes[i];
            // Keeps only the text before the first hyphen, so "한국어-AI" is looked up as "한국어".
            var cLanguageSplits = cueLanguageStr.Split("-");
            if (cLanguageSplits.Length > 1)
            {
                cueLanguageStr = cLanguageSplits[0];
            }
            CultureInfo languageCode = null;
            // GetCultureInfo throws for names it does not know; the exception is swallowed so the
            // name falls through to the search below.
            try
            {
                languageCode = CultureInfo.GetCultureInfo(cueLanguageStr);
            }
            catch (Exception e)
            {
            }
            
            //匹配语言类型
            if (languageCode == null)
            {
                var allYuZhong = CultureInfo.GetCultures(CultureTypes.AllCultures);
                // The \b word boundaries stop a name from matching inside a longer word in a
                // culture's name.
                Regex regex = new Regex($"\\b{cueLanguageStr}\\b",RegexOptions.IgnoreCase);
                // Takes the first culture whose English, native or display name contains the word,
                // so the result depends on the order GetCultures returns.
                languageCode = allYuZhong.FirstOrDefault(c =>
                    regex.IsMatch(c.EnglishName) || regex.IsMatch(c.NativeName) || regex.IsMatch(c.DisplayName));
            }
            
            if (languageCode != null)
            {
                this.LanguageCodeTypes.Add(languageCode.TwoLetterISOLanguageName);
            }
            else
            {
                // A name that matches no culture is stored as-is, except TraditionalChinese, which
                // gets its own code.
                if (cueLanguageStr == "TraditionalChinese")
                {
                    this.LanguageCodeTypes.Add("zhTW");
                }
                else
                {
                    this.LanguageCodeTypes.Add(cueLanguageStr);
                }
            }
        }
    }
    
    /// <summary>
    /// Records the chosen fallback language before applying it.
    /// </summary>
    public void SetDefaultLanguege(string setLanguage)
    {
        DefaultLanguage = setLanguage;
        ChangeLanguege(setLanguage);
    }
    
    /// <summary>
    /// An unknown name is replaced by Chinese with code zh, and that replacement is what gets
    /// saved, so a stale saved value is overwritten. SwitchlanguageModifiers fires before
    /// LanguageModifiers.
    /// </summary>
    public void ChangeLanguege(string setLanguage)
    {
        int index = LanguageTypes.IndexOf(setLanguage);
        if (index == -1)
        {
            setLanguage = "Chinese";
            CurrentLanguageCode = "zh";
        }
        else
        {
            CurrentLanguageCode = LanguageCodeTypes[index];
        }

        PlayerPrefs.SetString("ELanguageType", setLanguage);
        CurrentLanguage = setLanguage;
        SwitchlanguageModifiers?.Invoke();
        LanguageModifiers?.Invoke();
    }
    /// <summary>
    /// Tries the Steam UI language, then the current game language if that call throws, and assumes
    /// schinese if both throw; either Chinese variant maps to Chinese and anything else maps to
    /// English.
    /// </summary>
    private void _ChangeLanguageBySteamLanguage()
    {
        string curGameLanguage = string.Empty;
        bool isBreakdown = false;
        try
        {
            curGameLanguage = SteamUtils.GetSteamUILanguage();
        }
        catch (Exception e)
        {
            isBreakdown = true;
            Debug.LogError("读取语言异常： " + e.Message + "\n" + e.StackTrace);
        }
        
        if(isBreakdown == true)
        {
            try
            {
                isBreakdown = false;
                curGameLanguage = SteamApps.GetCurrentGameLanguage();
            }
            catch (Exception e)
            {
                isBreakdown = true;
                Debug.LogError("切换读取方式任然读取语言异常： " + e.Message + "\n" + e.StackTrace);
            }
        }

        if(isBreakdown)
        {
            curGameLanguage = "schinese";
        }
        GameHelper.MyDebug("curGameLanguage:" + curGameLanguage);
        if (curGameLanguage == "schinese" || curGameLanguage == "tchinese")
        {
            SetDefaultLanguege("Chinese");
        }
        else
        {
            SetDefaultLanguege("English");
        }
    }
    /// <summary>
    /// Same mapping as the Steam path, but driven by Unity's system language.
    /// </summary>
    private void _ChangeLanguageBySystemLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.Chinese ||Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.ChineseSimplified)
        {
            SetDefaultLanguege("Chinese");
        }
        else
        {
            SetDefaultLanguege("English");
        }
    }

    #region 对外接口
    /// <summary>
    /// Tests only whether the key exists in the merged map, whatever the language or
    /// characteristic.
    /// </summary>
    public bool HasKey(string key)
    {
        if(Data.LocalizationMaps.ContainsKey(key))
        {
            return true;
        }
        return false;
    }

    public List<LocalizationSheet> GetSheetValues(string sheetKey)
    {
        return Data.GetSheetValues(sheetKey);
    }

    //获取全局表数据
    public string GetGlobalValue(string key,string characteristic = "")
    {
        // The category argument is not read by GetValue, so this is a plain key lookup in the
        // current language.
        return GetValue(ELocalizationKeyType.Global.ToString(), key, string.Empty,characteristic);
    }

    public string GetAttrValue(string key)
    {
        return GetValue(key, "");
    }
    
    //获取对应表数据
    public string GetValue(string key,string characteristic = "")
    {
        return GetValue(null, key, string.Empty,characteristic);
    }

    /// <summary>
    /// Runs only while TraditionalChinese is current. It finds the first row whose lookup in that
    /// language contains str, locates str in the row's traditional text, and returns the simplified
    /// text at the same offset and length, so the two texts must line up character for character.
    /// Example: traditional "甲乙丙" with str "乙" at index 1 returns the simplified character at index
    /// 1. When nothing fits, str comes back unchanged.
    /// </summary>
    public string GetTraditionalChineseToSimplified(string str)
    {
        if (CurrentLanguage != "TraditionalChinese")
        {
            return str;
        }

        foreach (var te in Data.LocalizationMaps)
        {
            for (int i = 0; i < te.Value.Count; i++)
            {
                var locDatas = te.Value[i];
                if (locDatas.GetValue(CurrentLanguage).Contains(str))
                {
                    var traditionalStr = locDatas.TraditionalChinese;
                    var simplifiedStr = locDatas.Chinese;
                    int startIndex = traditionalStr.IndexOf(str);

                    // 确保开始索引有效
                    if (startIndex != -1)
                    {
                        int subInt = str.Length;
                        if (startIndex + subInt <= simplifiedStr.Length)
                        {
                            return simplifiedStr.Substring(startIndex, subInt);
                        }
                    }
                }
            }
        }
        
        return str;
    }
    
    // 指定特定语言获取数据
    public string GetSpecLanguageValue(string key,string languageStr)
    {
        // An explicit language bypasses CurrentLanguage, though the row's fallback chain still
        // applies.
        return GetValue(null, key, languageStr);
    }

    /// <summary>
    /// An empty key gives an empty string; a key with no rows, or with no row matching the
    /// characteristic, returns the key itself. A found row applies its own language fallback chain.
    /// </summary>
    public string GetValue(string categorie,string key, string languageStr = "",string characteristic = "")
    {
        if (string.IsNullOrEmpty(key)) return "";

        var sheetList = Data.GetSheetData(key);
        var tarSheet = GameHelper.GetTarSheet(characteristic, sheetList);
        if (tarSheet!= null)
        {
            if (string.IsNullOrEmpty(languageStr))
            {
                return tarSheet.GetValue(CurrentLanguage);
            }
            return tarSheet.GetValue(languageStr);
        }
        return key;
    }
    #endregion
    
    /// <summary>
    /// Invoked first on every language change.
    /// </summary>
    public delegate void SwitchlanguageModifier();
    public SwitchlanguageModifier SwitchlanguageModifiers = null;

    /// <summary>
    /// Invoked second, after SwitchlanguageModifiers.
    /// </summary>
    public delegate void LanguageChangeModifier();
    public LanguageChangeModifier LanguageModifiers = null;
}
