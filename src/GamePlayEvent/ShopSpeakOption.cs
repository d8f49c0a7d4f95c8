/*
 * Plays one line of shop character dialog through the open shop panel, and waits until the panel's
 * speak call finishes. If the shop is closed, the step does nothing.
 */
using System.Threading.Tasks;
using System;
using UnityEngine;
using UnityEngine.UI;
using Game;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    /// <summary>
    /// 商店角色的对话
    /// </summary>
    [LabelText("商店角色对话")]
    [HelpLink("https://docs.example/mod-commands#V2MbG")]
    public class ShopSpeakOption : BaseOption
    {
        [LabelText("对话数据")] public MOD.SpeakerTextData Content = new MOD.SpeakerTextData();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (!PrefabSingleton<UIShopPanel>.Instance.IsOpen)
            {
                return;
            }

            // The log line is written only when the shop is open and the dialog is about to start.
            Debug.Log("开始商店对话");
            await PrefabSingleton<UIShopPanel>.Instance.RoleSpeakFunc(Content);
        }
    }
}
