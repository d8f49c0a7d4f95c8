using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using Battlehub.RTCommon;
using Battlehub.RTSL;
using Battlehub.RTSL.Interface;
using Random = System.Random;
using Sprite = UnityEngine.Sprite;
using Task = System.Threading.Tasks.Task;

public static class ResourceLibraryHelper
{
	public static string ConfigFileName = "InternalConfigure.txt";

	/// <summary>
	/// 获取指定目录下的Res资源
	/// </summary>
	/// <returns></returns>
	public static ResourceReferenceConfigure GetInternalPathResUnitDatas()
	{
		string configPath = GetSaveInternalConfigurePath();
		try
		{
			var data = ES3.Load<ResourceReferenceConfigure>(nameof(ResourceReferenceConfigure), configPath);
			data.MergeOldData();
			return  data;
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
			return null;
		}
	}
	/// <summary>
	/// 外部目录加载Config
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public static ResourceReferenceConfigure GetExternalPathResUnitDatas(string path)
	{
		if (!File.Exists(path))
		{
			return default;
		}

		ResourceReferenceConfigure data = default;
		try
		{
			 data = ES3.Load<ResourceReferenceConfigure>(nameof(ResourceReferenceConfigure), path);
			 data.MergeOldData();
		}
		catch (Exception e)
		{
			Debug.LogError(e.Message);
			data = new ResourceReferenceConfigure();
		}
		return data;
	}
	/// <summary>
	/// 打包路径下的资源都是以RTE的格式进行打包
	/// </summary>
	public static void RTE_GenerateReferenceConfigure(Action completed)
	{
		var project = IOC.Resolve<IProject>();
		var storage = IOC.Resolve<IStorageAsync<long>>();
		var assetDb = IOC.Resolve<IAssetDB<long>>();
		var assetsPath = CreatorHelper.AssetsPath;
		var configure = new ResourceReferenceConfigure();
		//遍历RTE的资源列表，找到当前路径下的
		var projectItems =project.Root.Flatten().ToList().
			Where(o=>o.GetAssetLibraryIDs()==null).ToList();
		for (int i = 0; i < ResourceLibraryConfig.Instance.ConfigData.Count; i++)
		{
			var searchConfig = ResourceLibraryConfig.Instance.ConfigData[i];
			var contentConfig = ResourceLibraryConfig.Instance.ConfigData[i];
			var findType = GetContentResourceType(searchConfig.ContentTypeId);
			string findPath = "";
			switch (findType)
			{
				case EResourceType.Audio:
					findPath = "Resources/Audio/"+contentConfig.TarFolderName;
					break;
				case EResourceType.Texture:
					findPath = "Resources/Texture/"+contentConfig.TarFolderName;
					break;
				case EResourceType.Prefab:
					findPath = "Resources/Prefabs/"+contentConfig.TarFolderName;
					break;
				case EResourceType.None:
					break;
			}
			if (Directory.Exists(assetsPath+"/"+findPath))
			{
				var unitDatas = projectItems.Where(o => o.Ext != ".txt" && o.RelativePath().Contains(findPath)).
					Select(o => new ResourceUnitData()
					{
						Ext = o.Ext, Key = o.Name, Path = o.RelativePath()
					}).ToList();
				configure.AddDataToList(searchConfig.ContentTypeId,unitDatas);
			}
		}
		var pathParent = assetsPath+"/Resources/Config";
		GenerateResourceReferenceConfigure(configure, pathParent, completed);
	}
	/// <summary>
	/// 不打包路径下的资源都是默认传统的目录方式
	/// </summary>
	public static void SearchAndGenerateConfigFile(string folderPath)
	{
		var resTagName = "Resource";
		var searchPath = Path.Combine(folderPath, resTagName);
		if (!Directory.Exists(searchPath))
		{
			GameHelper.MyDebug("当前路径不存在可导入的资源文件夹,请检查。当前父级路径： " + folderPath
																					   + "\n 目标路径： " + searchPath);
			return;
		}
		var configure = new ResourceReferenceConfigure();
		var configData = ResourceLibraryConfig.Instance.ConfigData;
		for (int i = 0; i < configData.Count; i++)
		{
			var searchConfig = configData[i];
			var folderName = Path.Combine(searchPath, searchConfig.TarFolderName);
			if (Directory.Exists(folderName))
			{
				var resType = GetContentResourceType(searchConfig.ContentTypeId);
				var unitData= _GenerateExtraResTypeData(folderName, resType);
				configure.AddDataToList(searchConfig.ContentTypeId,unitData);
			}
		}
		GenerateResourceReferenceConfigure(configure, folderPath);
	}

