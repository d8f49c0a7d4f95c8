/*
 * Compares the battle record's current rule-module stage key with the configured StageKey using
 * string equality, and uses inequality instead when Not is set. BattleHelper.Record is read
 * without first testing whether a battle is running.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
namespace BattleSkillEvent
{
    [LabelText("规则模组阶段检查")]
    [HelpLink("https://wiki.example/battle-checks#IoBoQ")]
    public class RuleModuleStageCheck : BattleSkillBaseCheck
    {
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.RuleModuleStageKeys")]
        [LabelText("阶段key")]
        public string StageKey;
        
        [LabelText("取反")]
        public bool Not;

        public override bool IsReach(Game.BattleRole source)
        {
            if (Not)
            {
                return BattleHelper.Record.RuleModuleStageKey != StageKey;
            }
            
            return BattleHelper.Record.RuleModuleStageKey == StageKey;
        }
    }
}
