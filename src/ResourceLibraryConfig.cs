/*
 * Holds the ResLoadConfig list from the Resources asset "Config/ResourceLibraryConfig". Instance
 * loads and copies that asset on first use. Each ResLoadConfig ties a content type id to a folder
 * name, internal paths and a localized name. Its id dropdown is built by reflection over the
 * audio, texture and prefab reference-type enums.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class ResourceLibraryConfig : SerializedScriptableObject
{
    public List<ResLoadConfig> ConfigData = new List<ResLoadConfig>();
    public static ResourceLibraryConfig _instance;

    public static ResourceLibraryConfig Instance
    {
        get
        {
            if (_instance == null)
            {
                // If the asset is missing, _instance stays null and Instance returns null. Later
                // reads try the load again.
                Reload();
            }

            return _instance;
        }
    }

    public static void Reload()
    {
        var instance = Resources.Load<ResourceLibraryConfig>("Config/ResourceLibraryConfig");
        if (instance != null)
        {
            // Instantiate makes a copy, so runtime changes go to the copy and not to the loaded
            // asset.
            _instance = Instantiate(instance);
        }
    }
}


public class ResLoadConfig
{
    [LabelText("资源类型,枚举值"), ValueDropdown("@_contentIds")]
    public int ContentTypeId=0;
    [LabelText("资源类型对应的文件夹名称")]
    public string TarFolderName; 


    [LabelText("资源类型对应的内部路径")]
    public List<string> FolderPaths = new List<string>();   
     private List<int> _contentIds => GetContentIdList();
    //从枚举映射中获取contentTypeId的下拉列表
    public List<int> GetContentIdList()
    {
        List<int> contentIds = new List<int>();

        var audioTypeFields = typeof(EAudioReferenceType)
            .GetFields();
        AddValueToIdList(audioTypeFields, contentIds);

        var textureTypeFields =
            typeof(ETextureReferenceType)
                .GetFields();

        AddValueToIdList(textureTypeFields, contentIds);

        var prefabTypeFields =
            typeof(EPrefabReferenceType)
                .GetFields();

        AddValueToIdList(prefabTypeFields, contentIds);
        return contentIds;
    }

    private void AddValueToIdList(System.Reflection.FieldInfo[] fieldData, List<int> contentIds)
    {
        // Index 0 of each enum's field array is skipped. Zeros and values already collected from
        // an earlier enum are dropped, so a value shared by two enums appears once, in the
        // position of its first enum.
        for (int i = 0; i < fieldData.Length; i++)
        {
            if (i > 0)
            {
                int value = (int) fieldData[i].GetValue(null);
                if (value != 0 && !contentIds.Contains(value))
                {
                    contentIds.Add(value);
                }
            }
        }
    }
    

    [LabelText("名字")]
    public LocalizationGlobalKeyData NameData = new LocalizationGlobalKeyData();
}
