/*
 * When a battle is running, Run shows or hides the HUD of every role through FightContent, based
 * on the IsClose flag. Outside a battle it does nothing.
 */
using System.Threading.Tasks;
using Game;
using NPOI.SS.Util;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("开关HUD功能")]
    [HelpLink("https://wiki.example/battle-skill-options#ozerX")]
    public class ActiveHUDElementsOption : BattleSkillBaseOption
    {
        [LabelText("关闭HUD")]
        public bool IsClose;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (BattleHelper.IsInBattle)
            {
                // IsClose is negated before it is passed, so ticking it passes false.
                BattleHelper.FightContent.ActiveAllRoleHUDOnDialogInBattle(!IsClose);
            }
        }
    }
}
