/*
 * Builds the file paths of localization workbooks under the current creator folder and edits
 * single entries in them. Each folder mode maps to a fixed subfolder name and back again. The
 * workbook for a key is named Localization_<key>.xlsx and sits either in a folder named after the
 * key or directly in the mode folder. Saving and deleting load the whole workbook through
 * ExcelManager, change one LocalizationSheet in the list, then write the full list back.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class LocalizationHelper
{
    /// <summary>
    /// The key is used as given only while a creator project manager exists and is not in Run
    /// state; otherwise the key is converted with ToPinYin first.
    /// </summary>
    public static string GetSheetPath(string sheetKey,EModFolderMode mode)
    {
        if (string.IsNullOrEmpty(sheetKey)) return "";
        
        var path = string.Empty;
        if(MonoSingleton<CreatorProjectManager>.HasInstance && MonoSingleton<CreatorProjectManager>.Instance.RuntimeState != CreatorProjectManager.ERuntimeState.Run)
        {
            path = GetKeySavePath(sheetKey, mode);
        }
        else
        {
            path = GetKeySavePath(GameHelper.ToPinYin(sheetKey), mode);
        }
        return path;
    }

    /// <summary>
    /// Prefers &lt;mode&gt;/&lt;key&gt;/Localization_&lt;key&gt;.xlsx when the key subfolder
    /// exists, else &lt;mode&gt;/Localization_&lt;key&gt;.xlsx. Example: key Battle, mode RTE, no
    /// Battle folder gives .../EditorLocalization/Localization_Battle.xlsx.
    /// </summary>
    public static string GetKeySavePath(string fileKey, EModFolderMode folderMode)
    {
        string finalPath = MODHelper.GetCurrentModeCreatorPath() + "/" + folderMode.GetFolderName() + "/" + fileKey;
        if (!Directory.Exists(finalPath))
        {
            return MODHelper.GetCurrentModeCreatorPath() +  "/" + folderMode.GetFolderName() + "/" + GetFileName(fileKey);
        }
        return finalPath + "/" + GetFileName(fileKey);
    }

    public static string GetFolderPath(EModFolderMode folderMode)
    {
        return MODHelper.GetCurrentModeCreatorPath() + "/" + folderMode.GetFolderName();
    }

    public static string GetFolderName(this EModFolderMode folderMode)
    {
        switch (folderMode)
        {
            case EModFolderMode.GameModule:
                return "GameModules";
            case EModFolderMode.Interlude:
                return "InterludeLocalization";
            case EModFolderMode.RTE:
                return "EditorLocalization";
            default:
                return "OtherLocalization";
        }
    }

    /// <summary>
    /// Substrings are tested in a fixed order, so a path containing several folder names maps to
    /// the first one listed; None when none match.
    /// </summary>
    public static EModFolderMode GetFolderMode(this string path)
    {
        if (path.Contains("GameModules")) return EModFolderMode.GameModule;
        if (path.Contains("InterludeLocalization")) return EModFolderMode.Interlude;
        if (path.Contains("EditorLocalization")) return EModFolderMode.RTE;
        if (path.Contains("OtherLocalization")) return EModFolderMode.Other;
        return EModFolderMode.None;
    }

    public static string GetFileName(string fileKey)
    {
        return $"Localization_{fileKey}.xlsx";
    }

    //对外提供接口
    public static void SaveLocalizaion(string valueStr, string moduleKey,EModFolderMode folderMode)
    {
        SaveLocalizaion(null, valueStr, moduleKey, EditorBuildTool.CustomLocalizationType,folderMode);
    }

    /// <summary>
    /// Empty text is ignored. A missing key is derived from the text's hash key, so the same text
    /// maps to the same row. An existing row gets its matching language updated or a new pair
    /// added. A new row stores languageKey as given, while additions to an existing row use
    /// FinalLanguageKey.
    /// </summary>
    public static void SaveLocalizaion(string tarkey,string valueStr,string fileKey,string languageKey,EModFolderMode folderMode)
    {
        if (string.IsNullOrEmpty(valueStr)) return;
        if (string.IsNullOrEmpty(tarkey))
        {
            //取出hash key
            tarkey = GameHelper.GetHashKey(valueStr);
        }
        
        string savePath = GetKeySavePath(fileKey,folderMode);
        var localizationDatas = ExcelManager.LoadExcelFileLocalization(savePath);
        var datas = localizationDatas.Find(o => o.Key == tarkey);
        
        if (datas != null)
        {
            // Matches either the raw or the FinalLanguageKey form, so a pair saved under either
            // spelling is updated in place.
            var valueData = datas.Values.Find(o =>o.LanguageKey == languageKey || o.LanguageKey == GameHelper.FinalLanguageKey(languageKey));
            if (valueData != null)
            {
                valueData.Value = valueStr;
            }
            else
            {
                datas.Values.Add(new LocalizationSheet.LanguageKeyValue { LanguageKey = GameHelper.FinalLanguageKey(languageKey), Value = valueStr });
            }
        }
        else
        {
            datas = new LocalizationSheet();
            datas.Key = tarkey;
            datas.Values.Add(new LocalizationSheet.LanguageKeyValue { LanguageKey = languageKey, Value = valueStr });
            localizationDatas.Add(datas);
        }

        ExcelManager.SaveLocalization(localizationDatas, savePath, fileKey, false);
    }

    /// <summary>
    /// The workbook is rewritten even when the key was not present.
    /// </summary>
    public static void DeletLocalization(string key,string moduleKey,EModFolderMode folderMode = EModFolderMode.GameModule)
    {
        string savePath = GetKeySavePath(moduleKey,folderMode);
        var localizationDatas = ExcelManager.LoadExcelFileLocalization(savePath);
        var datas = localizationDatas.Find(o => o.Key == key);
        if (datas != null)
        {
            localizationDatas.Remove(datas);
        }
        ExcelManager.SaveLocalization(localizationDatas, savePath, moduleKey, false);
    }
}
