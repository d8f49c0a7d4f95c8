/*
 * Runs the dice-check stage of a battle action. It first works out how the check is resolved from
 * the skill, thrown-item, weapon or magic config. It then rolls and shows the dice and writes the
 * battle log. After that it applies action effects, equipment result triggers, counterattacks and
 * follow-up attacks. In the all-together mode one roll covers every target, and the results are
 * either merged into one outcome (All) or grouped by outcome (Any). In the per-target mode each
 * target gets its own dice element; all elements are shown on the panel together and then resolved
 * one at a time. A follow-up attack re-enters the method with isPursueAttack set, and effects
 * started without an await are tracked through local counters that callbacks raise while the
 * method waits frame by frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using Game.SkillData;
using MOD;
using UnityEngine;
using UnityEngine.Events;

public partial class BattleActiveBehaviorData : BattleActionData
{
    /// <summary>
    /// 进入检定
    /// </summary>
    /// <param name="isOffhandCheck">是否副手检定</param>
    /// <param name="isPursueAttack">是否追击</param>
    public async Task DiceShowAndTriggerEffectProcess(bool isOffhandCheck = false, bool isPursueAttack = false)
    {
        // A missing or incapacitated actor ends the check at once, with no effects, animations or
        // log entries.
        if (Self == null || Self.IsUnableAct)
        {
            return;
        }
        // The whole check runs inside this try, including recursive follow-up calls and every
        // awaited effect. A throw part-way through leaves the remaining targets, counterattacks
        // and follow-ups of this action unprocessed.
        try
        {
            //检定武器其实没啥用，如果要用的话还要注意 追击需要这个，不能赋null
            CurDiceCheckWeapon = null;

            // The charge-cost check runs only when a master-hand or off-hand weapon is flagged as
            // in use. It is awaited, so it finishes before any penalty die is added or any dice
            // are rolled.
            if (_isMasterWeaponUsing || _isOffhandWeaponUsing)
            {
                //触发技能的魔导武器消耗点数检查
                await _TriggerSkillWeaponChargeCostCheck(isOffhandCheck);
            }

            // The penalty is added to the shared RollDice itself. It is therefore in place before
            // the temporary dice count and the dice results are updated further down.
            if (isOffhandCheck && RollDice != null && RollDice.CheckType != EDiceValueType.None)
            {
                // An off-hand check adds one temporary penalty die to the attacker's roll. This
                // only happens when the attacker actually rolls.
                RollDice.TmpPunishDice++;
            }

            // Computed once for the whole call. When true, every target must also pass
            // CheckCanBeSelectedAsTarget(Self, false) before it is rolled or resolved, in every
            // branch below.
            var targetSelectedAsEnemySingle = TargetSelectType == ETargetSelect.Enemy_Single;
            // These defaults stay None when the action has neither skill nor magic config.
            // checkType None then falls through to the per-target default branch.
            var diceType = EDiceType.None;
            var checkType = EDiceCheckType.None;
            // resultCheckType is only read in the AllTogether branch. There, any value other than
            // All or Any shows and logs the dice but applies no effects at all.
            var resultCheckType = EDiceResultCheckType.None;
            var isStrickBack = false;
            // Reassigned for each target before it is read, so a value left over from an earlier
            // target never decides a later one.
            var isCanStrickBack = false;
            var isAttackSkill = false;
            // Set only from a skill's hand weapon. Magic actions leave it None and isStrickBack
            // false, so their counterattacks are passed false for the weapon damage flag.
            EAttackType attackType = EAttackType.None;
             
            // The skill config wins over magic. When a configured skill is present, MagicData is
            // not consulted even if it is also set.
            if (BattleSkillData != null && BattleSkillData.Config != null)
            {
                //技能检定   
                CurDiceCheckWeapon =
                    !isOffhandCheck ? BattleSkillData.MasterHandWeapon : BattleSkillData.OffHandWeapon;
                // diceType later picks between Normal handling (each side checked against its
                // target value) and CompareDice handling (the two sides' result levels compared
                // directly).
                diceType = BattleSkillData.Config.DiceType;
                //技能保存检定规则的
                if (ActionType == EBattleActionType.Throw && IsThrowItemSkill &&
                    BattleSkillData.Config.UseThrowItemEffectType && BattleSkillData.SelectItems != null &&
                    BattleSkillData.SelectItems.Count == 1)
                {
                    // The condition above requires exactly one selected item, so index 0 is that
                    // item.
                    var item = BattleSkillData.SelectItems[0];
                    if (item.Config != null && item.Config.ThrowConfigData != null)
                    {
                        // A thrown item's own throw config supplies both the per-target or
                        // all-together choice and the All or Any result rule.
                        checkType = item.Config.ThrowConfigData.DiceCheckType;
                        resultCheckType = item.Config.ThrowConfigData.ResultCheckType;
                    }
                    else
                    {
                        // A thrown item that has no throw config falls back to rolling per target,
                        // and any single success counts.
                        checkType = EDiceCheckType.OneByOne;
                        resultCheckType = EDiceResultCheckType.Any;
                    }
                }
                else if (BattleSkillData.Config.UseWeaponDiceConfig)
                {
                    // If the chosen hand's weapon or its weapon config is missing, both check
                    // types stay None, and the check goes to the per-target branch.
                    var weapon =
                        !isOffhandCheck ? BattleSkillData.MasterHandWeapon : BattleSkillData.OffHandWeapon;
                    if (weapon != null && weapon.Config != null && weapon.Config.Weapon != null)
                    {
                        checkType = weapon.Config.Weapon.DiceCheckType;
                        resultCheckType = weapon.Config.Weapon.ResultCheckType;
                    }
                }
                else
                {
                    // The skill's own rules apply only when neither the thrown-item path nor the
                    // weapon-config path was taken.
                    checkType = BattleSkillData.Config.DiceCheckType;
                    resultCheckType = BattleSkillData.Config.ResultCheckType;
                }

                // This flag is later combined with a melee or both attack type. Together they
                // decide whether a counterattack against this action uses the weapon damage path.
                isStrickBack = BattleSkillData.Config.UseWeaponDamage;
                // The same hand is chosen as for the check weapon, so an off-hand check takes its
                // attack type from the off-hand weapon.
                var handWeapon =
                    !isOffhandCheck ? BattleSkillData.MasterHandWeapon : BattleSkillData.OffHandWeapon;
                if (handWeapon != null && handWeapon.Config != null && handWeapon.Config.Weapon != null)
                {
                    // Only Melee and Both turn on the weapon damage path for a counterattack. Any
                    // other attack type passes false even when isStrickBack is set.
                    attackType = handWeapon.Config.Weapon.AttackType;
                }

                // Equipment attack triggers (before-check and per-result) fire only when this is
                // true.
                isAttackSkill = BattleSkillData.Config.SkillType == ESkillType.Attack ||
                                BattleSkillData.Config.SkillType == ESkillType.All;
            }
            else if (MagicData != null && MagicData.Config != null)
            {
                //魔法检定
                diceType = MagicData.Config.DiceType;
                // Magic has no weapon here, so CurDiceCheckWeapon stays null for magic checks.
                checkType = MagicData.Config.DiceCheckType;
                resultCheckType = MagicData.Config.ResultCheckType;

                // For magic, only the Attack type counts as an attack, and only then can equipment
                // attack triggers fire.
                isAttackSkill = MagicData.Config.Type == EMagicType.Attack;
            }

            // The outer switch picks between one combined roll for every target and one dice
            // element for each target.
            switch (checkType)
            {
                //所有目标骰一次
                case EDiceCheckType.AllTogether:
                {
                    {
                        //在骰子检定流程前的效果处理
                        await TriggeOptionEffect(EBattleSkillTrigger.BeforeDiceCheck);

                        // The equipment before-check trigger needs both an attack skill and an
                        // actual attacker roll. Checks where only the targets roll skip it.
                        if (isAttackSkill && RollDice != null && RollDice.CheckType != EDiceValueType.None)
                        {
                            await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType.BeforeAttackDiceCheck);
                        }

                        // diceList holds every die whose results are computed together. The
                        // attacker's roll comes first when it rolls, then every target die.
                        var diceList = new List<DiceResultData>();
                        if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                        {
                            diceList.Add(RollDice);
                        }

                        if (_targetDices != null)
                        {
                            diceList.AddRange(_targetDices);
                        }

                        // The luck effect and the temporary dice count are both awaited before
                        // UpdateDiceResultData runs on diceList. Whatever they change on the dice
                        // is therefore in place when the results are computed.
                        await BattleHelper.UpdateLuckAtkEffect(Self, RollDice);

                        // Target dice go in the first argument and the role list is null. The
                        // per-target path without target dice passes the reverse, with null dice
                        // and a one-role list.
                        await _UpdateRollDiceTmpDiceCount(_targetDices, null, isAttackSkill);

                        // Results for the attacker and for all targets are computed in one call
                        // here. Later comparisons read their Result values.
                        await BattleHelper.UpdateDiceResultData(diceList);

                        // diceType None also takes the compare path below, because only Normal
                        // takes this branch.
                        if (diceType == EDiceType.Normal)
                        {
                            // Normal dice show the attacker's dice and every target's dice in one
                            // animation, since everyone rolls once together.
                            await PrefabSingleton<UIBattlePanel>.Instance.PlayDiceAnim(RollDice, _targetDices, false);
                        }
                        else
                        {
                            if (_targetDices != null)
                            {
                                // A single opposed target gets the focused compare animation. The
                                // animations are started without awaiting, and one fixed 1.8
                                // second wait covers all of them.
                                var isFocusCompare = _targetDices.Count == 1;
                                // Every target die is compared with the same RollDice. With three
                                // targets, three compare animations start at once and the 1.8
                                // second wait below covers them all.
                                for (var i = 0; i < _targetDices.Count; i++)
                                {
                                    PrefabSingleton<UIBattlePanel>.Instance.PlayCompareDiceAnim(RollDice, _targetDices[i],
                                        isFocusCompare);
                                }

                                // This wait happens only when target dice exist. With no target
                                // dice, no compare animation is played and there is no pause.
                                await new WaitForSeconds(1.8f);
                            }
                        }

                        // In the all-together mode this counter goes up once per action, not once
                        // per target.
                        DiceCheckedCount += 1;
                        // Logging needs both an active battle and a log recorder. Without them,
                        // the dice are still cleared and effects still run.
                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                        {
                            // The log lists the role of every target die, including targets that
                            // the result checks below later ignore as dead or unselectable.
                            BattleHelper.FightContent.LogRecorder.SetBattleSkillInfoData(this, Self,
                                _targetDices.Select(o => o.Role).ToList());
                            BattleHelper.FightContent.LogRecorder.SetBattleDiceLogData(diceType, RollDice, _targetDices);
                            var log = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog(false);
                            // The log display is awaited, so effects start only after the log has
                            // been shown.
                            await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                        }

                        // Dice results are cleared only after the log has read them. Clearing
                        // earlier would leave an empty dice log.
                        RollDice.ClearDiceResultList();
                        // The comparisons below use each die's Result value. They run after this
                        // clear, which only empties the dice result lists.
                        _targetDices.ForEach(o => o.ClearDiceResultList());

                        // diceCheckResult is the single outcome applied to all Targets in the All mode, or
                        // the current group key in the Any mode.
                        var diceCheckResult = EDiceResult.None;
                        // The All and Any rules share the same attacker-only path. They differ
                        // only in how several target dice are combined.
                        switch (resultCheckType)
                        {
                            // All merges every target into one outcome that is then applied to
                            // Targets as a whole.
                            case EDiceResultCheckType.All:
                            {
                                // If the attacker rolls and no target rolls, only the attacker's
                                // result against its target value decides the outcome.
                                if (RollDice != null && RollDice.CheckType != EDiceValueType.None &&
                                    (_targetDices == null || _targetDices.Count == 0))
                                {
                                    // If the attacker is dead, the method returns at once. This
                                    // skips effects, equipment triggers and any follow-up for this
                                    // action.
                                    if (Self.IsDeath)
                                    {
                                        return;
                                    }

                                    // The luck effect is applied once more before the
                                    // attacker-only outcome is computed.
                                    await BattleHelper.UpdateLuckAtkEffect(Self, RollDice);

                                    // The two-argument form checks the attacker's own result
                                    // against its target value. With no target dice, there is
                                    // nothing to oppose it.
                                    diceCheckResult = _GetCheckResult(RollDice.Result, _selfDiceTargetResult);
                                    // Effects go to every role in Targets at once. The call passes
                                    // true as the fourth argument and no callback, and it is
                                    // simply awaited.
                                    await ActionEffectProcess(diceCheckResult, Targets, isOffhandCheck, true, null,
                                        isPursueAttack);
                                    if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                    {
                                        // Each of the five result values fires its own equipment
                                        // trigger when this is an attack skill. Any other result
                                        // fires nothing.
                                        switch (RollDice.Result)
                                        {
                                            case EDiceResult.Success:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackSuccesss);
                                                }

                                                break;
                                            case EDiceResult.DiffSuc:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackDifficultSuccesss);
                                                }

                                                break;
                                            case EDiceResult.GreatSuccess:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatSuccesss);
                                                }

                                                break;
                                            case EDiceResult.Fail:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackFail);
                                                }

                                                break;
                                            case EDiceResult.GreatFail:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatFail);
                                                }

                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                    // The follow-up attack re-enters this method with
                                    // isPursueAttack true, so the nested call cannot start another
                                    // follow-up. The weapon attack-finish effect is triggered
                                    // after the nested call returns.
                                    if (CanPursueAttack && !isPursueAttack)
                                    {
                                        //战斗触发流程
                                        await DiceShowAndTriggerEffectProcess(isOffhandCheck, true);

                                        await _TriggerWeaponAttackFinishEffect(isOffhandCheck);
                                    }
                                }
                                else if (_targetDices != null)
                                {
                                    // In the All mode the action succeeds only if no valid target
                                    // brings the check below Success. Targets that are null, dead
                                    // (unless dead roles are selectable) or unselectable are
                                    // ignored and cannot cause failure.
                                    var allTargetsPass = true;
                                    // The loop stops at the first valid target that fails. Later
                                    // targets are not examined, because one failure already
                                    // decides the outcome.
                                    for (var i = 0; i < _targetDices.Count; i++)
                                    {
                                        // The attacker's death is checked before each target, and
                                        // the method returns without applying any outcome.
                                        if (Self.IsDeath)
                                        {
                                            return;
                                        }

                                        if (_targetDices[i].Role != null)
                                        {
                                            // Dead targets count only when dead roles are
                                            // selectable. Otherwise they are passed over as if
                                            // absent.
                                            if (CanSelectDeathRole ||
                                                _targetDices[i].Role.IsDeath == false)
                                            {
                                                if (!targetSelectedAsEnemySingle ||
                                                    (_targetDices[i].Role
                                                        .CheckCanBeSelectedAsTarget(Self, false)))
                                                {
                                                    // Only Normal and CompareDice are checked. Any other
                                                    // dice type leaves allTargetsPass true for this
                                                    // target.
                                                    if (diceType == EDiceType.Normal)
                                                    {
                                                        if (RollDice != null &&
                                                            RollDice.CheckType != EDiceValueType.None)
                                                        {
                                                            // The four-argument form opposes the attacker's
                                                            // result and target value against the target's
                                                            // result and target value, giving one outcome.
                                                            var checkResult = _GetCheckResult(
                                                                RollDice.Result,
                                                                _selfDiceTargetResult,
                                                                _targetDices[i].Result,
                                                                _targetDiceTargetResult);
                                                            // For example, if one target of three turns the
                                                            // check into Fail, the whole action becomes Fail for
                                                            // every target.
                                                            if (BattleHelper.GetLevel(checkResult) <
                                                                BattleHelper.GetLevel(EDiceResult.Success))
                                                            {
                                                                allTargetsPass = false;
                                                                break;
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Without an attacker roll, each target's result is
                                                            // checked only against the target's own target
                                                            // value.
                                                            var checkResult = _GetCheckResult(
                                                                _targetDices[i].Result,
                                                                _targetDiceTargetResult);
                                                            if (BattleHelper.GetLevel(checkResult) <
                                                                BattleHelper.GetLevel(EDiceResult.Success))
                                                            {
                                                                allTargetsPass = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    else if (diceType == EDiceType.CompareDice &&
                                                             RollDice != null &&
                                                             BattleHelper.GetLevel(RollDice.Result) <=
                                                             BattleHelper.GetLevel(_targetDices[i].Result))
                                                    {
                                                        // For opposed dice, an attacker level equal to or
                                                        // below the target's fails the whole action, so a
                                                        // tie is a failure.
                                                        allTargetsPass = false;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Only Success or Fail can come out of this mode. Finer grades
                                    // such as a great success are folded into one of the two.
                                    if (allTargetsPass)
                                    {
                                        diceCheckResult = EDiceResult.Success;
                                    }
                                    else
                                    {
                                        diceCheckResult = EDiceResult.Fail;
                                    }

                                    // The merged outcome goes to the whole Targets list, not just
                                    // to the targets that were checked above.
                                    await ActionEffectProcess(diceCheckResult, Targets, isOffhandCheck, true, null,
                                        isPursueAttack);
                                    // Equipment triggers follow the attacker's own raw result, not
                                    // the merged diceCheckResult. An attacker Success can
                                    // therefore fire AttackSuccesss even when the merged outcome
                                    // is Fail.
                                    if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                    {
                                        switch (RollDice.Result)
                                        {
                                            case EDiceResult.Success:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackSuccesss);
                                                }

                                                break;
                                            case EDiceResult.DiffSuc:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackDifficultSuccesss);
                                                }

                                                break;
                                            case EDiceResult.GreatSuccess:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatSuccesss);
                                                }

                                                break;
                                            case EDiceResult.Fail:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackFail);
                                                }

                                                break;
                                            case EDiceResult.GreatFail:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatFail);
                                                }

                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                    // As in the attacker-only path, the follow-up runs once and
                                    // then the weapon attack-finish effect fires.
                                    if (CanPursueAttack && !isPursueAttack)
                                    {
                                        //战斗触发流程
                                        await DiceShowAndTriggerEffectProcess(isOffhandCheck, true);

                                        await _TriggerWeaponAttackFinishEffect(isOffhandCheck);
                                    }
                                }

                                break;
                            }
                            // Any keeps each target's own outcome instead of merging them, so
                            // different targets can get different effects.
                            case EDiceResultCheckType.Any:
                            {
                                if (RollDice != null && RollDice.CheckType != EDiceValueType.None &&
                                    (_targetDices == null || _targetDices.Count == 0))
                                {
                                    if (Self.IsDeath)
                                    {
                                        return;
                                    }

                                    await BattleHelper.UpdateLuckAtkEffect(Self, RollDice);

                                    // This attacker-only path is the same as in the All case: one
                                    // outcome for all Targets, then the triggers and the
                                    // follow-up.
                                    diceCheckResult = _GetCheckResult(RollDice.Result, _selfDiceTargetResult);
                                    await ActionEffectProcess(diceCheckResult, Targets, isOffhandCheck, true, null,
                                        isPursueAttack);

                                    if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                    {
                                        switch (RollDice.Result)
                                        {
                                            case EDiceResult.Success:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackSuccesss);
                                                }

                                                break;
                                            case EDiceResult.DiffSuc:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackDifficultSuccesss);
                                                }

                                                break;
                                            case EDiceResult.GreatSuccess:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatSuccesss);
                                                }

                                                break;
                                            case EDiceResult.Fail:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackFail);
                                                }

                                                break;
                                            case EDiceResult.GreatFail:
                                                if (isAttackSkill)
                                                {
                                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatFail);
                                                }

                                                break;
                                            default:
                                                break;
                                        }
                                    }

                                    if (CanPursueAttack && !isPursueAttack)
                                    {
                                        //战斗触发流程
                                        await DiceShowAndTriggerEffectProcess(isOffhandCheck, true);

                                        await _TriggerWeaponAttackFinishEffect(isOffhandCheck);
                                    }
                                }
                                else if (_targetDices != null)
                                {
                                    // In the Any mode, targets are grouped by their individual
                                    // outcome so that each outcome's effects are applied once to
                                    // all targets sharing it.
                                    var resultGroups = new Dictionary<EDiceResult, List<DiceCheckResultData>>();
                                    // Roles allowed to counterattack are collected while the
                                    // groups are built. They are processed only after every
                                    // group's effects have finished.
                                    var strickBackRoles = new List<BattleRole>();
                                    for (var i = 0; i < _targetDices.Count; i++)
                                    {
                                        if (Self.IsDeath)
                                        {
                                            return;
                                        }

                                        if (_targetDices[i].Role != null)
                                        {
                                            // The role is captured once and reused for the checks
                                            // and the group entry below.
                                            var role = _targetDices[i].Role;
                                            if (CanSelectDeathRole ||
                                                _targetDices[i].Role.IsDeath == false)
                                            {
                                                if (!targetSelectedAsEnemySingle ||
                                                    (_targetDices[i].Role.CheckCanBeSelectedAsTarget(Self,
                                                        false)))
                                                {
                                                    // In the Normal branch a role is grouped only if it
                                                    // is alive and still in Targets. A selectable dead
                                                    // role is therefore still left out here.
                                                    if (diceType == EDiceType.Normal)
                                                    {
                                                        // A target already dead or removed from Targets is
                                                        // left out of every group, even when dead roles are
                                                        // selectable.
                                                        if (role.IsDeath == false &&
                                                            Targets.Contains(role))
                                                        {
                                                            // A counterattack is possible only when the target
                                                            // rolled Dodge and has an active defence that is
                                                            // neither None nor DodgeOnly.
                                                            var isDodgeDefence = _targetDices[i]
                                                                                    .OriginExtraAttr ==
                                                                                ERoleExtraAttribute.Dodge
                                                                                &&
                                                                                role.CurrentDefenceData !=
                                                                                null &&
                                                                                role.CurrentDefenceData
                                                                                        .DefenceType !=
                                                                                EBattleDefenceType.None &&
                                                                                role.CurrentDefenceData
                                                                                        .DefenceType !=
                                                                                EBattleDefenceType
                                                                                        .DodgeOnly;
                                                            if (RollDice != null &&
                                                                RollDice.CheckType != EDiceValueType.None)
                                                            {
                                                                // The opposed outcome becomes the dictionary key, so
                                                                // every target with the same opposed outcome lands
                                                                // in the same group.
                                                                var checkResult = _GetCheckResult(
                                                                    RollDice.Result,
                                                                    _selfDiceTargetResult,
                                                                    _targetDices[i].Result,
                                                                    _targetDiceTargetResult);
                                                                // The target's dodge level must be strictly higher
                                                                // than the attacker's level, so a tie gives no
                                                                // counterattack.
                                                                isCanStrickBack = isDodgeDefence &&
                                                                                  BattleHelper.GetLevel(
                                                                                      _targetDices[i]
                                                                                          .Result) >
                                                                                  BattleHelper.GetLevel(
                                                                                      RollDice.Result);
                                                                // The entry keeps the role together with its
                                                                // counterattack permission, so the dispatch loop can
                                                                // split them into effect roles and counterattackers.
                                                                var resultEntry = new DiceCheckResultData()
                                                                {
                                                                    Role = role,
                                                                    CanStrickBack = isCanStrickBack
                                                                };
                                                                // A list is created the first time an outcome
                                                                // appears, and later targets with the same outcome
                                                                // join it. For example, targets ending Success, Fail
                                                                // and Success give two groups: Success with two
                                                                // roles and Fail with one.
                                                                if (!resultGroups.ContainsKey(checkResult))
                                                                {
                                                                    resultGroups[checkResult] =
                                                                        new List<DiceCheckResultData>();
                                                                }

                                                                resultGroups[checkResult].Add(resultEntry);
                                                            }
                                                            else
                                                            {
                                                                // With no attacker roll, the outcome key comes from
                                                                // the target's result against its own target value.
                                                                var checkResult = _GetCheckResult(
                                                                    _targetDices[i].Result,
                                                                    _targetDiceTargetResult);
                                                                // Without an attacker roll, the target
                                                                // counterattacks only if its result is strictly
                                                                // above Success.
                                                                isCanStrickBack = isDodgeDefence &&
                                                                                  BattleHelper.GetLevel(
                                                                                      _targetDices[i]
                                                                                          .Result) >
                                                                                  BattleHelper.GetLevel(
                                                                                      EDiceResult.Success);
                                                                var resultEntry = new DiceCheckResultData()
                                                                {
                                                                    Role = role,
                                                                    CanStrickBack = isCanStrickBack
                                                                };
                                                                if (!resultGroups.ContainsKey(checkResult))
                                                                {
                                                                    resultGroups[checkResult] =
                                                                        new List<DiceCheckResultData>();
                                                                }

                                                                resultGroups[checkResult].Add(resultEntry);
                                                            }
                                                        }
                                                    }
                                                    else if (diceType == EDiceType.CompareDice)
                                                    {
                                                        // Opposed dice never produce counterattacks in this
                                                        // mode.
                                                        var resultEntry = new DiceCheckResultData()
                                                        {
                                                            Role = role,
                                                            CanStrickBack = false
                                                        };
                                                        // The attacker must strictly beat the target's
                                                        // level. Ties and a missing attacker roll count as
                                                        // Fail.
                                                        if (RollDice != null &&
                                                            BattleHelper.GetLevel(RollDice.Result) >
                                                            BattleHelper.GetLevel(
                                                                _targetDices[i].Result))
                                                        {
                                                            // diceCheckResult is used here as the per-target
                                                            // outcome key. The dispatch loop below overwrites it
                                                            // again for each group.
                                                            diceCheckResult = EDiceResult.Success;
                                                        }
                                                        else
                                                        {
                                                            diceCheckResult = EDiceResult.Fail;
                                                        }

                                                        if (!resultGroups.ContainsKey(diceCheckResult))
                                                        {
                                                            resultGroups[diceCheckResult] = new List<DiceCheckResultData>();
                                                        }

                                                        resultGroups[diceCheckResult].Add(resultEntry);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // groupCount is compared with curFinishCount to know when all
                                    // concurrently started groups are done.
                                    var groupCount = 0;
                                    // The completion callbacks raise this counter. Each group's
                                    // callback is expected to raise it once.
                                    int curFinishCount = 0;
                                    bool isNeedPursueAttack = false; //攻击可触发的攻击流程
                                    // Groups are dispatched in the dictionary's enumeration order,
                                    // which the code does not control. Only the start order
                                    // depends on it, because all groups run at the same time.
                                    foreach (var pair in resultGroups)
                                    {
                                        // Each group's key is the outcome passed to that group's
                                        // effects.
                                        diceCheckResult = pair.Key;
                                        var list = pair.Value;
                                        groupCount += 1;
                                        // Null roles are left out of the effect list, so a group's
                                        // effects reach only real roles.
                                        var roles = new List<BattleRole>();
                                        for (var i = 0; i < list.Count; i++)
                                        {
                                            var role = list[i].Role;
                                            if (role != null)
                                            {
                                                roles.Add(role);
                                                if (list[i].CanStrickBack)
                                                {
                                                    // A role is queued for a counterattack only if its
                                                    // entry allowed one. The final checks on whether it
                                                    // can act are made later.
                                                    strickBackRoles.Add(role);
                                                }
                                            }
                                        }

                                        // This call is deliberately not awaited, so all result
                                        // groups start their effects together. Each group reports
                                        // back through the callback, and the wait loop below
                                        // blocks until every group has done so.
                                        _ = ActionEffectProcess(diceCheckResult, roles, isOffhandCheck,
                                            diceType == EDiceType.Normal,
                                            () =>
                                            {
                                                // The callback belongs to this group's effect call.
                                                // When it runs, this group counts as finished for
                                                // the wait below.
                                                curFinishCount += 1;
                                            }, isPursueAttack);

                                        // The attacker's equipment result trigger fires once per
                                        // result group, not once per action. With two groups, the
                                        // trigger for RollDice.Result fires twice.
                                        if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                        {
                                            // The equipment trigger is awaited inside the dispatch
                                            // loop. The next group's effects start only after this
                                            // trigger has finished.
                                            switch (RollDice.Result)
                                            {
                                                case EDiceResult.Success:
                                                    if (isAttackSkill)
                                                    {
                                                        await Self.TriggerEquipItemsEffect(
                                                            FixedSkill.ESkillTriggerType.AttackSuccesss);
                                                    }

                                                    break;
                                                case EDiceResult.DiffSuc:
                                                    if (isAttackSkill)
                                                    {
                                                        await Self.TriggerEquipItemsEffect(
                                                            FixedSkill.ESkillTriggerType
                                                                .AttackDifficultSuccesss);
                                                    }

                                                    break;
                                                case EDiceResult.GreatSuccess:
                                                    if (isAttackSkill)
                                                    {
                                                        await Self.TriggerEquipItemsEffect(
                                                            FixedSkill.ESkillTriggerType
                                                                .AttackGreatSuccesss);
                                                    }

                                                    break;
                                                case EDiceResult.Fail:
                                                    if (isAttackSkill)
                                                    {
                                                        await Self.TriggerEquipItemsEffect(
                                                            FixedSkill.ESkillTriggerType.AttackFail);
                                                    }

                                                    break;
                                                case EDiceResult.GreatFail:
                                                    if (isAttackSkill)
                                                    {
                                                        await Self.TriggerEquipItemsEffect(
                                                            FixedSkill.ESkillTriggerType.AttackGreatFail);
                                                    }

                                                    break;
                                                default:
                                                    break;
                                            }
                                        }

                                        // Only the flag is set inside the loop, so the follow-up
                                        // attack runs once after all groups and counterattacks,
                                        // not once per group.
                                        if (CanPursueAttack && !isPursueAttack)
                                        {
                                            // Setting a flag rather than recursing here keeps the
                                            // follow-up from overlapping with the effects still
                                            // running.
                                            isNeedPursueAttack = true;
                                        }
                                    }

                                    // Every group started above must call its completion callback.
                                    // If one never does, this loop never ends.
                                    while (curFinishCount < groupCount) //等待技能作用起来
                                    {
                                        // The wait goes one frame at a time until every group has
                                        // reported back.
                                        await new WaitForEndOfFrame();
                                    }

                                    //反击
                                    for (var i = 0; i < strickBackRoles.Count; i++)
                                    {
                                        // A counterattack is skipped when the counterattacker
                                        // cannot act, the attacker is dead, or the attacker holds
                                        // the attack-prepare buff.
                                        if (
                                            !strickBackRoles[i].IsUnableAct &&
                                            Self.IsDeath == false &&
                                            !BuffHelper.HaveBuff(Self,
                                                GameConstants.ATTACK_PREPARE_BUFF_ID))
                                        {
                                            // The counterattack waits while battle performance is
                                            // paused, so it does not play during a pause.
                                            while (BattleHelper.IsInBattle &&
                                                   BattleHelper.FightContent.BattlePerformPause)
                                            {
                                                await new WaitForEndOfFrame();
                                            }

                                            // StrickBackCount replaces the default of one
                                            // counterattack. A value of zero or less means none.
                                            var strickBackCount = 1;
                                            // Without ExtraDamageData the role counterattacks
                                            // once.
                                            if (strickBackRoles[i].Data != null &&
                                                strickBackRoles[i].Data.ExtraDamageData != null)
                                            {
                                                // The stored count replaces the default. A role
                                                // whose count is 3 gets up to three counterattacks,
                                                // each awaited before the next.
                                                strickBackCount = strickBackRoles[i].Data.ExtraDamageData
                                                    .StrickBackCount.Value;
                                            }

                                            for (var j = 0; j < strickBackCount; j++)
                                            {
                                                // The counterattacker can die during its own
                                                // counterattack sequence, for example through a
                                                // reflected effect. Later repeats are then dropped.
                                                if (strickBackRoles[i].IsDeath == false)
                                                {
                                                    // The counterattacker strikes back at Self. The
                                                    // third argument is true only when the action uses
                                                    // weapon damage and the attack type is Melee or
                                                    // Both.
                                                    await BattleHelper.StrickBackProcess(strickBackRoles[i], Self,
                                                        isStrickBack && (attackType ==
                                                                          EAttackType.Melee ||
                                                                          attackType ==
                                                                          EAttackType.Both));
                                                }
                                            }
                                        }
                                    }

                                    // The follow-up attack starts only after all group effects and
                                    // counterattacks are done.
                                    if (isNeedPursueAttack)
                                    {
                                        // The single follow-up for the grouped path, followed by
                                        // its weapon attack-finish effect.
                                        await DiceShowAndTriggerEffectProcess(isOffhandCheck, true);

                                        await _TriggerWeaponAttackFinishEffect(isOffhandCheck);
                                    }
                                }

                                break;
                            }
                        }

                        break;
                    }
                }
                //骰子检定逐个目标独立进行
                case EDiceCheckType.OneByOne:
                // None and any other unlisted check type are resolved per target, the same as
                // OneByOne.
                default:
                {
                    {
                        // One element is built for each target that is checked. The elements are
                        // shown together and resolved one by one in the loop further down.
                        List<BattleDiceData> diceElements = new List<BattleDiceData>();

                        // Target dice, when present, decide which targets are checked. Only
                        // without them does the attacker roll once for each role in Targets.
                        if (_targetDices != null && _targetDices.Count > 0)
                        {
                            for (var i = 0; i < _targetDices.Count; i++)
                            {
                                // The attacker's death is checked before each target. Returning
                                // here means that no dice elements are shown and no effects are
                                // applied.
                                if (Self.IsDeath)
                                {
                                    return;
                                }

                                // Here && binds tighter than ||. A target is skipped if its role
                                // is null, if it is dead while dead roles are not selectable, or
                                // if it fails the single-enemy selection check.
                                if (_targetDices[i].Role == null || !CanSelectDeathRole && _targetDices[i].Role.IsDeath ||
                                    targetSelectedAsEnemySingle &&
                                    (_targetDices[i].Role.CheckCanBeSelectedAsTarget(Self, false)) == false)
                                {
                                    continue;
                                }

                                // The same target die is used for rolling, for logging and as the
                                // element's target data.
                                var targetDice = _targetDices[i];
                                // A target die whose role is no longer in Targets gets no dice
                                // element, so it adds nothing to the count that the final wait
                                // expects.
                                if (Targets.Contains(targetDice.Role)) //可能会被目标的目标死亡检查处理清除
                                {
                                    //在骰子检定流程前的效果处理
                                    await TriggeOptionEffect(EBattleSkillTrigger.BeforeDiceCheck);

                                    // The before-check triggers fire once for each checked target,
                                    // not once per action.
                                    if (isAttackSkill && RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                    {
                                        await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                            .BeforeAttackDiceCheck);
                                    }

                                    //骰子数值计算，骰子展示
                                    if (diceType == EDiceType.Normal)
                                    {
                                        // Each target is rolled on its own: the attacker die, when
                                        // it rolls, and this one target die.
                                        var diceList = new List<DiceResultData>();
                                        if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                        {
                                            diceList.Add(RollDice);
                                        }

                                        // The target die is always included, even when the
                                        // attacker does not roll.
                                        diceList.Add(targetDice);

                                        await BattleHelper.UpdateLuckAtkEffect(Self, RollDice);

                                        // Only this target's die is passed, so the temporary dice
                                        // count is updated for one target at a time.
                                        await _UpdateRollDiceTmpDiceCount(new List<DiceResultData> { targetDice }, null,
                                            isAttackSkill);

                                        await BattleHelper.UpdateDiceResultData(diceList);

                                        // The counter goes up once for each checked target in this
                                        // mode.
                                        DiceCheckedCount += 1;

                                        // This is the same counterattack precondition as in the
                                        // Any mode: a Dodge roll plus an active defence that is
                                        // not DodgeOnly.
                                        var isDodgeDefence =
                                            targetDice.OriginExtraAttr == ERoleExtraAttribute.Dodge
                                            && targetDice.Role.CurrentDefenceData != null &&
                                            targetDice.Role.CurrentDefenceData.DefenceType !=
                                            EBattleDefenceType.None &&
                                            targetDice.Role.CurrentDefenceData.DefenceType !=
                                            EBattleDefenceType.DodgeOnly;
                                        // This placeholder is always replaced in one of the two
                                        // branches below.
                                        var diceElement = new BattleDiceData(false, false, null, null, EDiceResult.None);
                                        // When the attacker rolls, the element carries a clone of
                                        // the attacker data and the opposed outcome for this
                                        // target.
                                        if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                        {
                                            var checkResult = _GetCheckResult(RollDice.Result,
                                                _selfDiceTargetResult, targetDice.Result, _targetDiceTargetResult);
                                            //20230110 重构数据类型，不然数据记录的回合值会随AP变化自己顺便更改
                                            var cloneData = GameHelper.Clone(RollDice);
                                            // Only the role reference is copied back onto the
                                            // clone. Later steps (RemoveDiceElement,
                                            // CheckInCurWaveRoles, equipment triggers) need the
                                            // live BattleRole, not a cloned one.
                                            cloneData.Role = RollDice.Role;
                                            // isDodgeDefence is stored as the element's
                                            // counterattack permission. It is weighed against the
                                            // result levels only later, in the resolution loop.
                                            diceElement = new BattleDiceData(false, isDodgeDefence, cloneData,
                                                targetDice, checkResult);
                                        }
                                        else
                                        {
                                            // With no attacker roll, the outcome is the target's
                                            // result against its own target value, and the element
                                            // has no attacker data.
                                            var checkResult =
                                                _GetCheckResult(targetDice.Result, _targetDiceTargetResult);
                                            // When only the target rolls, the element is flagged
                                            // through the first argument. It then goes through the
                                            // branch below that never resolves counterattacks.
                                            diceElement = new BattleDiceData(true, false,
                                                null, targetDice, checkResult);
                                        }

                                        // Elements keep the order in which the targets were
                                        // checked, and that is the order in which effects are
                                        // later resolved.
                                        diceElements.Add(diceElement);
                                        
                                        // One log entry is written for each target, listing just
                                        // that target.
                                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                        {
                                            BattleHelper.FightContent.LogRecorder.SetBattleSkillInfoData(this,
                                                Self,
                                                new List<BattleRole> { targetDice.Role });
                                            BattleHelper.FightContent.LogRecorder.SetBattleDiceLogData(
                                                diceType,
                                                RollDice, new List<DiceResultData> { targetDice });
                                            var log = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog(false);
                                            await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                                        }

                                        // The element was built from a clone, so clearing the
                                        // shared roll here does not touch the values stored in the
                                        // element.
                                        if (RollDice != null)
                                        {
                                            RollDice.ClearDiceResultList();
                                        }

                                        // The target die is cleared after logging. The element
                                        // still refers to this same object.
                                        targetDice.ClearDiceResultList();
                                    }
                                    else if (diceType == EDiceType.CompareDice && RollDice != null &&
                                             RollDice.CheckType != EDiceValueType.None)
                                    {
                                        //对抗骰这里只检查有效性，没有检查武器使用触发，可能有不合适，直接触发会导致技能不是只触发一次
                                        var diceList = new List<DiceResultData>();
                                        // Opposed dice need an attacker roll. This branch is
                                        // skipped when the attacker has no roll, and no element is
                                        // built for the target.
                                        diceList.Add(RollDice);
                                        diceList.Add(targetDice);

                                        await BattleHelper.UpdateLuckAtkEffect(Self, RollDice);

                                        await _UpdateRollDiceTmpDiceCount(new List<DiceResultData> { targetDice }, null,
                                            isAttackSkill);

                                        await BattleHelper.UpdateDiceResultData(diceList);

                                        DiceCheckedCount += 1;

                                        // The element starts empty and its fields are filled in
                                        // below, instead of being passed through the constructor.
                                        var diceElement = new BattleDiceData(false, false, null, null, EDiceResult.None);
                                        //20230110 重构数据类型，不然数据记录的回合值会随AP变化自己顺便更改
                                        var cloneData = GameHelper.Clone(RollDice);
                                        // The clone keeps the original role reference so that
                                        // later lookups by role still match the live battle role.
                                        cloneData.Role = RollDice.Role;
                                        diceElement.SelfData = cloneData;
                                        diceElement.TargetData = targetDice;
                                        // IsCompare marks the element for the opposed display. The
                                        // stored result is only Success or Fail.
                                        diceElement.IsCompare = true;
                                        // Ties go to the target, so only a strictly higher
                                        // attacker level succeeds.
                                        if (BattleHelper.GetLevel(RollDice.Result) >
                                            BattleHelper.GetLevel(targetDice.Result))
                                        {
                                            // For example, an attacker level one above the
                                            // target's gives Success, and equal levels give Fail.
                                            diceElement.BattleDiceResult = EDiceResult.Success;
                                        }
                                        else
                                        {
                                            diceElement.BattleDiceResult = EDiceResult.Fail;
                                        }

                                        diceElements.Add(diceElement);

                                        if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                        {
                                            BattleHelper.FightContent.LogRecorder.SetBattleSkillInfoData(this,
                                                Self,
                                                new List<BattleRole> { targetDice.Role });
                                            BattleHelper.FightContent.LogRecorder.SetBattleDiceLogData(
                                                diceType,
                                                RollDice, new List<DiceResultData> { targetDice });
                                            var log = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog(false);
                                            await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                                        }

                                        // Both dice are cleared only after the log has been shown,
                                        // the same as in the Normal branch.
                                        RollDice.ClearDiceResultList();
                                        targetDice.ClearDiceResultList();
                                    }
                                }
                            }
                        }
                        else if (RollDice != null && RollDice.CheckType != EDiceValueType.None)
                        {
                            // Used when there are no target dice. The attacker rolls separately
                            // against each role in Targets.
                            for (var i = 0; i < Targets.Count; i++)
                            {
                                var target = Targets[i];
                                if (Self.IsDeath)
                                {
                                    return;
                                }

                                // A role is skipped if it is dead while dead roles are not
                                // selectable, or if it fails the single-enemy check. A skipped
                                // role gets no element.
                                if (!CanSelectDeathRole && target.IsDeath || targetSelectedAsEnemySingle &&
                                    (target.CheckCanBeSelectedAsTarget(Self, false)) == false)
                                {
                                    continue;
                                }

                                //在骰子检定流程前的效果处理
                                await TriggeOptionEffect(EBattleSkillTrigger.BeforeDiceCheck);

                                if (isAttackSkill && RollDice != null && RollDice.CheckType != EDiceValueType.None)
                                {
                                    await Self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                        .BeforeAttackDiceCheck);
                                }

                                //骰子数值计算，骰子展示
                                DiceCheckedCount += 1;

                                // The luck effect, the dice count and the roll are redone for each
                                // target, so each target gets a fresh attacker roll.
                                await BattleHelper.UpdateLuckAtkEffect(Self, RollDice);

                                // Here the role is passed and the dice list is null, since the
                                // target has no die of its own.
                                await _UpdateRollDiceTmpDiceCount(null, new List<BattleRole> { target },
                                    isAttackSkill);

                                // Only the attacker's die is computed, because the target side
                                // does not roll.
                                await BattleHelper.UpdateDiceResultData(new List<DiceResultData> { RollDice });

                                // The clone keeps this target's roll after the shared RollDice is
                                // cleared at the end of the iteration.
                                var cloneData = GameHelper.Clone(RollDice);
                                cloneData.Role = RollDice.Role;
                                // The outcome is the attacker's result against its own target
                                // value, since nothing opposes it.
                                var checkResult = _GetCheckResult(cloneData.Result, _selfDiceTargetResult);
                                // The target side is a stub with no roll. It only carries the
                                // target role for the dice element and for effect application.
                                var targetStub = new DiceResultData();
                                // IsNoRoll marks the stub as having no roll of its own.
                                targetStub.IsNoRoll = true;
                                targetStub.Role = target;
                                // The first argument is true for non-hero attackers, which sends
                                // these elements through the branch with no counterattack
                                // handling.
                                BattleDiceData diceElement = new BattleDiceData(!Self.IsHero, false, cloneData,
                                    targetStub, checkResult);
                                
                                diceElements.Add(diceElement);
                                
                                if (BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null)
                                {
                                    BattleHelper.FightContent.LogRecorder.SetBattleSkillInfoData(this, Self,
                                        new List<BattleRole> { target });
                                    // No target dice are passed to the dice log, because the
                                    // targets did not roll.
                                    BattleHelper.FightContent.LogRecorder.SetBattleDiceLogData(diceType,
                                        RollDice, null);
                                    var log = BattleHelper.FightContent.LogRecorder.GetBattleSkillLog(false);
                                    await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(log);
                                }

                                // The roll is cleared after each target so the next target's roll
                                // starts fresh. The clone keeps this target's values.
                                RollDice.ClearDiceResultList();
                            }
                        }

                        // Every dice element adds exactly one to this counter, whether it was
                        // skipped or its effects completed.
                        var callBackNum = 0;
                        // If no elements were built, nothing is shown, and the final wait ends at
                        // once because zero is not less than zero.
                        if (diceElements.Count > 0)
                        {
                            // The compare display and the un-awaited effect path are used only
                            // when there is an attacker roll for opposed dice. The attacker-only
                            // path never produces compare elements.
                            bool isCompare = diceType == EDiceType.CompareDice && RollDice != null &&
                                             RollDice.CheckType != EDiceValueType.None;

                            // The dice elements are shown before the BeforeTrigger effects, and
                            // effects are only applied after that.
                            await PrefabSingleton<UIBattlePanel>.Instance.CreateDiceElement(diceElements, isCompare);
                            
                            // BeforeTrigger fires once for the whole batch, after the elements are
                            // on screen and before any element is resolved.
                            await TriggeOptionEffect(EBattleSkillTrigger.BeforeTrigger);
                            for (var i = 0; i < diceElements.Count; i++)
                            {
                                var diceElement = diceElements[i];
                                // self is null for target-only elements, which have no attacker
                                // data, and then the attacker checks below are skipped.
                                BattleRole self = null;
                                if (diceElement.SelfData != null)
                                {
                                    self = diceElement.SelfData.Role;
                                }

                                BattleRole target = null;
                                if (diceElement.TargetData != null)
                                {
                                    target = diceElement.TargetData.Role;
                                }

                                // The element is removed from the panel before the validity
                                // checks, so skipped elements still leave the screen.
                                PrefabSingleton<UIBattlePanel>.Instance.RemoveDiceElement(self, target);

                                // Each skip branch raises callBackNum itself, because no effect
                                // callback will run for that element.
                                if (self != null)
                                {
                                    // An attacker that died or left the current wave during
                                    // earlier elements gets no further effects. The element still
                                    // counts as finished.
                                    if (self.IsDeath || BattleHelper.FightContent.CheckInCurWaveRoles(self) == false)
                                    {
                                        callBackNum++;
                                        continue;
                                    }
                                }

                                // Attacker-only elements carry the stub's role here, so each
                                // target is checked against the current wave in the same way.
                                if (target != null)
                                {
                                    // A target outside the current wave is skipped even when dead
                                    // roles are selectable.
                                    if ((CanSelectDeathRole == false && target.IsDeath) ||
                                        BattleHelper.FightContent.CheckInCurWaveRoles(target) == false)
                                    {
                                        callBackNum++;
                                        continue;
                                    }
                                }

                                // Only this branch re-checks the target's death and resolves
                                // counterattacks. The else branch applies effects and triggers
                                // only.
                                if (!diceElement.IsEnemyDice)
                                {
                                    if (CanSelectDeathRole == false && target != null && target.IsDeath)
                                    {
                                        callBackNum++;
                                        continue;
                                    }

                                    // Normal elements are awaited one at a time. Compare elements
                                    // are started and left running, so several of them can
                                    // overlap.
                                    if (!isCompare)
                                    {
                                        await ActionEffectProcess(diceElement.BattleDiceResult, new List<BattleRole>() { target },
                                            isOffhandCheck, false,
                                            () =>
                                            {
                                                callBackNum++;
                                            }, isPursueAttack);
                                    }
                                    else
                                    {
                                        // The compare path also passes a parameter object that
                                        // carries the target role, marked as coming from the
                                        // target.
                                        BattleSkillEvent.ParamTransmitionData param = new BattleSkillEvent.ParamTransmitionData();
                                        param.SourceType = BattleSkillEvent.ParamTransmitionData.EDataSourceType.Target;
                                        param.ParamData = new List<BattleRole>(){diceElement.TargetData.Role};
                                        
                                        // This call is not awaited, so the next element can start
                                        // while this one's effects run. Completion is tracked only
                                        // through callBackNum.
                                        _ = ActionEffectProcess(diceElement.BattleDiceResult, new List<BattleRole>() { target },
                                            isOffhandCheck, false,
                                            () =>
                                            {
                                                callBackNum++;
                                            }, isPursueAttack,param);
                                    }

                                    // Equipment triggers follow the attacker's raw result for this
                                    // element. They fire once for every element where the attacker
                                    // rolled.
                                    if (self != null && diceElement.SelfData != null &&
                                        diceElement.SelfData.CheckType != EDiceValueType.None)
                                    {
                                        switch (diceElement.SelfData.Result)
                                        {
                                            case EDiceResult.Success:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackSuccesss);
                                                }

                                                break;
                                            }
                                            case EDiceResult.DiffSuc:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackDifficultSuccesss);
                                                }

                                                break;
                                            }
                                            case EDiceResult.GreatSuccess:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatSuccesss);
                                                }

                                                break;
                                            }
                                            case EDiceResult.Fail:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackFail);
                                                }

                                                break;
                                            }
                                            case EDiceResult.GreatFail:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatFail);
                                                }

                                                break;
                                            }
                                        }
                                    }

                                    // The counterattack flag stored when the element was built
                                    // only allows a counterattack. The target's level still has to
                                    // strictly exceed the attacker's level.
                                    isCanStrickBack = diceElement.IsTargetCanStrickBack &&
                                                      BattleHelper.GetLevel(diceElement.TargetData.Result) >
                                                      BattleHelper.GetLevel(diceElement.SelfData.Result);
                                    // The counterattack is skipped when the target cannot act, the
                                    // attacker has died, or the attacker holds the attack-prepare
                                    // buff.
                                    if (isCanStrickBack && target != null &&
                                        !target.IsUnableAct && Self.IsDeath == false &&
                                        !BuffHelper.HaveBuff(Self, GameConstants.ATTACK_PREPARE_BUFF_ID))
                                    {
                                        // Without ExtraDamageData the target counterattacks once.
                                        // Otherwise its StrickBackCount is used instead.
                                        var strickBackCount = 1;
                                        if (target.Data != null && target.Data.ExtraDamageData != null)
                                        {
                                            strickBackCount = target.Data.ExtraDamageData
                                                .StrickBackCount.Value;
                                        }

                                        // The default of one counterattack is replaced by
                                        // StrickBackCount. Repeats stop once the target dies.
                                        for (var j = 0; j < strickBackCount; j++)
                                        {
                                            if (!target.IsDeath)
                                            {
                                                // Each counterattack is awaited before the next one.
                                                // The third argument uses the same weapon damage
                                                // rule as in the grouped mode.
                                                await BattleHelper.StrickBackProcess(target, Self,
                                                    isStrickBack && (attackType ==
                                                                      EAttackType.Melee ||
                                                                      attackType ==
                                                                      EAttackType.Both));
                                            }
                                        }
                                    }

                                    // In this mode a follow-up attack can fire after every dice
                                    // element, not once per action.
                                    if (CanPursueAttack && !isPursueAttack)
                                    {
                                        //战斗触发流程
                                        await DiceShowAndTriggerEffectProcess(isOffhandCheck, true);

                                        await _TriggerWeaponAttackFinishEffect(isOffhandCheck);
                                    }
                                }
                                else
                                {
                                    // This branch has no counterattack step. These elements never
                                    // lead to a counterattack, whatever permission they store.
                                    if (!isCompare)
                                    {
                                        await ActionEffectProcess(diceElement.BattleDiceResult, new List<BattleRole> { target },
                                            isOffhandCheck, false,
                                            () =>
                                            {
                                                callBackNum++;
                                            }, isPursueAttack);
                                    }
                                    else
                                    {
                                        BattleSkillEvent.ParamTransmitionData param = new BattleSkillEvent.ParamTransmitionData();
                                        param.SourceType = BattleSkillEvent.ParamTransmitionData.EDataSourceType.Target;
                                        param.ParamData = new List<BattleRole>(){target};
                                        
                                        // This call is not awaited, the same as the compare branch
                                        // for player dice. It is counted only through callBackNum.
                                        _ = ActionEffectProcess(diceElement.BattleDiceResult, new List<BattleRole>() { target },
                                            isOffhandCheck, false,
                                            () =>
                                            {
                                                callBackNum++;
                                            }, isPursueAttack,param);
                                    }

                                    if (self != null && diceElement.SelfData != null && diceElement.SelfData.CheckType != EDiceValueType.None)
                                    {
                                        switch (diceElement.SelfData.Result)
                                        {
                                            case EDiceResult.Success:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackSuccesss);
                                                }

                                                break;
                                            }
                                            case EDiceResult.DiffSuc:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackDifficultSuccesss);
                                                }

                                                break;
                                            }
                                            case EDiceResult.GreatSuccess:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatSuccesss);
                                                }

                                                break;
                                            }
                                            case EDiceResult.Fail:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackFail);
                                                }

                                                break;
                                            }
                                            case EDiceResult.GreatFail:
                                            {
                                                if (isAttackSkill)
                                                {
                                                    await self.TriggerEquipItemsEffect(FixedSkill.ESkillTriggerType
                                                        .AttackGreatFail);
                                                }

                                                break;
                                            }
                                        }
                                    }
                                    
                                    // As in the other branch, a follow-up can fire after every
                                    // element here, followed by the weapon attack-finish effect.
                                    if (CanPursueAttack && !isPursueAttack)
                                    {
                                        //战斗触发流程
                                        await DiceShowAndTriggerEffectProcess(isOffhandCheck, true);

                                        await _TriggerWeaponAttackFinishEffect(isOffhandCheck);
                                    }
                                }

                                // The loop holds before the next element while battle performance
                                // is paused.
                                while (BattleHelper.IsInBattle && BattleHelper.FightContent.BattlePerformPause)
                                {
                                    // The pause is checked after each element, so no new element
                                    // is resolved while battle performance is paused.
                                    await new WaitForEndOfFrame();
                                }
                            }
                        }

                        // Every element of diceElements has to raise callBackNum exactly once,
                        // either through an effect callback or through one of the skip branches. A
                        // path that skips an element without incrementing would leave this loop
                        // waiting forever.
                        while (callBackNum < diceElements.Count) //等待技能作用起来
                        {
                            // The wait goes one frame at a time until every element has reported,
                            // which covers the compare effects that were started without an await.
                            await new WaitForEndOfFrame();
                        }
                    }

                    // Leaving the branch ends the check. Nothing else runs after the switch.
                    break;
                }
            }
        }
        catch (Exception e)
        {
            // Exceptions are logged and swallowed, so callers always see the check complete
            // normally. Any counters or dice results already changed stay changed.
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }
}
