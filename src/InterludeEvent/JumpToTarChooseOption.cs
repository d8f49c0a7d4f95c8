/*
 * Interlude option that moves the controller's flow to the node whose key is TarKey.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent {
    /// <summary>
    /// 跳转到目标幕间流程节点
    /// </summary>
    [LabelText("跳转到目标幕间流程节点")]
    [HelpLinkAttribute("https://help.example/interlude#gDbL0")]
    public class JumpToTarChooseOption : InterludeBaseOption {
        //跳转的目标节点key
        public string TarKey;

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null) {
            await base.Run(interludeCtrl);

            // Only the controller path jumps; with roleData set nothing happens.
            if (roleData != null) {
                return;
            }

            // A null or empty key leaves the flow where it is.
            if (!string.IsNullOrEmpty(TarKey)) {
                await interludeCtrl.JumpToTarChoose(TarKey);
            }
        }
    }
}
