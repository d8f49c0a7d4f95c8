/*
 * Plain data holders with public fields and no behaviour. One keeps a role's values: stats, sanity
 * settings, dice pools, skills, traits and base weapon. The other keeps a unit's relation state
 * and last location. Neither class copies or restores anything itself. Whatever fills and reads
 * the fields decides whether they hold independent copies or shared references.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.SkillData;
using System.Dynamic;

/// <summary>
/// 角色备份数据
/// </summary>
public class SaveRoleBackupData
{
    public VariableData<int> LuckVBackup;
    public VariableData<int> HpBackup;
    public VariableData<int> MpBackup;

    public VariableData<int> SanBackup;
    public VariableData<int> AutoRecoverHpBackup;
    public VariableData<int> AutoRecoverMpBackup;
    public VariableData<int> ArmorBackup;
    public VariableData<int> ExtraDodgeValueBackup;
    public VariableData<int> MaxDodgeValueBackup;
    public VariableData<int> ExtraSpeedBackup;
    public VariableData<int> AdditionalExperienceTraitLimitBackup;
    public BaseAttribute AttributeBackup;

    public VariableData<int> MaxSanBackup;
    public VariableData<int> NewPersonUseSanBackup;
    public VariableData<int> AddConceptRecoverSanBackup;
    /// <summary>
    /// Held as VariableData&lt;float&gt; because it is a ratio, unlike the int-valued neighbours.
    /// </summary>
    public VariableData<float> SanCheckFailRatioBackup;
    public VariableData<int> GreatSuccessBorderBackup;
    public VariableData<int> GreatFailBorderBackup;
    public SanStateRangeData SanRangeDataBackup;

    public VariableData<int> AddDiceAgainConsumeBackup;//消耗理智增加再投一次的扩展骰子次数(属性变化影响骰子消耗理智的倍率，不能被临时改变)
    /// <summary>
    /// Lists are stored exactly as assigned and nothing here copies their contents, so storing a
    /// live list makes the backup follow later changes to it.
    /// </summary>
    public List<RoleSkill> RoleSkillsBackup;
    public List<BattleSkillData> BattleSkillsBackup;//当前携带的战斗技能(引用)
    public VariableData<int> AddVariableValueBackup;//临时增减变数值

    public MOD_Dynamic_Item BaseWeaponBackup;

    //Trait
    public List<MOD_Dynamic_Trait> TraitsBackup;
    public DiceVariableData AttackExtraDiceBackup;
    public VariableData<int> StrickBackCountBackup; //反击次数
    public VariableData<int> PursueAttackCountBackup; //追击次数

    public DiceVariableData CommonExDiceBackup; //多骰子
    public DiceVariableData CurrentSanExDiceBackup; //多骰子
    public DiceVariableData DodgeExDiceBackup; //闪避骰池增加
}

/// <summary>
/// 单位记录备份数据
/// </summary>
public class UnitRecordBackupData
{
    /// <summary>
    /// Holds the unit's relation state and last location as assigned objects, with no copying or
    /// validation.
    /// </summary>
    public RoleRelationRecordData RelationStateBackup;
    public LocationRecordData LastLoactionBackup;
}
