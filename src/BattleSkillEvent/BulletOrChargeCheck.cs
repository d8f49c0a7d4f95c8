/*
 * Decides whether the source's ranged weapon can fire. A bullet weapon needs enough bullets in the
 * role's Bullet extra attribute, and a charge weapon needs enough charges on the weapon itself.
 * The required amount is either LeastBulletOrCharge or, with CheckByAllEnemyCount, the number of
 * living, ungrabbed roles on the side the source is currently fighting. GetConditionType reports a
 * single HaveTokenLimit condition to its callers.
 */
using MOD;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("远程武器子弹或充能检查")]
    [HelpLink("https://wiki.example/battle-checks#VBVCw")]
    public class BulletOrChargeCheck : BattleSkillBaseCheck
    {
        [LabelText("根据敌方数量检查")]
        public bool CheckByAllEnemyCount = false;

        [ShowIf("@CheckByAllEnemyCount == false")]
        [LabelText("最少子弹或充能")]
        public int LeastBulletOrCharge = 1;
        
        public override bool IsReach(Game.BattleRole source)
        {
            bool result = false;
            int condition = 0;
            if (CheckByAllEnemyCount)
            {
                // The opposing side depends on allegiance and charm. An uncharmed ally counts
                // current-wave enemies, and a charmed ally counts its fellow allies except itself;
                // for an enemy source it is the reverse. Example: an uncharmed ally facing 3
                // enemies, one dead and one grabbed, gets condition 1.
                if (source.IsAlly == true)
                {
                    if (source.HaveRoleTag(ERoleTag.BeCharmed))
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            Game.BattleRole role = BattleHelper.FightContent.Allies[i];
                            // The source itself is skipped only in the charmed branches, because
                            // only there does it belong to the list being counted.
                            if(role == source) continue;
                            if(role.IsDeath == true) continue;
                            if(role.IsGrabbed == true) continue; 
                            condition += 1;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            Game.BattleNpcRole role = BattleHelper.FightContent.CurWaveEnemies[i];
                            if(role.IsDeath == true) continue;
                            if (role.IsGrabbed == true) continue; 
                            condition += 1;
                        }
                    }
                }
                else
                {
                    if (source.HaveRoleTag(ERoleTag.BeCharmed))
                    {
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            Game.BattleNpcRole role = BattleHelper.FightContent.CurWaveEnemies[i];
                            if(role == source) continue;
                            if(role.IsDeath == true) continue;
                            if(role.IsGrabbed == true) continue; 
                            condition += 1;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            Game.BattleRole role = BattleHelper.FightContent.Allies[i];
                            if(role.IsDeath == true) continue;
                            if (role.IsGrabbed == true) continue; 
                            condition+=1;
                        }
                    }
                }
            }
            else
            {
                // This is a fixed threshold that defaults to 1.
                condition = this.LeastBulletOrCharge;
            }
            
            // Bullets are held on the role, not on the weapon, so one count serves every bullet
            // weapon.
            int curBullet = source.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
            bool isEnoughBulletCount = curBullet >= condition;
            bool isChargeWeapon = false;
            if (source.Data.Weapons != null)
            {
                for (int i = 0; i < source.Data.Weapons.Count; i++)
                {
                    MOD_Dynamic_Item weapon = source.Data.Weapons[i];
                    if (weapon == null) continue;
                    // Weapons are scanned in order, and non-ranged weapons do not affect the
                    // result.
                    if (i == 0 && !weapon.IsRangeWeapon) continue;
                    if (weapon.IsRangeWeapon)
                    {
                        if (weapon.IsUseBullet)
                        {
                            // Any ranged bullet weapon marks result, and the bullet count is
                            // tested once, after the loop.
                            result = true;
                        }
                        else
                        {
                            // A charge weapon compares its own ChargeCount with the same
                            // threshold. For example, condition 2 and ChargeCount 2 passes.
                            int cur = weapon.ChargeCount;
                            if (cur >= condition)
                            {
                                isChargeWeapon = true;
                            }
                        }
                    }
                }
            }

            // Passes if a bullet weapon exists and the bullets suffice, or if any charge weapon
            // has enough charge. When condition is 0 (count mode with nobody to count), any charge
            // weapon passes, and a bullet weapon passes with a non-negative bullet count.
            return (result && isEnoughBulletCount) || isChargeWeapon;
        }
        
        /// <summary>
        /// Builds a new list on each call holding one HaveTokenLimit condition, with its fixed
        /// numeric parameter converted to a string.
        /// </summary>
        public override List<BattleSkillConditionData> GetConditionType()
        {
            List<BattleSkillConditionData> conditions = new List<BattleSkillConditionData>();
            BattleSkillConditionData condition = new BattleSkillConditionData();
            condition.ConditionType = EBattleSkillConditionType.HaveTokenLimit;
            condition.Param = 107.ToString();
            conditions.Add(condition);

            return conditions;
        }
    }
}
