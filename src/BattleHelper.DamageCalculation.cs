/*
 * Computes how much damage one hit deals, rolls and grades percentile checks for a list of
 * participants, and supplies small battle helpers. CalculationDamage first fires the target's
 * pre-calculation buffs and drops invalid or immune hits. It then sums dice, flat bonuses and buff
 * adjustments, and takes armor away last, so each stage works on the previous stage's total.
 * GetDiceResult is the single roll routine that the damage path uses in normal, maximum and
 * minimum modes. UpdateDiceResultData resolves every check in list order, and a forced result on
 * the first opposed entry decides the entries after it. CalculateSuccessRate predicts check odds
 * with the same bonus-dice and penalty-dice idea.
 */
using System;
using System.Collections.Generic;
using Game;
using UnityEngine;
using MOD;
using UnityEngine.Events;
using System.Threading.Tasks;

/// <summary>
/// 战斗助手（function）
/// </summary>
public static partial class BattleHelper
{
    /// <summary>
    /// 伤害计算
    /// </summary>
    /// <param name="damageData"></param>
    /// <param name="source"></param>
    /// <param name="target"></param>
    /// <param name="addData"></param>
    /// <returns></returns>
    public static int CalculationDamage(DamageData damageData, BattleRole source, BattleRole target, DamageAdditionalData addData = null)
    {
        // skillId and isMonsterSkill stay 0 and false when the source, its current behaviour or
        // its skill data is missing, so the hit record can still be built for damage with no skill
        // behind it.
        int skillId = 0;
        bool isMonsterSkill = false;
        if (source != null && source.CurrentBehaviourData != null && source.CurrentBehaviourData.BattleSkillData != null)
        {
            skillId = source.CurrentBehaviourData.BattleSkillData.Id;
            isMonsterSkill = source.CurrentBehaviourData.BattleSkillData.IsMonsterSkill;
        }
        // The hit record is built before any validation so the target's buffs below receive
        // attacker, target, damage data and additional data, even when this call later returns 0.
        RoleHitData hitData = new RoleHitData(damageData, addData,1,skillId, isMonsterSkill);//伤害结算用角色击数默认为一
        hitData.Attacker = source;
        hitData.Target = target;
        // 结算前触发所有buff
        if (target != null)
        {
            // These buffs run before the null, death and immunity guards, so they fire even for
            // hits that end up dealing nothing.
            target.TriggerBuffs(EBuffTriggerType.BeforeDamageCalculation, hitData);
        }

        // Every guard returns 0 rather than throwing, so callers see "no damage" for missing data,
        // a missing target, a dead target or an immune damage type.
        if (damageData == null)
        {
            Debug.LogError("[Error]无伤害数据");
            return 0;
        }

        if (target == null)
        {
            Debug.LogError("[Error]目标为空");
            return 0;
        }
        if (target.IsDeath)
        {
            if (target.Data != null)
            {
                Debug.LogError("[Error]目标为死亡状态:" + target.Data.Name);
            }
            else
            {
                Debug.LogError("[Error]目标为死亡状态");
            }
            return 0;
        }
        //处于免疫伤害的判定
        if (BuffHelper.HaveImmunizationDamageType(target, damageData.DamageType, source)) 
        {
            // Immunity is checked per damage type and with the source passed in, and it returns
            // before any dice are rolled or armor buffs are added.
            GameHelper.MyDebug($"目标有伤害免疫{damageData.DamageType.ToString()}类型伤害效果，伤害归零");
            return 0;
        }

        // These defaults describe a plain hit: a normal roll at ratio 1, armor applied and no
        // weapon affixes. Values from addData replace them below.
        int hurtValue = 0;
        EDiceResult customResult = EDiceResult.None;
        bool isMax = false;
        bool isMaxHp = false;
        float ratio = 1;
        bool isCritical = false;
        bool ignoreArmor = false;
        bool isDirectDamage =false ;
        bool isWeaponDamage = false;
        MOD_Dynamic_Item weaponData = null;
        int magicId = 0;

        if (addData != null)
        {
            customResult = addData.DiceResult;
            isMax = addData.MaxDamage;
            isMaxHp = addData.MaxHpDamage;
            ratio = addData.DamageRatio;
            isCritical = addData.IsCritical;
            isDirectDamage = addData.IsDirectDamage;
            isWeaponDamage = addData.IsWeaponDamage;
            weaponData = addData.Weapon;
            magicId = addData.MagicId;

            // Both armor effects set ignoreArmor for this hit. Only ArmorDestroy also adds the
            // armor-destroy buff, with the target as both caster and holder.
            if (addData.AddEffectTypes != null && addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.ArmorPiercing)) //破甲效果
            {
                ignoreArmor = true;
                GameHelper.MyDebug("破甲效果生效，伤害结算无视护甲",5);
            }
            if (addData.AddEffectTypes != null && addData.AddEffectTypes.Contains(EBattleAttackAddEffectType.ArmorDestroy)) //护甲失效效果
            {
                ignoreArmor = true;
                BuffHelper.AddBuff(target, target, GameConstants.DESTROY_ARMOR_BUFF_ID);
                GameHelper.MyDebug("破甲效果生效，添加对应护甲失效的buff", 5);
            }
        }

        // 是否有扼要
        bool isImcreaseOnce = false;
        // When set, every roll below takes its minimum face, for example the back-row and trait
        // bonus dice. It is never set for critical, max-damage or max-HP hits, so those keep their
        // full values.
        if (!isCritical && !isMax && !isMaxHp && BuffHelper.HaveBuff(target, GameConstants.BIOARMOR_BUFF_ID))
        {
            isImcreaseOnce = true;
        }

