/*
 * Plays a sound clip once or in a loop through the audio manager. Playback is skipped when the
 * initiator's model, or its map model, is hidden and AVG mode is off. When StopOnBattleFinish is
 * set during a battle, a looping sound's handle is stored as a key in the fight's loop-effect
 * records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    [Sirenix.OdinInspector.LabelText("播放音效数据")]
    public class PlaySoundData : EffectShowBaseData
    {
        [Sirenix.OdinInspector.LabelText("音效")]
        public AudioClipData AudioClip = new AudioClipData();
        [Sirenix.OdinInspector.LabelText("循环播放")]
        public bool IsLoop = false;
        [Sirenix.OdinInspector.ShowIf("@IsLoop == true")] [Sirenix.OdinInspector.LabelText("战斗结束时停止")]
        public bool StopOnBattleFinish;
        public override async void Play(Game.BattleRole self, List<Game.BattleRole> targets)
        {
            if (self != null && self.Model != null)
            {
                // A null initiator or model skips both visibility checks, so the sound still
                // plays.
                if (!self.Model.gameObject.activeSelf && !AvgPresenterHelper.IsAvgMode) return;
                if (self.Model.MapModel != null && !self.Model.MapModel.gameObject.activeSelf && !AvgPresenterHelper.IsAvgMode) return;
            }
            if (IsLoop)
            {
                uint handle = 0;
                // The callback delivers the looping sound's handle.
                PrefabSingleton<AudioManager>.Instance.PlaySound(AudioClip, true, null,o =>
                {
                    handle = o;
                });
                // The key is read from handle as soon as PlaySound returns, so it holds the
                // delivered value only if the callback has already run by then.
                string key = handle.ToString();
                if (BattleHelper.IsInBattle && StopOnBattleFinish)
                {
                    // Only looping sounds are recorded; one-shot sounds are never added to the
                    // battle's records.
                    BattleHelper.FightContent.BattleLoopEffectRecords.Add(new Game.BattleLoopEffectRecord
                    {
                        AudioKey = key,
                    });
                }
            }
            else
            {
                PrefabSingleton<AudioManager>.Instance.PlaySound(AudioClip, false, null, null);
            }
        }
    }
}
