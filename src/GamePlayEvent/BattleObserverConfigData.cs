/*
 * Holds the inspector settings for one observer slot in battle: slot index, facing, whether it
 * starts hidden, and its model source. UseCurNpc switches the inspector between an existing NPC
 * target (TargetData, defaulting to NPC mode) and a role-model prefab reference; nothing in this
 * class reads these values.
 */
using Sirenix.OdinInspector;
using GamePlayEvent;
using UnityEngine;

namespace GamePlayEvent
{
    [LabelText("战斗ob位配置")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class BattleObserverConfigData : MOD_ES3Data
    {
        [TabGroup("模型配置")]
        [LabelText("使用已有角色")] public bool UseCurNpc = false;
        [TabGroup("生成位置配置")]
        [LabelText("OB位序号")] public int ObserverPosIndex = 0;
        [TabGroup("生成位置配置")]
        [LabelText("模型朝向")] public ERoleDir Dir;
        [LabelText("生成后不显示")] public bool InvisibleOnCreate = false;
        [TabGroup("模型配置")]
        [ShowIf("@UseCurNpc == true")]
        [LabelText("目标配置")] public TargetData TargetData = new TargetData() {ShowType = TargetData.EShowType.Npc};
        [TabGroup("模型配置")]
        [ShowIf("@UseCurNpc == false")]
        [LabelText("模型索引")] public PrefabResoureReference ModelRes = new PrefabResoureReference() {ReferenceType = EPrefabReferenceType.RoleModel};

    }
}
