/*
 * Starts the item-choice step for a skill. For a non-hero with an AI, it only copies
 * ItemFilterList into the AI's own filter list. Otherwise it takes the caster's current items
 * minus thrown ones and runs each filter on a fresh copy of them. It joins the matches into one
 * candidate list and builds one ItemSelectData per filter. It opens the item usage panel with
 * these, then waits frame by frame until the panel closes. The panel's finish callback acts only
 * when the number of selected elements equals the number of filters. It then stores the chosen
 * items on the current skill and tells the battle panel the choice is done.
 */
using MOD;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace BattleSkillEvent
{
    [LabelText("打开道具使用选择界面")]
    [HelpLink("https://docs.example/battle-skill-options#YZyMg")]
    public class OpenItemSelectOption : BattleSkillBaseOption
    {
        [LabelText("物品类型")]
        public EItemType ItemType;

        [LabelText("战斗技能消耗")]
        public bool IsSkillConsume;

        [LabelText("只选择不消耗")]
        public bool IsNoCost;

        /// <summary>
        /// 道具选取配置
        /// </summary>
        [LabelText("道具选取配置")]
        public List<ItemFilterData> ItemFilterList = new List<ItemFilterData>();

        /// <summary>
        ///   道具选择配置
        /// </summary>
        [LabelText("道具选择配置")]
        public class ItemFilterData : MOD_ES3Data
        {
            /// <summary>
            ///   道具筛选类型
            /// </summary>
            [LabelText("道具筛选类型")]
            public EItemFilterType FilterType;

            /// <summary>
            ///   道具目标类型
            /// </summary>
            [ShowIf("@FilterType == EItemFilterType.TargetSelect", true)]
            [LabelText("目标类型列表")]
            public List<ETargetSelect> TargetSelectList;

            /// <summary>
            ///   额外伤害属性
            /// </summary>
            [ShowIf("@FilterType == EItemFilterType.DamageAttr", true)]
            [LabelText("额外伤害属性")]
            public EDamageAttr DamageAttr;
        }

        /// <summary>
        /// 道具过滤类型
        /// </summary>
        public enum EItemFilterType
        {
            /// <summary>
            /// 目标类型
            /// </summary>
            [LabelText("目标类型")] TargetSelect = 0,

            /// <summary>
            /// 额外伤害属性
            /// </summary>
            [LabelText("额外伤害属性")] DamageAttr = 1
        }

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            // A null or empty filter list ends the run here, so neither the AI path nor the panel
            // is used.
            if (data == null || ItemFilterList == null || ItemFilterList.Count <= 0) return;

            //1. 目标选择道具过滤
            if (!data.Self.IsHero && data.Self.Data.AI != null)
            {
                if (data.Self.Data.AI.ItemFilterList != null)
                {
                    // The AI's list is cleared before copying, so filters from an earlier run do
                    // not build up.
                    data.Self.Data.AI.ItemFilterList.Clear();
                    data.Self.Data.AI.ItemFilterList.AddRange(ItemFilterList);
                }
            }
            else
            {
                List<MOD_Dynamic_Item> items = data.Self.GetCurrentAllItem();
                // Walking backwards means a removal never shifts an item that has not been visited
                // yet.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    MOD_Dynamic_Item item = items[i];
                    if (item.IsThrown)
                    {
                        items.Remove(item);
                    }
                }

                List<MOD_Dynamic_Item> filterItems = new List<MOD_Dynamic_Item>();
                List<ItemSelectData> filtreData = new List<ItemSelectData>();

                for (int i = 0; i < ItemFilterList.Count; i++)
                {
                    // Each filter starts again from all remaining items, so filters don't use up
                    // each other's matches. An item matched by two filters is added to filterItems
                    // twice.
                    List<MOD_Dynamic_Item> candidateItems = new List<MOD_Dynamic_Item>();
                    candidateItems.AddRange(items);
                    ItemFilterData itemFilter = ItemFilterList[i];
                    List<MOD_Dynamic_Item> singleItem = _GetItemsByType(itemFilter, candidateItems);
                    candidateItems.Clear();
                    candidateItems.AddRange(singleItem);
                    if (candidateItems.Count > 0)
                    {
                        filterItems.AddRange(candidateItems);
                    }

                    // One entry is added per filter, even when that filter matched nothing, so
                    // filtreData always has as many entries as ItemFilterList.
                    ItemSelectData itemSelectData = new ItemSelectData();

                    switch (itemFilter.FilterType)
                    {
                        case EItemFilterType.TargetSelect:
                            itemSelectData.Targets = new List<ETargetSelect>();
                            itemSelectData.Targets.AddRange(itemFilter.TargetSelectList);
                            break;
                        case EItemFilterType.DamageAttr:
                            itemSelectData.DamageAttr = itemFilter.DamageAttr;
                            break;
                    }

                    filtreData.Add(itemSelectData);
                }

                // For example, with two filters the panel must report two selected elements before
                // the finish callback does anything.
                int needSelectCount = filtreData.Count;

                // The local function captures data and the count, and receives the chosen effect
                // index from the panel.
                void OnFinish(int o) => _OnFinishItemSelect(data, needSelectCount, o);

                if (ItemType != EItemType.None)
                {
                    // None means no narrowing by item type. Otherwise it is applied after all
                    // filters, to the joined list.
                    filterItems = filterItems.Where(o => o.Config.ItemType == ItemType).ToList();
                }

                // IsSkillConsume and IsNoCost are passed straight to the panel.
                await PrefabSingleton<UIItemUsagePanel>.Instance.Open(filterItems, filtreData, OnFinish, true, IsSkillConsume, false, IsNoCost);
                PrefabSingleton<UIBattlePanel>.Instance.SetBackButtonLayer(99);
                // The panel shows the name key of the skill the caster is running now.
                PrefabSingleton<UIItemUsagePanel>.Instance.ShowItemSelectInfoInBattle(data.Self.CurrentBehaviourData.BattleSkillData.NameKey);
                // Run only returns once the panel has closed, so whatever follows this option
                // waits for the choice, checking once per frame.
                while (PrefabSingleton<UIItemUsagePanel>.Instance.IsOpen)
                {
                    await new WaitForEndOfFrame();
                }
            }
        }

        /// <summary>
        /// 道具过滤
        /// </summary>
        private List<MOD_Dynamic_Item> _GetItemsByType(ItemFilterData filterData, List<MOD_Dynamic_Item> toFilter)
        {
            // A null filter gives back an empty list.
            List<MOD_Dynamic_Item> ret = new List<MOD_Dynamic_Item>();
            if (filterData != null)
            {
                switch (filterData.FilterType)
                {
                    case EItemFilterType.TargetSelect:
                        // An in-bag item qualifies when any of its entries that is not limited to
                        // Explore has a TargetSelect in the list. The first such entry is enough.
                        // With targets [A, B] and an item whose entries cover both, the Contains
                        // check keeps the item to a single copy.
                        for (int i = 0; i < filterData.TargetSelectList.Count; i++)
                        {
                            ETargetSelect select = filterData.TargetSelectList[i];
                            for (int j = 0; j < toFilter.Count; j++)
                            {
                                MOD_Dynamic_Item item = toFilter[j];
                                if (item.InState == EItemInState.InBag)
                                {
                                    for (int k = 0; k < item.Config.ConfigData.Count; k++)
                                    {
                                        MOD.ItemInfoData data = item.Config.ConfigData[k];
                                        if (data.LimitType != ItemInfoData.EUseLimit.Explore)
                                        {
                                            if (data.TargetSelect == select)
                                            {
                                                if (!ret.Contains(item))
                                                {
                                                    ret.Add(item);
                                                }

                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        break;
                    case EItemFilterType.DamageAttr:
                        //武器或道具的包含伤害属性
                        for (int i = 0; i < toFilter.Count; i++)
                        {
                            MOD_Dynamic_Item item = toFilter[i];
                            if (item.InState == EItemInState.InBag)
                            {
                                if (item.HaveItemUsageDamageAttr(filterData.DamageAttr) ||
                                    item.HaveWeaponDamageAttr(filterData.DamageAttr))
                                {
                                    if (!ret.Contains(item))
                                    {
                                        ret.Add(item);
                                    }
                                }
                            }
                        }

                        break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 道具选择完成
        /// </summary>
        private void _OnFinishItemSelect(BattleActiveBehaviorData data, int needSelectCount, int seletEffectIndex)
        {
            // If the count differs, the callback does nothing at all: no sound, no stored
            // selection and no call to the battle panel.
            if (PrefabSingleton<UIItemUsagePanel>.Instance.SelectElements.Count == needSelectCount)
            {
                PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                List<MOD_Dynamic_Item> select = new List<MOD_Dynamic_Item>();
                for (int i = 0; i < PrefabSingleton<UIItemUsagePanel>.Instance.SelectElements.Count; i++)
                {
                    // Items are taken in the order of the panel's selected elements.
                    select.Add(PrefabSingleton<UIItemUsagePanel>.Instance.SelectElements[i].ItemData);
                }

                if (data.Self.CurrentBehaviourData.BattleSkillData != null)
                {
                    // The selection is stored only for item skills or use-item skills, but the
                    // battle panel is told the choice is done either way.
                    if (data.Self.CurrentBehaviourData.BattleSkillData.IsItemSkill ||
                        data.Self.CurrentBehaviourData.BattleSkillData.IsUseItem)
                    {
                        data.Self.CurrentBehaviourData.BattleSkillData.AddSelectItem(select);
                    }
                }

                // The panel gets the whole filter list and the effect index the callback received.
                PrefabSingleton<UIBattlePanel>.Instance.OnSelectItemFinish(ItemFilterList, seletEffectIndex,
                    false, false);
            }
        }
    }
}
