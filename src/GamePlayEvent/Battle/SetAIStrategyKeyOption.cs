/*
 * Assigns AI strategy keys to battle characters through FightContent.AddAIStrategyKey, keyed by
 * config id. With UseSameKey, StrategyKey goes to every non-hero ally in AllAllies and every enemy
 * in AllEnemies. Otherwise, each BindingElements entry applies its own key to the config ids it
 * lists. Those ids are matched against the same two lists, again skipping the hero. The call
 * receives a config id, not a role object, so several roles sharing an id produce repeated calls
 * for that id. Nothing runs outside battle.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GamePlayEvent.ModuleGamePlay;
using Sirenix.OdinInspector;
namespace GamePlayEvent.Battle
{
    [LabelText("AI设置策略标识")]
    [HelpLink("https://mod-guide.example/events#XV1OO")]
    public class SetAIStrategyKeyOption : BaseOption
    {
        [LabelText("使用统一标识")]
        public bool UseSameKey;
        [LabelText("策略标识")]
        [ShowIf("@UseSameKey == true")]
        public string StrategyKey;
        [LabelText("自定义策略标识配置")]
        [ShowIf("@UseSameKey == false")]
        public List<StrategyKeyElement> BindingElements = new List<StrategyKeyElement>();
        /// <summary>
        /// One binding: a single strategy key plus the config ids of the characters it should apply
        /// to.
        /// </summary>
        [LabelText("策略标识配置")]
        public class StrategyKeyElement : MOD_ES3Data
        {
            [LabelText("策略标识")]
            public string StrategyKey;
            [LabelText("绑定角色")]
            [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
            public List<int> CharacterIds = new List<int>();
        }
        public override async Task Run(MOD_Entity_BaseUnit element)
        {
            if (BattleHelper.IsInBattle == false)
            {
                return;
            }
            if (UseSameKey)
            {
                // Each roster is null-checked separately, so a battle with only allies or only
                // enemies still gets keys for the list that exists.
                if (BattleHelper.FightContent.AllAllies != null)
                {
                    for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                    {
                        Game.BattleRole role = BattleHelper.FightContent.AllAllies[i];
                        // The hero is skipped, so only non-hero allies receive the shared key.
                        if(role.IsHero) //排除主角
                        {
                            continue;
                        }
                        BattleHelper.FightContent.AddAIStrategyKey(role.Data.ConfigId, StrategyKey);
                    }
                }
                if (BattleHelper.FightContent.AllEnemies != null)
                {
                    for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                    {
                        Game.BattleNpcRole role = BattleHelper.FightContent.AllEnemies[i];
                        BattleHelper.FightContent.AddAIStrategyKey(role.Data.ConfigId, StrategyKey);
                    }
                }
            }
            else
            {
                // Elements are applied in list order. Example: element A (key x, ids [5]) and
                // element B (key y, ids [5]) call AddAIStrategyKey(5, x) and then
                // AddAIStrategyKey(5, y).
                if (BindingElements.Count > 0)
                {
                    for (int i = 0; i < BindingElements.Count; i++)
                    {
                        StrategyKeyElement element_data = BindingElements[i];
                        // An element with no ids is skipped entirely, and its key is never
                        // registered.
                        if (element_data.CharacterIds.Count > 0)
                        {
                            string key = element_data.StrategyKey;
                            for (int j = 0; j < element_data.CharacterIds.Count; j++)
                            {
                                int config_id = element_data.CharacterIds[j];
                                if (BattleHelper.FightContent.AllAllies != null)
                                {
                                    for (int r = 0; r < BattleHelper.FightContent.AllAllies.Count; r++)
                                    {
                                        Game.BattleRole role = BattleHelper.FightContent.AllAllies[r];
                                        if (role.IsHero) //排除主角
                                        {
                                            continue;
                                        }
                                        // An id missing from both rosters registers nothing. Two
                                        // matching allies with id 7 lead to two calls with id 7.
                                        if (role.Data.ConfigId == config_id)
                                        {
                                            BattleHelper.FightContent.AddAIStrategyKey(role.Data.ConfigId, key);
                                        }
                                    }
                                }
                                if (BattleHelper.FightContent.AllEnemies != null)
                                {
                                    for (int r = 0; r < BattleHelper.FightContent.AllEnemies.Count; r++)
                                    {
                                        Game.BattleNpcRole role = BattleHelper.FightContent.AllEnemies[r];
                                        if (role.Data.ConfigId == config_id)
                                        {
                                            BattleHelper.FightContent.AddAIStrategyKey(role.Data.ConfigId, key);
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
}
