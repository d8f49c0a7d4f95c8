/*
 * Item effect that writes a value into a record under RecordKey. The record is kept on the user's
 * map model, the target's map model, or the item itself. The value depends on Result: a fixed
 * number, a random pick with a guaranteed final value after enough uses, the current game time, or
 * a running total.
 */
using Game;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("存储记录")]
    public class Item_SaveRecordOption : ItemBaseOption
    {
        public enum EResult
        {
            None,//无
            Constant,
            Random,
            GameTime,
            Counter,
        }

        [LabelText("记录Key")] public string RecordKey;
        /// <summary>
        /// The inspector shows at most one of these two flags. SaveToSelf is checked first, and
        /// with neither set the record is kept on the item.
        /// </summary>
        [ShowIf("@SaveToTarget == false"),LabelText("保存到使用者身上")] public bool SaveToSelf;//保存到使用者身上
        [ShowIf("@SaveToSelf == false"),LabelText("保存到目标身上")] public bool SaveToTarget;//保存到目标身上
        [LabelText("记录类型")] public EResult Result;

        [ShowIf("@Result== EResult.Constant||Result== EResult.Counter")] public int Value = 0;

        [ShowIf("@Result== EResult.Random")] public List<int> RandomList = new List<int>();
        [LabelText("保底次数"), ShowIf("@Result== EResult.Random")] public int RecordCount = 0;
        [LabelText("最终值"), ShowIf("@Result== EResult.Random")] public int FinalFixedValue = 0;

        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            MapRecordValue record = null;
            if (SaveToSelf)
            {
                if(source != null && source.Model!=null && source.Model.MapModel != null)
                    record = RecordHelper.SaveRecord(RecordKey, GamePlayEvent.Record.ERecordType.Element, source.Model.MapModel);
            }
            else
            {
                if (SaveToTarget)
                {
                    if (target != null && target.Model != null && target.Model.MapModel != null)
                        record = RecordHelper.SaveRecord(RecordKey, GamePlayEvent.Record.ERecordType.Element, target.Model.MapModel);
                }
                else
                {
                    record = RecordHelper.SaveRecord(RecordKey, item);
                }
            }
            
            // A missing role or map model leaves record null, so nothing is written. Result None
            // also writes nothing.
            if (record != null)
            {
                switch (Result)
                {
                    case EResult.Constant:
                        record.Value = Value;
                        break;
                    case EResult.Random:
                        // The use count is raised before the check. For a record starting at Count
                        // 0 with RecordCount 3, the first two uses draw from RandomList and the
                        // third and later uses get FinalFixedValue. A RecordCount of 0 always
                        // draws.
                        record.Count += 1;
                        if(RecordCount != 0 && record.Count >= RecordCount)
                        {
                            record.Value = FinalFixedValue;
                        }
                        else
                        {
                            record.Value = RandomList[BattleHelper.RandomRange(0, RandomList.Count)];
                        }
                        break;
                    case EResult.GameTime:
                        record.Value = BattleHelper.Record.GameTime;
                        break;
                    case EResult.Counter:
                        // Counter adds Value to what the record already holds, so Value 2 over
                        // three uses of a record starting at 0 gives 6.
                        record.Value += Value;
                        break;
                }
            }
        }


    }

}
