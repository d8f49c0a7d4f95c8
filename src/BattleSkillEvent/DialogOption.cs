/*
 * Shows the configured dialog on the caster's own model, optionally without the portrait, and
 * waits for it to finish. Targets are not consulted.
 */
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("显示对话")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#xvajd")]
    public class DialogOption : BattleSkillBaseOption
    {
        [LabelText("对话配置")]
        public DialogBoxData DialogData;

        [LabelText("不显示头像")]
        public bool IsCloseHead;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Does nothing if no dialog is configured or the caster has no model.
            if (DialogData != null && data.Self.Model != null)
            {
                await data.Self.Model.ShowDialog(DialogData, IsCloseHead);
            }
        }
    }
}
