/*
 * Three public lists saved by ES3UserType_RoleRelationNode; a fresh instance holds null lists.
 */
using GamePlayEvent;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 该配置是创作时，对AI修改的内容
/// </summary>
[Serializable]
public class RoleRelationNode
{
    public List<ERelationState> TriggerStates;
    public List<BaseOption> OverrideOpts;

    public List<BaseOption> TouchOpts;
}
