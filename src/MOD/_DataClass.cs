/*
 * Serializable configuration records whose inspector layout is mostly driven by ShowIf expressions
 * that hide fields depending on other fields. Only a few types carry logic. CheckTriggerContent
 * tests groups of branch checks against a unit and runs the options of the first group that
 * passes. FixedDiceResultData keeps fixed dice outcomes per source key and flattens them into one
 * merged list on each read. ResultFuncData maps dice results to option lists for BattleHelper, and
 * the remaining methods resolve sheet ids, dice bonuses, attribute costs and localization keys
 * from the fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;
using GamePlayEvent;
using GamePlayEvent.TimeLine;
using Sirenix.OdinInspector;
using Game;
using Game.SkillData;
using MOD.TraitEvent;
using Newtonsoft.Json;



namespace MOD
{

    /// <summary>
    /// Every field except IsOpen is hidden while IsOpen is false. The enemy-only flag and the
    /// immunity and reduction lists are also hidden while ImmuMaxDamage is set, but
    /// RoleReductionList stays visible whenever IsOpen is on.
    /// </summary>
    [LabelText("免疫伤害类型")]
    public class ImmunDamageData : MOD_ES3Data
    {
        [LabelText("添加免疫效果")]
        public bool IsOpen;

        [ShowIf("@IsOpen == true", true)]
        [LabelText("最大伤害值无效")]
        public bool ImmuMaxDamage;

        [ShowIf("@IsOpen == true", true)]
        [LabelText("免疫倒地")]
        public bool ImmuFall;

        [ShowIf("@IsOpen == true", true)]
        [LabelText("区间伤害减免")]
        public bool IsRangeLimit;

        [ShowIf("@IsOpen == true", true)]
        [LabelText("减免区间最大值")]
        public int MaxRangeValue;
        
        [ShowIf("@IsOpen == true", true)]
        [LabelText("减免区间结果值")]
        public int RangeResult;
        
        [ShowIf("@IsOpen == true && ImmuMaxDamage == false", true)]
        [LabelText("仅免疫来自敌人的伤害")]
        public bool OnlyImmuEnemyDamage;
        
        [ShowIf("@IsOpen == true && ImmuMaxDamage == false", true)]
        [LabelText("免疫伤害类型列表")]
        public List<EDamageType> DamageTypeList = new List<EDamageType>();

        [ShowIf("@IsOpen == true && ImmuMaxDamage == false", true)]
        [LabelText("降低伤害类型列表")]
        public List<DamageReductionData> ReductionList = new List<DamageReductionData>();
        
        [ShowIf("@IsOpen == true", true)]
        [LabelText("降低敌人伤害类型列表")]
        public List<RoleReductionData> RoleReductionList = new List<RoleReductionData>();
    }

    /// <summary>
    /// Each ShowIf shows one selector only while the other two are None, so the inspector steers
    /// toward exactly one choice. Nothing here validates that, so code can still set more than one.
    /// </summary>
    public class RoleAttrData : MOD_ES3Data
    {
        [ShowIf("@Attr==EHeroAttribute.None&&SystemAttr==ERoleSystemAttribute.None", true)]
        public ERoleExtraAttribute ExtrAttr;

        [ShowIf("@ExtrAttr==ERoleExtraAttribute.None&&SystemAttr==ERoleSystemAttribute.None", true)]
        public EHeroAttribute Attr;

        [ShowIf("@ExtrAttr==ERoleExtraAttribute.None&&Attr==EHeroAttribute.None", true)]
        public ERoleSystemAttribute SystemAttr;
    }

    [LabelText("消耗转换数据")]
    public class SwitchCostData : MOD_ES3Data
    {
        [LabelText("开关")]
        public bool IsOpen;
        [LabelText("无消耗")]
        public bool IsInfinite;
        [LabelText("触发")]
        public ESwitchCostType Type;
        [LabelText("原始消耗")]
        public RoleAttrData OriginRoleAttr = new RoleAttrData();
        [LabelText("目标属性")]
        public RoleAttrData RoleAttr = new RoleAttrData();
        /// <summary>
        /// Ratio has no label or ShowIf, so it appears under its field name even while IsOpen is
        /// off. It defaults to 1 rather than 0.
        /// </summary>
        public float Ratio = 1;
    }

    [LabelText("对话数据")]
    public class DialogData : MOD_ES3Data
    {
        public List<NpcEachDialogOption.EachData> Dialogs = new List<NpcEachDialogOption.EachData>();
    }

    public class CheckTriggerContent : MOD_ES3Data
    {
        /// <summary>
        /// The expression sets Expanded on every state update, so each trigger group cannot stay
        /// collapsed in the inspector.
        /// </summary>
        [OnStateUpdate("@$property.State.Expanded = true")]
        public class CheckTrigger : MOD_ES3Data
        {
            [LabelText("触发条件")]
            public List<BaseBranchCheck> Checks = new List<BaseBranchCheck>();
            [LabelText("效果列表")]
            public List<BaseOption> Options = new List<BaseOption>();
        }
        [LabelText("判断列表")]
        public List<CheckTrigger> CheckOptions = new List<CheckTrigger>();

        /// <summary>
        /// Returns true as soon as any group has no failing check, and false when CheckOptions is
        /// empty. A group with an empty Checks list counts as satisfied, because Find on an empty
        /// list returns null. For example, groups A (pass, fail) and B (pass) give true through B.
        /// </summary>
        public bool IsValid(MOD_Entity_BaseUnit element)
        {
            for (int i = 0; i < CheckOptions.Count; i++)
            {
                var data = CheckOptions[i];
                // Find yields the first check whose IsReach is false, so null means every check in
                // the group passed.
                var checkData = data.Checks.Find(o =>
                {
                    return !o.IsReach(element);
                });
                if (checkData == null)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Uses the same group test as IsValid but acts only on the first satisfying group. That
        /// group's options are awaited one after another in list order, and null entries are
        /// skipped. If no group passes, nothing runs and the task completes immediately.
        /// </summary>
        public async Task Run(MOD_Entity_BaseUnit element)
        {
            for (int i = 0; i < CheckOptions.Count; i++)
            {
                var data = CheckOptions[i];
                var checkData = data.Checks.Find(o =>
                {
                    return !o.IsReach(element);
                });
                if (checkData == null)
                {
                    for (int j = 0; j < data.Options.Count; j++)
                    {
                        if (data.Options[j] != null)
                        {
                            await data.Options[j].Enter(element);
                        }
                    }

                    // Stops after the first satisfied group, so later groups that would also pass
                    // never run their options.
                    break;
                }
            }
        }
    }

    [OnStateUpdate("@$property.State.Expanded = true")]
    public class NameToId : MOD_ES3Data
    {
        [LabelText("表类型")]
        public ESheetType Type;

        [LabelText("标识")]
        [ValueDropdown("GetNames")]
        public int Id;

        /// <summary>
        /// Builds label-to-id dropdown entries from the cached sheet map for Type. An unknown Type
        /// yields an empty list. Ids are stored as strings and go through int.Parse, which throws
        /// FormatException on a non-numeric value.
        /// </summary>
        public ValueDropdownList<int> GetNames()
        {
            var list = new ValueDropdownList<int>();
            if (!CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.ContainsKey(Type))
                return list;

            foreach (var data in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[Type])
            {
                list.Add(data.Key, int.Parse(data.Value));
            }
            return list;
        }
    }

    [OnStateUpdate("@$property.State.Expanded = true")]
    public class NameToIdList : MOD_ES3Data
    {
        [LabelText("表类型")]
        public ESheetType Type;

        [LabelText("标识")]
        [ValueDropdown("GetNames")]
        public List<int> Ids = new List<int>();

        /// <summary>
        /// Same lookup as NameToId.GetNames, here feeding the dropdown for each element of Ids.
        /// </summary>
        public ValueDropdownList<int> GetNames()
        {
            var list = new ValueDropdownList<int>();
            if (!CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap.ContainsKey(Type))
                return list;

            foreach (var data in CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[Type])
            {
                list.Add(data.Key, int.Parse(data.Value));
            }
            return list;
        }

        /// <summary>
        /// Matches by substring, not exact name, so one call can add several ids or none. For
        /// example, the key "Sword" adds the ids of both "Sword" and "Great Sword". Ids already
        /// present are added again. Unlike GetNames, the map is indexed directly, so an absent Type
        /// throws KeyNotFoundException.
        /// </summary>
        public void Add(string key)
        {
            var map = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[Type];
            foreach (var data in map)
            {
                if (data.Key.Contains(key))
                {
                    Ids.Add(int.Parse(data.Value));
                }
            }
        }

        /// <summary>
        /// Calls Add once per key, in order, so each key's substring matches are appended in turn.
        /// Reading the map first means an absent Type throws even when keys is empty.
        /// </summary>
        public void AddRange(List<string> keys)
        {
            var map = CreatorHelper.ModuleEditorInfo.CacheSheetConfig.SheetMap[Type];
            foreach (var key in keys)
            {
                Add(key);
            }
        }
    }

    /// <summary>
    /// Plain class without the MOD_ES3Data base. Nothing in this class ties SourceType to which of
    /// the reference fields is filled.
    /// </summary>
    public class DamageSourceRecord
    {
        public enum EDamageSourceType
        {
            None,//无
            Weapon,//武器
            Buff,//buff
            ItemUsage,//物品
            BattleSkill,//战斗技能
            MagicSkill,//法术
            DamageAttrInteraction,//伤害属性交互效果
            RandomBattleEvent,//随机战斗事件
        }

        public BattleRole Source;
        public EDamageSourceType SourceType;
        public MOD_Dynamic_Item Weapon;
        public BuffData Buff;
        public MOD_Dynamic_Item UsedItem;
        public BattleSkillData BattleSkill;
        public MagicSkillData MagicSkill;
        public int DamageAttrInteraction;
    }

    /// <summary>
    /// IsCloseSpeak shows only while OverrideSpeaker is empty, and the override and hero-voice
    /// fields hide once IsCloseSpeak is on, so the inspector never shows closing and overriding
    /// together.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class SpeakerTextData : MOD_ES3Data
    {
        [LabelText("关闭发音人")]
        [ShowIf("@string.IsNullOrEmpty(OverrideSpeaker)", true)]
        public bool IsCloseSpeak;

        [LabelText("重载发音人")]
        [ShowIf("@IsCloseSpeak==false", true)]
        [ValueDropdown("@MODHelper.AllSpeakers")]
        public string OverrideSpeaker;

        [LabelText("使用主人公发音")]
        [ShowIf("@IsCloseSpeak==false", true)]
        public bool IsUseHero;

        [LabelText("对话内容")]
        public LocalizationKeyData Localization_Desc = new LocalizationKeyData();
    }

    /// <summary>
    /// Each source adds its fixed outcomes under its own key and later removes them by that key.
    /// FixedResults flattens whatever records remain into one list with one entry per matching
    /// check type.
    /// </summary>
    public class FixedDiceResultData : MOD_ES3Data
    {
        public class FixedResultElement : MOD_ES3Data
        {
            [LabelText("所有检定")]
            public bool IsAll;

            [LabelText("基础属性")]
            [ShowIf("@!IsAll", true)]
            public EHeroAttribute Attribute;

            [LabelText("技能")]
            [ShowIf("@!IsAll", true)]
            public EExploreSkill Skill;

            [LabelText("二级属性")]
            [ShowIf("@!IsAll", true)]
            public ERoleExtraAttribute ExtraAttr;

            [LabelText("怪物自定义技能(仅战斗中生效)")]
            [ShowIf("@!IsAll", true)]
            public bool IncludeCustomSkill;

            [LabelText("固定结果")]
            public EDiceResult FixedResult;

            [LabelText("包含对抗骰")]
            public bool IncludeCompare;
        }

        public class FixedDiceResultRecord : MOD_ES3Data
        {
            public string SourceKey;
            public List<FixedResultElement> Elements;
        }

        /// <summary>
        /// This list is reused as a buffer: every read of FixedResults clears and refills it. A
        /// list obtained earlier therefore changes on the next read and should not be held across
        /// reads.
        /// </summary>
        private List<FixedResultElement> _fixedResults = new List<FixedResultElement>();

        [ShowInInspector]
        public List<FixedDiceResultRecord> Records = new List<FixedDiceResultRecord>();

        //这里对数据进行简化
        [ShowInInspector]
        public List<FixedResultElement> FixedResults
        {
            get
            {
                // Clearing first rebuilds the merge from Records each time, so removed records
                // drop out without extra bookkeeping.
                _fixedResults.Clear();

                for (int i = 0; i < Records.Count; i++)
                {
                    for (int j = 0; j < Records[i].Elements.Count; j++)
                    {
                        var element = Records[i].Elements[j];

                        // Records are merged in list order, so when two elements match, the later
                        // one's FixedResult is written onto a copy of the element already kept. The last
                        // record added wins the result, but the first one's other settings stay.
                        var existElement = _GetSameTypeElement(_fixedResults, element);
                        if (existElement != null)
                        {
                            // The old slot is replaced with a new object instead of assigning
                            // FixedResult on existElement. existElement can be the very object
                            // held inside an earlier record, and changing it would alter that
                            // record's data and persist after a Remove.
                            _fixedResults[_fixedResults.IndexOf(existElement)] = new FixedResultElement()
                            {
                                IsAll = existElement.IsAll,
                                Attribute = existElement.Attribute,
                                Skill = existElement.Skill,
                                ExtraAttr = existElement.ExtraAttr,
                                IncludeCustomSkill = existElement.IncludeCustomSkill,
                                FixedResult = element.FixedResult,
                                IncludeCompare = existElement.IncludeCompare
                            };
                            continue;
                        }

                        // The first element of each matching type goes in by reference, which is
                        // why later matches must not modify it in place.
                        _fixedResults.Add(element);
                    }
                }

                return _fixedResults;
            }
        }
        
        /// <summary>
        /// No check is made for an existing sourceKey, so adding the same key twice keeps both
        /// records. The elements list is stored as given, not copied.
        /// </summary>
        public void Add(string sourceKey, List<FixedResultElement> elements)
        {
            Records.Add(new FixedDiceResultRecord()
            {
                SourceKey = sourceKey,
                Elements = elements
            });
        }

        /// <summary>
        /// Iterates backwards so that RemoveAt does not shift entries that are still unvisited.
        /// Every record with the key is removed, and an unknown key does nothing.
        /// </summary>
        public void Remove(string sourceKey)
        {
            for (int i = Records.Count - 1; i >= 0; i--)
            {
                if (Records[i].SourceKey == sourceKey)
                    Records.RemoveAt(i);
            }
        }

        /// <summary>
        /// Returns the first element that matches on any one dimension. These are: both IsAll, the
        /// same non-None Attribute, Skill or ExtraAttr, or both IncludeCustomSkill. A None value in
        /// checkElement never matches. For example, {Attribute X, Skill None} and {Attribute None,
        /// Skill Y} do not match, but {Attribute X, Skill Y} matches {Attribute X, Skill Z}.
        /// </summary>
        private FixedResultElement _GetSameTypeElement(List<FixedResultElement> elements, FixedResultElement checkElement)
        {
            if (elements == null || checkElement == null)
                return null;

            for (int i = 0; i < elements.Count; i++)
            {
                var element = elements[i];

                var isSameAllType = element.IsAll && checkElement.IsAll;
                var isSameAttrType = checkElement.Attribute != EHeroAttribute.None && element.Attribute == checkElement.Attribute;
                var isSameSkillType = checkElement.Skill != EExploreSkill.None && element.Skill == checkElement.Skill;
                var isSameExtraAttrType = checkElement.ExtraAttr != ERoleExtraAttribute.None && element.ExtraAttr == checkElement.ExtraAttr;
                var isSameCustomType = checkElement.IncludeCustomSkill && element.IncludeCustomSkill;
                if (isSameAllType || isSameAttrType || isSameSkillType || isSameExtraAttrType || isSameCustomType)
                {
                    return element;
                }
            }

            return null;
        }
    }



    /// <summary>
    /// Holds an overriding skill, its option text and the option lists for success and failure.
    /// Nothing in this class runs them.
    /// </summary>
    [LabelText("技能重载效果")]
    public class SkillCheckData : MOD_ES3Data
    {
        [LabelText("重载技能")]
        public EExploreSkill SkillType;
        
        [LabelText("选项名")]
        public LocalizationKeyData OptionName = new LocalizationKeyData();
        
        [LabelText("选项提示")]
        public LocalizationKeyData OptionTip = new LocalizationKeyData();
        
        [LabelText("成功回调")]
        public List<BaseOption> SuccessOpts = new List<BaseOption>();
        
        [LabelText("失败回调")]
        public List<BaseOption> FailOpts = new List<BaseOption>();
    }

    [LabelText("技能选择")]
    public class SkillSelectChechData : MOD_ES3Data
    {
        public CheckSelectOperationData CheckSelect = new CheckSelectOperationData();

        [LabelText("成功回调")]
        public List<BaseOption> SuccessOpts = new List<BaseOption>();

        [LabelText("失败回调")]
        public List<BaseOption> FailOpts = new List<BaseOption>();
    }

    /// <summary>
    /// Despite its name, setting IgnoreGreatResult to true is what shows the great-success and
    /// great-fail lists and lets ResultAction use them.
    /// </summary>
    public class ResultFuncData : MOD_ES3Data
    {
        [LabelText("开启大成功大失败")]
        public bool IgnoreGreatResult;

        [LabelText("大成功回调")]
        [ShowIf("@IgnoreGreatResult==true", true)]
        public List<BaseOption> GreatSuccessOpts = new List<BaseOption>();

        [LabelText("成功回调")]
        public List<BaseOption> SuccessOpts = new List<BaseOption>();

        [LabelText("失败回调")]
        public List<BaseOption> FailOpts = new List<BaseOption>();

        [LabelText("大失败回调")]
        [ShowIf("@IgnoreGreatResult==true", true)]
        public List<BaseOption> GreatFailOpts = new List<BaseOption>();

        /// <summary>
        /// Success and Fail are always mapped, even when their lists are empty. A great result gets
        /// an entry only when the flag is on and its list has items. For example, with the flag on,
        /// an empty GreatSuccessOpts and two GreatFailOpts, the map holds Success, Fail and
        /// GreatFail. The map and the element are then passed to BattleHelper.ResultAction.
        /// </summary>
        public async Task ResultAction(EDiceResult result, MOD_Entity_BaseUnit element)
        {
            var opts = new Dictionary<EDiceResult, List<BaseOption>>();
            opts.Add(EDiceResult.Success, SuccessOpts);
            opts.Add(EDiceResult.Fail, FailOpts);
            if (IgnoreGreatResult == true)
            {
                if (GreatSuccessOpts != null && GreatSuccessOpts.Count > 0)
                    opts.Add(EDiceResult.GreatSuccess, GreatSuccessOpts);
                if (GreatFailOpts != null && GreatFailOpts.Count > 0)
                    opts.Add(EDiceResult.GreatFail, GreatFailOpts);
            }
            await BattleHelper.ResultAction(opts, result, element);
        }
    }

    /// <summary>
    /// Same inspector layout as ResultFuncData but with item options and no dispatch method in this
    /// class.
    /// </summary>
    public class ResultItemFuncData : MOD_ES3Data
    {
        [LabelText("开启大成功大失败")]
        public bool IgnoreGreatResult;

        [LabelText("大成功回调")]
        [ShowIf("@IgnoreGreatResult==true", true)]
        public List<ItemBaseOption> GreatSuccessOpts = new List<ItemBaseOption>();

        [LabelText("成功回调")]
        public List<ItemBaseOption> SuccessOpts = new List<ItemBaseOption>();

        [LabelText("失败回调")]
        public List<ItemBaseOption> FailOpts = new List<ItemBaseOption>();

        [LabelText("大失败回调")]
        [ShowIf("@IgnoreGreatResult==true", true)]
        public List<ItemBaseOption> GreatFailOpts = new List<ItemBaseOption>();
    }

    /// <summary>
    /// Same layout again with trait options, and no dispatch method in this class.
    /// </summary>
    public class ResultTraitFuncData : MOD_ES3Data
    {
        [LabelText("开启大成功大失败")]
        public bool IgnoreGreatResult;

        [LabelText("大成功回调")]
        [ShowIf("@IgnoreGreatResult==true", true)]
        public List<BaseTraitOption> GreatSuccessOpts = new List<BaseTraitOption>();

        [LabelText("成功回调")]
        public List<BaseTraitOption> SuccessOpts = new List<BaseTraitOption>();

        [LabelText("失败回调")]
        public List<BaseTraitOption> FailOpts = new List<BaseTraitOption>();

        [LabelText("大失败回调")]
        [ShowIf("@IgnoreGreatResult==true", true)]
        public List<BaseTraitOption> GreatFailOpts = new List<BaseTraitOption>();
    }

    public class CustomLocalizationParam : MOD_ES3Data
    {
        public enum EParamType
        {
            None,

            [LabelText("伤害数据")]
            Damage,
            [LabelText("目标类型")]
            TargetType,
            [LabelText("单双持类型")]
            WeaponBothHand,
            [LabelText("武器攻击类型")]
            WeaponAttackType,
            [LabelText("武器攻击次数")]
            WeaponAttackCount,
        }
        /// <summary>
        /// Hidden from the inspector, so the index is set by code rather than by hand.
        /// </summary>
        [HideInInspector]
        public int ParamIndex;
        [LabelText("数据类型")]
        public EDataType DataType;
        [LabelText("参数类型")]
        public EParamType ParamType;
        /// <summary>
        /// Produces a composite-format placeholder from the index. For example, ParamIndex 2 gives
        /// "{2}".
        /// </summary>
        public string ParamTitle => "{" + ParamIndex + "}";
    }

    public class DamageAttrInteractionInfoElement
    {
        public EInteractionType InteractionType;
        public EDamageAttr DamageAttr;
        public int BuffId;
    }

    public class DamageResultData
    {
        public BattleRole Target;
        public int DamageValue;
    }

    [LabelText("buff 失效数据")]
    public class DisableBuffElementData : MOD_ES3Data
    {
        [LabelText("buff id")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        public int Id;
        [LabelText("永久失效")]
        public bool AlwaysDisable;
        /// <summary>
        /// Round is hidden once AlwaysDisable is on, so its value is only meaningful for a limited
        /// disable.
        /// </summary>
        [ShowIf("@AlwaysDisable == false", true)]
        [LabelText("失效回合数")]
        public int Round;
    }

    /// <summary>
    /// IsMagic and IsMonsterSkill each hide the other once set, so one id field is visible at a
    /// time. Both off shows BattleSkillId, IsMonsterSkill shows MonsterBattleSkillId, and IsMagic
    /// shows MagicSkillId. IsRemove is always shown.
    /// </summary>
    [LabelText("战斗技能/法术修改")]
    public class ChangeSkillData : MOD_ES3Data
    {
        [LabelText("是否为法术")]
        [ShowIf("@IsMonsterSkill == false", true)]
        public bool IsMagic;
        [LabelText("是否为怪物技能")]
        [ShowIf("@IsMagic == false", true)]
        public bool IsMonsterSkill;
        [LabelText("战斗技能id")]
        [ShowIf("@IsMagic == false && IsMonsterSkill == false", true)]
        [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int BattleSkillId;
        [LabelText("怪物战斗技能id")]
        [ShowIf("@IsMagic == false && IsMonsterSkill == true", true)]
        [ValueDropdown("@MODHelper.EditorMonsterSkillIdList")]
        public int MonsterBattleSkillId;
        [LabelText("法术id")]
        [ShowIf("@IsMagic == true && IsMonsterSkill == false", true)]
        [ValueDropdown("@MODHelper.EditorMagicIdList")]
        public int MagicSkillId;
        [LabelText("移除技能")]
        public bool IsRemove;
    }

    public class ExtraDiceValueData : MOD_ES3Data
    {
        [LabelText("开启覆写")]
        public bool IsCover;
        [LabelText("技能加值变化")]
        [ShowIf("@IsCover==false", true)]
        public int Value;
        [LabelText("覆写技能加值变化")]
        [ShowIf("@IsCover==true", true)]
        public int OverrideValue;
        [LabelText("奖惩骰变化")]
        public int DiceCount;

        /// <summary>
        /// Precedence runs as follows. IsCover returns OverrideValue even when it is zero.
        /// Otherwise a non-zero Value wins. Otherwise the battle config value for the state is
        /// used. For example, with IsCover off, Value 0 and state Best, the result is
        /// BattleConfig.Instance.BestSelectValue. DiceCount plays no part in this result.
        /// </summary>
        public int GetValue(ESelectSkillState state)
        {
            //默认
            if (IsCover == false)
            {
                if(Value != 0)
                    return Value;


                // Starts at 0, so any state other than the three listed returns 0.
                var skillRateValue = 0;
                switch (state)
                {
                    case ESelectSkillState.Best:
                        skillRateValue = BattleConfig.Instance.BestSelectValue;
                        break;
                    case ESelectSkillState.Generally:
                        skillRateValue = BattleConfig.Instance.GenerallySelectValue;
                        break;
                    case ESelectSkillState.Bad:
                        skillRateValue = BattleConfig.Instance.BadSelectValue;
                        break;
                }

                return skillRateValue;
            }
            //覆写
            else
                return OverrideValue;
        }
    }

    public class CheckData : MOD_ES3Data
    {
        [TabGroup("基础")]
        [LabelText("属性")]
        public EHeroAttribute CheckAttr;

        [TabGroup("基础")]
        [LabelText("技能")]
        public EExploreSkill CheckSkillId;

        [TabGroup("基础")]
        [LabelText("额外属性")]
        public ERoleExtraAttribute CheckExtraId;

        /// <summary>
        /// Checks attribute, then skill, then extra attribute, and the first non-None value decides
        /// the key. When all three are None, a new empty LocalizationKeyData is returned.
        /// </summary>
        public LocalizationKeyData GetNameKey()
        {
            var keyData = new LocalizationKeyData();
            if (CheckAttr != EHeroAttribute.None)
            {
                keyData = BattleHelper.GetLocalizationKeyData(CheckAttr);
            }
            else if (CheckSkillId != EExploreSkill.None)
            {
                keyData = BattleHelper.GetLocalizationKeyData(CheckSkillId);
            }
            else if (CheckExtraId != ERoleExtraAttribute.None)
            {
                keyData = BattleHelper.GetLocalizationKeyData(CheckExtraId);
            }

            return keyData;
        }

        [TabGroup("奖惩骰配置")]
        [LabelText("奖惩骰")]
        public ExtraDiceValueData ExtraDiceValue = new ExtraDiceValueData();
    }

    public class ExtraAttributeValue : MOD_ES3Data
    {
        [LabelText("消耗的属性类型")]
        public ERoleExtraAttribute AttrType;

        [LabelText("是否使用随机值")]
        public bool IsRandomVaule;
        [ShowIf("@IsRandomVaule == false", true)]
        public int ChangeValue;
        [ShowIf("@IsRandomVaule == true", true)]
        public string ConfigStr;

        /// <summary>
        /// The fixed path returns ChangeValue. The random path builds a new DiceValueData from
        /// ConfigStr on every call, so each call rolls independently. isMax is passed through
        /// unchanged.
        /// </summary>
        public int GetValue(bool isMax = false)
        {
            if (!IsRandomVaule)
                return ChangeValue;

            var checkValue = new DiceValueData();
            checkValue.FreshDiceValue(ConfigStr);
            return checkValue.GetValue(isMax);
        }

        public string GetShowDesc()
        {
            // The number or the raw ConfigStr is joined directly to the localized attribute name
            // with no separator. For example, ChangeValue 3 gives "3" followed by the name.
            if (!IsRandomVaule)
                return ChangeValue.ToString() + BattleHelper.GetLocalization(AttrType).GetValue();
            else
                return ConfigStr + BattleHelper.GetLocalization(AttrType).GetValue();
        }
    }

    public class MeshMapViewConfig : MOD_ES3Data
    {
        [LabelText("配置key")]
        public string Key;
        [LabelText("地图节点列表")]
        public List<MeshMapViewNodeElement> Elements = new List<MeshMapViewNodeElement>();
    }

    public class MeshMapViewNodeElement : MOD_ES3Data
    {
        [LabelText("地图节点key")]
        public string NodeKey;
        [LabelText("地图节点坐标")]
        public Vector2 Position;
        [LabelText("初始是否隐藏")]
        public bool InitHide;
        [LabelText("未到房间前仍显示 Icon")]
        public bool ShowOnNotVisit;
        /// <summary>
        /// New nodes start with the mesh-map node icon reference type already set, so only the
        /// texture needs choosing.
        /// </summary>
        [LabelText("Icon 配置")]
        public TextureResourceReference IconRes = new TextureResourceReference() { ReferenceType = ETextureReferenceType.MeshMapNodeIcon };
        [LabelText("房间描述")]
        public LocalizationKeyData NormalDesc = new LocalizationKeyData();
        [LabelText("房间效果说明")]
        public LocalizationKeyData EffectDesc = new LocalizationKeyData();
    }

    public class RuleModuleClueRecord : MOD_ES3Data
    {
        public string Key;
        public bool Active;
        public EModuleProgressEventState State;
        public string ModuleKey;
    }
}
