/*
 * Records a key for shop progress, in a place chosen by RecordType. Element adds a MapRecordValue
 * with the Record key to the open shop's ShopUnitRecord. World saves the key, with a _ShopKey
 * suffix, through RecordHelper against the map hero. Other record types do nothing.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Game;
using Sirenix.OdinInspector;

namespace GamePlayEvent
{
    /// <summary>
    /// 商店进度保存
    /// </summary>
    [LabelText("商店保存记录")]
    [HelpLink("https://docs.example/mod-commands#TQBNi")]
    public class SaveShopRecord : BaseOption
    {
        [LabelText("记录类型")] public Record.ERecordType RecordType = GamePlayEvent.Record.ERecordType.World;

        [LabelText("记录值")] public string Record;

        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            switch (this.RecordType)
            {
                case GamePlayEvent.Record.ERecordType.Element:
                {
                    // Element records need the shop to be open, because they are stored on the
                    // panel's ShopUnitRecord.
                    if (!PrefabSingleton<UIShopPanel>.Instance.IsOpen)
                    {
                        return;
                    }

                    var unitData = PrefabSingleton<UIShopPanel>.Instance.ShopUnitRecord;
                    // Looking up by Key keeps duplicates out. A second run with the same Record
                    // finds the existing entry and adds nothing.
                    MapRecordValue recordValue = unitData.Records.Find(o => o.Key == Record);
                    if (recordValue == null)
                    {
                        recordValue = new MapRecordValue() { Key = this.Record, };
                        unitData.Records.Add(recordValue);
                    }
                    break;
                }
                case GamePlayEvent.Record.ERecordType.World:
                {
                    // The suffix keeps shop records apart from other records; for example, a
                    // Record of door is saved as door_ShopKey.
                    RecordHelper.SaveRecord(this.Record + "_ShopKey", this.RecordType, BattleHelper.MapHero);
                    break;
                }
                default:
                    break;
            }
        }
    }
}
