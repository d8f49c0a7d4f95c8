/*
 * Runs a list of conditions against the buff and its arguments, then runs the success or failure
 * options in order with the same target and arguments. With SatisfyAny set, one passing condition
 * counts as success; otherwise the decision follows the helper's all-conditions rule. Removal is
 * passed down to both branches, whichever of them ran.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// 检测效果
    /// 判断是否满足条件，并执行对应列表
    /// </summary>

    [LabelText("检测效果")]
    public class Buff_CheckOption : BaseBuffOption
    {
        /// <summary>
        /// 检测列表
        /// </summary>
        [LabelText("检测列表")]
        public List<BaseBuffCheck> CheckList = new List<BaseBuffCheck>();

        /// <summary>
        /// 满足任意条件即算通过
        /// </summary>
        [LabelText("满足任意条件即算通过")]
        public bool SatisfyAny;

        /// <summary>
        /// 成功分支
        /// </summary>
        [LabelText("成功分支")]
        public List<BaseBuffOption> SuccessList = new List<BaseBuffOption>();

        /// <summary>
        /// 失败分支
        /// </summary>
        [LabelText("失败分支")]
        public List<BaseBuffOption> FailList = new List<BaseBuffOption>();

        /// <summary>
        /// A null condition list skips both branches entirely, and an empty list leaves the result
        /// to TriggerChecks.
        /// </summary>
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            if (CheckList != null)
            {
                // Nested options are fired with trigger type None, so the branch runs whatever the
                // trigger of the outer buff was.
                if (!BattleHelper.TriggerChecks(CheckList, buff, SatisfyAny, paramArgs))
                {
                    if (FailList != null)
                        await BattleHelper.TriggerOpts(FailList, buff, target, EBuffTriggerType.None, paramArgs);
                }
                else
                {
                    if (SuccessList != null)
                        await BattleHelper.TriggerOpts(SuccessList, buff, target, EBuffTriggerType.None, paramArgs);
                }
            }
        }

        /// <summary>
        /// Both lists are removed in order and null entries are skipped, so any state set by either
        /// branch is undone.
        /// </summary>
        public override async Task OnRemove(BuffData buff, BattleRole target)
        {
            if (SuccessList != null && SuccessList.Count > 0)
            {
                for (int i = 0; i < SuccessList.Count; ++i)
                {
                    if (SuccessList[i] != null)
                        await SuccessList[i].OnRemove(buff, target);
                }
            }
            
            if (FailList != null && FailList.Count > 0)
            {
                for (int i = 0; i < FailList.Count; ++i)
                {
                    if (FailList[i] != null)
                        await FailList[i].OnRemove(buff, target);
                }
            }
        }
    }
}
