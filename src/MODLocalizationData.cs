/*
 * Loads localization workbooks from disk and merges their rows into one map keyed by row key,
 * where one key can hold several rows told apart by characteristic. Every folder scan feeds
 * MergerSheet, which also gathers each language key seen into Languages in first-seen order.
 * Built-in loading clears the map first, while external and editor loads add on top, so later
 * files overwrite non-empty values of matching rows. Lookups then read the map by key, by sheet
 * key, or by folder mode.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 本地化多语言记录数据表
/// </summary>
public class MODLocalizationData
{
    /// <summary>
    /// Distinct language keys in first-seen order; LocalizationHandler shares this list and strips
    /// blank and Remark entries from it.
    /// </summary>
    public List<string> Languages = new List<string>();
    /// <summary>
    /// Row key to all rows with that key; differing characteristics keep separate rows.
    /// </summary>
    public Dictionary<string, List<LocalizationSheet>> LocalizationMaps = new Dictionary<string, List<LocalizationSheet>>();

    /// <summary>
    /// Replaces the map with the current creator mode's tables; Languages is not cleared.
    /// </summary>
    public void LoadByTool()
    {
        LocalizationMaps.Clear();
        LoadExcelByPath(MODHelper.GetCreateAssetPath(CreatorHelper.CreatorMode));
    }

    public void LoadInterExcel()
    {
        LocalizationMaps.Clear();
        LoadExcelByPath(MODHelper.GetCreateAssetPath(ECreatorMode.BuiltIn));
    }

    /// <summary>
    /// Language mods are scanned as whole folders tagged Other, and creator project mods by the
    /// four mode subfolders of their config path. An exception stops the remaining loads and is
    /// only logged.
    /// </summary>
    public async Task LoadExternalExcel()
    {
        try
        {
            foreach (var te in MonoSingleton<UGCManager>.Instance.LanguageModItems)
            {
                string sMODArchivePath = te.SaveFolderPath;
                if (!Directory.Exists(sMODArchivePath))
                {
                    UnityEngine.Debug.LogWarning("Folder不存在：" + sMODArchivePath);
                    continue;
                }

                LoadFolderAllExcel(sMODArchivePath, EModFolderMode.Other, false);
            }
            if (MonoSingleton<UGCManager>.HasInstance)
            {
                for (int i = 0; i < MonoSingleton<UGCManager>.Instance.CreatorProjectModItems.Count; i++)
                {
                    string sMODArchivePath = MonoSingleton<UGCManager>.Instance.CreatorProjectModItems[i].SaveFolderPath;
                    this.LoadExcelByPath(CreatorHelper.GetConfigPath(sMODArchivePath));
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex);
        }
    }

    public void Unstall()
    {
        Languages.Clear();
        LocalizationMaps.Clear();
    }

    /// <summary>
    /// Loads RTE, GameModule, Interlude and Other in that order, so a later mode's non-empty values
    /// overwrite an earlier one's for the same row.
    /// </summary>
    public void LoadExcelByPath(string folderPath)
    {
        LoadFolderAllExcel(folderPath, EModFolderMode.RTE,true);
        LoadFolderAllExcel(folderPath,EModFolderMode.GameModule,true);
        LoadFolderAllExcel(folderPath,EModFolderMode.Interlude,true);
        LoadFolderAllExcel(folderPath,EModFolderMode.Other,true);
    }
    
    // 根据SheetKey获取数据表
    public List<LocalizationSheet> GetSheetValues(string sheetKey)
    {
        List<LocalizationSheet> datas = new List<LocalizationSheet>();
        foreach (var te in LocalizationMaps)
        {
            List<LocalizationSheet> teDatas = te.Value;
            for (int i = 0; i < teDatas.Count; i++)
            {
                if (teDatas[i].SheetKey == sheetKey)
                {
                    datas.Add(teDatas[i]);
                }
            }
        }

        return datas;
    }

    /// <summary>
    /// The pattern also matches extension variants, while .meta files and ~$ lock files are
    /// skipped. A sibling &lt;name&gt;_OnlyLoad.txt, when present, is read with ES3 instead of the
    /// workbook. Files that fail to load are logged and skipped.
    /// </summary>
    public void LoadFolderAllExcel(string folder,EModFolderMode folderMode,bool isFindModeFolder = true)
    {
        if (isFindModeFolder)
        {
            folder = folder + "/" + LocalizationHelper.GetFolderName(folderMode);
        }
        if (!Directory.Exists(folder)) return;
        var files = Directory.GetFiles(folder, "*.xlsx*", SearchOption.AllDirectories)
            .Where(o => !o.Contains(".meta") && !o.Contains("~$")).ToArray();
        foreach (var excelFilePath in files)
        {
            List<LocalizationSheet> datas = null;
            string txtFilePath = Path.GetDirectoryName(excelFilePath) + "/"
                                 + Path.GetFileNameWithoutExtension(excelFilePath) + "_OnlyLoad.txt";
        
            if (File.Exists(txtFilePath))
            {
                datas = ES3.Load<List<LocalizationSheet>>("LocalizationData", txtFilePath);
                Debug.Log("读取Txt文件进行资源加载");
            }
            else
            {
                datas = ExcelManager.LoadExcelFileLocalization(excelFilePath);
            }

            if (datas == null)
            {
                Debug.LogError("Excel文件读取失败:" + excelFilePath);
                continue; 
            }
            string fileName = Path.GetFileName(excelFilePath);
            // The sheet key is the text after the last underscore without .xlsx, so
            // Localization_Battle.xlsx gives Battle.
            string sheetKey = _GetCurrencyKey(fileName);
            MergerSheet(sheetKey, folderMode, datas);
        }
    }

    /// <summary>
    /// Tags each row, records its languages, then starts a new key entry, adds a row whose
    /// characteristic matches none, or merges into the matching row. Merging copies only non-empty
    /// values and appends languages the old row lacks.
    /// </summary>
    public void MergerSheet(string sheetKey,EModFolderMode folderMode,List<LocalizationSheet> newDatas)
    {
        for (int i = 0; i < newDatas.Count; i++)
        {
            LocalizationSheet newData = newDatas[i];
            newData.SheetKey = sheetKey;
            newData.FolderModel = folderMode;
            
            newData.Values.ForEach(o =>
            {
                if (!Languages.Contains(o.LanguageKey))
                {
                    Languages.Add(o.LanguageKey);
                }
            });
            LocalizationMaps.TryGetValue(newData.Key, out var t);
            if (t != null)
            {
                //处理重复数据
                var tar = GameHelper.GetTarSheet(newData.Characteristic,t);
                if (tar == null)
                {
                    t.Add(newData);
                }
                else
                {
                    // Points the incoming row at the kept row's sheet; only the kept row stays in
                    // the map.
                    newData.SheetKey = tar.SheetKey;
                    //复制value数据
                    for (int j = 0; j < newData.Values.Count; j++)
                    {
                        var newValue = newData.Values[j];
                        var oldValue = tar.Values.Find(o =>o.LanguageKey == newValue.LanguageKey);
                        if (oldValue != null)
                        {
                            if (!string.IsNullOrEmpty(newValue.Value))
                            {
                                oldValue.Value = newValue.Value;
                            }
                        }
                        else
                        {
                            tar.Values.Add(newValue);
                        }
                    }
                }
            }
            else
            {
                t = new List<LocalizationSheet>();
                t.Add(newData);
                LocalizationMaps.Add(newData.Key, t);
            }
        }
    }

    string _GetCurrencyKey(string fileName)
    {
        var value = fileName.Split('_').Last().Replace(".xlsx", "");
        return value;
    }
    
    /// <summary>
    /// Comma-joined distinct sheet keys of all rows under key; empty when there are none.
    /// </summary>
    public string FindAllDictKeyFrom(string key)
    {
        List<string> result = new List<string>();
        foreach (var te in LocalizationMaps)
        {
            if (te.Key == key)
            {
                List<LocalizationSheet> teLocSheets = te.Value;
                for (int i = 0; i < teLocSheets.Count; i++)
                {
                    if (!result.Contains(teLocSheets[i].SheetKey))
                    {
                        result.Add(teLocSheets[i].SheetKey);
                    }
                }
            }
        }

        return string.Join(",", result.ToArray());
    }

    /// <summary>
    /// Folder mode of the first row under key; GameModule when the key is missing or has no rows.
    /// </summary>
    public EModFolderMode FindFolderMode(string key)
    {
        foreach (var te in LocalizationMaps)
        {
            if (te.Key == key)
            {
                if (te.Value.Count <= 0)
                {
                    break;
                }
                return te.Value[0].FolderModel;
            }
        }
        return EModFolderMode.GameModule;
    }
    
    //获得数据表
    public List<LocalizationSheet> GetSheetData(string keyStr)
    {
        // Returns null when the key is absent.
        LocalizationMaps.TryGetValue(keyStr, out List<LocalizationSheet> datas);
        return datas;
    }
}
