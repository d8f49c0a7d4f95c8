/*
 * Serves as the shared editor-side data component for map units, and the code itself tells doors,
 * NPCs and plain nodes apart. All gameplay payload lives in one hidden MOD_EventData instance. The
 * Scenario, Search, RelationEvent, BaseContent, Triggers and Tags properties read and write
 * straight into it, so editing one of those tabs changes that shared object. Visibility of most
 * fields comes from ShowIf expressions that combine the current room type from
 * CreatorHelper.ModuleEditorInfo with the ED_ and Check helpers and the overridable
 * CheckAttrIsShow. At runtime GetKey supplies the unit's identifier, and CreateComponent is the
 * hook subclasses override to build their entity in a BattleRoom.
 */
using System.Collections.Generic;
using GamePlayEvent;
using GamePlayTag;
using MOD;
using Newtonsoft.Json.Bson;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using Object = UnityEngine.Object;
using System.Threading.Tasks;

[System.Serializable]
public class MOD_Data_BaseUnit : MOD_MonoBehaviour
{
    /// <summary>
    /// Shown only for plain nodes, as decided by ED_IsOnlyNode, and only when the subclass lets
    /// attributes show.
    /// </summary>
    [TabGroup("基础",false)]
    [LabelText("是否为出生点")]
    [ShowIf("@ED_IsOnlyNode() && CheckAttrIsShow()")]
    public bool IsBornNode;
	#region 基础

    /// <summary>
    /// Editing this value notifies the module editor through ED_ExitNewUnitKey. When Key is left
    /// empty, GetKey falls back to a path in the hierarchy.
    /// </summary>
    [ShowIf("@ED_IsNodeType()")]
    [TabGroup("基础",false)]
    [LabelText("节点标识")]
    [OnValueChanged("ED_ExitNewUnitKey")]
    public string Key;

    [TabGroup("基础",false)]
    [LabelText("节点名称")]
    public LocalizationKeyData NodeName = new LocalizationKeyData();

