using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;
using Directory = System.IO.Directory;
using File = System.IO.File;
using Object = System.Object;
using SearchOption = System.IO.SearchOption;
    /// <summary>
/// 用于创作的工具类，为UIEditor提供了一系列方法
/// </summary>
public static class MODHelper
{
    #region 公共配置

    /// <summary>
    /// 从本地拿模组
    /// </summary>
    /// <returns></returns>
    private static List<string> _modules = null;

    /// <summary>
    /// 获取本地化文本数据
    /// </summary>
    /// <returns></returns>
    public static async Task GetCommonLocalizationData(
        UnityAction<ConfigListData<CommonLocalizationData>> callback)
    {
        // The localization file sits at the fixed path from GetCommonLocalizationPath, so this
        // method reads the streaming assets copy whatever CreatorHelper.CreatorMode is.
        string savePath = GetCommonLocalizationPath();
        ConfigListData<CommonLocalizationData> returnData = new ConfigListData<CommonLocalizationData>();
        // When the file is missing, the callback still runs and receives the freshly made empty
        // container. When the file exists, whatever the load hands back replaces that container.
        if (ES3.FileExists(savePath))
        {
            await GameHelper.ESLoad<ConfigListData<CommonLocalizationData>>("CommonLocalizationData",
                savePath,
                o =>
                {
                    returnData = o;
                });
        }
        // The callback runs only after the awaited load, so it sees the value the lambda stored; a
        // null callback is skipped by the null-conditional call.
        callback?.Invoke(returnData);
    }

    /// <summary>
    /// 拿到本地化文本的保存地址
    /// </summary>
    /// <returns></returns>
    public static string GetCommonLocalizationPath()
    {
        // Example: if GetSteamingAssetsPath gives R, the file read is
        // R/Game/MOD_CommonLocalizationData.txt.
        return GameHelper.GetSteamingAssetsPath() + "/Game/MOD_CommonLocalizationData.txt";
    }
    
    /// <summary>
    /// 获取公共配置数据
    /// </summary>
    /// <returns></returns>
    public static async Task<GlobalData> GetGlobalData()
    {
        string savePath = GetGlobalDataPath();
        // Returns a new default GlobalData when no file exists; otherwise returns what the keyed
        // load stored, which stays null if the lambda never assigned it.
        if (ES3.FileExists(savePath))
        {
            GlobalData returnData = null;
            await GameHelper.ESLoad<GlobalData>("GlobalData", savePath,
                o =>
                {
                    returnData = o;
                });
            return returnData;
        }
        return new GlobalData();
    }

    /// <summary>
    /// 获取外设数据
    /// </summary>
    public static async Task GetPeripheralData(UnityAction<PeripheralData> callback)
    {
        // Same pattern as GetGlobalData but reports through the callback, which receives a default
        // PeripheralData when the file is absent and is called once on either branch.
        var savePath = GetPeripheralDataPath();
        if (ES3.FileExists(savePath))
        {
            PeripheralData returnData = null;
            await GameHelper.ESLoad<PeripheralData>("PeripheralData", savePath,
                o =>
                {
                    returnData = o;
                });
            callback?.Invoke(returnData);
        }
        else callback?.Invoke(new PeripheralData());
    }

    /// <summary>
    /// 拿到一些公共配置的保存地址
    /// </summary>
    /// <returns></returns>
    public static string GetGlobalDataPath()
    {
        // Global, peripheral and localization data all live in the Game folder under the streaming
        // assets root, not under the creator-mode root, so External mode does not redirect them.
        return GameHelper.GetSteamingAssetsPath() + "/Game/MOD_GlobalData.txt";
    }
    
    public static string GetPeripheralDataPath()
    {
        // Peripheral data file next to MOD_GlobalData.txt in the same Game folder.
        return GameHelper.GetSteamingAssetsPath() + "/Game/MOD_PeripheralData.txt";
    }
    
    /// <summary>
    /// 角色属性表路径
    /// </summary>
    /// <returns></returns>
    public static string GetBaseRoleAttrDataTablePath()
    {
        // Kept in GameModules rather than Game, unlike the MOD_ files above.
        return GameHelper.GetSteamingAssetsPath() + "/GameModules/BaseRoleAttrDataTableConfig.txt";
    }
    
    #region 其他自定义表
    #endregion
    #endregion

    #region 模组管理

    /// <summary>
    /// 根据模组名加载
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static ModuleConfig LoadModule(string moduleKey)
    {
        // LoadTable prefixes the current creator-mode root, so the same module key reads the
        // built-in or the external copy depending on CreatorHelper.CreatorMode. The load key is
        // the one ModuleConfig declares statically, not the default "Data".
        return LoadTable<ModuleConfig>(ModuleConfig.GetConfigPath(moduleKey),
            ModuleConfig.GetStaticES3DataKey());
    }
    #endregion

    #region 表格相关

    /// <summary>
    /// 从编辑器里保存表格
    /// </summary>
    /// <param name="all"></param>
    public static async Task SaveTable<T>(this List<T> all) where T:BaseSheetData
    {
        // Items are saved one after another, each awaiting its import before the next starts. Each
        // goes into the folder its own GetFolderName reports, so one list can spread across
        // several folders.
        for (int i = 0; i < all.Count; i++)
        {
            await SaveTable(all[i].GetFolderName(), all[i]);
        }
    }
    
    /// <summary>
    /// 从编辑器里保存表格
    /// </summary>
    /// <param name="all"></param>
    /// <param name="pathName"></param>
    public static async Task SaveTable<T>(this List<T> all, string pathName) where T:BaseSheetData
    {
        // Variant that ignores each item's folder name and writes every item into pathName; an
        // empty list does nothing.
        for (int i = 0; i < all.Count; i++)
        {
            await SaveTable(pathName, all[i]);
        }
    }
    
    /// <summary>
    /// 保存表到编辑器
    /// </summary>
    /// <param name="pathName"></param>
    /// <param name="data"></param>
    public static async Task SaveTable<T>(string pathName, T data) where T:BaseSheetData
    {
        // The target folder is under the current creator-mode root and is created on demand.
        // Example: with root R, pathName "Game/Item" and config name "Sword", the file written is
        // R/Game/Item/Sword.txt under the item's own ES3 key. Saving another item with the same
        // config name overwrites that file.
        var url = GetCreateAssetPath(CreatorHelper.CreatorMode) + "/" + pathName;
        if (!Directory.Exists(url)) Directory.CreateDirectory(url);
        string tarPath = url + "/" + data.GetConfigName() + ".txt";
        // The file is written first and only then handed to CreatorHelper.ImportAsset, so the
        // import sees the new content.
        ES3.Save(data.GetES3DataKey(), data, tarPath);
        await CreatorHelper.ImportAsset(tarPath);
    }
    
    /// <summary>
    /// 加载表
    /// </summary>
    /// <param name="path"></param>
    /// <typeparam name="Model"></typeparam>
    /// <returns></returns>
    public static Model LoadTable<Model>(string path, string loadKey = "Data") where Model : BaseSheetData
    {
        // Synchronous read relative to the current creator-mode root. loadKey defaults to "Data"
        // and has to match the ES3 key the file was saved under.
        var url = GetCreateAssetPath(CreatorHelper.CreatorMode) + "/" + path;
        return GameHelper.ESLoad<Model>(loadKey, url);
    }
    
    /// <summary>
    /// Removes a table written by SaveTable, building the path from the same folder and config name
    /// as the save. A missing folder ends the call with nothing deleted.
    /// </summary>
    public static async Task DeleteTable<T>(string pathName, T data) where T:BaseSheetData
    {
        var url = GetCreateAssetPath(CreatorHelper.CreatorMode) + "/" + pathName;
        if (!Directory.Exists(url)) return;
        string tarPath = url + "/" + data.GetConfigName();
        string metaPath = tarPath + ".txt.meta";
        // CreatorHelper.DeleteAsset runs first. The File.Delete calls after it remove the .txt and
        // its .meta only if they are still on disk.
        await CreatorHelper.DeleteAsset(tarPath + ".txt");
        if (File.Exists(tarPath + ".txt")) File.Delete(tarPath + ".txt");
        if (File.Exists(metaPath)) File.Delete(metaPath);
    }

    /// <summary>
    /// Callback form of the string overload below; loadKey is passed through, and the callback gets
    /// the merged list after all folders are read.
    /// </summary>
    public static async Task GetConfigDatas<T>(string folderName, UnityAction<List<T>> callback, string loadKey = "Data")where T:class
    {
        var allItems = await GetConfigDatas<T>(folderName, loadKey);
        callback?.Invoke(allItems);
    }

    /// <summary>
    /// Only the three single EResLoadType values add folders here; any other value leaves the list
    /// empty, and GetConfigDatasByPath then returns an empty list.
    /// </summary>
    public static async Task<List<T>> GetConfigDatas<T>(string folderName, EResLoadType type)where T:class
    {
        List<string> paths = new List<string>();
        string matchStr = string.Empty;
        switch (type)
        {
            case EResLoadType.BuildIn:
                paths.Add(GetCreateAssetPath(ECreatorMode.BuiltIn) + "/" + folderName);
                break;
            case EResLoadType.UGC:
                // UGC collects whole mod root folders, not the folderName subfolder. It relies on
                // matchStr below to keep only files whose direct parent folder has folderName's
                // last segment.
                if (MonoSingleton<UGCManager>.HasInstance)
                {
                    for (int i = 0; i < UGCManager.Instance.ConfigModItems.Count; i++)
                    {
                        paths.Add(UGCManager.Instance.ConfigModItems[i].SaveFolderPath);
                    }

                    for (int i = 0; i < UGCManager.Instance.CreatorProjectModItems.Count; i++)
                    {
                        paths.Add(UGCManager.Instance.CreatorProjectModItems[i].SaveFolderPath);
                    }
                    // Reversal puts the last creator-project mod first and the first config mod
                    // last. Because GetConfigDatasByPath keeps the first item per file name,
                    // later-listed mods override earlier ones.
                    paths.Reverse();
                    var pathParts = folderName.Split('/');
                    // Example: folderName "Game/Item" gives matchStr "Item", so
                    // .../ModA/Item/Sword.txt is read and .../ModA/Buff/Sword.txt is skipped.
                    // CheckFolderCanMatch switches this filter off for "TextModule" and
                    // "CharacterCreation".
                    if (pathParts!=null&&pathParts.Length>0) matchStr = pathParts[^1];
                    else matchStr = folderName;
                }
                break;
            case EResLoadType.RTE:
                // RTE reads only the external project's copy of the folder.
                paths.Add(GetCreateAssetPath(ECreatorMode.External) + "/" + folderName);
                break;
        }

        // This overload always loads with the key "Data"; only the UGC branch passes a folder
        // filter, so the other branches read every .txt in their folder.
        return await GetConfigDatasByPath<T>(paths,"Data", matchStr);
    }
    
    /// <summary>
    /// Merges every source into one list whose order sets precedence: the external project folder
    /// (when a CreatorProjectManager exists), then the mod roots, then the built-in folder. Since
    /// the first item per file name wins, an external file hides a mod file of the same name, and a
    /// mod file hides the built-in one.
    /// </summary>
    public static async Task<List<T>> GetConfigDatas<T>(string folderName, string loadKey = "Data")where T:class
    {
        List<string> paths = new List<string>();
        if (CreatorProjectManager.HasInstance)
            paths.Add(GetCreateAssetPath(ECreatorMode.External) + "/" + folderName);
        // Mod roots are added whole, and no folder filter is passed to GetConfigDatasByPath here,
        // so every .txt beneath them is tried with loadKey.
        if (MonoSingleton<UGCManager>.HasInstance)
        {
            var modPaths = new List<string>();

            for (int i = 0; i < UGCManager.Instance.ConfigModItems.Count; i++)
            {
                modPaths.Add(UGCManager.Instance.ConfigModItems[i].SaveFolderPath);
            }

            for (int i = 0; i < UGCManager.Instance.CreatorProjectModItems.Count; i++)
            {
                modPaths.Add(UGCManager.Instance.CreatorProjectModItems[i].SaveFolderPath);
            }
            // Same reversal as in the typed overload: later-listed mods come first and therefore
            // win.
            modPaths.Reverse();
            paths.AddRange(modPaths);
        }
        
        // Built-in goes last, so it only supplies file names that no other source provided.
        paths.Add(GetCreateAssetPath(ECreatorMode.BuiltIn) + "/" + folderName);
        return await GetConfigDatasByPath<T>(paths, loadKey);
    }
    
    #region 一些资源加载缓存
    /// <summary>
    /// 存储加载错误的文件路径
    /// </summary>
    public static List<string> LoadCacheErrorPaths = new List<string>(); 
    
