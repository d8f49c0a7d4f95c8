/*
 * Opens the option-operation panel without awaiting anything else, targeting the unit chosen by
 * Target_Role or, failing that, the unit that triggered the command. A null triggering unit makes
 * Run return at once.
 */
using System;
using System.Threading.Tasks;
using GamePlayEvent;
using LitJson;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
namespace GamePlayEvent.Transfer
{
    [LabelText("目标开启交互按钮")]
    [HelpLink("https://docs.example/guide/options#qxYTo")]
    /// <summary>
    /// 场景指令唤醒NPC交互按钮
    /// </summary>
    public class AwakeElmentOption : BaseOption
    {
        /// <summary>
        /// Selects which unit gets its interaction panel opened; left null, the triggering unit is
        /// used directly.
        /// </summary>
        public TargetData Target_Role = new TargetData();

        /// <summary>
        /// 执行指令方法,异步
        /// </summary>
        /// <returns></returns>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (element == null) return;
            var target = element;
            if (Target_Role != null)
            {
                // When Target_Role resolves to no unit, control falls through and the panel opens
                // on the triggering unit instead.
                target = Target_Role.GetTarget(element);
                if (target != null)
                {
                    await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(target, false);
                    return;
                }
            }

            await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(element, false);
        }
    }
}
