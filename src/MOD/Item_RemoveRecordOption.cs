/*
 * Item effect that deletes the record stored under RecordKey for the used item, without using
 * source or target.
 */
using Game;
using System.Threading.Tasks;
using UnityEngine;
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("删除记录")]
    public class Item_RemoveRecordOption : ItemBaseOption
    {
        [LabelText("记录Key")] public string RecordKey;

        public override async Task Run(MOD_Dynamic_Item item, BattleRole source, BattleRole target, MOD_Dynamic_Item sourceItem = null)
        {
            RecordHelper.DeleteRecord(RecordKey, item);
        }
    }

}
