/*
 * Carries out the items chosen earlier for an item skill or a skill that uses items. First the
 * caster's HUD shows the chosen items. Then either the stored EffectItemInfo is applied to a
 * single chosen item, or the custom Effects run and each chosen item is used up once.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("触发使用道具效果")]
    [HelpLink("https://docs.example/battle-skill-options#v3Kpg")]
    public class TriggerSelectItemEffect : BattleSkillBaseOption
    {
        [LabelText("使用道具效果")]
        public bool UseItemEffect;

        /// <summary>
        /// 自定义效果
        /// </summary>
        [ShowIf("@UseItemEffect == false", true)]
        [LabelText("自定义效果")]
        public List<BattleSkillBaseOption> Effects = new List<BattleSkillBaseOption>();

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // Only item skills or skills that use items, with a selection, do anything here.
            if (data == null) return;
            //1. 使用道具
            if (data.BattleSkillData != null && (data.BattleSkillData.IsItemSkill || data.BattleSkillData.IsUseItem) && data.BattleSkillData.SelectItems != null)
            {
                //1.1 展示使用道具界面
                if (data.Self.Model != null && data.Self.Model.Hud != null)
                {
                    // This is awaited, so the effects below start only after the HUD display
                    // returns. Without a model or HUD the effects still run.
                    await data.Self.Model.Hud.ShowItemUsageInfo(data.BattleSkillData.SelectItems);
                }

                //1.2 目标直接触发使用道具效果
                if (UseItemEffect)
                {
                    // The item's own effect needs exactly one chosen item and an EffectItemInfo
                    // set earlier. Otherwise this branch does nothing. This branch makes no
                    // ConsumeItem call itself.
                    if (data.BattleSkillData.SelectItems.Count == 1)
                    {
                        if (data.BattleSkillData.EffectItemInfo != null)
                        {
                            await data.BattleSkillData.EffectItemInfo.Use(data.BattleSkillData.SelectItems[0],
                                data.Self, data.Targets, true);
                        }
                    }
                }
                //1.3 使用非道具效果
                else if (Effects != null && Effects.Count > 0)
                {
                    // All custom effects finish before anything is consumed. If Effects is empty,
                    // no item is consumed.
                    for (int i = 0; i < Effects.Count; i++)
                    {
                        await Effects[i].Run(data, param);
                    }

                    //消耗道具数量
                    for (int i = 0; i < data.BattleSkillData.SelectItems.Count; i++)
                    {
                        // Each chosen item loses one, so with two chosen items there are two
                        // ConsumeItem calls of 1 each.
                        await data.BattleSkillData.SelectItems[i].ConsumeItem(data.Self, 1);
                    }
                }
            }
        }
    }
}
