/*
 * Defines the stored configuration of one battle skill and its nested effect, target and dice
 * rows, laid out for the Odin inspector with tabs and ShowIf conditions that hide fields not
 * relevant to the current flags. ShowIf only hides a field, so its value stays on the object. At
 * runtime GetNameKeyData picks the name to show: it sorts a copy of OverrideNames by descending
 * Priority and returns the first entry whose IsReach passes for the role, falling back to Name.
 * GetFolderName picks the storage folder from IsMonster, and GetConfigName returns the Id as text.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
/// <summary>
/// 战斗技能
/// </summary>
[LabelText("战斗技能")]
public class BattleSkillTableData : BaseSheetData
{
    
    [TabGroup("基础信息")]
    [LabelText("技能id")]
    public int Id; 
    [TabGroup("基础信息")]
    [LabelText("技能名")]
    public LocalizationBattleSkillKeyData Name= new LocalizationBattleSkillKeyData(); 
    [TabGroup("基础信息")]
    [LabelText("覆写技能名")]
    public bool IsOverrideName; 
    /// <summary>
    /// Read by GetNameKeyData only when IsOverrideName is true and a role is given. Its stored
    /// order never changes, because the lookup sorts a copy.
    /// </summary>
    [TabGroup("基础信息")]
    [LabelText("覆写技能名配置")]
    [ShowIf("@IsOverrideName == true")]
    public System.Collections.Generic.List<OverrideBattleSkillNameData> OverrideNames= new System.Collections.Generic.List<OverrideBattleSkillNameData>(); 
    [TabGroup("基础信息")]
    [LabelText("技能描述")]
    public LocalizationBattleSkillKeyData Description = new LocalizationBattleSkillKeyData(); 
    [TabGroup("基础信息")]
    [LabelText("效果描述")]
    public LocalizationBattleSkillKeyData EffectDesc= new LocalizationBattleSkillKeyData(); 
    [TabGroup("基础信息")]
    [LabelText("备注")]
    public string Comment; 
    
    /// <summary>
    /// Switches GetFolderName to MonsterFolderName. In the inspector it swaps the player-side
    /// options for monster ones, such as UseCustomAttackEffectType and SkillValue.
    /// </summary>
    [TabGroup("额外数据")]
    [LabelText("是否为怪物技能")]
    public bool IsMonster; 
    [TabGroup("额外数据")]
    [LabelText("显示优先级")]
    public int ShowPriority; 
    [TabGroup("额外数据")]
    [LabelText("技能类型")]
    public Game.SkillData.ESkillType SkillType;
    [TabGroup("额外数据")]
    [LabelText("行动类型")]
    [OnValueChanged("Fresh")]
    public EBattleActionType ActionType; 
    [TabGroup("额外数据")]
    [LabelText("触发武器类型")]
    [ShowIf("@IsMonster == false")]
    public Game.SkillData.EAttackType TriggerWeaponType; 
    [TabGroup("额外数据")]
    [LabelText("机制类技能")]
    [ShowIf("@IsMonster == false")]
    public bool IsMachiningSkill; 
    [TabGroup("额外数据")]
    [LabelText("是否为消耗道具的技能")]
    public bool IsUseItem; 
    [TabGroup("额外数据")]
    [LabelText("行动无法被取消")]
    public bool CannotBeCancelled; 
    [TabGroup("额外数据")]
    [LabelText("不显示在技能选择列表中")]
    public bool HideInSkillSelectList; 
    [TabGroup("额外数据")]
    [LabelText("不满足条件时可以显示在非可选列表中")]
    public bool CanShowInUnselectSkillList; 
    [TabGroup("额外数据")]
    [LabelText("绑定角色")]
    public bool BindingCharacter; 
    [TabGroup("额外数据")]
    [LabelText("绑定玩家操作角色")]
    [ShowIf("@BindingCharacter == true")]
    public bool BindingHero; 
    /// <summary>
    /// Visible only for a single fixed binding: BindingCharacter on, and neither BindingHero nor
    /// BindingCharacters set. Turning BindingCharacters on shows BindingDataList instead.
    /// </summary>
    [TabGroup("额外数据")]
    [LabelText("绑定指定角色")]
    [ShowIf("@BindingCharacter == true && BindingHero == false && BindingCharacters == false")]
    [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
    public int BindingCharacterId; 
    [TabGroup("额外数据")]
    [LabelText("绑定多个角色")]
    [ShowIf("@BindingCharacter == true")]
    public bool BindingCharacters; 
    [TabGroup("额外数据")]
    [LabelText("绑定角色配置")]
    [ShowIf("@BindingCharacter == true && BindingCharacters == true")]
    public System.Collections.Generic.List<BattleSkillBindingCharacterData> BindingDataList= new System.Collections.Generic.List<BattleSkillBindingCharacterData>(); 
    
    
    /// <summary>
    /// Editor-only preview: ES3NonSerializable keeps it out of Easy Save data, and it is shown only
    /// outside play mode.
    /// </summary>
    [TabGroup("技能图标-通用技能图标配置")]
    [ES3NonSerializable]
    [ShowIf("@UnityEngine.Application.isPlaying == false")]
    [OnValueChanged("Fresh")]
    public Sprite SkillIcon;
    
    [TabGroup("技能图标-通用技能图标配置")]
    [HideInInspector]
    [LabelText("角色技能图标路径(已过时)")]
    public string BattleSkillIcon; 
    
    [TabGroup("技能图标-通用技能图标配置")]
    [HideInInspector]
    [LabelText("怪物技能图标路径(已过时)")]
    public string MonsterSkillIcon; 
    
    /// <summary>
    /// Each icon reference is created with ReferenceType SkillIcon, so new skills start with that
    /// type. This one is visible only for non-monster skills with UseCustomIcon on; monster skills
    /// use MonsterSkillIconReference.
    /// </summary>
    [TabGroup("技能图标-通用技能图标配置")]
    [ShowIf("@IsMonster == false && UseCustomIcon == true")]
    [LabelText("新版角色技能图标路径")]
    public TextureResourceReference BattleSkillIconReference = new TextureResourceReference(){ReferenceType = ETextureReferenceType.SkillIcon};
    
    [TabGroup("技能图标-通用技能图标配置")]
    [ShowIf("@IsMonster == true")]
    [LabelText("新版怪物技能图标路径")]
    public TextureResourceReference MonsterSkillIconReference = new TextureResourceReference(){ReferenceType = ETextureReferenceType.SkillIcon};
    
    [TabGroup("技能图标-通用技能图标配置")]
    [LabelText("使用自定义图标")]
    [ShowIf("@IsMonster == false")]
    [OnValueChanged("Fresh")]
    public bool UseCustomIcon; 
    
    
    /// <summary>
    /// Editor-only like SkillIcon: not saved by Easy Save, and shown only outside play mode while
    /// UseCustomSkillElementIcon is on.
    /// </summary>
    [TabGroup("技能图标-技能选择列表图标配置")]
    [ES3NonSerializable]
    [ShowIf("@UnityEngine.Application.isPlaying == false && UseCustomSkillElementIcon == true")]
    [OnValueChanged("FreshSkillElementIcon")]
    public Sprite SkillElementIcon;
    
    [TabGroup("技能图标-技能选择列表图标配置")]
    [HideInInspector]
    [LabelText("自定义图标路径(已过时)")]
    public string CustomSkillElementIconPath; 
    
    [TabGroup("技能图标-技能选择列表图标配置")]
    [ShowIf("@UseCustomSkillElementIcon == true")]
    [LabelText("新版自定义图标路径")]
    public TextureResourceReference CustomSkillElementIconReference = new TextureResourceReference(){ReferenceType = ETextureReferenceType.SkillIcon};
    
    [TabGroup("技能图标-技能选择列表图标配置")]
    [LabelText("使用自定义图标")]
    public bool UseCustomSkillElementIcon; 
    
    
    [TabGroup("技能效果-显示条件配置")]
    [LabelText("显示条件")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck> ShowCheck= new System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck>(); 
    [TabGroup("技能效果-显示条件配置")]
    [LabelText("任一条件满足即可显示")]
    public bool AnyCheckReach; 
    
    
    /// <summary>
    /// Hidden when UseItemTargetType is on. OnStateUpdate keeps the list unfolded every time the
    /// inspector updates its state.
    /// </summary>
    [TabGroup("技能效果-目标配置")]
    [LabelText("目标选择配置")]
    [ShowIf("@UseItemTargetType == false")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public System.Collections.Generic.List<TargetSelectData> TargetSelectDatas= new System.Collections.Generic.List<TargetSelectData>(); 
    
    [TabGroup("技能效果-目标配置")]
    [LabelText("使用已选择道具配置")]
    public bool UseItemTargetType; 
    
    [TabGroup("技能效果-目标配置")]
    [LabelText("使用武器最大选择数量")]
    [ShowIf("@UseItemTargetType == false")]
    public bool UseWeaponSelectCount; 
    
    /// <summary>
    /// Defaults to 1. Visible only when neither UseWeaponSelectCount nor UseItemTargetType is on.
    /// </summary>
    [TabGroup("技能效果-目标配置")]
    [LabelText("最大目标选择数量")]
    [ShowIf("@UseWeaponSelectCount == false && UseItemTargetType == false")]
    public int MaxSelectCount = 1 ; 
    
    
    [TabGroup("技能效果-效果配置")]
    [LabelText("激活骰子")]
    public bool NeedDice; 
    /// <summary>
    /// When on, DiceCheckType and ResultCheckType are hidden.
    /// </summary>
    [TabGroup("技能效果-效果配置")]
    [LabelText("使用武器的骰子配置")]
    [ShowIf("@NeedDice == true")]
    public bool UseWeaponDiceConfig; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("骰子类型")]
    [ShowIf("@NeedDice == true")]
    public EDiceType DiceType;
    [TabGroup("技能效果-效果配置")]
    [LabelText("投点检测类型")]
    [ShowIf("@NeedDice == true && UseWeaponDiceConfig == false")]
    public EDiceCheckType DiceCheckType;
    [TabGroup("技能效果-效果配置")]
    [LabelText("投点结果类型")]
    [ShowIf("@NeedDice == true && UseWeaponDiceConfig == false")]
    public EDiceResultCheckType ResultCheckType;
    /// <summary>
    /// Both UseWeaponAttackEffectType and UseThrowItemEffectType show only for non-monster skills,
    /// and UseCustomAttackEffectType only for monster skills; all three need NeedDice.
    /// </summary>
    [TabGroup("技能效果-效果配置")]
    [LabelText("使用装备武器的抵抗类型")]
    [ShowIf("@NeedDice == true && IsMonster == false")]
    public bool UseWeaponAttackEffectType; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("使用自定义伤害抵抗类型")]
    [ShowIf("@NeedDice == true && IsMonster == true")]
    public bool UseCustomAttackEffectType; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("投掷道具特殊处理")]
    [ShowIf("@NeedDice == true && IsMonster == false")]
    public bool UseThrowItemEffectType; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("伤害抵抗类型")]
    [ShowIf("@NeedDice == true && IsMonster == true && UseCustomAttackEffectType == true")]
    public Game.SkillData.EAttackEffectType AttackEffectType;
    /// <summary>
    /// IgnoreSelfDice and IgnoreTargetDice are visible whenever either attack effect type flag is
    /// on. Unlike their neighbours, their condition does not include NeedDice.
    /// </summary>
    [TabGroup("技能效果-效果配置")]
    [LabelText("我方不投点")]
    [ShowIf("@UseCustomAttackEffectType == true || UseWeaponAttackEffectType == true")]
    public bool IgnoreSelfDice;
    [TabGroup("技能效果-效果配置")]
    [LabelText("目标不投点")]
    [ShowIf("@UseCustomAttackEffectType == true || UseWeaponAttackEffectType == true")]
    public bool IgnoreTargetDice;
    /// <summary>
    /// Shown only when NeedDice is on and none of the three effect type flags is set. It has no
    /// initializer, so it stays null until assigned or loaded.
    /// </summary>
    [TabGroup("技能效果-效果配置")]
    [ShowIf("@NeedDice == true && UseWeaponAttackEffectType == false && UseCustomAttackEffectType == false && UseThrowItemEffectType == false")]
    [LabelText("骰子配置")]
    public DiceCheckConfigData DiceConfig;
    [TabGroup("技能效果-效果配置")]
    [LabelText("自定义技能值")]
    [ShowIf("@NeedDice == true&&IsMonster == true")]
    public int SkillValue; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("激活伤害")]
    public bool NeedDamage; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("直接造成伤害")]
    [ShowIf("@NeedDamage == true")]
    public bool DirectDamage; 
    /// <summary>
    /// When on, CustomDamage is hidden from the inspector.
    /// </summary>
    [TabGroup("技能效果-效果配置")]
    [LabelText("使用装备的武器伤害配置")]
    [ShowIf("@NeedDamage == true")]
    public bool UseWeaponDamage; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("自定义伤害")]
    [ShowIf("@NeedDamage == true && UseWeaponDamage == false")]
    public DamageData CustomDamage;
    /// <summary>
    /// A new skill starts with DamageValueType Random and DamageRatio 1.
    /// </summary>
    [TabGroup("技能效果-效果配置")]
    [LabelText("伤害类型")]
    [ShowIf("@NeedDamage == true")]
    public EDamageValueType DamageValueType = EDamageValueType.Random; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("伤害倍数")]
    [ShowIf("@NeedDamage == true")]
    public float DamageRatio = 1; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("致命一击")]
    [ShowIf("@NeedDamage == true")]
    public bool IsCritical; 
    [TabGroup("技能效果-效果配置")]
    [LabelText("禁用副手武器")]
    public bool DisableOffhandWeapon; 
    
    
    [TabGroup("技能效果-效果配置")]
    [LabelText("效果配置")]
    [OnStateUpdate("@$property.State.Expanded = true")]
    public System.Collections.Generic.List<BattleSkillEffectData> EffectList= new System.Collections.Generic.List<BattleSkillEffectData>(); 
    
    
    /// <summary>
    /// Gives the decimal text of Id. For example, Id 1024 gives "1024", so two skills with the same
    /// Id get the same config name.
    /// </summary>
    public override string GetConfigName()
    {
        return Id.ToString();
    }

    /// <summary>
    /// Monster skills go under MonsterFolderName and all other skills under FolderName.
    /// </summary>
    public override string GetFolderName()
    {
        if (IsMonster)
        {
            return MonsterFolderName;
        }
        return FolderName;
    }
    
    /// <summary>
    /// Returns the localization key for the skill name as seen by role. A null role, IsOverrideName
    /// off, or a null or empty OverrideNames all go straight to Name.
    /// </summary>
    public LocalizationBattleSkillKeyData GetNameKeyData(Game.BattleRole role)
    {
        //如果有覆写数据，则使用第一个满足条件的
        if (role != null && IsOverrideName && OverrideNames != null && OverrideNames.Count > 0)
        {
            // List.Sort reorders in place, so the sort works on a copy and leaves the serialized
            // order of OverrideNames unchanged.
            var overrideNames = new System.Collections.Generic.List<OverrideBattleSkillNameData>();
            overrideNames.AddRange(OverrideNames);
            //按优先级排序
            overrideNames.Sort((x, y) => y.Priority.CompareTo(x.Priority));
            //满足条件的第一个
            for (int i = 0; i < overrideNames.Count; i++)
            {
                // The comparer puts the highest Priority first, so priorities 1, 5, 3 are tried as
                // 5, 3, 1. List.Sort is unstable, so entries with equal Priority may be tried in
                // either order.
                var item = overrideNames[i];
                if (item.IsReach(role))
                {
                    // The first entry that is reached wins, and later entries are not evaluated.
                    return item.OverrideName;
                }
            }
        }
        //原技能名
        return Name;
    }

    public void Fresh()
    {
        
    }

    public void FreshSkillElementIcon()
    {
        
    }

    /// <summary>
    /// GetFolderName returns these folder paths. Being const, their values are compiled into every
    /// caller.
    /// </summary>
    public const string FolderName = "Game/BattleSkill";
    public const string MonsterFolderName = "Game/MonsterBattleSkill";
}

/// <summary>
/// One entry of EffectList that pairs a trigger point, a condition list and its AnyCheckReach flag
/// with the list of options. OnStateUpdate keeps each entry unfolded in the inspector.
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class BattleSkillEffectData : MOD_ES3Data
{
    [LabelText("效果触发节点")]
    public EBattleSkillTrigger Trigger;
    [LabelText("任一条件通过即可")]
    public bool AnyCheckReach;
    [LabelText("效果生效条件")]
    public System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck> EffectChecks= new System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck>(); 
    [LabelText("效果列表")]
    public System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption> EffectOption= new System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseOption>(); 
}

/// <summary>
/// One target rule in TargetSelectDatas. TargetType is hidden when UseWeaponTargetType is on,
/// TargetId shows only for Fixed, and RandomSelectTarget shows only for the three Random target
/// types.
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class TargetSelectData : MOD_ES3Data
{
    [LabelText("目标类型")]
    [ShowIf("@UseWeaponTargetType == false")]
    public ETargetSelect TargetType;
    [LabelText("目标ID")]
    [ShowIf("@TargetType == ETargetSelect.Fixed")]
    [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
    public int TargetId;
    [LabelText("使用装备武器的目标类型")]
    public bool UseWeaponTargetType;
    [LabelText("随机乱序选取")]
    [ShowIf("@TargetType == ETargetSelect.All_Random || TargetType == ETargetSelect.Enemy_Random || TargetType == ETargetSelect.Self_Random")]
    public bool RandomSelectTarget;
    [LabelText("可以选取倒下目标")]
    public bool CanChooseDeathRole;
    
    [LabelText("目标类型生效条件")]
    public System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck> Checks= new System.Collections.Generic.List<BattleSkillEvent.BattleSkillBaseCheck>(); 
}

/// <summary>
/// Pairs the own-side and target-side dice settings. Neither field has an initializer, so both are
/// null on a new instance until assigned or loaded.
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class DiceCheckConfigData : MOD_ES3Data
{
    [LabelText("我方骰子配置")]
    public DiceCheckElementData SelfDiceData;
    [LabelText("目标骰子配置")]
    public DiceCheckElementData TargetDiceData;
}

/// <summary>
/// CheckType decides which source field is visible: Attr for Attr, ExtraAttr for ExtraAttr, Skill
/// for Skill or Unite, and UniteSkill only for Unite. A Unite check therefore edits two skills.
/// </summary>
[OnStateUpdate("@$property.State.Expanded = true")]
public class DiceCheckElementData : MOD_ES3Data
{
    [LabelText("检定类型")]
    public EDiceValueType CheckType;
    [LabelText("基础属性")]
    [ShowIf("@CheckType == EDiceValueType.Attr")]
    public EHeroAttribute Attr;
    [LabelText("额外属性")]
    [ShowIf("@CheckType == EDiceValueType.ExtraAttr")]
    public ERoleExtraAttribute ExtraAttr;
    [LabelText("技能")]
    [ShowIf("@CheckType == EDiceValueType.Skill || CheckType == EDiceValueType.Unite")]
    public GamePlayEvent.EExploreSkill Skill;
    [LabelText("联合检定技能")]
    [ShowIf("@CheckType == EDiceValueType.Unite")]
    public GamePlayEvent.EExploreSkill UniteSkill;
    [LabelText("检定难度")]
    public EDiceResult TargetResult;
    /// <summary>
    /// OverrideCheckValue and OverrideCheckString are visible only while this is on.
    /// </summary>
    [LabelText("覆写骰子数据")]
    public bool IsOverrideCheck;
    [LabelText("覆写属性值")]
    [ShowIf("@IsOverrideCheck == true")]
    public int OverrideCheckValue;
    [LabelText("覆写检定值")]
    [ShowIf("@IsOverrideCheck == true")]
    public string OverrideCheckString;
    [LabelText("目标类型")]
    public  BattleSkillEvent.ETargetType TargetType;
    /// <summary>
    /// Range limits only the inspector slider to 0..1, not values set from code or loaded data. The
    /// default is 1.
    /// </summary>
    [LabelText("检定值系数")]
    [Range(0,1)]
    public float CheckValueRatio = 1;
}
}
