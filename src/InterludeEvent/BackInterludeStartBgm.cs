/*
 * Interlude option that, on the controller path, resets the interlude background music to its
 * starting state.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 幕间BGM重置到开始播放状态
    /// </summary>
    [LabelText("幕间BGM重置")]
    [HelpLinkAttribute("https://help.example/interlude#ZtMnh")]

    public class BackInterludeStartBgm : InterludeBaseOption
    {
        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null) 
        {
            // The per-role path, where roleData is set, does nothing.
            if (roleData != null) {
                return;
            }
            
            interludeCtrl.RestBgmToInterludeStart();
        }
    }
}
