/*
 * Checks whether the buff's target role has enough ranged ammunition for a threshold. The
 * threshold is either the fixed LeastBulletOrCharge or the number of living, ungrabbed roles on
 * the side the target opposes. The check passes in two cases: a bullet-using ranged weapon is
 * equipped and the role's Bullet extra attribute meets the threshold, or some ranged weapon that
 * uses charges has a ChargeCount that meets it. A null buff or target fails.
 */
using Sirenix.OdinInspector;

namespace MOD
{
    [LabelText("远程武器子弹或充能检查")]
    public class Buff_BulletOrChargeCheck : BaseBuffCheck
    {
        [LabelText("根据敌方数量检查")]
        public bool CheckByAllEnemyCount = false;//与最大敌方数量对比
        [ShowIf("@CheckByAllEnemyCount == false")]
        [LabelText("最少子弹或充能")]
        public int LeastBulletOrCharge = 1;
        [LabelText("仅检查主手武器")]
        public bool OnlyCheckMaterWeapon = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (null != buff && null != buff.TargetRole)
            {
                bool rangeWeaponCheck = false;
                int compareValue = 0;
                bool extraAttrCheck = false;
                bool weaponChargeCheck = false;
                // The threshold becomes an opponent count, e.g. a wave of 3 enemies with one dead
                // gives compareValue 2 for a normal ally.
                if (CheckByAllEnemyCount)//与最大敌方数量对比
                {
                    if (buff.TargetRole.IsAlly)
                    {
                        // A charmed ally treats its own side as the opponents and leaves itself
                        // out of the count.
                        if (buff.TargetRole.HaveRoleTag(ERoleTag.BeCharmed))
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; ++i)
                            {
                                var roleAlly = BattleHelper.FightContent.Allies[i];
                                if (roleAlly != buff.TargetRole && !roleAlly.IsDeath && !roleAlly.IsGrabbed)
                                {
                                    compareValue++;
                                }
                            }
                        }
                        else
                        {
                            // An uncharmed ally counts the current wave's enemies.
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; ++i)
                            {
                                var roleEnemy = BattleHelper.FightContent.CurWaveEnemies[i];
                                if (!roleEnemy.IsDeath && !roleEnemy.IsGrabbed)
                                {
                                    compareValue++;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A charmed enemy counts its fellow wave enemies except itself, while an
                        // uncharmed one counts the allies.
                        if (buff.TargetRole.HaveRoleTag(ERoleTag.BeCharmed))
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; ++i)
                            {
                                var roleEnemy = BattleHelper.FightContent.CurWaveEnemies[i];
                                if (roleEnemy != buff.TargetRole && !roleEnemy.IsDeath && !roleEnemy.IsGrabbed)
                                {
                                    compareValue++;
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; ++i)
                            {
                                var roleAlly = BattleHelper.FightContent.Allies[i];
                                if (!roleAlly.IsDeath && !roleAlly.IsGrabbed)
                                {
                                    compareValue++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    compareValue = LeastBulletOrCharge;
                }
                // Bullets come from the role's extra attribute rather than from any single weapon,
                // so this comparison is done once before the weapon loop.
                extraAttrCheck = buff.TargetRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet) >= compareValue;
                if (null != buff.TargetRole.Data.Weapons)
                {
                    for (int i = 0; i < buff.TargetRole.Data.Weapons.Count; ++i)
                    {
                        var wp = buff.TargetRole.Data.Weapons[i];
                        if (null != wp)
                        {
                            if(i == 0 && !wp.IsRangeWeapon)
                            {
                                continue;
                            }
                            // With OnlyCheckMaterWeapon, only index 1 is skipped; index 0 and any
                            // index above 1 are still examined.
                            if (i == 1 && OnlyCheckMaterWeapon)
                            {
                                continue;
                            }
                            if (wp.IsRangeWeapon)
                            {
                                // A bullet weapon only records that one is present; whether its
                                // ammunition suffices is decided by extraAttrCheck.
                                if (wp.IsUseBullet)
                                {
                                    rangeWeaponCheck = true;
                                }
                                else if (wp.ChargeCount >= compareValue)
                                {
                                    // A charge weapon passes on its own ChargeCount, e.g. a
                                    // threshold of 2 with ChargeCount 3 sets this flag.
                                    weaponChargeCheck = true;
                                }
                            }
                        }
                    }
                }
                // && binds tighter than ||, so a bullet weapon needs enough Bullet, while a
                // sufficient charge weapon alone is enough; e.g. threshold 2 and Bullet 1 with a
                // bullet weapon and a charge weapon at 3 gives false && true || true, which is
                // true.
                return rangeWeaponCheck && extraAttrCheck || weaponChargeCheck;
            }
            return false;
        }
    }
}
