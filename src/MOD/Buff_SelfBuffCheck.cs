/*
 * Buff condition testing whether the buff's holder has BuffId, inverted by Not. A null buff or
 * holder fails even when Not is set, so absence is never reported without a holder.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 自身 buff 存在检测
    /// </summary>
    [LabelText("自身 buff 存在检测")]
    public class Buff_SelfBuffCheck : BaseBuffCheck
    {
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int BuffId;

        [LabelText("不存在")]
        public bool Not;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (buff != null && buff.TargetRole != null)
            {
                var result = BuffHelper.HaveBuff(buff.TargetRole, BuffId);
                if (Not)
                {
                    return !result;
                }

                return result;
            }

            return false;
        }
    }
}
