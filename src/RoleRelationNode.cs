/*
 * Editor data for a relation effect trigger: the relation states that fire it, option lists that
 * override effects, and option lists played when the role is interacted with; all three lists
 * start empty.
 */
using System.Collections.Generic;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
[LabelText("关系效果触发器")]
public class RoleRelationNode : MOD_ES3Data
{
    [LabelText("触发条件")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<ERelationState> TriggerStates = new List<ERelationState>();

    [LabelText("重载效果列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<BaseOption> OverrideOpts = new List<BaseOption>();
    
    [LabelText("角色交互时演出配置")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<BaseOption> TouchOpts = new List<BaseOption>();
}
