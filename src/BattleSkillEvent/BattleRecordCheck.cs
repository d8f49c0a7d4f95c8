/*
 * Tests a named battle record in the current fight, either for whether it exists or for its count
 * against a threshold. Outside battle it returns false.
 */
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("检查战斗记录")]
    [HelpLink("https://wiki.example/battle-checks#by5Xi")]
    public class BattleRecordCheck : BattleSkillBaseCheck
    {
        [LabelText("战斗记录key")]
        public string Key;

        [LabelText("检查记录次数")]
        public bool IsCompareValue;

        [ShowIf("@IsCompareValue == true")]
        [LabelText("对比类型")]
        public ECompareType CompareType;

        [ShowIf("@IsCompareValue == true")]
        [LabelText("对比值")]
        public int CompareValue;
        
        [LabelText("取反")]
        public bool Not;
        
        public override bool IsReach(Game.BattleRole source)
        {
            if (BattleHelper.IsInBattle == false) return false;
            // In count mode Not is ignored, and a missing record returns false rather than being
            // compared as a count of zero.
            if (this.IsCompareValue == true)
            {
                MapRecordValue recordValue = BattleHelper.FightContent.GerBattleRecord(this.Key);
                if (recordValue != null)
                {
                    int checkValue = recordValue.Count;
                    // The arguments go in this order: compare type, configured value, then the
                    // record's current count.
                    return BattleHelper.CheckCompareResult(this.CompareType, this.CompareValue, checkValue);
                }
            }
            else
            {
                // In presence mode Not flips HaveBattleRecord, so a missing key passes when Not is
                // set.
                if (Not)
                {
                    return !BattleHelper.FightContent.HaveBattleRecord(this.Key);
                }
                else
                {
                    return BattleHelper.FightContent.HaveBattleRecord(this.Key);
                }
            }
            return false;
        }
    }
}
