/*
 * Writes a value into a hall record chosen by key and scope, then notifies the map content when a
 * world record was involved. RecordHelper returns the record entry. The Result mode then decides
 * whether its value is left alone, set to a constant, drawn from a list with a guaranteed final
 * value, or set to the current game time.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent.Record;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityWeld;

namespace GamePlayEvent.Hall
{
    /// <summary>
    /// 保存大厅记录
    /// </summary>
    public class SaveHallRecord:BaseOption
    {
        public enum EResult
        {
            None,
            Constant,
            Random,
            GameTime
        }


        public ERecordType RecordType = ERecordType.World;

        [ShowIf("@RecordType==ERecordType.Element")]
        [LabelText("标识")] public string ElementKey;

        [ShowIf("@RecordType==ERecordType.World")] 
        [LabelText("索引")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords")]
        public string WorldKey;

        public EResult Result;

        [ShowIf("@Result== EResult.Constant")]
        public int Value;

        [ShowIf("@Result== EResult.Random")]
        [LabelText("保底次数")]
        public int RecordCount;

        [ShowIf("@Result== EResult.Random")] 
        [LabelText("最终值")]
        public int FinalFixedValue;

        [ShowIf("@Result== EResult.Random")]
        public List<int> RandomList = new();

        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            MapRecordValue mapRecordValue = null;
            // Element records use ElementKey; every other record type uses WorldKey.
            if (RecordType ==ERecordType.Element)
            {
                mapRecordValue = RecordHelper.SaveHallRecord(ElementKey, RecordType, element);
            }
            else
            {
                mapRecordValue = RecordHelper.SaveHallRecord(WorldKey, RecordType, element);
            }
            if (mapRecordValue != null)
            {
                switch (Result)
                {
                    case EResult.None:
                        break;
                    case EResult.Constant:
                        mapRecordValue.Value = Value;
                        break;
                    case EResult.Random:
                        // Count grows on every Random run and is never reset here, so once
                        // RecordCount is reached every later run also stores FinalFixedValue. For
                        // example, with RecordCount 3, runs one and two draw from RandomList and
                        // runs three onward store FinalFixedValue. A RecordCount of 0 turns the
                        // guarantee off.
                        mapRecordValue.Count++;
                        if (RecordCount != 0 && mapRecordValue.Count >= RecordCount)
                        {
                            mapRecordValue.Value = FinalFixedValue;
                            break;
                        }
                        mapRecordValue.Value = RandomList[BattleHelper.RandomRange(0, RandomList.Count)];
                        break;
                    case EResult.GameTime:
                        mapRecordValue.Value = BattleHelper.Record.GameTime;
                        break;
                }
            }
            // Only world records trigger OnRecordChange, and this runs even when no record entry
            // was returned.
            if (RecordType == ERecordType.World)
            {
                await BattleHelper.MapContent.OnRecordChange();
            }
        }
    }
}