    [TabGroup("基础",false)]
    [LabelText("可交互提示")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(ExploreRoomConfig) && CheckAttrIsShow()")]
    public GameObject InteractiveTip;
    /// <summary>
    /// Path-based key that GetKey computes the first time it finds Key empty. It is reused on later
    /// calls, even if the object has since moved in the hierarchy.
    /// </summary>
    protected string _cacheTempKey;


    #region Plot1.1

    /// <summary>
    /// Passes reads and writes straight through to EventData.Scenario. The tab is shown only in
    /// text or mesh rooms, as decided by CheckIsShowScenario.
    /// </summary>
    [TabGroup("情景描述", false)]    
	[ShowInInspector]
    [ShowIf("CheckIsShowScenario")]
    public ScenarioConfig Scenario
    {
        get
        {
            return EventData.Scenario;
        }
        set
        {
            EventData.Scenario =  value;
        }
    }

    [TabGroup("搜索调查", false)]
    [ShowInInspector]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(MeshRoomConfig) && CheckAttrIsShow()")]
    public SearchConfig Search
    {
        get
        {
            return EventData.Search;
        }
        set
        {
            EventData.Search = value;
        }
    }

    /// <summary>
    /// Both accessors first create an empty MOD_EventData if EventData is null, so this property
    /// never dereferences null.
    /// </summary>
    [TabGroup("角色关系", false)]
    [ShowInInspector]
    [ShowIf("@CheckShowRelationEvent()  && CheckAttrIsShow()")]
	public RoleRelationEvent RelationEvent
    {
        get
        {
            if ( EventData == null )
            {
                EventData = new MOD_EventData();
            }
            return EventData.RelationEvent;
        }

        set
        {
            if ( EventData == null )
            {
                EventData = new MOD_EventData();
            }
            EventData.RelationEvent = value;
        }
    }
    /// <summary>
    /// Stored inside EventData.Tags, which both accessors create on demand. Because the ShowIf
    /// condition reads this getter, just drawing the inspector is enough to create an empty
    /// TagsConfig.
    /// </summary>
    [TabGroup("查看交互", false)]
    [ShowInInspector]
    [ShowIf("@BaseContent!=null&&BaseContent.ConfigOpts!=null && CheckAttrIsShow()")]
	public BaseContentData BaseContent
    {
        get
        {
            if (EventData.Tags == null)
            {
                EventData.Tags = new TagsConfig();
            }
            return EventData.Tags.BaseContent;
        }
        set
        {
            if (EventData.Tags == null)
            {
                EventData.Tags = new TagsConfig();
            }
            EventData.Tags.BaseContent = value;
        }
    }

    #endregion


    #region Plot1.2

    /// <summary>
    /// Proxies EventData.Triggers. The OnStateUpdate expression re-expands the list on every state
    /// update, so it cannot stay collapsed.
    /// </summary>
    [TabGroup("条件触发", false),ShowInInspector]
    [ShowIf("CheckAttrIsShow")]
    [LabelText("触发列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
	public List<TriggerEvent> Triggers
    {
        get
        {
            return EventData.Triggers;
        }
        set
        {
            EventData.Triggers = value;
        }
    }

	#endregion


    #region Plot2.0

    /// <summary>
    /// Shares the lazily created EventData.Tags container with BaseContent, so both properties
    /// always live in the same TagsConfig.
    /// </summary>
    [TabGroup("交互标签", false)]
    [ShowInInspector]
    [ShowIf("CheckAttrIsShow")]
    [LabelText("标签列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
	public List<GameTag> Tags
    {
        get
        {
            if (EventData.Tags == null)
            {
                EventData.Tags = new TagsConfig();
            }
            return EventData.Tags.Tags;
        }
        set
        {
            if (EventData.Tags == null)
            {
                EventData.Tags = new TagsConfig();
            }
            EventData.Tags.Tags = value;
        }
    }

    #endregion

    /// <summary>
    /// Checks the unit currently being edited, not this instance. It returns true when that unit is
    /// an NPC, or a node whose BindNpc is non-empty; a node with an empty BindNpc gets false.
    /// </summary>
    public bool CheckShowRelationEvent()
    {
        if ( CreatorHelper.ModuleEditorInfo.GetCurrentEditorUnit<MOD_Data_Npc>() != null )
        {
            return true;
        }

        if ( CreatorHelper.ModuleEditorInfo.GetCurrentEditorUnit<MOD_Data_Node>() != null && ! string.IsNullOrEmpty(CreatorHelper.ModuleEditorInfo.GetCurrentEditorUnit<MOD_Data_Node>().BindNpc))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Controls visibility of Key: false for doors and NPCs, true for every other type.
    /// </summary>
    public bool ED_IsNodeType()
    {
        if ( this is MOD_Data_Door )
        {
            return false;
        }
        if ( this is MOD_Data_Npc )
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Narrower than ED_IsNodeType, because it also rejects a node whose BindNpc is non-empty.
    /// Doors are tested first, so a door never reaches the BindNpc check.
    /// </summary>
    public bool ED_IsOnlyNode()
    {
        if ( this is MOD_Data_Door )
        {
            return false;
        }
        if ( this is MOD_Data_Npc )
        {
            return false;
        }

        var tryNode = ( this as MOD_Data_Node );
        if ( tryNode != null )
        {
            if ( ! string.IsNullOrEmpty(tryNode.BindNpc) )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Called by OnValueChanged on Key and on the door's SelfKey so the module editor refreshes
    /// after a key edit.
    /// </summary>
    public void ED_ExitNewUnitKey()
    {
        CreatorHelper.ModuleEditorInfo.FreshByExitNewUnitKey();
    }

    /// <summary>
    /// CheckShowObsoleteData always returns false, so this field stays hidden in the inspector
    /// while still remaining on the component.
    /// </summary>
    [TabGroup("基础",false)]
    [LabelText("靠近坐标-过时")]
    [ShowIf("CheckShowObsoleteData")]
    public TransPosData PosData = new TransPosData();

    [TabGroup("基础",false)]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(ExploreRoomConfig) && CheckAttrIsShow()")]
    [LabelText("靠近坐标列表")]
    public List<TransPosData> InteractivePosDatas = new List<TransPosData>();

    [TabGroup("基础",false)]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(ExploreRoomConfig) && CheckAttrIsShow()")]
    [LabelText("平面位置")]
    public ESeekerType SeekerLayer = ESeekerType.Base;
    
    [TabGroup("基础",false)]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(ExploreRoomConfig)&&ED_IsOnlyNode() && CheckAttrIsShow()")]
    [LabelText("子物体节点")]
    public List<GameObject> Trans_Nodes = new List<GameObject>();

    /// <summary>
    /// CheckAttrIsShow is tested first so a subclass can hide the scenario tab whatever the room
    /// type. Otherwise only text and mesh rooms show it.
    /// </summary>
    public bool CheckIsShowScenario()
    {
        if (! CheckAttrIsShow() )
        {
            return false;
        }

        if ( CreatorHelper.ModuleEditorInfo.RoomType == typeof(TextRoomConfig) )
        {
            return true;
        }

        if ( CreatorHelper.ModuleEditorInfo.RoomType == typeof(MeshRoomConfig) )
        {
            return true;
        }

        return false;
    }

    [TabGroup("基础",false)]
    [Button("创建交互提示"),ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(ExploreRoomConfig)")]
    public void CreateInteractiveTip()
    {
        // Does nothing if a tip is already assigned, so repeated clicks never create a second
        // object.
        if ( InteractiveTip == null )
        {
            InteractiveTip = new GameObject("交互提示");
            // Places the new object relative to this unit's transform through
            // GameHelper.RestTransform.
            GameHelper.RestTransform(InteractiveTip.transform,this.transform);
            // ExposeToEditor is added only when the CreatorProjectManager singleton has an
            // instance; otherwise the tip stays a bare GameObject.
            if(MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                InteractiveTip.AddComponent<Battlehub.RTCommon.ExposeToEditor>();
            }
        }
    }

    #endregion
    /// <summary>
    /// Returns true by default. Most ShowIf conditions in this class include this call, so one
    /// override can hide all the attribute-dependent fields and tabs together.
    /// </summary>
    public virtual bool CheckAttrIsShow()
    {
        return true;
    }

    /// <summary>
    /// Backing store for the proxy properties, initialized here. Scenario, Search, Triggers,
    /// BaseContent and Tags dereference it without a null check.
    /// </summary>
    [ShowIf("@false")]
    public MOD_EventData EventData = new MOD_EventData();
    
    /// <summary>
    /// The base version does nothing; MOD_Data_Door overrides it to attach its entity and register
    /// it in the room.
    /// </summary>
    public virtual async Task CreateComponent(BattleRoom room)
    {
        
    }

    /// <summary>
    /// Returns Key when it is set. Otherwise it returns the path from this transform up to the
    /// parent matched by "MapRoot", computed once and cached. If that computed path is empty, the
    /// helper runs again on the next call.
    /// </summary>
    public virtual string GetKey()
    {
        if ( string.IsNullOrEmpty(Key) )
        {
            if ( string.IsNullOrEmpty(_cacheTempKey) )
            {
                _cacheTempKey = GameHelper.GetPathToMatchParentString(gameObject.transform,"MapRoot");
            }

            return _cacheTempKey;
        }
        return Key;
    }

    /// <summary>
    /// Constant false, so every field gated by it stays hidden.
    /// </summary>
    public bool CheckShowObsoleteData()
    {
        return false;
    }

}