    /// <summary>
    /// Feeds every config file to each ResLoadInfoData's own loader instead of returning items. UGC
    /// candidate files are gathered once up front. Then, for each info data, built-in files load
    /// first, then the external project's files, then the matching UGC files. A UGC file that loads
    /// or fails is taken out of the candidate pool, so later info data entries do not see it;
    /// failures are grouped per source and shown in one dialog at the end.
    /// </summary>
    public static async Task GetAllFactoryConfig(List<ResLoadInfoData> allInfoDatas, EResLoadType resLoadType)
    {
        // Clearing here resets the skip list that GetConfigDatasByPath and GetPrefabByCreator
        // consult, so files that failed in an earlier run are tried again.
        LoadCacheErrorPaths.Clear();
        #region 缓存加载错误信息
        List<string> loadBuildInErrorPath = new ();
        List<string> loadRTEErrorPath = new ();
        List<string> loadUGCErrorPath = new ();
        #endregion

        #region UGC缓存
        var tmpUGCFiles = new List<string>();
        var tmpUGCCanMatchModels = new List<string>();
        // resLoadType is used as a flags value here, so several sources can be requested at once.
        // The UGC pool is built only when the UGC flag is set and a UGCManager exists.
        if (UGCManager.HasInstance && resLoadType.HasFlag(EResLoadType.UGC))
        {
            var ugcTmpPaths = new List<string>();
            for (int j = 0; j < UGCManager.Instance.ConfigModItems.Count; j++)
            {
                ugcTmpPaths.Add(UGCManager.Instance.ConfigModItems[j].SaveFolderPath);
            }
            for (int j = 0; j < UGCManager.Instance.CreatorProjectModItems.Count; j++)
            {
                string tmpPath = UGCManager.Instance.CreatorProjectModItems[j].SaveFolderPath;
                // A creator-project folder already listed as a config mod is added once, so its
                // files are not read twice.
                if (!ugcTmpPaths.Contains(tmpPath))
                    ugcTmpPaths.Add(UGCManager.Instance.CreatorProjectModItems[j].SaveFolderPath);
            }
            // Reversed so the last-listed mod's files come first in the pool and are offered to
            // loaders first.
            ugcTmpPaths.Reverse();
            for (int j = 0; j < ugcTmpPaths.Count; j++)
            {
                // Every .txt file anywhere under each mod root, via GetAllFolderTxtFiles.
                var tmpUGCModels = GetAllFolderTxtFiles(ugcTmpPaths[j]);
                tmpUGCFiles.AddRange(tmpUGCModels);
            }
            for (int i = 0; i < tmpUGCFiles.Count; i++)
            {
                var tmpFilePath = tmpUGCFiles[i];
                var tmpFileName = Path.GetFileName(tmpFilePath);
                // A file is dropped when its name contains any _ignorePaths entry or when its full
                // path does; for example, a file named readme.txt never enters the pool.
                if (_ignorePaths.Find((o => tmpFileName.Contains(o)||_IgnorePathCheck(tmpFilePath)))!=null)
                    continue;
                var tmpAllPaths = Path.GetDirectoryName(tmpFilePath).Split(Path.DirectorySeparatorChar);
                var parentFolderName = string.Empty;
                if (tmpAllPaths != null && tmpAllPaths.Length>0) parentFolderName = tmpAllPaths[^1];
                // Files sitting directly in a folder named Room or Config are never offered to
                // factories; only the immediate parent folder name is compared.
                if (parentFolderName == "Room" || parentFolderName == "Config") continue;
                tmpUGCCanMatchModels.Add(tmpFilePath);
            }
        }
        #endregion
        for (int i = 0; i < allInfoDatas.Count; i++)
        {
            ResLoadInfoData singleInfoData = allInfoDatas[i];
            
            // isLoadError is captured by the local functions below and reset before each source,
            // so one source's failure does not carry into the next.
            bool isLoadError = false;

            #region 加载方法
            // Loads one file with the "Data" key through the info data's own LoadFileFunc. A
            // reported error is recorded both in the per-source list used for the dialog and in
            // LoadCacheErrorPaths.
            async Task LoadFileFunc(string path, EResLoadType loadType, List<string> errorPaths)
            {
                await singleInfoData.LoadFileFunc(loadType, path, "Data", (loadError, loadSuc) =>
                {
                    isLoadError = loadError;
                });
                if (isLoadError)
                {
                    errorPaths.Add(path);
                    LoadCacheErrorPaths.Add(path);
                }
            }
            #endregion

            #region 内部配置
            // Built-in files come from the info data's FolderName under the streaming assets root,
            // searched recursively, and every .txt there is handed to the loader.
            if (resLoadType.HasFlag(EResLoadType.BuildIn))
            {
                isLoadError = false;
                var tmpPath = GetCreateAssetPath(ECreatorMode.BuiltIn) +
                              "/" + singleInfoData.FolderName;
                var tmpBuildInFiles = GetAllFolderTxtFiles(tmpPath);
                for (int j = 0; j < tmpBuildInFiles.Count; j++)
                {
                    var filePath = tmpBuildInFiles[j];
                    await LoadFileFunc(filePath, EResLoadType.BuildIn, loadBuildInErrorPath);
                }
            }
            #endregion

            #region 编辑器时
            isLoadError = false;
            // The external project folder is read only when a CreatorProjectManager exists, the
            // RTE flag is set and the info data has not set DisableUGCLoad. That flag therefore
            // suppresses editor files as well as mod files.
            if (CreatorProjectManager.HasInstance && !singleInfoData.DisableUGCLoad && resLoadType.HasFlag(EResLoadType.RTE))
            {
                var tmpPath = GetCreateAssetPath(ECreatorMode.External) +
                              "/" + singleInfoData.FolderName;
                var tmpExternalFiles = GetAllFolderTxtFiles(tmpPath);

                for (int j = 0; j < tmpExternalFiles.Count; j++)
                {
                    var filePath = tmpExternalFiles[j];
                    await LoadFileFunc(filePath, EResLoadType.RTE, loadRTEErrorPath);
                }
            }
            #endregion

            #region UGC
            isLoadError = false;
            if (UGCManager.HasInstance && !singleInfoData.DisableUGCLoad && resLoadType.HasFlag(EResLoadType.UGC))
            {
                // matchStr is the last segment of FolderName, for example "Buff" for "Game/Buff",
                // and is compared with each candidate's direct parent folder.
                var pathSplit = singleInfoData.FolderName.Split('/');
                var matchStr = string.Empty;
                if (pathSplit.Length > 0) matchStr = pathSplit[^1];
                else matchStr = singleInfoData.FolderName;
                List<int> removeIndex = new List<int>();
                for (int j = 0; j < tmpUGCCanMatchModels.Count; j++)
                {
                    string tar = tmpUGCCanMatchModels[j];
                    var modelFolder = Path.GetDirectoryName(tar);
                    var tmpModelNames = modelFolder.Split(Path.DirectorySeparatorChar);
                    var modelName = string.Empty;
                    if (tmpModelNames != null && tmpModelNames.Length>0) modelName = tmpModelNames[^1];
                    else
                    {
                        modelName = modelFolder;
                        Debug.LogError("文件夹路径异常： " + modelFolder + "\n" + tar);
                    }
                    // Example: with matchStr "Buff", .../ModA/Buff/1.txt is loaded, while
                    // .../ModA/Item/1.txt is skipped and stays in the pool for a later info data.
                    // For "TextModule" and "CharacterCreation", CheckFolderCanMatch returns false,
                    // so every remaining candidate is offered.
                    if (CheckFolderCanMatch(matchStr) && matchStr != modelName)
                    {
                        continue;
                    }

                    // Reset per file so the removal decision below reflects only this file's load.
                    isLoadError = false;

                    bool loadSuc = false;
                    #region 加载方法
                    // Like LoadFileFunc, but also records index j for removal from the pool when
                    // the file errors or loads successfully. A file that neither errors nor
                    // reports success stays available to later info data entries.
                    async Task ULoadFileFunc(string path, EResLoadType loadType, List<string> errorPaths)
                    {
                        await singleInfoData.LoadFileFunc(loadType, path, "Data", (loadError, isSuc) =>
                        {
                            isLoadError = loadError;
                            loadSuc = isSuc;
                        });
                        if (isLoadError)
                        {
                            errorPaths.Add(path);
                            LoadCacheErrorPaths.Add(path);
                            removeIndex.Add(j);
                        }
                        //不论异常与否都需要正常移除
                        if (loadSuc)
                        {
                            removeIndex.Add(j);
                        }
                    }
                    #endregion
                    
                    //加载
                    await ULoadFileFunc(tar, EResLoadType.UGC, loadUGCErrorPath);
                }

                // Indices were collected in increasing j order, so removing from the end keeps the
                // indices still to be removed valid.
                for (int j = removeIndex.Count-1; j >= 0; j--)
                {
                    tmpUGCCanMatchModels.RemoveAt(removeIndex[j]);
                }
            }
            #endregion
        }
        // Error text is built in BuildIn, UGC, RTE order; GetErrorStr contributes nothing for a
        // source without failures.
        string errorStr = string.Empty;
        errorStr += GetErrorStr(loadBuildInErrorPath,EResLoadType.BuildIn);
        errorStr += GetErrorStr(loadUGCErrorPath,EResLoadType.UGC);
        errorStr += GetErrorStr(loadRTEErrorPath,EResLoadType.RTE);
        // The dialog appears only when something failed and a UIMsgConfirmPanel instance exists.
        // The localized template receives the whole error text as its format argument, and the
        // await makes the caller wait on ShowExplain.
        if (!string.IsNullOrEmpty(errorStr) && PrefabSingleton<UIMsgConfirmPanel>.HasInstance)
        {
            var tips = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("读取配置失败提示",""), errorStr);
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowExplain(tips, "继续");
        }
    }

    /// <summary>
    /// Recursive search for files whose path ends in ".txt" (case-sensitive), so ".txt.meta" files
    /// are left out; a missing folder gives an empty list rather than an exception.
    /// </summary>
    public static List<string> GetAllFolderTxtFiles(string folderPath)
    {
        List<string> returnData = new List<string>();
        if (Directory.Exists(folderPath))
        {
            returnData = Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories)
                .Where(o => o.EndsWith(".txt"))
                .ToList();
        }

        return returnData;
    }

    /// <summary>
    /// Builds one block of text per source: a header line, then the failed paths joined by line
    /// breaks, with none after the last. Example: BuildIn with paths a and b gives the built-in
    /// header, then a, a line break and b. An empty list returns an empty string, so that source
    /// adds nothing.
    /// </summary>
    public static string GetErrorStr(List<string> loadErrorPath, EResLoadType resLoadType)
    {
        if (loadErrorPath.Count <= 0) return string.Empty;
        string returnStr = string.Empty;
        switch (resLoadType)
        {
            case EResLoadType.BuildIn:
                returnStr += "内部配置读取错误: \n";
                break;
            case EResLoadType.UGC:
                returnStr += "创意工坊内容配置读取错误: \n";
                // For UGC, the header is followed by a mod name. It is found by testing only the
                // first failed path against each mod's SaveFolderPath with a substring match,
                // checking config mods before creator-project mods.
                if (UGCManager.HasInstance)
                {
                    var allConfigUGC = UGCManager.Instance.ConfigModItems;
                    var tmpPath = loadErrorPath[0];
                    var state = false;
                    for (int j = 0; j < allConfigUGC.Count; j++)
                    {
                        var tmpUGCM = allConfigUGC[j].SaveFolderPath;
                        if (tmpPath.IndexOf(tmpUGCM) != -1)
                        {
                            returnStr += allConfigUGC[j].Name+"\n";
                            state = true;
                            break;
                        }
                    }
                    if (!state)
                    {
                        //不在在mod文件夹里面
                        var tmpMods = UGCManager.Instance.CreatorProjectModItems;
                        for (int j = 0; j < tmpMods.Count; j++)
                        {
                            var tmpUGCM = tmpMods[j].SaveFolderPath;
                            if (tmpPath.IndexOf(tmpUGCM) != -1)
                            {
                                returnStr += tmpMods[j].Name+"\n";
                                state = true;
                                break;
                            }
                        }
                    }
                    if (!state)
                    {
                        // Logged when the first path lies in no known mod folder; the header and
                        // paths are still returned.
                        Debug.LogError("未找到错位文件模组,路径: " + tmpPath);
                    }
                }
                break;
            case EResLoadType.RTE:
                returnStr += "编辑器配置读取错误: \n";
                break;
        }
        for (int i = 0; i < loadErrorPath.Count; i++)
        {
            returnStr += loadErrorPath[i];
            if (i!=loadErrorPath.Count-1)
            {
                returnStr += "\n";
            }
        }
        return returnStr;
    }

    #endregion

    /// <summary>
    /// 读取某个地址的文本识别表
    /// </summary>
    /// <param name="path"></param>
    public static async Task<T> GetCommonConfigData<T>(EResLoadType loadMode, string saveKey , string fileName) where T : MOD_ES3Data
    {
        // Resolves one named file for the chosen source and loads it under saveKey. Returns
        // default(T) when no file is found, the file is absent or the load throws; exceptions are
        // logged, not rethrown.
        T commonData = default(T);
        string filePath = String.Empty;
        switch (loadMode)
        {
            case EResLoadType.BuildIn:
                filePath = GetCreateAssetPath(ECreatorMode.BuiltIn) + "/Game/"+fileName + ".txt";
                break;
            case EResLoadType.UGC:
                if (MonoSingleton<UGCManager>.HasInstance)
                {
                    var tmpPaths = new List<string>();
                    for (int i = 0; i < UGCManager.Instance.ConfigModItems.Count; i++)
                    {
                        tmpPaths.Add(UGCManager.Instance.ConfigModItems[i].SaveFolderPath);
                    }

                    for (int i = 0; i < UGCManager.Instance.CreatorProjectModItems.Count; i++)
                    {
                        tmpPaths.Add(UGCManager.Instance.CreatorProjectModItems[i].SaveFolderPath);
                    }
                    tmpPaths.Reverse();
                    // Mods are searched in reversed order, so later-listed mods come first. The
                    // search stops at the first file anywhere in a mod's tree whose name without
                    // extension equals fileName exactly.
                    for (int i = 0; i < tmpPaths.Count; i++)
                    {
                        if (Directory.Exists(tmpPaths[i]))
                        {
                            bool isExists = false;
                            var tmpAllFiles = Directory.GetFiles(tmpPaths[i], "*.*", SearchOption.AllDirectories)
                                .Where(o => o.EndsWith(".txt")).ToList();
                            for (int j = 0; j < tmpAllFiles.Count; j++)
                            {
                                var tmpFileName = Path.GetFileNameWithoutExtension(tmpAllFiles[j]);
                                if (tmpFileName == fileName)
                                {
                                    filePath = tmpAllFiles[j];
                                    isExists = true;
                                    break;
                                }
                            }

                            if (isExists)
                            {
                                break;
                            }
                        }
                    }
                }

                break;
            case EResLoadType.RTE:
                // RTE uses the external Game folder only while a CreatorProjectManager exists.
                if (MonoSingleton<CreatorProjectManager>.HasInstance)
                    filePath = GetCreateAssetPath(ECreatorMode.External) +"/Game/"+fileName + ".txt";
                break;
        }

        if (ES3.FileExists(filePath))
        {
            try
            {
                await GameHelper.ESLoad<T>(saveKey, filePath,
                    (o) => { commonData = o; });
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message + "\n" + e.StackTrace);
            }
        }

        return commonData;
    }

    /// <summary>
    /// Puts the mode's folder first and the mod roots after it, then reverses the whole list.
    /// Creator-project mods are therefore read first, config mods next and the mode's folder last,
    /// so with first-name-wins loading, mods override the mode's own files. No folder filter is
    /// passed, so every .txt under each mod root is tried.
    /// </summary>
    public static async Task<List<T>> GetConfigDatasByCreator<T>(ECreatorMode mode, string folderName)where T:class
    {
        List<string> paths = new List<string>();
        string assetPath = GetCreateAssetPath(mode);
        paths.Add(assetPath + "/" + folderName);
        if (MonoSingleton<UGCManager>.HasInstance)
        {
            for (int i = 0; i < UGCManager.Instance.ConfigModItems.Count; i++)
            {
                paths.Add(UGCManager.Instance.ConfigModItems[i].SaveFolderPath);
            }

            for (int i = 0; i < UGCManager.Instance.CreatorProjectModItems.Count; i++)
            {
                paths.Add(UGCManager.Instance.CreatorProjectModItems[i].SaveFolderPath);
            }
        }
        paths.Reverse();
        return await GetConfigDatasByPath<T>(paths, "Data");
    }
    #endregion

    #region 文件夹相关

    /// <summary>
    /// True when the full path contains any _ignorePaths entry as a raw substring of the path text.
    /// </summary>
    private static bool _IgnorePathCheck(string path)
    {
        for (int i = 0; i < _ignorePaths.Count; i++)
        {
            if (path.Contains(_ignorePaths[i]))
            {
                return true;
            }
        }

        return false;
    }
    
    /// <summary>
    /// 从指定地址拿数据内容
    /// </summary>
    /// <param name="paths"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public static async Task<List<T>> GetConfigDatasByPath<T>(List<string> paths, string loadKey = "Data", string folderName = "")where T:class
    {
        //缓存字典
        List<T> allItems = new();
        // File names already taken, including extension. A later folder's file with the same name
        // is still loaded but discarded, even if its contents differ. Example: paths [ModB, ModA,
        // built-in] that all hold Sword.txt keep only ModB's item.
        List<string> allCacheFileName = new (); 
        string loadErrorStr = "";
        for (int preDefPathIndex = 0; preDefPathIndex < paths.Count; preDefPathIndex++)
        {
            if (Directory.Exists(paths[preDefPathIndex]))
            {
                var childs = Directory.GetFiles(paths[preDefPathIndex], "*.*", SearchOption.AllDirectories)
                    .Where(o => o.EndsWith(".txt"))
                    .ToList();

                for (int i = 0; i < childs.Count; i++)
                {
                    string tmpDataPath = childs[i];
                    //检查文件夹
                    if (!string.IsNullOrEmpty(folderName)&&CheckFolderCanMatch(folderName))
                    {
                        // Reached only when a folderName is given and CheckFolderCanMatch allows
                        // it; the file's direct parent folder must then equal folderName or the
                        // file is skipped.
                        var tmpFolder = Path.GetDirectoryName(tmpDataPath);
                        var tmpFolderInfos = tmpFolder.Split(Path.DirectorySeparatorChar);
                        var tmpFolderName = string.Empty;
                        if (tmpFolderInfos != null && tmpFolderInfos.Length>0)
                            tmpFolderName = tmpFolderInfos[^1];
                        else
                        {
                            tmpFolderName = tmpFolder;
                            Debug.LogError("文件夹路径异常： " + tmpFolder + "\n" + tmpDataPath);
                        }
                        if (folderName != tmpFolderName)
                        {
                            continue;
                        }
                    }
                    
                    // Files that already failed in this session are not read again, and ignored
                    // names or paths are skipped before any load.
                    var tmpFileName = Path.GetFileName(tmpDataPath);
                    //检查文件夹是否为忽略文件夹
                    if (LoadCacheErrorPaths.Contains(tmpDataPath)||
                        _ignorePaths.Find((o => tmpFileName.Contains(o)||_IgnorePathCheck(tmpDataPath)))!=null) continue;
                    
                    var item = default(T);
                    var isLoadError = false;

                    System.Diagnostics.Stopwatch tableWatch = new System.Diagnostics.Stopwatch ();
                    tableWatch.Start();
                    // Both the item and the error flag come back through the callback and are
                    // checked separately below.
                    await GameHelper.ESLoad<T>(loadKey, tmpDataPath,
                        (o,r) => { item = o;isLoadError = r;});
                    tableWatch.Stop();
                    // Errors are collected only when a UGCManager exists. The message names the
                    // mod when the scanned root equals a config mod's SaveFolderPath exactly,
                    // otherwise it shows just the path. The path goes into LoadCacheErrorPaths so
                    // later scans skip it.
                    if (isLoadError&&UGCManager.HasInstance)
                    {
                        var obj = UGCManager.Instance.ConfigModItems.Find(o => o.SaveFolderPath == paths[preDefPathIndex]);
                        if (obj != null)
                        {
                            loadErrorStr += string.Format(Singleton<LocalizationHandler>.Instance.GetValue("创意工坊配置错误提示",""),obj.Name,tmpDataPath)+"\n";
                        }
                        else
                        {
                            loadErrorStr += tmpDataPath+ "\n";
                        }
                        LoadCacheErrorPaths.Add(tmpDataPath);
                    }
                    
                    // Null results are dropped, and for duplicate file names the earlier folder's
                    // item is kept.
                    if (item != null)
                    {
                        if (allCacheFileName.Contains(tmpFileName) is false)
                        {
                            allCacheFileName.Add(tmpFileName);
                            allItems.Add(item);
                        }
                    }
                }
            }
        }

        // One dialog lists all failures from this call, after every folder has been read.
        if (!string.IsNullOrEmpty(loadErrorStr)&& PrefabSingleton<UIMsgConfirmPanel>.HasInstance)
        {
            var tips = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("读取配置失败提示",""), loadErrorStr);
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowExplain(tips, "继续");
        }
        return allItems;
    }

    /// <summary>
    /// 拿预制体数据
    /// </summary>
    /// <param name="dirPaths"></param>
    /// <param name="mode"></param>
    /// <param name="isIncludeUGC"></param>
    /// <returns></returns>
    public static async Task<List<GameObject>> GetPrefabByCreator(List<string> dirPaths, ECreatorMode mode,bool isIncludeUGC = true)
    {
        // Prefab counterpart of GetConfigDatasByPath. dirPaths come first and mod roots after,
        // then the whole list is reversed, so mods are scanned before dirPaths and the first
        // prefab per file name wins. Only the file name is checked against _ignorePaths here, not
        // the full path.
        List<GameObject> allItems = new();
        List<string> paths = new ();
        paths.AddRange(dirPaths);
        if (isIncludeUGC&&UGCManager.HasInstance)
        {
            for (int i = 0; i < UGCManager.Instance.ConfigModItems.Count; i++)
            {
                paths.Add(UGCManager.Instance.ConfigModItems[i].SaveFolderPath);
            }

            for (int i = 0; i < UGCManager.Instance.CreatorProjectModItems.Count; i++)
            {
                paths.Add(UGCManager.Instance.CreatorProjectModItems[i].SaveFolderPath);
            }
        }
        // After reversal, the last creator-project mod is scanned first and the first entry of
        // dirPaths last.
        paths.Reverse();
        List<string> allCacheFileName = new (); 
        string loadErrorStr = "";
        for (int preDefPathIndex = 0; preDefPathIndex < paths.Count; preDefPathIndex++)
        {
            if (Directory.Exists(paths[preDefPathIndex]))
            {
                var childs = Directory.GetFiles(paths[preDefPathIndex], "*.*", SearchOption.AllDirectories)
                    .Where(o => o.EndsWith(".prefab"))
                    .ToList();

                for (int i = 0; i < childs.Count; i++)
                {
                    string tmpDataPath = childs[i];
                    var tmpFileName = Path.GetFileName(tmpDataPath);
                    //检查文件夹是否为忽略文件夹
                    if (LoadCacheErrorPaths.Contains(tmpDataPath)||
                        _ignorePaths.Find((o => tmpFileName.Contains(o)))!=null) continue;

                    GameObject item = null;
                    var isLoadError = false;
                    // GameHelper.LoadPrefab receives the mode along with the path; its callback
                    // gives the object and an error flag.
                    await GameHelper.LoadPrefab(tmpDataPath, mode,
                        (o,r) => { item = o;isLoadError = r;});
                    if (isLoadError)
                    {
                        var obj = UGCManager.Instance.ConfigModItems.Find(o => o.SaveFolderPath == paths[preDefPathIndex]);
                        if (obj != null)
                        {
                            loadErrorStr += string.Format(Singleton<LocalizationHandler>.Instance.GetValue("创意工坊配置错误提示",""),obj.Name,tmpDataPath)+"\n";
                        }
                        else
                        {
                            loadErrorStr += tmpDataPath+ "\n";
                        }
                        LoadCacheErrorPaths.Add(tmpDataPath);
                    }
                    
                    if (item!=null)
                    {
                        if (allCacheFileName.Contains(tmpFileName) is false)
                        {
                            allCacheFileName.Add(tmpFileName);
                            allItems.Add(item);
                        }
                    }
                }
            }
        }

        if (!string.IsNullOrEmpty(loadErrorStr)&& PrefabSingleton<UIMsgConfirmPanel>.HasInstance)
        {
            var tips = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("读取配置失败提示",""), loadErrorStr);
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowExplain(tips, "继续");
        }
        return allItems;
    }
    
    /// <summary>
    /// Returns false only for "TextModule" and "CharacterCreation"; callers then turn off the
    /// direct-parent-folder filter for those folders.
    /// </summary>
    public static bool CheckFolderCanMatch(string folderName)
    {
        bool returnData = true;
        if (folderName == "TextModule"||folderName == "CharacterCreation")
        {
            returnData = false;
        }

        return returnData;
    }

    #endregion
    #region 幕间1.0相关

    #region 幕间配置
