namespace BattleSkillEvent
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using MOD;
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
    /// 播放表演序列
    /// </summary>
    [LabelText("播放表演序列")]
    [HelpLink("https://help.example/skill-options#Hg95H")]
    public class PlayEffectShowOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public ETargetType TargetType = ETargetType.SelectTarget;
        
        /// <summary>
        /// 使用通用效果
        /// </summary>
        [LabelText("使用通用效果")]
        public bool UseCommonEffect;
        
        /// <summary>
        /// 效果id
        /// </summary>
        [LabelText("效果id")]
        [ValueDropdown("@MODHelper.EditorCommonBattleEffectShowList")]
        [ShowIf("@UseCommonEffect == true")]
        public int CommonEffectId;
        
        /// <summary>
        /// 表演序列
        /// </summary>
        [LabelText("表演序列")]
        [ShowIf("@UseCommonEffect == false")]
        public EffectShowData EffectShow = new EffectShowData();

        /// <summary>
        /// 不阻塞线程
        /// </summary>
        [LabelText("不阻塞线程")]
        public bool IsUnBlock;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            List<Game.BattleRole> targets = GetTargets(data, TargetType, param, false);
            
            EffectShowData effectShow = null;
            
            if (UseCommonEffect)
            {
                var config =
                    Singleton<ResManager>.Instance.CommonBattleEffectShowList.Find((o) => o.Id == CommonEffectId);

                if (config != null && config.EffectShow != null)
                {
                    effectShow = config.EffectShow;
                }
            }
            else
            {
                if (EffectShow != null)
                {
                    effectShow = EffectShow;
                }
            }

            if (effectShow != null)
            {
                if (IsUnBlock)
                {
                    effectShow.Play(data.Self, targets, null);
                }
                else
                {
                    await effectShow.Play(data.Self, targets, null);
                }
                
            }
        }
    }
}
