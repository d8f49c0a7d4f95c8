/*
 * Restores a battle role through FightContent, using the acting role's CoverRoleKey and side; Run
 * does no checks of its own.
 */
using System;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
using Object = UnityEngine.Object;

namespace BattleSkillEvent
{
    [LabelText("碾压恢复角色特效(非通用效果)")]
    public class RestoreBattleRole : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            await BattleHelper.FightContent.RestoreBattleRole(data.Self.CoverRoleKey, data.Self.IsAlly);
        }
    }
}
