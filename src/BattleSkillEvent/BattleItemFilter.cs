/*
 * Narrows a role's list of dynamic items to those that pass every entry in ItemFilter, and stores
 * the survivors in FilterResult. Filter runs the entries in list order as successive passes. Each
 * pass keeps only the previous pass's items that _CheckItemSatisfy accepts, so the entries combine
 * with AND. _CheckItemSatisfy switches on the entry's FilterType to test one property: the item
 * id, its attributes or state, a config or weapon setting, or the item's slot in the source role's
 * weapon list. The entry's Not flag flips the test, but checks that need item.Config or its Weapon
 * fail when those are missing, whichever way Not is set.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using MOD;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace BattleSkillEvent
{
    [LabelText("自身道具筛选器")]
    public class BattleItemFilter : BattleSkillBaseFilter<MOD_Dynamic_Item>
    {
        [LabelText("自身道具筛选列表")]
        public List<SelfItemFilterData> ItemFilter = new List<SelfItemFilterData>();

        /// <summary>
        /// FilterResult is replaced by a new empty list on every call. A null source, a null or
        /// empty input, or a null ItemFilter therefore leaves it empty rather than holding an
        /// earlier result. An empty ItemFilter skips the loop and passes the whole input through.
        /// Example: items A, B and C with entries [weapon type sword, offhand with Not], where A
        /// and C are swords at Weapons index 0 and 1. Pass one keeps A and C, and pass two drops C,
        /// leaving A.
        /// </summary>
        public override void Filter(BattleRole source, List<MOD_Dynamic_Item> filterSource)
        {
            FilterResult = new List<MOD_Dynamic_Item>();
            if (source == null || filterSource == null || filterSource.Count == 0)
            {
                return;
            }

            if (ItemFilter == null)
            {
                return;
            }

            // Works on a copy, so the caller's filterSource list is never changed.
            var tmpRecord = new List<MOD_Dynamic_Item>();
            tmpRecord.AddRange(filterSource);
            var result = new List<MOD_Dynamic_Item>();
            for (var i = 0; i < ItemFilter.Count; i++)
            {
                // result is reused across passes, so it must be emptied before it collects this
                // entry's survivors.
                result.Clear();
                for (var j = 0; j < tmpRecord.Count; j++)
                {
                    if (_CheckItemSatisfy(source, ItemFilter[i], tmpRecord[j]))
                    {
                        result.Add(tmpRecord[j]);
                    }
                }

                // Copies result's contents instead of sharing the list, because result.Clear() on
                // the next pass would otherwise wipe the survivors. Once a pass leaves nothing,
                // later passes loop over an empty list.
                tmpRecord.Clear();
                tmpRecord.AddRange(result);
            }

            FilterResult.AddRange(tmpRecord);
        }

        /// <summary>
        /// Tests one item against one entry. A null entry or null item fails even when Not is set.
        /// A FilterType value with no matching case falls through to the final false.
        /// </summary>
        private bool _CheckItemSatisfy(BattleRole source, SelfItemFilterData filterData, MOD_Dynamic_Item item)
        {
            if (filterData == null || item == null)
            {
                return false;
            }

            var not = filterData.Not;
            switch (filterData.FilterType)
            {
                case EItemFilterType.IdFilter:
                    if (not)
                    {
                        return item.Id != filterData.ItemId;
                    }
                    else
                    {
                        return item.Id == filterData.ItemId;
                    }
                case EItemFilterType.ItemAttrFilter:
                    if (not)
                    {
                        return !item.HaveAttr(filterData.ItemAttr);
                    }
                    else
                    {
                        return item.HaveAttr(filterData.ItemAttr);
                    }
                case EItemFilterType.DamageAttrFilter:
                    if (not)
                    {
                        return !item.HaveWeaponDamageAttr(filterData.DamageAttr);
                    }
                    else
                    {
                        return item.HaveWeaponDamageAttr(filterData.DamageAttr);
                    }
                // Items with no Config or Config.Weapon fail both forms. With Not set, this case
                // keeps weapons of another attack type, not non-weapons.
                case EItemFilterType.AttackTypeFilter:
                    if (not)
                    {
                        return item.Config != null && item.Config.Weapon != null &&
                               item.Config.Weapon.AttackType != filterData.AttackType;
                    }
                    else
                    {
                        return item.Config != null && item.Config.Weapon != null &&
                               item.Config.Weapon.AttackType == filterData.AttackType;
                    }
                // The plain form keeps weapons whose WeaponMaxAttackCount is at least
                // MaxAttackCount, and Not keeps those strictly below it. Example with
                // MaxAttackCount 2: counts 1, 2 and 3 give false, true, true, and with Not they
                // give true, false, false.
                case EItemFilterType.AttackCountFilter:
                    if (not)
                    {
                        return item.Config != null && item.Config.Weapon != null &&
                               item.WeaponMaxAttackCount < filterData.MaxAttackCount;
                    }
                    else
                    {
                        return item.Config != null && item.Config.Weapon != null &&
                               item.WeaponMaxAttackCount >= filterData.MaxAttackCount;
                    }
                case EItemFilterType.InStateFilter:
                    if (not)
                    {
                        return item.InState != filterData.InState;
                    }
                    else
                    {
                        return item.InState == filterData.InState;
                    }
                // WeaponTypes may hold several types, and the plain form passes when any of them
                // equals WeaponType.
                case EItemFilterType.WeaponTypeFilter:
                    if (not)
                    {
                        return item.Config != null && item.Config.Weapon != null &&
                               !item.Config.Weapon.WeaponTypes.Contains(filterData.WeaponType);
                    }
                    else
                    {
                        return item.Config != null && item.Config.Weapon != null &&
                               item.Config.Weapon.WeaponTypes.Contains(filterData.WeaponType);
                    }
                // Only Config is needed here, so non-weapon items can pass.
                case EItemFilterType.ItemTypeFilter:
                    if (not)
                    {
                        return item.Config != null && item.Config.ItemType != filterData.ItemType;
                    }
                    else
                    {
                        return item.Config != null && item.Config.ItemType == filterData.ItemType;
                    }
                // Finds the item by reference in the source role's Data.Weapons and compares its
                // index with 1 when IsOffhandWeapon is set, or with 0 when it is not. An item that
                // is not in the list, or a null or empty list, returns false before Not is read,
                // so Not only chooses among listed weapons. Example: Weapons [X, Y] with
                // IsOffhandWeapon false and Not true gives X false, Y true, and an unlisted Z
                // false.
                case EItemFilterType.MasterOrOffhandWeaponFilter:
                    if (source.Data.Weapons == null || source.Data.Weapons.Count == 0)
                    {
                        return false;
                    }

                    for (var j = 0; j < source.Data.Weapons.Count; j++)
                    {
                        var tmpItem = source.Data.Weapons[j];
                        // The object casts force a reference comparison, so a different item
                        // object with the same id does not match. The first matching slot decides
                        // the result.
                        if (tmpItem != null && (object)item == (object)tmpItem)
                        {
                            if (filterData.IsOffhandWeapon)
                            {
                                if (not)
                                {
                                    return j != 1;
                                }
                                else
                                {
                                    return j == 1;
                                }
                            }
                            else
                            {
                                if (not)
                                {
                                    return j != 0;
                                }
                                else
                                {
                                    return j == 0;
                                }
                            }
                        }
                    }

                    return false;
            }

            return false;
        }

        /// <summary>
        /// One filter criterion. Besides Not, only the field that FilterType selects is read, and
        /// ShowIf hides the other fields in the Odin inspector. Not has no ShowIf, so it shows for
        /// every type.
        /// </summary>
        public class SelfItemFilterData : MOD_ES3Data
        {
            [LabelText("筛选类型")]
            public EItemFilterType FilterType;
            [ShowIf("@FilterType == EItemFilterType.IdFilter")]
            [ValueDropdown("@MODHelper.EditorConfigItemList")]
            [LabelText("道具id")]
            public int ItemId;
            [ShowIf("@FilterType == EItemFilterType.ItemAttrFilter")]
            [LabelText("关键词")]
            public EItemAttr ItemAttr;
            [ShowIf("@FilterType == EItemFilterType.DamageAttrFilter")]
            [LabelText("武器伤害属性")]
            public EDamageAttr DamageAttr;
            [ShowIf("@FilterType == EItemFilterType.AttackTypeFilter")]
            [LabelText("武器攻击类型")]
            public Game.SkillData.EAttackType AttackType;
            [ShowIf("@FilterType == EItemFilterType.AttackCountFilter")]
            [LabelText("武器单回合最大攻击次数")]
            public int MaxAttackCount;
            [ShowIf("@FilterType == EItemFilterType.InStateFilter")]
            [LabelText("道具状态")]
            public EItemInState InState;
            [ShowIf("@FilterType == EItemFilterType.WeaponTypeFilter")]
            [LabelText("武器类型")]
            public EWeaponType WeaponType;
            [ShowIf("@FilterType == EItemFilterType.ItemTypeFilter")]
            [LabelText("关键词")]
            public EItemType ItemType;
            [ShowIf("@FilterType == EItemFilterType.MasterOrOffhandWeaponFilter")]
            [LabelText("副手武器")]
            public bool IsOffhandWeapon;
            [LabelText("取反")]
            public bool Not;
        }

        /// <summary>
        /// Each value selects one case of the switch in _CheckItemSatisfy.
        /// </summary>
        public enum EItemFilterType
        {
            [LabelText("按道具id筛选")]
            IdFilter,
            [LabelText("按道具关键词筛选")]
            ItemAttrFilter,
            [LabelText("按武器伤害属性筛选")]
            DamageAttrFilter,
            [LabelText("按武器攻击类型筛选")]
            AttackTypeFilter,
            [LabelText("按武器单回合最大攻击次数筛选")]
            AttackCountFilter,
            [LabelText("按道具状态筛选")]
            InStateFilter,
            [LabelText("按武器类型筛选")]
            WeaponTypeFilter,
            [LabelText("按道具类型筛选")]
            ItemTypeFilter,
            [LabelText("按主副手武器筛选")]
            MasterOrOffhandWeaponFilter,
        }
    }
}