	/// <summary>
	/// 搜索指定文件夹下的文件生成ReferenceConfigure
	/// </summary>
	/// <param name="folderPath"></param>
	/// <returns></returns>
	static List<ResourceUnitData> _GenerateExtraResTypeData(string folderPath, EResourceType resourceType)
	{
		var unitDataList = new List<ResourceUnitData>();
		//找到AudioPath下的所有文件地址
		switch (resourceType)
		{
			case EResourceType.Audio:
				var searchPattern = ".";
				var files = Directory.GetFiles(folderPath, searchPattern, SearchOption.AllDirectories);
				var findFiles = files.Where(o => !o.Contains(".meta")).Where(o => o.EndsWith(".mp3")
																				  || o.EndsWith(".ogg") ||
																				  o.EndsWith(".wav"))
					.ToArray();
				for (int i = 0; i < findFiles.Length; i++)
				{
					var data = new ResourceUnitData();
					data.Key = Path.GetFileNameWithoutExtension(findFiles[i]);
					var fullPath = findFiles[i];
					var findIndex = fullPath.LastIndexOf("Resource");
					var relativePath = fullPath.Substring(findIndex);
					data.Path = relativePath;
					data.Ext = Path.GetExtension(findFiles[i]);
					unitDataList.Add(data);
				}

				break;
			case EResourceType.Texture:
				//找到TexturePath下的所有文件地址
				var searchPatternTexture = ".";
				var filesTexture = Directory.GetFiles(folderPath, searchPatternTexture, SearchOption.AllDirectories);
				var findFilesTexture = filesTexture.Where(o => !o.Contains(".meta")).Where(o => o.EndsWith(".jpg")
				                                                                                || o.EndsWith(".png") ||
				                                                                                o.EndsWith(".tga")||
				                                                                                o.EndsWith(".jpeg"))
					.ToArray();
				for (int i = 0; i < findFilesTexture.Length; i++)
				{
					var data = new ResourceUnitData();
					data.Key = Path.GetFileNameWithoutExtension(findFilesTexture[i]);
					var fullPath = findFilesTexture[i];
					var findIndex = fullPath.LastIndexOf("Resource");
					var relativePath = fullPath.Substring(findIndex);
					data.Path = relativePath;
					data.Ext = Path.GetExtension(findFilesTexture[i]);
					unitDataList.Add(data);
				}

				break;
			case EResourceType.Prefab:
				break;
		}

		return unitDataList;
	}

	static string GetTarCutPath(string fullPath, string findStr)
	{
		var path = fullPath;
		while (path.IndexOf(findStr) > 0)
		{
			var index = path.IndexOf(findStr);
			path = path.Substring(index);
		}

		return path;
	}
 

	public static async void GenerateResourceReferenceConfigure(ResourceReferenceConfigure data, string folderPath, Action completed=null)
	{
		if (!Directory.Exists(folderPath))
		{
			Directory.CreateDirectory(folderPath);
		}

		var filePathName = Path.Combine(folderPath, ConfigFileName);
		ES3.Save(nameof(ResourceReferenceConfigure), data, filePathName);
		await CreatorHelper.ImportAsset(filePathName);
		await new WaitForEndOfFrame();
		completed?.Invoke();
	}


	public static ResourceReferenceConfigure MergeLibrary(this ResourceReferenceConfigure orginData,
		ResourceReferenceConfigure addData)
	{
		orginData.MergeConfigure(addData);
		return orginData;
	}

	/// <summary>
	/// 给定列表获得字符串列表
	/// </summary>
	/// <param name="unitDatas"></param>
	/// <returns></returns>
	public static List<string>GetListStrings(List<ResourceUnitData> unitDatas)
	{
		var strList = new List<string>();

		for (int i = 0; i < unitDatas.Count; i++)
		{
			strList.Add(unitDatas[i].Key);
		}

		return strList;
	}


