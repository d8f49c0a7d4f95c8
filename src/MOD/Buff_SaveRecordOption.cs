/*
 * Keeps a buff record keyed by RecordKey and the buff, and either stores the current battle round
 * in it or adds Count and Value to its totals. An empty key, a null buff, or round mode outside
 * battle ends the call before any record is loaded or created.
 */
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;


namespace MOD
{
    /// <summary>
    /// 存储buff记录
    /// </summary>
    [LabelText("存储buff记录")]
    public class Buff_SaveRecordOption : BaseBuffOption
    {
        [LabelText("记录Key")]public string RecordKey;
        [LabelText("存储当前战斗回合数")]public bool SaveCurrentBattleRound;
        [LabelText("记录次数")]
        [ShowIf("@SaveCurrentBattleRound == false")]
        public int Count;
        [LabelText("记录值")]
        [ShowIf("@SaveCurrentBattleRound == false")]
        public float Value;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (string.IsNullOrEmpty(RecordKey) || buff == null)
                return;
            if (SaveCurrentBattleRound && !BattleHelper.IsInBattle)
                return;
            // Creates the record on first use; later calls update it.
            var record = RecordHelper.LoadRecord(RecordKey, buff);
            if (record == null)
            {
                record = RecordHelper.SaveRecord(RecordKey, buff);                
            }

            if (SaveCurrentBattleRound)
            {
                // Stores the current round number in the count, overwriting it.
                record.Count = BattleHelper.FightContent.Round;
            }
            else
            {
                // Each call adds to both fields; for example, Count 1 and Value 0.5 raise the
                // totals by 3 and 1.5 over three calls.
                record.Count += Count;
                record.Value += Value;
            }
        }
    }
}
