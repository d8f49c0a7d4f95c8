/*
 * Applies a thrown item's effect with the dice result set on this option. It acts only in battle,
 * for an item skill with exactly one chosen item and an EffectItemInfo already set. If the item
 * has a throw config with PlayThrowAnim on, it plays the throw animations first, then calls
 * Trigger on the effect info for the caster and targets.
 */
using MOD;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("触发投掷道具效果")]
    [HelpLink("https://docs.example/battle-skill-options#woSZm")]
    public class TriggerThrowItemEffect : BattleSkillBaseOption
    {
        [LabelText("投掷结果")]
        public EDiceResult Result;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if(data == null || !BattleHelper.IsInBattle) return;
            //1. 使用道具
            if (data.BattleSkillData != null && data.BattleSkillData.IsItemSkill &&
                data.BattleSkillData.SelectItems != null && data.BattleSkillData.SelectItems.Count == 1)
            {
                MOD_Dynamic_Item useItem = data.BattleSkillData.SelectItems[0];
                if (data.BattleSkillData.EffectItemInfo != null)
                {
                    if (useItem.Config.ThrowConfigData != null)
                    {
                        ThrowItemInfoData throwConfigData = useItem.Config.ThrowConfigData;
                        if (throwConfigData.PlayThrowAnim)
                        {
                            // Each animation plays only when its name is set. The model animation
                            // is started without waiting, while the sprite animation is awaited,
                            // so Trigger begins after the sprite animation returns.
                            if (!string.IsNullOrEmpty(throwConfigData.ThrowAnimtorName))
                            {
                                data.Self.Model.PlayModelAnim(throwConfigData.ThrowAnimtorName, 0f);
                            }

                            if (!string.IsNullOrEmpty(throwConfigData.ThrowSpriteAnimName))
                            {
                                await data.Self.Model.PlaySpriteAnim(throwConfigData.ThrowSpriteAnimName, true);
                            }
                        }
                    }

                    // Trigger runs even when the item has no throw config or PlayThrowAnim is off.
                    // Only the animations are skipped.
                    await data.BattleSkillData.EffectItemInfo.Trigger(Result, useItem, data.Self, data.Targets);
                }
            }
        }
    }
}
