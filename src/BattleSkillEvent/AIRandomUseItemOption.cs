/*
 * Lets a role's AI pick and use items at random as a battle skill effect, repeating a pick, target
 * and use cycle SelectCount times. Each round asks the AI to choose an item and reads the choice
 * back from data.BattleSkillData. It narrows allies plus current-wave enemies through that item's
 * target filter and has the AI choose targets into data.Targets. It then shows the HUD notice and
 * applies the item. Nothing runs outside battle or when the caster has no AI.
 */
using UnityEngine;
using Game;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD.AI;

namespace BattleSkillEvent
{
    [LabelText("AI随机使用道具")]
    [HelpLink("https://help.example/battle-skill-options#q6LAA")]
    public class AIRandomUseItemOption : BattleSkillBaseOption
    {
        [LabelText("使用数量")]
        public int SelectCount = 1;
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null || BattleHelper.IsInBattle == false)
            {
                return;
            }
            if(data.Self != null && data.Self.Data != null && data.Self.Data.AI != null)
            {
                // The same request, flagged as a random item usage, is reused on every round of
                // the loop.
                NpcActionData npcActionData = new NpcActionData();
                npcActionData.IsItemUsage = true;
                npcActionData.RandomUseItem = true;
                // A SelectCount of zero or less skips the loop entirely.
                for (int i = 0; i < this.SelectCount; i++)
                {
                    await data.Self.Data.AI.AutoSelectItem(npcActionData);

                    // The choice is read from SelectItems; a null or empty list only logs a debug
                    // message, and the round ends without using anything.
                    bool haveItem = data.BattleSkillData != null && data.BattleSkillData.SelectItems != null && data.BattleSkillData.SelectItems.Count > 0;
                    List<BattleRole> list = new List<BattleRole>();
                    list.AddRange(BattleHelper.FightContent.Allies);
                    list.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                    if (!haveItem)
                    {
                        GameHelper.MyDebug("AI未选取到合适的道具", 5);
                    }
                    else
                    {
                        // The filter runs only when the item defines at least one role filter; its
                        // FilterResult then replaces the full candidate list.
                        if (data.BattleSkillData != null && data.BattleSkillData.EffectItemInfo != null &&
                           data.BattleSkillData.EffectItemInfo.TargetFilter != null && data.BattleSkillData.EffectItemInfo.TargetFilter.RoleFilter.Count > 0)
                        {
                            data.BattleSkillData.EffectItemInfo.TargetFilter.Filter(data.Self, list);
                            list = data.BattleSkillData.EffectItemInfo.TargetFilter.FilterResult;
                        }
                        // Targets are cleared first so picks from an earlier round do not carry
                        // over.
                        data.Targets.Clear();
                        // The random-selection flag is raised only around this one call and
                        // lowered straight after, so later AI decisions run without it.
                        data.Self.Data.AI.RandomSelectSkillAndTargets = true;
                        data.Self.Data.AI.AutoSelectTarget(list, new RolePreferSelectData());
                        data.Self.Data.AI.RandomSelectSkillAndTargets = false;
                        if (data.TargetCount > 0)
                        {
                            if (data.Self.Model != null && data.Self.Model.Hud != null)
                            {
                                await data.Self.Model.Hud.ShowItemUsageInfo(data.BattleSkillData.SelectItems);
                            }

                            // The item is applied only when exactly one item was selected; with
                            // several, only the HUD notice is shown.
                            if (data.BattleSkillData.SelectItems.Count == 1 && data.BattleSkillData.EffectItemInfo != null)
                            {
                                await data.BattleSkillData.EffectItemInfo.Use(data.BattleSkillData.SelectItems[0], data.Self, data.Targets);
                            }
                        }
                    }
                }
            
            }
        }
    }
}
