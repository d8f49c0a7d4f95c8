/*
 * Fires the concept-trait effect of every trait on each role picked by the configured target type.
 * Roles and traits are processed strictly in sequence.
 */
using Game;
using LitJson;
using MOD;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("触发信念特质效果")]
    public class TriggerRoleConceptTraitEffect : BattleSkillBaseOption
    {
        [LabelText("目标类型")]
        public ETargetType TargetType;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            //存储目标
            List<BattleRole> targets = GetTargets(data, TargetType, param, false);
            //遍历
            for (int i = 0; i < targets.Count; i++)
            {
                BattleRole role = targets[i];
                // Roles without data or a trait list are skipped.
                if (role.Data != null && role.Data.Traits != null)
                {
                    for (int j = 0; j < role.Data.Traits.Count; j++)
                    {
                        // Each trait is awaited before the next, always passing true.
                        await role.Data.Traits[j].TriggerConceptTraitEffect(true);
                    }
                }
            }
        }
    }
}
