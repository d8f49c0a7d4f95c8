/*
 * Adds or removes a named battle record on the current fight and does nothing outside battle; the
 * buff and target arguments are not used.
 */
using Game;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("战斗记录管理")]
    public class Buff_BattleRecordOption : BaseBuffOption
    {
        [LabelText("添加记录")] public bool IsAddRecord;
        [LabelText("记录key")] public string Key;
        [ShowIf("@IsAddRecord", true)] public int Count;
        [ShowIf("@IsAddRecord", true)] public float Value;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (!BattleHelper.IsInBattle)
                return;
            if (this.IsAddRecord)
            {
                // Count and Value are only passed when adding; removal goes by Key alone.
                BattleHelper.FightContent.AddBattleRecord(Key,Count,Value);
            }
            else
            {
                BattleHelper.FightContent.RemoveBattleRecord(Key);
            }
        }
    }
}
