/*
 * Plays an optional effect, waits, then makes each target hit itself with its own weapons. The
 * first two melee weapons in the role's weapon list are used, and the base weapon is the fallback
 * when the list has no melee weapon or is null. _DamageProcess performs the hits: per weapon it
 * sets the damage type and extra data once, then plays one attack per continuous-attack count.
 * Each attack computes damage with the target as both attacker and defender and applies it through
 * OnHit. After a target's weapons are done, the battle log panel shows the current skill log.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;

namespace BattleSkillEvent
{
    [LabelText("混乱效果(非通用效果)")]
    public class ConfusionEffectOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;
        

        /// <summary>
        /// Optional; when it is null, Run goes straight to the wait.
        /// </summary>
        public PlayEffectShowOption EffectShow;
        
        [LabelText("等待时间")]
        public float WaitTime;

        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (EffectShow != null)
            {
                await EffectShow.Run(data, param);
            }
            // The wait happens before any target is processed, even when WaitTime is zero or
            // EffectShow is null.
            await new WaitForSeconds(WaitTime);
            if (data != null && data.Targets != null)
            {
                for (int i = 0; i < data.Targets.Count; i++)
                {
                    BattleRole target = data.Targets[i];
                    // item holds the first melee weapon found and item2 the second; any further
                    // melee weapons are ignored.
                    MOD_Dynamic_Item item = null;
                    MOD_Dynamic_Item item2 = null;
                    if (target.Data.Weapons != null)
                    {
                        for (int j = 0;  j < target.Data.Weapons.Count; j++)
                        {
                            MOD_Dynamic_Item weapon = target.Data.Weapons[j];
                            if (weapon != null && weapon.Config.Weapon.AttackType == global::Game.SkillData.EAttackType.Melee)
                            {
                                if (item == null)
                                {
                                    item = weapon;
                                }
                                else if (item2 == null)
                                {
                                    item2 = weapon;
                                }
                            }
                        }

                        // The base weapon only ever fills the first slot and item2 stays null, so
                        // a role without melee weapons hits itself with the base weapon alone.
                        if (item == null)
                        {
                            item = target.Data.BaseWeapon;
                        }
                    }
                    else
                    {
                        item = target.Data.BaseWeapon;
                    }

                    // A weapon whose config has no Weapon section is skipped, but the death check
                    // and the second weapon still follow.
                    if (item != null && item.Config.Weapon != null)
                    {
                        await _DamageProcess(item, target);
                    }

                    // A death skips the second weapon and moves on to the next target.
                    if (target.IsDeath)
                    {
                        continue;
                    }
        
                    if (item2 != null && item2.Config.Weapon != null)
                    {
                        await _DamageProcess(item2, target);
                    }

                    // Reached only when the target is still alive after its first weapon, and the
                    // log is read after all of this target's hits.
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                    {
                        string log = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog();
                        await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Makes the target attack itself with the given weapon. Returns without effect on a null
        /// weapon or target, or when the weapon yields no damage data.
        /// </summary>
        async Task _DamageProcess(MOD_Dynamic_Item weapon, BattleRole target)
        {
            if (weapon == null || target == null)
            {
                return;
            }

            // The damage type overrides below are made on the value GameHelper.Clone returns, not
            // on weapon.WeaponDamageData itself.
            MOD.DamageData damageData = GameHelper.Clone<MOD.DamageData>(weapon.WeaponDamageData);
            if (damageData != null)
            {
                // A fixed damage type on the target wins over everything else. Otherwise a
                // bleeding weapon against a target with the knife enchant buff deals Magic damage,
                // and in all other cases the weapon's own type stays.
                if (target.HaveFixedDamageType())
                {
                    damageData.DamageType = target.GetFixedDamageType();
                }
                else if(weapon.WeaponDamageAttr.Contains(EDamageAttr.Bleed) && BuffHelper.HaveBuff(target, GameConstants.KNIFE_ENCHANT_BUFF_ID))
                {
                    damageData.DamageType = global::Game.SkillData.EDamageType.Magic;
                }
                DamageAdditionalData addData = new DamageAdditionalData();
                addData.SourceType = EDamageSourceType.BattleSkill;
                addData.IsWeaponDamage = true;
                addData.Weapon = weapon;
                addData.IsDirectDamage = false;
                addData.MaxDamage = false;
                addData.IsCritical = false;
                addData.EnableChangeDamageValue = true;
                MOD.DamageSourceRecord damageSource = new MOD.DamageSourceRecord();
                // The target is recorded as the source of its own damage.
                damageSource.Source = target;
                damageSource.SourceType = MOD.DamageSourceRecord.EDamageSourceType.Weapon;
                damageSource.Weapon = weapon;
                addData.AddEffectTypes = BattleHelper.GetBattleAttackEffectByDamageAttr(damageData);
                // Defaults to one hit when the weapon config is missing. Example:
                // ContinuousAttackCount 2 plus ExtraContinuousAttackCount 1 gives three hits, and
                // a total of zero or less plays none.
                int attackCount = 1;
                if (weapon.Config != null && weapon.Config.Weapon != null)
                {
                    attackCount = weapon.Config.Weapon.ContinuousAttackCount + weapon.ExtraContinuousAttackCount.Value;
                }

                for (int i = 0; i < attackCount; i++)
                {
                    // Each hit is awaited before the next, and damage is computed inside the
                    // callback, so every hit is calculated separately from the same damage data
                    // and extra data.
                    await damageData.Play(target, target,
                        (async () =>
                        {
                            BattleSkillEffectLogData effect = null;
                            if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                            {
                                // Left null outside a battle or without a log recorder, in which
                                // case OnHit gets no effect log entry.
                                effect = new BattleSkillEffectLogData() { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Damage };
                            }
                                        
                            int damage = BattleHelper.CalculationDamage(damageData, target, target, addData);
                            await target.OnHit(target, damage, damageData, addData,damageSource, effect);
                        }));
                }
            }

            
        }
    }
}
