/*
 * Battle skill condition that passes only when the current fight's creation info allows escape. It
 * reports a single CanEscapeBattle condition so callers can see what it depends on.
 */
using System.Collections.Generic;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 战斗可否逃跑检测
    /// </summary>
    [LabelText("战斗可否逃脱检测")]
    [HelpLink("https://docs.example/battle-skill#ZNZ2w")]
    public class BattleCanEscapeCheck : BattleSkillBaseCheck
    {
        [HideInInspector] public int Id;

        public override bool IsReach(Game.BattleRole source)
        {
            // Each link of the chain is null-checked first, so outside a fight, or before creation
            // info exists, the check fails instead of throwing.
            return BattleHelper.FightContent != null && BattleHelper.FightContent.CreateInfo != null &&
                   BattleHelper.FightContent.CreateInfo.CanEscape;
        }

        public override List<BattleSkillConditionData> GetConditionType()
        {
            List<BattleSkillConditionData> res = new List<BattleSkillConditionData>();
            BattleSkillConditionData conditionData = new BattleSkillConditionData();
            conditionData.ConditionType = EBattleSkillConditionType.CanEscapeBattle;
            res.Add(conditionData);
            return res;
        }
    }
}
