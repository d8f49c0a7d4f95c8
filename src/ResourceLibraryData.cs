/*
 * Builds an in-memory index of resource entries from configuration maps and loads the asset each
 * entry describes. Install reads the internal map, while LoadExtraUGCReference and
 * LoadExtraRTEReference append entries from configuration files found on disk, each tagged with a
 * load method and a root folder. GetRes finds an entry by resource type, content id and key, then
 * dispatches on its load method: internal loading through GameHelper, file loading through
 * UnityWebRequest, or editor-project loading through CreatorHelper. ResourceDatas and ResMap are
 * the shared state filled by LoadMapReference and emptied by Unstall, and GetFileContentId
 * searches both in reverse to recover a content id from a file name.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.IO;
using Battlehub.RTCommon;
using Battlehub.RTSL.Interface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class ResourceLibraryData : MOD_ES3Data
{
    /// <summary>
    /// Flat list of entries in load order. GetResourceData scans it from the end, so an entry
    /// loaded later with the same type, content id and key shadows an earlier one.
    /// </summary>
    public List<ResourceData> ResourceDatas = new List<ResourceData>();
    /// <summary>
    /// Union of every configuration passed to LoadMapReference, keyed by content type id.
    /// GetFileContentId falls back to it when the flat list has no match.
    /// </summary>
    public ResourceReferenceConfigure ResMap = new ResourceReferenceConfigure();

    /// <summary>
    /// Seeds the index from the internal configuration. Entries added here are given no Extend data
    /// by this method.
    /// </summary>
    public void Install()
    {
        var loadLibrary = ResourceLibraryHelper.GetInternalPathResUnitDatas();
        LoadMapReference(loadLibrary);
    }

    /// <summary>
    /// Clears both collections so that a later Install starts empty. LoadMapReference only appends,
    /// so installing twice without this would add a second copy of every entry.
    /// </summary>
    public void Unstall()
    {
        ResourceDatas.Clear();
        ResMap.ResourceMap.Clear();
    }

    /// <summary>
    /// Turns each unit of a configuration map into a ResourceData, copying key, extension and path
    /// and deriving ResourceType from the content type id. For example, a map key 5 holding two
    /// units adds two entries with ContentTypeId 5. All entries from one call share the same
    /// extendData instance. A null map returns without touching either collection.
    /// </summary>
    void LoadMapReference(ResourceReferenceConfigure loadLibrary, ResourceData.ExtendData extendData = null)
    {
        if (loadLibrary == null)
        {
            return;
        }

        //创建反射字典
        foreach (var item in loadLibrary.ResourceMap)
        {
            var list = item.Value;
            var type = item.Key;
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    var unitDatas = list[i];
                    ResourceData data = new ResourceData();
                    data.ResourceType = ResourceLibraryHelper.GetContentResourceType(type);
                    data.ContentTypeId = type;
                    data.Key = unitDatas.Key;
                    data.Ext = unitDatas.Ext;
                    data.Path = unitDatas.Path;
                    // With null extendData, Extend keeps whatever value ResourceData itself gives
                    // it.
                    if (extendData != null)
                    {
                        data.Extend = extendData;
                    }
                    ResourceDatas.Add(data);
                }
            }
        }

        // The merge runs after the entries are added, so ResMap and ResourceDatas grow from the
        // same configuration.
        ResMap.MergeConfigure(loadLibrary);
    }

    /// <summary>
    /// Reads the project configuration only when SwitchEditorProject reports success, and a missing
    /// file is ignored. Entries are tagged RTE with the project directory as root, and the loaders
    /// later build file paths from that root.
    /// </summary>
    public async Task LoadRTEReference()
    {
        bool isSwitch = await CreatorHelper.SwitchEditorProject();
        if (isSwitch)
        {
            //加载编辑器路径的配置文件
            string configPath = Path.Combine(CreatorHelper.ConfigPath, ResourceLibraryHelper.ConfigFileName);
            if (File.Exists(configPath))
            {
                var loadLibrary = ResourceLibraryHelper.GetExternalPathResUnitDatas(configPath);
                LoadMapReference(loadLibrary,
                    new ResourceData.ExtendData
                    {
                        LoadMethod = EResourceLoadMethod.RTE,
                        ExtraFolderPath = CreatorHelper.ProjectDirectory,
                    });
            }
        }
    }

    /// <summary>
    /// Does nothing without a UGCManager instance. Resource mods read the configuration directly
    /// from their save folder and are tagged Extra. Creator-project mods read it from the folder
    /// returned by CreatorHelper.GetConfigPath and are tagged RTE. Because creator projects are
    /// appended last, their entries win lookups over resource-mod entries with the same identity.
    /// There is no await, so the returned task is already complete.
    /// </summary>
    public async Task LoadExtraUGCReference()
    {
        if (MonoSingleton<UGCManager>.HasInstance)
        {
            for (int i = 0; i < MonoSingleton<UGCManager>.Instance.ResourceModItems.Count; i++)
            {
                string savePath = MonoSingleton<UGCManager>.Instance.ResourceModItems[i].SaveFolderPath;
                string configPath = Path.Combine(savePath, ResourceLibraryHelper.ConfigFileName);
                if (File.Exists(configPath))
                {
                    var loadLibrary = ResourceLibraryHelper.GetExternalPathResUnitDatas(configPath);
                    LoadMapReference(loadLibrary,
                        new ResourceData.ExtendData
                        {
                            LoadMethod = EResourceLoadMethod.Extra,
                            ExtraFolderPath = savePath,
                        });
                }
            }

            for (int i = 0; i < MonoSingleton<UGCManager>.Instance.CreatorProjectModItems.Count; i++)
            {
                string savePath = MonoSingleton<UGCManager>.Instance.CreatorProjectModItems[i].SaveFolderPath;
                string configPath = Path.Combine(CreatorHelper.GetConfigPath(savePath), ResourceLibraryHelper.ConfigFileName);
                if (File.Exists(configPath))
                {
                    var loadLibrary = ResourceLibraryHelper.GetExternalPathResUnitDatas(configPath);
                    LoadMapReference(loadLibrary,
                        new ResourceData.ExtendData
                        {
                            LoadMethod = EResourceLoadMethod.RTE,
                            ExtraFolderPath = savePath,
                        });
                }
            }
        }
    }

    /// <summary>
    /// Requires both a resolved IProjectAsync and a CreatorProjectManager before delegating to
    /// LoadRTEReference.
    /// </summary>
    public async Task LoadExtraRTEReference()
    {
        if (IOC.Resolve<IProjectAsync>() != null && MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            await LoadRTEReference();
        }
    }

    /// <summary>
    /// A null reference returns without ever calling OnGet. Otherwise the reference's own GetRes
    /// receives OnGet and isTexture, plus the fixed arguments 0, "" and false.
    /// </summary>
    public async Task GetRes(BaseResourceReference reference, UnityAction<object> OnGet, bool isTexture = false)
    {
        if (reference == null)
        {
            return;
        }

        await reference.GetRes(OnGet, 0, "", false, isTexture);
    }

    /// <summary>
    /// Returns null when no entry matches or its load method falls outside the three handled cases.
    /// Resource-method entries load synchronously. Extra and RTE entries both go through
    /// _LoadResByExtra and differ only in the isUgc flag.
    /// </summary>
    public async Task<object> GetRes(EResourceType resourceType, int contentTypeId, string Key, bool reverse = false, bool isTexture = false)
    {
        var loadData = GetResourceData(resourceType, contentTypeId, Key, reverse);
        if (loadData == null)
        {
            return null;
        }

        switch (loadData.Extend.LoadMethod)
        {
            case EResourceLoadMethod.Resource:
                return _LoadResByInternal(loadData, isTexture);
            case EResourceLoadMethod.Extra:
                return await _LoadResByExtra(loadData, contentTypeId, true);
            case EResourceLoadMethod.RTE:
                return await _LoadResByExtra(loadData, contentTypeId, false);
            default:
                break;
        }

        return null;
    }

    //根据 资源类型和文件名 查询唯一的资源索引
    public ResourceData GetResourceData(EResourceType resourceType, int contentTypeId, string Key, bool reverse = false)
    {
        if (ResourceDatas == null || ResourceDatas.Count <= 0)
        {
            return null;
        }

        // Scans backwards so the most recently loaded match is returned. For example, if Install
        // added key "a" and a UGC mod later added "a" with the same type and id, the UGC entry is
        // found. Null entries are logged and skipped.
        for (int i = ResourceDatas.Count - 1; i >= 0; i--)
        {
            var resourceData = ResourceDatas[i];
            if (resourceData == null)
            {
                GameHelper.MyDebug("出现空的资源索引配置： " + i);
                continue;
            }

            // String == compares keys ordinally and case-sensitively, so "Icon" does not match
            // "icon".
            if (resourceData.ResourceType == resourceType && resourceData.ContentTypeId == contentTypeId && resourceData.Key == Key)
            {
                return resourceData;
            }
        }

        // The miss is logged only for real lookups: a non-zero content id, a non-empty key and
        // reverse left false.
        if (contentTypeId != 0 && !string.IsNullOrEmpty(Key) && !reverse)
            Debug.LogError("未找到对应配置的文件 资源类型：" + resourceType.ToString() + " 内容ID： " + contentTypeId + " 文件名： " + Key);
        return null;
    }

    /// <summary>
    /// The final error log runs only when no case returned, which happens for an unhandled type or
    /// after a caught exception; the method then returns null.
    /// </summary>
    private object _LoadResByInternal(ResourceData loadData, bool isTexture = false)
    {
        try
        {
            switch (loadData.ResourceType)
            {
                case EResourceType.Audio:
                    return GameHelper.LoadRes<AudioClip>(loadData.Path);
                case EResourceType.Texture:
                    // isTexture selects whether a Texture2D or a Sprite is loaded.
                    if (isTexture)
                    {
                        // A path containing the key loads one asset from the path. For example,
                        // path "UI/sword" with key "sword" calls LoadRes, while path "UI/atlas"
                        // with key "sword" passes both values to LoadResAll.
                        if (loadData.Path.Contains(loadData.Key))
                            return GameHelper.LoadRes<Texture2D>(loadData.Path);
                        else
                            return GameHelper.LoadResAll<Texture2D>(loadData.Key, loadData.Path);
                    }
                    else
                    {
                        if (loadData.Path.Contains(loadData.Key))
                            return GameHelper.LoadRes<Sprite>(loadData.Path);
                        else
                            return GameHelper.LoadResAll<Sprite>(loadData.Key, loadData.Path);
                    }
                case EResourceType.Prefab:
                    return GameHelper.LoadRes<GameObject>(loadData.Path);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

        Debug.LogError("未从内部配置文件找到对应的资源 资源类型：" + loadData.ResourceType + " 内容ID： " + loadData.ContentTypeId + " 文件名： " + loadData.Key + " 路径： " + loadData.Path);

        return null;
    }

    /// <summary>
    /// Resolves a file for the entry and loads it with UnityWebRequest, or hands the entry to
    /// _LoadResByRTE or _LoadResByInternal depending on its extension and on whether the file is
    /// found.
    /// </summary>
    public async Task<object> _LoadResByExtra(ResourceData loadData, int contentTypeId, bool isUgc = false)
    {
        string loadPath = "";
        try
        {
            bool hasFile = false;

            //从UGC加载
            if (string.IsNullOrEmpty(loadData.Ext))
            {
                loadPath = loadData.Extend.ExtraFolderPath + "\\" + loadData.Path;
                if (File.Exists(loadPath))
                {
                    hasFile = true;
                    loadPath = ResourceLibraryHelper.GetExtraLoadPath(loadPath);
                }
            }

            // An entry with no extension whose file was not found, or whose extension contains the
            // substring "rt", goes to the editor loader instead.
            if ((string.IsNullOrEmpty(loadData.Ext) || loadData.Ext.Contains("rt")) && !hasFile)
            {
                //加载URP资源
                return await _LoadResByRTE(loadData, contentTypeId);
            }
            else
            {
                //加载Builtin资源

                //从编辑器加载 优先从共用路径加载
                if (!hasFile)
                {
                    //从创作者项目路径加载
                    string loadPath_Shared = "";
                    if (MonoSingleton<CreatorProjectManager>.HasInstance)
                    {
                        loadPath_Shared = CreatorHelper.AssetsPath + "\\" + loadData.Path + loadData.Ext;
                        if (!File.Exists(loadPath_Shared))
                        {
                            loadPath_Shared = loadData.Extend.ExtraFolderPath + "\\Project_Depersonal/Assets\\" + loadData.Path + loadData.Ext;
                        }
                    }
                    else
                    {
                        //非创作者模式
                        loadPath_Shared = loadData.Extend.ExtraFolderPath + "\\Project_Depersonal/Assets\\" + loadData.Path + loadData.Ext;
                        if (!File.Exists(loadPath_Shared))
                        {
                            loadPath_Shared = loadData.Extend.ExtraFolderPath + "\\" + loadData.Path;
                        }
                    }

                    loadPath = ResourceLibraryHelper.GetExtraLoadPath(loadPath_Shared);
                }

                // The using block disposes the request on every return inside it, including the
                // early .txt returns.
                using (UnityWebRequest m_Request = new UnityWebRequest(loadPath))
                {
                    switch (loadData.ResourceType)
                    {
                        case EResourceType.Audio:
                            {
                                // A .txt path is not downloaded; the same entry is loaded
                                // internally instead.
                                if (loadPath.EndsWith(".txt"))
                                {
                                    return _LoadResByInternal(loadData);
                                }

                                // The extension picks the AudioType by case-sensitive suffix, so
                                // ".MP3" or ".flac" leaves UNKNOWN, which is passed to the handler
                                // unchanged.
                                AudioType audioType = AudioType.UNKNOWN;

                                if (loadPath.EndsWith(".mp3"))
                                {
                                    audioType = AudioType.MPEG;
                                }
                                else if (loadPath.EndsWith(".wav"))
                                {
                                    audioType = AudioType.WAV;
                                }
                                else if (loadPath.EndsWith(".ogg"))
                                {
                                    audioType = AudioType.OGGVORBIS;
                                }

                                DownloadHandlerAudioClip loadHandler = new DownloadHandlerAudioClip(loadPath, audioType);
                                m_Request.downloadHandler = loadHandler;
                                await m_Request.SendWebRequest();
                                // Success is judged only by the handler's error string. On failure
                                // the error is logged and null is returned.
                                if (!string.IsNullOrEmpty(m_Request.downloadHandler.error))
                                {
                                    Debug.LogError(m_Request.downloadHandler.error);
                                    return null;
                                }
                                else
                                {
                                    return loadHandler.audioClip;
                                }
                            }
                        case EResourceType.Texture:
                            {
                                if (loadPath.EndsWith(".txt"))
                                {
                                    return _LoadResByInternal(loadData);
                                }

                                // The content id is reused as a texture category that selects the
                                // sprite pivot and pixels per unit below.
                                ETextureReferenceType tarResType = (ETextureReferenceType)contentTypeId;
                                m_Request.url = loadPath;

                                DownloadHandlerTexture loadHandler = new DownloadHandlerTexture();
                                m_Request.downloadHandler = loadHandler;
                                await m_Request.SendWebRequest();
                                if (!string.IsNullOrEmpty(m_Request.downloadHandler.error))
                                {
                                    Debug.LogError(m_Request.downloadHandler.error);
                                    return null;
                                }
                                else
                                {
                                    var texture = loadHandler.texture;
                                    // Point filtering is set before the sprite is created from the
                                    // texture.
                                    texture.filterMode = FilterMode.Point;
                                    Sprite newSprite = null;
                                    // RoleModelAnim uses a bottom-centre pivot at 64 pixels per
                                    // unit, so a 128x128 texture becomes a 2x2-unit sprite
                                    // standing on its origin. SceneTexture is centred at 64, and
                                    // every other category is centred at 100, which makes the same
                                    // texture 1.28 units wide.
                                    if (tarResType == ETextureReferenceType.RoleModelAnim)
                                        newSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0), 64);
                                    else if (tarResType == ETextureReferenceType.SceneTexture)
                                        newSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 64);
                                    else
                                        newSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);

                                    return newSprite;
                                }
                            }
                        // Prefabs found as files are not loaded by this path, and null is
                        // returned.
                        case EResourceType.Prefab:
                            {
                                return null;
                            }
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            Debug.LogError("外部资源加载出错： " + loadPath);
        }

        return null;
    }

    /// <summary>
    /// Loads the entry through CreatorHelper and wraps textures in sprites using the same pivot and
    /// scale rules as _LoadResByExtra. An unhandled type or a caught exception ends in the log
    /// below and a null result.
    /// </summary>
    public async Task<object> _LoadResByRTE(ResourceData loadData, int contentTypeId)
    {
        try
        {
            switch (loadData.ResourceType)
            {
                case EResourceType.Audio:
                    AudioClip audioClip = await CreatorHelper.LoadRes<AudioClip>(loadData);
                    return audioClip;
                case EResourceType.Texture:
                    ETextureReferenceType tarResType = (ETextureReferenceType)contentTypeId;
                    Texture2D texture = await CreatorHelper.LoadRes<Texture2D>(loadData);
                    Sprite newSprite = null;
                    texture.filterMode = FilterMode.Point;
                    if (tarResType == ETextureReferenceType.RoleModelAnim)
                        newSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0), 64);
                    else if (tarResType == ETextureReferenceType.SceneTexture)
                        newSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 64);
                    else
                        newSprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
                    return newSprite;
                case EResourceType.Prefab:
                    GameObject gameObject = await CreatorHelper.LoadRes<GameObject>(loadData);
                    return gameObject;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

        Debug.LogError("未从编辑器配置文件找到对应的资源 工程路径：" + loadData.Extend.ExtraFolderPath + " 文件名： " + loadData.Key + " 路径： " + loadData.Path);

        return null;
    }

    /// <summary>
    /// 根据资源名称获取它的 资源内容ID
    /// (只在读档情况下使用)
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="resourceType"></param>
    /// <returns></returns>
    public int GetFileContentId(string fileName, EResourceType resourceType)
    {
        for (int i = 0; i < ResourceDatas.Count; i++)
        {
            var data = ResourceDatas[i];
            if (data != null)
            {
                var tarType = ResourceLibraryHelper.GetContentResourceType(data.ContentTypeId);
                if (tarType == resourceType)
                {
                    if (data.Key == fileName)
                    {
                        return data.ContentTypeId;
                    }
                }
            }
        }

        // Falls back to the merged map and returns the first map key whose derived type matches
        // and whose list holds an entry with this file name.
        if (ResMap != null && ResMap.ResourceMap != null && ResMap.ResourceMap.Count > 0)
        {
            foreach (var item in ResMap.ResourceMap)
            {
                var tarResType = ResourceLibraryHelper.GetContentResourceType(item.Key);
                if (tarResType == resourceType)
                {
                    var list = item.Value;
                    for (int i = 0; i < list.Count; i++)
                    {
                        var data = list[i];
                        if (data != null)
                        {
                            if (data.Key == fileName)
                            {
                                return item.Key;
                            }
                        }
                    }
                }
            }
        }

        // Zero means not found; it is also the id for which GetResourceData suppresses its
        // missing-entry log.
        return 0;
    }

}
