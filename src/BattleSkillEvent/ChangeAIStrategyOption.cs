namespace BattleSkillEvent
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using GamePlayEvent.Battle;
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
    /// 改变AI策略组
    /// </summary>
    [LabelText("改变AI策略组")]
    [HelpLink("https://help.example/skill-options#VCdNf")]
    public class ChangeAIStrategyOption : BattleSkillBaseOption
    {
        /// <summary>
        /// 使用统一key
        /// </summary>
        [LabelText("使用统一key")]
        public bool UseSameKey;
        
        /// <summary>
        /// 策略组key
        /// </summary>
        [LabelText("策略组key")]
        [ShowIf("@UseSameKey == true")]
        public string StrategyKey;
        
        /// <summary>
        /// 自定义策略组key配置
        /// </summary>
        [LabelText("自定义策略组key配置")]
        [ShowIf("@UseSameKey == false")]
        public List<SetAIStrategyKeyOption.StrategyKeyElement> BindingElements = new List<SetAIStrategyKeyOption.StrategyKeyElement>();
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (!BattleHelper.IsInBattle)
                return;

            if (UseSameKey)
            {
                if (BattleHelper.FightContent.AllAllies != null)
                {
                    for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                    {
                        var ally = BattleHelper.FightContent.AllAllies[i];

                        if (ally.IsHero)
                            continue;

                        BattleHelper.FightContent.AddAIStrategyKey(ally.Data.ConfigId, StrategyKey);
                    }
                }

                if (BattleHelper.FightContent.AllEnemies != null)
                {
                    for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                    {
                        var enemy = BattleHelper.FightContent.AllEnemies[i];
                        BattleHelper.FightContent.AddAIStrategyKey(enemy.Data.ConfigId, StrategyKey);
                    }
                }
            }
            else
            {
                if (BindingElements.Count > 0)
                {
                    for (int i = 0; i < BindingElements.Count; i++)
                    {
                        var element = BindingElements[i];

                        if (element.CharacterIds.Count > 0)
                        {
                            var key = element.StrategyKey;

                            for (int j = 0; j < element.CharacterIds.Count; j++)
                            {
                                var id = element.CharacterIds[j];
                                
                                if (BattleHelper.FightContent.AllAllies != null)
                                {
                                    for (int k = 0; k < BattleHelper.FightContent.AllAllies.Count; k++)
                                    {
                                        var ally = BattleHelper.FightContent.AllAllies[k];

                                        if (ally.IsHero)
                                            continue;

                                        if (ally.Data.ConfigId != id)
                                            continue;

                                        BattleHelper.FightContent.AddAIStrategyKey(ally.Data.ConfigId, key);
                                    }
                                }

                                if (BattleHelper.FightContent.AllEnemies != null)
                                {
                                    for (int k = 0; k < BattleHelper.FightContent.AllEnemies.Count; k++)
                                    {
                                        var enemy = BattleHelper.FightContent.AllEnemies[k];
                                        
                                        if (enemy.Data.ConfigId != id)
                                            continue;
                                        
                                        BattleHelper.FightContent.AddAIStrategyKey(enemy.Data.ConfigId, key);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
