/*
 * Editor data for a relation transition trigger: the states it moves from and to, the branch
 * checks that gate it, and the options run as its effects. All four lists start empty, and the
 * inspector always shows them expanded.
 */
using System.Collections.Generic;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
[LabelText("关系过渡触发器")]
public class RoleRelationTransition : MOD_ES3Data
{
    [LabelText("之前状态")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<ERelationState> FromStates = new List<ERelationState>();

    [LabelText("目标状态")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<ERelationState> ToStates = new List<ERelationState>();

    [LabelText("触发条件")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
    
    [LabelText("效果列表")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public List<BaseOption> Funcs = new List<BaseOption>();
}
