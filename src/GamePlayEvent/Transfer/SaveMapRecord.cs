/*
 * Stores a record entry under the Record key in one of two places, chosen by RecordType. For
 * Element it adds an empty entry to the open map view's record list if the key is missing; for
 * World it saves through RecordHelper with the map hero. Any other record type does nothing.
 */
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.Record;
using LitJson;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

namespace GamePlayEvent.Transfer
{
    [LabelText("地图-存储记录(已过时)")]
    [HelpLink("https://docs.example/guide/options#Ka6qo")]
    public class SaveMapRecord : BaseOption
    {
        [LabelText("记录标识")]
        public string Record;
        [LabelText("记录类型")]
        public ERecordType RecordType = ERecordType.World;

        /// <summary>
        /// 执行指令方法,异步
        /// </summary>
        /// <returns></returns>
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Only Element and World have cases; other ERecordType values fall out of the switch
            // without effect.
            switch (RecordType)
            {
                case ERecordType.Element:
                    // When the map view is closed the Element case returns silently, while an open
                    // panel with no record logs an error.
                    if (!PrefabSingleton<UIMapViewPanel>.Instance.IsOpen)
                    {
                        return;
                    }
                    var data = PrefabSingleton<UIMapViewPanel>.Instance.MapRecord;
                    if (data == null)
                    {
                        Debug.LogError("大地图不存在记录");
                        return;
                    }
                    // Duplicates are avoided: an entry with the same key is left untouched, and
                    // only a missing key gets a new, empty MapRecordValue.
                    var dataGroup = data.Records.Find(o => o.Key == Record);
                    if (dataGroup == null)
                    {
                        MapRecordValue value = new MapRecordValue();
                        value.Key = Record;
                        data.Records.Add(value);
                    }
                    break;
                case ERecordType.World:
                    // The saved key gets a suffix, so Record "door" is stored as "door_MapKey".
                    RecordHelper.SaveRecord(Record + "_MapKey", RecordType, BattleHelper.MapHero);
                    break;
            }
        }
    }
}
