/*
 * Turns the items selected for the skill into buff layers on each target, then consumes those
 * items. Layers come from the items' charging counts. Items are consumed only while the first
 * target is handled, and the selection list is emptied at the end.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("点亮周围特效(非通用效果)")]
    public class LightUpSurroundEffectOption : BattleSkillBaseOption
    {
        [LabelText("buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int BuffId;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            List<MOD_Dynamic_Item> items = data.BattleSkillData.SelectItems;
            if (items == null || items.Count == 0)
            {
                return;
            }
            // The usage info is shown on the acting role's HUD before any buff is applied.
            await data.Self.Model.Hud.ShowItemUsageInfo(items);
            for (int i = 0; i < data.Targets.Count;  i++)
            {
                BattleRole target = data.Targets[i];
                    
                // An item with ChargingCount 0 counts as one charge. Example: counts 0, 3 and 0
                // give 1 + 3 + 1 = 5, which halves to 2.5 and rounds up to 3 layers.
                int charging = 0;
                items.ForEach(o =>
                {
                    int num = 0;
                    if (o.Config.ChargingCount == 0)
                    {
                        num = 1;
                    }
                    else
                    {
                        num = o.Config.ChargingCount;
                    }
                    charging += num;
                });
                double percentXlayerCeil = charging / 2.0f;
                int layer = (int)Math.Ceiling(percentXlayerCeil);
                // Consumption sits inside this check, so the items are not consumed if the first
                // target gets no layers.
                if (layer != 0)
                {
                    await BuffHelper.AddBuff(target, target, BuffId);
                    BuffData buffData = BuffHelper.GetBuff(target, BuffId);
                    if (buffData != null)
                    {
                        await buffData.ChangeLayer(target, layer);
                    }
                    // Items are consumed once, while handling the first target, so extra targets
                    // do not consume the same items again.
                    for (int j =0; i == 0 && j < items.Count; j++)
                    {
                        MOD_Dynamic_Item item = items[j];
                        // An item with a charge count loses that many charges, and an item without
                        // one is removed from the acting role.
                        if (item.ChargeCount != 0 )
                        {   
                           await item.ConsumeItem(data.Self, item.ChargeCount);
                        }
                        else
                        {
                           await data.Self.Data.RemoveItem(item.Id);
                        }
                    }
                }
            }
            
            // Clears the skill's own SelectItems list, so the selection is empty afterwards.
            items.Clear();
        }
    }
}
