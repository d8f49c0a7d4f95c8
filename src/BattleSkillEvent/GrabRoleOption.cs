namespace BattleSkillEvent
{
    using System;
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
    /// 抓取目标
    /// </summary>
    [LabelText("抓取目标")]
    [HelpLink("https://help.example/skill-options#w4JE0")]
    public class GrabRoleOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;

        /// <summary>
        /// 忽略角色tag限制
        /// </summary>
        [LabelText("忽略角色tag限制")]
        public bool IgnoreRoleTag;
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data.Targets != null && data.Targets.Count == 1)
            {
                await BattleHelper.FightContent.GrabRole(data.Self, data.Targets[0], IgnoreRoleTag);
            }
        }
    }
}
