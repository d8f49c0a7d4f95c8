/*
 * Interlude option that plays the clip in Sound through the audio manager on the controller path.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 播放幕间音效
    /// </summary>
    [LabelText("播放幕间音效")]
    [HelpLinkAttribute("https://help.example/interlude#z4VvR")]

    public class PlayAudioOption : InterludeBaseOption
    {
        [LabelText("音效")]
        public AudioClipData Sound = new AudioClipData();

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null) 
        {
            // Ignored on the per-role path, and a null Sound also plays nothing.
            if (roleData != null) {
                return;
            }
            if (Sound != null) {
                PrefabSingleton<AudioManager>.Instance.PlaySound(Sound);
            }
        }
    }
}
