/*
 * Buff condition that passes CompareType, the configured Value and the buff's EffectRounds to
 * CheckCompareResult, in the same argument order the other checks use; a null buff fails.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// buff 生效回合数检测
    /// </summary>
    [LabelText("buff 生效回合数检测")]
    public class Buff_EffectRoundCheck : BaseBuffCheck
    {
        [LabelText("比较类型")]
        public ECompareType CompareType;

        [LabelText("比较值")]
        public int Value;
        
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (buff == null)
            {
                return false;
            }
            
            return BattleHelper.CheckCompareResult(CompareType, Value, buff.EffectRounds);
        }
    }
}
