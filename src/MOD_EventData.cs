/*
 * Editor-configured event data for a module, split into inspector tabs for functional events,
 * condition triggers and interaction tags. Scenario appears for text or mesh rooms, Search only
 * for mesh rooms, and the relation event is governed by CheckShowRelationEvent.
 */
using UnityEngine.Serialization;
using System.Collections.Generic;
using Sirenix.OdinInspector;

[LabelText("事件配置")]
public class MOD_EventData : MOD_ES3Data
{
    [TabGroup("功能事件")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(TextRoomConfig)||CreatorHelper.ModuleEditorInfo.RoomType == typeof(MeshRoomConfig)")]
    public MOD.ScenarioConfig Scenario = new MOD.ScenarioConfig();
    
    [TabGroup("功能事件")]
    [ShowIf("@CreatorHelper.ModuleEditorInfo.RoomType == typeof(MeshRoomConfig)")]
    public MOD.SearchConfig Search = new MOD.SearchConfig();
    
    [TabGroup("功能事件")]
    [ShowIf("CheckShowRelationEvent")]
    public RoleRelationEvent RelationEvent = new RoleRelationEvent();
    
    [TabGroup("条件事件")]
    [LabelText("触发列表")]
    public List<GamePlayEvent.TriggerEvent> Triggers = new List<GamePlayEvent.TriggerEvent>();
    
    [TabGroup("交互事件")]
    public GamePlayTag.TagsConfig Tags = new GamePlayTag.TagsConfig();
}
