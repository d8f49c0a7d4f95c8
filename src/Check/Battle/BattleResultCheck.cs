/*
 * Branch check that compares the current fight result with a configured result, optionally
 * inverted.
 */
using Newtonsoft.Json;
using Check;
using Game;
using Sirenix.OdinInspector;

namespace Check.Battle
{
    [LabelText("战斗结果检测")]
    public class BattleResultCheck : BaseBranchCheck
    {
        [LabelText("战斗结果")]
        public EFightResult Result;
        [LabelText("取反")]
        public bool Not;

        /// <summary>
        /// Outside battle it returns false even when Not is set; otherwise Not flips the equality
        /// test.
        /// </summary>
        public override bool IsReach(MOD_Entity_BaseUnit element)
        {
            //先检测战斗状态
            if (!BattleHelper.IsInBattle)
                return false;
            EFightResult result = BattleHelper.FightContent.CurrentResult;
            if (Not)
            {
                return !(result == Result);
            }
            else
            {
                return result == Result;
            }
        }
    }
}
