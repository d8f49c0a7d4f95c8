/*
 * Story step that hands itself to the shared story panel to play its prefab, then runs the
 * inherited option list. PlayPrefab is called without await, so the options start as soon as that
 * call returns.
 */
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 预制体
/// </summary>
[LabelText("预制体数据")]
public class CGPrefabData : BaseStoryData
{

    [LabelText("预制体")]
    [PropertyOrder(0)]
    public UICGAnimElement Prefab;

    public override async Task Run(MOD_Entity_BaseUnit element)
    {
        UIStorySwitchPanel.Instance.PlayPrefab(this);
        await base.Run(element);
    }
}
