/*
 * Editor-configured data for NPC and monster battle AI. Each NpcActionData names one action, which
 * is a character or monster battle skill, a spell, an item use or a throw, together with a
 * preference weight. NpcAI groups actions into a common list plus keyed strategy groups, each with
 * its own selection flags, and GetStrategy returns the list for a key along with those flags in
 * NPCAIAddData. The editor-only members build Odin inspector dropdowns from the cached sheet
 * config and keep Id and ItemInfo in step with the chosen name, item and effect index.
 */
using Cysharp.Threading.Tasks;
using Game;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MOD.AI
{
    #region NPC行动
    /// <summary>
    /// 行动概率
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class RolePreferSelectData : MOD_ES3Data
    {
        [LabelText("偏好类型")]
        public EActionPreferType Type;
        /// <summary>
        /// The ShowIf strings are Odin expressions evaluated by the inspector; they only control
        /// visibility, so hidden fields keep their values and are still saved.
        /// </summary>
        [ShowIf("@Type== EActionPreferType.ExistBuff")]
        public int BuffId;
        [ShowIf("@Type== EActionPreferType.ExistBuff")]
        [LabelText("BUFF筛选类型")]
        public EActionPreferBuffType BuffType;
        /// <summary>
        /// Added into the action's weight by NpcActionData.GetPriorityValue.
        /// </summary>
        [LabelText("权重")]
        public int Priority;
        /// <summary>
        /// Used by the ExistItem and ExistRole preference types.
        /// </summary>
        [ShowIf("@Type== EActionPreferType.ExistItem|| Type== EActionPreferType.ExistRole")]
        public List<int> Ids = new List<int>();

    }

    public class MonsterBaseActionData: MOD_ES3Data
    {
        [LabelText("行动偏好")]
        public RolePreferSelectData PreferData = new RolePreferSelectData();
    }

    public class MonsterActionData : MOD_ES3Data
    {
        [LabelText("行动类型")]
        public EBattleAIActionType Type;
        /// <summary>
        /// Pairs an AI action type with its preference; MonsterBaseActionData holds the preference
        /// alone.
        /// </summary>
        [LabelText("行动偏好")]
        public RolePreferSelectData PreferData = new RolePreferSelectData();
    }
    [OnStateUpdateAttribute("@$property.State.Expanded = true")]
    public class NpcActionData : MOD_ES3Data
    {
        [LabelText("是否为怪物")]
        public bool IsMonster;
        [LabelText("是否为魔法")]
        public bool IsMagic;
        /// <summary>
        /// IsItemUsage and IsThrowItem hide each other in the inspector, so the editor offers one
        /// of them at a time, though code could set both.
        /// </summary>
        [LabelText("是否为道具使用")]
        [ShowIf("@IsThrowItem == false", true)]
        public bool IsItemUsage;
        [LabelText("是否为投掷道具")]
        [ShowIf("@IsItemUsage == false", true)]
        public bool IsThrowItem;
        /// <summary>
        /// Display name chosen from the skill dropdown; changing it calls SetId, which copies the
        /// matching id into Id.
        /// </summary>
        [LabelText("技能行动")]
        [ValueDropdown("@_skillTableValue")]
        [OnValueChanged("SetId")]
        public string Name;
        [ShowIf("@IsItemUsage == false && IsThrowItem == false", true)]
        [LabelText("技能ID")]
        public int Id;
        /// <summary>
        /// With random use on, the item id, effect index and preview are hidden.
        /// </summary>
        [ShowIf("@IsItemUsage == true", true)]
        [LabelText("随机使用道具")]
        public bool RandomUseItem;
        [ShowIf("@(IsItemUsage == true || IsThrowItem == true) && RandomUseItem == false",true)]
        [LabelText("道具ID")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [OnValueChanged("_SetItemConfig", true)]
        public int ItemId;
        /// <summary>
        /// Preview only, excluded from save data and filled by _SetItemConfig.
        /// </summary>
        [ES3NonSerializable]
        [ShowIf("@(IsItemUsage == true || IsThrowItem == true) && RandomUseItem == false", true)]
        [LabelText("道具效果预览")]
        public ItemInfoData ItemInfo;
        [LabelText("行动偏好")]
        public RolePreferSelectData PreferData;
        [ShowIf("@IsItemUsage == true && RandomUseItem == false", true)]
        [LabelText("道具效果编号")]
        [ValueDropdown("@_itemConfigList")]
        [OnValueChanged("_SetItemConfig", true)]
        public int ItemConfigIndex = -1;

        /// <summary>
        /// 优先级权重
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public int GetPriorityValue(BattleRole role)
        {
            // The weight is PreferData.Priority, or 0 when there is no preference data.
            int value = 0;
            if (!IsMonster&&!IsMagic&&!IsItemUsage&&!IsThrowItem)
            {
                var skillGroup = ResManager.Instance.CharacterBattleSkillData.Find(o => o.Id == Id);
            }
            if (PreferData != null)
            {
                value+=PreferData.Priority;
            }
            return value;
        }

        #region Editor
        private ValueDropdownList<int> _itemConfigList
        {
            get
            {
                // Lists one entry per effect config of the selected item, labelled from 1 while
                // storing the 0-based index. Example: three configs give labels numbered 1 to 3
                // with values 0 to 2.
                var dropdownList = new ValueDropdownList<int>();

                ItemData itemData = null;

                List<ItemData> list = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.GetConfig<ItemData>(ESheetType.Item);
                if (list != null)
                {
                    itemData = list.Find(o=>o.GetUniqueId()== ItemId);
                }

                if(itemData != null)
                {
                    if(itemData.ConfigData != null)
                    {
                        for (int i = 0; i < itemData.ConfigData.Count; i++)
                        {
                            dropdownList.Add("效果"+(i+1).ToString(),i);
                        }
                    }
                }

                return dropdownList;
            }
        }
        private async void _SetItemConfig()
        {
            var itemData = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.GetConfig<ItemData>(ESheetType.Item).Find(o => o.GetUniqueId()== ItemId);
            if (itemData != null)
            {
                if (itemData.ConfigData != null)
                {
                    // Throw actions take the throw config when the item can be thrown; item-use
                    // actions take the config at ItemConfigIndex, and an out-of-range index leaves
                    // ItemInfo as it was.
                    if (IsThrowItem)
                    {
                        if (itemData.CanThrow && itemData.ThrowConfigData != null)
                        {
                            ItemInfo = itemData.ThrowConfigData;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < itemData.ConfigData.Count; i++)
                        {
                            if (i == ItemConfigIndex)
                            {
                                ItemInfo = itemData.ConfigData[i];
                                break;
                            }
                        }
                    }
                } 
            }
        }

        private Dictionary<string, int> _skillTable
        {
            get
            {
                // Rebuilt on every read from the cached sheets: spells when IsMagic, only
                // Throw-type character skills for item or throw actions, otherwise the monster or
                // character skill table. A comment is appended in parentheses when present, and
                // the first entry wins on duplicate names.
                Dictionary<string, int> newDict = new Dictionary<string, int>();
                List<BattleSkillTableData> roleSkillTable = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.GetConfig<BattleSkillTableData>(ESheetType.RoleSkill);
                List<BattleSkillTableData> monsterSkillTable = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.GetConfig<BattleSkillTableData>(ESheetType.MonsterSkill);
                if (IsMagic)
                {
                    CreatorHelper.ModuleEditorInfo.CacheSheetConfig.GetConfig<MagicData>(ESheetType.Magic).ForEach(o =>
                    {
                        if (newDict.ContainsKey(o.Name.InputText) == false)
                        {
                            newDict.Add(o.Name.InputText, o.Id);
                        }
                    });
                }
                else if(IsItemUsage || IsThrowItem)
                {
                    roleSkillTable.ForEach(o =>
                    {
                        string commentStr = "";
                        if (!string.IsNullOrEmpty(o.Comment))
                        {
                            commentStr = "(" + o.Comment + ")";
                        }
                        if (o.ActionType == EBattleActionType.Throw)
                        {
                            if (newDict.ContainsKey(o.Name.InputText + commentStr) == false)
                            {
                                newDict.Add(o.Name.InputText + commentStr, o.Id);
                            }
                        }
                    });
                }
                else
                {
                    (IsMonster ? monsterSkillTable : roleSkillTable).ForEach(o =>
                    {
                        string commentStr = "";
                        if (!string.IsNullOrEmpty(o.Comment))
                        {
                            commentStr = "(" + o.Comment + ")";
                        }
                        if (newDict.ContainsKey(o.Name.InputText + commentStr) == false)
                        {
                            newDict.Add(o.Name.InputText + commentStr, o.Id);
                        }
                    });
                }
                return newDict;
            }
        }

        private ValueDropdownList<string> _skillTableValue
        {
            get
            {
                // Names serve as both label and value, so Name stores the display string and SetId
                // maps it back to an id.
                ValueDropdownList<string> dropdownList = new ValueDropdownList<string>();
                if (_skillTable != null)
                {
                    foreach (var data in _skillTable)
                    {
                        dropdownList.Add(data.Key, data.Key);
                    }
                }
                return dropdownList;
            }
        }

        public async void SetId()
        {
            // An empty or unknown name leaves Id as it was; the table is rebuilt on each access,
            // twice in this method.
            if (!string.IsNullOrEmpty(Name))
            {
                if (_skillTable.ContainsKey(Name))
                {
                    Id = _skillTable[Name];
                }
            }
        }
        #endregion
    }
    public class NpcAI : MOD_ES3Data
    {
        /// <summary>
        /// A named alternative action list with its own selection flags, chosen by Key in
        /// GetStrategy.
        /// </summary>
        public class StrategyData : MOD_ES3Data 
        {
            [LabelText("策略key")]
            public string Key;
            /// <summary>
            /// The three selection modes hide one another in the inspector, so normally at most one
            /// is set.
            /// </summary>
            [LabelText("固定行动顺序")]
            [ShowIf("@RandomAction == false && ReserveAfterSelect == false", true)]
            public bool FixedOrderAction;
            [LabelText("随机选取行动")]
            [ShowIf("@FixedOrderAction == false && ReserveAfterSelect == false", true)]
            public bool RandomAction;
            [LabelText("选取行动后不删除")]
            [ShowIf("@RandomAction == false && FixedOrderAction == false", true)]
            public bool ReserveAfterSelect;
            [LabelText("行动列表")]
            [OnStateUpdate("@$property.State.Expanded = true")]
            public List<NpcActionData> Actions = new List<NpcActionData>();
        }

        [LabelText("固定行动顺序")]
        [ShowIf("@RandomAction == false && ReserveAfterSelect == false", true)]
        public bool FixedOrderAction;
        [LabelText("随机选取行动")]
        [ShowIf("@FixedOrderAction == false && ReserveAfterSelect == false", true)]
        public bool RandomAction;
        [LabelText("选取行动后不删除")]
        [ShowIf("@RandomAction == false && FixedOrderAction == false", true)]
        public bool ReserveAfterSelect;

        /// <summary>
        /// Fallback list used for an empty key or a key with no matching strategy.
        /// </summary>
        [LabelText("通常行动")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<NpcActionData> CommonActions = new List<NpcActionData>();
        [LabelText("策略组")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<StrategyData> Strategys = new List<StrategyData>();

        public List<NpcActionData> GetStrategy(string key,out NPCAIAddData addData)
        {
            // addData is always assigned, so callers get the flags whether or not the key matched.
            addData = new NPCAIAddData();
            if (string.IsNullOrEmpty(key))
            {
                addData.RandomAction = RandomAction;
                addData.FixedOrderAction = FixedOrderAction;
                addData.ReserveAfterSelect = ReserveAfterSelect;
                return CommonActions;
            }
            else
            {
                // The first strategy with an equal key wins; an unknown key falls back to the
                // common actions and the top-level flags. The returned list is the stored
                // instance, not a copy, so a caller that removes chosen actions changes this
                // configuration.
                for (int i = 0; i < Strategys.Count; i++)
                {
                    if (Strategys[i].Key == key)
                    {
                        addData.RandomAction = Strategys[i].RandomAction;
                        addData.FixedOrderAction = Strategys[i].FixedOrderAction;
                        addData.ReserveAfterSelect = Strategys[i].ReserveAfterSelect;
                        return Strategys[i].Actions;
                    }
                }
                addData.RandomAction = RandomAction;
                addData.FixedOrderAction = FixedOrderAction;
                addData.ReserveAfterSelect = ReserveAfterSelect;
                return CommonActions;
            }

        }
    }
    /// <summary>
    /// Carries the selection flags of whichever action list GetStrategy returned.
    /// </summary>
    public class NPCAIAddData
    {

        public bool FixedOrderAction;
        public bool RandomAction;
        public bool ReserveAfterSelect;

    }
    #endregion
}