/// <summary>
/// 获取自定义幕间配置数据
/// </summary>
/// <returns></returns>
public static List<InterludeData> GetCustomInterludeTable()
{
    // Reads every top-level file in the custom interlude folder except names containing ".meta",
    // under the key "CustomInterlude"; files that load as null are left out.
    var returnData = new List<InterludeData>();
    var configFolder = GetCustomInterludeConfigFolder();
    if (Directory.Exists(configFolder))
    {
        var directory = new DirectoryInfo(configFolder);
        foreach (var item in directory.GetFiles())
        {
            if (item.FullName.IndexOf(".meta") == -1)
            {
                var interlude = GameHelper.ESLoad<InterludeData>("CustomInterlude", item.FullName);
                if (interlude != null)
                    returnData.Add(interlude);
            }
        }
    }

    return returnData;
}

public static string GetCustomInterludeConfigPath(string moduleKey)
{
    // The module key is used as the file name unchanged, without ToPinYin, unlike the module and
    // room paths further down.
    return GameHelper.GetSteamingAssetsPath() +
           "/CustomEditorData/CustomEditorInterlude/"
           + moduleKey + ".txt";
}

public static string GetCustomInterludeConfigFolder()
{
    return GameHelper.GetSteamingAssetsPath() +
           "/CustomEditorData/CustomEditorInterlude";
}

/// <summary>
/// A missing file or a load exception gives an empty list; the exception is logged.
/// </summary>
public static List<InterludeSaveData> GetInterludeSaveData()
{
    string tmpPath = GetInterludeSavePath();
    try
    {
        if (ES3.FileExists(tmpPath))
            return GameHelper.ESLoad<List<InterludeSaveData>>("InterludesSave",tmpPath);
    }
    catch (Exception e)
    {
        Debug.LogError("读取幕间存档错误: "+e.Message);
    }
    return new List<InterludeSaveData>();
}

public static List<string> GetCompleteKeyData()
{
    var tmpPath = GetCompleteKeySavePath();
    try
    {
        if (ES3.FileExists(tmpPath))
        {
            var roleKeys = GameHelper.ESLoad<List<string>>("InterludeRoleKeys",tmpPath);
            // A stored null is replaced by an empty list, so callers can add to the result
            // directly.
            roleKeys ??= new List<string>();
            return roleKeys;
        }
    }
    catch (Exception e)
    {
        Debug.LogError("读取幕间角色key存档错误: "+e.Message);
    }
    return new List<string>();
}

public static void SaveInterludeCompleteKey(List<string> keyData)
{
    // A null or empty list is ignored, so the stored keys are never cleared through this method.
    if (keyData == null || keyData.Count <= 0) return;
    var tmpPath = GetCompleteKeySavePath();
    ES3.Save("InterludeRoleKeys",keyData, tmpPath);
}

public static void SaveCustonInderludeData(InterludeData customData)
{
    // One file per ModuleKey; saving data with an existing key overwrites that module's file.
    var savePath = GetCustomInterludeConfigPath(customData.ModuleKey);
    ES3.Save<InterludeData>("CustomInterlude", customData, savePath);
}

public static string GetInterludeSavePath()
{
    // Relative path with no streaming assets prefix, handed to ES3 as is, like
    // GetCompleteKeySavePath.
    return "SaveData/InterludeSaveData.txt";
}

