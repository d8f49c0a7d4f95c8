/*
 * Trait-specific buff option that trades POW for STR and DEX according to the mythical items a
 * role has equipped. OnAction removes its earlier changes tagged with buff.SourceKey and counts
 * mythical weapons and equips. It then applies -5 POW, +5 STR and +5 DEX per item. OnRemove
 * reverts all three changes. Bag items are not counted.
 */
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("强直自遂特质效果（非通用效果）")]
    public class Buff_FortitudeTraitEffectOption : BaseBuffOption
    {
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (buff == null || target == null)
            {
                return;
            }

            // Removing first keeps repeated calls from stacking, so the result always reflects the
            // current equipment.
            await OnRemove(buff, target);
            int inEquipMythItemCount = 0;
            // Empty weapon and equip slots are skipped by the null check.
            inEquipMythItemCount += target.Data.Weapons.FindAll(o => o != null && o.HaveAttr(EItemAttr.Mythical)).Count;
            inEquipMythItemCount += target.Data.Equips.FindAll(o => o != null && o.HaveAttr(EItemAttr.Mythical)).Count;
            // For example, 3 equipped mythical items give POW -15 plus STR and DEX +15 each. With
            // no such items, no change is applied.
            var reducePow = inEquipMythItemCount * (-5);
            if (reducePow < 0)
            {
                ChangeAttrData powData = new ChangeAttrData(EHeroAttribute.POW, reducePow.ToString());
                await target.Data.ChangeAttr(true, powData, buff.SourceKey, false,false);
            }

            var addValue = inEquipMythItemCount * 5;
            if (addValue > 0)
            {
                ChangeAttrData strData = new ChangeAttrData(EHeroAttribute.STR, addValue.ToString());;
                await target.Data.ChangeAttr(true, strData, buff.SourceKey, false,false);
                ChangeAttrData dexData = new ChangeAttrData(EHeroAttribute.DEX, addValue.ToString());
                await target.Data.ChangeAttr(true, dexData, buff.SourceKey, false,false);
            }
        }

        public override async Task OnRemove(BuffData buff, Game.BattleRole target)
        {
            if (buff == null || target == null)
            {
                return;
            }

            ChangeAttrData powData = new ChangeAttrData(EHeroAttribute.POW, "1");
            await target.Data.ChangeAttr(false, powData, buff.SourceKey, false, false);
            ChangeAttrData strData = new ChangeAttrData(EHeroAttribute.STR, "1");;
            await target.Data.ChangeAttr(false, strData, buff.SourceKey, false, false);
            ChangeAttrData dexData = new ChangeAttrData(EHeroAttribute.DEX, "1");
            await target.Data.ChangeAttr(false, dexData, buff.SourceKey, false, false);
        }
    }
}
