/*
 * Lets a battle role cast one randomly picked known spell at no cost, then puts back the action it
 * had queued. OnAction opens a per-role record in _targetRecords and filters the role's spells
 * with CheckMagicSkillCanUse. It equips the chosen spell on the role's current behaviour and calls
 * UpdateActionTargets, which hands off to _UpdateFinalTargets, to fill the record's Targets and
 * TargetType. If any targets come out, the behaviour runs as a no-cost magic action; either way it
 * is cleared and rebuilt from copies saved beforehand. The two public methods only act while
 * OnAction's record for that role exists, so outside it they return false or do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ProtoBuf;
using Sirenix.OdinInspector;
using UnityEngine;

namespace MOD
{
    [LabelText("战斗中无消耗随机释放一个已学会的法术(会重新选择行动，请尽量不要在目标执行战斗行动时触发)")]
    public class Buff_TriggerRandomMagicSkillWihtNoCost : BaseBuffOption
    {
        /// <summary>
        /// Holds one record per source role being handled. OnAction adds the record before any
        /// spell is checked and removes it at the end. Every other method finds its record by
        /// SourceRole reference, so a role without an open record gets no result.
        /// </summary>
        [ES3NonSerializable]
        private List<TriggerMagicSkillRecordData> _targetRecords = new List<TriggerMagicSkillRecordData>();

        /// <summary>
        /// Scratch state for one activation: the target-select type of the spell under
        /// consideration and the roles picked for it. SourceRole comes from the base record type.
        /// </summary>
        [ES3NonSerializable]
        public class TriggerMagicSkillRecordData : BuffOptionRecordBaseData
        {
            /// <summary>
            /// Overwritten by every CheckMagicSkillCanUse call that sees select data, then again by
            /// UpdateActionTargets for the spell actually chosen. OnAction copies it onto the
            /// behaviour's TargetSelectType.
            /// </summary>
            public ETargetSelect TargetType;
            /// <summary>
            /// Filled only by _UpdateFinalTargets. It can hold the same role several times when the
            /// select count is above one, and it is replaced with a new empty list at the start of
            /// each activation.
            /// </summary>
            public List<Game.BattleRole> Targets = new List<Game.BattleRole>();
        }
        
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            if (!BattleHelper.IsInBattle)
                return;
            // MagicSkills is enumerated below, so a null spell list ends the call before any
            // record is opened.
            if (target == null || target.Data == null || target.Data.MagicSkills == null)
                return;

            // 无法行动 跳过
            if (target.IsUnableAct)
                return;

            // Reuses an open record for this role if one exists, otherwise creates one. The record
            // must be in _targetRecords before the spell filter runs, because
            // CheckMagicSkillCanUse returns false for any role without a record.
            TriggerMagicSkillRecordData record = _targetRecords.Find(o => o.SourceRole == target);
            if (record == null)
            {
                record = new TriggerMagicSkillRecordData();
                record.SourceRole = target;
                _targetRecords.Add(record);
            }
            
            BattleActiveBehaviorData oldBehaviourData = null;
            Game.SkillData.BattleSkillData oldBattleSkillData = null;
            Game.SkillData.MagicSkillData oldMagicData = null;
            // The queued action is saved only when it is unfinished and has a battle skill or
            // spell equipped. Copies are taken because the same CurrentBehaviourData object is
            // cleared and reused for the free spell below. A finished or empty action is not
            // saved, so it stays cleared afterwards.
            if (target.CurrentBehaviourData != null && !target.CurrentBehaviourData.ActionFinish)
            {
                if (target.CurrentBehaviourData.BattleSkillData != null || target.CurrentBehaviourData.MagicData != null)
                {
                    oldBehaviourData = BattleHelper.CopyBattleBehaviorData(target.CurrentBehaviourData);
                    if (target.CurrentBehaviourData.BattleSkillData != null)
                    {
                        oldBattleSkillData = BattleHelper.CopyBattleSkillData(target.CurrentBehaviourData.BattleSkillData);
                    }
                    if (target.CurrentBehaviourData.MagicData != null)
                    {
                        oldMagicData = BattleHelper.CopyMagicSkillData(target.CurrentBehaviourData.MagicData);
                    }
                }
            }

            // Resetting here keeps targets and type from an earlier activation that reused the
            // same record out of this cast.
            record.Targets = new List<Game.BattleRole>();
            record.TargetType = ETargetSelect.None;
            
            // A candidate spell needs a config, a use limit other than Explore and a non-empty
            // target pool from CheckMagicSkillCanUse. If none qualify, nothing is cast and the
            // queued action is left untouched; only the record is removed.
            List<Game.SkillData.MagicSkillData> useMagicList = target.Data.MagicSkills.Where(o => o.Config != null && o.Config.UseLimit != ItemInfoData.EUseLimit.Explore && CheckMagicSkillCanUse(o, target)).ToList();
            if (useMagicList.Count > 0)
            {
                // The result is used directly as an index into the filtered list; with three
                // qualifying spells the index comes from RandomRange(0, 3).
                int randomIndex = BattleHelper.RandomRange(0, useMagicList.Count);
                Game.SkillData.MagicSkillData magicSkill = useMagicList[randomIndex];
                if (magicSkill != null && magicSkill.Config != null)
                {
                    // Clearing first drops the queued action's skill, spell and targets, so the
                    // behaviour then describes only the free spell and the targets added for it.
                    await target.CurrentBehaviourData.Clear();
                    await target.CurrentBehaviourData.EquipMagic(magicSkill);
                    // Runs after EquipMagic; _UpdateFinalTargets takes its select count from the
                    // role's CurrentBehaviourData at this point.
                    UpdateActionTargets(magicSkill, target);
                    // When no target is found the spell is not cast, and the saved action is
                    // restored.
                    if (record.Targets.Count > 0)
                    {
                        // Targets can repeat a role when the select count is above one, as built
                        // by _UpdateFinalTargets.
                        target.CurrentBehaviourData.Targets.AddRange(record.Targets);
                        target.CurrentBehaviourData.TargetSelectType = record.TargetType;
                        target.CurrentBehaviourData.ActionType = EBattleActionType.Magic;
                        target.CurrentBehaviourData.MagicNoCost = true;
                        await target.CurrentBehaviourData.Run();
                    }

                    // The behaviour is cleared whether or not the spell ran, so the free cast
                    // never stays queued as the role's action.
                    await target.CurrentBehaviourData.Clear();
                    if (oldBehaviourData != null)
                    {
                        // A fresh copy replaces CurrentBehaviourData, so oldBehaviourData itself
                        // is left unchanged. The skill and spell are then equipped again from
                        // their separate copies, and the saved targets are added back.
                        target.CurrentBehaviourData = BattleHelper.CopyBattleBehaviorData(oldBehaviourData);
                        if (oldBattleSkillData != null)
                        {
                            await target.CurrentBehaviourData.EquipSkill(oldBattleSkillData);
                        }

                        if (oldMagicData != null)
                        {
                            await target.CurrentBehaviourData.EquipMagic(oldMagicData);
                        }
                        target.CurrentBehaviourData.Targets.AddRange(oldBehaviourData.Targets);
                    }

                    // Skill icons and action order are refreshed only while in battle with the
                    // battle panel open and showing something other than None or ActionPerform.
                    if (BattleHelper.IsInBattle && PrefabSingleton<UIBattlePanel>.Instance.IsOpen && PrefabSingleton<UIBattlePanel>.Instance.ShowType != UIBattlePanel.EShowType.None && PrefabSingleton<UIBattlePanel>.Instance.ShowType != UIBattlePanel.EShowType.ActionPerform)
                    {
                        await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                    }
                }
            }
            // Once the record is removed, calls to CheckMagicSkillCanUse or UpdateActionTargets
            // for this role return false or do nothing until the next activation opens a new one.
            _targetRecords.Remove(record);
        }

        /// <summary>
        /// Decides whether a spell has at least one role it could target for this caster. As a side
        /// effect it refreshes the spell's valid select data and the record's TargetType. Returns
        /// false for a role without an open record, a null spell or a null role.
        /// </summary>
        public bool CheckMagicSkillCanUse(Game.SkillData.MagicSkillData magicSkill, Game.BattleRole target)
        {
            TriggerMagicSkillRecordData record = _targetRecords.Find(o => o.SourceRole == target);
            if (record != null)
            {
                if (magicSkill == null || target == null)
                    return false;
                // The select data is refreshed for this caster before CurValidTargetSelectData is
                // read.
                magicSkill.UpdateValidTargetSelectData(target);
                if (magicSkill.CurValidTargetSelectData != null)
                {
                    record.TargetType = magicSkill.CurValidTargetSelectData.TargetType;
                }
                List<Game.BattleRole> filterRole = new List<Game.BattleRole>();
                // Heroes build the pool from the spell's configured checks, and non-heroes with AI
                // take it from their AI. A non-hero without AI data keeps an empty pool and gets
                // false.
                if (target.IsHero)
                {
                    // AnyLimitCheckReach picks the mode. False requires every check to pass and
                    // stops at the first failure. True requires at least one pass and evaluates
                    // every check, so each passing role filter adds to the pool.
                    List<BattleSkillEvent.BattleSkillBaseCheck> checkList = magicSkill.Config.CheckList;
                    bool anyCheckPass = magicSkill.Config.AnyLimitCheckReach;
                    List<Game.BattleRole> allRoles = new List<Game.BattleRole>();
                    allRoles.AddRange(BattleHelper.FightContent.Allies);
                    allRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                    // Roles from passing role-filter checks are collected here; with two such
                    // checks, a role matched by both appears twice.
                    List<Game.BattleRole> checkRoleList = new List<Game.BattleRole>();
                    bool allReached = true;
                    bool anyReached = false;
                    // With a null check list, allReached stays true and anyReached stays false, so
                    // all-mode passes and any-mode fails.
                    if (checkList != null)
                    {
                        for (int i = 0; i < checkList.Count; i++)
                        {
                            if (checkList[i].IsReach(target))
                            {
                                // Only a passing FilterCheck of type RoleFilter with a non-null
                                // RoleFilter narrows the pool; other passing checks only count
                                // toward the mode result.
                                if (checkList[i] is BattleSkillEvent.FilterCheck)
                                {
                                    BattleSkillEvent.FilterCheck t = checkList[i] as BattleSkillEvent.FilterCheck;
                                    if (t.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter && t.RoleFilter != null)
                                    {
                                        checkRoleList.AddRange(t.RoleFilter.FilterResult);
                                    }
                                }
                                anyReached = true;
                            }
                            else
                            {
                                allReached = false;
                                if (!anyCheckPass)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Any collected filter result replaces the default pool of all allies plus
                    // current-wave enemies. With no filter results, every one of those roles stays
                    // a candidate.
                    if (checkRoleList.Count > 0)
                    {
                        allRoles.Clear();
                        allRoles.AddRange(checkRoleList);
                    }
                    // Example with three checks where only the second passes: all-mode fails
                    // (allReached false), while any-mode passes (anyReached true).
                    bool allModePass = !anyCheckPass && allReached;
                    bool anyModePass = anyCheckPass && anyReached;
                    if (!allModePass && !anyModePass)
                        return false;
                    // Death and side are not filtered here; that is left to _UpdateFinalTargets.
                    filterRole.AddRange(allRoles);
                }
                else if (target.Data != null && target.Data.AI != null)
                {
                    filterRole = target.Data.AI.GetPassCheckRoleList(magicSkill);
                }
                // A non-empty pool is enough to pass. A spell whose select type rejects every role
                // in the pool still passes here, then gets no targets and is not cast.
                if (filterRole.Count > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Repeats CheckMagicSkillCanUse's pool computation for the chosen spell, then passes the
        /// target type and dead-role flag from its select data to _UpdateFinalTargets. If the two
        /// pool computations drift apart, a spell accepted by the filter can end up with no targets
        /// and is skipped.
        /// </summary>
        public void UpdateActionTargets(Game.SkillData.MagicSkillData magicSkill, Game.BattleRole target)
        {
            if (magicSkill == null || target == null)
                return;
            // Without an open record for the role nothing is written, and record.Targets stays
            // empty.
            TriggerMagicSkillRecordData record = _targetRecords.Find(o => o.SourceRole == target);
            if (record != null)
            {
                // Setting TargetType here, before _UpdateFinalTargets runs, makes it describe the
                // chosen spell rather than the last spell checked while filtering.
                magicSkill.UpdateValidTargetSelectData(target);
                if (magicSkill.CurValidTargetSelectData != null)
                {
                    record.TargetType = magicSkill.CurValidTargetSelectData.TargetType;
                }
                List<Game.BattleRole> filterRole = new List<Game.BattleRole>();
                if (target.IsHero)
                {
                    // Same rules as in CheckMagicSkillCanUse: with AnyLimitCheckReach false every
                    // check must pass and the loop stops at the first failure; with it true any
                    // pass is enough and all checks are evaluated.
                    List<BattleSkillEvent.BattleSkillBaseCheck> checkList = magicSkill.Config.CheckList;
                    bool anyCheckPass = magicSkill.Config.AnyLimitCheckReach; 
                    List<Game.BattleRole> allRoles = new List<Game.BattleRole>();
                    allRoles.AddRange(BattleHelper.FightContent.Allies);
                    allRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                    List<Game.BattleRole> checkRoleList = new List<Game.BattleRole>();
                    bool allReached = true; 
                    bool anyReached = false;
                    if (checkList != null)
                    {
                        for (int i = 0; i < checkList.Count; i++)
                        {
                            if (checkList[i].IsReach(target))
                            {
                                if (checkList[i] is BattleSkillEvent.FilterCheck)
                                {
                                    BattleSkillEvent.FilterCheck t = checkList[i] as BattleSkillEvent.FilterCheck;
                                    if (t.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter && t.RoleFilter != null)
                                    {
                                        checkRoleList.AddRange(t.RoleFilter.FilterResult);
                                    }
                                }
                                anyReached = true;
                            }
                            else
                            {
                                allReached = false;
                                if (!anyCheckPass)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    // Passing role-filter results, duplicates included, replace the default pool
                    // of allies and current-wave enemies.
                    if (checkRoleList.Count > 0)
                    {
                        allRoles.Clear();
                        allRoles.AddRange(checkRoleList);
                    }
                    bool allModePass = !anyCheckPass && allReached;
                    bool anyModePass = anyCheckPass && anyReached;
                    // A hero whose checks fail gets no targets, so OnAction skips the cast and
                    // goes straight to restoring.
                    if (!allModePass && !anyModePass)
                        return;
                    filterRole.AddRange(allRoles);
                }
                else if (target.Data != null && target.Data.AI != null)
                {
                    filterRole = target.Data.AI.GetPassCheckRoleList(magicSkill);
                }

                // Without select data, or with an empty pool, no targets are chosen even though
                // the checks passed.
                if (filterRole.Count > 0 && magicSkill.CurValidTargetSelectData != null)
                {
                    ETargetSelect targetType = magicSkill.CurValidTargetSelectData.TargetType;
                    bool canChooseDeathRole = magicSkill.CurValidTargetSelectData.CanChooseDeathRole;
                    _UpdateFinalTargets(target, targetType, magicSkill, canChooseDeathRole, filterRole);
                }
            }
        }
        
        /// <summary>
        /// Appends the final targets for one spell to the role's record according to targetType.
        /// Each case repeats its selection selectCount times. With a select count of 2, a Self
        /// spell lists the caster twice and an All spell lists each eligible role twice. Target
        /// types without a case add nothing.
        /// </summary>
        private void _UpdateFinalTargets(Game.BattleRole role, ETargetSelect targetType, Game.SkillData.MagicSkillData magicSkill, bool canSelectDeathRole, List<Game.BattleRole> filterRole)
        {
            if (role == null)
                return;

            TriggerMagicSkillRecordData record = _targetRecords.Find(o => o.SourceRole == role);
            if (record != null)
            {
                // Per-pass random picking applies only to the three _Random select types, and only
                // when the select data enables RandomSelectTarget. Every other type draws one
                // candidate and repeats it.
                bool randomType = targetType == ETargetSelect.All_Random || targetType == ETargetSelect.Self_Random || targetType == ETargetSelect.Enemy_Random;
                bool randomTarget = false;
                int selectCount = 1;
                if (magicSkill != null && magicSkill.CurValidTargetSelectData != null)
                {
                    randomTarget = randomType && magicSkill.CurValidTargetSelectData.RandomSelectTarget;
                }

                // The repeat count comes from the caster's current behaviour, which OnAction has
                // already loaded with the spell.
                selectCount = role.CurrentBehaviourData.GetMaxSelectCount();

                if (filterRole != null && filterRole.Count > 0)
                {
                    // Being charmed flips sides. The test role.IsAlly && !isCharm || !role.IsAlly
                    // && isCharm is true for an uncharmed ally and for a charmed non-ally, so a
                    // charmed enemy treats the Allies list as its own side.
                    bool isCharm = role.HaveRoleTag(ERoleTag.BeCharmed);
                    switch (targetType)
                    {
                        // Adds only the caster; the pool just has to be non-empty, and whether the
                        // caster is in it or dead is not checked.
                        case ETargetSelect.Self:
                        {
                            for (int i = 0; i < selectCount; i++)
                            {
                                record.Targets.Add(role);
                            }
                            break;
                        }
                        // Walks the caster's own side in list order and keeps roles that are in
                        // the pool. Death is not tested, so dead roles in the pool are included.
                        case ETargetSelect.Self_All:
                        {
                            if (role.IsAlly && !isCharm || !role.IsAlly && isCharm)
                            {
                                for (int i = 0; i < selectCount; i++)
                                {
                                    for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                    {
                                        Game.BattleRole otherRole = BattleHelper.FightContent.Allies[j];
                                        if (filterRole.Contains(otherRole))
                                        {
                                            record.Targets.Add(otherRole);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < selectCount; i++)
                                {
                                    for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                    {
                                        Game.BattleNpcRole otherRole = BattleHelper.FightContent.CurWaveEnemies[j];
                                        if (filterRole.Contains(otherRole))
                                        {
                                            record.Targets.Add(otherRole);
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        // Mirror of Self_All over the opposing list, again without a death test.
                        case ETargetSelect.Enemy_All:
                        {
                            if (role.IsAlly && !isCharm || !role.IsAlly && isCharm)
                            {
                                for (int i = 0; i < selectCount; i++)
                                {
                                    for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                    {
                                        Game.BattleNpcRole otherRole = BattleHelper.FightContent.CurWaveEnemies[j];
                                        if (filterRole.Contains(otherRole))
                                        {
                                            record.Targets.Add(otherRole);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < selectCount; i++)
                                {
                                    for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                    {
                                        Game.BattleRole otherRole = BattleHelper.FightContent.Allies[j];
                                        if (filterRole.Contains(otherRole))
                                        {
                                            record.Targets.Add(otherRole);
                                        }
                                    }
                                }
                            }
                            break;
                        }
                        // Keeps pool roles on the caster's side and drops dead ones unless
                        // canSelectDeathRole is set. Self_Random can redraw on each pass, while
                        // Self_Single always repeats one draw.
                        case ETargetSelect.Self_Random:
                        case ETargetSelect.Self_Single:
                        {
                            List<Game.BattleRole> candidates = new List<Game.BattleRole>();
                            if (canSelectDeathRole)
                            {
                                if (role.IsAlly && !isCharm || !role.IsAlly && isCharm)
                                {
                                    candidates = filterRole.Where(o => o.IsAlly).ToList();
                                }
                                else
                                {
                                    candidates = filterRole.Where(o => !o.IsAlly).ToList();
                                }
                            }
                            else
                            {
                                if (role.IsAlly && !isCharm || !role.IsAlly && isCharm)
                                {
                                    candidates = filterRole.Where(o => !o.IsDeath && o.IsAlly).ToList();
                                }
                                else
                                {
                                    candidates = filterRole.Where(o => !o.IsDeath && !o.IsAlly).ToList();
                                }
                            }

                            if (candidates != null && candidates.Count > 0)
                            {
                                // Example with candidates A, B and C and a select count of 3:
                                // random mode makes three draws and may give A, C, A, while fixed
                                // mode draws once and gives, say, B, B, B.
                                if (randomTarget)
                                {
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                                else
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                            }

                            break;
                        }
                        // Same as the own-side single case, but keeps pool roles on the opposing
                        // side.
                        case ETargetSelect.Enemy_Single:
                        case ETargetSelect.Enemy_Random:
                        {
                            List<Game.BattleRole> candidates = new List<Game.BattleRole>();
                            if (canSelectDeathRole)
                            {
                                if (role.IsAlly && !isCharm || !role.IsAlly && isCharm)
                                {
                                    candidates = filterRole.Where(o => !o.IsAlly).ToList();
                                }
                                else
                                {
                                    candidates = filterRole.Where(o => o.IsAlly).ToList();
                                }
                            }
                            else
                            {
                                if (role.IsAlly && !isCharm || !role.IsAlly && isCharm)
                                {
                                    candidates = filterRole.Where(o => !o.IsDeath && !o.IsAlly).ToList();
                                }
                                else
                                {
                                    candidates = filterRole.Where(o => !o.IsDeath && o.IsAlly).ToList();
                                }
                            }
                            if (candidates != null && candidates.Count > 0)
                            {
                                if (randomTarget)
                                {
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                                else
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                            }
                            break;
                        }
                        // Any side qualifies; dead pool roles count only when canSelectDeathRole
                        // is set.
                        case ETargetSelect.All_Random:
                        {
                            List<Game.BattleRole> candidates = new List<Game.BattleRole>();
                            if (canSelectDeathRole)
                            {
                                candidates.AddRange(filterRole);
                            }
                            else
                            {
                                candidates = filterRole.Where(o => !o.IsDeath).ToList();
                            }
                            if (candidates != null && candidates.Count > 0)
                            {
                                if (randomTarget)
                                {
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                                else
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                            }

                            break;
                        }
                        // Keeps own-side pool roles other than the caster. Unlike the other single
                        // cases, dead roles are not filtered out whatever canSelectDeathRole says.
                        // This is not a _Random type, so one draw is always repeated.
                        case ETargetSelect.Ally_Single_ExceptSelf:
                        {
                            List<Game.BattleRole> candidates = new List<Game.BattleRole>();
                            if (role.IsAlly && !isCharm || !role.IsAlly && isCharm)
                            {
                                candidates = filterRole.Where(o => (o.IsAlly && o != role)).ToList();
                            }
                            else
                            {
                                candidates = filterRole.Where(o => (!o.IsAlly && o != role)).ToList();
                            }
                            if (candidates != null && candidates.Count > 0)
                            {
                                if (randomTarget)
                                {
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                                else
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                            }

                            break;
                        }
                        // Any side qualifies, and dead roles are skipped unless allowed.
                        // All_Single is not a _Random type, so it always repeats a single draw.
                        case ETargetSelect.All_Single:
                        {
                            List<Game.BattleRole> candidates = new List<Game.BattleRole>();
                            for (int i = 0; i < filterRole.Count; i++)
                            {
                                if (filterRole[i].IsDeath && !canSelectDeathRole)
                                    continue;
                                candidates.Add(filterRole[i]);
                            }

                            if (candidates != null && candidates.Count > 0)
                            {
                                if (randomTarget)
                                {
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                                else
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                            }

                            break;
                        }
                        case ETargetSelect.All_Single_ExceptSelf:
                        {
                            List<Game.BattleRole> candidates = new List<Game.BattleRole>();
                            for (int i = 0; i < filterRole.Count; i++)
                            {
                                // Reads as (dead and not allowed) or is the caster, so the caster
                                // is skipped even when alive.
                                if (filterRole[i].IsDeath && !canSelectDeathRole || filterRole[i] == role)
                                    continue;
                                candidates.Add(filterRole[i]);
                            }

                            if (candidates != null && candidates.Count > 0)
                            {
                                if (randomTarget)
                                {
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                                else
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, candidates.Count);
                                    for (int i = 0; i < selectCount; i++)
                                    {
                                        record.Targets.Add(candidates[randomIndex]);
                                    }
                                }
                            }

                            break;
                        }
                        // Walks allies, then current-wave enemies, and on each pass keeps pool
                        // members that are alive or allowed while dead.
                        case ETargetSelect.All:
                        {
                            List<Game.BattleRole> allRole = new List<Game.BattleRole>();
                            allRole.AddRange(BattleHelper.FightContent.Allies);
                            allRole.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                            for (int i = 0; i < selectCount; i++)
                            {
                                for (int j = 0; j < allRole.Count; j++)
                                {
                                    Game.BattleRole battleRole = allRole[j];
                                    if (filterRole.Contains(battleRole) && (!battleRole.IsDeath || canSelectDeathRole))
                                    {
                                        record.Targets.Add(battleRole);
                                    }
                                }
                            }

                            break;
                        }
                        // Each pass adds the first pool role whose config id equals the select
                        // data's TargetId and that is alive or allowed while dead. The break stops
                        // after one match, so several roles sharing that id still give one entry
                        // per pass.
                        case ETargetSelect.Fixed:
                        {
                            int fixTargetId = 0;
                            if (magicSkill != null && magicSkill.CurValidTargetSelectData != null)
                            {
                                fixTargetId = magicSkill.CurValidTargetSelectData.TargetId;
                            }
                            for (int i = 0; i < selectCount; i++)
                            {
                                for (int j = 0; j < filterRole.Count; j++)
                                {
                                    Game.BattleRole otherRole = filterRole[j];
                                    if ((otherRole.Data.ConfigId == fixTargetId) && (!otherRole.IsDeath || canSelectDeathRole))
                                    {
                                        record.Targets.Add(otherRole);
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
        }
    }
}
