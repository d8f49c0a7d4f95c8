/*
 * Resolves a battle action once its dice result is known. ActionEffectProcess reads the damage
 * settings from the battle skill config or, failing that, the magic config. It filters the
 * targets, and on a ranged or thrown great fail it redirects the hit to roles behind Self or onto
 * Self. It then computes and applies damage per target, fires the dice-result options, shows miss
 * tips and the battle log, and may trigger the charm trait once per battle. The two
 * _GetAttackAdditionalEffect overloads turn weapon or damage-data attributes into attack add-on
 * effects. The remaining methods handle the skill-weapon charge check, weapon attack-finish
 * effects and the reload effect. They also rewrite the shared Targets list for selectability,
 * interception, grabbing and escape. Across calls the code shares CurDiceCheckTargets,
 * NeedPursueAttack, PursueAttackCount and Targets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DG.Tweening;
using Game.SkillData;
using MOD;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.Events;
using Action = System.Action;
using Debug = UnityEngine.Debug;
using static Game.FixedSkill;
using Game;
using Game.FubenCreator;

    public partial class BattleActiveBehaviorData : BattleActionData
    {
        /// <summary>
        /// 行动效果结算
        /// </summary>
        /// <param name="result"></param>
        /// <param name="targets"></param>
        public async Task ActionEffectProcess(EDiceResult result, List<BattleRole> targets,
            bool isOffhandEffect = false, bool isAOEAttack = false, UnityAction callback = null,
            bool isPursueAttack = false, BattleSkillEvent.ParamTransmitionData data = null,
            bool ignorePursueCheck = false)
        {
            // When the game option break flag is set, resolution stops here and the callback is
            // not invoked, so the caller's continuation never runs.
            if (BattleHelper.GameOptionIsBreak)
            {
                return;
            }

            // A None result or a null target list ends resolution before any state is touched, but
            // the callback still runs so the caller's flow can continue.
            if (result == EDiceResult.None || targets == null)
            {
                callback?.Invoke();
                return;
            }

            // The list is cleared and refilled rather than appended, so CurDiceCheckTargets always
            // holds exactly the targets of the latest call.
            CurDiceCheckTargets.Clear();
            CurDiceCheckTargets.AddRange(targets);

            // Unless the pursue check is ignored, every call clears the pursue flag, and a pursue
            // attack uses up one PursueAttackCount. The flag can be raised again only on the
            // weapon-damage path further down.
            if (!ignorePursueCheck)
            {
                NeedPursueAttack = false;
                if (isPursueAttack)
                {
                    PursueAttackCount--;
                }

            }

            // 行为执行结算
            var needDamage = false;
            // These defaults apply when neither config exists: no damage, no special flags and a
            // ratio of 1, so only the dice-result options and the miss tips below take effect.
            var damageValueType = EDamageValueType.None;
            var isCritical = false;
            var isWeaponDamage = false;
            var isDirectDamage = false;
            var isMagicSkill = false;
            // Only the three enemy selection types count; ally or self selections never trigger
            // magic immunity filtering or miss tips.
            var isEnemySelect = TargetSelectType == ETargetSelect.Enemy_All ||
                                TargetSelectType == ETargetSelect.Enemy_Random ||
                                TargetSelectType == ETargetSelect.Enemy_Single;
            var magicId = 0;
            var damageRatio = 1f;
            // The battle skill config wins over the magic config. Weapon and direct-damage flags
            // can only come from a skill, while isMagicSkill and magicId are set only on the magic
            // path.
            if (BattleSkillData != null && BattleSkillData.Config != null)
            {
                needDamage = BattleSkillData.Config.NeedDamage;
                damageValueType = BattleSkillData.Config.DamageValueType;
                isCritical = BattleSkillData.Config.IsCritical;
                isWeaponDamage = BattleSkillData.Config.UseWeaponDamage;
                isDirectDamage = BattleSkillData.Config.DirectDamage;
                damageRatio = BattleSkillData.Config.DamageRatio;
            }
            else if (MagicData != null && MagicData.Config != null)
            {
                needDamage = MagicData.Config.NeedDamage;
                damageValueType = MagicData.Config.DamageValueType;
                isCritical = MagicData.Config.IsCritical;
                isMagicSkill = true;
                magicId = MagicData.Id;
                damageRatio = MagicData.Config.DamageRatio;
            }

            // 所有目标都在不可选状态下，直接使用
            var uselessTargetCount = 0;
            // Counts dead targets that the action is not allowed to select; dead targets are
            // otherwise kept and skipped later at hit time.
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i].IsDeath && !CanSelectDeathRole)
                {
                    uselessTargetCount++;
                }
            }

            // If every target is dead and dead roles can't be selected, everything is skipped,
            // including the dice-result options. For example, two targets that are both dead give
            // a count of 2, which equals targets.Count.
            if (uselessTargetCount == targets.Count && !CanSelectDeathRole)
            {
                callback?.Invoke();
                return;
            }

            // finalTargets can end up empty. A single-enemy selection drops targets that refuse
            // selection by Self, and a magic skill aimed at enemies drops MagicImmu targets.
            List<BattleRole> finalTargets = new();
            for (int i = 0; i < targets.Count; i++)
            {
                if (TargetSelectType == ETargetSelect.Enemy_Single &&
                    !targets[i].CheckCanBeSelectedAsTarget(Self, false))
                {
                    continue;
                }

                if (isMagicSkill && isEnemySelect && targets[i].HaveRoleTag(ERoleTag.MagicImmu))
                {
                    continue;
                }

                finalTargets.Add(targets[i]);
            }
            if (needDamage)
            {
                // 攻击附加效果
                var attackAdditionalEffects = new List<EBattleAttackAddEffectType>();
                // The check compares levels rather than testing equality, so DiffSuc and
                // GreatSuccess also count as success.
                var isSuccess = BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success);

                // 首先先处理攻击成功选项目前位运算不会影响
                if (isSuccess)
                {
                    // AttackSuccess options run before any damage is applied, and they may kill
                    // Self, which is why Self is checked right after.
                    await TriggeOptionEffect(EBattleSkillTrigger.AttackSuccess);
                }

                // If Self died during the success options, the callback runs and both the damage
                // and the dice-result options are skipped.
                if (Self.IsDeath)
                {
                    callback?.Invoke();
                    return;
                }

                var isLongRangeGreatFail = false;
                var isThrowGreatFail = false;
                var playerDiceResult = EDiceResult.None;
                // The max-damage and max-HP flags below are driven by the player's own roll when
                // it has a check type, not by the result parameter.
                if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                {
                    playerDiceResult = RollDice.Result;
                }

                // Max damage is granted for a Max damage value type, for a roll at DiffSuc level
                // or above, or for an attack action under the attack-prepare buff. Magic skills
                // also get it when Self.IsMaxMagicDamage is set. Max-HP damage needs a
                // GreatSuccess roll.
                var maxDiceCheck = BuffHelper.HaveBuff(Self, GameConstants.ATTACK_PREPARE_BUFF_ID) && IsAttackAction;
                var needMaxDamage = damageValueType == EDamageValueType.Max ||
                                    BattleHelper.GetLevel(playerDiceResult) >= BattleHelper.GetLevel(EDiceResult.DiffSuc) //设计要求菜鸡弟弟也让可以打出最大伤害
                                    || maxDiceCheck;
                var needMaxHpDamage = playerDiceResult == EDiceResult.GreatSuccess;

                // This only ever raises needMaxDamage; it never clears a max already granted by
                // the roll or the buff.
                if (isMagicSkill && Self.IsMaxMagicDamage)
                {
                    needMaxDamage = true;
                }

                // addData travels with the damage into FreshDamageResult, CalculationDamage and
                // OnHit. On this path IsImmuneMax and EnableChangeDamageValue are always true.
                var addData = new DamageAdditionalData()
                {
                    SourceType = EDamageSourceType.BattleSkill,
                    IsWeaponDamage = isWeaponDamage,
                    IsDirectDamage = isDirectDamage,
                    MaxDamage = needMaxDamage,
                    MaxHpDamage = needMaxHpDamage,
                    IsCritical = isCritical,
                    IsImmuneMax = true,
                    EnableChangeDamageValue = true,
                    DiceResult = result,
                    MagicId = magicId,
                    DamageRatio = damageRatio,
                };
                // sourceRecord names Self as the origin; its SourceType and its weapon, skill or
                // magic reference are filled in below according to the path taken.
                var sourceRecord = new DamageSourceRecord()
                {
                    Source = Self
                };
                // isWeaponDamage can only be true when the battle skill config was read, so
                // BattleSkillData is non-null inside this block.
                if (isWeaponDamage)
                {
                    sourceRecord.SourceType = DamageSourceRecord.EDamageSourceType.Weapon;
                    MOD_Dynamic_Item weapon = null;
                    if (isOffhandEffect)
                    {
                        weapon = BattleSkillData.OffHandWeapon;
                    }
                    else
                    {
                        weapon = BattleSkillData.MasterHandWeapon;
                    }

                    // 攻击附加效果属性
                    if (weapon != null)
                    {
                        sourceRecord.Weapon = weapon;
                        addData.Weapon = weapon;
                        // A remote weapon rolling GreatFail marks the long-range great fail. Melee
                        // weapons carry ExtraItemAddDamage into the damage, and remote weapons on
                        // other results get neither.
                        if (weapon.Config != null && weapon.Config.Weapon != null &&
                            weapon.Config.Weapon.AttackType == EAttackType.Remote && result == EDiceResult.GreatFail)
                        {
                            isLongRangeGreatFail = true;
                        }
                        else if (weapon.Config != null && weapon.Config.Weapon != null &&
                                 weapon.Config.Weapon.AttackType == EAttackType.Melee)
                        {
                            addData.ExtraItemAddDamage = ExtraItemAddDamage;
                        }

                        // Effects are rolled once here and copied into addData. NeedPursueAttack
                        // becomes true only when DexterousWeapon is among them and this call is
                        // not itself a pursue, so a pursue cannot start another pursue.
                        attackAdditionalEffects = _GetAttackAdditionalEffect(result, weapon);
                        addData.AddEffectTypes = new();
                        addData.AddEffectTypes.AddRange(attackAdditionalEffects);
                        if (!ignorePursueCheck)
                        {
                            NeedPursueAttack = attackAdditionalEffects.Contains(EBattleAttackAddEffectType.DexterousWeapon) &&
                                               !isPursueAttack;

                        }
                        


                        // 武器是充能型并且是远程武器
                        if (weapon.IsShowCharge && weapon.IsRangeWeapon)
                        {
                            weapon.GetCharge(Self.Data);
                        }
                    }
                }
                else
                {
                    // Non-weapon skills and magic take their add-on effects straight from the
                    // damage data's AddAttrs with no random pick, and the source record points at
                    // the skill or the magic.
                    addData.AddEffectTypes = new();
                    // 非武器技能添加附加效果属性
                    DamageData skillDamageData = null;
                    if (BattleSkillData != null)
                    {
                        skillDamageData = BattleSkillData.GetDamageData(isOffhandEffect);
                    }
                    else if (MagicData != null)
                    {
                        skillDamageData = MagicData.GetDamageData();
                    }

                    if (skillDamageData != null)
                    {
                        attackAdditionalEffects = _GetAttackAdditionalEffect(skillDamageData);
                        addData.AddEffectTypes.AddRange(attackAdditionalEffects);
                    }

                    if (isMagicSkill)
                    {
                        sourceRecord.SourceType = DamageSourceRecord.EDamageSourceType.MagicSkill;
                        sourceRecord.MagicSkill = MagicData;
                    }
                    else
                    {
                        sourceRecord.SourceType = DamageSourceRecord.EDamageSourceType.BattleSkill;
                        sourceRecord.BattleSkill = BattleSkillData;
                    }

                    // Throw-item skills use their own great-fail flag, which shares the
                    // behind-target redirect with remote weapons.
                    if (IsThrowItemSkill && result == EDiceResult.GreatFail)
                    {
                        isThrowGreatFail = true;
                    }
                }

                // 如果出现远程大失败或者投掷大失败，需要寻求身后目标执行否则惩罚自己
                var longRangeGreatFailPunishOnSelf = false;
                // On a ranged or throw great fail the hit goes to living, non-grabbed roles on
                // Self's own side behind it: allies with a larger PositionInBattle, or enemies
                // with a smaller one. For example, an ally at position 1 with living allies at 0,
                // 2 and 3 gets candidates 2 and 3.
                if (isLongRangeGreatFail || isThrowGreatFail)
                {
                    var selfIndex = Self.PositionInBattle;
                    List<BattleRole> allBehindRoles = new List<BattleRole>();
                    if (Self.IsAlly)
                    {
                        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.Allies[i];
                            if (role == Self)
                            {
                                continue;
                            }

                            if (role.PositionInBattle > selfIndex && !role.IsDeath && !role.IsGrabbed)
                            {
                                allBehindRoles.Add(role);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                        {
                            var role = BattleHelper.FightContent.CurWaveEnemies[i];
                            if (role == Self)
                            {
                                continue;
                            }

                            if (role.PositionInBattle < selfIndex && !role.IsDeath && !role.IsGrabbed)
                            {
                                allBehindRoles.Add(role);
                            }
                        }
                    }

                    // With candidates present, a single-target action hits one random candidate
                    // and an all-enemies action hits all of them. Other selection types keep
                    // finalTargets unchanged.
                    if (allBehindRoles.Count > 0)
                    {
                        if (TargetSelectType == ETargetSelect.Enemy_Single)
                        {
                            var ranIndex = BattleHelper.RandomRange(0, allBehindRoles.Count);
                            var ranTarget = allBehindRoles[ranIndex];
                            finalTargets.Clear();
                            finalTargets.Add(ranTarget);
                        }
                        else if (TargetSelectType == ETargetSelect.Enemy_All)
                        {
                            finalTargets.Clear();
                            finalTargets.AddRange(allBehindRoles);
                        }
                    }
                    else
                    {
                        // With no one behind, Self becomes the only target and the punish-on-self
                        // flag is set.
                        longRangeGreatFailPunishOnSelf = true;
                        finalTargets.Clear();
                        finalTargets.Add(Self);
                    }
                }

                // 如果选中后排目标允许伤害加强
                if (((IsAttackAction || IsThrowItemSkill) && BuffHelper.HaveBuff(Self, GameConstants.FRONT_POS_BUFF_ID)) && isSuccess)
                {
                    // Checks only for the front-position buff on Self, the action type and
                    // success; the target's position is not examined. The bonus is a 1D3 roll
                    // added through addData.BonusDamage.
                    var damageValue = new DiceValueData();
                    damageValue.AddDiceValue("1D3");
                    addData.BonusDamage = damageValue;
                }

                // 计算伤害
                DamageData damageData = null;
                if (BattleSkillData != null)
                {
                    // Cloning keeps the great-fail changes and damage type overrides below from
                    // altering the damage data stored on the skill or the magic.
                    damageData = GameHelper.Clone(BattleSkillData.GetDamageData(isOffhandEffect));
                }
                else if (MagicData != null)
                {
                    damageData = GameHelper.Clone(MagicData.GetDamageData());
                }

                // Any great-fail redirect strips add-on attributes, damage bonus, life steal and
                // instant death, and forces ordinary 1D3 damage. If no damage data exists, a fresh
                // one is created so the punishment still lands.
                if (longRangeGreatFailPunishOnSelf || isLongRangeGreatFail || isThrowGreatFail)
                {
                    if (damageData != null)
                    {
                        damageData.AddAttrs.Clear();
                        damageData.DB_Bonus = 0;
                        damageData.WithSuckBlood = false;
                        damageData.IsDirectDeath = false;
                    }
                    else
                    {
                        damageData = new DamageData();
                    }

                    damageData.DamageType = EDamageType.Ordinary;
                    damageData.Value = "1D3";
                }

                // Past this point damageData is non-null. A fixed damage type on Self overrides
                // everything, otherwise a bleed weapon under the knife-enchant buff switches the
                // damage to Magic.
                if (damageData != null)
                {
                    // 如果有自定义伤害暂时跳过其他所有伤害修正
                    if (Self.HaveFixedDamageType())
                    {
                        damageData.DamageType = Self.GetFixedDamageType();
                    }
                        // 武器攻击出血判定改为
                    else if (isWeaponDamage && BattleSkillData != null && addData.Weapon != null &&
                             addData.Weapon.WeaponDamageAttr.Contains(EDamageAttr.Bleed) &&
                             BuffHelper.HaveBuff(Self, GameConstants.KNIFE_ENCHANT_BUFF_ID))
                    {
                        damageData.DamageType = EDamageType.Magic;
                    }
                    // Damage is precomputed only for a successful non-AOE action. If results come
                    // back, finalTargets is replaced by their targets, so the list hit below can
                    // differ from the filtered one.
                    List<DamageResultData> damageResult = new();
                    if (isSuccess && !IsAOEAction)
                    {
                        await BattleHelper.FreshDamageResult(Self, finalTargets, damageData, addData, damageResult);
                    }

                    if (damageResult.Count > 0)
                    {
                        finalTargets = damageResult.Select(o => o.Target).ToList();
                    }

                    // The EventModifier lambda applies hits per target during the damage show and
                    // captures finalTargets as it stands after the reassignment above.
                    await damageData.Play(Self, finalTargets, new EventModifier(async () =>
                    {
                        for (int i = 0; i < finalTargets.Count; i++)
                        {
                            var target = finalTargets[i];
                            // A skipped dead target also skips the ammo use at the bottom of the
                            // loop, so only processed targets consume charge.
                            if (target.IsDeath && !CanSelectDeathRole)
                            {
                                continue;
                            }

                            // Damage lands on success or on any great-fail punishment; a plain
                            // failure goes to the miss branch with its miss tip and defence.
                            if (isSuccess || longRangeGreatFailPunishOnSelf || isLongRangeGreatFail || isThrowGreatFail &&
                                damageData != null)
                            {
                                var skillDamage = 0;

                                // A precomputed value is used when one exists for this target.
                                // Otherwise the damage is calculated now, which covers great-fail
                                // punishments and AOE actions.
                                var damageResultData = damageResult.Find(o => o.Target == target);
                                if (damageResultData != null)
                                {
                                    skillDamage = damageResultData.DamageValue;
                                }
                                else
                                {
                                    skillDamage = BattleHelper.CalculationDamage(damageData, Self, target,
                                        addData);
                                }

                                var valueData = new DamageValueData();
                                valueData.Value = skillDamage;
                                // BattleBehaviorDamage buffs on Self may rewrite the value through
                                // valueData before the target is hit.
                                await Self.TriggerBuffs(EBuffTriggerType.BattleBehaviorDamage, target, valueData);
                                skillDamage = valueData.Value;
                                BattleSkillEffectLogData damageLog = null;
                                // Without a log recorder, damageLog stays null and OnHit receives
                                // null.
                                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                {
                                    damageLog = new BattleSkillEffectLogData()
                                    { LogType = EBattleLogType.BattleSkill, EffectType = EBattleLogEffectType.Damage };
                                }

                                // With IsNotBlock, OnHit is started without awaiting, so all
                                // targets are hit without waiting for each other. Otherwise each
                                // hit finishes before the next target.
                                if (damageData.IsNotBlock)
                                {
                                    target.OnHit(Self, skillDamage, damageData, addData,
                                        sourceRecord, damageLog);
                                }
                                else
                                {
                                    await target.OnHit(Self, skillDamage, damageData, addData,
                                        sourceRecord, damageLog);
                                }
                            }
                            else
                            {
                                if (target.Model != null && target.Model.Hud != null)
                                {
                                    target.Model.Hud.ShowMissTip(target.Model.transform);
                                }

                                // The target's current defence data runs on a miss, awaited or not
                                // under the same IsNotBlock rule as hits.
                                if (target.CurrentDefenceData != null)
                                {
                                    if (damageData.IsNotBlock)
                                    {
                                        target.CurrentDefenceData.Run();
                                    }
                                    else
                                    {
                                        await target.CurrentDefenceData.Run();
                                    }
                                }
                            }

                            // 技能使用了武器需要武器进行消耗弹药
                            if (isWeaponDamage && BattleSkillData != null)
                            {
                                // Ammo is used once per processed target, hit or miss. For
                                // example, a bullet weapon with three living targets loses three
                                // charges.
                                var weapon = isOffhandEffect ? BattleSkillData.OffHandWeapon : BattleSkillData.MasterHandWeapon;
                                if (weapon != null && weapon.IsUseBullet)
                                {
                                    if (damageData.IsNotBlock)
                                    {
                                        weapon.SetCharge(Self, weapon.GetCharge(Self.Data) - 1, true);
                                    }
                                    else
                                    {
                                        await weapon.SetCharge(Self, weapon.GetCharge(Self.Data) - 1, true);
                                    }
                                }
                            }
                        }
                    }), true, true);
                }
            }

            // Dice-result options fire whether or not damage was dealt. DiffSuc and GreatSuccess
            // fall back to DiceSuccess, and GreatFail falls back to DiceFail, when no specific
            // option exists.
            switch (result)
            {
                case EDiceResult.Success:
                    await TriggeOptionEffect(EBattleSkillTrigger.DiceSuccess, data);
                    break;
                case EDiceResult.DiffSuc:
                    if (HaveTriggerEffect(EBattleSkillTrigger.DiceDiffSuccess))
                    {
                        await TriggeOptionEffect(EBattleSkillTrigger.DiceDiffSuccess, data);
                    }
                    else
                    {
                        await TriggeOptionEffect(EBattleSkillTrigger.DiceSuccess, data);
                    }

                    break;
                case EDiceResult.GreatSuccess:
                    if (HaveTriggerEffect(EBattleSkillTrigger.DiceGreatSuccess))
                    {
                        await TriggeOptionEffect(EBattleSkillTrigger.DiceGreatSuccess, data);
                    }
                    else
                    {
                        await TriggeOptionEffect(EBattleSkillTrigger.DiceSuccess, data);
                    }

                    break;
                case EDiceResult.Fail:
                    await TriggeOptionEffect(EBattleSkillTrigger.DiceFail, data);
                    break;
                case EDiceResult.GreatFail:
                    if (HaveTriggerEffect(EBattleSkillTrigger.DiceGreatFail))
                    {
                        await TriggeOptionEffect(EBattleSkillTrigger.DiceGreatFail, data);
                    }
                    else
                    {
                        await TriggeOptionEffect(EBattleSkillTrigger.DiceFail, data);
                    }

                    break;
            }

            // Damage actions show misses inside the damage loop, so miss tips here cover only
            // non-damage actions against enemies with a result at Fail level or below.
            if (!needDamage)
            {
                for (int i = 0; i < finalTargets.Count; i++)
                {
                    // 目标士气优势不显示
                    if (BattleHelper.GetLevel(result) <= BattleHelper.GetLevel(EDiceResult.Fail) &&
                        isEnemySelect  &&
                        finalTargets[i].Model != null &&
                        finalTargets[i].Model.Hud != null)
                    {
                        finalTargets[i].Model.Hud.ShowMissTip(finalTargets[i].Model.transform);
                    }
                }
            }

            // The accumulated battle skill log is shown once, after damage and options have
            // finished.
            if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
            {
                var log = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog();
                await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
            }

            // 收尾阶段, 如果是魅惑并且侦查成功，那么触发特性
            if (BattleHelper.GetLevel(result) >= BattleHelper.GetLevel(EDiceResult.Success) && BattleSkillData != null &&
                !BattleSkillData.IsMonsterSkill &&
                BattleSkillData.Id == GameConstants.CHARM_SKILL_ID && BattleHelper.IsInBattle &&
                BattleHelper.FightContent.CreateInfo != null &&
                !BattleHelper.FightContent.HaveBattleRecord(BattleFightContent.CHARM_TRAIT_TRIGGER_RECORD_KEY))
            {
                // The charm trait fires only for a non-monster charm skill at Success level or
                // above, and the record key added afterwards stops it from firing again in the
                // same battle.
                await TraitHelper.TriggerConceptTrait(Self, EConceptTraitTrigger.CharmSuccessInBattle, 0, 0, BattleHelper.FightContent.CreateInfo.IsRoleRelationTrigger);
                BattleHelper.FightContent.AddBattleRecord(BattleFightContent.CHARM_TRAIT_TRIGGER_RECORD_KEY);
            }

            // On the normal path the callback runs only after every await above has completed.
            callback?.Invoke();
        }

        private List<EBattleAttackAddEffectType> _GetAttackAdditionalEffect(EDiceResult diceResult, MOD_Dynamic_Item weapon)
        {
            // Results below DiffSuc, or a null weapon, yield an empty list.
            List<EBattleAttackAddEffectType> list = new List<EBattleAttackAddEffectType>();
            if (weapon != null && BattleHelper.GetLevel(diceResult) >= BattleHelper.GetLevel(EDiceResult.DiffSuc))
            {
                // 常驻
                var allWaysTypes = new List<EBattleAttackAddEffectType>();
                // Every attribute in this group is always applied on GreatSuccess, and on DiffSuc
                // each one enters the single random draw.
                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.Bleed))
                {
                    allWaysTypes.Add(EBattleAttackAddEffectType.Bleed);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.Blunt))
                {
                    allWaysTypes.Add(EBattleAttackAddEffectType.Blunt);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.Fracture))
                {
                    allWaysTypes.Add(EBattleAttackAddEffectType.Fracture);
                }

                if (weapon.Config != null && weapon.Config.Weapon != null &&
                    weapon.Config.Weapon.WeaponTypes.Contains(EWeaponType.Gun))
                {
                    allWaysTypes.Add(EBattleAttackAddEffectType.Gun);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.FireSource))
                {
                    allWaysTypes.Add(EBattleAttackAddEffectType.LightFire);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.Perceive))
                {
                    allWaysTypes.Add(EBattleAttackAddEffectType.Perceive);
                }

                // 需要随机一个
                var pathRandomTypes = new List<EBattleAttackAddEffectType>();
                // This pool is sampled: at most two entries are taken on GreatSuccess and at most
                // one from the combined list on DiffSuc.
                if (weapon.Config != null && weapon.Config.Weapon != null &&
                    weapon.Config.Weapon.WeaponTypes.Contains(EWeaponType.Dexterity))
                {
                    pathRandomTypes.Add(EBattleAttackAddEffectType.DexterousWeapon);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.Poison))
                {
                    pathRandomTypes.Add(EBattleAttackAddEffectType.Poison);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.ArmorPiercing))
                {
                    pathRandomTypes.Add(EBattleAttackAddEffectType.ArmorPiercing);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.ArmorDestory))
                {
                    pathRandomTypes.Add(EBattleAttackAddEffectType.ArmorDestroy);
                }

                if (weapon.WeaponDamageAttr.Contains(EDamageAttr.Paralysis))
                {
                    pathRandomTypes.Add(EBattleAttackAddEffectType.Paralysis);
                }

                // Each BreakAction attribute on any equipped item adds one more entry, so two such
                // items add two entries and double that effect's chance in the draw.
                var equips = Self.Data.Equips;
                for (int i = 0; i < equips.Count; i++)
                {
                    var equipAttrs = equips[i].WeaponDamageAttr;
                    for (int j = 0; j < equipAttrs.Count; j++)
                    {
                        if (equipAttrs[j] == EDamageAttr.BreakAction)
                        {
                            pathRandomTypes.Add(EBattleAttackAddEffectType.BreakAction);
                        }
                    }
                }

                // GreatSuccess takes all fixed effects plus two picks from different pool
                // positions when the pool has more than two entries, and the whole pool otherwise.
                // Duplicate BreakAction entries can still make both picks the same type.
                if (diceResult == EDiceResult.GreatSuccess)
                {
                    list.AddRange(allWaysTypes);
                    if (pathRandomTypes.Count > 2)
                    {
                        var ranIndex = BattleHelper.RandomRange(0, pathRandomTypes.Count);
                        var ranTargetType1 = pathRandomTypes[ranIndex];
                        pathRandomTypes.RemoveAt(ranIndex);
                        var ranIndex2 = BattleHelper.RandomRange(0, pathRandomTypes.Count);
                        var ranTargetType2 = pathRandomTypes[ranIndex2];
                        list.Add(ranTargetType1);
                        list.Add(ranTargetType2);
                    }
                    else
                    {
                        list.AddRange(pathRandomTypes);
                    }
                }
                else if (diceResult == EDiceResult.DiffSuc)
                {
                    // DiffSuc draws a single effect uniformly from the fixed and pool entries
                    // together. For example, Bleed plus Poison gives each a one-in-two chance.
                    List<EBattleAttackAddEffectType> resultList = new List<EBattleAttackAddEffectType>();
                    resultList.AddRange(allWaysTypes);
                    resultList.AddRange(pathRandomTypes);
                    if (resultList.Count > 0)
                    {
                        var ranIndex = BattleHelper.RandomRange(0, resultList.Count);
                        var ranTargetType = resultList[ranIndex];
                        list.Add(ranTargetType);
                    }
                }
            }

            return list;
        }

        private List<EBattleAttackAddEffectType> _GetAttackAdditionalEffect(DamageData damageData)
        {
            // This is a direct mapping with no randomness. damageData must be non-null, a null
            // AddAttrs gives an empty list, and Gun and DexterousWeapon are never produced here.
            List<EBattleAttackAddEffectType> list = new List<EBattleAttackAddEffectType>();
            if (damageData.AddAttrs != null)
            {
                if (damageData.AddAttrs.Contains(EDamageAttr.Bleed))
                {
                    list.Add(EBattleAttackAddEffectType.Bleed);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.Blunt))
                {
                    list.Add(EBattleAttackAddEffectType.Blunt);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.Fracture))
                {
                    list.Add(EBattleAttackAddEffectType.Fracture);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.FireSource))
                {
                    list.Add(EBattleAttackAddEffectType.LightFire);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.Perceive))
                {
                    list.Add(EBattleAttackAddEffectType.Perceive);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.Poison))
                {
                    list.Add(EBattleAttackAddEffectType.Poison);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.ArmorPiercing))
                {
                    list.Add(EBattleAttackAddEffectType.ArmorPiercing);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.ArmorDestory))
                {
                    list.Add(EBattleAttackAddEffectType.ArmorDestroy);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.Paralysis))
                {
                    list.Add(EBattleAttackAddEffectType.Paralysis);
                }

                if (damageData.AddAttrs.Contains(EDamageAttr.BreakAction))
                {
                    list.Add(EBattleAttackAddEffectType.BreakAction);
                }
            }

            return list;
        }

        // 技艺检定类小费允许再次减少充能
        private async Task _TriggerSkillWeaponChargeCostCheck(bool isOffhandWeapon)
        {
            // Applies only to attack actions with a skill-type weapon whose WeaponAttackFinish
            // infos include a self Reduce charging option. For each such info an Erudite skill
            // check is rolled, animated and logged.
            if (BattleSkillData != null && IsAttackAction)
            {
                var weapon = isOffhandWeapon ? BattleSkillData.OffHandWeapon : BattleSkillData.MasterHandWeapon;
                if (weapon != null && weapon.Config != null && weapon.Config.Weapon != null &&
                    weapon.Config.Weapon.WeaponTypes.Contains(EWeaponType.Skill) &&
                    weapon.Config.Weapon.InfoDatas != null)
                {
                    var infos = weapon.Config.Weapon.InfoDatas.FindAll(o =>
                        o.TriggerType == EUseTriggerType.WeaponAttackFinish);
                    if (infos != null && infos.Count > 0)
                    {
                        for (int i = 0; i < infos.Count; i++)
                        {
                            var info = infos[i];
                            if (info != null && info.BaseOptions != null)
                            {
                                var isChargeCost = false;
                                for (int j = 0; j < info.BaseOptions.Count; j++)
                                {
                                    var optionBase = info.BaseOptions[j];
                                    if (optionBase != null && optionBase is Item_ChargingOption)
                                    {
                                        var chargingOption = optionBase as Item_ChargingOption;
                                        if (chargingOption.IsSelf &&
                                            chargingOption.CalculateType == ECalculationType.Reduce)
                                        {
                                            isChargeCost = true;
                                        }
                                    }
                                }

                                // A successful check sets IgnoreRemoveChargeOption on the weapon
                                // and the break stops checking further infos. A failed check moves
                                // on to the next qualifying info and rolls again.
                                if (isChargeCost && BattleHelper.IsInBattle)
                                {
                                    DiceResultData dice = new DiceResultData();
                                    dice.Role = Self;
                                    dice.CheckType = EDiceValueType.Skill;
                                    dice.CheckId = (int)GamePlayEvent.EExploreSkill.Erudite;
                                    dice.CheckNameKey =
                                        BattleHelper.GetLocalizationKeyData(GamePlayEvent.EExploreSkill.Erudite);
                                    dice.CheckValue = BattleHelper.GetDiceCheckValue(Self,
                                        GamePlayEvent.EExploreSkill.Erudite);
                                    await BattleHelper.UpdateDiceResultData(new List<DiceResultData>() { dice }, false, false);
                                    await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(dice,
                                        new List<DiceResultData>(), false);
                                    BattleHelper.FightContent.LogRecorder.SetBattleDiceLogData(EDiceType.Normal, dice,
                                        new List<DiceResultData>());
                                    var diceLog = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog(false);
                                    await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(diceLog);
                                    if (BattleHelper.GetLevel(dice.Result) >= BattleHelper.GetLevel(EDiceResult.Success))
                                    {
                                        GameHelper.MyDebug(
                                            "战斗内技艺型武器进行武器攻击的博学鉴定通过，不消耗充能", 5);
                                        weapon.IgnoreRemoveChargeOption = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }


            }
        }

        private async Task _TriggerWeaponAttackFinishEffect(bool isOffhandWeapon = false)
        {
            // Only damage-dealing weapon skills used as attack actions trigger the equipment's
            // WeaponAttackFinish effects, passing the weapon in use.
            if (BattleSkillData != null && IsAttackAction && BattleSkillData.Config != null &&
                BattleSkillData.Config.NeedDamage && BattleSkillData.Config.UseWeaponDamage)
            {
                var weapon = isOffhandWeapon ? BattleSkillData.OffHandWeapon : BattleSkillData.MasterHandWeapon;
                if (weapon != null)
                {
                    await Self.TriggerEquipItemsEffect(ESkillTriggerType.WeaponAttackFinish, weapon, null);
                }
            }
        }

        private async Task _PlayReloadEffectAfterAction(bool isOffhandWeapon = false)
        {
            // The reload effect plays only when Self can still act, the weapon uses bullets or is
            // a charged ranged weapon, charge remains above zero, and the config asks for it.
            if (IsAttackAction && BattleSkillData != null && !Self.IsUnableAct)
            {
                var weapon = isOffhandWeapon ? BattleSkillData.OffHandWeapon : BattleSkillData.MasterHandWeapon;
                if (weapon != null)
                {
                    var isUseBullet = weapon.IsUseBullet;
                    var isChargeHit = weapon.IsShowCharge && weapon.IsRangeWeapon;
                    if ((isUseBullet || isChargeHit) && weapon.GetCharge(Self.Data) > 0 &&
                        weapon.Config.Weapon.NeedReloadEffect)
                    {
                        var effectId = weapon.Config.Weapon.ReloadEffect;
                        // The effect is looked up by id in the shared battle effect list. It is
                        // played against Targets, not against the per-hit target list of
                        // ActionEffectProcess.
                        var effectData =
                            Singleton<ResManager>.Instance.CommonBattleEffectShowList.Find(o => o.Id == effectId);
                        if (effectData != null && effectData.EffectShow != null &&
                            effectData.EffectShow.EffectShows.Count > 0)
                        {
                            await effectData.EffectShow.Play(Self, Targets);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites Targets in place in three stages: selection refusal, interception, then grab
        /// redirection. If the result is empty, Targets is left as it was.
        /// </summary>
        public void UpdateFinalTargets()
        {
            List<BattleRole> finalTargets = new List<BattleRole>();
            List<BattleRole> removeTargets = new List<BattleRole>();
            finalTargets.AddRange(Targets);

            // 单体别选时，尝试是否被别选，否则不能
            for (int i = 0; i < finalTargets.Count; i++)
            {
                var target = finalTargets[i];
                if (TargetSelectType == ETargetSelect.Enemy_Single &&
                    !target.CheckCanBeSelectedAsTarget(Self, false))
                {
                    removeTargets.Add(target);
                }
            }

            // Removal happens after the scan so the list is not modified while it is being
            // iterated.
            if (removeTargets.Count > 0)
            {
                for (int i = 0; i < removeTargets.Count; i++)
                {
                    if (finalTargets.Contains(removeTargets[i]))
                    {
                        finalTargets.Remove(removeTargets[i]);
                    }
                }
            }

            removeTargets.Clear();
            // A living, non-escaped interceptor replaces the whole list, repeated once per
            // original target. For example, Targets [A, B] with A refused still becomes [I, I],
            // because the count comes from Targets rather than from the filtered list.
            if (InterceptTarget != null &&
                InterceptTarget.Data.LifeState != ELifeState.Death &&
                !InterceptTarget.IsEscape)
            {
                var targetCount = Targets.Count;
                finalTargets.Clear();
                for (int i = 0; i < targetCount; i++)
                {
                    finalTargets.Add(InterceptTarget);
                }
            }

            // 如果目标被控制，那么攻击目标修改为控制的目标
            var grabChanges = new List<BattleRole>();
            // For an opposing target whose GrabData holds a living role, that role takes the
            // target's slot; every other target keeps its slot, so order and count are preserved.
            for (int i = 0; i < finalTargets.Count; i++)
            {
                var role = finalTargets[i];
                if (role.GrabData != null && role.GrabData.Role != null && !role.GrabData.Role.IsDeath &&
                    Self.IsAlly != role.IsAlly)
                {
                    grabChanges.Add(role.GrabData.Role);
                }
                else
                {
                    grabChanges.Add(role);
                }
            }

            if (grabChanges.Count > 0)
            {
                finalTargets.Clear();
                finalTargets.AddRange(grabChanges);
            }

            // When the stages leave nothing, for example when every single-select target refuses
            // selection and there is no interceptor, the original Targets stays unchanged.
            if (finalTargets.Count > 0)
            {
                Targets.Clear();
                Targets.AddRange(finalTargets);
            }
        }

        public async Task RemoveEscapeTargetBeforeAction()
        {
            // Escaped roles are collected first and then removed, so the list is never changed
            // while it is being scanned. An interceptor listed twice is collected twice and both
            // copies are removed.
            List<BattleRole> removeRoles = new List<BattleRole>();
            for (int i = 0; i < Targets.Count; i++)
            {
                if (Targets[i].IsEscape)
                {
                    removeRoles.Add(Targets[i]);
                }
            }

            if (removeRoles.Count > 0)
            {
                for (int i = 0; i < removeRoles.Count; i++)
                {
                    Targets.Remove(removeRoles[i]);
                }
            }
        }
    }
