using MOD;
using Sirenix.OdinInspector;
using Game.SkillData;

#if UNITY_EDITOR
using System;
#else
using Game;
#endif

namespace MOD
{
	/// <summary>
	/// 伤害检测{id}
	/// 目前响应被击时、攻击命中时、被造成伤害时和受击伤害计算开始前的触发节点
	/// </summary>
	[LabelText("伤害检测(目前响应被击时、攻击命中时、被造成伤害时和受击伤害计算开始前的触发节点)")]
	public class Buff_DamageCheck : BaseBuffCheck
	{
		[LabelText("检查伤害类型")]
		[ShowIf("@DamageAttr == EDamageAttr.None && SkillID == 0 && CheckWeapon == false && CheckAttacker == false && CheckTarget == false && CheckMonsterSkill == false && CheckAllySide == false")]
		public bool CheckDamageType;

		[LabelText("伤害类型检查")]
		[ShowIf("@CheckDamageType == true")]
		public EDamageType DamageType;

		[LabelText("额外伤害属性")]
        [ShowIf("@CheckDamageType == false && CheckWeapon == false && SkillID == 0 && CheckAttacker == false && CheckTarget == false && CheckMonsterSkill == false && CheckAllySide == false")]
		public EDamageAttr DamageAttr;

		[LabelText("技能id")]
		[ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        [ShowIf("@CheckDamageType == false && DamageAttr == EDamageAttr.None && CheckWeapon == false && CheckAttacker == false && CheckTarget == false && CheckMonsterSkill == false && CheckAllySide == false")]
		public int SkillID;

		[LabelText("检查武器相关")]
		[ShowIf("@CheckDamageType == false && DamageAttr == EDamageAttr.None && SkillID == 0 && CheckAttacker == false && CheckTarget == false && CheckMonsterSkill == false && CheckAllySide == false")]
		public bool CheckWeapon;

		[LabelText("武器攻击类型")]
		[ShowIf("@CheckWeapon == true")]
		public EAttackType WeaponAttackType;

		[LabelText("武器id")]
		[ValueDropdown("@MODHelper.EditorConfigItemList")]
		[ShowIf("@CheckWeapon == true")]
		public int WeaponId;

		[LabelText("检查是否为怪物技能")]
		[ShowIf("@CheckDamageType == false && CheckWeapon == false && CheckAttacker == false && CheckTarget == false && CheckAllySide == false")]
		public bool CheckMonsterSkill;

		[LabelText("是否为怪物技能")]
		[ShowIf("@CheckMonsterSkill == true")]
		public bool IsMonsterSkill;

		[LabelText("检查攻击方")]
		[ShowIf("@CheckDamageType == false && DamageAttr == EDamageAttr.None && SkillID == 0 && CheckWeapon == false && CheckTarget == false && CheckMonsterSkill == false && CheckAllySide == false")]
		public bool CheckAttacker;

		[LabelText("检查受击方")]
		[ShowIf("@CheckDamageType == false && DamageAttr == EDamageAttr.None && SkillID == 0 && CheckWeapon == false && CheckAttacker == false && CheckMonsterSkill == false && CheckAllySide == false")]
		public bool CheckTarget;

		[LabelText("是否为玩家操作角色")]
		[ShowIf("@CheckAttacker == true || CheckTarget == true")]
		public bool IsHero;

		[LabelText("角色Id")]
		[ValueDropdown("@MODHelper.EditorConfigCharacterList")]
		[ShowIf("@(CheckAttacker == true || CheckTarget == true) && IsHero == false")]
		public int CharacterId;

		[LabelText("检查攻击方和受击方的阵营")]
		[ShowIf("@CheckDamageType == false && DamageAttr == EDamageAttr.None && SkillID == 0 && CheckWeapon == false && CheckTarget == false && CheckAttacker == false && CheckMonsterSkill == false")]
		public bool CheckAllySide;

		[LabelText("是否为敌人")]
		[ShowIf("@CheckAllySide == true")]
		public bool IsEnemy;

		[LabelText("检查伤害数值")]
		[ShowIf("@IgnoreDamageValue == false")]
		public bool CheckDamageValue;

		[LabelText("对比类型")]
		[ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true")]
		public ECompareType DamageCompareType;

		[LabelText("和受击方的最大血量比例进行对比")]
        [ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true")]
		public bool CompareWithMaxHp;

		[LabelText("比例系数")]
        [ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true && CompareWithMaxHp == true")]
		public float CompareRatio;

		[LabelText("对比数值")]
        [ShowIf("@IgnoreDamageValue == false && CheckDamageValue == true && CompareWithMaxHp == false")]
		public int DamageCompareValue;

		[LabelText("忽略伤害数值")]
		[ShowIf("@CheckDamageValue == false")]
		public bool IgnoreDamageValue;

		public override bool IsReach(BuffData buff, params object[] args)
		{
            if (args != null && args.Length > 0)
            {
                if (args[0] is RoleHitData)
                {
                    var hitData = args[0] as RoleHitData;
                    if (!IgnoreDamageValue)
                    {
                        if (CheckDamageValue)
                        {
							if (CompareWithMaxHp)
							{
								if (hitData.Target != null && hitData.Target.Data != null)
								{
									var maxValue = hitData.Target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) * CompareRatio;
									return BattleHelper.CheckCompareResult(DamageCompareType, maxValue, hitData.Damage);
								}
							}
							else
							{
								return BattleHelper.CheckCompareResult(DamageCompareType, DamageCompareValue, hitData.Damage);
							}
                        }
                        else
                        {
                            if (hitData.Damage == 0)
                                return false;
                        }
                    }
                    if (SkillID != 0)
                    {
                        return hitData.SkillID == SkillID;
                    }
                    if (CheckDamageType)
                    {
						if (hitData.DamageData != null)
						{
							return hitData.DamageData.DamageType == DamageType;
						}
                    }
					else if (DamageAttr != EDamageAttr.None)
					{
                        if (hitData.DamageData != null && hitData.DamageData.AddAttrs != null && hitData.DamageData.AddAttrs.Contains(DamageAttr))
							return true;
					}
					if (CheckWeapon)
					{
                        if (hitData.AddData != null && hitData.AddData.IsWeaponDamage)
                        {
                            if (hitData.AddData.Weapon != null && hitData.AddData.Weapon.Config != null && hitData.AddData.Weapon.Config.Weapon != null)
                            {
                                var weaponData = hitData.AddData.Weapon.Config.Weapon;
                                bool typeResult = true;
                                if (WeaponAttackType != EAttackType.None)
                                {
                                    typeResult = weaponData.AttackType == WeaponAttackType;
                                }
                                bool idResult = true;
                                if (WeaponId > 0)
                                {
                                    idResult = hitData.AddData.Weapon.Id == WeaponId;
                                }
                                return typeResult && idResult;
                            }
                        }
                    }
                    if (CheckMonsterSkill)
                    {
                        if (hitData.SkillID != 0)
                        {
                            return IsMonsterSkill == hitData.IsMonsterSkill;
                        }
                    }
                    if (CheckAttacker)
                    {
                        var attacker = hitData.Attacker;
                        if (attacker != null)
                        {
                            if (IsHero)
                            {
                                return attacker.IsHero;
                            }
                            else
                            {
                                return attacker.Data.ConfigId == CharacterId;
                            }
                        }
                    }
                    else if (CheckTarget)
                    {
                        var target = hitData.Target;
                        if (target != null)
                        {
                            if (IsHero)
                            {
                                return target.IsHero;
                            }
                            else
                            {
                                return target.Data.ConfigId == CharacterId;
                            }
                        }
                    }
                    if (CheckAllySide)
                    {
                        var attacker = hitData.Attacker;
                        var target = hitData.Target;
                        if (attacker != null && target != null && attacker != target)
                        {
                            if (IsEnemy)
                            {
                                return attacker.IsAlly != target.IsAlly;
                            }
                            else
                            {
                                return attacker.IsAlly == target.IsAlly;
                            }
                        }
                    }
                }
            }
			return false;
		}
	}
}
