/*
 * Makes the chosen targets leave the battle, one at a time. It does nothing outside battle. When
 * the running skill is the scare skill and an escaping role is human, it fires the
 * ScareHumanInBattle concept trait for the caster. A battle record key limits that trigger to once
 * per battle. After each escape it checks whether the fight has been decided and stops if so.
 */
using Game;
using MOD;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("战斗逃脱效果")]
    [HelpLink("https://docs.example/battle-skill-options#SVpmG")]
    public class EscapeBattleOption : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if(data == null || !BattleHelper.IsInBattle) return;
            bool isScareSkill = false;
            if (data.BattleSkillData != null && data.BattleSkillData.Id == GameConstants.SCARE_SKILL_ID)
            {
                isScareSkill = true;
            }
            List<BattleRole> targets = GetTargets(data, TargetType, param, false);
            if (targets.Count > 0)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    BattleRole role = targets[i];
                    // The second argument is true only when the role escaping is the caster
                    // itself.
                    await BattleHelper.FightContent.EscapeBattle(role, data.Self == role);

                    if (isScareSkill && role.Data != null && role.Data.IsHuman)
                    {
                        if (BattleHelper.FightContent.CreateInfo != null)
                        {
                            // The record key works as a once-per-battle flag. It is written right
                            // after the trigger, so a second human escaping later does not fire
                            // the trait again.
                            if (!BattleHelper.FightContent.HaveBattleRecord(BattleFightContent
                                    .SCARE_TRAIT_TRIGGER_RECORD_KEY))
                            {
                                await TraitHelper.TriggerConceptTrait(data.Self,
                                    EConceptTraitTrigger.ScareHumanInBattle, 0, 0,
                                    BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                                BattleHelper.FightContent.AddBattleRecord(BattleFightContent
                                    .SCARE_TRAIT_TRIGGER_RECORD_KEY, 1, 0f);
                            }
                        }
                    }

                    // An escape can settle the fight. Once CurrentResult is no longer None, the
                    // remaining targets are left as they are.
                    if (BattleHelper.FightContent.CurrentResult != EFightResult.None)
                    {
                        break;
                    }
                }
            }
        }
    }
}
