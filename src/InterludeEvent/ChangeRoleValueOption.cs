/*
 * Interlude option that applies each attribute change in ChangeList in list order, awaiting one
 * before starting the next, either through the controller or on a given role.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace InterludeEvent
{
    /// <summary>
    /// 修改幕间人物属性
    /// </summary>
    [LabelText("修改幕间人物属性")]
    [HelpLinkAttribute("https://help.example/interlude#XQyZ0")]

    public class ChangeRoleValueOption : InterludeBaseOption
    {
        public List<MOD.ChangeAttrData> ChangeList = new List<MOD.ChangeAttrData>();

        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null)
        {
            await base.Run(interludeCtrl);
            // A null or empty list does nothing.
            if (ChangeList == null || ChangeList.Count == 0) {
                return;
            }

            if (roleData == null) {
                for (var i = 0; i < ChangeList.Count; i++) {
                    var item = ChangeList[i];
                    await interludeCtrl.ChangeRoleAttr(item);
                }
            } else {
                for (var i = 0; i < ChangeList.Count; i++) {
                    var item = ChangeList[i];
                    // The per-role path passes this option's BaseKey along with every change.
                    await roleData.ChangeAttr(true, item, BaseKey);
                }
            }
        }
    }
}
