/*
 * Holds a node's map-screen settings: start flag, node type, the room it leads to, action point
 * cost and repeat rules, display checks, entry checks and map interaction events. Only the hidden
 * UseCustomPoint and TarUIPos fields stay out of the inspector besides NextMapKey.
 */
using System.Collections.Generic;
using GamePlayEvent;
using GamePlayEvent.Transfer;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

public class MOD_Data_MapNode : MOD_Data_Node
{
    [LabelText("是否为初始点")] 
    [TabGroup("基础", false)]
    public bool IsStartNode;

    [LabelText("节点类型")] 
    [TabGroup("基础",false)]
    public EMapNodeType NodeType = EMapNodeType.OrdinaryNode;

    [LabelText("前往房间")] 
    [TabGroup("基础", false)]
    public EnterRoomOption EnterRoomOpt = new EnterRoomOption();
    
    [LabelText("消耗行动点数")] 
    [TabGroup("行动力配置", false)]
    public int Consume;
    
    [LabelText("是否重复消耗")]
    [TabGroup("行动力配置", false)]
    public bool IsRepeatConsume;
    
    /// <summary>
    /// Defaults to true here, while MOD_Data_MapNodeUnit's field of the same name defaults to
    /// false.
    /// </summary>
    [LabelText("是否重复进入")]
    [TabGroup("行动力配置", false)]
    public bool IsRepeatedly = true;

    [HideInInspector]
    [LabelText("下一个地图标识")]
    [TabGroup("额外配置", false)]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RoomList")]
    public string NextMapKey;
    
    /// <summary>
    /// Hidden when this instance is a MOD_Data_TransferMapNode.
    /// </summary>
    [ShowIf("@!(this is MOD_Data_TransferMapNode)")]
    [LabelText("添加的额外提示文本")]
    [TabGroup("额外配置", false)]
    public LocalizationKeyData AddExtraTips = new LocalizationKeyData();
    
    [LabelText("可显示检测")] 
    [TabGroup("事件配置", false)]
    public List<BaseBranchCheck> DisplayChecks = new List<BaseBranchCheck>();
    
    [LabelText("可进入检测")] 
    [TabGroup("事件配置", false)]
    public List<BaseBranchCheck> TriggerChecks = new List<BaseBranchCheck>();
    
    [LabelText("地图交互事件")]
    [TabGroup("事件配置", false)]
    public List<MapOptionsData> OptionsDatas = new List<MapOptionsData>();

    [HideInInspector]
    [LabelText("使用编辑器的点位数据")]
    public bool UseCustomPoint;

    [HideInInspector]
    [LabelText("目标显示点位")]
    public Vector3 TarUIPos;

    /// <summary>
    /// Returns true like the base version, keeping every attribute gated by CheckAttrIsShow visible
    /// for map nodes.
    /// </summary>
    public override bool CheckAttrIsShow()
    {
        return true;
    }

    /// <summary>
    /// Returns false while the application is playing, so anything gated by it appears only in edit
    /// mode.
    /// </summary>
    public bool CheckBtnIsShow()
    {
        if ( Application.isPlaying )
        {
            return false;
        }

        return true;
    }
}
