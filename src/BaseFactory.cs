/*
 * Holds sheet configs of type T from three sources, RTE, BuildIn and UGC, and looks them up by
 * config name in the order RTE, then UGC, then BuildIn. Lists are filled either by Reload, which
 * replaces whole lists, or through the callbacks in the ResLoadInfoData from GetLoadInfoData,
 * which append items one at a time. All caches a merged list; Reload and GetLoadInfoData clear
 * that cache, and ClearCachData clears it on demand.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using UnityEngine;
using UnityEngine.Events;

public class BaseFactory<T> where T : BaseSheetData
{
    /// <summary>
    /// Merged view built by All; an empty list means it has not been built yet.
    /// </summary>
    private List<T> _cacheList = new List<T>();  

    public List<T> RTE = new List<T>();
    public List<T> BuildIn = new List<T>();
    public List<T> UGC = new List<T>();
    
    public virtual async System.Threading.Tasks.Task Reload(EResLoadType loadType, string folderName = "")
    {
        _cacheList.Clear();  
        if (string.IsNullOrEmpty(folderName))  
        {  
            // With no folder given, a throwaway T is created only to supply its folder name.
            var item = System.Activator.CreateInstance<T>();  
            folderName = item.GetFolderName();  
        }  
        
        if (loadType.HasFlag(EResLoadType.RTE) && MonoSingleton<CreatorProjectManager>.HasInstance)
        {
	        RTE = await MODHelper.GetConfigDatas<T>(folderName, EResLoadType.RTE);
        }

        if (loadType.HasFlag(EResLoadType.BuildIn))
        {
	        BuildIn = await MODHelper.GetConfigDatas<T>(folderName, EResLoadType.BuildIn);
        }

        if (loadType.HasFlag(EResLoadType.UGC))
        {
	        UGC = await MODHelper.GetConfigDatas<T>(folderName, EResLoadType.UGC);
        }
    }
    
    public List<T> All
    {  
        get  
        {  
	        // A merge that comes out empty is rebuilt on every read, because a count of zero looks
	        // the same as not built.
	        if (_cacheList.Count != 0)
	        {
		        return _cacheList;
	        }
	          
	        _cacheList = new List<T>();  
	          
	        // Lists are merged in priority order and the first config name wins: RTE [101], UGC
	        // [101, 102] and BuildIn [102, 103] give RTE 101, UGC 102, BuildIn 103. Repeats within
	        // one list are dropped too.
	        if (MonoSingleton<CreatorProjectManager>.HasInstance)  
	        {  
		        for (int i = 0; i < RTE.Count; i++)  
		        {  
			        if (_cacheList.Find(o => o.GetConfigName() == RTE[i].GetConfigName()) == null)
			        {
				        _cacheList.Add(RTE[i]);
			        }
		        }  
	        }  

	        for (int i = 0; i < UGC.Count; i++)  
	        {  
		        if (_cacheList.Find(o => o.GetConfigName() == UGC[i].GetConfigName()) == null)
		        {
			        _cacheList.Add(UGC[i]);
		        }
	        }  

	        for (int i = 0; i < BuildIn.Count; i++)  
	        {  
		        if (_cacheList.Find(o => o.GetConfigName() == BuildIn[i].GetConfigName()) == null)
		        {
			        _cacheList.Add(BuildIn[i]);
		        }
	        }  
	        
	        return _cacheList;  
        }  
    }  
    
    public T Find(int id) 
    {
        return GetConfig(id);
    }

    public T Find(string str)
    {
        return GetConfig(str);
    }

    public T GetConfig(int id)
    {
        // The id is matched as text, so 7 finds a config named "7" but not one named "007".
        return GetConfig(id.ToString());
    }
    
    public T GetConfig(string id)
    {
        // RTE counts only while the creator project manager exists. The first name match in RTE,
        // UGC, BuildIn order wins, and null means no source has that name.
        if (MonoSingleton<CreatorProjectManager>.HasInstance && RTE != null)
        {
            for (int i = 0; i < RTE.Count; i++)
            {
                if (RTE[i].GetConfigName() == id)
                {
                    return RTE[i];
                }
            }
        }

        if (UGC != null)
        {
            for (int i = 0; i < UGC.Count; i++)
            {
                if (UGC[i].GetConfigName() == id.ToString())
                {
                    return UGC[i];
                }
            }
        }

        if (BuildIn != null)
        {
            for (int i = 0; i < BuildIn.Count; i++)
            {
                if (BuildIn[i].GetConfigName() == id.ToString())
                {
                    return BuildIn[i];
                }
            }
        }

        return null;
    }
    
    public virtual ResLoadInfoData GetLoadInfoData(EResLoadType loadType, string tarFolderName = "", bool skipUGC = true)
    {
        // Clears the cache and each list named in loadType, so the callbacks in the returned data
        // refill those lists from empty.
        _cacheList.Clear();
       
        if (loadType.HasFlag(EResLoadType.BuildIn))
        {
	        BuildIn.Clear();
        }

        if (loadType.HasFlag(EResLoadType.UGC))
        {
	        UGC.Clear();
        }

        if (loadType.HasFlag(EResLoadType.RTE))
        {
	        RTE.Clear();
        }
        
        ResLoadInfoData loadInfoData = new ResLoadInfoData();
        if (string.IsNullOrEmpty(tarFolderName))
        {
	        var item = System.Activator.CreateInstance<T>();
	        tarFolderName = item.GetFolderName();
        }
        
        loadInfoData.FolderName = tarFolderName;
        loadInfoData.DisableUGCLoad = skipUGC;
        loadInfoData.AddDataFunc = AddDataToTarList;
        loadInfoData.LoadFileFunc = LoadDataFile;

        return loadInfoData;
    }
    
    public virtual void AddDataToTarList(EResLoadType tarLoadType, object loadData)
    {
	    if (loadData == null)
	    {
		    return;
	    }

	    var nowData = loadData as T;
	    if (nowData == null)
	    {
		    return;
	    }
	    // Only the three single flags add anything; BuildIn | UGC and any other value drop the
	    // item.
	    switch (tarLoadType)
	    {
		    case EResLoadType.RTE:
			    RTE.Add(nowData);
			    break;
		    case EResLoadType.BuildIn:
			    BuildIn.Add(nowData);
			    break;
		    case EResLoadType.BuildIn | EResLoadType.UGC:
			    break;
		    case EResLoadType.UGC:
			    UGC.Add(nowData);
			    break;
	    }
    }
    
    public virtual async System.Threading.Tasks.Task LoadDataFile(EResLoadType tarLoadType, string loadPath, string loadKey, UnityAction<bool, bool> callBack)
    {
        T item = null;
	    bool isLoadError = false;
	    bool isLoadSuc = false;
	    try
	    {
		    // The load callback hands back the object and an error flag. A non-null object counts
		    // as success even if that flag is set.
		    await GameHelper.ESLoad<T>(loadKey, loadPath, (o, r) =>
		    {
			    item = o;
			    isLoadError = r;
		    });

		    if (item != null)
		    {
			    isLoadSuc = true;
			    switch (tarLoadType)
			    {
				    case EResLoadType.RTE:
					    RTE.Add(item);
					    break;
				    case EResLoadType.BuildIn:
					    BuildIn.Add(item);
					    break;
				    case EResLoadType.BuildIn | EResLoadType.UGC:
					    break;
				    case EResLoadType.UGC:
					    // UGC items get their SourceName from the load path when a name can be
					    // derived from it.
					    var dataSourceName = GameHelper.GetUGCDataSourceName(loadPath);
					    if (string.IsNullOrEmpty(dataSourceName) == false)
					    { 
						    item.SourceName = dataSourceName;
					    }
					    
					    UGC.Add(item);
					    break;
			    }
		    }
	    }
	    catch (System.Exception)
	    {
		    isLoadError = true;
		    Debug.LogError("读取目标文件失败: " + loadPath);
	    }
	    
	    // The callback runs once on every path with the error and success flags; an exception sets
	    // the error flag and leaves success false.
	    callBack.Invoke(isLoadError, isLoadSuc);
    }

    public void ClearCachData()
    {
	    _cacheList.Clear();  
    }
}
