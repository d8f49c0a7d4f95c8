/*
 * Heals each resolved target by an amount rolled once from the RecoverValue dice string, so all
 * targets get the same amount. After each heal, a target still flagged dead is set to severe wound
 * and the heal is logged. The first time in a fight the caster heals someone other than itself, a
 * concept trait fires and a battle record is written.
 */
using MOD;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("恢复血量")]
    [HelpLink("https://help.example/cgigk7/depersonal/iit00h7p2pf38qdh#fRPVO")]
    public class RecoverOption : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;

        [LabelText("恢复量")]
        public string RecoverValue;
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            var recoverValue = 1;
            DiceValueData valueData = new DiceValueData();
            valueData.FreshDiceValue(RecoverValue);
            recoverValue = valueData.GetValue();
            var targets = GetTargets(data, TargetType, param);
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                await target.RecoverSelf(recoverValue, false, data.Self);
                // A dead target that receives a heal is moved to SevereWound rather than left
                // dead.
                if (target.IsDeath)
                {
                    await target.SetLiftState(ELifeState.SevereWound, false);
                }
                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                {
                    var logData = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Recover };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(logData, target, recoverValue);
                }
                if (data.Self != target)
                {
                    // The trait is skipped when the fight has no CreateInfo or already holds the
                    // heal record.
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.CreateInfo != null && !BattleHelper.FightContent.HaveBattleRecord(Game.BattleFightContent.HEAL_TRAIT_TRIGGER_RECORD_KEY))
                    {
                        await TraitHelper.TriggerConceptTrait(data.Self, EConceptTraitTrigger.HealOtherInBattle, 0, 0, BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                        // The record is written after the trigger, so later heals in the same
                        // fight skip it. Self-heals never reach this.
                        BattleHelper.FightContent.AddBattleRecord(Game.BattleFightContent.HEAL_TRAIT_TRIGGER_RECORD_KEY, 1, 0f);
                    }
                }
            }
        }
    }
}
