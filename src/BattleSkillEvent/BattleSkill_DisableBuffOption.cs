namespace BattleSkillEvent
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Game;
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
    /// 令buff失效
    /// </summary>
    [LabelText("令buff失效")]
    [HelpLink("https://help.example/skill-options#nJMVZ")]
    public class BattleSkill_DisableBuffOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 目标类型
        /// </summary>
        [LabelText("目标类型")]
        public ETargetType TargetType;
        
        /// <summary>
        /// 失效buff配置
        /// </summary>
        [LabelText("失效buff配置")]
        public List<DisableBuffElementData> Datas = new List<DisableBuffElementData>();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            string sourceKey = "";

            if (data.BattleSkillData != null)
            {
                sourceKey = data.BattleSkillData.SourceKey;
            }
            else if(data.MagicData != null)
            {
                sourceKey = data.MagicData.SourceKey;
            }

            var targets = GetTargets(data, TargetType, param, false);
            
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];

                if (target != null && target.Data != null && target.Data.DisableBuffsData != null)
                {
                    target.Data.DisableBuffsData.Add(sourceKey, Datas);

                    for (int j = 0; j < Datas.Count; j++)
                    {
                        var disableData = Datas[j];
                        var sameBuff = BuffHelper.GetBuff(target, disableData.Id);

                        if (sameBuff != null)
                        {
                            await sameBuff.TriggerBuffDisableEffect();

                            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_Role.BuffChange,
                                target, false, sameBuff.Id, false, sameBuff.CurLayer);
                        }
                    }
                }
            }
        }
    }
}
