/*
 * Holds a role's relationship configuration: effect nodes per relation state, transitions between
 * states, skill and common-skill overrides per relation id, and custom options. Every lookup
 * returns null when its list is null or nothing matches, and the first match in list order wins.
 */
using System;
using System.Collections.Generic;
using GamePlayEvent;
using Sirenix.OdinInspector;

[LabelText("角色关系配置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RoleRelationEvent:MOD_ES3Data
{ 
    [LabelText("关系效果列表")] public List<RoleRelationNode> RelationNodes = new List<RoleRelationNode>();

    [LabelText("关系过渡")] public List<RoleRelationTransition> RelationTransitions = new List<RoleRelationTransition>();
    
    [LabelText("重载技能")] public List<RoleSkillOverrideNode> SkillOverrideNodes = new List<RoleSkillOverrideNode>();

    [LabelText("重载通用交互技能")] public List<RoleCommonSkillOverrideNode> CommonSkillOverrideNodes = new List<RoleCommonSkillOverrideNode>();
    
    [LabelText("触发信赖自定义效果")] public List<BaseOption> Opts = new List<BaseOption>();
    
    public RoleRelationNode GetNode(ERelationState state)
    {
        if (RelationNodes == null)
        {
            return null;
        }
        // A node matches when its TriggerStates include the requested state; if several nodes list
        // the same state, only the earliest is returned.
        return RelationNodes.Find(o=>o.TriggerStates.Contains(state));
    }
    
    public RoleSkillOverrideNode GetSkillNode(int relationId)
    {
        if (SkillOverrideNodes == null)
        {
            return null;
        }

        // Null entries are skipped, and with duplicate relation ids the earlier entry is returned.
        for (int i = 0; i < SkillOverrideNodes.Count; i++)
        {
            var data = SkillOverrideNodes[i];
            if (data != null && data.RelationId == relationId)
            {
                return data;
            }
        }

        return null;
    }
    
    public RoleCommonSkillOverrideNode GetCommonSkillNode(int relationId)
    {
        if (CommonSkillOverrideNodes == null)
        {
            return null;
        }

        for (int i = 0; i < CommonSkillOverrideNodes.Count; i++)
        {
            var data = CommonSkillOverrideNodes[i];
            if (data != null && data.RelationId == relationId)
            {
                return data;
            }
        }

        return null;
    }
    
    public RoleRelationTransition GetTransition(ERelationState lastState,ERelationState targetState)
    {
        if (RelationTransitions == null)
        {
            return null;
        }
        // A match needs the previous state in FromStates and the target in ToStates; a transition
        // from {A, B} to {C} matches (B, C) but not (C, B).
        return RelationTransitions.Find(o=>o.FromStates.Contains(lastState) && o.ToStates.Contains(targetState));
    }
}
