/*
 * Assigns AI strategy keys to battle roles by config id through the fight content's
 * AddAIStrategyKey. With UseSameKey, one StrategyKey goes to every non-hero ally and every enemy.
 * Otherwise each configured element binds its own key to its listed character config ids, and only
 * roles in the current fight with those ids receive it. Nothing happens outside battle.
 */
using System.Collections.Generic;
using Game;
using System.Threading.Tasks;
using Game.SkillData;
using Sirenix.OdinInspector;
using GamePlayEvent.Battle;

namespace MOD
{
    [LabelText("改变AI策略组")]
    public class Buff_ChangeAIStrategyOption : BaseBuffOption
    {
        [LabelText("自定义策略组key配置")]
        [ShowIf("@UseSameKey == false")]
        public List<SetAIStrategyKeyOption.StrategyKeyElement> BindingElements = new List<SetAIStrategyKeyOption.StrategyKeyElement>();
        [LabelText("使用统一key")]
        public bool UseSameKey;
        [LabelText("策略组key")]
        [ShowIf("@UseSameKey == true")]
        public string StrategyKey;
        public override async Task OnAction(BuffData buff, BattleRole target, object[] paramArgs = null)
        {
            // FightContent itself is read without a null check once IsInBattle is true, while the
            // ally and enemy lists are each checked for null.
            if (BattleHelper.IsInBattle)
            {
                BattleRole role;
                if (UseSameKey)
                {
                    //角色
                    if (BattleHelper.FightContent.AllAllies != null)
                    {
                        for (int i = 0; i < BattleHelper.FightContent.AllAllies.Count; i++)
                        {
                            role = BattleHelper.FightContent.AllAllies[i];
                            // Heroes among the allies never receive a key; enemies are not
                            // filtered this way.
                            if (!role.IsHero)
                            {
                                // The call is made once per matching role, so two roles sharing a
                                // config id register the same key for that id twice.
                                BattleHelper.FightContent.AddAIStrategyKey(role.Data.ConfigId, StrategyKey);
                            }
                        }
                    }
                    //敌人
                    if (BattleHelper.FightContent.AllEnemies != null)
                    {
                        BattleNpcRole npc;
                        for (int i = 0; i < BattleHelper.FightContent.AllEnemies.Count; i++)
                        {
                            npc = BattleHelper.FightContent.AllEnemies[i];
                            BattleHelper.FightContent.AddAIStrategyKey(npc.Data.ConfigId, StrategyKey);
                        }
                    }
                }
                else
                {
                    if (BindingElements.Count > 0)
                    {
                        for (int a = 0; a < BindingElements.Count; a++)
                        {
                            SetAIStrategyKeyOption.StrategyKeyElement element = BindingElements[a];
                            if (element.CharacterIds.Count > 0)
                            {
                                string key = element.StrategyKey;
                                // For each listed id, every ally and every enemy in the fight is
                                // scanned. An id listed in several elements is given each
                                // element's key in list order, and an id with no matching role
                                // adds nothing.
                                for (int i = 0; i < element.CharacterIds.Count; i++)
                                {
                                    int characterConfigId = element.CharacterIds[i];
                                    //角色
                                    if (BattleHelper.FightContent.AllAllies != null)
                                    {
                                        for (int j = 0; j < BattleHelper.FightContent.AllAllies.Count; j++)
                                        {
                                            role = BattleHelper.FightContent.AllAllies[j];
                                            // An ally must be non-hero and match the id exactly.
                                            if (!role.IsHero && role.Data.ConfigId == characterConfigId)
                                            {
                                                BattleHelper.FightContent.AddAIStrategyKey(role.Data.ConfigId, key);
                                            }
                                        }
                                    }
                                    //敌人
                                    if (BattleHelper.FightContent.AllEnemies != null)
                                    {
                                        BattleNpcRole npc;
                                        for (int j = 0; j < BattleHelper.FightContent.AllEnemies.Count; j++)
                                        {
                                            npc = BattleHelper.FightContent.AllEnemies[j];
                                            if (npc.Data.ConfigId == characterConfigId)
                                            {
                                                BattleHelper.FightContent.AddAIStrategyKey(npc.Data.ConfigId, key);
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
}