        DiceValueData baseRoll = new DiceValueData();
        string baseDamageStr = damageData.Value;

        // 蛇牙剑被动效果，SP值越高额外造成伤害
        if (magicId == GameConstants.FIST_OF_TRUTH_ID && source != null && source.Data != null)
        {
            // Integer division turns current MP into a dice count. For example, 11 MP gives 2 and
            // appends "+2D4", while less than 4 MP appends nothing.
            int mpDiceCount = source.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp) / 4;
            if (mpDiceCount > 0)
            {
                string mpDiceStr = "+" + mpDiceCount.ToString() + "D4";
                baseDamageStr += mpDiceStr;
            }
        }

        // 协调操控II被动效果，增加伤害
        if (magicId == GameConstants.PUPPET_CONTROL_ID)
        {
            // A flat +2 is appended to the expression text, so for example "1D6" becomes "1D6+2"
            // before it is parsed.
            baseDamageStr += "+2";
        }

        GameHelper.MyDebug("基础伤害字符串:" + baseDamageStr,5);
        // The expression is parsed once, after all string additions. Both the normal roll and the
        // maximum roll in the immune-max check therefore include them.
        baseRoll.FreshDiceValue(baseDamageStr);


        // 加值伤害
        DiceValueData bonusRoll = null;
        // Without source data bonusRoll stays null, GetDiceResult returns 0 for it, and the
        // attacker bonus simply drops out.
        if (source != null && source.Data != null)
            bonusRoll = source.Data.DamageBonus;

        // 对非普通类型的伤害，无视护甲
        if (damageData.DamageType != Game.SkillData.EDamageType.Ordinary || isDirectDamage)
        {
            // Any damage type other than Ordinary, or any direct-damage hit, skips the whole armor
            // stage, whatever the armor-effect flags say.
            ignoreArmor = true;
            GameHelper.MyDebug("非普通伤害，无视护甲",5);
        }

        if (isCritical)   // 如果致命一击，则已经结算
        {
            // A critical hit bypasses dice, buff adjustments and armor. The value is the target's
            // maximum HP plus one, so for example 40 max HP yields 41.
            hurtValue = target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp) + 1;  // 对预估加1以免被免疫
            GameHelper.MyDebug("----------------致命一击，直接扣除血量：" + hurtValue.ToString() + "--------------", 5);
        }
        else  // 非致命一击情形
        {

            GameHelper.MyDebug("----------------伤害计算开始----------------",5);
            // 基础伤害
            int baseHurt = Mathf.Abs(GetDiceResult(baseRoll, isMax, isImcreaseOnce));

            // The great-success multiplier applies only together with the max or max-HP flags.
            // With a normal roll a great success leaves base damage unchanged. For example, a
            // forced maximum of 12 at a rate of 1.5 would become ceil(18) = 18.
            if (customResult == EDiceResult.GreatSuccess)
            {
                if (isMax || isMaxHp)
                {
                    baseHurt = Mathf.CeilToInt(BattleConfig.Instance.GreatSuccessDamageRate * baseHurt); // 大成功，全满值倍率
                    GameHelper.MyDebug("大成功，基础伤害为满值1.2倍: " + baseHurt.ToString(),5);
                }
            }

            // Base, bonus and weapon parts are each scaled by ratio and rounded up separately. For
            // example, base 5 and bonus 3 at ratio 0.5 give 3 + 2 = 5, not ceil(4) = 4.
            hurtValue += Mathf.CeilToInt(baseHurt * ratio);

            GameHelper.MyDebug("基础伤害: " + baseHurt.ToString() + " ，伤害倍数:" + ratio.ToString(),5);
            // 加值伤害
            int bonusRollValue = GetDiceResult(bonusRoll, isMax, isImcreaseOnce);
            // DB_Bonus scales the attacker's bonus roll, and the int cast truncates before ratio
            // is applied. For example, a roll of 5 with factor 0.5 gives 2.
            int bonusHurt = (int)(bonusRollValue* damageData.DB_Bonus);
            hurtValue += Mathf.CeilToInt(bonusHurt * ratio);

            GameHelper.MyDebug("角色加值伤害: " + bonusHurt.ToString() + " ，伤害倍数:" + ratio.ToString(),5);

            // 武器加值
            int weaponBonusHurt = 0;
            if (isWeaponDamage && weaponData != null)
            {
                // The net affix level is IncreaseDamage minus DecreaseDamage, so it can be
                // negative and lower the total.
                weaponBonusHurt = weaponData.GetItemAffixLevel(EItemDynamicAffixType.IncreaseDamage) - weaponData.GetItemAffixLevel(EItemDynamicAffixType.DecreaseDamage);      
            }
            hurtValue += Mathf.CeilToInt(weaponBonusHurt * ratio);

            GameHelper.MyDebug("武器加值伤害: " + weaponBonusHurt.ToString() + " ，伤害倍数:" + ratio.ToString(),5);

            // 判定是否达成免疫效果（免疫最大伤害）
            if (addData != null && addData.IsImmuneMax &&
                (baseHurt + bonusRollValue + weaponBonusHurt >= Mathf.Abs(GetDiceResult(baseRoll, true, isImcreaseOnce)) + GetDiceResult(bonusRoll, true, isImcreaseOnce) + weaponBonusHurt)
                && BuffHelper.ImmunMaxDamageCheck(target))
            {
                // Reached only when addData asks for it, when the unscaled sum of this hit's rolls
                // is at least the same dice rolled at maximum, and when ImmunMaxDamageCheck on the
                // target passes. Returning 0 here skips every later addition and the armor stage.
                string fxMain = ("Effect/FX/Battle/ShieldHit/FX_shield_hit");
                target.Data.Role.Model.PlayDisposableFx(fxMain, 1f, ERolePointType.Front);
                GameHelper.MyDebug("免疫最大伤害，伤害归零",5);
                return 0;
            }

            // 战斗态后排受击的加成
            int backAttackBonus = 0;
            if (addData != null && addData.BonusDamage != null)
            {
                // This bonus is rolled once, and the minimum-roll flag replaces the roll with the
                // dice minimum. Like every flat addition after this point, it is added without the
                // ratio scaling. backAttackBonus is only used for the log line.
                int bonus = addData.BonusDamage.GetValue();
                if (isImcreaseOnce)
                {
                    bonus = addData.BonusDamage.GetMinValue();
                }
                hurtValue += bonus;
                backAttackBonus = bonus;
                GameHelper.MyDebug("受到前排角色攻击，增加1D3伤害: " + backAttackBonus.ToString(),5);
            }
            // 烈焰崇拜特质苏醒效果伤害加成
            if (source != null && target != null && source != target && TraitHelper.HaveTrait(source, GameConstants.WORSHIP_FIRE_TRAIT_ID) && TraitHelper.GetTraitData(source, GameConstants.WORSHIP_FIRE_TRAIT_ID).CurrentState == ETraitState.Wake && BuffHelper.HaveBuff(target, GameConstants.BURN_BUFF_ID))
            {
                // This applies only when attacker and target differ, the attacker's fire-worship
                // trait is in its Wake state and the target has the burn buff. The roll is 1D4, or
                // its minimum under the minimum-roll flag.
                DiceValueData bonusDamageRoll = new DiceValueData();
                bonusDamageRoll.FreshDiceValue("1D4");
                int bonusDamage = bonusDamageRoll.GetValue();
                if (isImcreaseOnce)
                {
                    bonusDamage = bonusDamageRoll.GetMinValue();
                }
                hurtValue += bonusDamage;
                GameHelper.MyDebug("烈焰崇拜特质苏醒效果生效，增加1D4伤害: " + bonusDamage.ToString(), 5);

            }

            // 添加装备附加的伤害数值
            int extraItemAddDamage = 0;
            if (addData != null)
            {
                // The item damage is added as given, zero or negative included. Only a positive
                // value is logged.
                extraItemAddDamage = addData.ExtraItemAddDamage;
                if(extraItemAddDamage > 0)
                    GameHelper.MyDebug("添加装备附加的额外伤害: " + extraItemAddDamage.ToString(),5);
            }
            hurtValue += extraItemAddDamage;

            // 昏迷状态下增加5点伤害
            if (BuffHelper.HaveBuff(target, GameConstants.COMA_BUFF_ID))
            {
                // The coma bonus is a flat +5, unscaled by ratio, and it applies whatever the
                // damage type.
                hurtValue += 5;
                GameHelper.MyDebug("目标处于昏迷状态，增加5点伤害",5);
            }

            // 人际依赖效果
            if (IsInBattle && source != null)
            {
                // The search covers only the attacker's own side: allies when IsAlly, otherwise
                // the current wave's enemies. The attacker itself is excluded, and Find stops at
                // the first match, so the bonus is 2 no matter how many teammates hold the buff.
                BattleRole interpersonalRole = null;
                if (source.IsAlly)
                {
                    interpersonalRole = FightContent.Allies.Find(o => BuffHelper.HaveBuff(o, GameConstants.INTERPERSONAL_DEPENDENCE_BUFF_ID) && o != source);

                }
                else
                {
                    interpersonalRole = FightContent.CurWaveEnemies.Find(o => BuffHelper.HaveBuff(o, GameConstants.INTERPERSONAL_DEPENDENCE_BUFF_ID) && o != source);
                }
                if (interpersonalRole != null)
                {
                    hurtValue += 2;
                    GameHelper.MyDebug("队友存在人际依赖效果，增加2点伤害",5);
                }
            }

            // 加成（伤害增加）
            if(source != null && source.Data != null)
            {
                // The attacker-side extra and, below, the target-side extra are both summed in
                // unscaled. They come from the roles' own data with the same damage data and
                // addData.
                int addHurtValue = source.Data.GetAdditionalDamageValue(source, damageData, addData);
                hurtValue += addHurtValue;
                GameHelper.MyDebug("攻击者额外伤害计算: " + addHurtValue.ToString(),5);

            }

            // 受伤（受伤增加）
            if (target != null && target.Data != null)
            {
                int addHurtValue = target.Data.GetAdditionalGetDamageValue(target, damageData, addData);
                hurtValue += addHurtValue;
                GameHelper.MyDebug("受击者额外受到伤害计算: " + addHurtValue.ToString(),5);
            }

            // 获得减免状态的计算
            hurtValue = BuffHelper.CalculateReducDamage(target, damageData.DamageType, hurtValue, addData);
            // The damage-type reduction before this line always runs. The reduction by attacker
            // role type runs only when attacker data exists, and its result is the value logged.
            if(source != null && source.Data != null)
            {
                hurtValue = BuffHelper.CalculateReducRoleDamage(target, source.Data.RoleType, hurtValue);

                GameHelper.MyDebug("计算数值减免后的伤害: " + hurtValue.ToString(),5);
            }

            // (默认不使用）
            // 百分比技能，对于所有绑定技能的等级增加的百分比加成，加减均会叠加（同技能会刷新，如某百分比技能为2级，3级，4级，则只会保留最后一个相应加成）
            // 大加成（伤害增加）、大减免（受伤减免）
            if (addData != null && addData.EnableChangeDamageValue)//默认不使用
            {
                // Flat ChangeValue entries that match the damage type are summed first. Each
                // percentage entry then either adds a floored amount or multiplies a running
                // factor. The result becomes ceil((damage + flat + floored) × factor), clamped at
                // 0.
                if (source != null && source.Data.CauseDamageChangePercentData != null)
                {
                    // 攻击者人物（角色 + buff）对伤害及数值的影响值
                    float damageChangePercent = 1;//百分比伤害
                    int damageValue = 0;//加值伤害
                    float floorDamageValue = 0;//保底伤害总和
                    float addDamageValue = 0;//加值伤害总和
                    // 加值修改
                    for (int j = 0; j < source.Data.CauseDamageChangePercentData.DamageChangeElements.Count; j++)
                    {
                        DamageChangePercentData.DamageChangePercentElement addElement = source.Data.CauseDamageChangePercentData.DamageChangeElements[j];
                        if (addElement.DamageTypes != null && addElement.DamageTypes.Contains(damageData.DamageType) && addElement.ChangeByValue)//这里描述一下伤害类型，如果是全类型，各个伤害类型是分开计算的
                        {
                            damageValue += addElement.ChangeValue;
                        }
                    }

                    // Flat entries are added before any percentage, so the percentages below act
                    // on the already-adjusted value.
                    addDamageValue = hurtValue + damageValue;
                    // 乘法系数
                    for (int i = 0; i < source.Data.CauseDamageChangePercentData.DamageChangeElements.Count; i++)
                    {
                        DamageChangePercentData.DamageChangePercentElement addElement = source.Data.CauseDamageChangePercentData.DamageChangeElements[i];
                        if (addElement.DamageTypes != null && addElement.DamageTypes.Contains(damageData.DamageType) && !addElement.ChangeByValue)
                        {
                            // With a floor set, the amount added is the larger of Percent × value
                            // and the floor when both are positive, the smaller when both are
                            // negative, and 0 when their signs differ. For example, value 10,
                            // Percent 0.1 and floor 3 add max(1, 3) = 3. Because addDamageValue
                            // grows inside the loop, later floored entries see the earlier ones.
                            if (addElement.FloorDamageValue != 0)
                            {
                                float percentValue = addDamageValue * addElement.Percent;
                                float result = 0;
                                if (addElement.Percent > 0 && addElement.FloorDamageValue > 0)
                                {
                                    result = Mathf.Max(percentValue, addElement.FloorDamageValue);

                                }
                                else if (addElement.Percent < 0 && addElement.FloorDamageValue < 0)
                                {
                                    result = Mathf.Min(percentValue, addElement.FloorDamageValue);
                                }
                                addDamageValue += result;
                                floorDamageValue += result;

                            }
                            else
                            {
                                // Unfloored percentages multiply rather than add. For example,
                                // +20% and −10% give 1.2 × 0.9 = 1.08, not 1.1.
                                damageChangePercent *= 1.0f + addElement.Percent;
                            }
                        }
                    }
                    // Worked example: damage 10, flat +2 and a floored +3 give 15; with factor
                    // 1.08 that is ceil(16.2) = 17. Mathf.Max stops a large reduction from
                    // producing negative damage.
                    hurtValue = Mathf.Max(0, Mathf.CeilToInt(addDamageValue * damageChangePercent));
                    GameHelper.MyDebug($"攻击角色增减伤总系数: {damageChangePercent }" + $"攻击角色增减伤总系数数值: {floorDamageValue }" + $",攻击角色增减伤总固定数值: {damageValue} ,最终伤害值：{hurtValue}", 5);
                }

                // The target block repeats the same two passes on the value the attacker block
                // produced, so attacker changes are applied first.
                if (target.Data.BeDamageChangePercentData != null)
                {
                    // 受击者人物（角色 + buff）对伤害及数值的影响值
                    float damageChangePercent = 1;//百分比伤害
                    int damageValue = 0;//加值伤害
                    float floorDamageValue = 0;//保底伤害总和
                    float addDamageValue = 0;//加值伤害总和
                    for (int i = 0; i < target.Data.BeDamageChangePercentData.DamageChangeElements.Count; i++)
                    {
                        DamageChangePercentData.DamageChangePercentElement addElement = target.Data.BeDamageChangePercentData.DamageChangeElements[i];
                        if (addElement.DamageTypes != null && addElement.DamageTypes.Contains(damageData.DamageType) && addElement.ChangeByValue)
                        {
                            damageValue += addElement.ChangeValue;
                        }
                    }

                    addDamageValue = hurtValue + damageValue;
                    for (int i = 0; i < target.Data.BeDamageChangePercentData.DamageChangeElements.Count; i++)
                    {
                        DamageChangePercentData.DamageChangePercentElement addElement = target.Data.BeDamageChangePercentData.DamageChangeElements[i];
                        if (addElement.DamageTypes != null && addElement.DamageTypes.Contains(damageData.DamageType) && !addElement.ChangeByValue)
                        {
                            if (addElement.FloorDamageValue != 0)
                            {
                                float percentValue = addDamageValue * addElement.Percent;
                                float result = 0;
                                if (addElement.Percent > 0 && addElement.FloorDamageValue > 0)
                                {
                                    result = Mathf.Max(percentValue, addElement.FloorDamageValue);

                                }
                                else if (addElement.Percent < 0 && addElement.FloorDamageValue < 0)
                                {
                                    result = Mathf.Min(percentValue, addElement.FloorDamageValue);
                                }
                                addDamageValue += result;
                                floorDamageValue += result;

                            }
                            else
                            {
                                damageChangePercent *= 1.0f + addElement.Percent;
                            }
                        }
                    }
                    // The target's floors and factors act on the attacker-adjusted total and are
                    // clamped at 0 the same way.
                    hurtValue = Mathf.Max(0, Mathf.CeilToInt(addDamageValue * damageChangePercent));
                 
                    GameHelper.MyDebug($"受击角色增减伤总系数: {damageChangePercent }" + $"受击角色增减伤总系数数值: {floorDamageValue }" + $",受击角色增减伤总固定数值: {damageValue} ,最终伤害值：{hurtValue}", 5);
                }
            }


            GameHelper.MyDebug("计算护甲扣值前总伤害: " + hurtValue.ToString(), 5);
            // 计算护甲减伤
            if (!ignoreArmor && hurtValue > 0)
            {
                // Armor absorbs in a fixed order: weapons, then equipment, then the role's own
                // Armor attribute, and each piece subtracts its full armor value. For example, 10
                // damage against weapon armor 3 and equip armor 4 leaves 3, and role armor 5 then
                // leaves 0. disArmorAmount only collects the absorbed total here.
                int disArmorAmount = 0;//破坏的护甲
                bool armorOver = false;
                if (target.Data.Weapons != null)
                {
                    for (int i = 0; i < target.Data.Weapons.Count; i++)
                    {
                        MOD_Dynamic_Item weapon = target.Data.Weapons[i];
                        if (weapon != null)
                        {
                            if (weapon.Armor > 0)
                            {
                                int damageBefore = hurtValue;
                                hurtValue = Mathf.Max(hurtValue - weapon.Armor, 0);
                                int absorbed = damageBefore - hurtValue;
                                if (absorbed > 0)
                                {
                                    disArmorAmount += absorbed;
                                }
                            }
                            // Once damage reaches 0, armorOver stops this loop and skips every
                            // later armor stage.
                            if (hurtValue <= 0)
                            {
                                armorOver = true;
                                break;
                            }
                        }
                    }
                }

                if (!armorOver && target.Data.Equips != null)
                {
                    for (int i = 0; i < target.Data.Equips.Count; i++)
                    {
                        MOD_Dynamic_Item equip = target.Data.Equips[i];
                        if (equip != null)
                        {
                            if (equip.Armor > 0)
                            {
                                int damageBefore = hurtValue;
                                hurtValue = Mathf.Max(hurtValue - equip.Armor, 0);
                                int absorbed = damageBefore - hurtValue;
                                if (absorbed > 0)
                                {
                                    disArmorAmount += absorbed;
                                }
                            }
                            if (hurtValue <= 0)
                            {
                                armorOver = true;
                                break;
                            }
                        }
                    }
                }


                // 计算人物自身护甲
                if (!armorOver && target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor) > 0)
                {
                    // The role's own armor is applied once, after all item armor, and only while
                    // damage remains.
                    int damageBefore = hurtValue;
                    hurtValue = Mathf.Max(hurtValue - target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Armor), 0);
                    int absorbed = damageBefore - hurtValue;
                    if (absorbed > 0)
                    {
                        disArmorAmount += absorbed;
                    }
                }
            }

            // The range check runs on the post-armor value, so CalculateRangeResult adjusts the
            // final amount, including a value already reduced to 0.
            if (BuffHelper.ImmunRangeCheck(target, hurtValue))
            {
                hurtValue = BuffHelper.CalculateRangeResult(target, hurtValue);
            }

            GameHelper.MyDebug("扣减护甲后伤害: " + hurtValue.ToString(), 5);
            GameHelper.MyDebug("----------------伤害计算结束----------------", 5);

        }
        // The caller receives the critical value or the pipeline total. Every earlier return gives
        // 0.
        return hurtValue;
    }


    /// <summary>
    /// 获取骰子结果
    /// </summary>
    /// <param name="dice"></param>
    /// <param name="isMax"></param>
    /// <returns></returns>
    public static int GetDiceResult(DiceValueData dice,bool isMax,bool getMinValue)
    {
        // A null dice set counts as 0, which is how a missing attacker bonus drops out of the
        // damage sum.
        if (dice == null)
        {
            return 0;
        }

        int result = 0;

        // Maximum mode takes priority over minimum mode, so passing both flags yields the maximum.
        // For example, two six-sided dice with +3 give 6 + 6 + 3 = 15 in maximum mode.
        for (int i = 0; i < dice.Dices.Count; i++)
        {
            DiceData item = dice.Dices[i];
            int itemValue = 0;
            if (isMax)
            {
                itemValue = item.GetMaxValue();
            }
            else if (getMinValue)
            {
                itemValue = item.GetMinValue();
            }
            else
            {
                itemValue = item.GetValue();
            }
            result += itemValue;

        }
        //额外的数值
        if (dice.AddValue != 0)
        {
            // The flat modifier is added once per expression, not once per die, and it may be
            // negative.
            result += dice.AddValue;
        }
        return result;
    }

    /// <summary>
    /// 结算判定对应结果（比较类型）
    /// </summary>
    /// <param name="compareType"></param>
    /// <param name="compareValue"></param>
    /// <param name="curValue"></param>
    /// <returns></returns>
    public static bool CheckCompareResult(ECompareType compareType, float compareValue, float curValue)
    {
        // curValue is the left operand, so Greater means curValue > compareValue. For example,
        // Greater with compareValue 50 and curValue 60 is true. Any unlisted comparison type
        // returns false, and Equal compares floats exactly.
        bool result = false;

        switch (compareType)
        {
            case ECompareType.Equal:
                result = (curValue == compareValue);
                break;
            case ECompareType.Greater:
                result = (curValue > compareValue);
                break;
            case ECompareType.GreaterEqual:
                result = (curValue >= compareValue);
                break;
            case ECompareType.Less:
                result = (curValue < compareValue);
                break;
            case ECompareType.LessEqual:
                result = (curValue <= compareValue);
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Adds battle NPCs to the current room one at a time and appends each to saveList in id order,
    /// so saveList gets one entry per id.
    /// </summary>
    public static async Task CreateNpc(this List<int> ids,List<BattleNpcRole> saveList)
    {
        for (int i = 0; i < ids.Count; i++)
        {
            BattleNpcRole npcData = null;
            // The key is the current time text followed by the index. For example, time 12.5 and
            // index 1 give "12.51". npcData holds whatever the callback assigned by the time the
            // await completes.
            await WorldContent.CurrentActiveRoom.AddBattleNpc(ids[i], (o) => { npcData = o; }, (Time.time).ToString()+i);
            saveList.Add(npcData);
        }
    }

    /// <summary>
    /// Rolls and grades each check in the list in place, setting Result, ResultValue, DiceType and
    /// DiceResultList and recording each resolved entry.
    /// </summary>
    public static async Task UpdateDiceResultData(List<DiceResultData> targets,bool ignoreGreat = false, bool ignoreDeath = false)
    {
        if (targets == null)
        {
            return;
        }

        // These two carry a forced result from the first entry to later opposed-check entries, so
        // the order of the list decides which side dictates the outcome.
        bool haveCompareFixResult = false;
        EDiceResult compareFixResult = EDiceResult.None;
        
        for (int i = 0; i < targets.Count; i++)
        {
            // An entry is skipped entirely, with no roll, result or record, when it is null, has
            // no role, has a dead role while ignoreDeath is false, has no check type or has a
            // CheckValue of 0 or below.
            DiceResultData data = targets[i];
            //结算对象要存活
            if (data != null && data.Role != null && (!data.Role.IsDeath || ignoreDeath) && data.CheckType != EDiceValueType.None && data.CheckValue > 0)
            {
                //骰子结果数值:1-100
                DiceValueData diceValue = new DiceValueData();
                                
                // An override expression replaces the default percentile die, and the same
                // expression is reused for every bonus or penalty die.
                if (!string.IsNullOrEmpty(data.OverrideCheckString))
                {
                    diceValue.FreshDiceValue(data.OverrideCheckString);
                }
                else
                {
                    diceValue.FreshDiceValue("1D100");
                }

                //结算项结果修正 -优先级最高数值
                bool haveFixedResult = false;
                EDiceResult fixedResult = EDiceResult.None;
                // TmpDiceResult is cleared after it is read, so it affects only this resolution.
                // Later assignments win: the kept FixedResult, then the role's fixed element, then
                // opposed forcing, then being grabbed.
                if (data.TmpDiceResult != EDiceResult.None)
                {
                    haveFixedResult = true;
                    fixedResult = data.TmpDiceResult;
                    data.TmpDiceResult = EDiceResult.None;
                }

                if (data.FixedResult != EDiceResult.None)
                {
                    haveFixedResult = true;
                    fixedResult = data.FixedResult;
                }


                EHeroAttribute attr = EHeroAttribute.None;
                GamePlayEvent.EExploreSkill skill = GamePlayEvent.EExploreSkill.None;
                ERoleExtraAttribute extraAttr = ERoleExtraAttribute.None;
                bool isCustom =false;
                //结算类型数据
                switch (data.CheckType)
                {
                    // Unite is read as an explore skill here. The border lookup further down maps
                    // only Attr, Skill and ExtraAttr, so Unite and Custom get no specific border
                    // adds there.
                    case EDiceValueType.Attr:
                        attr = (EHeroAttribute)data.CheckId;
                        break;
                    case EDiceValueType.Skill:
                    case EDiceValueType.Unite:
                        skill = (GamePlayEvent.EExploreSkill)data.CheckId;
                        break;
                    case EDiceValueType.ExtraAttr:
                        extraAttr = (ERoleExtraAttribute)data.CheckId;
                        break;
                    case EDiceValueType.Custom:
                        isCustom = true;
                        break;
                    default:
                        break;
                }
                //结算角色数据中的结果
                FixedDiceResultData.FixedResultElement element = data.Role.GetFixedDiceElement(attr, skill, extraAttr, isCustom);
                if (element != null && element.FixedResult != EDiceResult.None)
                {
                    haveFixedResult = true;
                    fixedResult = element.FixedResult;

                }

                //如果是对抗结算，并且上个结算方已经修正了判定结果，那么按照上一个修正结果的等级来推算后续的结果
                if (i > 0 && haveCompareFixResult && data.IsSkillCompareDice)
                {
                    // B的判定等级大于等于A的判定等级，那么B强制失败;反之成功。
                    if(GetLevel(compareFixResult) >= GetLevel(EDiceResult.Success))
                    {
                        // Later opposed entries are forced to the opposite side: if the carried
                        // result ranks at least as high as Success by GetLevel, they fail,
                        // otherwise they succeed.
                        fixedResult = EDiceResult.Fail;
                    }
                    else
                    {
                        fixedResult = EDiceResult.Success;
                    }
                    haveFixedResult = true;

                }
                //第一轮有修正结果
                if (i == 0 && haveFixedResult && data.IsSkillCompareDice && element != null && element.IncludeCompare)
                {
                    // Only index 0 can set the carried result, and only when its fixed element
                    // opts in through IncludeCompare. The element's own result is carried, even if
                    // being grabbed later replaces this entry's result.
                    haveCompareFixResult = true;
                    compareFixResult = element.FixedResult;
                }
                // 被擒拿，骰子结果一定失败
                if (data.Role.IsGrabbed)
                {
                    // This check comes last, so being grabbed overrides every earlier forced
                    // result, including a forced opposed outcome.
                    haveFixedResult = true;
                    fixedResult = EDiceResult.GreatFail;
                }

                // The buff is looked up once because it controls both the reversal of extra dice
                // before rolling and the restore of ExtraCount at the end.
                BuffData targetBuff =BuffHelper.GetBuff(data.Role, 316);//概率骰子buff
                // 固定结果
                if (data.IsNoRoll || haveFixedResult)
                {
                    // 设置对应值
                    if (data.IsNoRoll)
                    {
                        // IsNoRoll takes priority over any fixed result: the entry always
                        // succeeds, with ResultValue equal to CheckValue.
                        data.Result = EDiceResult.Success;
                    }
                    else if (haveFixedResult)
                    {
                        data.Result = fixedResult;
                    }
                    if (data.IsNoRoll)
                    {
                        data.ResultValue = data.CheckValue;
                    }
                    else if (haveFixedResult)
                    {
                        // Fixed results get a matching value: 1 for a great success, CheckValue
                        // for a success, CheckValue + 1 for a fail and 100 for a great fail. For
                        // example, CheckValue 60 forced to Fail records 61. A difficult success
                        // uses the role's border add.
                        switch (fixedResult)
                        {
                            case EDiceResult.GreatSuccess:
                                data.ResultValue = 1;
                                break;
                            case EDiceResult.DiffSuc:
                                int addValue = 0;
                                if (data.Role.Data != null)
                                {
                                    addValue = data.Role.Data.GetDiceBorderAddValue(EDiceResult.DiffSuc, attr, skill, extraAttr);
                                }
                                data.ResultValue = BattleDiceHelper.GetDifficultySuccessValue(data.CheckValue, addValue);
                                break;
                            case EDiceResult.Success:
                                data.ResultValue = data.CheckValue;
                                break;
                            case EDiceResult.Fail:
                                data.ResultValue = data.CheckValue + 1;
                                break;
                            case EDiceResult.GreatFail:
                                data.ResultValue = 100;
                                break;
                            default:
                                break;
                        }
                    }
                    // Fixed and no-roll entries always show as a single normal die carrying the
                    // chosen value.
                    data.DiceType = EExDiceType.Normal;
                    data.DiceResultList.Add(data.ResultValue);
                }
                else
                {
                    // 先获取额外奖惩骰数值，如果存在概率骰子buff则进行反转操作
                    int diff = data.GetExDice();
                    // 结算之前先处理相关的骰子值并记录日志
                    if (targetBuff != null)
                    {
                        // Sanity changes by ExtraCount × 3, and then ExtraCount and diff are
                        // negated, so bonus dice become penalty dice. For example, ExtraCount 2
                        // adds "6" sanity and leaves ExtraCount at −2. The change is awaited
                        // before any die is rolled.
                        ChangeAttrData attrData = new ChangeAttrData();
                        attrData.RoleExAttr = new RoleParamVariableData<ERoleExtraAttribute>() { Type = ERoleExtraAttribute.CurrentSan, Value = (data.ExtraCount * 3).ToString() };
                        data.ExtraCount *= -1;
                        diff *= -1;   // 反转步骤足以更改骰子结果
                        int originSan = data.Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
                        // 概率骰子带209，由于209buff不可能发动所以不需要考虑骰子反转，文本内正常按照抽取次数增加SAN即可
                        await data.Role.Data.ChangeAttr(true, attrData);
                        int currentSan = data.Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan);
                        //增加属性变化日志
                        if (FightContent.LogRecorder != null)
                        {
                            BattleSkillEffectLogData effectLogData = new BattleSkillEffectLogData()
                            {
                                LogType = EBattleLogType.BattleSkill,
                                EffectType = EBattleLogEffectType.ValueChange,
                            };
                            // ExtraCount is already negated at this point, so multiplying by −3
                            // logs the original count × 3, the same amount the sanity change
                            // applied.
                            FightContent.LogRecorder.AddBattleSkillEffectLog(effectLogData, data.Role, GetLocalizationKeyData(ERoleExtraAttribute.CurrentSan), data.ExtraCount * -3);
                        }
                    }
                    // The first roll sets the baseline. Bonus dice keep the lowest value and
                    // penalty dice the highest, because lower rolls grade better. For example, 70
                    // then a bonus 35 gives 35. Every roll is appended to DiceResultList.
                    int roll = diceValue.GetValue();
                    data.ResultValue = roll;
                    data.ResultValue = roll;
                    data.DiceResultList.Add(roll);
                    // 额外的奖惩骰（处理经过buff反转后的骰子值，有可能额外的奖惩骰符号与原步骤已经不符合）
                    if (diff > 0) // 奖励骰
                    {
                        data.DiceType = EExDiceType.Reward;
                        for (int j = 0; j < diff; j++)
                        {
                            int extraRoll = diceValue.GetValue();
                            data.DiceResultList.Add(extraRoll);
                            if (extraRoll < data.ResultValue)
                            {
                                data.ResultValue = extraRoll;
                            }
                        }
                    }
                    else if (diff < 0)    // 惩罚骰
                    {
                        data.DiceType = EExDiceType.Punish;
                        for (int j = 0; j < Mathf.Abs(diff); j++)
                        {
                            int extraRoll = diceValue.GetValue();
                            data.DiceResultList.Add(extraRoll);
                            if (extraRoll > data.ResultValue)
                            {
                                data.ResultValue = extraRoll;
                            }
                        }
                    }
                    else
                    {
                        data.DiceType = EExDiceType.Normal;
                    }

                    if (data.CheckValue <= 0)
                    {
                        data.ResultValue = 0;
                        data.Result = EDiceResult.GreatFail;
                    }
                    else
                    {
                        // The border adds stay 0 without role data. Each adds the system border
                        // attribute where one exists to the role's per-check border value.
                        int greatSucAdd = 0, greatFailAdd = 0, diffSucAdd = 0;
                        if (data.Role != null && data.Role.Data != null)
                        {
                            EHeroAttribute curAttr = EHeroAttribute.None;
                            GamePlayEvent.EExploreSkill curSkill = GamePlayEvent.EExploreSkill.None;
                            ERoleExtraAttribute curExtraAttr = ERoleExtraAttribute.None;
                            switch (data.CheckType)
                            {
                                case EDiceValueType.Attr:
                                    curAttr = (EHeroAttribute)data.CheckId;
                                    break;
                                case EDiceValueType.Skill:
                                    curSkill = (GamePlayEvent.EExploreSkill)data.CheckId;
                                    break;
                                case EDiceValueType.ExtraAttr:
                                    curExtraAttr = (ERoleExtraAttribute)data.CheckId;
                                    break;
                                default:
                                    break;
                            }
                            greatSucAdd = (int)data.Role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatSuccessBorder) + data.Role.Data.GetDiceBorderAddValue(EDiceResult.GreatSuccess, curAttr, curSkill, curExtraAttr);
                            greatFailAdd = (int)data.Role.Data.GetSystemAttributeValue(ERoleSystemAttribute.GreatFailBorder) + data.Role.Data.GetDiceBorderAddValue(EDiceResult.GreatFail, curAttr, curSkill, curExtraAttr);
                            diffSucAdd = data.Role.Data.GetDiceBorderAddValue(EDiceResult.DiffSuc, curAttr, curSkill, curExtraAttr);
                        }
                        // Tiers are tested from best to worst: great success (unless ignoreGreat),
                        // difficult success, success at or below CheckValue, great fail at or
                        // above its threshold (unless ignoreGreat), else fail. For example, with
                        // CheckValue 60 a roll of 60 succeeds and 61 fails unless it reaches the
                        // great-fail threshold.
                        if (data.ResultValue <= BattleDiceHelper.GetGreatSuccessValue(data.CheckValue, greatSucAdd) && !ignoreGreat)
                        {
                            data.Result = EDiceResult.GreatSuccess;
                        }
                        else if (data.ResultValue <= BattleDiceHelper.GetDifficultySuccessValue(data.CheckValue, diffSucAdd))
                        {
                            data.Result = EDiceResult.DiffSuc;
                        }
                        else if (data.ResultValue <= data.CheckValue)
                        {
                            data.Result = EDiceResult.Success;
                        }
                        else if (data.ResultValue >= BattleDiceHelper.GetGreatFailureValue(data.CheckValue, greatFailAdd) && !ignoreGreat)
                        {
                            data.Result = EDiceResult.GreatFail;
                        }
                        else
                        {
                            data.Result = EDiceResult.Fail;
                        }
                    }
                }
                //骰子的记录 --包括奖惩骰 -NPC和玩家（NPC血条那）
                Singleton<GameRecordManager>.Instance.AddGameRecord(null, data, "", data.Result);
                // 存在概率骰子buff时，把反转过的奖惩骰数量恢复成原来
                if (targetBuff != null)
                {
                    // Negating again returns ExtraCount to its original sign, since the reversal
                    // above changed the entry's stored count.
                    data.ExtraCount *= -1;
                }
                
            }
        }
        
    }



    /// <summary>
    /// 获取组件的总数
    /// </summary>
    /// <param name="item"></param>
    /// <param name="orginValue"></param>
    /// <returns></returns>
    public static int GetTotalParts(this ItemData item, int orginValue = 0)
    {
        // The count is the item's own parts plus the recursive totals of each listed sub-item,
        // each starting from 0. For example, 2 parts plus sub-items totalling 1 and 3 gives 6. A
        // repeated id is counted every time it appears.
        orginValue += item.Disassemble.PartsCount;
        for (int i = 0; i < item.Disassemble.Items.Ids.Count; i++)
        {
            orginValue += ResManager.Instance.ItemFactory.Find(item.Disassemble.Items.Ids[i]).GetTotalParts();
        }
        return orginValue;
    }


    /// <summary>
    /// 计算最终成功率
    /// </summary>
    public static float CalculateSuccessRate(int checkValue, int exDiceCount, bool onlyNeedFinalValue = false)
    {
        // Any negative check value returns the 0.01 minimum straight away.
        if (checkValue < 0)
        {
            return 0.01f;
        }

        float finalValue = 0;
        if (onlyNeedFinalValue)
        {
            // In this mode a value at or below 0, or at or above 1, returns unclamped. For
            // example, 0 gives 0 and 150 gives 1.5. Values in between fall through to the dice
            // formula below.
            finalValue = checkValue / 100f;
            if (finalValue <= 0 || finalValue >= 1)
            {
                return finalValue;
            }
        }

        // The base rate is capped at 1. With bonus dice one success among n + 1 rolls is enough,
        // so 50 with one bonus die gives 1 − 0.5² = 0.75. With penalty dice all rolls must
        // succeed, so 50 with one penalty die gives 0.25.
        float baseRate = Mathf.Min(checkValue / 100f, 1);
        if (exDiceCount > 0) //奖励骰
        {
            finalValue = 1 - Mathf.Pow(1 - baseRate, exDiceCount + 1);
        }
        else if (exDiceCount < 0) //惩罚骰
        {
            finalValue = Mathf.Pow(baseRate, Mathf.Abs(exDiceCount) + 1);
        }
        else
        {
            finalValue = baseRate;
        }

        // The clamp keeps every result that reaches this line between 0.01 and 1, so for example a
        // check value of 0 without the flag yields 0.01.
        return Mathf.Clamp(finalValue, 0.01f, 1);
    }
}
