/*
 * Plays a sound effect and stores its handle in a record under RecordKey, so a later stop option
 * can end it. Nothing plays while plot speed-up is on. A non-looping sound is stopped after
 * BreakTime seconds, or, when BreakTime is 0 or less, after the finish time the audio manager
 * reports. A looping sound is not stopped here.
 */
using GamePlayEvent.Record;
using Sirenix.OdinInspector;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace GamePlayEvent.Explore
{
    /// <summary>
    /// 播放音效
    /// </summary>
    [LabelText("播放音效")]
    [HelpLink(@"https://docs.example/guide/events#wgVJE")]
    public class PlaySoundOption : BaseOption
    {
        /// <summary>
        /// 音效
        /// </summary>
        [LabelText("音效")]
        public AudioClipData Data = new AudioClipData { AudioReference = new AudioResourceReference { ReferenceType = EAudioReferenceType.Sound } };
        /// <summary>
        /// 循环播放
        /// </summary>
        [LabelText("循环播放")]
        public bool IsLoop;
        /// <summary>
        /// 播放持续时间
        /// </summary>
        [LabelText("持续时间(0为自动关闭)")]
        [ShowIf("@IsLoop==false")]
        public float BreakTime;
        /// <summary>
        /// 记录
        /// </summary>
        [LabelText("音效记录值")]
        public string RecordKey;
        /// <summary>
        /// 阻塞线程
        /// </summary>
        [LabelText("阻塞线程")]
        public bool IsNoBlock = false;
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            // Speed-up skips everything, including saving the record, so a stop option with the
            // same key finds nothing from this run.
            if (Singleton<GamePlayStateManager>.Instance.IsPlotSpeedUp)
            {
                return;
            }
            // With IsNoBlock false the task is started but not awaited, so Run returns while the
            // sound plays; with it true, Run waits until PlaySound ends.
            if (IsNoBlock == false)
            {
                PlaySound(element);
            }
            else
            {
                await PlaySound(element);
            }
        }
        public async Task PlaySound(MOD_Entity_BaseUnit element)
        {
            MapRecordValue record = RecordHelper.SaveRecord(RecordKey, ERecordType.Element, element);
            uint hanleId = 0;
            float finishTime = 0;
            // The handle callback writes the handle into record.Value, where StopSoundOption later
            // reads it back as a uint.
            PrefabSingleton<AudioManager>.Instance.PlaySound(Data, IsLoop, (float r) => { finishTime = r; }, (uint o) => { hanleId = o; record.Value = hanleId; });
            if (IsLoop == false)
            {
                if (BreakTime > 0)
                {
                    await new WaitForSeconds(BreakTime);
                }
                else
                {
                    // finishTime starts at 0 and holds whatever the duration callback has set by
                    // this point.
                    await new WaitForSeconds(finishTime);
                }
                PrefabSingleton<AudioManager>.Instance.StopSound(hanleId);
            }
        }
    }
}
