/*
 * Interlude option that saves RecordKey as an interlude record through the controller.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 存储幕间记录
    /// </summary>
    [LabelText("存储幕间记录")]
    [HelpLinkAttribute("https://help.example/interlude#ScVGe")]

    public class SaveRecordOption : InterludeBaseOption
    {
        public string RecordKey;

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            await base.Run(interludeCtrl);

            // Skipped when roleData is set; RecordKey is passed on as is, even when empty.
            if (roleData != null) {
                return;
            }
            
            interludeCtrl.SaveInterludeRecord(RecordKey);
        }
    }
}