public static string GetCompleteKeySavePath()
{
    return "SaveData/InterludeRoleKey.txt";
}

public static void SaveInterludeVacatData(List<InterludeVacationConfig> configData)
{
    // Writes the whole list under one key, replacing the list previously stored in the file.
    var savePath = GetInterludeVacatSavePath();
    ES3.Save("InterludeVacation", configData, savePath);
}

public static async Task GetInterludeVacatData(UnityAction<List<InterludeVacationConfig>> callback)
{
    // Reads the vacation factory already loaded in ResManager, not the file written by
    // SaveInterludeVacatData, and completes without awaiting anything.
    callback?.Invoke(ResManager.Instance.InterludeVacationFactory.Datas);
}

public static string GetInterludeVacatSavePath()
{
    return GameHelper.GetSteamingAssetsPath() + "/GameModules/InterludeVacationConfig.txt";
}
        
public static void SaveInterludeStudyData(List<InterludeStudyConfig> configData)
{
    var savePath = GetInterludeStudySavePath();
    ES3.Save("InterludeStudy", configData, savePath);
}

public static async Task GetInterludeStudyData(UnityAction<List<InterludeStudyConfig>> callback)
{
    List<InterludeStudyConfig> data = new List<InterludeStudyConfig>();
    var savePath = GetInterludeStudySavePath();
    // Checks existence with File.Exists rather than ES3.FileExists; a missing file gives the
    // callback an empty list.
    if (!File.Exists(savePath))
    {
        callback?.Invoke(data);
        return;
    }

    await GameHelper.ESLoad<List<InterludeStudyConfig>>("InterludeStudy",savePath,
        (o) =>
        {
            data = o;
        });
    callback?.Invoke(data);
}