	public static async Task GetResLoad(this TextureResourceReference reference, UnityAction<Sprite> callBack)
	{
		if (reference == null)
		{
			return;
		}

		Sprite loadSpr = null;

		await Singleton<ResourceLibraryManager>.Instance.GetRes(reference,
			delegate(object o) { loadSpr = o as Sprite; }, false);
		callBack?.Invoke(loadSpr);
	}

	//使用EResourceType.Texture的类似TextureResourceReference 
	public static async Task GetResLoad(this TextureResourceReference reference, UnityAction<Texture2D> callBack)
	{
		if (reference == null)
		{
			return;
		}

		Texture2D loadTexture = null;

		await Singleton<ResourceLibraryManager>.Instance.GetRes(reference,
			delegate(object o) { loadTexture = o as Texture2D; }, true);

		callBack?.Invoke(loadTexture);
	}


	public static async Task GetResLoad(this AudioResourceReference reference, UnityAction<AudioClip> callBack)
	{
		if (reference == null)
		{
			return;
		}

		AudioClip loadClip = null;
		await Singleton<ResourceLibraryManager>.Instance.GetRes(reference, delegate(object o)
		{
			loadClip = o as AudioClip;
		}, false);
		callBack?.Invoke(loadClip);
	}

	public static async Task GetResLoad(this PrefabResoureReference reference, bool isCopy,
		UnityAction<GameObject> callBack)
	{
		if (reference == null)
		{
			return;
		}

		GameObject loadObj = null;
		//非运行状态下，用缓存的ResourceLibraryConfig获取
		if (!Application.isPlaying)
		{
			await MODConfig.Instance.CacheResourceLibrary.GetRes(reference, delegate(object o)
			{
				loadObj = o as GameObject;
			}, false);
		}
		else
		{
			await Singleton<ResourceLibraryManager>.Instance.GetRes(reference, delegate(object o)
			{
				loadObj = o as GameObject;
			}, false);
		}
		if (isCopy && loadObj != null)
		{
			var newObj = UnityEngine.Object.Instantiate(loadObj);
			newObj.name = loadObj.name;
			callBack?.Invoke(newObj);
		}
		else
		{
			callBack?.Invoke(loadObj);
		}
	}

	public static void CopyData(AudioResourceReference copyData, AudioResourceReference targetData)
	{
		if (targetData == null)
		{
			return;
		}

		copyData.ReferenceType = targetData.ReferenceType;
		copyData.Key = targetData.Key;
	}

	public static bool CheckAudioEqual(AudioResourceReference data1, AudioResourceReference data2)
	{
		if (data1 == null || data2 == null)
		{
			return false;
		}

		if (data1.ReferenceType == data2.ReferenceType && data1.Key == data2.Key)
		{
			return true;
		}

		return false;
	}

	public static async void FreshResourceLibrary(bool init = true)
	{
		var data = GetUseResourceData();
		if (data == null)
		{
			return;
		}

		data.Unstall();
		data.Install();
		//只有自定义的资源包需要手动加载额外库
		await data.LoadExtraUGCReference();
		await data.LoadExtraRTEReference();
	}

	/// <summary>
	/// 获得资源包中的数据
	/// </summary>
	/// <returns></returns>
	public static List<string> GetAllReferenceFileName(int refType)
	{
		var data = GetUseResourceData();
		if (data == null)
		{
			return new List<string>();
		}

		return data.ResMap.GetResourceUnitDatas(refType).Select(o => o.Key).ToList();
	}

	public static async Task<object> GetRes(EResourceType resType, int refType, string key, bool reverse = false,
		bool isTexture = false)
	{
		var data = GetUseResourceData();
		if (data == null)
		{
			return null;
		}

		return await data.GetRes(resType, refType, key, reverse, isTexture);
	}


	public static ResourceLibraryData GetUseResourceData()
	{
		ResourceLibraryData data = null;
		//只要存在创作者实例，就从缓存获取
		if (MonoSingleton<CreatorProjectManager>.HasInstance || !Application.isPlaying)
		{
			data = MODConfig.Instance.CacheResourceLibrary;
		}
		else if (Singleton<ResourceLibraryManager>.HasInstance)
		{
			//运行时直接使用库中的资源文件
			data = Singleton<ResourceLibraryManager>.Instance.Data;
		}

		return data;
	}

