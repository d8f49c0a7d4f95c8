/*
 * Deletes several records in one step, in two variants. The first runs on Run and deletes through
 * RecordHelper.DeleteRecord. The second runs on Enter and deletes through DeleteHallRecord. Both
 * pick ElementKeys or WorldKeys by RecordType, delete each key in list order, and notify the map
 * content after World deletions.
 */
namespace GamePlayEvent.Record
{
    using System.Collections.Generic;
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    using UnityEngine;

    [LabelText("删除多项记录"), HelpLink("https://docs.example/mod-options#KYRr0")]
    public class DeleteMutiRecordOption : BaseOption
    {
        [LabelText("数据类型")]
        public ERecordType RecordType = ERecordType.World;
        /// <summary>
        /// The editor shows this list only for Element records and WorldKeys only for World
        /// records, but both are kept in the data.
        /// </summary>
        [LabelText("标识"), ShowIf("@RecordType==ERecordType.Element")]
        public List<string> ElementKeys = new List<string>();
        [LabelText("索引"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords"), ShowIf("@RecordType==ERecordType.World")]
        public List<string> WorldKeys = new List<string>();

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Any RecordType other than Element falls to the WorldKeys list, so the list that is
            // filled must match the chosen type.
            if (RecordType == ERecordType.Element)
            {
                foreach (var item in ElementKeys)
                {
                    RecordHelper.DeleteRecord(item, RecordType, element);
                }
            }
            else
            {
                foreach (var item in WorldKeys)
                {
                    RecordHelper.DeleteRecord(item, RecordType, element);
                }

            }
            // Only World deletions notify the map content; Element deletions finish without that
            // call.
            if (RecordType == ERecordType.World)
            {
                await BattleHelper.MapContent.OnRecordChange();
            }
        }
    }

    [LabelText("大厅-删除多项记录"), HelpLink("https://docs.example/mod-options#CjSaV")]
    public class DeleteMutiHallRecordOption : BaseOption
    {
        [LabelText("数据类型")]
        public ERecordType RecordType = ERecordType.World;
        [LabelText("标识"), ShowIf("@RecordType==ERecordType.Element")]
        public List<string> ElementKeys = new List<string>();
        [LabelText("索引"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords"), ShowIf("@RecordType==ERecordType.World")]
        public List<string> WorldKeys = new List<string>();

        /// <summary>
        /// Overrides Enter rather than Run. The isBlock argument is accepted but not read here.
        /// </summary>
        public override async Task Enter(MOD_Entity_BaseUnit element, bool isBlock = false)
        {
            if (RecordType == ERecordType.Element)
            {
                foreach (var item in ElementKeys)
                {
                    // Each key goes through the hall delete path rather than the in-run one.
                    RecordHelper.DeleteHallRecord(item, RecordType, element);
                }
            }
            else
            {
                foreach (var item in WorldKeys)
                {
                    RecordHelper.DeleteHallRecord(item, RecordType, element);
                }

            }
            // The hall variant also awaits the map content's record-change notice after World
            // deletions.
            if (RecordType == ERecordType.World)
            {
                await BattleHelper.MapContent.OnRecordChange();
            }
        }
    }
}
