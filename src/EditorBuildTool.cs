/*
 * Walks editor object graphs by reflection to collect localization keys into spreadsheets or to
 * write stored translations back into them. SearchObject drives the walk: it drops leaf types,
 * expands lists and dictionaries, picks a remark by type, calls the callback on each object and
 * then recurses into its fields. Hall and module configs branch into SearchHall or SearchModule,
 * which also load saved maps and rooms through ES3. GenLocalizationByClass collects into a
 * sheet-path map that GenerateLocalizationExcel merges with old rows, and SyncLocalizationByClass
 * rewrites keys. The static IsNeedSaveRoom flag tells the map and room passes whether to save
 * back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Battlehub.RTEditor;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine.Serialization;
using Cinemachine;
using Pathfinding;
using Object = UnityEngine.Object;

public static class EditorBuildTool
{
    /// <summary>
    /// 检测配置生成指定国际化文件
    /// </summary>
    /// <param name="target"></param>
    /// <param name="isThrow"></param>
    /// <param name="characteristic"></param>
    /// <returns></returns>
    public static async Task GenLocalizationByClass(object target, bool isThrow = false, string characteristic = "")
    {
        //编辑器专属,通过文件夹,确定excel
        Dictionary<string, List<LocalizationSheet>> sheetMap = new Dictionary<string, List<LocalizationSheet>>();

        // Local adapter matching SearchObjectCallBack. It drops null values and passes the module
        // path as the default sheet path and the module key as the default sheet key to
        // CollectionLocalizationKey, which fills the shared sheetMap.
        async Task CollectionLocalizationKeyold(object o, string moduleKey, string modulePath, string remarkInfo)
        {
            if (o == null)
            {
                return;
            }

            CollectionLocalizationKey(o, sheetMap, modulePath, moduleKey, remarkInfo);
        }

        SearchObjectCallBack callBack = CollectionLocalizationKeyold;
        // The walk must finish before sheetMap is read; every collected row ends up in sheetMap,
        // keyed by sheet path.
        await SearchObject(target, callBack);
        // A non-empty characteristic overwrites the Characteristic of every collected row in every
        // sheet, replacing whatever the key data carried; an empty one leaves the rows as
        // collected.
        if (!string.IsNullOrEmpty(characteristic))
        {
            sheetMap.Values.ToList().ForEach(o =>
            {
                o.ForEach(r => { r.Characteristic = characteristic; });
            });
        }

        // isThrow decides whether old rows that are no longer referenced are only logged (true) or
        // kept and tagged (false).
        GenerateLocalizationExcel(sheetMap, isThrow);
    }

    /// <summary>
    /// 导入全部
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public static async Task SyncLocalizationByClass(object target)
    {
        // The stored localization data is loaded once, and every key met during the walk is looked
        // up in it.
        MODLocalizationData localLocalization = new MODLocalizationData();
        localLocalization.LoadByTool();
        List<BaseSheetData> sheetList = new List<BaseSheetData>();

        // Local adapter: it remembers every BaseSheetData subclass instance met during the walk
        // and rewrites any localization key in place from the loaded data.
        async Task SyncLocalizationKeyold(object o, string moduleKey, string modulePath, string remarkInfo)
        {
            if (o == null)
            {
                return;
            }

            // IsSubclassOf is false for BaseSheetData itself, so only derived sheet objects are
            // gathered.
            if (o.GetType().IsSubclassOf(typeof(BaseSheetData)))
            {
                sheetList.Add(o as BaseSheetData);
            }

            SyncLocalizationKey(o, localLocalization);
        }

        SearchObjectCallBack callBack = SyncLocalizationKeyold;
        await SearchObject(target, callBack);
        // Sheets are saved only after the whole walk, one at a time in the order they were met,
        // each into its own folder name.
        for (int i = 0; i < sheetList.Count; i++)
        {
            await sheetList[i].Save(sheetList[i].GetFolderName());
        }
    }

    public static async Task SearchModule(ModuleConfig moduleConfig, SearchObjectCallBack callBack)
    {
        // When the creator project manager exists, the project resolved through IOC creates a new
        // scene before any saved objects are loaded.
        if (CreatorProjectManager.HasInstance)
        {
            var project = Battlehub.RTCommon.IOC.Resolve<Battlehub.RTSL.Interface.IProject>();
            project.CreateNewScene();
        }

        // The editor's current module key is set before the walk, so code that runs during the
        // walk sees this module.
        CreatorHelper.ModuleEditorInfo.ModuleKey = moduleConfig.ModuleKey;
        string moduleKey = moduleConfig.ModuleKey;
        string sheetPath = LocalizationHelper.GetSheetPath(moduleKey, EModFolderMode.GameModule);
        // The config's own fields are walked directly, because passing a ModuleConfig to
        // SearchObject would route it straight back into this method.
        await SearchFieldInfo(moduleConfig, callBack, moduleKey, sheetPath);
        RecordSignConfig recordSignConfig = null;
        // The record sign config for this module and creator mode, when one exists, is walked with
        // the same key and sheet path.
        recordSignConfig = MODHelper.GetRecordSign(moduleKey, CreatorHelper.CreatorMode);
        if (recordSignConfig != null)
        {
            await SearchObject(recordSignConfig, callBack, moduleKey, sheetPath);
        }
        // For each map of the module, the big-map object is loaded from its save file and its
        // child map node units are walked. The object is written back under the same key only if
        // the walk raised IsNeedSaveRoom.
        List<string> mapKeys=MODHelper.GetAllMapKey(moduleKey);
        for (int i = 0; i < mapKeys.Count; i++)
        {
            string mapSavePath=MODHelper.GetMapRoomSavePath(MODHelper.GetCurrentModeCreatorPath(),moduleKey,mapKeys[i]);
            if (!string.IsNullOrEmpty(mapSavePath))
            {
                GameObject bigMapObj=ES3.Load<GameObject>("BigMap",mapSavePath);
                if (bigMapObj!=null)
                {
                    MOD_Data_MapNodeUnit[] nodeArr = bigMapObj.transform.GetComponentsInChildren<MOD_Data_MapNodeUnit>();
                    if (nodeArr != null&&nodeArr.Length>0)
                    {
                        // The flag is cleared right before the walk so that a change found in an
                        // earlier object does not trigger this save.
                        IsNeedSaveRoom = false;
                        await SearchObject(nodeArr, callBack, moduleKey, sheetPath);
                        if (IsNeedSaveRoom)
                        {
                            ES3.Save("BigMap", bigMapObj, mapSavePath);
                        }
                        // The loaded map object is destroyed once its nodes have been walked and
                        // saved.
                        GameObject.DestroyImmediate(bigMapObj);
                    }
                }
            }
        }

        // Rooms are walked last; SearchRoom includes the transfer map when the module enables it.
        await SearchRoom(moduleConfig.Stages, callBack, moduleKey, sheetPath, moduleConfig);
    }

    /// <summary>
    /// 搜图所有房间和房间内部的对象
    /// </summary>
    /// <param name="Stages"></param>
    /// <param name="callBack"></param>
    /// <param name="moduleKey"></param>
    /// <param name="sheetPath"></param>
    public static async Task SearchRoom(List<MOD_Pack_Stage> Stages, SearchObjectCallBack callBack, string moduleKey,
        string sheetPath, ModuleConfig moduleConfig=null)
    {
        // Room keys are the DataKey of every room in every stage, in stage order. A transfer map
        // adds each node's MapDataKey, but only when moduleConfig is given and IsTransferMapOn is
        // set.
        List<string> allRoomKeys = new List<string>();
        Stages.ForEach(o => { allRoomKeys.AddRange(o.Rooms.Select(r => r.DataKey)); });
        if (moduleConfig!=null&&moduleConfig.IsTransferMapOn)
        {
            for (int i = 0; i < moduleConfig.TransferMap.List.Count; i++)
            {
                BaseMapNodeData data=moduleConfig.TransferMap.List[i];
                allRoomKeys.Add(data.MapDataKey);
            }
        }
        
        // With no room keys, nothing is created or loaded.
        if (allRoomKeys.Count <= 0)
        {
            return;
        }
        // A temporary parent holds loaded design objects during the loop and is destroyed after
        // it.
        GameObject tmpParentObj=new GameObject("tmpParentObj");
        for (int i = 0; i < allRoomKeys.Count; i++)
        {
            // Each room is handled in its own try block, so a failure is logged with the room key
            // and the loop moves on to the next room.
            try
            {
                string savePath = MODHelper.GetRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), moduleKey, allRoomKeys[i]);
                // Rooms with no save path, or with no file on disk, are skipped.
                if (string.IsNullOrEmpty(savePath) || !File.Exists(savePath))
                {
                    continue;
                }

                BaseRoomConfig currentData = new ExploreRoomConfig();
                // The room config saved under the Room key is loaded and walked; it is saved back
                // only if the walk raised IsNeedSaveRoom.
                currentData = ES3.Load<BaseRoomConfig>("Room", savePath);
                IsNeedSaveRoom = false;
                await SearchObject(currentData, callBack, moduleKey, sheetPath);
                if (IsNeedSaveRoom)
                {
                    ES3.Save("Room", currentData, savePath);
                }
                MOD_Data_Node[] nodeArr;
                // Only saves that hold a Design key also have their scene objects walked.
                if (ES3.KeyExists("Design",savePath))
                {
                    GameObject designObject = null;
                    // The design object arrives through a callback; if it stays null, the design
                    // step for this room is skipped.
                    await GameHelper.ESLoad<GameObject>("Design", savePath, (o) => { designObject = o; });
                    if (designObject == null)
                    {
                        continue;
                    }

                    // The flag is cleared again so that the design object is saved only for
                    // changes found in its own nodes and NPCs, not for changes in the room config.
                    IsNeedSaveRoom = false;
                    GameHelper.RestTransform(designObject.transform, tmpParentObj.transform);
                    // Passing true includes components on inactive children, so hidden nodes and
                    // NPCs are covered too.
                    nodeArr = designObject.GetComponentsInChildren<MOD_Data_Node>(true);
                    MOD_Data_Npc[] npcArr = designObject.GetComponentsInChildren<MOD_Data_Npc>(true);
                    await SearchObject(nodeArr, callBack, moduleKey, sheetPath);
                    await SearchObject(npcArr, callBack, moduleKey, sheetPath);
                    if (IsNeedSaveRoom)
                    {
                        ES3.Save("Design", designObject, savePath);
                    }

                    GameObject.DestroyImmediate(designObject);
                }
            }
            catch (Exception e)
            {
                // Only the room key and the exception message are logged, not the stack trace.
                Debug.LogError(allRoomKeys[i] + "\n" + e.Message);
            }
        }
        GameObject.DestroyImmediate(tmpParentObj);
    }

    public static async Task SearchHall(MOD_Pack_MainHall moduleConfig, SearchObjectCallBack callBack)
    {
        if (CreatorProjectManager.HasInstance)
        {
            var project = Battlehub.RTCommon.IOC.Resolve<Battlehub.RTSL.Interface.IProject>();
            project.CreateNewScene();
        }

        // The hall uses one fixed module key for both the editor info and its sheet path.
        CreatorHelper.ModuleEditorInfo.ModuleKey = "主神空间";
        string moduleKey = "主神空间";
        string sheetPath = LocalizationHelper.GetSheetPath(moduleKey, EModFolderMode.GameModule);
        // As in SearchModule, the config's fields are walked directly, since SearchObject would
        // hand a MOD_Pack_MainHall back to this method.
        await SearchFieldInfo(moduleConfig, callBack, moduleKey, sheetPath);
        RecordSignConfig recordSignConfig = null;
        recordSignConfig = MODHelper.GetHallRecordConfig();
        if (recordSignConfig != null)
        {
           await SearchObject(recordSignConfig, callBack, moduleKey, sheetPath);
        }

        // No moduleConfig is passed, so only stage rooms are walked and no transfer map is added.
        await SearchRoom(moduleConfig.Stages, callBack, moduleKey, sheetPath);
    }

    /// <summary>
    /// Language key under which collected text is written into new rows and from which synced text
    /// is read back into keys; it defaults to Chinese.
    /// </summary>
    public static string CustomLocalizationType = "Chinese";

    /// <summary>
    /// 合并旧表数据并生成多语言表格
    /// </summary>
    /// <param name="sheetMap"></param>
    /// <param name="isThrow"></param>
    public static void GenerateLocalizationExcel(Dictionary<string, List<LocalizationSheet>> sheetMap, bool isThrow)
    {
        MODLocalizationData localLocalization = new MODLocalizationData();
        localLocalization.LoadByTool();
        // 这里需要对sheetMap中的key进行遍历，并生成excel
        foreach (var sheet in sheetMap)
        {
            // Rows already in the spreadsheet at this sheet path. A null result means there is no
            // old data, and the new rows are saved as collected.
            List<LocalizationSheet> oldLocalization = ExcelManager.LoadExcelFileLocalization(sheet.Key);
            for (int i = 0; i < sheet.Value.Count; i++)
            {
                // 执行检查逻辑
                var newData = sheet.Value[i];
                if (oldLocalization != null)
                {
                    // Old rows are matched by key and then narrowed by the new row's
                    // characteristic; if that finds nothing, the lookup is retried with an empty
                    // characteristic.
                    var oldDatas = oldLocalization.Where(o => o.Key == newData.Key).ToList();
                    var tarSheet = GameHelper.GetTarSheet(newData.Characteristic, oldDatas);
                    if (tarSheet == null)
                    {
                        tarSheet = GameHelper.GetTarSheet("", oldDatas);
                    }
                    if (tarSheet != null)
                    {
                        // Each language column is filled from the old row only when the new value
                        // is empty and the old one is not, so collected text is never overwritten.
                        // Example: with new Chinese set, new English empty and old English
                        // present, Chinese is kept and English is copied.
                        if (string.IsNullOrEmpty(newData.Chinese)&&!string.IsNullOrEmpty(tarSheet.Chinese))
                        {
                            newData.Chinese = tarSheet.Chinese;
                        }
                        if (string.IsNullOrEmpty(newData.English)&&!string.IsNullOrEmpty(tarSheet.English))
                        {
                            newData.English = tarSheet.English;
                        } 
                        if (string.IsNullOrEmpty(newData.Japanese)&&!string.IsNullOrEmpty(tarSheet.Japanese))
                        {
                            newData.Japanese = tarSheet.Japanese;
                        }
                        if (string.IsNullOrEmpty(newData.TraditionalChinese)&&!string.IsNullOrEmpty(tarSheet.TraditionalChinese))
                        {
                            newData.TraditionalChinese = tarSheet.TraditionalChinese;
                        }
                        if (string.IsNullOrEmpty(newData.Korean)&&!string.IsNullOrEmpty(tarSheet.Korean))
                        {
                            newData.Korean = tarSheet.Korean;
                        } 
                        if (string.IsNullOrEmpty(newData.Português)&&!string.IsNullOrEmpty(tarSheet.Português))
                        {
                            newData.Português = tarSheet.Português;
                        } 
                        // The AI translation columns are carried over only when AI localization is
                        // enabled in the configuration.
                        if (ConfigureFactory.Instance.EnableAILocalization)
                        {
                            if (string.IsNullOrEmpty(newData.JapaneseAI) && !string.IsNullOrEmpty(tarSheet.JapaneseAI))
                            {
                                newData.JapaneseAI = tarSheet.JapaneseAI;
                            }

                            if (string.IsNullOrEmpty(newData.KoreanAI) && !string.IsNullOrEmpty(tarSheet.KoreanAI))
                            {
                                newData.KoreanAI = tarSheet.KoreanAI;
                            }
                        }
                    }
                }
            }

            // A sheet with no collected rows is neither checked nor saved.
            if (sheet.Value.Count > 0)
            {
                // The sheet key of the first collected row names the whole sheet.
                string sheetKey = sheet.Value[0].SheetKey;
                // Old rows whose key matches no new row, whatever their characteristic, are
                // treated as no longer used by the game.
                var moreData = oldLocalization == null
                    ? new List<LocalizationSheet>()
                    : oldLocalization
                        .Where(o => sheet.Value.Find(r => o.Key == r.Key) == null)
                        .ToList();

                // With isThrow, each unused row is reported as an error and left out of the saved
                // sheet; otherwise it is tagged in its remark and kept.
                if (isThrow)
                {
                    for (int i = 0; i < moreData.Count; i++)
                    {
                        Debug.LogError($"{sheetKey}的多语言已经废弃:{moreData[i].GetDefaultValue()}");
                    }
                }
                else
                {
                    for (int i = 0; i < moreData.Count; i++)
                    {
                        moreData[i].RemarkInfo = "游戏内未使用";
                    }

                    sheet.Value.AddRange(moreData);
                }

                // A dialog prefab is loaded only to measure text; its content Text component is
                // the one CheckStringHeight fills.
                GameObject prefab = GameHelper.Alloc<GameObject>("UI/Prefabs/Common/EditorDialogTest");
                Text dialogText = prefab.transform
                    .Find("Trans_Canvas/Trans_Dialog/Trans_DialogShowType/Trans_common_content/Text_Content_Base/Text_Content")
                    .GetComponent<Text>();
                foreach (var item in sheet.Value)
                {
                    // The shop-dialog marker contains the dialog marker as a substring, so shop
                    // lines have to be excluded explicitly. For the remaining dialog lines, the
                    // English text is measured and any oversize pieces are appended to the remark.
                    if (item.RemarkInfo.Contains("对话类型")&&!item.RemarkInfo.Contains("商店对话类型"))
                    {
                        item.RemarkInfo = item.RemarkInfo + "\n" + CheckStringHeight(dialogText, item.English);
                    }
                }

                GameObject.DestroyImmediate(prefab);
                // The merged list is written to the sheet path under the sheet key, including the
                // unused old rows when they were kept.
                ExcelManager.SaveLocalization(sheet.Value, sheet.Key, sheetKey, false);
            }
        }
    }

    /// <summary>
    /// 收集进map
    /// </summary>
    /// <param name="value"></param>
    /// <param name="cacheSheetMap"></param>
    /// <param name="defaultSheetPath"></param>
    /// <param name="defaultSheetKey"></param>
    /// <param name="remarkInfo"></param>
    private static void CollectionLocalizationKey(object value,
        Dictionary<string,
            List<LocalizationSheet>> cacheSheetMap,
        string defaultSheetPath = "",
        string defaultSheetKey = "",
        string remarkInfo = "")
    {
        // Only LocalizationKeyData values are collected; any other object passes through
        // untouched.
        if (!(value is LocalizationKeyData keyData))
        {
            return;
        }

        // The exact LocalizationGlobalKeyData subtype is rejected with an error instead of being
        // collected.
        if (value.GetType() == typeof(LocalizationGlobalKeyData))
        {
            Debug.LogError($"出现异常本地化数据{nameof(LocalizationGlobalKeyData)}");
            return;
        }

        string key = keyData.TargetKey;
        string sheetKey = keyData.GetSheetKey();
        // A non-empty default sheet key from the walk takes precedence over the key data's own
        // sheet key.
        if (!string.IsNullOrEmpty(defaultSheetKey))
        {
            sheetKey = defaultSheetKey;
        }

        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        // The walk's sheet path is used when one is given. Otherwise the key data's own path is
        // used, but only if a sheet key is known.
        string sheetPath = defaultSheetPath;
        if (string.IsNullOrEmpty(sheetPath))
        {
            if (string.IsNullOrEmpty(sheetKey))
            {
                return;
            }

            sheetPath = keyData.GetSheetPath();
        }

        if (!cacheSheetMap.ContainsKey(sheetPath))
        {
            cacheSheetMap.Add(sheetPath, new List<LocalizationSheet>());
        }

        var sheetList = cacheSheetMap[sheetPath];
        //不能重复添加 ,因为英文是模板
        var find = sheetList.Find(o =>
        {
            // Rows are deduplicated by key and characteristic, with null and empty characteristics
            // treated as equal, and the first occurrence wins. Example: key K met twice with no
            // characteristic adds one row, while K with characteristic X adds a second row.
            if (o.Key == keyData.TargetKey)
            {
                if (string.IsNullOrEmpty(o.Characteristic) && string.IsNullOrEmpty(keyData.Characteristic))
                {
                    return true;
                }
                else if (o.Characteristic == keyData.Characteristic)
                {
                    return true;
                }
            }

            return false;
        });

        if (find != null)
        {
            return;
        }

        // The new row carries a single value: the key data's input text under
        // CustomLocalizationType. Other languages come from old rows in GenerateLocalizationExcel.
        LocalizationSheet empty = new LocalizationSheet();
        empty.SheetKey = sheetKey;
        empty.Key = key;
        empty.Characteristic = keyData.Characteristic;
        empty.RemarkInfo = remarkInfo;

        empty.Values.Add(new LocalizationSheet.LanguageKeyValue()
            { LanguageKey = EditorBuildTool.CustomLocalizationType, Value = keyData.InputText });
        sheetList.Add(empty);
    }

    /// <summary>
    /// Shared between SyncLocalizationKey, which raises it for any rewritten key, and the map and
    /// room passes, which clear it before a walk and save when it is set. The collect pass never
    /// raises it.
    /// </summary>
    private static bool IsNeedSaveRoom = false;

    /// <summary>
    /// 导入翻译
    /// </summary>
    /// <param name="value"></param>
    /// <param name="localization"></param>
    private static void SyncLocalizationKey(object value, MODLocalizationData localization)
    {
        if (!(value is LocalizationKeyData keyData))
        {
            return;
        }

        if (value.GetType() == typeof(LocalizationGlobalKeyData))
        {
            Debug.LogError($"出现异常本地化数据{nameof(LocalizationGlobalKeyData)}");
            return;
        }

        string key = keyData.TargetKey;
        if (string.IsNullOrEmpty(key))
        {
            return;
        }


        // Stored rows are looked up by key; if there are none, the key data is left unchanged.
        var tarSheetDatas = localization.GetSheetData(key);
        if (tarSheetDatas == null || tarSheetDatas.Count <= 0)
        {
            return;
        }

        // Unlike the spreadsheet merge, this lookup is not retried with an empty characteristic.
        LocalizationSheet tarSheet = GameHelper.GetTarSheet(keyData.Characteristic, tarSheetDatas);
        if (tarSheet!=null)
        {
            // On a match, the key data takes the stored row's key and its text in
            // CustomLocalizationType, and the save flag is raised even if the values did not
            // change.
            keyData.TarKey = tarSheet.Key;
            keyData.InputText = tarSheet.GetValue(EditorBuildTool.CustomLocalizationType);
            IsNeedSaveRoom = true;
        }
    }

    /// <summary>
    /// Called once for each searchable object visited, with the module key, sheet path and remark
    /// inherited at that point, before the object's fields are walked.
    /// </summary>
    public delegate  Task SearchObjectCallBack(object value, string moduleKey, string modulePath, string remarkInfo);

    public static async Task SearchObject(object value, SearchObjectCallBack searchObjectCallBack, string moduleKey =
        "",
        string modelPath = "", string remarkInfo = "")
    { 
        // Null values and leaf types end the walk at this node.
        if (value == null)
        {
            return;
        }

        if (!IsSearchObject(value.GetType()))
        {
            return;
        }

        // Containers are expanded element by element with the same context, and the containers
        // themselves are not passed to the callback.
        if (await SearchContainer<object>(value.GetType(), value, searchObjectCallBack, moduleKey, modelPath,
                remarkInfo))
        {
            return;
        }

        // A remark derived from this object's type replaces the inherited one and is passed down
        // to all its fields; an empty remark keeps the inherited one.
        string realRemarkInfo = GetRemarkInfo(value);
        
        
        if (realRemarkInfo != "")
        {
            remarkInfo = realRemarkInfo;
        }

        // These checks compare exact runtime types, so derived classes do not match. A hall or
        // module config is passed to the callback and then walked by its own routine with its own
        // key and sheet path, skipping the generic field walk below.
        if (value.GetType() == typeof(MOD_Pack_MainHall))
        {
            MOD_Pack_MainHall moduleCfg = value as MOD_Pack_MainHall;
            await searchObjectCallBack(moduleCfg, moduleKey, modelPath, remarkInfo);
            await SearchHall(moduleCfg, searchObjectCallBack);
            return;
        }

        if (value.GetType() == typeof(ModuleConfig))
        {
            ModuleConfig moduleCfg = value as ModuleConfig;
            await searchObjectCallBack(moduleCfg, moduleKey, modelPath, remarkInfo);
            await SearchModule(moduleCfg, searchObjectCallBack);
            return;
        }
        // The following types reset the module key for themselves and everything beneath them, and
        // the option types also reset the sheet path; RoleModelData changes only the key and keeps
        // the inherited path.
        if (value.GetType() == typeof(RoleModelData))
        {
            moduleKey = "角色模型";
        }

        // Interlude data take their sheet path from the interlude folder, while the convert
        // options below use the game module folder.
        if (value.GetType() == typeof(MOD.InterludeData))
        {
            MOD.InterludeData interludeData = value as MOD.InterludeData;
            moduleKey = interludeData.ModuleKey;
            modelPath = LocalizationHelper.GetSheetPath(moduleKey, EModFolderMode.Interlude);
        }

        if (value.GetType() == typeof(MOD.Item_ConvertToGameOption))
        {
            MOD.Item_ConvertToGameOption interludeOption = value as MOD.Item_ConvertToGameOption;
            moduleKey = interludeOption.ModuleKey;
            modelPath = LocalizationHelper.GetSheetPath(moduleKey, EModFolderMode.GameModule);
        }

        if (value.GetType() == typeof(MOD.Item_ToGameFuntionOption))
        {
            MOD.Item_ToGameFuntionOption interludeOption = value as MOD.Item_ToGameFuntionOption;
            moduleKey = interludeOption.ModuleKey;
            modelPath = LocalizationHelper.GetSheetPath(moduleKey, EModFolderMode.GameModule);
        }

        if (value.GetType() == typeof(BattleSkillEvent.ConvertToGameOption))
        {
            BattleSkillEvent.ConvertToGameOption interludeOption = value as BattleSkillEvent.ConvertToGameOption;
            moduleKey = interludeOption.ModuleKey;
            modelPath = LocalizationHelper.GetSheetPath(moduleKey, EModFolderMode.GameModule);
        }

        if (value.GetType() == typeof(MOD.Buff_ConvertToGameOption))
        {
            MOD.Buff_ConvertToGameOption interludeOption = value as MOD.Buff_ConvertToGameOption;
            moduleKey = interludeOption.ModuleKey;
            modelPath = LocalizationHelper.GetSheetPath(moduleKey, EModFolderMode.GameModule);
        }
        
        
        // The object goes to the callback before its fields, so a parent is always seen before its
        // children.
        await searchObjectCallBack(value, moduleKey, modelPath, remarkInfo);
        await SearchFieldInfo(value, searchObjectCallBack, moduleKey, modelPath, remarkInfo);
    }

    /// <summary>
    /// 获取备注信息
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static string GetRemarkInfo(object value)
    {
        // Starts empty. Each block compares the exact runtime type, and the listed types all
        // differ, so at most one block adds text.
        string remarkInfo = "";
        if (value.GetType() == typeof(GamePlayEvent.ShopSpeakOption))
        {
            GamePlayEvent.ShopSpeakOption option = value as GamePlayEvent.ShopSpeakOption;
            // Shop lines with an override speaker get the shop-dialog marker plus the speaker
            // name, lines that use the hero get the plain dialog marker, and other shop lines get
            // no remark.
            if (!string.IsNullOrEmpty(option.Content.OverrideSpeaker))
            {
                remarkInfo += "商店对话类型\n" + option.Content.OverrideSpeaker;
            }
            else if (option.Content.IsUseHero)
            {
                remarkInfo += "对话类型\n主人公";
            }
        }
        if (value.GetType() == typeof(GamePlayEvent.TimeLine.DialogBoxData))
        {
            GamePlayEvent.TimeLine.DialogBoxData option = value as GamePlayEvent.TimeLine.DialogBoxData;
            // Dialog boxes check for narrator first, then hero, then a named NPC key, and
            // otherwise fall back to the bare dialog marker, so GenerateLocalizationExcel measures
            // every non-narrator box.
            if (option.IsNarrator)
            {
                remarkInfo += "旁白";
            }
            else if (option.Target_Role.IsHero)
            {
                remarkInfo += "对话类型\n主人公";
            }
            else if (!string.IsNullOrEmpty(option.Target_Role.TargetNpcKey))
            {
                remarkInfo += "对话类型" + "\n" + option.Target_Role.TargetNpcKey;
            }
            else
            {
                remarkInfo += "对话类型";
            }
        }

        if (value.GetType() == typeof(GamePlayEvent.ShowNarratorOption))
        {
            remarkInfo += "旁白";
        }

        if (value.GetType() == typeof(GamePlayEvent.ShowEventSelectOption) ||
            value.GetType() == typeof(GamePlayEvent.ShowContentOption))
        {
            remarkInfo += "事件选择";
        }

        // ShowContent is marked as full-screen event info when shown as screen text, and as an
        // event selection otherwise.
        if (value.GetType() == typeof(GamePlayEvent.ShowContent))
        {
            ShowContent option = value as ShowContent;
            if (option.IsScreenTextShow)
            {
                remarkInfo += "全屏事件信息";
            }
            else
            {
                remarkInfo += "事件选择";
            }
        }

        if (value.GetType() == typeof(GamePlayEvent.ShowFullScreenEventInfoOption))
        {
            remarkInfo += "全屏事件信息";
        }

        if (value.GetType() == typeof(GamePlayEvent.TimeLine.ShowBlackScreenOption))
        {
            remarkInfo += "黑屏提示";
        }
        
        if (value.GetType() == typeof(MutiStoryTimeInfoData))
        {
            remarkInfo += "故事转场\n来源过时的界面";
        }
        
        if (value.GetType() == typeof(TextStoryData))
        {
            remarkInfo += "故事转场";
        }
        if (value.GetType() == typeof(GamePlayEvent.Event.CheckSelectOption))
        {
            remarkInfo += "技能检定标题";
        }
        if (value.GetType() == typeof(RuleModuleClueConfig)||value.GetType()==typeof(TrackClueConfig))
        {
            remarkInfo += "线索";
        }
        if (value.GetType() == typeof(ModuleClearOption))
        {
            remarkInfo += "模组结局";
        }
        //游戏基础备注信息    
        return remarkInfo;
    }

    /// <summary>
    /// 检测字符串是否超出显示框高
    /// </summary>
    /// <param name="text"></param>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string CheckStringHeight(UnityEngine.UI.Text text,string str)
    {
        string tarStr = "";
        // The text is split into pieces by RTE_VoiceTool, and each piece is measured on its own.
        List<string> strList = RTE_VoiceTool.GetDialogGenerateTxt(str);
        for (int i = 0; i < strList.Count; i++)
        {
            // Each piece is placed into the Text and its preferred layout height is compared with
            // 57. Example: pieces with heights 40 and 80 give one marker line holding the second
            // piece; if no piece is oversize, an empty string is returned.
            text.text = strList[i];
            var height = LayoutUtility.GetPreferredHeight(text.rectTransform);
            if ( height> 57)
            {
                tarStr += "\n" + "存在超框文本:" + strList[i];
            }
        }

        return tarStr;
    }
    
    public static async Task SearchFieldInfo(object value, SearchObjectCallBack searchObjectCallBack, string
        moduleKey = "",
        string modelPath = "", string remarkInfo = "")
    {
        // Reads the public and non-public instance fields of the runtime type. This call does not
        // return private fields declared on base classes, so those are not walked, and properties
        // are never read.
        var infos = value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (infos.Length <= 0)
        {
            return;
        }

        for (int i = 0; i < infos.Length; i++)
        {
            FieldInfo info = infos[i];
            object val = info.GetValue(value);
            if (val != null)
            {
                // The field's declared type is tested, so a field declared as object or as an
                // interface is walked even when it holds a string or a number, which SearchObject
                // then drops by its runtime type.
                if (IsSearchObject(info.FieldType))
                {
                    await SearchObject(val, searchObjectCallBack, moduleKey, modelPath, remarkInfo);
                }
            }
        }
    }

    /// <summary>
    /// 搜寻容器内的数据
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns> 是否是容器 </returns>
    private static async Task<bool> SearchContainer<T>(Type type, T value, SearchObjectCallBack searchObjectCallBack,
        string moduleKey = "",
        string modelPath = "", string remarkInfo = "")
    {
        if (type == typeof(Array))
        {
            Array arrayData = value as Array;
            var arr = arrayData.GetEnumerator();
            while (arr.MoveNext())
            {
                await SearchObject(arr.Current, searchObjectCallBack, moduleKey, modelPath, remarkInfo);
            }

            return true;
        }

        // Any IList, arrays included, is walked element by element in order.
        var listData = value as IList;
        if (listData != null)
        {
            var listArr = listData.GetEnumerator();
            while (listArr.MoveNext())
            {
                await SearchObject(listArr.Current, searchObjectCallBack, moduleKey, modelPath, remarkInfo);
            }

            return true;
        }

        // For dictionaries, all keys are walked first and then all values, each with the same
        // context.
        var dicData = value as IDictionary;
        if (dicData != null)
        {
            var dicKeys = dicData.Keys;
            var dicValues = dicData.Values;
            var dicKEnum = dicKeys.GetEnumerator();
            var dicVEnum = dicValues.GetEnumerator();
            while (dicKEnum.MoveNext())
            {
                await SearchObject(dicKEnum.Current, searchObjectCallBack, moduleKey, modelPath, remarkInfo);
            }

            while (dicVEnum.MoveNext())
            {
                await SearchObject(dicVEnum.Current, searchObjectCallBack, moduleKey, modelPath, remarkInfo);
            }

            return true;
        }

        // False tells SearchObject that the value is a single object for it to handle itself.
        return false;
    }

    /// <summary>
    /// 是否需要遍历的类型
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static bool IsSearchObject(Type value)
    {
        // Primitive types, strings, enums, Transform and GameObject are leaves; every other type,
        // structs included, is walked.
        if (value.IsPrimitive)
        {
            return false;
        }

        if (value == typeof(int))
        {
            return false;
        }

        if (value == typeof(string))
        {
            return false;
        }

        if (value == typeof(float))
        {
            return false;
        }

        if (value == typeof(uint))
        {
            return false;
        }

        if (value == typeof(bool))
        {
            return false;
        }

        if (value.BaseType == typeof(Enum))
        {
            return false;
        }

        if (value == typeof(long))
        {
            return false;
        }

        if (value == typeof(Transform))
        {
            return false;
        }

        if (value == typeof(GameObject))
        {
            return false;
        }

        return true;
    }
}
