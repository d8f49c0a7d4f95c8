/*
 * Buff condition that compares a layer count against Value. The count is either the checked buff's
 * own CurLayer or, with IsSelf off, the layer of BuffId on the same holder.
 */
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// buff 层数检测
    /// </summary>
    [LabelText("buff 层数检测")]
    public class Buff_LayerCheck : BaseBuffCheck
    {
        [LabelText("检查当前buff")]
        public bool IsSelf = true;

        [ShowIf("@IsSelf == false")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int BuffId;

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

            if (IsSelf)
            {
                return BattleHelper.CheckCompareResult(CompareType, Value, buff.CurLayer);
            }
            else
            {
                // With IsSelf off, a missing holder or a holder without BuffId fails outright,
                // whatever CompareType is. Even a comparison that zero layers would pass returns
                // false when the buff is absent.
                if (buff.TargetRole != null)
                {
                    if (BuffHelper.HaveBuff(buff.TargetRole, BuffId))
                    {
                        var target = BuffHelper.GetBuff(buff.TargetRole, BuffId);
                        if (target != null)
                        {
                            return BattleHelper.CheckCompareResult(CompareType, Value, target.CurLayer);
                        }
                    }
                }
            }

            return false;
        }
    }
}
