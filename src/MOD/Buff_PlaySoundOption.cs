/*
 * Plays an audio clip tied to the target's map unit and saves the playback handle under RecordKey,
 * so a stop-sound option using the same key can end it. A positive BreakTime stops the clip itself
 * after that many seconds.
 */
using System;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 播放音效
    /// </summary>
    [LabelText("播放音效")]
    public class Buff_PlaySoundOption : BaseBuffOption
    {
        /// <summary>
        /// 音频 
        /// </summary>
        [LabelText("Sound")]
        public AudioClipData Data;

        /// <summary>
        /// 是否循环
        /// </summary>
        [LabelText("是否循环")]
        public bool IsLoop;

        /// <summary>
        /// 记录
        /// </summary>
        [LabelText("记录")]
        public string RecordKey;

        /// <summary>
        /// Seconds to wait before stopping the clip; zero or less leaves it playing.
        /// </summary>
        public float BreakTime;

        /// <summary>
        /// When false, the sound task is started but not awaited, so the effect list moves on at
        /// once.
        /// </summary>
        [LabelText("阻塞线程")]
        public bool IsNoBlock;

        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (target == null)
            {
                GameHelper.MyDebug($"target 为空");
                return;
            }

            // Targets without a model or map model play nothing.
            if (target.Model != null && target.Model.MapModel != null)
            {
                if (!IsNoBlock)
                {
                    PlaySound(target.Model.MapModel);
                }
                else
                {
                    await PlaySound(target.Model.MapModel);
                }
            }
        }

        public async Task PlaySound(MOD_Entity_BaseUnit element)
        {
            // The record is tied to this map unit, so each unit keeps its own handle under the
            // same key.
            MapRecordValue mapValue = RecordHelper.SaveRecord(RecordKey, GamePlayEvent.Record.ERecordType.Element, element);

            uint handleId = 0;
            // The handle comes back through the callback and is then written into the record.
            PrefabSingleton<AudioManager>.Instance.PlaySound(Data, IsLoop, null, o => { handleId = o; });
            mapValue.Value = handleId;

            // The timed stop happens inside this task, so in non-awaited mode it runs in the
            // background.
            if (BreakTime > 0)
            {
                await new WaitForSeconds(BreakTime);
                PrefabSingleton<AudioManager>.Instance.StopSound(handleId);
            }

            await Task.CompletedTask;
        }
    }
}
