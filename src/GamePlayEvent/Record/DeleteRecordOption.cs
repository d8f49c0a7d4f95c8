/*
 * Deletes one record chosen by an element key or, for World records, by a dropdown index or a
 * custom key. After any World deletion it awaits the map content's record-change notice.
 */
namespace GamePlayEvent.Record
{
    using Sirenix.Serialization;
    using Sirenix.OdinInspector;
    using Game;
    using System.Threading.Tasks;
    using UnityEngine;

    [LabelText("删除记录"), HelpLink("https://docs.example/mod-options#evg7q")]
    public class DeleteRecordOption : BaseOption
    {
        [LabelText("数据类型")]
        public ERecordType RecordType = ERecordType.World;
        [LabelText("标识"), ShowIf("@RecordType==ERecordType.Element")]
        public string ElementKey;
        /// <summary>
        /// Switches the editor between the WorldKey dropdown and the free-text CustomWorldKey; Run
        /// reads the same flag to pick the key.
        /// </summary>
        [LabelText("使用自定义标识"), ShowIf("@RecordType == ERecordType.World")]
        public bool UseCustomWorldKey = false;
        [LabelText("索引"), ValueDropdown("@CreatorHelper.ModuleEditorInfo.ChaptRecords"), ShowIf("@RecordType==ERecordType.World && UseCustomWorldKey != true")]
        public string WorldKey;
        [LabelText("自定义标识"), ShowIf("@RecordType==ERecordType.World && UseCustomWorldKey == true")]
        public string CustomWorldKey;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (RecordType == ERecordType.Element)
            {
                RecordHelper.DeleteRecord(ElementKey, RecordType, element);
            }
            else
            {
                // WorldKey is deleted here when the custom key is off, and deleted again below when no custom
                // key is used.
                if (!UseCustomWorldKey)
                    RecordHelper.DeleteRecord(WorldKey, RecordType, element);


                // The custom key is used only when it is enabled and non-empty. An enabled but
                // empty custom key falls back to deleting WorldKey.
                if (UseCustomWorldKey && !string.IsNullOrEmpty(CustomWorldKey))
                {
                    RecordHelper.DeleteRecord(CustomWorldKey, RecordType, element);
                }
                else
                {
                    RecordHelper.DeleteRecord(WorldKey, RecordType, element);
                }

            }

            // Element deletions skip the map content notification; only World ones trigger it.
            if (RecordType == ERecordType.World)
            {
                await BattleHelper.MapContent.OnRecordChange();
            }
        }
    }
}
