/*
 * Fires a spray with the skill's main-hand weapon. When that weapon uses bullets, the weapon's
 * damage dice are rolled six times, the sum is divided by five, and that single value is played as
 * damage against every target still alive, with a log entry per hit during battle. Afterwards the
 * weapon's charge is lowered by six whenever a main-hand weapon exists, even if it dealt no
 * damage.
 */
using System.Threading.Tasks;
using Game;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityWeld.Binding;

namespace BattleSkillEvent
{
    [LabelText("扫射(扫射技能专用)")]
    public class BulletSparyOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public string Id;
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null)
            {
                return;
            }

            if (data.Self == null || data.Targets == null)
            {
                return;
            }

            // A role that cannot act does nothing, and its weapon charge stays unchanged.
            if (data.Self.IsUnableAct)
            {
                return;
            }
            
            var masterWeapon = data.BattleSkillData?.MasterHandWeapon;
            DamageData damage = null;
            if (masterWeapon != null && masterWeapon.IsUseBullet && masterWeapon.Config.Weapon != null)
            {
                // Value is rewritten below on the object returned by Clone, not on
                // masterWeapon.Config.Weapon.Damage itself.
                damage = GameHelper.Clone(masterWeapon.Config.Weapon.Damage);
                var diceValue = new DiceValueData();
                diceValue.FreshDiceValue(damage.Value);
                var totalDamage = 0;
                for (int i = 0; i < 6; i++)
                {
                    totalDamage += diceValue.GetValue();
                }

                // For example, six rolls summing to 30 give 30 / 5 = 6. A sum of 33 gives 6.6,
                // which GetRoundInt turns into an integer before it is stored back as text.
                var finalDamage = GameHelper.GetRoundInt((float)totalDamage / 5);
                damage.Value = finalDamage.ToString();
            }

            if (damage != null)
            {
                DamageSourceRecord record = new DamageSourceRecord()
                {
                    Source = data.Self,
                    SourceType = DamageSourceRecord.EDamageSourceType.Weapon,
                    Weapon = masterWeapon,
                };
                // A fixed damage type on the acting role replaces the weapon's damage type for
                // this spray.
                if (data.Self.HaveFixedDamageType())
                {
                    damage.DamageType = data.Self.GetFixedDamageType();
                }
                
                await damage.Play(data.Self, data.Targets, new EventModifier(async () =>
                {
                    // Targets already dead when the callback runs are skipped and get no log. Each
                    // living target gets its own CalculationDamage result from the shared damage.
                    for (int i = 0; i < data.Targets.Count; i++)
                    {
                        BattleRole target = data.Targets[i];
                        if (!target.IsDeath)
                        {
                            BattleSkillEffectLogData log = null;
                            if (BattleHelper.IsInBattle)
                            {
                                if (BattleHelper.FightContent.LogRecorder != null)
                                {
                                    // log stays null outside battle or when there is no recorder,
                                    // and OnHit then receives null.
                                    log = new BattleSkillEffectLogData { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Damage };
                                }
                            }

                            var finalValue = BattleHelper.CalculationDamage(damage, data.Self,
                                target, new DamageAdditionalData()
                                {
                                    IsWeaponDamage = true,
                                    Weapon = masterWeapon,
                                });
                            await target.OnHit(data.Self, finalValue, damage, null, record, log);
                        }
                    }
                }), true, true);
            }

            if (masterWeapon != null)
            {
                // The charge drops by 6 however many targets were hit. The value is not clamped
                // here, so a charge of 4 passes -2 to SetCharge.
                await masterWeapon.SetCharge(data.Self, masterWeapon.GetCharge(data.Self.Data) - 6);
            }
        }
    }
}
