/*
 * Compares the id of the buff whose layers increased, which must arrive as an int in args[0], with
 * the configured BuffId. With Not set, the two must differ instead. Missing, empty or non-int
 * arguments fail.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("其他buff层数增加检查(仅能和其它buff层数增加时的触发节点使用)")]
    public class Buff_OtherBuffLayerAddCheck : BaseBuffCheck
    {
        [LabelText("buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId = 0;
        [LabelText("取反")]
        public bool Not = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if(null != args && args.Length > 0)
            {
                int otherBuffId = 0;
                if (args[0] is int)
                {
                    otherBuffId = (int)args[0];
                }
                else
                {
                    return false;
                }
                if(Not)
                {
                    // With Not, any other id passes, e.g. BuffId 5 and an incoming 7 gives true.
                    return BuffId != otherBuffId;
                }
                else
                {
                    return BuffId == otherBuffId;
                }
            }
            return false;
        }
    }
}
