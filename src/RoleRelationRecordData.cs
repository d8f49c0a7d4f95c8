/*
 * A partial class whose shown fields are the seven that ES3UserType_RoleRelationRecordData writes
 * and reads by name; none of them has an initializer.
 */
using GamePlayEvent;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色属性数据
/// </summary>
[Serializable]
public partial class RoleRelationRecordData
{
    public bool IsRepaired;
    public bool IsPleased;
    public bool IsBribed;

    public int HoldingCoin;

    /// <summary>
    /// 角色当前状态
    /// </summary>
    public ERelationState State;

    public RelationData RecordData;

    public List<InvalidSelect> Invalids;
}
