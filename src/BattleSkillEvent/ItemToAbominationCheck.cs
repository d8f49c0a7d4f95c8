/*
 * Gathers options from the items selected for the source's current battle skill, keeping only the
 * options configured for the effect's explore skill and dice result. It passes if any gathered
 * option has a CurrentHp entry whose value for the source's data is positive, or removes the
 * configured buff id.
 */
using Game;
using MOD;
using System.Collections.Generic;
using GamePlayEvent;
using Sirenix.OdinInspector;

namespace BattleSkillEvent
{
    [LabelText("对憎恶使用道具检测(非通用检测)")]
    public class ItemToAbominationCheck : BattleSkillBaseCheck
    {
        [LabelText("移除buffId")]
        public int BuffId;
        public override bool IsReach(Game.BattleRole source)
        {
            bool result = false;
            // The effect's dice result and explore skill choose which option lists apply. The
            // chain expects the current behaviour, its battle skill data and its effect item info
            // to be set.
            EDiceResult res = source.CurrentBehaviourData.BattleSkillData.EffectItemInfo.Result;
            EExploreSkill exploreSkill = source.CurrentBehaviourData.BattleSkillData.EffectItemInfo.ExploreSkill;
            List<ItemBaseOption> allOptions = new List<ItemBaseOption>();
            for (int i = 0; i < source.CurrentBehaviourData.BattleSkillData.SelectItems.Count; i++)
            {
                MOD_Dynamic_Item item = source.CurrentBehaviourData.BattleSkillData.SelectItems[i];
                // Every config entry that matches the explore skill contributes, and each adds all
                // result-function entries keyed by the rolled result. Options from several items
                // and entries are therefore merged into one list.
                for (int j = 0; j < item.Config.ConfigData.Count; j++)
                {
                    ItemInfoData selectItem = item.Config.ConfigData[j];
                    if (selectItem.ExploreSkill == exploreSkill)
                    {
                        foreach (var op in selectItem.N_ResultFuncs)
                        {
                            if (op.Key == res)
                            {
                                allOptions.AddRange(op.Value);
                            }
                        }
                    }
                }
            }

            for (int i = 0; i < allOptions.Count; i++)
            {
                var option = allOptions[i];
                if (option is Item_RoleAttrOption itemRoleAttrOption)
                {
                    // Find returns the first CurrentHp entry whose value, evaluated against the
                    // source's data, is above zero. A null return means no such entry.
                    var rev = itemRoleAttrOption.Datas.Find(o =>
                        o.RoleExAttr.Type == ERoleExtraAttribute.CurrentHp && o.RoleExAttr.GetValue(source.Data) > 0);
                    if (rev != null)
                    {
                        return true;
                    }
                }

                if (option is Item_RemoveBuffOption itemRemoveBuffOption)
                {
                    // BuffId is looked up in each remove-buff option's list, and the first hit
                    // ends the search.
                    if (itemRemoveBuffOption.BuffList.Contains(BuffId))
                    {
                        return true;
                    }
                }
            }

            // Reached when no option qualifies, so result still holds its initial false.
            return result;
        }
    }
}
