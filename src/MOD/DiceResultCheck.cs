/*
 * Reads a dice result from the arguments and passes when that result is listed in CheckResult.
 * args[1] says where the result is: false means args[0] holds a DiceCheckElement carrying it, and
 * true means args[2] holds the EDiceResult directly. Fewer than three arguments fails.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;

namespace MOD
{
    [LabelText("骰子结果检测")]
    public class DiceResultCheck : BaseBuffCheck
    {
        [LabelText("结果")]
        public List<EDiceResult> CheckResult = new List<EDiceResult>();
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (null != args && args.Length >= 3)
            {
                var result = EDiceResult.None;
                if (args[1] is bool)
                {
                    var isBefor = (bool)args[1];
                    if (!isBefor)
                    {
                        if (args[0] is BuffEventData.DiceCheckElement)
                        {
                            result = ((BuffEventData.DiceCheckElement)args[0]).CheckResult;
                        }
                    }
                    else if (args[2] is EDiceResult)
                    {
                        result = (EDiceResult)args[2];
                    }
                }
                // A result left at None, because arguments were missing or of the wrong type,
                // never passes even if None is listed.
                if (result != EDiceResult.None && CheckResult.Contains(result))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
