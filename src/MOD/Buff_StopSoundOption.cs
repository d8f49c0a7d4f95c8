/*
 * Stops a sound whose handle a play-sound option saved under the same record key on this target's
 * map unit.
 */
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace MOD
{
    /// <summary>
    /// 中止音效
    /// </summary>
    [LabelText("中止音效")]
    public class Buff_StopSoundOption : BaseBuffOption
    {
        /// <summary>
        /// 记录
        /// </summary>
        [LabelText("记录")]
        public string RecordKey;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // The lookup is scoped to this target's map unit, so it must be the same unit that
            // played the sound.
            var recordValue = RecordHelper.LoadRecord(RecordKey,GamePlayEvent.Record.ERecordType.Element,(MOD_Entity_BaseUnit)target.Model.MapModel);
            if (recordValue == null)
                return;
            // The stored value is cast back to the uint handle saved at play time.
            PrefabSingleton<AudioManager>.Instance.StopSound((uint)recordValue.Value);
        }
    }
}
