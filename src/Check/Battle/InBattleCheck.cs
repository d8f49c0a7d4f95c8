/*
 * Branch check that passes when battle state matches the setting, inverted by Not.
 */
using Newtonsoft.Json;
using Check;
using Sirenix.OdinInspector;

namespace Check.Battle
{
    [LabelText("是否在战斗中检测")]
    public class InBattleCheck : BaseBranchCheck
    {
        [LabelText("取反")]
        public bool Not;

        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            if (Not)
            {
                return !BattleHelper.IsInBattle;
            }
            else
            {
                return BattleHelper.IsInBattle;
            }
        }
    }
}
