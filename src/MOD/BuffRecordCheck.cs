/*
 * Decides whether a buff meets a condition based on the records it holds under Key. In one mode it
 * compares a stored record's count against either a fixed value or the current battle round. In
 * the other mode it only tests whether a record with that key exists, and Not can invert that
 * test. A null buff always fails.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("检查buff记录")]
    public class BuffRecordCheck : BaseBuffCheck
    {
        [LabelText("记录key")]
        public string Key = null;
        [LabelText("检查记录次数")]
        public bool IsCompareValue = false;
        [ShowIf("@IsCompareValue == true")]
        [LabelText("对比类型")]
        public ECompareType CompareType = ECompareType.Less;
        [ShowIf("@IsCompareValue == true && CompareWithBattleRound == false")]
        [LabelText("对比值")]
        public int CompareValue = 0;
        [ShowIf("@IsCompareValue == true")]
        [LabelText("与当前战斗回合数对比")]
        public bool CompareWithBattleRound = false;
        [ShowIf("@IsCompareValue == false")]
        [LabelText("取反")]
        public bool Not = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if(null == buff)
            {
                return false;
            }
            if(IsCompareValue)
            {
                int compareValue = CompareValue;
                // Outside battle no round is read, so the fixed CompareValue stays in use even
                // when CompareWithBattleRound is set.
                if (CompareWithBattleRound && BattleHelper.IsInBattle)
                {
                    compareValue = BattleHelper.FightContent.Round;
                }
                var record = RecordHelper.LoadRecord(Key, buff);
                // When no record exists under Key, the compare branch falls through to false
                // whatever CompareType is.
                if (null != record)
                {
                    int curCount = record.Count;
                    // The configured or round value is passed before the record's count.
                    return BattleHelper.CheckCompareResult(CompareType, compareValue, curCount);
                }
            }
            else
            {
                // Not is consulted only when IsCompareValue is off, where a missing record counts
                // as success.
                if(Not)
                {
                    return buff.BuffRecords.Find(o => o.Key == Key) == null;
                }
                else
                {
                    return buff.BuffRecords.Find(o => o.Key == Key) != null;
                }
            }
            return false;
        }
    }
}
