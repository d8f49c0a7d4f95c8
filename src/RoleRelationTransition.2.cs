/*
 * Four public lists saved whole by ES3UserType_RoleRelationTransition; a fresh instance holds null
 * for each.
 */
using GamePlayEvent;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 场景中的配置
/// </summary>
[Serializable]
public class RoleRelationTransition
{
    public List<ERelationState> FromStates;
    public List<ERelationState> ToStates;
    public List<BaseBranchCheck> Checks;
    public List<BaseOption> Funcs;
}
