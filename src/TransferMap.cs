/*
 * Editor data for a transfer-map node: a root flag, a bound sub-map key, an icon and extra hint
 * entries. Each hint entry pairs a list of branch checks with localized text. The sub-map key is
 * chosen from a dropdown that GetMapKeys fills from the owning room's module config.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game;
using MOD;
using Sirenix.OdinInspector;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TransferMapDesData :  MOD_ES3Data
{
    public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
    public LocalizationKeyData Des = new LocalizationKeyData();
}

public class MOD_Data_TransferMapNode : MOD_Data_MapNode
{
    [LabelText("根节点"), TabGroup("基础")]
    public bool IsRoot = false;
    
    [LabelText("子地图标识"), TabGroup("额外配置"), ValueDropdown("@GetMapKeys()")]
    public string BindMapKey;
    
    
    /// <summary>
    /// Only the third ancestor of this transform is checked for the room, and an empty list is
    /// returned if it has none. Keys follow the order of the TransferMap list, and duplicates are
    /// kept.
    /// </summary>
    public List<string> GetMapKeys()
    {
        MOD_Data_Room room = transform.parent.parent.parent.GetComponent<MOD_Data_Room>();
        List<string> keys = new List<string>();
        if (room == null)
            return keys;
        ModuleConfig config = MODHelper.GetModuleData(room.Config.ModuleKey);
        for (int i = 0; i < config.TransferMap.List.Count; i++)
        {
            keys.Add(config.TransferMap.List[i].MapDataKey);
        }
        return keys;
    }

    [LabelText("图标"), TabGroup("基础")]
    public TextureResourceReference NodeReference = new TextureResourceReference();
    
    
    [LabelText("额外提示"), TabGroup("额外配置")]
    public List<TransferMapDesData> ExtraDesList = new List<TransferMapDesData>();
    
}
