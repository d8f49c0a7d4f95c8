/*
 * Defines map tag behaviours that run when a tag fires on a unit. The item tag collects every bag
 * item that matches a configured response entry and opens the item storage panel with those
 * matches. After the panel call returns, it finds the chosen item's entry, removes or consumes the
 * item unless it is a story or mystical item, and fires that entry's options. The skill tag runs
 * its dice check option, and the repeat dialog tag runs its dialog options. Each TagRun starts
 * with base.TagRun and, on every return path, ends with TagOver.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GamePlayEvent;
using Sirenix.OdinInspector;
using UnityEngine;

namespace GamePlayTag
{
    [LabelText("可使用道具")]
    public class ItemTagConfig:BaseTagConfig
    {    
        /// <summary>
        /// Response entries checked in list order against each bag item. When one item matches
        /// several entries, the earliest entry is the one whose options run.
        /// </summary>
        [TabGroup("基础")]
        [LabelText("道具响应列表")]
        public List<UseItemActionData> CanUseItems = new List<UseItemActionData>();

        /// <summary>
        /// One response rule. With IsUnion false, an item must pass both the id list and the
        /// attribute list, and each list passes when empty. With IsUnion true, an item must pass
        /// either list, and an empty list never matches. For example, Items [5] with ItemAttrs
        /// empty matches item 5 in intersection mode, and also in union mode through the id alone.
        /// </summary>
        public class UseItemActionData:MOD_ES3Data
        {
            /// <summary>
            /// When true, the whole item is removed after use; when false, one unit is consumed.
            /// Neither happens for story or mystical items.
            /// </summary>
            [LabelText("完成后移除道具")]
            public bool IsRemoveItem;
            [LabelText("并集检测")]
            public bool IsUnion;
            [LabelText("道具列表")]
            public List<int> Items = new List<int>();
            [LabelText("道具属性列表")]
            public List<EDamageAttr> ItemAttrs = new List<EDamageAttr>();
            [LabelText("功能列表")]
            public List<BaseOption> Opts = new List<BaseOption>();
        }

        /// <summary>
        /// Both base flags are switched on, so every new instance starts with them set.
        /// </summary>
        public ItemTagConfig()
        {
            IsNoAwakeOpen = true;
            IsDouble = true;
        }
        public override async Task TagRun(MOD_Entity_BaseUnit element)
        {
            await base.TagRun(element);
            // An empty match list shows a hint popup and ends the tag without opening the panel.
            List<SelectItemActionData> checkItems = _GetAllItem();
            if (checkItems.Count == 0)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("没有可交互的道具", false);
                await TagOver(element);
                return;
            }
            
            // The state becomes Action only if it was None, and setState records that so only this
            // call restores None. A state set elsewhere is left untouched.
            bool setState = false;
            if (BattleHelper.MapHero.CurrentPlayerState == EPlayerState.None)
            {
                BattleHelper.MapHero.CurrentPlayerState = EPlayerState.Action;
                setState = true;
            }
            
            // The panel gets the item of each match, so an item matching several entries is passed
            // once per entry.
            await PrefabSingleton<UIItemStoragePanel>.Instance.ItemOpen(element,checkItems.Select(o=>o.Item).ToList(),"使用物品");

            if (setState)
            {
                BattleHelper.MapHero.CurrentPlayerState = EPlayerState.None;
            }
            
            // The selection is read after the awaited panel call. Null means nothing was chosen,
            // and the tag simply ends.
            MOD_Dynamic_Item useData = PrefabSingleton<UIItemStoragePanel>.Instance.SelectItemData;
            if (useData == null)
            {
                await TagOver(element);
                return;
            }
            
            // Find compares item references and returns the first pair. Pairs were added per item
            // in CanUseItems order, so this is the earliest matching entry.
            SelectItemActionData findAction = checkItems.Find(o => o.Item == useData);
            if (findAction == null)
            {
                await TagOver(element);
                return;
            }
            

            // Items carrying StoryProp or Mystical are kept, but their options still run below.
            if (!useData.Config.ItemAttrValue.Contains(EItemAttr.StoryProp)&& 
                !useData.Config.ItemAttrValue.Contains(EItemAttr.Mystical))
            {
                if (findAction.ActionData.IsRemoveItem)
                {
                    await useData.RemoveItem(BattleHelper.SceneHeroInfo);
                }
                else
                {
                    await useData.ConsumeItem(BattleHelper.SceneHeroInfo, 1);
                }
            }
            
            // Options run only after the item has been removed or consumed.
            await BattleHelper.TriggerOpts(findAction.ActionData.Opts,element);
            await TagOver(element);
        }

        public class SelectItemActionData:MOD_ES3Data
        {
            public MOD_Dynamic_Item Item;
            public UseItemActionData ActionData;
        }
        /// <summary>
        /// Pairs every current hero item with every entry it matches. The outer loop runs over
        /// items and the inner loop over entries, so the result is grouped by item; for example, 3
        /// items and 2 entries can yield up to 6 pairs.
        /// </summary>
        private List<SelectItemActionData> _GetAllItem()
        {
            List<SelectItemActionData> checkItems = new List<SelectItemActionData>();
            //获取玩家存在的道具
            List<MOD_Dynamic_Item> allItem = BattleHelper.SceneHeroInfo.GetCurrentAllItem();
            //检测匹配的道具
            for (int i = 0; i < allItem.Count; i++)
            {
                MOD_Dynamic_Item temp = allItem[i];
                for (int j = 0; j < CanUseItems.Count; j++)
                {
                    UseItemActionData onAction = CanUseItems[j];
                    if (onAction.IsUnion)
                    {
                        if (_IsCheckExitItem(temp,onAction) || _IsCheckArrt(temp,onAction))
                        {
                            checkItems.Add(new SelectItemActionData()
                            {
                                Item = temp,
                                ActionData = onAction
                            });
                        }
                    }
                    else
                    {
                        if (_IsCheckExitItem(temp,onAction) && _IsCheckArrt(temp,onAction))
                        {
                            checkItems.Add(new SelectItemActionData()
                            {
                                Item = temp,
                                ActionData = onAction
                            });
                        }
                    }

                }
            }

            return checkItems;
        }

        /// <summary>
        /// Id test. In union mode, a null or empty id list returns false, so only attributes can
        /// match. In intersection mode, it returns true, so only attributes decide. Otherwise the
        /// test is true when item.Id appears in the list.
        /// </summary>
        private bool _IsCheckExitItem(MOD_Dynamic_Item item,UseItemActionData action)
        {
            List<int> ids = action.Items;
            if (action.IsUnion)
            {
                if (ids == null || ids.Count == 0)
                {
                    return false;
                }
            }
            else
            {
                if (ids == null || ids.Count == 0)
                {
                    return true;
                }
            }
            
            for(int i = 0;i< ids.Count;i++)
            {
                if (ids[i]== item.Id)
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Attribute test against both the usage and the weapon damage attributes of the item.
        /// Union mode needs any listed attribute, and intersection mode needs all of them. A null
        /// item fails in both modes.
        /// </summary>
        private bool _IsCheckArrt(MOD_Dynamic_Item item, UseItemActionData action)
        {
            if (item == null)
            {
                return false;
            }

            List<EDamageAttr> attrs = action.ItemAttrs;
            // A null or empty attribute list means "no attribute filter" in intersection mode
            // (passes) but "no attribute match" in union mode (fails).
            if (attrs == null && !action.IsUnion)
            {
                return true;
            }
            if (attrs != null && attrs.Count>0)
            {
                if (action.IsUnion)
                {
                    for (int i = 0; i < attrs.Count; i++)
                    {
                        if (item.HaveItemUsageDamageAttr(attrs[i]) ||
                            item.HaveWeaponDamageAttr(attrs[i]))
                        {
                            return true;
                        }
                    }

                    return false;
                }

                for (int i = 0; i < attrs.Count; i++)
                {
                    if (!item.HaveItemUsageDamageAttr(attrs[i]) &&
                        !item.HaveWeaponDamageAttr(attrs[i]))
                    {
                        return false;
                    }
                }
                
                return true;
            }

            return !action.IsUnion;
        }
        
        /// <summary>
        /// This method and GetTagActionKey share one key string: here it is resolved to localized
        /// text immediately, and there it is wrapped as key data for a later lookup.
        /// </summary>
        public override string GetTagActionName()
        {
            return Singleton<LocalizationHandler>.Instance.GetGlobalValue("使用道具");
        }

        public override TextParamPlotViewData GetTagActionKey()
        {
            return new TextParamPlotViewData()
            {
                KeyData = new LocalizationGlobalKeyData()
                {
                    InputText = "使用道具",
                },
            };
        }

        public override EMapTag GetTagType()
        {
            return EMapTag.UseItem;
        }
    }

    /// <summary>
    /// Runs the Skill option, with true as its second argument, between base.TagRun and TagOver.
    /// GetCheckSkill hands out that same instance.
    /// </summary>
    [LabelText("使用技能")]
    public class UseSkillConfig : BaseTagConfig
    {
        public override async Task TagRun(MOD_Entity_BaseUnit element)
        {
            await base.TagRun(element);
            await Skill.Enter(element, true);
            await TagOver(element);
        }

        public override DiceCheckOption GetCheckSkill()
        {
            return Skill;
        }

        [TabGroup("基础")]
        public DiceCheckOption Skill = new DiceCheckOption();
    }

    /// <summary>
    /// Repeatable dialog tag: CanLoopRunTag always returns true, and CheckCreatOption accepts any
    /// non-null element.
    /// </summary>
    [LabelText("重复对话")]
    public class LoopDialogConfig : BaseTagConfig
    {
        [LabelText("对话内容")]
        public List<GamePlayEvent.BaseOption> Dialogs = new List<GamePlayEvent.BaseOption>();

        public override bool CanLoopRunTag()
        {
            return true;
        }

        public override bool CheckCreatOption(MOD_Entity_BaseUnit element)
        {
            if (element == null)
            {
                return false;
            }
            return true;
        }

        public override async Task TagRun(MOD_Entity_BaseUnit element)
        {
            await base.TagRun(element);
            await BattleHelper.TriggerOpts(Dialogs,element);
            await TagOver(element);
        }

        public override EMapTag GetTagType()
        {
            return EMapTag.LoopDialog;
        }
    }
}
