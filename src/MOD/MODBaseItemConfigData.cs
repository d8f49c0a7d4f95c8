/*
 * Declares serializable configuration records for items, equipment, weapons, affixes, item
 * processing recipes and spells, laid out for editing with Odin Inspector attributes that group
 * fields into tabs and hide fields behind boolean or enum conditions. Most types derive from
 * MOD_ES3Data, while ItemProcessData and MagicData derive from BaseSheetData and supply a config
 * name built from their Id plus a fixed folder path. A few editor callbacks keep dependent fields
 * consistent: changing a weapon's attack type resets its check skill, and picking a processing
 * result Id derives the result type from MODHelper's item list. Fields marked ES3NonSerializable
 * hold runtime-only state that Easy Save skips.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ES3Types;
using Sirenix.OdinInspector;

namespace MOD {
    public class BaseItemConfigData : MOD_ES3Data {
        public BaseItemConfigData() {
        }
    }
    
    /// <summary>
    /// The OnStateUpdate expression sets the inspector property's expanded state on every state
    /// update, so the object stays unfolded; the fields below are shared by weapons and armor
    /// through inheritance.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class BaseEquipmentConfigData : BaseItemConfigData {
        [TabGroup("装备通用配置", false, 0)]
        [LabelText("装备时显示确认弹窗")]
        public bool ShowConfirmEquipPopup;
        [TabGroup("装备通用配置", false, 0)]
        [LabelText("启用覆写多语言")]
        public bool EnableOverrideDesc;
        /// <summary>
        /// Shown only while ShowConfirmEquipPopup is on; initialized so a new instance never holds
        /// null here.
        /// </summary>
        [TabGroup("装备通用配置", false, 0)]
        [ShowIf("@ShowConfirmEquipPopup == true")]
        [LabelText("确认弹窗多语言")]
        public LocalizationItemKeyData ConfirmEquipDesc = new LocalizationItemKeyData();
        [TabGroup("装备通用配置", false, 0)]
        [LabelText("使用配置")]
        public List<ItemConfigInfoData> InfoDatas = new List<ItemConfigInfoData>();
        /// <summary>
        /// Shown only while EnableOverrideDesc is on.
        /// </summary>
        [TabGroup("装备通用配置", false, 0)]
        [ShowIf("@EnableOverrideDesc == true")]
        [LabelText("覆写效果多语言")]
        public LocalizationItemKeyData OverrideDesc = new LocalizationItemKeyData();
        [TabGroup("装备通用配置", false, 0)]
        [LabelText("属性变化，装备专用，装备上后的效果")]
        public List<ChangeAttrData> Arrts = new List<ChangeAttrData>();
        [TabGroup("装备通用配置", false, 0)]
        [LabelText("装备后的技能变化")]
        public List<ChangeSkillData> Skills = new List<ChangeSkillData>();
        [TabGroup("装备通用配置", false, 0)]
        [LabelText("防御效果")]
        public DefenseData Def = new DefenseData();
    }

    /// <summary>
    /// Pairs one EDiceResult value with the ItemBaseOption list attached to it; the list starts
    /// empty.
    /// </summary>
    public class UniteDiceOptionData : MOD_ES3Data {
        
        public EDiceResult Result;
        
        public List<ItemBaseOption> Opts = new List<ItemBaseOption>();
    }
    
    /// <summary>
    /// Adds weapon-only settings on top of the equipment fields, with CheckSkill kept in step with
    /// AttackType by Fresh.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class WeaponConfigData : BaseEquipmentConfigData {
        
        [TabGroup("武器配置", false, 0)]
        [LabelText("武器检定技能")]
        public GamePlayEvent.EExploreSkill CheckSkill;
        [TabGroup("武器配置", false, 0)]
        [LabelText("联合检定技能")]
        public GamePlayEvent.EExploreSkill UniteCheckSkill;
        [TabGroup("武器配置", false, 0)]
        [LabelText("双手武器")]
        public bool DoubleWeapon;
        [TabGroup("武器配置", false, 0)]
        [LabelText("目标选择")]
        public ETargetSelect TargetSelect;
        /// <summary>
        /// Editing AttackType in the inspector calls Fresh, which may overwrite any CheckSkill
        /// chosen by hand.
        /// </summary>
        [TabGroup("武器配置", false, 0)]
        [OnValueChanged("Fresh")]
        [LabelText("武器攻击类型")]
        public Game.SkillData.EAttackType AttackType;
        [LabelText("随机时选择不同角色")]
        public bool DifferentRondom;
        /// <summary>
        /// Visible only when DifferentRondom is true.
        /// </summary>
        [ShowIf("@DifferentRondom == true")]
        [LabelText("随机选择的数量")]
        public int RandomCount;
        [TabGroup("武器配置", false, 0)]
        [LabelText("每回合攻击次数")]
        public int AttackCount;
        [TabGroup("武器配置", false, 0)]
        [LabelText("需要播放装弹音效")]
        public bool NeedReloadEffect;

        /// <summary>
        /// Maps the attack type to a check skill: None gives None, Melee gives Combat, Remote gives
        /// LongRange; any other enum value leaves CheckSkill as it was.
        /// </summary>
        public void Fresh() {
            switch (AttackType) {
                case Game.SkillData.EAttackType.None:
                    CheckSkill = GamePlayEvent.EExploreSkill.None;
                    break;
                case Game.SkillData.EAttackType.Melee:
                    CheckSkill = GamePlayEvent.EExploreSkill.Combat;
                    break;
                case Game.SkillData.EAttackType.Remote:
                    CheckSkill = GamePlayEvent.EExploreSkill.LongRange;
                    break;
            }
        }

        /// <summary>
        /// Returns false when WeaponTypes is null or lacks Gun, so callers need no null check; a
        /// list holding both Gun and Skill makes this and IsSkillWeapon both true.
        /// </summary>
        public bool IsGunWeapon {
            get {
                return WeaponTypes != null && WeaponTypes.Contains(EWeaponType.Gun);
            }
        }

        /// <summary>
        /// Same null-guarded membership test as IsGunWeapon, for the Skill type.
        /// </summary>
        public bool IsSkillWeapon {
            get {
                return WeaponTypes != null && WeaponTypes.Contains(EWeaponType.Skill);
            }
        }


        [TabGroup("武器配置", false, 0)]
        [LabelText("武器类型")]
        public List<EWeaponType> WeaponTypes = new List<EWeaponType>();

        /// <summary>
        /// Defaults are OneByOne and Any, matching the dice defaults in ThrowItemInfoData.
        /// </summary>
        [TabGroup("武器配置", false, 0)]
        [LabelText("战斗投点检测类型")]
        public EDiceCheckType DiceCheckType = EDiceCheckType.OneByOne;

        [TabGroup("武器配置", false, 0)]
        [LabelText("战斗投点结果类型")]
        public EDiceResultCheckType ResultCheckType = EDiceResultCheckType.Any;

        /// <summary>
        /// Defaults to 1 so a newly created weapon attacks once per attack.
        /// </summary>
        [TabGroup("武器配置", false, 0)]
        [LabelText("单次攻击的连续次数")]
        public int ContinuousAttackCount = 1;

        [TabGroup("武器配置", false, 0)]
        [LabelText("伤害效果")]
        public DamageData Damage = new DamageData();
        
        /// <summary>
        /// Defaults to 3 and is shown only when NeedReloadEffect is set.
        /// </summary>
        [TabGroup("武器配置", false, 0)]
        [ShowIf("@NeedReloadEffect == true")]
        [LabelText("枪械装填效果")]
        public int ReloadEffect = 3;
    }

    //护甲道具类
    public class EquipConfigData : BaseEquipmentConfigData {
        /// <summary>
        /// Adds only the equip type to the shared equipment fields.
        /// </summary>
        [TabGroup("装备类型配置", false, 0)]
        [LabelText("装备类型")]
        public EEquipType EquipType;
    }

    /// <summary>
    /// Holds two alternative effect sources: with UseFrameEffect on, the inspector shows EffectName
    /// and EffectAnimName; with it off, it shows the FxRes prefab reference; FxPath stays visible
    /// either way.
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class ItemFxInfoData : MOD_ES3Data {
        [LabelText("旧版特效（仅作查看用）")]
        [ResourcePath(typeof(GameObject))]
        public string FxPath;
        [LabelText("使用帧动画特效")]
        public bool UseFrameEffect;
        
        /// <summary>
        /// Choices come from MODHelper.AllExtraAnim.
        /// </summary>
        [LabelText("特效物体名称")]
        [ShowIf("@UseFrameEffect == true")]
        [ValueDropdown("@MODHelper.AllExtraAnim")]
        public string EffectName;
        
        [LabelText("特效动画名称")]
        [ShowIf("@UseFrameEffect == true")]
        public string EffectAnimName;

        [LabelText("播放位置")]
        public ERolePointType PlayPoint;

        /// <summary>
        /// Preset to the Effect reference type so new entries reference effect prefabs.
        /// </summary>
        [LabelText("特效")]
        [ShowIf("@UseFrameEffect == false")]
        public PrefabResoureReference FxRes = new PrefabResoureReference() {
            ReferenceType = EPrefabReferenceType.Effect,
        };
    }
    
    /// <summary>
    /// Groups a trigger type with a list of checks and a list of options; DisableTrigger is hidden
    /// in the inspector and, when true, also hides TriggerType.
    /// </summary>
    public class ItemConfigInfoData : MOD_ES3Data {
        [HideInInspector]
        public bool DisableTrigger;
        
        [ShowIf("@DisableTrigger == false")]
        [LabelText("触发类型")]
        public EUseTriggerType TriggerType;
        [LabelText("检测列表")]
        public List<ItemEvent.BaseItemCheck> ItemCheckList = new List<ItemEvent.BaseItemCheck>();
        [LabelText("事件列表")]
        public List<ItemBaseOption> BaseOptions = new List<ItemBaseOption>();
    }

    /// <summary>
    /// Sets DisableTrigger in the constructor so the trigger type is hidden for this config from
    /// creation.
    /// </summary>
    public class ReplaceChargingConfigData : ItemConfigInfoData {
        public ReplaceChargingConfigData() {
            DisableTrigger = true;
        }
    }
    
    /// <summary>
    /// 道具分解资料
    /// </summary>
    public class ItemDisassembleData : MOD_ES3Data {
        [LabelText("源质数量")]
        public int PartsCount;
        /// <summary>
        /// The list's Type is preset to the Item sheet.
        /// </summary>
        [LabelText("道具列表")]
        public NameToIdList Items = new NameToIdList() {
            Type = ESheetType.Item
        };
    }
    
    /// <summary>
    /// 道具强化资料
    /// </summary>
    [OnStateUpdate("@$property.State.Expanded = true")]
    public class ItemAffixData : MOD_ES3Data {

        /// <summary>
        /// Chooses which of the two affix type fields below the inspector shows.
        /// </summary>
        [LabelText("是否为静态词缀")]
        public bool IsStatic;
        [ShowIf("@IsStatic == true")]
        [LabelText("静态词缀类型")]
        public EItemStaticAffixType StaticAffixType;
        [ShowIf("@IsStatic == false")]
        [LabelText("动态词缀类型")]
        public EItemDynamicAffixType DynamicAffixType;

        /// <summary>
        /// Reads only DynamicAffixType, not IsStatic, and drives the visibility of Attr, Skill and
        /// ExtraAttr; for example ValueDecrease gives true, Poison gives false.
        /// </summary>
        public bool IsValueChange {
            get {
                return DynamicAffixType is EItemDynamicAffixType.ValueIncrease or EItemDynamicAffixType.ValueDecrease 
                    or EItemDynamicAffixType.RewardRoll or EItemDynamicAffixType.PunishRoll;
            }
        }
        
        /// <summary>
        /// False for every static affix and for six dynamic types; for example IsStatic false with
        /// Poison gives false, while IsStatic false with ValueIncrease gives true, so Level is
        /// shown.
        /// </summary>
        public bool ShowLevel {
            get {
                return IsStatic == false && DynamicAffixType != EItemDynamicAffixType.Bleed
                                         && DynamicAffixType != EItemDynamicAffixType.Fracture
                                         && DynamicAffixType != EItemDynamicAffixType.ArmorPiercing
                                         && DynamicAffixType != EItemDynamicAffixType.ArmorDestory
                                         && DynamicAffixType != EItemDynamicAffixType.Poison
                                         && DynamicAffixType != EItemDynamicAffixType.FractureOnly;
            }
        }
        [ShowIf("@ShowLevel == true")]
        [LabelText("等级")]
        public int Level = 1;
        [ShowIf("@IsValueChange")]
        [LabelText("属性")]
        public List<EHeroAttribute> Attr = new List<EHeroAttribute>();
        [ShowIf("@IsValueChange")]
        [LabelText("技能")]
        public List<GamePlayEvent.EExploreSkill> Skill = new List<GamePlayEvent.EExploreSkill>();
        [ShowIf("@IsValueChange")]
        [LabelText("额外属性")]
        public List<ERoleExtraAttribute> ExtraAttr = new List<ERoleExtraAttribute>();
    }

    /// <summary>
    /// A processing recipe keyed by the item it produces: with Id 1005, GetConfigName returns
    /// "1005" and GetFolderName returns "Game/ItemProcess".
    /// </summary>
    public class ItemProcessData : BaseSheetData {
        public const string FolderName = "Game/ItemProcess";

        /// <summary>
        /// Choosing an Id in the inspector runs _SetEItemResultType, which overwrites ProcessType.
        /// </summary>
        [LabelText("合成成功道具Id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [OnValueChanged("_SetEItemResultType")]
        public int Id;
        
        [LabelText("大成功道具Id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int BigSuccessId;

        [LabelText("失败道具Id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int FailureId;

        [LabelText("大失败道具Id")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int BigFailureId;
        
        [LabelText("大成功前缀list")]
        public List<ItemAffixData> ItemAffixDatas = new List<ItemAffixData>();
        
        [LabelText("加工结果类型")]
        public EItemResultType ProcessType;
            
        [LabelText("合成描述")]
        [HideInInspector]
        public LocalizationItemKeyData ProcessDes = new LocalizationItemKeyData();

        /// <summary>
        /// Options come from GetAllBindModKeys, which adds the all-modules entry to the module
        /// keys.
        /// </summary>
        [LabelText("可开启模组list")]
        [ValueDropdown("GetAllBindModKeys")]
        public List<string> ModList = new List<string>();

        [LabelText("是否显示")] 
        public bool IsShow = true;
        
        [LabelText("加工方案列表")] 
        public List<ItemProcessScheme> ItemProcessSchemes = new List<ItemProcessScheme>();

        /// <summary>
        /// BindingMagic and BindingItem both default to -1.
        /// </summary>
        [LabelText("绑定法术")] 
        public int BindingMagic = -1;
        
        /// <summary>
        /// Choices come from CreatorHelper.ModuleEditorInfo.ClueRecords; defaults to an empty
        /// string rather than null.
        /// </summary>
        [LabelText("绑定非规则模组线索")]
        [ValueDropdown("@CreatorHelper.ModuleEditorInfo.ClueRecords")]
        public string BindingClueKey = "";
        
        [LabelText("绑定道具")] 
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        public int BindingItem = -1;

        /// <summary>
        /// Runtime-only flags, hidden and excluded from Easy Save serialization, so they revert to
        /// false and 0 on load.
        /// </summary>
        [ES3NonSerializable] [HideInInspector]
        public bool IsItemCanProcess;
        [ES3NonSerializable] [HideInInspector]
        public int CountCanBeProcess;

        public override string GetConfigName() {
            return Id.ToString();
        }

        public override string GetFolderName() {
            return FolderName;
        }

        /// <summary>
        /// Finds the first item in MODHelper.GetItemDatas whose GetUniqueId equals Id and maps its
        /// ItemType: Weapon gives Weapon, Equipe gives Equipe, and every other type gives None.
        /// </summary>
        void _SetEItemResultType()
        {
            switch (MODHelper.GetItemDatas().Find((data => (data.GetUniqueId() == Id))).ItemType)
            {
                case EItemType.Weapon:
                    ProcessType = EItemResultType.Weapon;
                    break;
                
                case EItemType.Equipe: 
                    ProcessType = EItemResultType.Equipe;
                    break;

                default:
                    ProcessType = EItemResultType.None;
                    break;
            }
        }

        /// <summary>
        /// Appends the literal "所有模组" after the keys from MODHelper.GetAllModuleKeys, so it is
        /// always the last dropdown option.
        /// </summary>
        public List<string> GetAllBindModKeys()
        {
            List<string> modKeys = MODHelper.GetAllModuleKeys();
            modKeys.Add("所有模组");
            return modKeys;
        }
    }

    /// <summary>
    /// One way of making a recipe's item, with its costs; turning on CanMakeDirectly hides the
    /// skill-check settings.
    /// </summary>
    public class ItemProcessScheme : MOD_ES3Data
    {

        [LabelText("是否直接不过任何技能成功")]
        public bool CanMakeDirectly;
        /// <summary>
        /// 加工技能
        /// </summary>
        [LabelText("加工使用的技能")]
        [ShowIf("@!CanMakeDirectly")]
        public CheckSelectOperationData CheckSelectOperationData = new CheckSelectOperationData();
        /// <summary>
        /// 零件消耗
        /// </summary>
        [LabelText("零件消耗")]
        public int OriginCount;
        
        /// <summary>
        /// 额外消耗list
        /// </summary>
        [LabelText("二级属性消耗")]
        public List<ItemProcessAttrCostData> ExtraAttrCosts = new List<ItemProcessAttrCostData>();

        /// <summary>
        /// 道具消耗list
        /// </summary>
        [LabelText("道具消耗")]
        public List<ItemProcessItemCostData> ItemCosta = new List<ItemProcessItemCostData>();

        /// <summary>
        /// 加工过程类型
        /// </summary>
        [LabelText("加工过程类型")]
        public EItemProcessType EItemProcessType;
        
        /// <summary>
        /// 是否可以重来
        /// </summary>
        [LabelText("是否可以重来")]
        public bool CanRemedy;
        
        /// <summary>
        /// Runtime-only flag, hidden and not saved.
        /// </summary>
        [ES3NonSerializable] [HideInInspector]
        public bool IsSchemeCanProcess;

        /// <summary>
        /// One cost entry pairing an extra attribute with an amount.
        /// </summary>
        public class ItemProcessAttrCostData : MOD_ES3Data
        {
            public ERoleExtraAttribute ExtraAttr;
            public int Count;
        }
        
        /// <summary>
        /// One cost entry pairing an item Id, picked from the editor item list, with an amount.
        /// </summary>
        public class ItemProcessItemCostData : MOD_ES3Data
        {
            [ValueDropdown("@MODHelper.EditorConfigItemList")]
            public int ItemId;
            public int Count;
        }
    }

    /// <summary>
    /// A spell definition; GetConfigName returns the Id as text and GetFolderName returns
    /// "Game/Magic".
    /// </summary>
    public class MagicData : BaseSheetData {
        public const string FolderName = "Game/Magic";

        [TabGroup("基础信息", false, 0)]
        [LabelText("法术id")]
        public int Id;

        [TabGroup("基础信息", false, 0)]
        [LabelText("法术名")]
        public LocalizationMagicKeyData Name = new LocalizationMagicKeyData();

        [TabGroup("基础信息", false, 0)]
        [LabelText("法术简介")]
        public LocalizationMagicKeyData MagicDesc = new LocalizationMagicKeyData();

        [TabGroup("基础信息", false, 0)]
        [LabelText("法术效果描述")]
        public LocalizationMagicKeyData EffectDesc = new LocalizationMagicKeyData();

        /// <summary>
        /// Preset to the MagicIcon texture reference type.
        /// </summary>
        [TabGroup("基础信息", false, 0)]
        [LabelText("法术卡片配置")]
        public TextureResourceReference SpritePathReference = new TextureResourceReference()
        {
            ReferenceType = ETextureReferenceType.MagicIcon
        };

        /// <summary>
        /// Hidden in the inspector; a change calls Fresh, which has an empty body.
        /// </summary>
        [OnValueChanged("Fresh", false)]
        [HideInInspector]
        [LabelText("法术图鉴路径(已过时)")]
        public string SpritePath;
        
        /// <summary>
        /// Visible only outside play mode and excluded from Easy Save, so it never persists with
        /// the config.
        /// </summary>
        [ShowIf("@UnityEngine.Application.isPlaying == false")]
        [OnValueChanged("Fresh", false)]
        [ES3NonSerializable]
        public Sprite MagicSprite;

        [TabGroup("基础信息", false, 0)]
        [LabelText("法术类型")]
        public EMagicType Type;

        [TabGroup("基础信息", false, 0)]
        [LabelText("法术无法被取消")]
        public bool CannotBeCancelled;

        [TabGroup("法术效果-显示条件", false, 0)]
        [LabelText("法术获取类型")]
        public EMagicGetType MagicGetType;

        /// <summary>
        /// AnyCheckReach below selects, per its label, whether a single satisfied check is enough
        /// for display.
        /// </summary>
        [TabGroup("法术效果-显示条件", false, 0)]
        [LabelText("显示条件列表")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BattleSkillEvent.BattleSkillBaseCheck> ShowCheckList = new List<BattleSkillEvent.BattleSkillBaseCheck>();

        [TabGroup("法术效果-显示条件", false, 0)]
        [LabelText("任一条件满足即可显示")]
        public bool AnyCheckReach;

        [TabGroup("法术效果-使用限制", false, 0)]
        [LabelText("目标选择配置")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<TargetSelectData> TargetSelectDatas = new List<TargetSelectData>();

        [TabGroup("法术效果-使用限制", false, 0)]
        [LabelText("限制条件")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BattleSkillEvent.BattleSkillBaseCheck> CheckList = new List<BattleSkillEvent.BattleSkillBaseCheck>();

        [TabGroup("法术效果-使用限制", false, 0)]
        [LabelText("无法叠加")]
        public bool DisableOverlay;
        [TabGroup("法术效果-使用限制", false, 0)]
        [LabelText("场景限制")]
        public ItemInfoData.EUseLimit UseLimit;
        [TabGroup("法术效果-使用限制", false, 0)]
        [LabelText("任一条件满足即可")]
        public bool AnyLimitCheckReach;
        
        /// <summary>
        /// Unlike the other lists here, Costs has no initializer, so it stays null on a new
        /// instance until it is assigned or deserialized.
        /// </summary>
        [TabGroup("法术效果-消耗配置", false, 0)]
        [LabelText("消耗")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<MagicCostData> Costs;
        [TabGroup("法术效果-消耗配置", false, 0)]
        [LabelText("吟唱回合数")]
        public int CostRound;

        /// <summary>
        /// Gates the visibility of every dice field below.
        /// </summary>
        [TabGroup("法术效果-效果配置", false, 0)]
        [LabelText("激活骰子")]
        public bool NeedDice;
        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDice == true")]
        [LabelText("骰子类型")]
        public EDiceType DiceType;
        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDice == true")]
        [LabelText("投点检测类型")]
        public EDiceCheckType DiceCheckType;
        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDice == true")]
        [LabelText("投点结果类型")]
        public EDiceResultCheckType ResultCheckType;
        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDice == true")]
        [LabelText("骰子配置")]
        public DiceCheckConfigData DiceConfig = new DiceCheckConfigData();
        
        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDice == true")]
        [LabelText("自定义检测值")]
        public int SkillValue;
        
        
        [TabGroup("法术效果-效果配置", false, 0)]
        [LabelText("激活伤害")]
        public bool NeedDamage;
        
        /// <summary>
        /// No initializer, so CustomDamage starts null, and it is shown whatever NeedDamage holds.
        /// </summary>
        [TabGroup("法术效果-效果配置", false, 0)]
        [LabelText("自定义伤害")]
        public DamageData CustomDamage;

        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDamage == true")]
        [LabelText("伤害类型")]
        public EDamageValueType DamageValueType;

        /// <summary>
        /// Defaults to 1 and is shown only when NeedDamage is set.
        /// </summary>
        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDamage == true")]
        [LabelText("伤害倍数")]
        public float DamageRatio = 1;

        [TabGroup("法术效果-效果配置", false, 0)]
        [LabelText("效果配置")]
        [OnStateUpdate("@$property.State.Expanded = true")]
        public List<BattleSkillEffectData> MagicEffectList = new List<BattleSkillEffectData>();
        
        [TabGroup("其他配置", false, 0)]
        [LabelText("绑定角色")]
        public bool BindingCharacter;
        [TabGroup("其他配置", false, 0)]
        [ShowIf("@BindingCharacter == true")]
        [LabelText("绑定玩家操作角色")]
        public bool BindingHero;
        /// <summary>
        /// Shown only when a character is bound and the binding is not to the hero.
        /// </summary>
        [TabGroup("其他配置", false, 0)]
        [ShowIf("@BindingCharacter == true && BindingHero == false")]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("绑定指定角色")]
        public int BindingCharacterId;
        
        [TabGroup("其他配置", false, 0)]
        [LabelText("法术吟唱表现配置")]
        public EffectShowData EffectShow = new EffectShowData();
        
        /// <summary>
        /// Declared after the other-settings tab, but the TabGroup name places it in the effect tab
        /// with the other damage fields.
        /// </summary>
        [TabGroup("法术效果-效果配置", false, 0)]
        [ShowIf("@NeedDamage == true")]
        [LabelText("致命一击")]
        public bool IsCritical;

        public override string GetConfigName() {
            return Id.ToString();
        }
        
        public override string GetFolderName() {
            return FolderName;
        }

        /// <summary>
        /// Empty body; serves only as the OnValueChanged target for SpritePath.
        /// </summary>
        public void Fresh() {
        }
    }
}
