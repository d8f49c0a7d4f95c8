/*
 * Branch option that evaluates its conditions and runs either the success or the failure option
 * list through BattleHelper.TriggerOpts. Conditions are joined with AND, and checking stops at the
 * first failure. TarCheckList is used when it has entries, and the legacy CheckList only when
 * TarCheckList is null or empty. With no conditions at all, the success list runs.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;


namespace InterludeEvent
{
    /// <summary>
    /// 判断检测
    /// </summary>
    [LabelText("判断检测")]
    [HelpLinkAttribute("https://help.example/interlude#MGKWT")]

    public class CheckOption : InterludeBaseOption
    {
        /// <summary>
        /// Always false, so the legacy CheckList stays hidden in the inspector while Run can still
        /// read it.
        /// </summary>
        public bool CheckShowOldCheckList()
        {
            return false;
        }


        /// <summary>
        /// 暂时弃用这个决策器
        /// </summary>
        [ShowIf("CheckShowOldCheckList")]
        public List<IInterludeBranchCheck> CheckList = new List<IInterludeBranchCheck>();


        /// <summary>
        /// 检定条件
        /// </summary>
        [LabelText("检定列表")]
        public List<BaseCheck> TarCheckList = new List<BaseCheck>();

        //命中后的选项
        [LabelText("成功事件")]
        public List<InterludeBaseOption> OptionSucList = new List<InterludeBaseOption>();

        [LabelText("失败事件")]
        public List<InterludeBaseOption> OptionFailList = new List<InterludeBaseOption>();
        
        public override async System.Threading.Tasks.Task Run(InterludeControl interludeCtrl, HeroRoleData roleData = null) {
            await base.Run(interludeCtrl);
            
            bool realReach = true;
            // Each check gets the same controller and roleData, so role-based checks see the
            // passed role when one is given.
            if (TarCheckList != null && TarCheckList.Count > 0) {
                for (var i = 0; i < TarCheckList.Count; i++) {
                    if (!TarCheckList[i].IsReach(interludeCtrl, roleData)) {
                        realReach = false;
                        break;
                    }
                }
            } else if (CheckList != null && CheckList.Count > 0) {
                for (var i = 0; i < CheckList.Count; i++) {
                    if (!CheckList[i].IsReach(interludeCtrl, roleData)) {
                        realReach = false;
                        break;
                    }
                }
            } else {
                realReach = true;
            }

            if (realReach) {
                await BattleHelper.TriggerOpts(OptionSucList, interludeCtrl, roleData);
            } else {
                await BattleHelper.TriggerOpts(OptionFailList, interludeCtrl, roleData);
            }
        }
    }
}
