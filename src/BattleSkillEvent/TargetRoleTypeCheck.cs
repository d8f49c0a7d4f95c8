/*
 * Passes when any target of the source's current behaviour has a role type listed in RoleTypes,
 * and Not inverts the answer. Targets are examined only when the call happens in battle, during
 * the result stage, with behaviour data; other calls give false before inversion.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace BattleSkillEvent
{
    [LabelText("目标角色类型检查")]
    [HelpLink("https://wiki.example/battle-checks#zmiUH")]
    public class TargetRoleTypeCheck : BattleSkillBaseCheck
    {
        /// <summary>
        /// Starts empty, so with no types listed nothing matches and the check passes only with Not
        /// set.
        /// </summary>
        [LabelText("角色类型")]
        public List<ERoleType> RoleTypes = new List<ERoleType>();
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            bool result = false;
            //暂定只考虑战斗中
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage &&
                source.CurrentBehaviourData != null)
            {
                for (int i = 0; i < source.CurrentBehaviourData.Targets.Count; i++)
                {
                    BattleRole target = source.CurrentBehaviourData.Targets[i];
                    // Targets without data are skipped instead of failing the check.
                    if (target.Data != null && RoleTypes.Contains(target.Data.RoleType))
                    {
                        result = true;
                        break;
                    }
                }
            }

            if (Not)
            {
                return !result;
            }

            return result;
        }
    }
}
