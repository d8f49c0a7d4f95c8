/*
 * Interlude option that inserts the Localization_Dialog segment as centered content and awaits the
 * controller's display task.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 插入幕间内容
    /// </summary>
    [LabelText("插入幕间内容")]
    [HelpLinkAttribute("https://help.example/interlude#Akdcx")]

    public class ShowCenterDialogOption : InterludeBaseOption
    {
        //屏幕中间的说明
        public MOD.InterludeSegmentData Localization_Dialog = new MOD.InterludeSegmentData();

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            // Nothing is shown on the per-role path, where roleData is set.
            if (roleData != null) {
                return;
            }
            //中间插入
            await interludeCtrl.ShowContentDisplay(Localization_Dialog);
        }
    }
}
