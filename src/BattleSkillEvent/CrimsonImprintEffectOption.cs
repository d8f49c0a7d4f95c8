/*
 * Toggles the crimson imprint buff on the acting role. Run removes the buff when the role already
 * has it; otherwise it adds the buff with the role as its own caster. Null behaviour data or a
 * null acting role ends Run without any change.
 */
using System;
using System.Threading.Tasks;
using Game;
using NPOI.HSSF.Record;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 赤印术效果(非通用效果)
    /// </summary>
    [LabelText("赤印术效果(非通用效果)")]
    public class CrimsonImprintEffectOption : BattleSkillBaseOption
    {
        /// <summary>
        /// Buff ID
        /// </summary>
        [HideInInspector]
        public int Id;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null || data.Self == null)
            {
                return;
            }
            
            if (BuffHelper.HaveBuff(data.Self, GameConstants.CRIMSONIMPRINT_BUFF_ID))
            {
                await BuffHelper.RemoveBuff(data.Self, GameConstants.CRIMSONIMPRINT_BUFF_ID);
            }
            else
            {
                await  BuffHelper.AddBuff(data.Self, data.Self, GameConstants.CRIMSONIMPRINT_BUFF_ID);
            }
        }
    }
}
