/*
 * Awaits the target model's ShowDialog with the configured dialog data and the head-hiding flag.
 * It is skipped when the dialog data, target or model is null.
 */
using System;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("显示普通对话框")]
    public class Buff_ShowDialogOption : BaseBuffOption
    {
        [LabelText("对话配置")]
        public GamePlayEvent.TimeLine.DialogBoxData DialogData;
        [LabelText("不显示头像")]
        public bool IsCloseHead;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if(DialogData != null && target != null && target.Model != null)
            {
                await target.Model.ShowDialog(DialogData, IsCloseHead);
            }
        }
    }
}
