namespace BattleSkillEvent
{
    using System;
    using System.Threading.Tasks;
    using Game;
    using MOD;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;
    using UnityEngine.Rendering;
#if UNITY_EDITOR
#endif
    using UnityEngine.SceneManagement;
    using UnityEngine.Serialization;
    using UnityEngine.UI;
    using Sirenix.OdinInspector;

    /// <summary>
    /// 致命一击效果
    /// </summary>
    [LabelText("致命一击效果")]
    [HelpLink("https://help.example/skill-options#AQ8la")]
    public class CriticalAttackOption : BattleSkillBaseOption
    {
        [HideInInspector]
        public int Id;
        
        public override async Task Run(BattleActiveBehaviorData data, ParamTransmitionData param)
        {
            if (data == null)
                return;

            var targets = GetTargets(data, ETargetType.SelectTarget, param, false);
            
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];

                if (target.IsDeath)
                    continue;
                
                DamageData damageData = new DamageData();

                if (data.BattleSkillData != null)
                {
                    if (data.BattleSkillData.MasterHandWeapon != null && data.BattleSkillData.MasterHandWeapon.Config.Weapon != null)
                    {
                        damageData = GameHelper.Clone<DamageData>(data.BattleSkillData.GetDamageData(false));
                        
                        if (data.Self.HaveFixedDamageType())
                        {
                            damageData.DamageType = data.Self.GetFixedDamageType();
                        }
                        else if (data.BattleSkillData.MasterHandWeapon.WeaponDamageAttr.Contains(EDamageAttr.Bleed) &&
                                 BuffHelper.HaveBuff(data.Self, GameConstants.KNIFE_ENCHANT_BUFF_ID))
                        {
                            damageData.DamageType = Game.SkillData.EDamageType.Magic;
                        }
                        
                        await this._DamageProcess(data.Self, target, damageData, data.BattleSkillData.MasterHandWeapon);
                    }
    
                    if (!target.IsDeath && data.BattleSkillData.OffHandWeapon != null && data.BattleSkillData.OffHandWeapon.Config.Weapon != null)
                    {
                        damageData = GameHelper.Clone<DamageData>(data.BattleSkillData.GetDamageData(true));
                        
                        if (data.Self.HaveFixedDamageType())
                        {
                            damageData.DamageType = data.Self.GetFixedDamageType();
                        }
                        else if (data.BattleSkillData.OffHandWeapon.WeaponDamageAttr.Contains(EDamageAttr.Bleed) &&
                                 BuffHelper.HaveBuff(data.Self, GameConstants.KNIFE_ENCHANT_BUFF_ID))
                        {
                            damageData.DamageType = Game.SkillData.EDamageType.Magic;
                        }
                        
                        await this._DamageProcess(data.Self, target, damageData, data.BattleSkillData.OffHandWeapon);
                    }
                }
                else if (data.MagicData != null)
                {
                    damageData = GameHelper.Clone<DamageData>(data.MagicData.GetDamageData());
                    
                    if (data.Self.HaveFixedDamageType())
                    {
                        damageData.DamageType = data.Self.GetFixedDamageType();
                    }
                    
                    await this._DamageProcess(data.Self, target, damageData, null);
                }
            }
        }
        
        private async Task _DamageProcess(BattleRole self, BattleRole target, DamageData damageData, MOD_Dynamic_Item weapon)
        {
            DamageAdditionalData addData = new DamageAdditionalData();
            addData.SourceType = EDamageSourceType.BattleSkill;
            addData.IsWeaponDamage = weapon != null;
            addData.Weapon = weapon;

            if (target.Data.IsHuman)
            {
                addData.IsCritical = true;
            }
            else
            {
                addData.DamageRatio = 2;
                addData.MaxDamage = true;
            }

            DamageSourceRecord damageSource = new DamageSourceRecord{ Source = self };
            if (self != null)
            {
                await damageData.Play(self, target, new EventModifier(async () =>
                {
                    BattleSkillEffectLogData battleSkillEffectLogData = null;
                        
                    if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                    {
                        battleSkillEffectLogData = new BattleSkillEffectLogData
                        {
                            LogType = EBattleLogType.BattleSkill,
                            EffectType = EBattleLogEffectType.Damage
                        };
                    }
                            
                    var damage = BattleHelper.CalculationDamage(damageData, self, target, addData);
                    await target.OnHit(self, damage, damageData, null, damageSource, battleSkillEffectLogData, null);
                }), true, true);
            }
        }
    }
}
