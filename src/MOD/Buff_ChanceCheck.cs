/*
 * Percent-chance buff condition. Each call on a non-null buff draws BattleHelper.RandomRange(1,
 * 101) and passes Value and the draw to CheckCompareResult with LessEqual. A null buff fails
 * without drawing.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 概率检定
    /// </summary>
    [LabelText("概率检定")]
    public class Buff_ChanceCheck : BaseBuffCheck
    {
        [LabelText("成功概率")]
        [Range(1, 100)]
        public int Value;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (buff == null)
            {
                return false;
            }
            
            var result = BattleHelper.RandomRange(1, 101);
            return BattleHelper.CheckCompareResult(ECompareType.LessEqual, Value, result);
        }
    }
}
