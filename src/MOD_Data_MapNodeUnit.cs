/*
 * Standalone MonoBehaviour carrying map-node settings: key, start flag, type, action point cost,
 * repeat flags, next map, name, tips, and check and event lists. It does not derive from
 * MOD_Data_Node, so none of the base unit's EventData proxies or key helpers apply to it.
 */
using GamePlayEvent;
using GamePlayEvent.Transfer;
using MOD;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

public class MOD_Data_MapNodeUnit : MOD_MonoBehaviour
{
    /// <summary>
    /// Plain string with no change callback, unlike Key and SelfKey on the other unit types.
    /// </summary>
    [LabelText("节点key")] 
    [TabGroup("基础配置", false)]
    public string NodeKey;
    
    [LabelText("是否为初始点")] 
    [TabGroup("基础配置", false)]
    public bool IsStartNode;
    
    [LabelText("节点类型")] 
    [TabGroup("基础配置", false)]
    public EMapNodeType NodeType = EMapNodeType.OrdinaryNode;

    [LabelText("消耗行动点数")] 
    [TabGroup("行动力配置", false)]
    public int Consume;
    
    [LabelText("是否重复消耗")]
    [TabGroup("行动力配置", false)]
    public bool IsRepeatConsume;
    
    /// <summary>
    /// Defaults to false, unlike MOD_Data_MapNode.IsRepeatedly.
    /// </summary>
    [LabelText("是否重复进入")]
    [TabGroup("行动力配置", false)]
    public bool IsRepeatedly;
    
    /// <summary>
    /// Options come from CreatorHelper.ModuleEditorInfo.MapKeys, while MOD_Data_MapNode's
    /// NextMapKey uses RoomList.
    /// </summary>
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.MapKeys")]
    [LabelText("下一个地图名称")]
    [TabGroup("额外配置", false)]
    public string NextMapKey;

    [LabelText("节点名称")] 
    [TabGroup("基础配置", false)]
    public LocalizationKeyData NodeName = new LocalizationKeyData();

    [LabelText("添加的额外提示文本")]
    [TabGroup("额外配置", false)]
    public LocalizationKeyData AddExtraTips = new LocalizationKeyData();
    
    [LabelText("显示检测")] 
    [TabGroup("事件配置", false)]
    public List<BaseBranchCheck> DisplayChecks = new List<BaseBranchCheck>();
    
    [LabelText("触发检测")] 
    [TabGroup("事件配置", false)]
    public List<BaseBranchCheck> TriggerChecks = new List<BaseBranchCheck>();
    [LabelText("事件列表")] 
    [TabGroup("事件配置", false)]
    public List<MapOptionsData> OptionsDatas = new List<MapOptionsData>();
}
