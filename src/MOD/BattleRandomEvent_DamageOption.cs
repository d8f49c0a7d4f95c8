/*
 * Random battle event option that damages each role chosen by the base GetTargets for TargetType,
 * with the acting role as the recorded source. Each non-null target is handled in turn and
 * awaited. A fresh copy of the configured damage is played for it, and the actual hit is computed
 * and applied inside the modifier callback.
 */
using System;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("造成伤害")]
    public class BattleRandomEvent_DamageOption : BattleRandomEventBaseOption
    {
        [LabelText("伤害配置")] 
        public DamageData Damage = new DamageData();

        [LabelText("直接造成伤害")]
        public bool IsDirectDamage;
        
        [LabelText("目标类型")]
        public ETargetType TargetType;

        public override async Task Run(BattleRole role)
        {
            if (role == null)
            {
                return;
            }

            var targets = GetTargets(role, TargetType);
            for (int i = 0; i < targets.Count; i++)
            {
                var effectTarget = targets[i];
                if (effectTarget != null)
                {
                    var addData = new DamageAdditionalData();
                    addData.SourceType = EDamageSourceType.Other;
                    addData.IsDirectDamage = IsDirectDamage;
                    addData.EnableChangeDamageValue = true;
                    DamageSourceRecord damageSource = new DamageSourceRecord
                    {
                        Source = role, SourceType = DamageSourceRecord.EDamageSourceType.RandomBattleEvent
                    };
                    // Cloned per target so that playing and calculating never touch the shared
                    // Damage config; each target also gets its own addData.
                    DamageData damageData = GameHelper.Clone<DamageData>(Damage);
                    addData.AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(damageData);
                    // The damage value is computed when Play invokes the callback, not up front.
                    // The last argument is false only when the role targets itself.
                    await damageData.Play(role, effectTarget, new EventModifier(async () =>
                    {
                        var calDamageValue = BattleHelper.CalculationDamage(damageData, role, effectTarget, addData);
                        await effectTarget.OnHit(role, calDamageValue, damageData, addData, damageSource);
                    }), role != effectTarget);
                }
            }
        }
    }
}
