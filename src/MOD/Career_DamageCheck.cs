/*
 * Tests a hit against configured damage conditions, using the RoleHitData passed as the first
 * argument. The inspector hides most main filters while another is set: damage type, extra
 * attribute, skill ids, weapon, monster skill, attacker, target and ally side. IsReach checks
 * these filters in a fixed order and returns at the first one that is set and has the data it
 * needs. An enabled damage value check runs before all of them and normally decides the result by
 * itself. Without it, a zero-damage hit fails unless IgnoreDamageValue is set.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;

namespace MOD;

[LabelText("伤害检测(目前仅响应造成伤害的触发节点)")]
public class Career_DamageCheck : CareerBaseCheck
{
    /// <summary>
    /// Damage type, extra attribute, skill ids, weapon, attacker, target and ally side each hide
    /// while another of them is set. The monster-skill flag stays visible while an extra attribute
    /// or skill ids are set.
    /// </summary>
    [ShowIf("@DamageAttr == EDamageAttr.None " +
            "&& SkillIDs.Count == 0 " +
            "&& CheckWeapon == false " +
            "&& CheckAttacker == false " +
            "&& CheckTarget == false " +
            "&& CheckMonsterSkill == false " +
            "&& CheckAllySide == false")]
    [LabelText("检查伤害类型")]
    public bool CheckDamageType;
        
    [ShowIf("@CheckDamageType == true")]
    [LabelText("伤害类型检查")]
    public Game.SkillData.EDamageType DamageType;

    [ShowIf("@CheckDamageType == false " +
            "&& CheckWeapon == false " +
            "&& SkillIDs.Count == 0 " +
            "&& CheckAttacker == false " +
            "&& CheckTarget == false " +
            "&& CheckMonsterSkill == false " +
            "&& CheckAllySide == false")]
    [LabelText("额外伤害属性")]
    public EDamageAttr DamageAttr;
    
    
    /// <summary>
    /// A non-empty list decides the result ahead of every later filter in IsReach, and it never
    /// matches monster skills.
    /// </summary>
    [ShowIf("@CheckDamageType == false " +
            "&& DamageAttr == EDamageAttr.None " +
            "&& CheckWeapon == false " +
            "&& CheckAttacker == false " +
            "&& CheckTarget == false " +
            "&& CheckMonsterSkill == false " +
            "&& CheckAllySide == false")]
    [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
    [LabelText("技能id")]
    public List<int> SkillIDs = new List<int>();
        
    [ShowIf("@CheckDamageType == false " +
            "&& DamageAttr == EDamageAttr.None " +
            "&& SkillIDs.Count == 0 " +
            "&& CheckAttacker == false " +
            "&& CheckTarget == false " +
            "&& CheckMonsterSkill == false " +
            "&& CheckAllySide == false")]
    [LabelText("检查武器相关")]
    public bool CheckWeapon;

    [ShowIf("@CheckWeapon == true")]
    [LabelText("武器攻击类型")]
    public Game.SkillData.EAttackType WeaponAttackType = Game.SkillData.EAttackType.None;
        
    [ShowIf("@CheckWeapon == true")]
    [ValueDropdown("@MODHelper.EditorConfigItemList")]
    [LabelText("武器id")]
    public int WeaponId;

    [ShowIf("@CheckDamageType == false " +
            "&& CheckWeapon == false " +
            "&& CheckAttacker == false " +
            "&& CheckTarget == false " +
            "&& CheckAllySide == false")]
    [LabelText("检查是否为怪物技能")]
    public bool CheckMonsterSkill;

    [ShowIf("@CheckMonsterSkill == true")]
    [LabelText("是否为怪物技能")]
    public bool IsMonsterSkill;

    [ShowIf("@CheckDamageType == false " +
            "&& DamageAttr == EDamageAttr.None " +
            "&& SkillIDs.Count == 0 " +
            "&& CheckWeapon == false " +
            "&& CheckTarget == false " +
            "&& CheckMonsterSkill == false " +
            "&& CheckAllySide == false")]
    [LabelText("检查攻击方")]
    public bool CheckAttacker;
    
    [ShowIf("@CheckDamageType == false " +
            "&& DamageAttr == EDamageAttr.None " +
            "&& SkillIDs.Count == 0 " +
            "&& CheckWeapon == false " +
            "&& CheckAttacker == false " +
            "&& CheckMonsterSkill == false " +
            "&& CheckAllySide == false")]
    [LabelText("检查受击方")]
    public bool CheckTarget;

    /// <summary>
    /// Shared by the attacker and target checks. When false, the checked role's ConfigId must equal
    /// CharacterId.
    /// </summary>
    [ShowIf("@CheckAttacker == true || CheckTarget == true")]
    [LabelText("是否为玩家操作角色")]
    public bool IsHero;

    [ShowIf("@(CheckAttacker == true || CheckTarget == true) && IsHero == false")]
    [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
    [LabelText("角色Id")]
    public int CharacterId;

    [ShowIf("@CheckDamageType == false " +
            "&& DamageAttr == EDamageAttr.None " +
            "&& SkillIDs.Count == 0 " +
            "&& CheckWeapon == false " +
            "&& CheckTarget == false " +
            "&& CheckAttacker == false " +
            "&& CheckMonsterSkill == false")]
    [LabelText("检查攻击方和受击方的阵营")]
    public bool CheckAllySide;

    [ShowIf("@CheckAllySide == true")]
    [LabelText("是否为敌人")]
    public bool IsEnemy;

    /// <summary>
    /// CheckDamageValue and IgnoreDamageValue hide each other, and IsReach tests IgnoreDamageValue
    /// first.
    /// </summary>
    [ShowIf("@IgnoreDamageValue == false")]
    [LabelText("检查伤害数值")]
    public bool CheckDamageValue;
    
    [ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true")]
    [LabelText("对比类型")]
    public ECompareType DamageCompareType;

    [ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true")]
    [LabelText("和受击方的最大血量比例进行对比")]
    public bool CompareWithMaxHp = false;

    /// <summary>
    /// Example: a target max HP of 200 and CompareRatio 0.5 give 100, which is compared with the
    /// hit damage using DamageCompareType.
    /// </summary>
    [ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true && CompareWithMaxHp == true")]
    [LabelText("比例系数")]
    public float CompareRatio;

    [ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true && CompareWithMaxHp == false")]
    [LabelText("对比数值")]
    public int DamageCompareValue;
    
    [ShowIf("@CheckDamageValue == false")]
    [LabelText("忽略伤害数值")]
    public bool IgnoreDamageValue = false;

    /// <summary>
    /// Only args[0] is read; anything other than a RoleHitData returns false.
    /// </summary>
    public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
    {
        if (args != null && args.Length > 0 && args[0] is RoleHitData)
        {
            RoleHitData hitData = args[0] as RoleHitData;
            if (!IgnoreDamageValue)
            {
                if (CheckDamageValue)
                {
                    // The reference is the hit target's max for CurrentHp times CompareRatio. With
                    // no target or target data, the value check is skipped and the filters below
                    // decide.
                    if (CompareWithMaxHp)
                    {
                        if (hitData.Target != null && hitData.Target.Data != null)
                        {
                            float compareValue = hitData.Target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) * CompareRatio;
                            // Returns here on either outcome, so no later filter is consulted once
                            // a value comparison is made.
                            return BattleHelper.CheckCompareResult(DamageCompareType, compareValue, hitData.Damage);
                        }
                    }
                    else
                    {
                        return BattleHelper.CheckCompareResult(DamageCompareType, DamageCompareValue, hitData.Damage);
                    }
                }
                else
                {
                    // Without a value check, a hit that deals 0 damage never passes.
                    if (hitData.Damage == 0)
                    {
                        return false;
                    }
                }
            }

            // Filters run in this order and the first applicable one returns. A filter whose data
            // is missing, such as a null DamageData, falls through to the next one.
            if (SkillIDs != null && SkillIDs.Count > 0)
            {
                return !hitData.IsMonsterSkill && SkillIDs.Contains(hitData.SkillID);
            }

            if (CheckDamageType && hitData.DamageData != null)
            {
                return hitData.DamageData.DamageType == DamageType;
            }

            if (DamageAttr != EDamageAttr.None && hitData.DamageData != null && hitData.DamageData.AddAttrs != null && hitData.DamageData.AddAttrs.Contains(DamageAttr))
            {
                return true;
            }

            // Applies only to weapon damage with a complete weapon config; any other hit falls
            // through to the later filters.
            if (CheckWeapon && hitData.AddData != null && hitData.AddData.IsWeaponDamage && hitData.AddData.Weapon != null && hitData.AddData.Weapon.Config != null && hitData.AddData.Weapon.Config.Weapon != null)
            {
                WeaponConfigData weaponConfigData = hitData.AddData.Weapon.Config.Weapon;
                bool typeResult = true;
                if (WeaponAttackType != Game.SkillData.EAttackType.None)
                {
                    typeResult = weaponConfigData.AttackType == WeaponAttackType;
                }

                bool idResult = true;
                if (WeaponId > 0)
                {
                    idResult = hitData.AddData.Weapon.Id == WeaponId;
                }

                return typeResult && idResult;
            }

            // Hits with SkillID 0 skip the monster-skill test.
            if (CheckMonsterSkill && hitData.SkillID != 0)
            {
                return IsMonsterSkill == hitData.IsMonsterSkill;
            }

            // Attacker takes precedence over target if both flags are set. A null role falls
            // through to the ally-side test.
            if (CheckAttacker)
            {
                BattleRole otherRole = hitData.Attacker;
                if (otherRole != null)
                {
                    if (IsHero)
                    {
                        return otherRole.IsHero;
                    }
                    else
                    {
                        return otherRole.Data.ConfigId == CharacterId;
                    }
                }
            }
            else if (CheckTarget)
            {
                BattleRole otherRole = hitData.Target;
                if (otherRole != null)
                {
                    if (IsHero)
                    {
                        return otherRole.IsHero;
                    }
                    else
                    {
                        return otherRole.Data.ConfigId == CharacterId;
                    }
                }
            }
            
            if (CheckAllySide)
            {
                BattleRole attackerRole = hitData.Attacker;
                BattleRole targetRole = hitData.Target;
                // A role hitting itself, or a hit missing either side, does not satisfy the side
                // test and ends in false.
                if (attackerRole != null && targetRole != null && attackerRole != targetRole)
                {
                    if (IsEnemy)
                    {
                        return attackerRole.IsAlly != targetRole.IsAlly;
                    }
                    return attackerRole.IsAlly == targetRole.IsAlly;
                }
            }
        }
        // Reached when no filter applied or none had the data it needed.
        return false;
    }
}
