using Battlehub.RTCommon;
using GamePlayEvent;
using System;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

/// <summary>
/// 运行时配置数据（非场景中内容）
/// 1、在运行之前属性被加载
/// 2、属性在该时刻为静态值，对AI造成干扰
/// </summary>
[Serializable]
public class RoleRelationData
{
    /// <summary>
    /// Read back through a generic list lookup rather than a fixed serializer, so the element enum
    /// must stay registered with Easy Save.
    /// </summary>
    public List<ERelationState> RelationPool;
    /// <summary>
    /// 初始状态
    /// </summary>
    public ERelationState OriginState;
    /// <summary>
    /// 失败状态
    /// </summary>
    public ERelationState FailState;
    /// <summary>
    /// 记录的数据
    /// </summary>
    public RoleRelationRecordData.RelationData RecordData;
    /// <summary>
    /// 是否通过购物的方式关系转换
    /// </summary>
    public bool IsUseKeyShop;
    /// <summary>
    /// Saved as a float; zero is stored and read like any other value.
    /// </summary>
    public float ShopMul;
    public string ShoppingKey;
    /// <summary>
    /// Saved through the Vector3 serializer, so all three components round-trip.
    /// </summary>
    public Vector3 ShopOffest;
}