	public static void SaveInternalConfigure(ResourceReferenceConfigure configure)
	{
		var configPath = GetSaveInternalConfigurePath();
		ES3.Save<ResourceReferenceConfigure>(nameof(ResourceReferenceConfigure), configure, configPath);
	}

	public static string GetSaveInternalConfigurePath()
	{
		return GameHelper.GetSteamingAssetsPath() + "/" + ConfigFileName;
	}

	public static EResourceType GetContentResourceType(int contentId)
	{
		if (contentId <= 0)
		{
			return EResourceType.None;
		}

		if (contentId > 0 && contentId <= 1000)
		{
			return EResourceType.Audio;
		}

		if (contentId > 1000 && contentId <= 10000)
		{
			return EResourceType.Texture;
		}

		return EResourceType.Prefab;
	}

	public static List<string> GetTarTypeResourceNames(string enumTypeName)
	{
		var resNames = new List<string>();
		if (enumTypeName == null)
		{
			return resNames;
		}

		var isTextType = Enum.TryParse(enumTypeName, out ETextureReferenceType textType);
		var isAduioType = false;
		var adioType = EAudioReferenceType.None;
		isAduioType = Enum.TryParse(enumTypeName, out adioType);
		var isPrefabType = false;
		var prafabType = EPrefabReferenceType.None;
		isPrefabType = Enum.TryParse(enumTypeName, out prafabType);
		var findTypeId = 0;
		if (isTextType)
		{
			findTypeId = (int) textType;
		}
		else if (isAduioType)
		{
			findTypeId = (int) adioType;
		}
		else if (isPrefabType)
		{
			findTypeId = (int) prafabType;
		}

		if (findTypeId == 0)
		{
			return resNames;
		}

		var resourceDatas = Singleton<ResourceLibraryManager>.Instance.Data.ResourceDatas;
		for (int i = 0; i < resourceDatas.Count; i++)
		{
			var resourceData = resourceDatas[i];
			if (resourceData.ContentTypeId == findTypeId)
			{
				resNames.Add(resourceData.Key);
			}
		}

		return resNames;
	}
	public static string GetExtraLoadPath(string path)
	{
		var fullPath = path;
#if UNITY_ANDROID

		fullPath = "jar:file://"+ fullPath;
#elif UNITY_IPHONE
		fullPath = "file://" + path;
#else
		fullPath = "file://" + fullPath;
#endif
		return fullPath;
	}
	

	public static PrefabResoureReference OldPathToNewReference(string oldResPath, EPrefabReferenceType prefabReferenceType)
	{
		var newRef = new PrefabResoureReference();
		var findAssetRef = GameHelper.LoadRes<GameObject>(oldResPath);
		if (findAssetRef != null)
		{
			newRef.Key = findAssetRef.name;
		}
		else
		{
			var split = oldResPath.Split('/');
			newRef.Key=split[^1];
		}

		newRef.ReferenceType = prefabReferenceType;
		return newRef;
	}
	public static TextureResourceReference OldPathToNewReference(string oldResPath, ETextureReferenceType textureReferenceType)
	{
		var newRef = new TextureResourceReference();
		var findAssetRef = GameHelper.LoadRes<Sprite>(oldResPath);
		if (findAssetRef != null)
		{
			newRef.Key = findAssetRef.name;
		}
		newRef.ReferenceType = textureReferenceType;
		return newRef;
	}
	public static AudioResourceReference OldPathToNewReference(string oldResPath, EAudioReferenceType audioReferenceType)
	{
		var newRef = new AudioResourceReference();
		var findAssetRef = GameHelper.LoadRes<AudioClip>(oldResPath);
		if (findAssetRef != null)
		{
			newRef.Key = findAssetRef.name;
		}
		newRef.ReferenceType = audioReferenceType;
		return newRef;
	}

	public static void FreshFxRecordData(FXRecordData fXRecord)
	{
		if (fXRecord != null && !string.IsNullOrEmpty(fXRecord.Path))
		{
			fXRecord.FxReference=OldPathToNewReference(fXRecord.Path,EPrefabReferenceType.Effect);
		}
		
	}
}
