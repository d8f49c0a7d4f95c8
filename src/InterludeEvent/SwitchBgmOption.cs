/*
 * Interlude option that hands the Sound clip to the controller as the new interlude background
 * music.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 切换幕间BGM
    /// </summary>
    [LabelText("切换幕间BGM")]
    [HelpLinkAttribute("https://help.example/interlude#RY84f")]
    public class SwitchBgmOption : InterludeBaseOption
    {

        [LabelText("背景音乐")]
        public AudioClipData Sound = new AudioClipData();

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null) 
        {
            // Only the controller path switches music, and a null Sound switches nothing.
            if (roleData != null) {
                return;
            }
            if (Sound != null) {
                interludeCtrl.SwitchInterludeBgm(Sound);
            }
        }
    }
}