public static string GetInterludeStudySavePath()
{
    return GameHelper.GetSteamingAssetsPath() + "/GameModules/InterludeStudyConfig.txt";
}

        #endregion
        #endregion
        #region 战斗场景相关
        /// <summary>
        /// 获取公共战斗随机事件表
        /// </summary>
        /// <param name="callback"></param>
        public static async Task GetBattleSceneRandomEventTable(UnityAction<List<BattleSceneRandomEventRecord>> callback)
        {
            // The callback gets an empty list when the table file does not exist, and the loaded
            // list otherwise.
            List<BattleSceneRandomEventRecord> data = new List<BattleSceneRandomEventRecord>();
            var savePath = GetBattleSceneRandomEventTablePath();
            if (ES3.FileExists(savePath))
            {
                await  GameHelper.ESLoad<List<BattleSceneRandomEventRecord>>("BattleSceneRandomEventTable", savePath, (o) =>
                {
                    data = o;
                });
            }

            callback?.Invoke(data);
        }

        /// <summary>
        /// 战斗场景随机事件表路径
        /// </summary>
        /// <returns></returns>
        public static string GetBattleSceneRandomEventTablePath()
        {
            return GameHelper.GetSteamingAssetsPath() + "/Game/MOD_BattleSceneRandomEventTable.txt";
        }
        #endregion
            
    #region 魔法解锁

    /// <summary>
    /// 获取比如优先级和必选魔法的数据
    /// </summary>
    /// <returns></returns>
    public static string GetMagicUnlockDataPath()
    {
        // Follows CreatorHelper.CreatorMode, so External mode reads the project copy and BuiltIn
        // mode reads the streaming assets copy.
        return GetCurrentModeCreatorPath() + "/Game/MOD_MagicUnlockData.txt";
    }
    
    /// <summary>
    /// 获取比如优先级和必选魔法的数据
    /// </summary>
    /// <returns></returns>
    public static async Task GetMagicUnlockData(UnityAction<List<MagicUnlockData>> callback)
    {
        // The empty list reaches the callback when the file is absent; otherwise the loaded list
        // replaces it.
        List<MagicUnlockData> data = new List<MagicUnlockData>();
        var savePath = GetMagicUnlockDataPath();
        if (ES3.FileExists(savePath))
        {
            await GameHelper.ESLoad<List<MagicUnlockData>>("MagicUnlockData", savePath,
                (o) => { data = o; });
        }

        callback?.Invoke(data);
    }

    #endregion

    #region body

    /// <summary>
    /// 获取魔法和职业的body效果
    /// </summary>
    /// <returns></returns>
    public static string GetCareerCommonDataPath()
    {
        // This overload follows the current creator mode and is the path SaveCareeCommonData
        // writes to; the overload below takes the mode explicitly and is the one
        // GetCareerCommonData reads.
        return GetCurrentModeCreatorPath() + "/Game/MOD_CareerCommonData.txt";
    }

    public static string GetCareerCommonDataPath(ECreatorMode creatMode)
    {
        return GetCreateAssetPath(creatMode) + "/Game/MOD_CareerCommonData.txt";
    }

    /// <summary>
    /// 读取魔法和职业的动画数据
    /// </summary>
    /// <param name="creatMode"></param>
    /// <param name="callback"></param>
    public static async Task GetCareerCommonData(ECreatorMode creatMode, UnityAction<CareerCommonData> callback)
    {
        // Defaults to a new CareerCommonData when the file for that mode is missing.
        CareerCommonData data = new CareerCommonData();
        var savePath = GetCareerCommonDataPath(creatMode);
        if (ES3.FileExists(savePath))
        {
            await GameHelper.ESLoad<CareerCommonData>("CareerCommonData",savePath, (o) =>
            {
                data = o;
            });
        }

        callback?.Invoke(data);
    }
    
    public static void SaveCareeCommonData(CareerCommonData saveData)
    {
        // A null argument writes nothing.
        if(saveData!=null) ES3.Save("CareerCommonData", saveData, GetCareerCommonDataPath());
    }

    public static void SaveCommonEffectShowTable(List<CommonBattleEffectShowData> all)
    {
        // Always under the streaming assets Game folder, whatever the creator mode. Each entry
        // goes to its own file named by Id, so two entries with the same Id overwrite each other;
        // for example, Id 7 is saved to CommonBattleEffectShow/7.txt under key "Data".
        var url = GameHelper.GetSteamingAssetsPath() + "/Game/"+"CommonBattleEffectShow";
        if (!Directory.Exists(url))
        {
            Directory.CreateDirectory(url);
        }
        for (int i = 0; i < all.Count; i++)
        {
            ES3.Save("Data", all[i], url+"/"+all[i].Id+".txt");
        }
    }

    public static void DeleteCommonEffectShowTable(CommonBattleEffectShowData data)
    {
        var url = GameHelper.GetSteamingAssetsPath() + "/Game/"+"CommonBattleEffectShow";
        if (!Directory.Exists(url)) return;
    }

    #endregion

    #region 房间

    #region 编辑器房间应用
    /// <summary>
    /// 拿到指定模组的房间key
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static List<string> GetModuleRoomKeys(string moduleKey)
    {
        // ECreatorMode.All merges built-in and external rooms as the overload below describes.
        return GetModuleRoomKeys(moduleKey, ECreatorMode.All);
    }
    #endregion
    
    /// <summary>
    /// 拿到房间key
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public static List<string> GetModuleRoomKeys(string moduleKey, ECreatorMode mode)
    {
        // The room folder is GameModules/<ToPinYin of the module key>/Room under the chosen root.
        // In All mode, built-in keys that the external folder also has are dropped before the
        // external keys are appended. Example: built-in [A, B] and external [B, C] give [A, B, C],
        // with B taken from the external list.
        List<string> returnData = new List<string>();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
                var innerRooms = GetModuleRoomKeysByPath(
                    GameHelper.GetSteamingAssetsPath() + "/GameModules/" +
                    GameHelper.ToPinYin(moduleKey)+ "/Room", moduleKey);
                returnData.AddRange(innerRooms);
                break;
            case ECreatorMode.External:
                var rTERooms = GetModuleRoomKeysByPath(
                    CreatorHelper.ConfigPath + "/GameModules/" +
                    GameHelper.ToPinYin(moduleKey)+ "/Room", moduleKey);
                returnData.AddRange(rTERooms);
                break;
            case ECreatorMode.All:
                var tmpInnerPath = GameHelper.GetSteamingAssetsPath() + "/GameModules/" +
                                   GameHelper.ToPinYin(moduleKey)+ "/Room";
                var tmpRTEPath = CreatorHelper.ConfigPath + "/GameModules/" +
                                 GameHelper.ToPinYin(moduleKey)+ "/Room";
                var tmpInnerRooms = GetModuleRoomKeysByPath(tmpInnerPath, moduleKey);
                var tmpRTERooms = GetModuleRoomKeysByPath(tmpRTEPath, moduleKey);
                returnData.AddRange(tmpInnerRooms.Where(o=>tmpRTERooms.Contains(o) is false));
                returnData.AddRange(tmpRTERooms);
                break;
        }

        return returnData;
    }

    /// <summary>
    /// 拿房间名称
    /// </summary>
    /// <param name="path"></param>
    /// <param name="modelKey"></param>
    /// <returns></returns>
    public static List<string> GetModuleRoomKeysByPath(string path, string modelKey)
    {
        // Reads only *.txt files directly in the folder, not in subfolders, and collects each
        // config's RoomKey under the "Room" key; files that load as null add nothing.
        List<string> returnData = new List<string>();
        if (Directory.Exists(path))
        {
            DirectoryInfo direction = new DirectoryInfo(path);
            if (direction != null)
            {
                //循环文件夹里所有后缀为txt文件
                foreach (FileInfo roomItem in direction.GetFiles("*.txt"))
                {
                    string fileName = roomItem.Name;
                    string loadPath = path + "/" + fileName;
                    var newScript = GameHelper.ESLoad<BaseRoomConfig>("Room", loadPath);
                    if (newScript != null)
                        returnData.Add(newScript.RoomKey);
                }
            }
        }

        return returnData;
    }
    #endregion

    #region 模组配置相关

    /// <summary>
    /// 拿模组keys
    /// </summary>
    /// <returns></returns>
    public static List<string> GetModuleKeys()
    {
        // Module keys under the current mode's GameModules folder, plus "主神空间" only in BuiltIn
        // mode, with "战斗场景" appended in every mode.
        List<string> returnData = GetModuleByEditor().Select(o=>o.ModuleKey).ToList();
        if (CreatorHelper.CreatorMode == ECreatorMode.BuiltIn)
        {
            returnData.Add("主神空间");
        }
        returnData.Add("战斗场景");
        return returnData;
    }
    
    /// <summary>
    /// 拿模组keys
    /// </summary>
    /// <returns></returns>
    public static List<string> GetAllModuleKeys()
    {
        // Same as GetModuleKeys but over both roots via GetModuleByMode(All), where an external
        // module replaces a built-in one with the same key; the "主神空间" entry still depends on the
        // current mode.
        List<string> returnData = GetModuleByMode(ECreatorMode.All).Select(o=>o.ModuleKey).ToList();
        if (CreatorHelper.CreatorMode == ECreatorMode.BuiltIn)
        {
            returnData.Add("主神空间");
        }
        returnData.Add("战斗场景");
        return returnData;
    }

    /// <summary>
    /// 拿规则类模组keys
    /// </summary>
    /// <returns></returns>
    public static List<string> GetRuleModuleKeys()
    {
        return GetModuleByEditor().Where(o => o.Type == EModuleType.Rule).Select(o=>o.ModuleKey).ToList();
    }

    /// <summary>
    /// Returns External when the external root has a module with this key; any other key, including
    /// one that exists nowhere, maps to BuiltIn.
    /// </summary>
    public static ECreatorMode GetModuleMode(string moduleKey)
    {
        if (GetModuleByMode(ECreatorMode.External).Find(o => o.ModuleKey == moduleKey) != null)
        {
            return ECreatorMode.External;
        }
        else
        {
            return ECreatorMode.BuiltIn;
        }
    }

    /// <summary>
    /// 获取模组创作配置文件
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <param name="mode"></param>
    /// <returns></returns>
    public static RecordSignConfig GetRecordSign(string moduleKey, ECreatorMode  mode)
    {
        string path = GetCreateAssetPath(mode) + "/GameModules/";
        path = path + GameHelper.ToPinYin(moduleKey) + "/ModuleForm.txt";
        // Both the file and the "ModuleRecord" key must exist; otherwise a fresh RecordSignConfig
        // is returned rather than null.
        if (ES3.FileExists(path)&&ES3.KeyExists("ModuleRecord", path))
        {
            return GameHelper.ESLoad<RecordSignConfig>("ModuleRecord", path);
        }

        return new RecordSignConfig();
    }

    /// <summary>
    /// 获取模组创作配置文件
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static RecordSignConfig GetRecordSign(string moduleKey)
    {
        // Tries built-in first and external second, so a built-in record wins when both exist;
        // GetModuleByMode(All) uses the opposite precedence.
        string path = GetCreateAssetPath(ECreatorMode.BuiltIn)  + "/GameModules/";
        path = path + GameHelper.ToPinYin(moduleKey) + "/ModuleForm.txt";
        if (ES3.FileExists(path)&&ES3.KeyExists("ModuleRecord", path))
        {
            return GameHelper.ESLoad<RecordSignConfig>("ModuleRecord", path);
        }

        path = GetCreateAssetPath(ECreatorMode.External)+ "/GameModules/";
        path = path + GameHelper.ToPinYin(moduleKey) + "/ModuleForm.txt";
        if (ES3.FileExists(path)&&ES3.KeyExists("ModuleRecord", path))
        {
            return GameHelper.ESLoad<RecordSignConfig>("ModuleRecord", path);
        }

        return new RecordSignConfig();
    }

    public static RecordSignConfig GetRecordSignConfig(string path)
    {
        if (ES3.FileExists(path)&&ES3.KeyExists("ModuleRecord", path))
        {
            return GameHelper.ESLoad<RecordSignConfig>("ModuleRecord", path);
        }
        return new RecordSignConfig();
    }

    /// <summary>
    /// 根据模组key拿制作配置
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public static ModuleConfig GetModuleData(string chapter)
    {
        // GetModuleMode picks the root, so an external module with this key is read from the
        // external folder; a missing file yields a new ModuleConfig. The load key here is
        // "Module".
        var savePath = GetModuleSavePath(chapter);
        if (ES3.FileExists(savePath))
        {
            return GameHelper.ESLoad<ModuleConfig>("Module", savePath);
        }
        return new ModuleConfig();
    }
    
    public static ModuleConfig GetModuleDataByMode(string moduleKey, ECreatorMode mode)
    {
        // Returns null when no module in that mode has the key.
        return GetModuleByMode(mode).Find(o => o.ModuleKey == moduleKey);
    }

    /// <summary>
    /// 根据模组key拿制作配置
    /// </summary>
    /// <param name="chapter"></param>
    /// <returns></returns>
    public static ModuleConfig GetModuleByMode(string chapter, ECreatorMode mode)
    {
        var savePath = GetModuleSavePathByMode(chapter, mode);
        if (ES3.FileExists(savePath))
        {
            return GameHelper.ESLoad<ModuleConfig>("Module", savePath);
        }
        return new ModuleConfig();
    }

    /// <summary>
    /// 根据模组key拿大地图制作配置
    /// </summary>
    /// <param name="chaptId"></param>
    /// <returns></returns>
    public static MOD_Pack_Map GetModuleMap(string chaptId)
    {
        // Relies on GetModuleData, so a module without a saved file yields the Map of a freshly
        // constructed ModuleConfig.
        return GetModuleData(chaptId).Map;
    }

    /// <summary>
    /// 根据模组key拿大地图制作配置
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static MOD_Pack_MeshMap GetModuleMeshMap(string moduleKey)
    {
        return GetModuleData(moduleKey).MeshMap;
    }

    /// <summary>
    /// 获取所有模块信息
    /// </summary>
    public static List<ModuleConfig> GetModuleByEditor()
    {
        // Modules under the current creator mode's root.
        return GetModules(GetCurrentModeCreatorPath() + "/GameModules");
    }
    
    /// <summary>
    /// 获取所有模块信息
    /// </summary>
    public static List<ModuleConfig> GetModuleByMode(ECreatorMode mode)
    {
        // In All mode, a built-in module is dropped when an external module has the same
        // ModuleKey, and the external modules are appended after the remaining built-in ones. None
        // returns an empty list.
        var data = new List<ModuleConfig>();
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
            case ECreatorMode.External:
                data = GetModules(GetCreateAssetPath(mode) + "/GameModules");
                break;
            case ECreatorMode.All:
                var inner = GetCreateAssetPath(ECreatorMode.BuiltIn) + "/GameModules";
                var outer = GetCreateAssetPath(ECreatorMode.External) + "/GameModules";
                data.AddRange(GetModules(inner));
                var externalModules = GetModules(outer);
                data = data.Where(o => externalModules.Find((r) => r.ModuleKey == o.ModuleKey) == null).ToList();
                data.AddRange(GetModules(outer));
                break;
            case ECreatorMode.None:
                break;
        }

        return data;
    }

    /// <summary>
    /// 拿到模组
    /// </summary>
    /// <param name="dirPath"></param>
    /// <returns></returns>
    public static List<ModuleConfig> GetModules(this string dirPath)
    {
        // Looks only one level down: each immediate subfolder of dirPath counts as a module if it
        // holds a ModuleForm.txt that loads non-null. A missing folder gives an empty list.
        var data = new List<ModuleConfig>();
        if (!Directory.Exists(dirPath)) return data;
        var tmpDirs = Directory.GetDirectories(dirPath);
        for (int i = 0; i < tmpDirs.Length; i++)
        {
            var tmpInnerMPath = tmpDirs[i] + "/ModuleForm.txt";
            if (ES3.FileExists(tmpInnerMPath))
            {
                var config = GameHelper.ESLoad<ModuleConfig>
                    (ModuleConfig.GetStaticES3DataKey(), tmpInnerMPath);
                if (config != null)
                {
                    data.Add(config);
                }
            }
        }

        return data;
    }

    /// <summary>
    /// 读取主神空间地图数据
    /// </summary>
    /// <returns></returns>
    public static MOD_Pack_MainHall GetMainHallModule()
    {
        // Returns null, not a default object, when the main hall file is missing.
        MOD_Pack_MainHall mainHallModuleConfig = null;
        string loadPath = GetMainHallAssetPath();

        if (ES3.FileExists(loadPath))
        {
            mainHallModuleConfig = GameHelper.ESLoad<MOD_Pack_MainHall>
                ("Module",loadPath);
        }

        return mainHallModuleConfig;
    }
    #endregion

    #region 场景配置相关

    /// <summary>
    /// 拿到战斗场景相关的房间名
    /// </summary>
    /// <returns></returns>
    public static List<string> GetBattleScenes(this string dirPath)
    {
        // Room keys of the battle-scene module found under dirPath.
        return GetModuleRooms(GetBattleScenePath(dirPath));
    }

    /// <summary>
    /// Unlike GetModuleRoomKeysByPath, this search is recursive, so rooms in nested folders are
    /// included.
    /// </summary>
    public static List<string> GetModuleRooms(this string path)
    {
        var data = new List<string>();
        if (!Directory.Exists(path)) return data;
        var tmpFiles = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories)
            .Where(o => o.EndsWith(".txt"))
            .ToList();
        for (int i = 0; i < tmpFiles.Count; i++)
        {
            var tmpFilePath = tmpFiles[i];
            var tmpFileName = Path.GetFileName(tmpFilePath);
            var tmpConfig = GameHelper.ESLoad<BaseRoomConfig>("Room",tmpFilePath);
            if (tmpConfig != null)
            {
                data.Add(tmpConfig.RoomKey);
            }
        }

        return data;
    }
    #endregion

    #region 加载配置文件

    public static RecordSignConfig GetHallRecordConfig()
    {
        // Reads the "ModuleRecord" key from the main hall module file; a null result becomes a new
        // RecordSignConfig.
        var recordConfig = ES3.Load<RecordSignConfig>("ModuleRecord", GetMainHallAssetPath());
        if (recordConfig == null)
        {
            return new RecordSignConfig();
        }

        return recordConfig;
    }

    /// <summary>
    /// 加载房间
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <param name="roomKey"></param>
    /// <returns></returns>
    public static async Task<MOD_Data_Room> LoadRoom(string moduleKey, string roomKey)
    {
        // ModuleManager supplies the save path; an empty path makes the overload below log and
        // return null.
        var savePath = ModuleManager.Instance.GetRoomSavePath(moduleKey, roomKey);
        return await LoadRoom(moduleKey, roomKey, savePath);
    }

    /// <summary>
    /// 加载模组内房间
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <param name="roomKey"></param>
    /// <returns></returns>
    public static async Task<MOD_Data_Room> LoadRoom(string moduleKey, string roomKey, string savePath, MOD_Data_Room newScript = null, bool isLoadPath = false)
    {
        // A null or empty savePath ends the load before any object is created.
        if (string.IsNullOrEmpty(savePath))
        {
            Debug.Log("游戏内未找到模组:" + moduleKey + "或模组未存在房间:" + roomKey);
            return null;
        }

        Transform searchTarTransform = null;
        GameObject newRoom;
        // When an existing room component is passed in, its GameObject is reused and refilled;
        // otherwise a new object named after roomKey gets a fresh MOD_Data_Room.
        if (newScript != null)
        {
            newRoom = newScript.gameObject;
        }
        else
        {
            newRoom = new GameObject(roomKey);
            newScript = newRoom.AddComponent<MOD_Data_Room>();
        }
        // Config is read first because later sections branch on its exact type.
        newScript.Config = GameHelper.ESLoad<BaseRoomConfig>("Room", savePath);


        // Each section follows the same order: destroy any existing child with the section's root
        // name, load the GameObject stored under the section key, then attach it with
        // RestTransform. Destroying first means reloading into a reused room replaces the old
        // child instead of adding a second one.
        searchTarTransform = newRoom.transform.Find("DesignRoot");
        if (searchTarTransform != null)
        {
            UnityEngine.Object.DestroyImmediate(searchTarTransform.gameObject, true);
        }

        // The Design section is read without a KeyExists check; a null result is logged and the
        // rest of the room still loads.
        GameObject loadNode = GameHelper.ESLoad<GameObject>("Design", savePath);
        if (loadNode == null)
        {
            Debug.LogError($"{moduleKey}的{roomKey}Design为空");
        }
        else
        {
            GameHelper.RestTransform(loadNode.transform, newRoom.transform);
        }

        // Art, BattleRoot and Light are optional and are processed only when their key is present
        // in the file.
        if (ES3.KeyExists("Art", savePath))
        {
            searchTarTransform = newRoom.transform.Find("ArtRoot");
            if (searchTarTransform != null)
            {
                UnityEngine.Object.DestroyImmediate(searchTarTransform.gameObject, true);
            }
            loadNode = GameHelper.ESLoad<GameObject>("Art", savePath);
            if (loadNode == null)
            {
                Debug.LogError($"{moduleKey}的{roomKey},Art为空");
            }
            else
            {
                GameHelper.RestTransform(loadNode.transform, newRoom.transform);
            }
        }

        if (ES3.KeyExists("BattleRoot", savePath))
        {
            searchTarTransform = newRoom.transform.Find("BattleRoot");
            if (searchTarTransform != null)
            {
                UnityEngine.Object.DestroyImmediate(searchTarTransform.gameObject, true);
            }
            loadNode = GameHelper.ESLoad<GameObject>("BattleRoot", savePath);
            if (loadNode == null)
            {
                Debug.LogError($"{moduleKey}的{roomKey}BattleRoot为空");
            }
            else
            {
                GameHelper.RestTransform(loadNode.transform, newRoom.transform);
                // The battle root is attached but left inactive after loading.
                loadNode.gameObject.SetActive(false);
            }
        }
        // Path-finding data applies only when Config's runtime type is exactly ExploreRoomConfig,
        // not a subclass, and the file has a PathFind key.
        if (newScript.Config != null && newScript.Config.GetType() == typeof(ExploreRoomConfig) && ES3.KeyExists("PathFind", savePath))
        {
            searchTarTransform = newRoom.transform.Find("PathFindRoot");
            if (searchTarTransform != null)
            {
                UnityEngine.Object.DestroyImmediate(searchTarTransform.gameObject, true);
            }
            loadNode = GameHelper.ESLoad<GameObject>("PathFind", savePath);
            if (loadNode == null)
            {
                Debug.LogError($"{moduleKey}的{roomKey}PathFind为空");
            }

            // If loadNode is null, the calls below throw and are caught and logged here.
            // RestTransform after the try runs only when loadNode is set.
            try
            {
                // Without isLoadPath, the path-finding node is kept inactive and its graphs are
                // not deserialized.
                if (!isLoadPath)
                {
                    loadNode.gameObject.SetActive(false);
                }
                System.Diagnostics.Stopwatch tableWatch = new System.Diagnostics.Stopwatch();
                tableWatch.Start();
                // An AstarPath component is ensured on the node, so the graph data has a component
                // to go into.
                AstarPath pathFindScript = loadNode.GetComponent<AstarPath>();
                if (pathFindScript == null)
                {
                    pathFindScript = loadNode.AddComponent<AstarPath>();
                }
                tableWatch.Stop();
                GameHelper.MyDebug("创建地图的时间: " + tableWatch.Elapsed.TotalMilliseconds);
                if (isLoadPath)
                {
                    // Graph bytes come from the "PathFindScript" key of the same file and are
                    // applied only if the component's data object exists.
                    byte[] info = new byte[0];
                    await GameHelper.ESLoad<byte[]>("PathFindScript", savePath, (o) => { info = o; });
                    if (pathFindScript.data != null)
                        pathFindScript.data.DeserializeGraphs(info);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }

            if (loadNode != null)
                GameHelper.RestTransform(loadNode.transform, newRoom.transform);
        }

        if (ES3.KeyExists("Light", savePath))
        {
            searchTarTransform = newRoom.transform.Find("LightRoot");
            if (searchTarTransform != null)
            {
                UnityEngine.Object.DestroyImmediate(searchTarTransform.gameObject, true);
            }

            loadNode = GameHelper.ESLoad<GameObject>("Light", savePath);
            if (loadNode == null)
            {
                Debug.LogError($"{moduleKey}的{roomKey}Light为空");
            }
            else
            {
                GameHelper.RestTransform(loadNode.transform, newRoom.transform);
            }
        }

        // Any camera saved with the room is removed and replaced below by a prefab chosen from
        // Config's exact type.
        searchTarTransform = newRoom.transform.Find("Camera");
        if (searchTarTransform != null)
        {
            UnityEngine.Object.DestroyImmediate(searchTarTransform.gameObject, true);
        }

        if (newScript.Config != null)
        {
            // Battle rooms get the BattleCamera prefab renamed to "Camera", which the Find above
            // matches on a later reload. Text, mesh and map rooms get no camera, and every other
            // config type gets the generic Camera prefab.
            if (newScript.Config.GetType() == typeof(BattleRoomConfig))
            {
                var battleCamera = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/BattleCamera");
                GameHelper.RestTransform(battleCamera, newRoom.transform);
                battleCamera.gameObject.name = "Camera";
            }
            else if (newScript.Config.GetType() != typeof(TextRoomConfig)
                     && newScript.Config.GetType() != typeof(MeshRoomConfig)
                     && newScript.Config.GetType() != typeof(MapRoomConfig))
            {
                GameHelper.RestTransform(GameHelper.Alloc<Transform>
                    ("GameModule/Common/Prefabs/Camera"), newRoom.transform);
            }
        }
        // Runs last so the post-process and animator components of every loaded section are
        // included.
        LoadRoomExtendComponents(newRoom);

        return newScript;
    }

    /// <summary>
    /// Declared async void, so the method returns at its first await and applies the graphs later;
    /// callers cannot wait for it or catch its exceptions.
    /// </summary>
    public static async void LoadAstarPathData(AstarPath pathScript, string loadPath)
    {
        byte[] info = new byte[0];
        await GameHelper.ESLoad<byte[]>("PathFindScript", loadPath, (o) => { info = o; });
        if (pathScript.data != null)
            pathScript.data.DeserializeGraphs(info);
    }

    /// <summary>
    /// 加载房间挂的地图处理脚本
    /// </summary>
    /// <param name="room"></param>
    public static void LoadRoomExtendComponents(GameObject room)
    {
        // Inactive children are included; each PostProcessAutoAdjust has Load called on it.
        room.GetComponentsInChildren<PostProcessAutoAdjust>(true).ToList().ForEach((o) =>
        {
            o.Load();
        });
        // An Animator without an EasySave_Animator gets one added and calls Save on it instead of
        // Load; an Animator that already has one calls Load.
        room.GetComponentsInChildren<Animator>(true).ToList().ForEach((o =>
        {
            var tmpS = o.gameObject.GetComponent<EasySave_Animator>();
            if (tmpS == null)
            {
                tmpS = o.gameObject.AddComponent<EasySave_Animator>();
                tmpS.Save();
                return;
            }
            tmpS.Load();
        }));
    }

    #region 相关路径获取
    /// <summary>
    /// 主神空间配置文件的保存路径
    /// </summary>
    /// <returns></returns>
    public static string GetMainHallAssetPath()
    {
        // The main hall module sits in the built-in root, under the ToPinYin form of "主神空间".
        return GameHelper.GetSteamingAssetsPath() + "/GameModules/" +
               GameHelper.ToPinYin("主神空间") + "/ModuleForm.txt";
    }

    public static string GetBattleScenePath(string path)
    {
        // Example: path P gives P/<ToPinYin of "战斗场景">/Room; the caller supplies the GameModules
        // folder as P.
        return path
               + "/" + GameHelper.ToPinYin("战斗场景") + "/Room";
    }

    /// <summary>
    /// 根据模组Key拿配置保存地址
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static string GetModulePathByMode(string moduleKey,ECreatorMode mode)
    {
        // The module folder is GameModules/<ToPinYin of moduleKey> under the mode's root.
        return GetCreateAssetPath(mode)
                   + "/GameModules/" + GameHelper.ToPinYin(moduleKey);
    }

    public static string GetModuleSavePath(string moduleKey)
    {
        // GetModuleMode infers the mode, so an external module takes priority over a built-in one
        // with the same key.
        var tmpMode = GetModuleMode(moduleKey);
        return GetModuleSavePathByMode(moduleKey, tmpMode);
    }

    /// <summary>
    /// 根据模组Key拿配置保存地址
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static string GetModuleSavePathByMode(string moduleKey,ECreatorMode mode)
    {
        return GetModulePathByMode(moduleKey, mode) + "/ModuleForm.txt";
    }
    
    /// <summary>
    /// 拿到地图房间的保存地址
    /// </summary>
    /// <param name="path"></param>
    /// <param name="moduleKey"></param>
    /// <param name="roomKey"></param>
    public static string GetRoomSavePath(string path,string moduleKey, string roomKey)
    {
        // An empty module key falls back to "主神空间". Example: root P, module M and room R give
        // P/GameModules/ToPinYin(M)/Room/ToPinYin(R).txt.
        if (string.IsNullOrEmpty(moduleKey))
        {
            moduleKey = "主神空间";
        }

        return path + "/GameModules/" +
               GameHelper.ToPinYin(moduleKey) + "/Room/"
               + GameHelper.ToPinYin(roomKey) + ".txt";
    }

    public static string GetCurrentModeCreatorPath()
    {
        // Root for CreatorHelper.CreatorMode; every path built from this changes when the mode
        // changes.
        return GetCreateAssetPath(CreatorHelper.CreatorMode);
    }

    /// <summary>
    /// 拿到资源库地址
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    public static string GetCreateAssetPath(ECreatorMode mode)
    {
        // BuiltIn and All both map to the streaming assets root and External maps to
        // CreatorHelper.ConfigPath; None and any other value leave the root empty.
        string returnPath = "";
        switch (mode)
        {
            case ECreatorMode.BuiltIn:
            case ECreatorMode.All:
                returnPath = GameHelper.GetSteamingAssetsPath();
                break;
            case ECreatorMode.External:
                returnPath = CreatorHelper.ConfigPath;
                break;
        }

        return returnPath;
    }

    /// <summary>
    /// 已经录制音频数据保存路径
    /// </summary>
    /// <returns></returns>
    public static string GetAudioRecordSavaPath()
    {
        return GameHelper.GetSteamingAssetsPath() + "/Voice/AudioCreatRecord.txt";
    }

    #endregion

    #region 地图相关

    /// <summary>
    /// 模块下地图保存路径
    /// </summary>
    /// <param name="path">指定路径</param>
    /// <param name="moduleKey">模块</param>
    /// <param name="mapRoomKey">地图保存路径</param>
    /// <returns></returns>
    public static string GetMapRoomSavePath(string path, string moduleKey, string mapRoomKey)
    {
        // An empty module key falls back to "主神空间", and an empty map key returns an empty string
        // instead of a path. Map files live in the module's BigMap folder.
        if (string.IsNullOrEmpty(moduleKey))
        {
            moduleKey = "主神空间";
        }

        moduleKey = GameHelper.ToPinYin(moduleKey);
        if (string.IsNullOrEmpty(mapRoomKey)) return string.Empty;
        mapRoomKey = GameHelper.ToPinYin(mapRoomKey);
        return path + "/GameModules/" +
               GameHelper.ToPinYin(moduleKey) + "/BigMap/"
               + GameHelper.ToPinYin(mapRoomKey) + ".txt";
    }

    /// <summary>
    /// 拿所有的地图Key
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static List<string> GetAllMapKey(string moduleKey)
    {
        // Built-in root only. Top-level files in BigMap are read under "BigMapConfig", skipping
        // names that contain .meta, .rtmeta or .rtview; null configs and empty MapKeys add
        // nothing.
        List<string> returnData = new List<string>();

        string path = GameHelper.GetSteamingAssetsPath() + "/GameModules/";
        if (string.IsNullOrEmpty(moduleKey))
        {
            moduleKey = "主神空间";
        }

        moduleKey = GameHelper.ToPinYin(moduleKey);

        string mapFolderPath = path + moduleKey + "/BigMap";
        if (!Directory.Exists(mapFolderPath))
        {
            return returnData;
        }

        DirectoryInfo direction = new DirectoryInfo(mapFolderPath);
        foreach (FileInfo roomItem in direction.GetFiles())
        {
            if (!roomItem.FullName.Contains(".meta") && !roomItem.FullName.Contains(".rtmeta")
                                                     && !roomItem.FullName.Contains(".rtview"))
            {
                // Skips editor side files, and ignores files that load no map config.
                var mapConfig = ES3.Load<MapConfig>("BigMapConfig", roomItem.FullName);
                if (mapConfig != null && string.IsNullOrEmpty(mapConfig.MapKey) is false)
                    returnData.Add(mapConfig.MapKey);
            }
        }

        return returnData;
    }

    /// <summary>
    /// 拿所有的地图Key
    /// </summary>
    /// <param name="moduleKey"></param>
    /// <returns></returns>
    public static List<string> GetAllMapKey(string moduleKey, ECreatorMode mode)
    {
        // An empty module key falls back to "主神空間" only for naming the folder; BuiltIn and
        // External read just their own BigMap folder.
        List<string> returnData = new List<string>();

        string tmpPath = string.Empty;
        if (string.IsNullOrEmpty(moduleKey))
        {
            moduleKey = "主神空间";
        }

        tmpPath = GameHelper.ToPinYin(moduleKey);

        switch (mode)
        {
            case ECreatorMode.BuiltIn:
            case ECreatorMode.External:
                var tmpMapFolderPath =
                    GetCreateAssetPath(mode)
                    + "/GameModules/" + tmpPath + "/BigMap";
                returnData.AddRange(GetModuleMapkeys(tmpMapFolderPath));
                break;
            case ECreatorMode.All:
                // All mode does not merge: it returns the external keys when there are any and
                // falls back to the built-in keys only when the external folder yields none.
                // Example: external [M1] and built-in [M1, M2] give [M1].
                var tmpOuterModuleKeys = GetModuleMapkeys(GetCreateAssetPath(ECreatorMode.External)
                                                          + "/GameModules/" + tmpPath + "/BigMap");
                if (tmpOuterModuleKeys != null && tmpOuterModuleKeys.Count > 0)
                {
                    returnData.AddRange(tmpOuterModuleKeys);
                }
                else
                {
                    var tmpInnerModuleKeys = GetModuleMapkeys(GetCreateAssetPath(ECreatorMode.BuiltIn)
                                                              + "/GameModules/" + tmpPath + "/BigMap");
                    returnData.AddRange(tmpInnerModuleKeys);
                }

                break;
        }

        return returnData;
    }

    /// <summary>
    /// 从地图文件夹路径拿模组可以加载的地图
    /// </summary>
    /// <param name="mapFolderPath"></param>
    /// <returns></returns>
    private static List<string> GetModuleMapkeys(string mapFolderPath)
    {
        // Same file filtering as the built-in-only GetAllMapKey, with each examined file path
        // written to the log.
        var returnData = new List<string>();
        if (!Directory.Exists(mapFolderPath)) return returnData;

        DirectoryInfo direction = new DirectoryInfo(mapFolderPath);
        foreach (FileInfo roomItem in direction.GetFiles())
        {
            if (roomItem.FullName.Contains(".meta") is false && !roomItem.FullName.Contains(".rtmeta")
                                                              && !roomItem.FullName.Contains(".rtview"))
            {
                Debug.Log(roomItem.FullName);
                var mapConfig = ES3.Load<MapConfig>("BigMapConfig", roomItem.FullName);
                if (string.IsNullOrEmpty(mapConfig.MapKey) is false)
                    returnData.Add(mapConfig.MapKey);
            }
        }

        return returnData;
    }

    #endregion

    #region 角色模型配置

    /// <summary>
    /// 加载角色模型
    /// </summary>
    /// <param name="modelName"></param>
    /// <param name="callback"></param>
    /// <returns></returns>
    public static async Task LoadRoleModel(string modelName, UnityAction<GameObject> callback)
    {
        // The model list comes from the editor's module info when a CreatorProjectManager exists
        // and from ResManager's factory otherwise; the first model whose ModelName matches exactly
        // is used. No match, or an empty factory list, returns without invoking the callback.
        RoleModelData tarModelConfig = null;
        if (CreatorProjectManager.HasInstance)
        {
            var tmpModels = CreatorHelper.ModuleEditorInfo.RoleModels;
            for (int i = 0; i < tmpModels.Count; i++)
            {
                var tmpModel = tmpModels[i];
                if (tmpModel.ModelName == modelName)
                {
                    tarModelConfig = tmpModel;
                    break;
                }
            }
        }
        else
        {
            var tmpModels = ResManager.Instance.RoleModelFactory.AllRoleModel;
            if (tmpModels == null || tmpModels.Count <= 0) return;
            for (int i = 0; i < tmpModels.Count; i++)
            {
                var modelConfig = tmpModels[i];
                if (modelConfig != null&&modelConfig.ModelName==modelName)
                {
                    tarModelConfig = modelConfig;
                    break;
                }
            }
        }

        if (tarModelConfig==null) return;

        //加载模型预制体,并设置角色对话的信息对象
        var modeTemp = GameHelper.Alloc<RoleModel>("Prefabs/Model_Template");
        // The template prefab instance is renamed to the model name and configured by its
        // RTERoleModelConfig before being handed to the callback.
        modeTemp.transform.name = modelName;
        modeTemp.gameObject.GetComponent<RTERoleModelConfig>().
            LoadRoleModel(tarModelConfig, modeTemp.gameObject);
        callback.Invoke(modeTemp.gameObject);
    }

    public static RoleModelData GetTarRoleModel(string modelName)
    {
        // Searches only the editor's module info list; returns null when no ModelName matches.
        RoleModelData tarModelConfig = null;
        var tmpModels = CreatorHelper.ModuleEditorInfo.RoleModels;
        for (int i = 0; i < tmpModels.Count; i++)
        {
            var tmpModel = tmpModels[i];
            if (tmpModel.ModelName == modelName)
            {
                tarModelConfig = tmpModel;
                break;
            }
        }

        return tarModelConfig;
    }
    public static HeadIconData GetRoleModelHeadIcon(RoleModelData modelData, string headKey)
    {
        // Returns the first icon whose reference Key equals headKey, skipping null icons and icons
        // without a reference. Failing that, it returns the first icon of the Default expression
        // type, or null when there is none.
        HeadIconData returnData = null;
        for (int i = 0; i < modelData.HeadIcons.Count; i++)
        {
            var headIcon = modelData.HeadIcons[i];
            if (headIcon != null&& headIcon.IconResference != null)
            {
                if (headIcon.IconResference.Key == headKey)
                {
                    returnData = headIcon;
                    break;
                }
            }
        }

        if (returnData == null)
        {
            return modelData.HeadIcons.Find(o => o.Type== HeadIconData.EExpression.Default);
        }

        return returnData;
    }

    #endregion

    #region 讲话配置
    
    public static string GetSpeakSavePath()
    {
        // Always the built-in Game folder, whatever the creator mode.
        return GetCreateAssetPath(ECreatorMode.BuiltIn) + "/Game/MOD_SpeakConfigData.txt";
    }

    #endregion
    #endregion
    #region 魔典配置

    public static List<StarSkyData> LoadModianExcelData()
    {
        List<StarSkyData> datas = new ();
        // Reads MoDian/MoDian.xlsx under streaming assets through ExcelManager; when the workbook
        // does not load, an empty list is returned.
        DataSet dataSet = ExcelManager.LoadExcelFile(GameHelper.GetSteamingAssetsPath() + "/"
                                                                                        + "MoDian/MoDian.xlsx");
        if(dataSet!=null) datas = ExcelManager.LoadCustomPlayData(dataSet);

        return datas;
    }
    
    public static List<StarSkyData> LoadModianExcelSpecialData()
    {
        List<StarSkyData> datas = new ();
        // Same as LoadModianExcelData but for MoDianSpecial.xlsx.
        DataSet dataSet = ExcelManager.LoadExcelFile(GameHelper.GetSteamingAssetsPath() + "/"
                                                     + "MoDian/MoDianSpecial.xlsx");
        if(dataSet!=null) datas = ExcelManager.LoadCustomPlayData(dataSet);

        return datas;
    }
    #endregion

    #region 道具静态数据
    /// <summary>
    /// 拿到游戏内所有道具数据
    /// </summary>
    /// <returns></returns>
    public static List<ItemData> GetItemDatas()
    {
        List<ItemData> _cacheItemTable = new (); 
        if (_cacheItemTable.Count == 0)
        {
            GetConfigDatas<ItemData>("Game/Item", o =>
            {
                _cacheItemTable = o;
            });
        }

        return _cacheItemTable;
    }
    #endregion

    #region 配置相关

    /// <summary>
    /// 编辑器内角色列表
    /// </summary>
    /// 
    [ES3NonSerializable]
    public static List<SpeakerConfigData> _cacheSpeakList = new List<SpeakerConfigData>();
    /// <summary>
    /// Keys of the Speaker sheet in the editor's cached sheet map; an empty map gives an empty
    /// list. The list is rebuilt on every read.
    /// </summary>
    public static List<string> AllSpeakers
    {
        get
        {
            List<string> data = new List<string>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.Speaker])
            {
                data.Add(item.Key);
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的附加动画配置
    /// </summary>
    [ES3NonSerializable]
    public static List<string> AllExtraAnim
    {
        get
        {
            List<string> data = new List<string>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same shape as AllSpeakers, over the ExtraAnim sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.ExtraAnim])
            {
                data.Add(item.Key);
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的 buff 配置列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorConfigBuffList
    {
        get
        {
            // Built anew on each read from the Buff sheet of the cached sheet map.
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.Buff])
            {
                // Each sheet entry maps a display name to an id stored as text. A value that is
                // not an integer makes int.Parse throw and breaks the dropdown, and a map that
                // lacks the sheet type throws as well.
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的模组 Key
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<string> ModuleKeys
    {
        get
        {
            ValueDropdownList<string> data = new ValueDropdownList<string>();
            // Rebuilt on each read, so every access rescans the module folders through
            // GetModuleKeys.
            foreach (var item in GetModuleKeys())
            {
                data.Add(item);
            }

            return data;
        }
    }
    
    [ES3NonSerializable]
    public static ValueDropdownList<string> AllModuleKeys
    {
        get
        {
            // Like ModuleKeys but over both roots, via GetAllModuleKeys.
            ValueDropdownList<string> data = new ValueDropdownList<string>();
            foreach (var item in GetAllModuleKeys())
            {
                data.Add(item);
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的羁绊列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorConfigRelationList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same shape as EditorConfigBuffList, with ids parsed from the RelationSkillData
            // sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.RelationSkillData])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    public static List<string> Modules
    {
        get
        {
            // Cached in _modules after the first non-empty result. The folders are rescanned only
            // while the cache is null or empty, so modules added later do not appear through this
            // property.
            if (_modules == null || _modules.Count == 0)
            {
                _modules = GetModuleKeys();
            }

            return _modules;
        }
    }

    /// <summary>
    /// 所有战斗场景Key
    /// </summary>
    /// <returns></returns>
    public static List<string> GetBattleSceneKeys()
    {
        // Built-in battle-scene rooms, joined with the external ones only in External mode; Union
        // also removes duplicate keys.
        List<string> data = new List<string>();
        string mainPath = GetCreateAssetPath(ECreatorMode.BuiltIn) + "/GameModules/";
        data.AddRange(GetBattleScenes(mainPath));
        if (CreatorHelper.CreatorMode == ECreatorMode.External)
        {
            mainPath = GetCreateAssetPath(ECreatorMode.External) + "/GameModules/";
            data = data.Union(GetBattleScenes(mainPath)).ToList();
        }

        return data;
    }

    /// <summary>
    /// 模组Key总列表
    /// </summary>
    public static List<string> RuleModules
    {
        get
        {
            // Recomputed on each read; unlike Modules, it has no cache.
            return GetRuleModuleKeys();
        }
    }

    /// <summary>
    /// 编辑器内角色列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorConfigCharacterList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern as EditorConfigBuffList, reading the Charator sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.Charator])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的物品列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorConfigItemList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the Item sheet; values are parsed as item ids.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.Item])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的天赋配置
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorTraitIdList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the Trait sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.Trait])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }
    
    /// <summary>
    /// 编辑器内的成就配置
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorGameAchievementIdList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the GameAchievementTableData sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.GameAchievementTableData])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的神话号码配置
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorMythicalItemIndexList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the MythicalItem sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.MythicalItem])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的角色OP技能
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorRoleSkillIdList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the RoleSkill sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.RoleSkill])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }
    
    /// <summary>
    /// 编辑器内的OP怪物技能
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorMonsterSkillIdList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the MonsterSkill sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.MonsterSkill])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }
                

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的魔法技列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorMagicIdList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the Magic sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.Magic])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的角色模型列表
    /// </summary>
    [ES3NonSerializable]
    public static List<string> EditorRoleModelNames
    {
        get
        {
            // Returns whatever the editor's module info exposes as RoleModelNames.
            return CreatorHelper.ModuleEditorInfo.RoleModelNames;
        }
    }

    /// <summary>
    /// 编辑器内的角色主动技能列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorExploreInitiativeSkillList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the ExploreInitiativeSkill sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.ExploreInitiativeSkill])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器内的场景素材列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<string> EditorSceneTemplateList
    {
        get
        {
            ValueDropdownList<string> data = new ValueDropdownList<string>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.SceneTempate])
            {
                // Values stay strings here, unlike the int dropdowns, so no parsing is involved.
                data.Add(item.Key, item.Value);
            }

            return data;
        }
    }

    
    /// <summary>
    /// 编辑器内的搭档列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorPartnerList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the Partner sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.Partner])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }

    /// <summary>
    /// 编辑器 通用技能动画数据列表
    /// </summary>
    [ES3NonSerializable]
    public static ValueDropdownList<int> EditorCommonBattleEffectShowList
    {
        get
        {
            ValueDropdownList<int> data = new ValueDropdownList<int>();
            if (CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.Count == 0) return data;
            // Same pattern, reading the CommonBattleEffectShow sheet.
            foreach (var item in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[ESheetType.CommonBattleEffectShow])
            {
                data.Add(item.Key, int.Parse(item.Value));
            }

            return data;
        }
    }
    
    #endregion

    #region 声音相关工具
    /// <summary>
    /// Files are looked up recursively under Application.streamingAssetsPath plus folderPath, .mp3
    /// files first and then .wav. Directory.GetFiles throws if that folder does not exist, and
    /// files that fail to load are left out.
    /// </summary>
    public static List<ByteData> LoadAllAudioFiles(string folderPath)
    {
        List<ByteData> audioDataList = new List<ByteData>();

        // 构建完整的文件夹路径
        string fullPath = Path.Combine(Application.streamingAssetsPath, folderPath);

        // 获取文件夹中所有支持的音频文件
        string[] audioFiles = Directory.GetFiles(fullPath, "*.mp3", SearchOption.AllDirectories)
            .Concat(Directory.GetFiles(fullPath, "*.wav", SearchOption.AllDirectories))
            .ToArray();

        foreach (var filePath in audioFiles)
        {
            ByteData audioData = LoadAudioAsByteData(filePath);
            if (audioData!= null)
            {
                audioDataList.Add(audioData);
            }
        }

        return audioDataList;
    }
    
    public static ByteData LoadAudioAsByteData(string audioFilePath)
    {
        // The request is started and then polled until isDone, so the call blocks the calling
        // thread for the whole read; the using block disposes the request on both outcomes.
        using (UnityWebRequest www = UnityWebRequest.Get(audioFilePath))
        {
            www.SendWebRequest();

            while (!www.isDone) { }

            if (www.result == UnityWebRequest.Result.Success)
            {
                byte[] audioData = www.downloadHandler.data;
                string fileName = Path.GetFileName(audioFilePath);
                // The result pairs the raw bytes with the file name, extension included.
                return new ByteData(audioData, fileName);
            }
            else
            {
                Debug.LogError("Failed to load audio file: " + audioFilePath + ", Error: " + www.error);
                return null;
            }
        }
    }
    #endregion
    #region 图片合集
    /// <summary>
    /// 异步加载转换器
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static async Task AudioFromString(string input, UnityAction<AudioClip> action)
    {
        // Parses line-based text such as "ReferenceType:1" followed by "Key:abc": the number
        // becomes the reference type and the trimmed rest becomes the key. Lines must start
        // exactly with the prefix; a later matching line overrides an earlier one, and an
        // unparseable type keeps the default.
        var data = new AudioResourceReference();
        var lines = input.Split('\n');
        foreach (var line in lines)
        {
            if (line.StartsWith("ReferenceType:"))
            {
                // int.TryParse accepts surrounding white space, so a trailing carriage return from
                // Windows line endings still parses; the key side uses Trim for the same case.
                if (int.TryParse(line.Substring("ReferenceType:".Length), out var refType))
                {
                    data.ReferenceType = (EAudioReferenceType)refType;
                }
            }
            //不同类型设置的值不同
            else if (line.StartsWith("Key:"))
            {
                data.Key = line.Substring("Key:".Length).Trim();
            }
        }
        await ResourceLibraryHelper.GetResLoad(data, action);
    }
    
    /// <summary>
    /// 异步加载转换器
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static async Task SpriteFromString(string input, UnityAction<Sprite> action)
    {
        // Same parser as AudioFromString, producing a texture reference that ResourceLibraryHelper
        // resolves to a Sprite.
        var data = new TextureResourceReference();
        var lines = input.Split('\n');
        foreach (var line in lines)
        {
            if (line.StartsWith("ReferenceType:"))
            {
                if (int.TryParse(line.Substring("ReferenceType:".Length), out var refType))
                {
                    data.ReferenceType = (ETextureReferenceType)refType;
                }
            }
            //不同类型设置的值不同
            else if (line.StartsWith("Key:"))
            {
                data.Key = line.Substring("Key:".Length).Trim();
            }
        }
        await ResourceLibraryHelper.GetResLoad(data, action);
    }
    
    /// <summary>
    /// 异步加载转换器
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static async Task TextureFromString(string input, UnityAction<Texture2D> action)
    {
        // Same parser again, resolved to a Texture2D.
        var data = new TextureResourceReference();
        var lines = input.Split('\n');
        foreach (var line in lines)
        {
            if (line.StartsWith("ReferenceType:"))
            {
                if (int.TryParse(line.Substring("ReferenceType:".Length), out var refType))
                {
                    data.ReferenceType = (ETextureReferenceType)refType;
                }
            }
            //不同类型设置的值不同
            else if (line.StartsWith("Key:"))
            {
                data.Key = line.Substring("Key:".Length).Trim();
            }
        }
        await ResourceLibraryHelper.GetResLoad(data, action);
    }
    #endregion

    /// <summary>
    /// Reports whether the edited field is the identifying key of its parent object: ModuleKey for
    /// modules, RoleName for speakers, ModelName for role models, Index for mythical items and
    /// creation data, ItemId for items, CharacterId for characters, and Id for the other listed
    /// types. Types are compared exactly, and null input returns false.
    /// </summary>
    public static bool SheetDataMemberCheck(Battlehub.RTEditor.CustomTypeFieldAccessor<object> value)
    {
        if (value!=null)
        {
            if (value.ParentValue != null)
            {
                var tmpType = value.ParentValue.GetType();
                
                if (tmpType == typeof(ModuleConfig))
                {
                    if (value.Name == "ModuleKey")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(TraitData))
                {
                    if (value.Name == "Id")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(SpeakerConfigData))
                {
                    if (value.Name == "RoleName")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(RoleModelData))
                {
                    if (value.Name == "ModelName")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(MythicalItemData))
                {
                    if (value.Name == "Index")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(BattleSkillTableData))
                {
                    if (value.Name == "Id")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(MagicData))
                {
                    if (value.Name == "Id")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(ItemData))
                {
                    if (value.Name == "ItemId")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(BuffTableData))
                {
                    if (value.Name == "Id")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(CareerData))
                {
                    if (value.Name == "Id")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(CharacterData))
                {
                    if (value.Name == "CharacterId")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(CharacterCreationData))
                {
                    if (value.Name == "Index")
                    {
                        return true;
                    }
                }
                else if (tmpType == typeof(ItemProcessData))
                {
                    if (value.Name == "Id")
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// Lists the keys already in use for the parent object's type, drawn from ResManager's loaded
    /// data, and covers the same types as SheetDataMemberCheck. selfKey is removed once, so the
    /// edited object's own key does not count against it. Example: ids 1, 2, 3 with selfKey "2"
    /// give ["1", "3"].
    /// </summary>
    public static List<string> GetAllKeys(Battlehub.RTEditor.CustomTypeFieldAccessor<object> value, string selfKey ="")
    {
        List<string> data = new List<string>();
        if(value==null)return data; 
        if(value.ParentValue == null) return data;
        var tmpType = value.ParentValue.GetType();
        if (tmpType == typeof(ModuleConfig))
        {
            // Module keys come from GetAllModuleKeys, so they include "战斗场景" and, in BuiltIn mode,
            // "主神空间".
            data = GetAllModuleKeys();
        }
        else if (tmpType == typeof(TraitData))
        {
            ResManager.Instance.Data.TraitFactory.All.ForEach((o) =>
            {
                data.Add(o.Id.ToString());
            });
        }
        else if (tmpType == typeof(SpeakerConfigData))
        {
            ResManager.Instance.Data.SpeakerDatas.All.ForEach((o) =>
            {
                data.Add(o.RoleName);
            });
        }
        else if (tmpType == typeof(RoleModelData))
        {
            ResManager.Instance.Data.RoleModelFactory.All.ForEach((o) =>
            {
                data.Add(o.ModelName);
            });
        }
        else if (tmpType == typeof(BattleSkillTableData))
        {
            var tmpBattleData = value.ParentValue as BattleSkillTableData;
            if (tmpBattleData != null)
            {
                // Battle skills are drawn from the monster table or the character table depending
                // on IsMonster.
                if(tmpBattleData.IsMonster == false)
                    ResManager.Instance.Data.CharacterBattleSkillData.All.ForEach((o) =>
                    {
                        data.Add(o.Id.ToString());
                    });
                else
                {
                    ResManager.Instance.Data.MonsterBattleSkillData.All.ForEach((o) =>
                    {
                        data.Add(o.Id.ToString());
                    });
                }
            }
        }
        else if (tmpType == typeof(MythicalItemData))
        {
            ResManager.Instance.Data.MythicalFactory.All.ForEach((o) =>
            {
                data.Add(o.Index.ToString());
            });
        }
        else if (tmpType == typeof(MagicData))
        {
            ResManager.Instance.Data.MagicSkillData.All.ForEach((o) =>
            {
                data.Add(o.Id.ToString());
            });
        }
        else if (tmpType == typeof(ItemData))
        {
            ResManager.Instance.Data.ItemFactory.All.ForEach((o) =>
            {
                // Items use GetUniqueId rather than a plain Id field.
                data.Add(o.GetUniqueId().ToString());
            });
        }
        else if (tmpType == typeof(BuffTableData))
        {
            ResManager.Instance.Data.BuffFactory.All.ForEach((o) =>
            {
                data.Add(o.Id.ToString());
            });
        }
        else if (tmpType == typeof(CareerData))
        {
            ResManager.Instance.Data.CareerFactory.All.ForEach((o) =>
            {
                data.Add(o.Id.ToString());
            });
        }
        else if (tmpType == typeof(CharacterData))
        {
            ResManager.Instance.Data.CharaFactory.All.ForEach((o) =>
            {
                data.Add(o.CharacterId.ToString());
            });
        }
        else if (tmpType == typeof(CharacterCreationData))
        {
            ResManager.Instance.Data.CreationFactory.All.ForEach((o) =>
            {
                data.Add(o.Index.ToString());
            });
        }
        else if (tmpType == typeof(ItemProcessData))
        {
            ResManager.Instance.Data.ItemProcessResFactory.All.ForEach((o) =>
            {
                data.Add(o.Id.ToString());
            });
        }

        if (!string.IsNullOrEmpty(selfKey))
        {
            if (data.Contains(selfKey))
            {
                data.Remove(selfKey);
            }
        }

        return data;
    }

    public static string GetSceneTemplatePath(string path, string templateName)
    {
        // Example: root P and template T give P/Game/SceneTemplate/T.txt.
        return path + "/Game/SceneTemplate/" + templateName 
               + ".txt";
    }

    /// <summary>
    /// 测试读取模板
    /// </summary>
    /// <param name="path"></param>
    public static async Task<GameObject> LoadSceneTemplate(string path)
    {
        //和rte里模板使用的方法差不多，可以一对修改
        GameObject item = null;
        // A null result is logged with the path and returned as null.
        var isLoadError = false;
        await GameHelper.ESLoad<GameObject>
            ("SceneTemplate", path,
                (o, r) => { item = o; isLoadError = r; });
        if (item == null)
        {
            Debug.LogError("读取场景素材失败. 路径:" + path);
            return item;
        }

        var tmpTemplater = item.GetComponent<RTESceneTemplateConfig>();
        // Only templates with an RTESceneTemplateConfig and a PathRoot get path data. The object
        // is renamed after the template, an AstarPath is ensured on PathRoot, and graphs from the
        // same file's "PathFindScript" key are applied when the component has data.
        if (tmpTemplater != null && tmpTemplater.PathRoot != null)
        {
            tmpTemplater.transform.name = tmpTemplater.Data.TemplateName;
            var tmpPath = tmpTemplater.PathRoot.GetComponent<AstarPath>();
            if (tmpPath == null)
            {
                tmpPath = tmpTemplater.PathRoot.gameObject.AddComponent<AstarPath>();
            }
            byte[] info = new byte[0];
            await GameHelper.ESLoad<byte[]>("PathFindScript", path, (o) => { info = o; });
            if (tmpPath.data != null)
                tmpPath.data.DeserializeGraphs(info);
        }

        return item;
    }

    /// <summary>
    /// 获取场景素材保存地址
    /// </summary>
    /// <param name="templateName"></param>
    public static string GetSceneTemplateavePath(string templateName)
    {
        string path = "";
        string suffix = "/Game/SceneTemplate/" + templateName 
                                              + ".txt";
        // Search order: the external project's file when a CreatorProjectManager exists, then each
        // creator-project mod's config folder in list order, and finally the built-in path, which
        // is returned even if no file exists there.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            //RTE
            path = CreatorHelper.ConfigPath + suffix;
        }

        if (File.Exists(path))
        {
            return path;
        }
        //UGC
        if (MonoSingleton<UGCManager>.HasInstance
            && UGCManager.Instance.CreatorProjectModItems.Count > 0)
        {
            var tmpAllUGC = UGCManager.Instance.CreatorProjectModItems;
            for (int i = 0; i < tmpAllUGC.Count; i++)
            {
                // CreatorHelper.GetConfigPath maps a mod folder to its config root before the
                // suffix is added.
                path = CreatorHelper.GetConfigPath(tmpAllUGC[i].SaveFolderPath)
                       + suffix;
                if (File.Exists(path))
                {
                    return path;
                }
            }
        }

        //内部
        path = GetCreateAssetPath(ECreatorMode.BuiltIn) + suffix;
        return path;
    }

    public static string GetActiveBranchSceneName(BaseRoomConfig config, int branchId)
    {
        // Returns an empty name for a null config, for any type other than exactly
        // ExploreRoomConfig, and when no branch has the id; otherwise it returns the first
        // matching branch's scene key.
        string returnData = string.Empty;
        if(config == null)return returnData;
        if (config.GetType() != typeof(ExploreRoomConfig)) return returnData;
        var tmpConfig = config as ExploreRoomConfig;
        if (tmpConfig.ArtBranchConfig == null || tmpConfig.ArtBranchConfig.Count <= 0)
            return returnData;
        var all = tmpConfig.ArtBranchConfig;
        for (int i = 0; i < all.Count; i++)
        {
            var tmpBranchConfig = all[i];
            if (tmpBranchConfig.BranchId == branchId)
            {
                returnData = tmpBranchConfig.BranchSceneKey;
                break;
            }
        }

        return returnData;
    }

    public static List<string> GetAllResPostProcessNames()
    {
        List<string> data = new List<string>();
        var postProcessPaths = ConfigureFactory.Instance.PostProcessList;
        for (int i = 0; i < postProcessPaths.Count; i++)
        {
            // Keeps only the last path segment; for example "A/B/Fog" becomes "Fog".
            var pathParts = postProcessPaths[i].Split('/');
            data.Add(pathParts[^1]);
        }
        return data;
    }

    public static string GetPostProcessResPath(string name)
    {
        // Resource path rebuilt from a name, such as one returned by GetAllResPostProcessNames.
        return "GameModule/Common/PostProcess/"+name;
    }

    public static GameObject CreatFrameEffect(string effectName, string animName)
    {
        // A GameObject is always created and returned. The animation component is added only when
        // ExtraAnimFactory finds a config for effectName, and an empty animName plays the default
        // animation.
        var gameObject = new GameObject(effectName);
        var config = ResManager.Instance.ExtraAnimFactory.Find(effectName);
        if (config != null)
        {
            var tmpComponent = gameObject.AddComponent<RTECustomAnimConfig>();
            tmpComponent.ConfigData = config;
            if (!string.IsNullOrEmpty(animName))
            {
                tmpComponent.PlayTarAnim(animName);
            }
            else
            {
                tmpComponent.PlayDefaultAnim();
            }
        }

        return gameObject;
    }

    public static string GetSceneTexFilterDataPath()
    {
        return GameHelper.GetSteamingAssetsPath() + "/SceneTextureFilterName.txt";
    }

    public static List<SceneFilterData> GetFilterData()
    {
        var tmpPath = GetSceneTexFilterDataPath();
        var returnData = new List<SceneFilterData>();
        // A missing file gives an empty list; a load exception is logged and also leaves the empty
        // list.
        if (!File.Exists(tmpPath))
        {
            return returnData;
        }

        try
        {
            returnData = ES3.Load<List<SceneFilterData>>("FilterData", tmpPath);
        }
        catch (Exception e)
        {
            Debug.LogError("加载分类数据异常\n" + e.Message + "\n" + e.StackTrace);
        }

        return returnData;
    }

    public static void SaveFilterData(List<SceneFilterData> tarData)
    {
        // Null or empty input is ignored, so existing filter data is never cleared through this
        // method.
        if (tarData == null || tarData.Count <= 0) return;
        var tmpPath = GetSceneTexFilterDataPath();
        ES3.Save("FilterData", tarData, tmpPath);
    }

    /// <summary>
    /// 拿到文本解析保存路径
    /// </summary>
    /// <returns></returns>
    public static string GetTextParserSaveDataPath()
    {
        // Follows the current creator mode, so BuiltIn and External modes keep separate text
        // parser files.
        return GetCurrentModeCreatorPath() + "/Game/MOD_TextParserSaveData.txt";
    }

    /// <summary>
    /// 保存文本解析相关配置
    /// </summary>
    /// <param name="saveData"></param>
    public static void SaveTextParserConfig(TextParserSaveData saveData)
    {
        if (saveData == null) return;
        // SaveFunc runs on every entry of the four lists before the object is written, so whatever
        // those calls change is part of the saved data.
        saveData.TextParsers.ForEach((o) =>
        {
            o.SaveFunc();
        });
        saveData.Commands.ForEach((o) =>
        {
            o.SaveFunc();
        });
        saveData.RangeCommands.ForEach((o) =>
        {
            o.SaveFunc();
        });
        saveData.CheckCommands.ForEach((o) =>
        {
            o.SaveFunc();
        });
        ES3.Save<TextParserSaveData>("TextParserSaveData", saveData, GetTextParserSaveDataPath());
    }

    /// <summary>
    /// 加载文本相关配置
    /// </summary>
    /// <returns></returns>
    public static TextParserSaveData LoadTextParserConfig()
    {
        TextParserSaveData saveData = null;
        var savePath = GetTextParserSaveDataPath();
        try
        {
            // Returns null when the file is missing or the load throws; both cases are logged.
            if (ES3.FileExists(savePath))
            {
                saveData = ES3.Load<TextParserSaveData>("TextParserSaveData", savePath);
            }
            else
            {
                Debug.Log("不存在路径: "+savePath);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
        // After loading, LoadFunc runs on each non-null entry of the same four lists, mirroring
        // the SaveFunc calls made before saving.
        if(saveData!=null)
        {
            saveData.TextParsers.ForEach((o) =>
            {
                if(o!=null)
                {
                    o.LoadFunc();
                }
            });
            saveData.Commands.ForEach((o) =>
            {
                if (o != null)
                {
                    o.LoadFunc();
                }
            });
            saveData.RangeCommands.ForEach((o) =>
            {
                if (o != null)
                {
                    o.LoadFunc();
                }
            });
            saveData.CheckCommands.ForEach((o) =>
            {
                if (o!=null)
                {
                    o.LoadFunc();
                }
            });
        }
        return saveData;
    }

    /// <summary>
    /// 保存配音包数据到内部
    /// </summary>
    /// <param name="allConfigData"></param>
    public static void SaveInternalVoicePackgeData(List<VoicePackgeConfigData> allConfigData)
    {
        // Null or empty input writes nothing; otherwise the whole list replaces the file's "Data"
        // key.
        if (allConfigData == null || allConfigData.Count <= 0)
            return;
        var savePath = GameHelper.GetSteamingAssetsPath() + "/AllInternaleVoicePackge.txt";
        ES3.Save("Data", allConfigData, savePath);
    }

    /// <summary>
    /// 加载内部配音包数据
    /// </summary>
    /// <returns></returns>
    public static List<VoicePackgeConfigData> LoadInternaleVoickPackgeData()
    {
        List<VoicePackgeConfigData> internVoicePackgeDatas = null;
        var savePath = GameHelper.GetSteamingAssetsPath() + "/AllInternaleVoicePackge.txt";
        // Returns null, not an empty list, when the file is absent.
        if (!File.Exists(savePath))
        {
            return internVoicePackgeDatas;
        }

        internVoicePackgeDatas = ES3.Load<List<VoicePackgeConfigData>>("Data", savePath);
        return internVoicePackgeDatas;
    }

    #region 通用数据追加——后续新增数据走此流程

    /// <summary>
    /// 各个拓展表的缓存路径
    /// 当前文件的忽略路径
    /// </summary>
    public static List<string> _ignorePaths = new List<string>()
        { "readme", @"Resources\Texture", @"Resources\Audio", @"Resources\Prefabs"};
    #endregion
}
