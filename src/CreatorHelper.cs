/*
 * Static helpers for a runtime editor built on the Battlehub runtime editor and save layer. The
 * project folder is kept in PlayerPrefs, and the asset and config paths are derived from it. Type
 * lists found by reflection are cached and used to pair serializable types with their generated
 * Persistent surrogates. SwitchProject repoints the storage root and reopens the project.
 * ImportAsset, DeleteAsset and the LoadRes extension build on it, and LoadRes switches back to the
 * editor project after loading outside Run state. The rest drives room previews, sprite-animation
 * imports, display labels and leaving the editor; these share state through the
 * CreatorProjectManager singleton and the importer's static file-name prefix.
 */
using System;
using System.Collections.Generic;
using Battlehub.RTCommon;
using UnityEngine;
using System.IO;
using System.Linq;
using System.Reflection;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Battlehub.RTSL.Interface;
using Battlehub.UIControls.Dialogs;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class CreatorHelper
{
    #region 新方法

    /// <summary>
    /// 第一次使用工具，需要设置工程目录
    /// </summary>
    public static bool IsNeedCreateProject => !PlayerPrefs.HasKey("RTE_ProjectDirectory");

    /// <summary>
    /// 工程目录
    /// </summary>
    public static string ProjectDirectory
    {
        // When the key is missing this falls back to persistentDataPath plus "/". Backslashes
        // become forward slashes on every read, because the value is later compared as a string
        // against ConfigPath and the storage root. AssetsPath appends ProjectName straight onto
        // this value, so it must end with "/"; the default does.
        get { return PlayerPrefs.GetString("RTE_ProjectDirectory", Application.persistentDataPath + "/").Replace("\\", "/"); }
        // The value is stored exactly as given, with no slash normalisation or trailing slash
        // added; the getter only fixes backslashes. Once any value is set, IsNeedCreateProject
        // becomes false.
        set { PlayerPrefs.SetString("RTE_ProjectDirectory", value); }
    }
    
    /// <summary>
    /// 工程名称
    /// </summary>
    public static string ProjectName => "Project_Depersonal";

    /// <summary>
    /// 资源目录
    /// </summary>
    public static string AssetsPath => ProjectDirectory + ProjectName + "/Assets";

    /// <summary>
    /// 配置保存目录
    /// </summary>
    public static string ConfigPath => GetConfigPath(ProjectDirectory);
    
    /// <summary>
    /// 模组编辑信息
    /// </summary>
    public static GlobalEditorConfigureData _cacheModuleEditorInfo = new GlobalEditorConfigureData();

    public static GlobalEditorConfigureData ModuleEditorInfo
    {
        get
        {
            // 游戏模式下，通过缓存读取，同时会做模块数据同步也避免找到多个编辑器脚本
            if (Application.isPlaying)
            {
                return _cacheModuleEditorInfo;
            }

            // Outside play mode the value comes from MODConfig's cached global config. Writes made
            // through this property, such as SetEditorModuleKey's fallback, change that object
            // rather than _cacheModuleEditorInfo.
            return MODConfig.Instance.CacheGlobalEditorConfig;
        }
    }

    /// <summary>
    /// BuiltIn is returned whenever the game is not playing or no CreatorProjectManager exists.
    /// Only a running manager can report another mode.
    /// </summary>
    public static ECreatorMode CreatorMode
    {
        get
        {
            // 游戏已经运行后，从编辑器获取
            if (Application.isPlaying)
            {
                if (CreatorProjectManager.HasInstance)
                {
                    return CreatorProjectManager.Instance.CreatorMode;
                }

                return ECreatorMode.BuiltIn;
            }

            // 编辑器下，默认状态认为是虚拟模组
            return ECreatorMode.BuiltIn;
        }
    }


    /// <summary>
    /// 当前程序集下所有类型
    /// </summary>
    private static List<Type> _allType = new List<Type>();

    public static List<Type> AllType
    {
        get
        {
            // The list is filled lazily on first read and covers only the executing assembly. The
            // same List instance is returned to every caller, so mutating it changes the shared
            // cache.
            if (_allType.Count == 0)
            {
                _allType = Assembly.GetExecutingAssembly().GetTypes().ToList();
            }

            return _allType;
        }
    }

    /// <summary>
    /// 娃娃类
    /// </summary>
    private static List<Type> _allPersistentType = new List<Type>();

    public static List<Type> AllPersistentType
    {
        get
        {
            if (_allPersistentType.Count == 0)
            {
                // The namespace test uses Contains, not equality. Both "Battlehub.SL2" and names
                // such as "Game.Battlehub.SL2" are kept, which is the form GetPersistentMatchType
                // builds.
                _allPersistentType = Assembly.GetExecutingAssembly().GetTypes().Where(o => o.Namespace != null && o.Namespace.Contains("Battlehub.SL2"))
                    .ToList();
            }

            return _allPersistentType;
        }
    }
    
    /// <summary>
    /// 序列化类
    /// </summary>
    private static List<Type> _allSerializableType = new List<Type>();
    public static List<Type> AllSerializableType
    {
        get
        {
            if (_allSerializableType.Count == 0)
            {
                // Each type's base chain is walked starting from its BaseType, so a type counts
                // only if it derives from one of the three classes, not if it is one. The match is
                // on the simple Name, so namespaces are ignored here.
                _allSerializableType = Assembly.GetExecutingAssembly().GetTypes().Where(o =>
                {
                    Type curType = o;
                    while (curType.BaseType != null)
                    {
                        curType = curType.BaseType;
                        if (curType.Name == "MOD_ES3Data" || curType.Name == "MOD_MonoBehaviour" ||
                            curType.Name == "SerializedMonoBehaviour")
                        {
                            return true;
                        }
                    }
                    return false;
                }).ToList();
            }

            return _allSerializableType;
        }
    }

    /// <summary>
    /// 工具被占用
    /// </summary>
    public static bool IsBusy
    {
        get
        {
            if (!CreatorProjectManager.HasInstance || CreatorProjectManager.Instance.EditorRTE == null)
            {
                return false;
            }

            return CreatorProjectManager.Instance.EditorRTE.IsBusy;
        }

        set
        {
            if (!CreatorProjectManager.HasInstance || CreatorProjectManager.Instance.EditorRTE == null)
            {
                return;
            }

            CreatorProjectManager.Instance.EditorRTE.IsBusy = value;
        }
    }
    
    /// <summary>
    /// This reverses GetPersistentMatchType. For a surrogate "Game.Battlehub.SL2.PersistentBar`1",
    /// matchName is "Bar" and nameSpace is "Game", so the serializable type Game.Bar is returned.
    /// When the name does not fit PersistentRegx, no type matches and null is returned.
    /// </summary>
    public static Type GetSerializableMatchType(object surrogate)
    {
        var matchName = PersistentRegx.Match(surrogate.GetType().Name).Groups[1].Value;
        string nameSpace = null;
        
        var curNameSpace = surrogate.GetType().Namespace;

        // A surrogate in the plain "Battlehub.SL2" namespace leaves nameSpace null. That matches
        // serializable types in the global namespace, whose Namespace is null.
        if (curNameSpace != "Battlehub.SL2")
        {
            nameSpace = curNameSpace.Replace(".Battlehub.SL2", "");
        }
        
        // Types are filtered by namespace first and the first one with the matching name wins.
        var matchType = AllSerializableType.Where(o => o.Namespace == nameSpace).ToList().Find(o => o.Name == matchName);

        return matchType;
    }

    /// <summary>
    /// 获取匹配成的对象
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static Type GetPersistentMatchType(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        
        // Worked case: an object of type Game.Bar gives "PersistentBar`1" in "Game.Battlehub.SL2".
        // A global-namespace type keeps plain "Battlehub.SL2". The `1 suffix is how reflection
        // names a generic type definition with one parameter, so an open generic type is returned.
        string matchName = "Persistent" + obj.GetType().Name + "`1";
        string nameSpace = "Battlehub.SL2";
        
        var curNameSpace = obj.GetType().Namespace;
        if (curNameSpace != null)
        {
            nameSpace = curNameSpace + ".Battlehub.SL2";
        }
        
        var matchType = AllPersistentType.Where(o => o.Namespace == nameSpace).ToList().Find(o => o.Name == matchName);
    
        return matchType;
    }
    
    /// <summary>
    /// 获取所有表格类型
    /// </summary>
    public static List<Type> GetAllSheetTypes()
    {
        // Only VE_BaseTable subclasses that carry PropertyOrderAttribute are kept, so the OrderBy
        // below always finds the attribute. Types with equal Order keep their reflection order,
        // because OrderBy is stable.
        var list = Assembly.GetExecutingAssembly().GetTypes().ToList().Where(type => type.IsSubclassOf(typeof(VE_BaseTable)) && type.GetCustomAttribute<PropertyOrderAttribute>() != null).ToList();
        return list.OrderBy(o => o.GetCustomAttribute<PropertyOrderAttribute>().Order).ToList();
    }

    /// <summary>
    /// Group 1 captures the text between "Persistent" and the trailing "`1" of a surrogate type
    /// name.
    /// </summary>
    public static Regex PersistentRegx = new Regex("^Persistent(\\w+)`1$");
    
    /// <summary>
    /// A trailing slash is added when missing, so "root" and "root/" both give
    /// "root/Project_Depersonal/Assets/Resources/Config".
    /// </summary>
    public static string GetConfigPath(string projectPath)
    {
        if (!projectPath.EndsWith("/"))
        {
            projectPath += "/";
        }
        
        return projectPath + CreatorHelper.ProjectName + "/Assets/Resources/Config";
    }
    
    /// <summary>
    /// 切换编辑器组件调用的项目
    /// </summary>
    /// <returns></returns>
    public static async Task<bool> SwitchEditorProject()
    {
        // With no stored directory, nothing is switched and false is returned.
        if (IsNeedCreateProject)
        {
            return false;
        }
        return await SwitchProject(ProjectDirectory);
    }

    /// <summary>
    /// 切换拥有的特定的文件系统
    /// </summary>
    /// <param name="path"></param>
    public static async Task<bool> SwitchProject(string path)
    {
        // The slash is needed for both the folder check and the string comparison with the storage
        // root. A null or empty path is left as it is, so the existence check then runs on
        // ProjectName alone.
        if (!string.IsNullOrEmpty(path) && !path.EndsWith("/"))
        {
            path += "/";
        }

        // The project folder must already exist under the given root; it is not created here.
        if (!Directory.Exists(path + ProjectName))
        {
            return false;
        }

        var projectAsync = IOC.Resolve<IProjectAsync>();
        if (projectAsync == null)
        {
            return false;
        }

        var storageAsync = IOC.Resolve<IStorageAsync<long>>();

        var rootPath = await storageAsync.GetRootPathAsync();

        // The paths are compared as plain strings, so the same folder written differently still
        // triggers a full switch.
        if (rootPath == path)
        {
            // 已经是目标文件系统时，不需要继续切换
            return true;
        }
        
        try
        {
            // The root must be set before OpenProjectAsync, because the project is opened by name
            // under that root. A null project, or any exception, gives false.
            await storageAsync.SetRootPathAsync(path);
            if (null == await projectAsync.OpenProjectAsync(ProjectName))
            {
                return false;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return false;
        }

        return true;
    }

    /// <summary>
    /// Loads an icon texture from Resources/RTE/PreviewData and turns it into preview bytes.
    /// ImportAsset uses it for text and audio items.
    /// </summary>
    public static byte[] GetPreviewData(string name)
    {
        var icon = GameHelper.LoadRes<Texture2D>("RTE/PreviewData/" + name);
        var previewUtility = IOC.Resolve<IResourcePreviewUtility>();
        var data = previewUtility.CreatePreviewData(icon, true);

        return data;
    }

    /// <summary>
    /// The asset is always loaded as a GameObject, instantiated, and given the source name so the
    /// copy carries no Unity "(Clone)" suffix. For T = GameObject the instance itself is returned;
    /// otherwise its component of type T is returned. A missing asset gives null.
    /// </summary>
    public static async Task<T> Alloc<T>(string path) where T:Object
    {
        var project = IOC.Resolve<IProjectAsync>();
        var asset = await project.LoadAsync<GameObject>(path);

        GameObject res = null;
        if (asset != null)
        {
            var tmpGo = asset as GameObject;
            res = Object.Instantiate(tmpGo);
            res.name = tmpGo.name;
        }
        
        if (res == null)
        {
            return null;
        }

        if (typeof(T) == typeof(GameObject))
        {
            return res.gameObject as T;
        }

        return res.GetComponent<T>();
    }

    public static async Task<T> LoadRes<T>(string path) where T:Object
    {
        var project = IOC.Resolve<IProjectAsync>();
        var table = await project.LoadAsync<T>(path);

        return table as T;
    }

    /// <summary>
    /// Only resources whose LoadMethod is RTE are handled; every other method returns null. If the
    /// resource lives under a different root than the current one, the storage switches there
    /// first. After loading outside Run state, the editor's own project is reopened, so in Run
    /// state the storage stays on the resource's project.
    /// </summary>
    public static async Task<T> LoadRes<T>(this ResourceData data) where T:Object
    {
        var loadMethod = data.Extend.LoadMethod;
        if (loadMethod != EResourceLoadMethod.RTE)
        {
            return null;
        }
        
        var storageAsync = IOC.Resolve<IStorageAsync<long>>();
        var project = IOC.Resolve<IProjectAsync>();
        
        var rootPath = await storageAsync.GetRootPathAsync();
        var projectPath = data.Extend.ExtraFolderPath;
        
        if (rootPath != projectPath)
        {
            if (!await SwitchProject(projectPath))
            {
                return null;
            }
        }

        var res = await LoadRes<T>(data.Path);

        if (CreatorProjectManager.HasInstance && CreatorProjectManager.Instance.RuntimeState != CreatorProjectManager.ERuntimeState.Run)
        {
            // 如果当前是编辑器模式，加载完成需要切换工具数据
            await SwitchEditorProject();
        }

        return res;
    }

    public static void Recycle(Transform o, bool isclear = false)
    {
        GamePoolManager.Instance.Recycle(o, isclear);
    }
    
    /// <summary>
    /// 调整一个配置编辑器
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="labelTxt"></param>
    /// <typeparam name="T"></typeparam>
    public static void CreatorConfigView<T>(this T obj, string labelTxt = "") where T : MOD_ES3Data
    {
        // A new "ConfigEditor" window is created on each call. Clear runs before DrawItem is set
        // so no earlier content survives, and without the view model the window opens empty.
        var windowManager = IOC.Resolve<IWindowManager>();

        var configRuntimeWindow = windowManager.CreateWindow("ConfigEditor");

        ConfigEditorViewModel vm = configRuntimeWindow.GetComponent<ConfigEditorViewModel>();
        if (vm != null)
        {
            vm.Clear();
            vm.DrawItem = obj;
            vm.CreateObjectEditor<T>(labelTxt);
        }
    }
    
    /// <summary>
    /// Two modes exist. With filePath set, the source file is read from filePath and stored at
    /// targetPath. With filePath empty, the source is targetPath itself for text, while audio and
    /// image targets get a small text "reference" asset built from contentType and name. All errors
    /// are caught and logged, so awaiting callers never see an exception.
    /// </summary>
    public static async Task ImportAsset(string targetPath, string filePath = "", byte[] previewData = null, int contentType = 0, string name = "",  bool isOverrideFile = false)
    {
        try
        {
            targetPath = targetPath.Replace("\\","/");
            // A plain call, with no source file and contentType 0, only proceeds for a non-empty
            // target inside ConfigPath.
            if (string.IsNullOrEmpty(filePath) && contentType == 0)
            {
                if (string.IsNullOrEmpty(targetPath)|| !targetPath.Contains(ConfigPath))
                {
                    return;
                }
            }
            
            // Worked case: AssetsPath + "/Resources/Config/Audio/bgm.mp3" gives fileName
            // "bgm.mp3", noExtName "bgm", fileExt "mp3" and fromDirectoryPath
            // "Resources/Config/Audio/", a path relative to the project's asset root. Split takes
            // the first and last dot pieces, so "a.b.mp3" gives noExtName "a".
            string fileName = Path.GetFileName(targetPath);
            // 文件名不包含后缀
            string noExtName = fileName.Split('.').First();
            // 文件扩展名
            string fileExt = fileName.Split('.').Last();
            // 源目录(先用资源库目录)
            string fromDirectoryPath = targetPath.Replace(AssetsPath + "/", "").Replace(fileName, "");
            var asyncProject = IOC.Resolve<IProjectAsync>();
            // 资源查找
            var project = IOC.Resolve<IProject>();

            // 实体
            object entity = null;
            byte[] previewBytes = null;
            var extName = "";

            var originPath = string.IsNullOrEmpty(filePath) ? targetPath : filePath;

            string fromPath = originPath;
            // extName begins as the source extension. The reference branches change it to ".txt",
            // which is also the extension looked up under the lock below.
            extName = "." + fileExt;
            // The switch is case-sensitive, so "PNG" or "MP3" fall through to default and nothing
            // is imported or deleted.
            switch (fileExt)
            {
                case "txt" :
                    var txt = File.ReadAllText(fromPath, System.Text.Encoding.UTF8);
                    var textAsset = ScriptableObject.CreateInstance<RuntimeTextAsset>();
                    textAsset.Text = txt;
                    entity = textAsset;
                    previewBytes = GetPreviewData("previewIcon_txt");
                    break;
                
                // 音频类型
                case "mp3":
                case "wav":
                case "ogg":
                    // With a real source file the raw bytes become a binary asset. Otherwise a
                    // text asset is stored, for example
                    // "AudioResourceReference:\nReferenceType:2\nKey:bgm".
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        var audioAsset = ScriptableObject.CreateInstance<RuntimeBinaryAsset>();
                        audioAsset.Ext = extName;
                        audioAsset.Data = File.ReadAllBytes(fromPath);
                        entity = audioAsset;
                    }
                    else
                    {
                        var txtConfig = ScriptableObject.CreateInstance<RuntimeTextAsset>();
                        var configStr = "AudioResourceReference:\n";
                        configStr += $"ReferenceType:{contentType}\n";
                        configStr += $"Key:{name}";
                        txtConfig.Text = configStr;
                        entity = txtConfig;
                        extName = ".txt";
                    }
                    
                    previewBytes = GetPreviewData("previewIcon_audio");
                    break;
                case "png":
                case "jpg":
                    // An image reference is stored as text, and the caller's previewData is used
                    // as its preview.
                    if (string.IsNullOrEmpty(filePath))
                    {
                        var txtConfig = ScriptableObject.CreateInstance<RuntimeTextAsset>();
                        var configStr = "TextureResourceReference:\n";
                        configStr += $"ReferenceType:{contentType}\n";
                        configStr += $"Key:{name}";
                        txtConfig.Text = configStr;
                        entity = txtConfig;
                        previewBytes = previewData;
                        extName = ".txt";
                        break;
                    }
                    var binaryAsset = ScriptableObject.CreateInstance<RuntimeBinaryAsset>();
                    binaryAsset.Ext = extName;
                    // 图片可能会出现不及时的情况
                    byte[] fileData = null;
                    // If isOverrideFile is false the existing file is read as it is. If it is
                    // true, previewData is first written over the source file and then read back.
                    // If it is true and previewData is null, the import stops before anything is
                    // deleted. Stored image assets use their own bytes as the preview.
                    if (!isOverrideFile)
                    {
                        fileData = File.ReadAllBytes(fromPath);
                        // 写图片后会图片不可见
                        await new WaitForEndOfFrame();
                    }
                    else if (previewData != null)
                    {
                        await File.WriteAllBytesAsync(fromPath, previewData);
                        await new WaitForEndOfFrame();
                        fileData = File.ReadAllBytes(fromPath);
                        await new WaitForEndOfFrame();
                    }
                    else
                    {
                        return;
                    }

                    binaryAsset.Data = fileData;
                    previewBytes = fileData;
                    entity = binaryAsset;
                    break;
                default:
                    // Other extensions end the import with no changes to the project.
                    return;
            }

            // An existing project item with the same base name is removed first, but only when
            // targetPath lies inside ConfigPath.
            await DeleteAsset(targetPath);
            
            if (project.GetFolder(fromDirectoryPath) == null)
            {
                await asyncProject.CreateFolderAsync(fromDirectoryPath);
            }

            // Holding the project lock keeps the delete-save-cleanup steps from overlapping other
            // locked project operations.
            using (await asyncProject.LockAsync())
            {
                var toPath = fromDirectoryPath + noExtName;

                // The check on Name guards against Get returning an item whose name differs from
                // the file being replaced.
                var item = asyncProject.State.RootFolder.Get(toPath + extName);
                if (item != null && item.Name == noExtName)
                {
                    await asyncProject.DeleteAsync(new[] { item });
                }
        
                await asyncProject.SaveAsync(toPath, entity, previewBytes);

                // After a reference text is saved for an mp3 or png, any earlier binary import of
                // the same name (.rtaud or .rttex) is removed so only the reference remains. Only
                // these two extensions are handled; wav, ogg and jpg are not.
                switch (fileExt)
                {
                    case "mp3":
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            break;
                        }
                    
                        item = asyncProject.State.RootFolder.Get(toPath + ".rtaud");
                        if (item != null && item.Name == noExtName)
                        {
                            await asyncProject.DeleteAsync(new[] { item });
                        }
                        break;
                    case "png":
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            break;
                        }
                        item = asyncProject.State.RootFolder.Get(toPath + ".rttex");
                        if (item != null && item.Name == noExtName)
                        {
                            await asyncProject.DeleteAsync(new[] { item });
                        }
                        break;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Only files inside ConfigPath are touched. The folder is looked up by its path relative to
    /// AssetsPath. The first asset in it whose name equals the file name before its first dot is
    /// deleted, whatever its type, so "bgm.mp3" removes the first item named "bgm".
    /// </summary>
    public static async Task DeleteAsset(string filePath)
    {
        filePath = filePath.Replace("\\","/");
        if (!filePath.Contains(ConfigPath))
        {
            return;
        }
        
        var fileName = Path.GetFileName(filePath);
        var fromDirectoryPath = filePath.Replace(AssetsPath + "/", "").Replace(fileName, "");
        new Creator_TextImporter();
        var asyncProject = IOC.Resolve<IProjectAsync>();

        // 资源查找
        var project = IOC.Resolve<IProject>();
        var folder = project.GetFolder(fromDirectoryPath);
        if (folder == null)
        {
            return;
        }

        var res = await asyncProject.GetAssetItemsAsync(new[] { folder });
        var noExtName = fileName.Split('.').First();
        var projectItem = res.ToList().Find((o) => o.Name == noExtName);
        if (projectItem == null)
        {
            return;
        }

        await project.Delete(new[] { projectItem });
    } 

    /// <summary>
    /// Without a CreatorProjectManager nothing is shown. The content is passed through localization
    /// as a key, so callers pass the untranslated text.
    /// </summary>
    public static void ShowTip(string content)
    {
        if (!CreatorProjectManager.HasInstance)
        {
            return;
        }
        //统一确认弹窗
        CreatorProjectManager.Instance.DialogMgr.ShowDialog(null,
            Singleton<LocalizationHandler>.Instance.GetValue("提示"), Singleton<LocalizationHandler>.Instance.GetValue(content), null,
            Singleton<LocalizationHandler>.Instance.GetValue("确定"), null, "Cancel", 100, 115, 350, 115, false);
    }

    /// <summary>
    /// 设置模组标识
    /// </summary>
    /// <param name="key"></param>
    public static async void SetEditorModuleKey(string key)
    {
        // With a manager present the key goes through SetModuleKey. Otherwise it is written
        // straight onto ModuleEditorInfo and refreshed. Being async void, callers cannot await
        // completion or catch its errors.
        if (CreatorProjectManager.HasInstance)
        {
            await CreatorProjectManager.Instance.SetModuleKey(key, false);
        }
        else
        {
            ModuleEditorInfo.ModuleKey = key;
            ModuleEditorInfo.ManualFresh();
        }
    }

    /// <summary>
    /// A preview is shown only when a manager, an editor and its scene window all exist and the
    /// object is a MOD_Data_Room with a Config. Mesh and text rooms remove any map preview and
    /// install an AvgPresenter preview on the scene camera. Map rooms remove the Avg preview and
    /// build a map panel. Explore rooms tear down both. Any other config type changes nothing.
    /// </summary>
    public static async Task PreviewRoomInfo(object roomConfig)
    {
        if (roomConfig == null || !CreatorProjectManager.HasInstance)
        {
            return;
        }

        var room = roomConfig as MOD_Data_Room;
        if (room == null || room.Config == null)
        {
            return;
        }

        var editor = CreatorProjectManager.Instance.Editor;
        if (editor == null)
        {
            return;
        }

        var window = editor.GetWindow(RuntimeWindowType.Scene);
        if (window == null)
        {
            return;
        }

        var roomRawCfg = room.Config;

        if (roomRawCfg is MeshRoomConfig meshRoomConfig)
        {
            UnInstallPreviewMapRoomInfo();
            Debug.Log("查看规则模组房间预览");
            if (!MonoSingleton<AvgPresenter>.HasInstance)
            {
                MonoSingleton<AvgPresenter>.CreateInstance();
            }
            await AvgPresenter.Instance.EditorInstall(EModuleType.Rule, window.Camera, meshRoomConfig);
        }
        else if (roomRawCfg is TextRoomConfig textRoomConfig)
        {
            UnInstallPreviewMapRoomInfo();
            Debug.Log("查看文字团房间预览");
            if (!MonoSingleton<AvgPresenter>.HasInstance)
            {
                MonoSingleton<AvgPresenter>.CreateInstance();
            }
            await AvgPresenter.Instance.EditorInstall(EModuleType.Text, window.Camera, textRoomConfig);
        }
        else
        {
            // A map panel is built only when none exists, so calling this again for another map
            // room keeps the old panel until UnInstallPreviewMapRoomInfo clears it.
            if (roomRawCfg is MapRoomConfig && CreatorProjectManager.Instance.MapEditorPanel == null)
            {
                UnInstallPreviewRoomInfo();
                Debug.Log("查看地图房间预览");

                var mapEditorPanel = GameHelper.Alloc<UIMapEditorViewPanel>("RTE/Scenes/Prefabs/UIMapEditorViewPanel");
                if (mapEditorPanel != null)
                {
                    // The panel is stored on the manager so RestMapCamera and
                    // UnInstallPreviewMapRoomInfo can reach it later.
                    CreatorProjectManager.Instance.MapEditorPanel = mapEditorPanel;
                    mapEditorPanel.EditorInit(room, window.Camera);
                }
            }

            if (roomRawCfg is ExploreRoomConfig)
            {
                Debug.Log("无法查看探索房间预览，关闭房间预览显示");
                UnInstallPreviewRoomInfo();
                UnInstallPreviewMapRoomInfo();
            }
        }
    }

    /// <summary>
    /// Both the AvgPresenter and UIAvgPanel must exist. The presenter is rebound to the current
    /// scene-window camera and the panel is shown again. CreatorProjectManager.Instance is used
    /// directly, so a manager must exist.
    /// </summary>
    public static async void ResetAvgCamera()
    {
        if (!MonoSingleton<AvgPresenter>.HasInstance)
        {
            return;
        }
        if (MonoSingleton<AvgPresenter>.HasInstance && PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            var window = CreatorProjectManager.Instance.Editor.GetWindow(RuntimeWindowType.Scene);
            AvgPresenter.Instance.InitCamera(window.Camera);
            PrefabSingleton<UIAvgPanel>.Instance.transform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This does nothing without a manager, a map panel and an editor. Otherwise it rebinds the
    /// panel to the current scene-window camera.
    /// </summary>
    public static async void RestMapCamera()
    {
        if (!CreatorProjectManager.HasInstance || CreatorProjectManager.Instance.MapEditorPanel == null || CreatorProjectManager.Instance.Editor == null)
        {
            return;
        }
        
        var window = CreatorProjectManager.Instance.Editor.GetWindow(RuntimeWindowType.Scene);
        if (window != null)
        {
            CreatorProjectManager.Instance.MapEditorPanel.UpdatePanelCamera(window.Camera);    
        }
    }

    public static void UnInstallPreviewRoomInfo()
    {
        if (MonoSingleton<AvgPresenter>.HasInstance)
        {
            MonoSingleton<AvgPresenter>.Instance.UnInstall();
        }
    }

    public static void UnInstallPreviewMapRoomInfo()
    {
        if (CreatorProjectManager.HasInstance && CreatorProjectManager.Instance.MapEditorPanel != null)
        {
            // The reference is cleared after the destroy, which lets PreviewRoomInfo build a fresh
            // panel on its next call.
            Object.DestroyImmediate(CreatorProjectManager.Instance.MapEditorPanel.gameObject);
            CreatorProjectManager.Instance.MapEditorPanel = null;
        }
    }

    public static void UnInstallAllPreInfo()
    {
        UnInstallPreviewRoomInfo();
        UnInstallPreviewMapRoomInfo();
    }

    /// <summary>
    /// 人物动作
    /// </summary>
    /// <param name="animData"></param>
    public static void ImportTarAnimSprite(SpriteAnimationData animData)
    {
        // The current role must be a RoleModelData with a ModelName, and a tip is shown when the
        // name is empty. This method only opens the import window and wires handlers; SpriteDatas
        // is filled later, when the dialog's Ok fires.
        if (!CreatorProjectManager.HasInstance || CreatorProjectManager.Instance.CurEditorRole == null)
        {
            return;
        }
        
        var roleData = CreatorProjectManager.Instance.CurEditorRole.GetValue() as RoleModelData;
        
        if (roleData == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(roleData.ModelName))
        {
            ShowTip("未配置动画人物名称，无法导入资源");
            return;
        }
        
        // Worked case: ModelName pinyin "hero" and key "Run" give the import folder
        // "Texture/Charator/hero/Run" and the prefix "hero_Run". The prefix is stored in the
        // importer's static CustomFileNamePrefix.
        var tarPath = "Texture/Charator/" +   GameHelper.ToPinYin(roleData.ModelName) + "/" + animData.Key;
        CreatorProjectManager.Instance.Editor.SetImportPathAndType(tarPath, FsImportObjectType.Texture);
        
        var editor = IOC.Resolve<IRuntimeEditor>();
        editor.CreateOrActivateWindow(RuntimeWindowType.ImportFileWindow.ToString());
        
        string prefixStr = GameHelper.ToPinYin(roleData.ModelName) + "_" + animData.Key;
        Battlehub.RTEditor.Models.ImporterModel.CustomFileNamePrefix = prefixStr;

        var windowRuntimeWindow = editor.GetWindow(RuntimeWindowType.ImportFileWindow);
        var tarView = windowRuntimeWindow.transform.GetComponent<ImportFileViewModel>();

        tarView.ParentDialog.Ok += (sender, args) =>
        {
            List<string> fileNames = new List<string>();
            // A chosen directory adds every file under it recursively. Only names without
            // extensions are kept, so the same name with two extensions gives two entries.
            var paths = tarView.Paths;
            for (int i = 0; i < paths.Count; i++)
            {
                var path = paths[i];
                if (File.Exists(path))
                {
                    var ext = Path.GetExtension(path);
                    var noExtName = Path.GetFileNameWithoutExtension(path);
                        
                    fileNames.Add(noExtName);
                }
                else if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories).ToList();
                    for (int j = 0; j < files.Count; j++)
                    {
                        var ext = Path.GetExtension(files[j]);
                        var noExtName = Path.GetFileNameWithoutExtension(files[j]);
                            
                        fileNames.Add(noExtName);
                    }
                }
            }

            // The existing frame list is replaced, not extended.
            animData.SpriteDatas = new List<SpriteConfigData>();
            var datas = fileNames.OrderBy(GetFileNumber).ToList();
            foreach (var fileStr in datas)
            {
                SpriteConfigData data = new SpriteConfigData();
                data.ShowCount = 1;
                data.AnimSprite = new TextureResourceReference();
                data.AnimSprite.ReferenceType = ETextureReferenceType.RoleModelAnim;
                var splitStr = fileStr.Split('_');
                float count = 1;
                // The last "_" piece is read as a percentage. "frame_150" gives ShowCount 1.5,
                // "frame_2" gives 0.02, and a name with no numeric last piece keeps 1.
                if (float.TryParse(splitStr[splitStr.Length - 1], out count))
                {
                    data.ShowCount = count / 100f;
                }

                // The key repeats the prefix plus the file name, for example "hero_Run_frame_150".
                // This is meant to match the name the importer stores under CustomFileNamePrefix.
                data.AnimSprite.Key = prefixStr + '_' + fileStr;
                        
                animData.SpriteDatas.Add(data);
            }

            // The clicked inspector editor is rebuilt so the new frame list is shown.
            if (CreatorProjectManager.Instance.CurClickEditor != null)
            {
                CreatorProjectManager.Instance.CurClickEditor.ReloadDestoryAllChild();
                CreatorProjectManager.Instance.CurClickEditor.Reload();
            }
        };

        // The prefix is cleared when the import finishes so later imports are not renamed. The
        // listeners are removed so this callback runs once.
        tarView.ImportDoneFunc.AddListener(() =>
        {
            Battlehub.RTEditor.Models.ImporterModel.CustomFileNamePrefix = string.Empty;
            tarView.ImportDoneFunc.RemoveAllListeners();
        });

        var tarRegister = tarView.GetComponent<CreatorImportRegister>();
        if (tarRegister != null)
        {
            tarRegister.CompleteAction += () =>
            {
            };
        }
    }
    
    
    /// <summary>
    /// 额外特效动画
    /// </summary>
    /// <param name="extraSprite"></param>
    public static void ImportExtraAnimSprite(EffectSpriteConfigData extraSprite)
    {
        // This follows the same flow as ImportTarAnimSprite, with the folder
        // "Texture/Effect/<effect>/<anim>", the prefix "<effect>_<anim>" (both pinyin) and
        // ExtraAndEffect references. A missing config or an empty EffectName both show the tip.
        if (!CreatorProjectManager.HasInstance || CreatorProjectManager.Instance.CurEditorExtraAnim == null)
        {
            return;
        }
        
        var data = CreatorProjectManager.Instance.CurEditorExtraAnim.GetValue() as CustomSpriteConfigData;
        
        if (data == null || string.IsNullOrEmpty(data.EffectName))
        {
            ShowTip("未配置特效名称，无法导入资源");
            return;
        }
        
        var tarPath = "Texture/Effect/" + GameHelper.ToPinYin(data.EffectName) + "/" + GameHelper.ToPinYin(extraSprite.AnimName);
        CreatorProjectManager.Instance.Editor.SetImportPathAndType(tarPath, FsImportObjectType.Texture);
        
        var editor = IOC.Resolve<IRuntimeEditor>();
        editor.CreateOrActivateWindow(RuntimeWindowType.ImportFileWindow.ToString());
        
        string prefixStr = GameHelper.ToPinYin(data.EffectName) + "_" + GameHelper.ToPinYin(extraSprite.AnimName);
        Battlehub.RTEditor.Models.ImporterModel.CustomFileNamePrefix = prefixStr;
        
        var windowRuntimeWindow = editor.GetWindow(RuntimeWindowType.ImportFileWindow);
        var tarView = windowRuntimeWindow.transform.GetComponent<ImportFileViewModel>();

        tarView.ParentDialog.Ok += (sender, args) =>
        {
            List<string> fileNames = new List<string>();
            var paths = tarView.Paths;
            for (int i = 0; i < paths.Count; i++)
            {
                var path = paths[i];
                if (File.Exists(path))
                {
                    var ext = Path.GetExtension(path);
                    var noExtName = Path.GetFileNameWithoutExtension(path);
                        
                    fileNames.Add(noExtName);
                }
                else if (Directory.Exists(path))
                {
                    var files = Directory.GetFiles(path, "*.*", SearchOption.AllDirectories).ToList();
                    for (int j = 0; j < files.Count; j++)
                    {
                        var ext = Path.GetExtension(files[j]);
                        var noExtName = Path.GetFileNameWithoutExtension(files[j]);
                            
                        fileNames.Add(noExtName);
                    }
                }
            }

            // ShowCount parsing and key building match the role version: the last "_" piece
            // divided by 100, defaulting to 1.
            extraSprite.ExtraAnims = new List<ExtraAnimSpriteConfigData>();
            var datas = fileNames.OrderBy(GetFileNumber).ToList();
            foreach (var fileStr in datas)
            {
                ExtraAnimSpriteConfigData tmpData = new ExtraAnimSpriteConfigData();
                tmpData.ShowCount = 1;
                tmpData.AnimSprite = new TextureResourceReference();
                tmpData.AnimSprite.ReferenceType = ETextureReferenceType.ExtraAndEffect;
                var splitStr = fileStr.Split('_');
                float count = 1;
                if (float.TryParse(splitStr[splitStr.Length - 1], out count))
                {
                    tmpData.ShowCount = count / 100f;
                }

                tmpData.AnimSprite.Key = prefixStr + '_' + fileStr;
                        
                extraSprite.ExtraAnims.Add(tmpData);
            }

            if (CreatorProjectManager.Instance.CurClickEditor != null)
            {
                CreatorProjectManager.Instance.CurClickEditor.ReloadDestoryAllChild();
                CreatorProjectManager.Instance.CurClickEditor.Reload();
            }
        };

        tarView.ImportDoneFunc.AddListener(() =>
        {
            Battlehub.RTEditor.Models.ImporterModel.CustomFileNamePrefix = string.Empty;
            tarView.ImportDoneFunc.RemoveAllListeners();
        });

        var tarRegister = tarView.GetComponent<CreatorImportRegister>();
        if (tarRegister != null)
        {
            tarRegister.CompleteAction += () =>
            {
            };
        }
    }

    /// <summary>
    /// Characters up to the first digit are skipped, and the whole remainder must parse. "frame12"
    /// gives 12. "a1_b2" gives "1_b2", which fails, and "run" or a value too large for int also
    /// fail. All failures return int.MaxValue, which sorts those files last.
    /// </summary>
    public static int GetFileNumber(string fileName)
    {
        if (int.TryParse(new string(fileName.SkipWhile(c => !char.IsDigit(c)).ToArray()), out var result))
        {
            return result;
        }
        return int.MaxValue;
    }
    
    /// <summary>
    /// 遍历出当前类型下的所有指定属性值
    /// 支持 LableText labelTex
    /// </summary>
    /// <param name="value"></param>
    public static string GetAccessorsStr(this object value, string defaultStr, bool isLableFirst = false)
    {
        // The order of lookup is: a key taken from one of the listed types (matched by simple type
        // name); then defaultStr when isLableFirst is set and it is not empty; then the type's
        // LabelText; then the type name when defaultStr is empty; and finally defaultStr.
        if (value == null)
        {
            return defaultStr;
        }

        var res = "";
        var type = value.GetType();
        switch (type.Name)
        {
            case "GameTag":
            {
                res = (value as GamePlayTag.GameTag).GetTagKey();
                break;
            }
            case "LevelRoomData":
            {
                res = (value as LevelRoomData).DataKey;
                break;
            }
            case "OptionData" :
            {
                // An OptionData yields text only when its localized description has input.
                // Otherwise the later fallbacks decide.
                var tmp = (value as GamePlayEvent.OptionData);

                if (tmp.Localization_Description != null && !string.IsNullOrEmpty(tmp.Localization_Description.InputText))
                {
                    res = tmp.Localization_Description.InputText;
                }
                break;
            }
            case "SkillSelectData":
            {
                res = (value as SkillSelectData).GetShowDesc();
                break;
            }
            case "HeadIconData":
            {
                res = (value as HeadIconData).Type.ToString();
                break;
            }
            case "SpriteAnimationData":
            {
                res = (value as SpriteAnimationData).Key;
                break;
            }
            case "SpriteConfigData":
            {
                // For SpriteConfigData the AnimSprite reference must be non-null here.
                res = (value as SpriteConfigData).AnimSprite.Key;
                break;
            }
        }

        if (!string.IsNullOrEmpty(res))
        {
            return res;
        }

        if (!string.IsNullOrEmpty(defaultStr) & isLableFirst)
        {
            return defaultStr;
        }

        var lableText = type.GetCustomAttribute<LabelTextAttribute>();

        if (lableText != null)
        {
            return lableText.Text;
        }
        
        if (string.IsNullOrEmpty(defaultStr))
        {
            return value.GetType().Name;
        }

        return defaultStr;
    }

    public static async Task ExitEditor()
    {
        // Leaving is refused while a module is running in the editor.
        if (MonoSingleton<CreatorProjectManager>.Instance.EditorRTE.IsPlaying)
        {
            ShowTip("模组运行中,无法退出编辑器");
            return;
        }

        // The loading panel opens before the manager is torn down and closes only after the World
        // scene has loaded and BackToLogin has run, so it covers the whole transition.
        await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();

        MonoSingleton<CreatorProjectManager>.DestroyInstance();
        CreatorHelper.UnInstallPreviewRoomInfo();
        CreatorHelper.UnInstallPreviewMapRoomInfo();
        
        await SceneManager.LoadSceneAsync("World");
    
        MonoSingleton<Launcher>.Instance.BackToLogin();
        
        await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
    }

    /// <summary>
    /// The text is changed only when localization returns something non-empty; otherwise the label
    /// keeps its current text.
    /// </summary>
    public static void SetLocalizationText(TextMeshProUGUI textUI, string labelAttrStr)
    {
        if (string.IsNullOrEmpty(labelAttrStr) || textUI == null)
        {
            return;
        }
        
        var tempStr = Singleton<LocalizationHandler>.Instance.GetValue(labelAttrStr);
                
        if (!string.IsNullOrEmpty(tempStr))
        {
            textUI.text = tempStr;
        }
    }
    #endregion
}
