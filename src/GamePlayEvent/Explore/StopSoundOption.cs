/*
 * Stops the sound whose handle PlaySoundOption saved under RecordKey for this element; if no
 * record is found, nothing happens.
 */
using GamePlayEvent.Record;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent.Explore
{
    /// <summary>
    /// 中止音效
    /// </summary>
    [LabelText("中止音效")]
    [HelpLink(@"https://docs.example/guide/events#qBgUZ")]
    public class StopSoundOption : BaseOption
    {
        [LabelText("记录")]
        public string RecordKey;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            MapRecordValue record = RecordHelper.LoadRecord(RecordKey, ERecordType.Element, element);
            if (record == null)
            {
                return;
            }
            // record.Value is cast back to the uint sound handle.
            PrefabSingleton<AudioManager>.Instance.StopSound((uint)record.Value);
        }
    }
}
