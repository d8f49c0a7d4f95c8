/*
 * Interlude option that finishes the current interlude through the controller.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 幕间直接通关
    /// </summary>
    [LabelText("幕间通关")]
    [HelpLinkAttribute("https://help.example/interlude#YNaZp")]

    public class InterludeCompleteOption : InterludeBaseOption
    {
        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            // Skipped on the per-role path, where roleData is set.
            if (roleData != null) {
                return;
            }
            //直接完成这个幕间
            interludeCtrl.InterludeComplete();
        }
    }
}
