/*
 * Five public lists, each saved and loaded whole by ES3UserType_RoleRelationEvent; a fresh
 * instance holds null for each.
 */
using GamePlayEvent;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RoleRelationEvent
{
    public List<RoleRelationNode> RelationNodes;
    public List<RoleRelationTransition> RelationTransitions;

    public List<RoleSkillOverrideNode> SkillOverrideNodes; // 技能覆盖节点
    public List<RoleCommonSkillOverrideNode> CommonSkillOverrideNodes; // 通用技能覆盖节点
    public List<BaseOption> Opts;
}
