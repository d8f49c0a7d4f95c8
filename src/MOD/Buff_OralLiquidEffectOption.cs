/*
 * Saves the target's luck into a map record and sets luck to Luck. With IsLoad, it reads a saved
 * record back into luck instead. So one configured use saves and a later one restores through the
 * same RecordKey. Nothing happens without a target, a RecordKey or the target's map model.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using GamePlayEvent.Record;

namespace MOD
{
    [LabelText("福灵口服液效果")]
    public class Buff_OralLiquidEffectOption : BaseBuffOption
    {
        [LabelText("幸运值")]
        public int Luck = 0;
        [LabelText("记录key")]
        public string RecordKey;
        [LabelText("是否读取记录")]
        public bool IsLoad = false;

        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (target == null || string.IsNullOrEmpty(RecordKey)) return;

            if (target.Model != null && target.Model.MapModel != null)
            {
                if (IsLoad)
                {
                    var record = RecordHelper.LoadRecord(RecordKey, ERecordType.Element, target.Model.MapModel);
                    if (record != null)
                    {
                        int luck = (int)record.Value;
                        target.Data.Luck.Assign(luck);
                    }
                }else
                {
                    // The current luck is stored before Assign overwrites it. Reversing these two
                    // steps would save the new value instead.
                    var record = RecordHelper.SaveRecord(RecordKey, ERecordType.Element, target.Model.MapModel);
                    record.Value = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                    
                    target.Data.Luck.Assign(Luck);
                }
            }
        }
    }
}
