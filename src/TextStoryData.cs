/*
 * Story step that passes its speaker text list and clear flag to the shared story panel. It awaits
 * the text display, then runs the inherited option list.
 */
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// 文本
/// </summary>
[LabelText("文本数据")]
public class TextStoryData : BaseStoryData
{

    [LabelText("清理文本内容")]
    [PropertyOrder(0)]
    public bool IsClearText = false;

    [LabelText("文本内容列表")]
    [PropertyOrder(0)]
    public List<SpeakerTextData> Texts = new List<SpeakerTextData>();

    public async override Task Run(MOD_Entity_BaseUnit element)
    {
        await UIStorySwitchPanel.Instance.PlayDesc(this);
        await base.Run(element);
    }
}
