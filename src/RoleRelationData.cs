/*
 * Editor-set relation settings for a role: the starting state, the state after a failed
 * interaction, a pool of candidate states that defaults to four entries, the usual interaction
 * switches, and keyed-shop settings that the inspector shows only while IsUseKeyShop is on.
 */
using System.Collections.Generic;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
[LabelText("关系配置")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class RoleRelationData : MOD_ES3Data
{
    [LabelText("初始关系状态")]
    public ERelationState OriginState;

    [LabelText("交互失败后的状态")]
    public ERelationState FailState;

    [LabelText("使用配置商店进行交易")]
    public bool IsUseKeyShop;

    [LabelText("商店Key")]
    [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ShopKeys")]
    [ShowIf("@IsUseKeyShop == true")] public string ShoppingKey;

    [LabelText("状态池")]
    public List<ERelationState> RelationPool = new List<ERelationState>
    {
        ERelationState.Fear, ERelationState.Hatred,ERelationState.Normal, ERelationState.Trust
    };

    [LabelText("通常交互开关")]
    public RoleRelationRecordData.RelationData RecordData = new RoleRelationRecordData.RelationData();

    [LabelText("商店交易系数")]
    [ShowIf("@IsUseKeyShop == true")]
    public float ShopMul = 1;
    
    [LabelText("商店Key")] 
    [ShowIf("@IsUseKeyShop == true")] public Vector3 ShopOffest = Vector3.zero;
}
