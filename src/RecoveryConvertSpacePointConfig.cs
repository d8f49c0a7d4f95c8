/*
 * Serializable set of four integer point values, each edited in the inspector under its own label.
 */
using System;
using Sirenix.OdinInspector;
using UnityEngine;

[Serializable]
public class RecoveryConvertSpacePointConfig
{
    [LabelText("神话物品")]
    public int MythItemPoint;
    [LabelText("高光时刻")]
    public int HighlightPoint;
    [LabelText("成就线索")]
    public int AchievementCluePoint;
    [LabelText("特质获得")]
    public int TraitPoint;
}
