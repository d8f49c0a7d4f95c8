/*
 * Heals the acting role by the hit points it is missing, deals that same amount as plain damage to
 * each target, and logs both changes.
 */
using System.Threading.Tasks;
using Game;
using NPOI.SS.Util;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 感受痛苦效果(非通用效果)
    /// </summary>
    [LabelText("感受痛苦效果(非通用效果)")]
    public class FeelPainEffectOption : BattleSkillBaseOption
    {
        /// <summary>
        /// Buff ID
        /// </summary>
        [HideInInspector]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // One localization key labels both the healing log entry on the acting role and the
            // damage entries on the targets.
            LocalizationGlobalKeyData key = new LocalizationGlobalKeyData()
            {
                InputText = "生命值",
            };
            
            // Measured before RecoverSelf runs, because afterwards the gap would no longer be the
            // missing amount. Example: max 100 and current 30 give 70, so the role heals 70 and
            // each target takes 70.
            int damageValue = data.Self.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) - data.Self.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp); 
            data.Self.RecoverSelf(damageValue);
            {
                BattleSkillEffectLogData log = new BattleSkillEffectLogData()
                {
                    LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ValueChange
                };
                // The entry for the acting role is logged with a positive value, and the entries
                // for the targets use the same value negated.
                BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, data.Self, key, damageValue);
            }
            
            for (int i = 0; i < data.Targets.Count; i++)
            {
                BattleRole target = data.Targets[i];
                
                int skillId = 0;
                bool isMonsterSkill = false;
                // Without skill data, the hit record carries skill id 0 and a false monster-skill
                // flag.
                if (data != null && data.BattleSkillData != null)
                {
                    skillId = data.BattleSkillData.Id;
                    isMonsterSkill = data.BattleSkillData.IsMonsterSkill;
                }

                RoleHitData hitData = new RoleHitData
                (
                    new MOD.DamageData
                    {
                        Value = damageValue.ToString(),
                        DamageType = global::Game.SkillData.EDamageType.Ordinary
                    },
                    new DamageAdditionalData(),
                    damageValue,
                    skillId,
                    isMonsterSkill
                );
                hitData.Attacker = data.Self;
                hitData.Target = target;
                // The damage is Ordinary, and every target takes the same amount.
                target.SetDamage((uint)damageValue, true, true, hitData);
                
                    BattleSkillEffectLogData log = new BattleSkillEffectLogData()
                    {
                        LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.ValueChange
                    };
                    BattleHelper.FightContent.LogRecorder.AddBattleSkillEffectLog(log, target, key, -damageValue);
            }
        }
    }
}
