/*
 * Trait-specific buff option that changes a role's stats according to the mythical items it
 * carries. OnAction first clears its earlier changes tagged with buff.SourceKey. It then lowers
 * the CurrentSan maximum by 10 per mythical item across bag, weapons and equips, capped at 50. It
 * also raises DEX and POW by 10 per mythical item in the bag only. OnRemove reverts the max-value
 * change and both attribute changes.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("灾祸妄想特质效果(非通用配置)")]
    public class Buff_DisasterDelusionEffectOption : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (target == null || target.Data == null || buff == null)
            {
                return;
            }

            // Clearing first makes each call recompute from the current items instead of stacking
            // on the previous result.
            await OnRemove(buff, target);

            int inBagMythItemCount = target.Data.BagItems.FindAll(o => o.HaveAttr(EItemAttr.Mythical)).Count;
            int inEquipMythItemCount = 0;
            // Empty weapon and equip slots are skipped by the null check.
            inEquipMythItemCount += target.Data.Weapons.FindAll(o => o != null &&o.HaveAttr(EItemAttr.Mythical)).Count;
            inEquipMythItemCount += target.Data.Equips.FindAll(o => o != null &&o.HaveAttr(EItemAttr.Mythical)).Count;
            // For example, 2 bag items and 1 equipped item give reduce 30, while 6 or more items
            // hit the cap of 50.
            var reduce = (inBagMythItemCount + inEquipMythItemCount) * 10;
            if (reduce > 0)
            {
                if (reduce > 50)
                {
                    reduce = 50;
                }
                await target.Data.ChangeMaxValue(true, (-reduce).ToString(), buff.SourceKey,
                    EHeroAttribute.None, GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute.CurrentSan);
            }

            // Equipped items count toward the sanity penalty but not toward the bonus, so 2 bag
            // items give +20 DEX and +20 POW.
            var addValue = inBagMythItemCount * 10;
            if (addValue > 0)
            {
                ChangeAttrData dexData = new ChangeAttrData(EHeroAttribute.DEX, addValue.ToString());
                await target.Data.ChangeAttr(true, dexData, buff.SourceKey, false,false);
                ChangeAttrData powData = new ChangeAttrData(EHeroAttribute.POW, addValue.ToString());;
                await target.Data.ChangeAttr(true, powData, buff.SourceKey, false,false);
            }
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if (target == null || target.Data == null || buff == null)
            {
                return;
            }

            // Each revert is keyed by buff.SourceKey and matches one of the three changes OnAction
            // can make.
            await target.Data.ChangeMaxValue(false, "1", buff.SourceKey, EHeroAttribute.None, GamePlayEvent.EExploreSkill.None, ERoleExtraAttribute.CurrentSan);

            ChangeAttrData dexData = new ChangeAttrData(EHeroAttribute.DEX, "1");
            await target.Data.ChangeAttr(false, dexData, buff.SourceKey, false, false);

            ChangeAttrData powData = new ChangeAttrData(EHeroAttribute.POW, "1");
            await target.Data.ChangeAttr(false, powData, buff.SourceKey, false, false);
        }
    }
}
