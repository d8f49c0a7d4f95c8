/*
 * Adds to or deletes a record of type Element, keyed by Key, on the running role's map model, as
 * chosen by IsAddRecord. Count and Value appear in the inspector only when adding.
 */
using System.Threading.Tasks;
using GamePlayEvent.Record;
using Game;
using Sirenix.OdinInspector;
namespace MOD
{
    [LabelText("角色记录管理")]
    public class Career_RoleRecordOption : CareerBaseOption
    {
        [LabelText("添加记录")]
        public bool IsAddRecord;
        [LabelText("记录key")]
        public string Key;

        [ShowIf("@IsAddRecord", true)]
        public int Count;
        [ShowIf("@IsAddRecord", true)]
        public float Value;

        public override async Task Run(BattleRole role, params object[] args)
        {
            // A role without a model or map model is skipped silently, and no record is touched.
            if (role == null || role.Model == null || role.Model.MapModel == null)
            {
                return;
            }

            var targetRole = role.Model.MapModel;
            if (IsAddRecord)
            {
                var saveRecord = RecordHelper.SaveRecord(Key, ERecordType.Element, targetRole);
                // The returned record's Value and Count are increased by the configured amounts,
                // not overwritten.
                saveRecord.Value += Value;
                saveRecord.Count += Count;
            }
            else
            {
                RecordHelper.DeleteRecord(Key, ERecordType.Element, targetRole);
            }
        }
    }
}
