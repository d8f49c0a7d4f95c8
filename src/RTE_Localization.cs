/*
 * Connects the editor localization to LocalizationHandler by registering itself as the fallback
 * ILocalization and answering each GetString lookup from the handler. On a language switch, it
 * passes the previous and new language names to the base class and caches the new one for the next
 * switch. The subscription made in Awake is removed in OnDestroy. GenLocalExcel writes the loaded
 * id-to-string table into the editor key spreadsheet as English values.
 */
using System.Collections.Generic;
using Battlehub;
using Battlehub.RTCommon;
using Sirenix.OdinInspector;

public class RTE_Localization : Battlehub.Localization
{
    private string _cacheLanguage;
    override public void Awake()
    {
        IOC.RegisterFallback<ILocalization>(this);
        // The language is cached so that OnSwitchlanguage can pass both the old and the new
        // language to OnLocaleChanged.
        _cacheLanguage = LocalizationHandler.Instance.CurrentLanguage;
        LocalizationHandler.Instance.SwitchlanguageModifiers += OnSwitchlanguage;
    }

    public override void OnDestroy()
    {
        IOC.UnregisterFallback<ILocalization>(this);
        LocalizationHandler.Instance.SwitchlanguageModifiers -= OnSwitchlanguage;
    }

    public void OnSwitchlanguage()
    {
        string currentLanguage = LocalizationHandler.Instance.CurrentLanguage;
        base.OnLocaleChanged(_cacheLanguage, currentLanguage);
        _cacheLanguage = currentLanguage;
    }

    [Button]
    public void GenLocalExcel()
    {
        base.LoadResources();
        EModFolderMode mode = EModFolderMode.RTE;
        string rootMode = "Editor";
        string keysavepath = LocalizationHelper.GetKeySavePath(rootMode, mode);
        List<LocalizationSheet> excelSs = ExcelManager.LoadExcelFileLocalization(keysavepath);
        foreach (var item in m_idToString)
        {
            var tarkey = item.Key;
            var tarVal = item.Value;
            var tarLanguage = "English";
            // Rows with a matching key are updated in place, and a missing English entry is
            // appended. Keys not yet in the sheet become new rows, and the whole list is then
            // saved back.
            var findOne = excelSs.Find(o => { return o.Key == tarkey; });
            if (findOne != null)
            {
                var findvalue = findOne.Values.Find(o => { return o.LanguageKey == tarLanguage; });
                if (findvalue != null)
                {
                    findvalue.Value = tarVal;
                }
                else
                {
                    findOne.Values.Add(new LocalizationSheet.LanguageKeyValue() { LanguageKey = GameHelper.FinalLanguageKey(tarLanguage), Value = tarVal });
                }
            }
            else
            {
                findOne = new LocalizationSheet();
                findOne.Key = tarkey;
                findOne.Values.Add(new LocalizationSheet.LanguageKeyValue() { LanguageKey = tarLanguage, Value = tarVal });
                excelSs.Add(findOne);
            }
        }
        ExcelManager.SaveLocalization(excelSs, keysavepath, rootMode);
    }

    public override string GetString(string key)
    {
        return LocalizationHandler.Instance.GetValue(key);
    }

}
