namespace BattleSkillEvent
{
    using System;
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
    /// 条件效果
    /// </summary>
    [LabelText("条件效果")]
    [HelpLink("https://help.example/skill-options#rA5nx")]
    public class CheckOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 检测条件
        /// </summary>
        [LabelText("检测条件")]
        public BattleSkillBaseCheck Check;

        /// <summary>
        /// 成功效果
        /// </summary>
        [LabelText("成功效果")]
        public List<BattleSkillBaseOption> Opts;

        /// <summary>
        /// 失败效果
        /// </summary>
        [LabelText("失败效果")]
        public List<BattleSkillBaseOption> FailOpts;
        
        /// <summary>
        /// 检查目标类型
        /// </summary>
        [LabelText("检查目标类型")]
        public ETargetType TargetType;
        
        /// <summary>
        /// 任一目标通过即可
        /// </summary>
        [LabelText("任一目标通过即可")]
        public bool AnyReach;
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (this.Check == null || Opts == null)
                return;

            List<Game.BattleRole> targets = GetTargets(data, TargetType, param, false);

            bool reach = false;

            if (AnyReach)
            {
                for (int i = 0; i < targets.Count; i++)
                {
                    var tmpTarget = targets[i];
                    
                    if (Check.IsReach(tmpTarget))
                    {
                        reach = true;
                        break;
                    }
                }
            }
            else
            {
                reach = true;
                
                for (int i = 0; i < targets.Count; i++)
                {
                    var tmpTarget = targets[i];
                    
                    if (!Check.IsReach(tmpTarget))
                    {
                        reach = false;
                        break;
                    }
                }
            }

            if (reach)
            {
                if (Opts != null)
                {
                    for (int i = 0; i < Opts.Count; i++)
                    {
                        await Opts[i].Run(data, param);
                    }
                }
            }
            else
            {
                if (FailOpts != null)
                {
                    for (int i = 0; i < FailOpts.Count; i++)
                    {
                        await FailOpts[i].Run(data, param);
                    }
                }
            }
        }
        public override async Task OnClear(BattleActiveBehaviorData data)
        {
            if (Opts != null && Opts.Count > 0)
            {
                for (int i = 0; i < Opts.Count; i++)
                {
                    await Opts[i].OnClear(data);
                }
            }
            if (FailOpts != null && FailOpts.Count > 0)
            {
                for (int i = 0; i < FailOpts.Count; i++)
                {
                    await FailOpts[i].OnClear(data);
                }
            }
        }
    }
}
