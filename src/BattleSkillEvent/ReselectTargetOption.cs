namespace BattleSkillEvent
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Game;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;
    using UnityEngine.Rendering;
#if UNITY_EDITOR
#endif
    using UnityEngine.SceneManagement;
    using UnityEngine.Serialization;
    using UnityEngine.UI;
    using Sirenix.OdinInspector;

    /// <summary>
    /// 移除技能目标
    /// </summary>
    [LabelText("移除技能目标")]
    [HelpLink("https://help.example/skill-options#RLB6Y")]
    public class ReselectTargetOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 检测条件
        /// </summary>
        [LabelText("检测条件")]
        public List<BattleSkillBaseCheck> Checks = new List<BattleSkillBaseCheck>();
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            var targets = data.Targets;

            for (int i = targets.Count - 1; i >= 0; i--)
            {
                bool reach = true;

                if (Checks != null)
                {
                    for (int j = 0; j < Checks.Count; j++)
                    {
                        var check = Checks[j];
                        if (!check.IsReach(targets[i]))
                        {
                            reach = false;
                            break;
                        }
                    }
                }

                if (!reach)
                {
                    targets.Remove(targets[i]);
                }
            }
        }
    }
}
