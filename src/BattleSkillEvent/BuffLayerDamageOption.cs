/*
 * For each skill target that carries the configured buff, Run deals fixed damage scaled by that
 * buff's current layer count, and it skips targets without the buff. The hit record sent with the
 * damage is built only when the behaviour data carries skill data, because the skill id and the
 * monster-skill flag come from that data.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using NPOI.SS.Util;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 黑暗拥抱特效(非通用效果)
    /// </summary>
    [LabelText("黑暗拥抱特效(非通用效果)")]
    public class BuffLayerDamageOption : BattleSkillBaseOption
    {
        /// <summary>
        /// Damage per buff layer, multiplied by the layer count at the moment Run reads the buff.
        /// </summary>
        public int Damage;
        public int BuffId;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            for (int i = 0;  i < data.Targets.Count; i++)
            {
                    BattleRole target = data.Targets[i];
                    BuffData buffData = BuffHelper.GetBuff(target, BuffId);
                    if (buffData != null)
                    {
                        // Example: 3 layers with Damage 20 gives 60, and that same number goes
                        // into the hit record both as text and as the value.
                        int damageValue = buffData.CurLayer * Damage;
                        // Stays null when BattleSkillData is missing, and SetDamage is then called
                        // with no hit record.
                        RoleHitData hitData = null;
                        if (data.BattleSkillData != null)
                        {
                            hitData = new RoleHitData
                            (
                                new MOD.DamageData
                                {
                                    Value = damageValue.ToString(),
                                    DamageType = global::Game.SkillData.EDamageType.Ordinary
                                },
                                new DamageAdditionalData(),
                                damageValue,
                                data.BattleSkillData.Id,
                                data.BattleSkillData.IsMonsterSkill
                            );
                            hitData.Attacker = data.Self;
                            hitData.Target = target;
                        }
                        // The damage is applied to the target whose layers were counted.
                        await target.SetDamage((uint)damageValue, true, true, hitData);
                    }
            }
        }
    }
}
