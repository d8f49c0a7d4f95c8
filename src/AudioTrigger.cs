/*
 * Chooses and plays a room's background music. The first condition-based override whose checks
 * pass wins; otherwise the default clip plays. The chosen reference is copied into the module data
 * when a world and module data exist.
 */
using System.Collections.Generic;
using GamePlayEvent;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

/// <summary>
/// 背景音乐触发器
/// </summary>
[LabelText("背景音乐触发器")]
[OnStateUpdate("@$property.State.Expanded = true")]
public class AudioTrigger : MOD_ES3Data
{
    /// <summary>
    /// 播放当前背景音乐
    /// </summary>
    public void PlayBgm()
    {
        // Overrides are tested in list order against the map hero. The first passing entry ends
        // the method even if its Audio is null, so in that case the default is not played.
        if (AudioTriggers!=null)
        {
            for (int i = 0; i < AudioTriggers.Count; i++)
            {
                if (BattleHelper.TriggerChecks(AudioTriggers[i].Checks, BattleHelper.MapHero))
                {
                    if (AudioTriggers[i].Audio != null )
                    {
                        // The fade, with argument 1, starts only when this clip differs from the
                        // current BGM. The reference is cloned into the module data either way.
                        if (!ResourceLibraryHelper.CheckAudioEqual(PrefabSingleton<AudioManager>.Instance.CurrentBgm,AudioTriggers[i].Audio.AudioReference))
                        {
                            PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(AudioTriggers[i].Audio, 1);
                        }
                        if (BattleHelper.World!=null&&BattleHelper.ModuleData!=null)
                        {
                            BattleHelper.ModuleData.BGMReference = GameHelper.Clone(AudioTriggers[i].Audio.AudioReference);
                        }
         
                    }
                    return;
                }
            }
        }
        // If no override matches and there is no default, the music is left as it is.
        if (DefaultAudio==null)
        {
            return;
        }
        //播放默认的背景音乐
        if (!ResourceLibraryHelper.CheckAudioEqual(PrefabSingleton<AudioManager>.Instance.CurrentBgm,DefaultAudio.AudioReference))
        {
            // For the default clip, the module data is updated only when the track actually
            // changes.
            PrefabSingleton<AudioManager>.Instance.SetBgmFadeInOut(DefaultAudio, 1);
            if (BattleHelper.World!=null&&BattleHelper.ModuleData!=null)
            {
                BattleHelper.ModuleData.BGMReference = GameHelper.Clone(DefaultAudio.AudioReference);
            }
        }  
    }
    
    /// <summary>
    /// 背景音乐
    /// </summary>
    [LabelText("默认背景音乐")]
    public AudioClipData DefaultAudio = new AudioClipData()
    {
        AudioReference = new AudioResourceReference()
        {
            ReferenceType = EAudioReferenceType.Bgm,
        }
    };
    
    
    [LabelText("条件触发重载")]
    public List<RoomAudioTriggerData> AudioTriggers = new List<RoomAudioTriggerData>();
    
}
