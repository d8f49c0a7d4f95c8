/*
 * Gathers mod module packages from three sources and answers lookups over them: built-in streaming
 * assets, the creator's editor project, and workshop project items. Install rebuilds the built-in
 * list, then the editor list, then the workshop list. Each refresh clears its own list first, so
 * running Install again rebuilds rather than appends. Each package keeps its config folder path,
 * module key and room keys. Room and module file paths are rebuilt from that folder plus the
 * pinyin of the keys. Editor packages are searched first, but only while a creator project exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// One loaded package. RecordCfg is set by the refresh methods, or at creation for the main hall.
/// Battle-scene packages keep Cfg null, so module-config queries skip them.
/// </summary>
public class ModulePackageData
{
    /// <summary> 配置数据 </summary>
    public BaseSheetData Cfg;
    /// <summary> 记录配置 </summary>
    public RecordSignConfig RecordCfg;
    /// <summary> 配置源数据的路径 </summary>
    public string Path;
    /// <summary> 模型的关键字：内部检索的 ID </summary>
    public string ModuleKey;
    /// <summary> 模型下的房间的关键字 </summary>
    public List<string> Rooms = new List<string>();
}
/// <summary> 模组管理器 </summary>
public class ModuleManager : Singleton<ModuleManager>
{
    /// <summary> 内置模型包 </summary>
    public List<ModulePackageData> InterPackage = new List<ModulePackageData>();
    /// <summary> 编辑器模型包 </summary>
    public List<ModulePackageData> RTEPackage = new List<ModulePackageData>();
    /// <summary> 创意工坊模型包 </summary>
    public List<ModulePackageData> UGCPackages = new List<ModulePackageData>();
    /// <summary> 游戏所有模型包 </summary>
    public List<ModulePackageData> All
    {
        // Builds a new list on every read, in the order editor, built-in, workshop. Find-based
        // lookups such as GetModulePackage therefore return the editor package when keys repeat.
        // Editor packages are left out unless a CreatorProjectManager exists.
        get
        {
            List<ModulePackageData> all = new List<ModulePackageData>();
            if (CreatorProjectManager.HasInstance)
            {
                all.AddRange(RTEPackage);
            }
            all.AddRange(InterPackage);
            all.AddRange(UGCPackages);
            return all;
        }
    }

    /// <summary>安装</summary>
    public async Task Install()
    {
        FreshInterPackageData();
        FreshRTEPackageData();
        await FreshUGCPackageData();
    }

    #region  模组包

    /// <summary> 刷新内置模型数据 </summary>
    public void FreshInterPackageData()
    {
        InterPackage.Clear();
        List<ModulePackageData> packageDatas = GetModuleList(GameHelper.GetSteamingAssetsPath());
        MOD_Pack_MainHall mainHallModule = MODHelper.GetMainHallModule();
        // The main hall package is appended last and gets its record config from
        // GetHallRecordConfig when it is created.
        packageDatas.Add(CreateModulePackageData(GameHelper.GetSteamingAssetsPath() + "/GameModules", mainHallModule));
        InterPackage.AddRange(packageDatas);
        // The Count - 1 bound stops before the last, main-hall entry, so its hall record config is
        // not replaced. With three module packages plus the hall, i runs from 0 to 2.
        for (int i = 0; i < InterPackage.Count - 1; i++)
        {
            ModulePackageData package = InterPackage[i];
            package.RecordCfg = MODHelper.GetRecordSignConfig(GetModuleSavePath(InterPackage, package.ModuleKey));
        }
    }
    /// <summary>
    /// 刷新编辑器模组数据
    /// </summary> 
    public void FreshRTEPackageData()
    {
        RTEPackage.Clear();
        // Editor modules are read only once the creator project exists; otherwise the list stays
        // empty and the loop below does nothing.
        if (!CreatorHelper.IsNeedCreateProject)
        {
            List<ModulePackageData> packageDatas = GetModuleList(CreatorHelper.ConfigPath);
            RTEPackage.AddRange(packageDatas);
        }
        for (int i = 0; i < RTEPackage.Count; i++)
        {
            ModulePackageData package = RTEPackage[i];
            package.RecordCfg = MODHelper.GetRecordSignConfig(GetModuleSavePath(RTEPackage, package.ModuleKey));
        }
    }
    /// <summary> 刷新创意工坊模组数据 </summary>
    public async Task FreshUGCPackageData()
    {
        UGCPackages.Clear();
        if (UGCManager.HasInstance)
        {
            for (int i = 0; i < UGCManager.Instance.CreatorProjectModItems.Count; i++)
            {
                // Each project item's save folder maps to its own config path, and packages from
                // every item land in one combined list.
                string cfgpath = CreatorHelper.GetConfigPath(UGCManager.Instance.CreatorProjectModItems[i].SaveFolderPath);
                List<ModulePackageData> packageDatas = GetModuleList(cfgpath);
                UGCPackages.AddRange(packageDatas);
            }
            // Record configs are assigned in a second pass over the combined list.
            // GetModuleSavePath returns the first package with a matching key, so a key repeated
            // across items resolves to the earlier item's folder.
            for (int i = 0; i < UGCPackages.Count; i++)
            {
                ModulePackageData package = UGCPackages[i];
                string moduleSavePath = GetModuleSavePath(UGCPackages, package.ModuleKey);
                package.RecordCfg = MODHelper.GetRecordSignConfig(moduleSavePath);
                if (package.Cfg is ModuleConfig config)
                {
                    // The source name and the shifted display order are applied only to packages
                    // whose Cfg is a ModuleConfig; battle-scene packages are skipped.
                    config.SourceName = GameHelper.GetUGCDataSourceName(moduleSavePath);
                    config.ShowOrder += GameConstants.RTE_MODULE_ORDER_PLUS;
                }
            }
        }
    }

    /// <summary> 获取模型包数据</summary>
    public List<ModulePackageData> GetModuleList(string path)
    {
        List<ModulePackageData> packages = new List<ModulePackageData>();
        // Module configs live under path + "/GameModules", and that folder becomes each package's
        // Path.
        string cfgpath = path + "/GameModules";
        List<ModuleConfig> configs = MODHelper.GetModules(cfgpath);
        for (int i = 0; i < configs.Count; i++)
        {
            packages.Add(CreateModulePackageData(cfgpath, configs[i]));
        }
        //战斗地图配置
        ModulePackageData bsp = CreateModulePackageData(cfgpath, MODHelper.GetBattleScenes(cfgpath));
        // The battle-scene package is added only when the folder lists at least one battle room.
        if (bsp.Rooms.Count > 0)
        {
            packages.Add(bsp);
        }
        return packages;
    }

    /// <summary>
    /// Room keys are read from &lt;cfgPath&gt;/&lt;pinyin of module key&gt;/Room. RecordCfg is left
    /// for the refresh methods to set.
    /// </summary>
    public ModulePackageData CreateModulePackageData(string cfgPath, ModuleConfig cfg)
    {
        return new ModulePackageData()
        {
            Cfg = cfg,
            Path = cfgPath,
            ModuleKey = cfg.ModuleKey,
            Rooms = MODHelper.GetModuleRooms(cfgPath + "/" + GameHelper.ToPinYin(cfg.ModuleKey) + "/Room"),
        };
    }

    /// <summary>
    /// Uses a fixed module key for the main hall, so its room folder comes from the pinyin of that
    /// fixed key.
    /// </summary>
    public ModulePackageData CreateModulePackageData(string cfgPath, MOD_Pack_MainHall cfg)
    {
        ModulePackageData package = new ModulePackageData();
        package.Cfg = cfg;
        package.RecordCfg = MODHelper.GetHallRecordConfig();
        package.Path = cfgPath;
        package.ModuleKey = "主神空间";
        package.Rooms = MODHelper.GetModuleRooms(cfgPath + "/" + GameHelper.ToPinYin(package.ModuleKey) + "/Room");
        return package;
    }

    /// <summary>
    /// Cfg stays null, so GetAllModule and the other config queries skip this package, while
    /// lookups by its fixed key still find it.
    /// </summary>
    public ModulePackageData CreateModulePackageData(string cfgPath, List<string> battleRooms)
    {
        return new ModulePackageData()
        {
            Path = cfgPath,
            ModuleKey = "战斗场景",
            Rooms = battleRooms,
        };
    }

    /// <summary> 获取房间配置文件的保存位置 </summary>
    public string GetRoomSavePath(string moduleKey, string roomKey)
    {
        // Search order is editor (only while a creator project exists), then workshop, then
        // built-in. The first non-empty path wins, and an empty string means no package holds that
        // room.
        string savePath = "";
        if (CreatorProjectManager.HasInstance && string.IsNullOrEmpty(savePath))
        {
            savePath = GetRoomSavePath(RTEPackage, moduleKey, roomKey);
        }
        if (string.IsNullOrEmpty(savePath))
        {
            savePath = GetRoomSavePath(UGCPackages, moduleKey, roomKey);
        }
        if (string.IsNullOrEmpty(savePath))
        {
            savePath = GetRoomSavePath(InterPackage, moduleKey, roomKey);
        }
        return savePath;
    }
    public string GetRoomSavePath(List<ModulePackageData> list, string moduleKey, string roomKey)
    {
        for (int i = 0; i < list.Count; i++)
        {
            // Both the module key and the room key must match. The result has the form
            // <Path>/<pinyin of module>/Room/<pinyin of room>.txt.
            if (list[i].ModuleKey == moduleKey && list[i].Rooms.Contains(roomKey))
            {
                return list[i].Path + "/" + GameHelper.ToPinYin(moduleKey) + "/Room/" + GameHelper.ToPinYin(roomKey) + ".txt";
            }
        }
        return "";
    }

    /// <summary>获取模组配置文件路径</summary>
    public string GetModuleSavePath(List<ModulePackageData> list, string moduleKey)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ModuleKey == moduleKey)
            {
                // The module form file sits at <Path>/<pinyin of key>/ModuleForm.txt. An unmatched
                // key yields an empty string, which the refresh methods pass on to
                // GetRecordSignConfig unchanged.
                return list[i].Path + "/" + GameHelper.ToPinYin(moduleKey) + "/ModuleForm.txt";
            }
        }
        return "";
    }

    #endregion

    #region  Module配置

    /// <summary>获取所有模块配置</summary> 
    public List<ModuleConfig> GetAllModule()
    {
        // Keeps only packages whose Cfg is a ModuleConfig, which drops null-Cfg entries such as
        // battle scenes.
        return All.Where(o => o.Cfg is ModuleConfig).Select(o => o.Cfg).Cast<ModuleConfig>().ToList();
    }

    /// <summary>获取游戏模块配置</summary> 
    public List<ModuleConfig> GetGameModule()
    {
        // Unlike GetAllModule, this never includes editor packages.
        List<ModulePackageData> list = new List<ModulePackageData>();
        list.AddRange(InterPackage);
        list.AddRange(UGCPackages);
        return list.Where(o => o.Cfg is ModuleConfig).Select(o => o.Cfg).Cast<ModuleConfig>().ToList();
    }

    /// <summary>获取模块配置</summary> 
    public ModuleConfig GetModule(string moduleKey)
    {
        // Returns null when no module matches. When keys repeat, the editor copy is found first.
        return GetAllModule().Find(o => o.ModuleKey == moduleKey);
    }

    /// <summary>获取模型包数据</summary> 
    public ModulePackageData GetModulePackage(string moduleKey)
    {
        return All.Find(o => o.ModuleKey == moduleKey);
    }

    /// <summary>获取UCG包数据</summary> 
    public ModulePackageData GetUGCPackages(string moduleKey)
    {
        return UGCPackages.Find(o => o.ModuleKey == moduleKey);
    }

    /// <summary>获取Inter包数据</summary> 
    public ModulePackageData GetInterPackage(string moduleKey)
    {
        return InterPackage.Find(o => o.ModuleKey == moduleKey);
    }

    /// <summary>获取内置包数据</summary> 
    public List<ModuleConfig> GetInterPackages()
    {
        List<ModulePackageData> list = new List<ModulePackageData>();
        list.AddRange(InterPackage);
        return list.Where(o => o.Cfg is ModuleConfig).Select(o => o.Cfg).Cast<ModuleConfig>().ToList();
    }

    /// <summary>获取创意工坊包数据</summary> 
    public List<ModuleConfig> GetUCGPackages()
    {
        List<ModulePackageData> list = new List<ModulePackageData>();
        list.AddRange(UGCPackages);
        return list.Where(o => o.Cfg is ModuleConfig).Select(o => o.Cfg).Cast<ModuleConfig>().ToList();
    }

    #endregion
}
