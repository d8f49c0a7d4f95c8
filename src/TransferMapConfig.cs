/*
 * Config for nodes of the large transfer map. It builds on VisualRoomConfig, so it reuses that
 * class's entity creation and editor setup. Each node is either a root or names a parent map key
 * chosen from the module's transfer map list.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class TransferMapLevelData : MOD_ES3Data
{
    [LabelText("内容")]
    public LocalizationKeyData Des = new LocalizationKeyData();

    [LabelText("检测条件")]
    public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
}

[LabelText("大地图节点配置")]
public class TransferMapConfig : VisualRoomConfig
{
    /// <summary>
    /// 获取所有地图标识
    /// </summary>
    /// <returns></returns>
    public List<string> GetMapKeys()
    {
        // Reads the module data for ModuleKey and returns each entry's MapDataKey in list order;
        // the result fills the ParentKey dropdown.
        var config = MODHelper.GetModuleData(ModuleKey);
        var mapKeys = new List<string>();

        for (int i = 0; i < config.TransferMap.List.Count; i++)
        {
            mapKeys.Add(config.TransferMap.List[i].MapDataKey);
        }

        return mapKeys;
    }
    [TabGroup("基础")]
    [LabelText("父级标识")]
    [ShowIf("@IsRoot==false")]
    [ValueDropdown("@GetMapKeys()")]
    public string ParentKey;

    [TabGroup("基础")]
    [LabelText("根节点")]
    public bool IsRoot = false;

    [TabGroup("基础")]
    [LabelText("阶段描述")]
    public List<TransferMapLevelData> MapLevelData = new List<TransferMapLevelData>();

    /// <summary>
    /// Shown only on root nodes, just as ParentKey is shown only on non-root nodes.
    /// </summary>
    [TabGroup("基础")]
    [ShowIf("@IsRoot==true")]
    public MapActionPowerData ActionPowerTrigger = new MapActionPowerData();
}
