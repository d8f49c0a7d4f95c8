/*
 * Makes each chosen combatant carry out an extra battle action on the spot, then puts back
 * whatever action it had planned. Run takes each target that can act and snapshots its unfinished
 * planned behaviour. It then either keeps the AI's choice or resolves a configured action: a role
 * skill, a monster skill, magic, the last recorded action, or a bare-hand attack as a fallback.
 * The action is gated by its show checks, and magic also by _CheckMagicDataSatisfy and
 * _CheckCostSatisfy. Targets are filled by _UpdateFinalTargets before CurrentBehaviourData.Run.
 * Each target that gets past the unable-to-act check ends at the RestoreBehaviour label, where the
 * live behaviour is cleared and the snapshot is re-equipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using Game.SkillData;

namespace BattleSkillEvent
{
        /// <summary>
        /// 触发技能效果的选项
        /// </summary>
        [LabelText("战斗中触发技能效果")]
        public class TriggerBattleActionEffect : BattleSkillBaseOption
        {
                /// <summary>
                /// Passed with the event data and param to the inherited GetTargets to pick the
                /// combatants that are forced to act. Run then handles each returned combatant in
                /// list order, awaiting one combatant's whole action and restore before starting
                /// the next.
                /// </summary>
                [LabelText("目标类型")]
                public ETargetType TargetType;

                /// <summary>
                /// The ShowIf expressions on the four source toggles (role skill, monster skill,
                /// magic, last record) hide each toggle while any other is on, so the inspector
                /// offers only one at a time. Run tests them in the order role skill, monster
                /// skill, magic, last record. If more than one ends up true in the data, the first
                /// in that order wins.
                /// </summary>
                [LabelText("触发角色技能效果")]
                [ShowIf("@UseLastSkillRecord == false && TriggerMonsterSkillEffect == false && TriggerMagicEffect == false")]
                public bool TriggerBattleSkillEffect;
                /// <summary>
                /// Looked up first among the combatant's own BattleSkills with IsMonsterSkill
                /// false. When the combatant does not own it, a new BattleSkillData is installed
                /// from the character skill table row with this id and bound to the combatant
                /// through Role.
                /// </summary>
                [LabelText("角色技能id")]
                [ShowIf("@TriggerBattleSkillEffect == true")]
                [ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
                public int BattleSkillId;


                /// <summary>
                /// Monster counterpart of TriggerBattleSkillEffect. It resolves in the same way but
                /// matches only skills flagged IsMonsterSkill and falls back to the monster skill
                /// table.
                /// </summary>
                [LabelText("触发怪物技能效果")]
                [ShowIf("@UseLastSkillRecord == false && TriggerBattleSkillEffect == false && TriggerMagicEffect == false")]
                public bool TriggerMonsterSkillEffect;
                /// <summary>
                /// Matched against the combatant's BattleSkills with IsMonsterSkill true. If none
                /// matches, a new skill is built from the monster skill table row with this id and
                /// its Role is set to the combatant.
                /// </summary>
                [LabelText("怪物技能id")]
                [ShowIf("@TriggerMonsterSkillEffect == true")]
                [ValueDropdown("@MODHelper.EditorMonsterSkillIdList")]
                public int MonsterSkillId;

                /// <summary>
                /// Selects magic as the configured action. Magic then passes through the show
                /// checks, the limit and cost checks in _CheckMagicDataSatisfy, and the UseLimit
                /// test before it can run.
                /// </summary>
                [LabelText("触发法术效果")]
                [ShowIf("@UseLastSkillRecord == false && TriggerMonsterSkillEffect == false && TriggerBattleSkillEffect == false")]
                public bool TriggerMagicEffect;
                /// <summary>
                /// Looked up in the combatant's MagicSkills by id. If missing, a new MagicSkillData
                /// is installed from the magic table row with this id; unlike the skill branches,
                /// no Role is assigned to it.
                /// </summary>
                [LabelText("法术id")]
                [ShowIf("@TriggerMagicEffect == true")]
                [ValueDropdown("@MODHelper.EditorMagicIdList")]
                public int MagicSkillId;

                /// <summary>
                /// Replays the combatant's LastSkillRecord. When the record holds a battle skill,
                /// that skill is used, even if the record also holds magic. A null record, or one
                /// holding neither, resolves to no action.
                /// </summary>
                [LabelText("使用上一回合技能")]
                [ShowIf("@TriggerBattleSkillEffect == false && TriggerMonsterSkillEffect == false && TriggerMagicEffect == false")]
                public bool UseLastSkillRecord;

                /// <summary>
                /// Read in two places. It supplies the hand attack skill when no configured action
                /// resolves at all. It also supplies a random single-target hand attack when the
                /// resolved action fails its checks. In both cases the combatant must own the
                /// non-monster skill with GameConstants.HAND_ATTACK_ID; otherwise nothing runs.
                /// </summary>
                [LabelText("无任何可用技能时触发保底徒手攻击效果")]
                public bool TriggerHandAttackSkill;

                /// <summary>
                /// When set and the combatant has an AI, the AI's EnterAction runs first. Its
                /// choice is kept only if it produced at least one target and equipped a skill or
                /// magic. In any other case the configured action is resolved instead.
                /// </summary>
                [LabelText("优先触发AI配置技能")]
                public bool AIActionSelectFirst;

                /// <summary>
                /// Copied into CurrentBehaviourData.MagicNoCost only on the configured-magic path.
                /// The AI path and the hand attack path do not set it. _CheckCostSatisfy is still
                /// evaluated before configured magic runs, whatever this flag holds.
                /// </summary>
                [LabelText("法术无消耗释放")]
                [ShowIf("@TriggerMagicEffect == true")]
                public bool MagicNoCost;

                /// <summary>
                /// When set, a skip-dice record keyed by the action's SourceKey is registered on
                /// the combatant just before its behaviour runs. It is removed right after the
                /// awaited Run, so it covers only this forced action.
                /// </summary>
                [LabelText("不检定直接触发效果")]
                public bool IgnoreDiceCheck;

                /// <summary>
                /// Handles the combatants one after another with awaits. Each combatant's forced
                /// action and the restoration of its planned action finish before the next
                /// combatant is touched, so the combatants never share CurrentBehaviourData state.
                /// </summary>
                public override async Task Run(BattleActiveBehaviorData data , ParamTransmitionData param)
                {
                        // Outside battle, or with no acting role data on the event, nothing is
                        // changed and no target is queried.
                        if (!BattleHelper.IsInBattle || data == null || data.Self == null || data.Self.Data == null)
                        {
                                return;
                        }
                        
                        
                        // The returned list is indexed directly, so GetTargets is expected to
                        // return a non-null list. An empty list simply ends Run without any
                        // effect.
                        List<BattleRole> targets = GetTargets(data , TargetType , param , false);
                        for (int targetIndex = 0; targetIndex < targets.Count; targetIndex++)
                        {
                                BattleRole finalTarget =  targets[targetIndex];
                                // Skipping here happens before any snapshot or equip, so a
                                // combatant that cannot act keeps its planned behaviour untouched
                                // and is not sent through RestoreBehaviour.
                                if (finalTarget.IsUnableAct)
                                {
                                        continue;
                                }
                                
                                //临时缓存角色原有的计划中行为
                                BattleActiveBehaviorData oldBehaviourData = null;
                                // These three hold the planned action so it survives the Clear at
                                // RestoreBehaviour. All three stay null when there is nothing to
                                // restore.
                                BattleSkillData oldBattleSkillData = null;
                                MagicSkillData oldMagicData = null;

                                // A snapshot is taken only when a planned behaviour exists, is not
                                // yet finished, and holds a battle skill or magic. In every other
                                // case the combatant is left with a cleared behaviour after the
                                // forced action.
                                if (finalTarget.CurrentBehaviourData != null && !finalTarget.CurrentBehaviourData.ActionFinish)
                                {
                                        if (finalTarget.CurrentBehaviourData.BattleSkillData != null || finalTarget.CurrentBehaviourData.MagicData != null)
                                        {
                                                // The snapshot is taken through the BattleHelper
                                                // copy helpers before any EquipSkill, EquipMagic or
                                                // Clear call below alters the live behaviour. The
                                                // skill and magic are copied separately so they can
                                                // be re-equipped one by one during restore.
                                                oldBehaviourData = BattleHelper.CopyBattleBehaviorData(finalTarget.CurrentBehaviourData);
                                                if (finalTarget.CurrentBehaviourData.BattleSkillData != null)
                                                {
                                                        oldBattleSkillData = BattleHelper.CopyBattleSkillData(finalTarget.CurrentBehaviourData.BattleSkillData);
                                                }

                                                if (finalTarget.CurrentBehaviourData.MagicData != null)
                                                {
                                                        oldMagicData = BattleHelper.CopyMagicSkillData(finalTarget.CurrentBehaviourData.MagicData);
                                                }
                                        }
                                }

                                // Exactly one of these two flags ends up true. useAIConfig means
                                // the AI-equipped action is run as is. useConfigSkill means the
                                // action is resolved from the inspector settings below.
                                bool useConfigSkill = false;
                                bool useAIConfig = false;
                                // A combatant with no Data or no AI goes straight to the
                                // configured action, even when AIActionSelectFirst is set.
                                if (AIActionSelectFirst && finalTarget.Data != null && finalTarget.Data.AI != null)
                                {
                                        // EnterAction writes its choice into CurrentBehaviourData,
                                        // which is read right after it. Whatever the AI equipped
                                        // there stays in place if the configured path is taken
                                        // instead. That path unequips the other action kind or
                                        // clears the behaviour, and it clears Targets before
                                        // adding its own targets.
                                        await finalTarget.Data.AI.EnterAction(finalTarget , true);
                                        // Example: if the AI equips a skill and picks two targets,
                                        // the AI's choice runs. If it picks targets but equips
                                        // neither a skill nor magic, or picks no targets at all,
                                        // control falls back to the configured action.
                                        if (finalTarget.CurrentBehaviourData.TargetCount > 0)
                                        {
                                                if (finalTarget.CurrentBehaviourData.BattleSkillData != null || finalTarget.CurrentBehaviourData.MagicData != null)
                                                {
                                                        useAIConfig = true;
                                                }
                                                else
                                                {
                                                        useConfigSkill = true;
                                                }
                                        }
                                        else
                                        {
                                                useConfigSkill = true;
                                        }
                                }
                                else
                                {
                                        useConfigSkill = true;
                                }

                                // Resolves either skillData or magicData, never both. Each branch
                                // prefers the combatant's own instance and otherwise installs a
                                // fresh one from the resource tables.
                                if (useConfigSkill)
                                {
                                        BattleSkillData skillData = null;
                                        MagicSkillData magicData = null;
                                        if (TriggerBattleSkillEffect)
                                        {
                                                // An owned instance is used first, so whatever state
                                                // that instance carries on the combatant is what the
                                                // checks below read.
                                                skillData = finalTarget.Data.BattleSkills.Find(o => o.Id == BattleSkillId && o.IsMonsterSkill == false);
                                                if (skillData == null)
                                                {
                                                        // Built from the table only when the combatant does
                                                        // not own the skill. Setting Role ties the temporary
                                                        // skill to this combatant for the target-select data
                                                        // updated later.
                                                        skillData = new BattleSkillData();
                                                        BattleSkillTableData tableData = Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o => o.Id == BattleSkillId);
                                                        skillData.Install(tableData);
                                                        skillData.Role = finalTarget;
                                                }
                                        }
                                        else if (TriggerMonsterSkillEffect)
                                        {
                                                // Same lookup as the role skill but restricted to
                                                // IsMonsterSkill, so a role skill and a monster
                                                // skill that share an id are kept apart.
                                                skillData = finalTarget.Data.BattleSkills.Find(o => o.Id == MonsterSkillId && o.IsMonsterSkill);
                                                if (skillData == null)
                                                {
                                                        skillData = new BattleSkillData();
                                                        BattleSkillTableData tableData = Singleton<ResManager>.Instance.MonsterBattleSkillData.Find(o => o.Id == MonsterSkillId);
                                                        skillData.Install(tableData);
                                                        skillData.Role = finalTarget;
                                                }
                                        }
                                        else if (TriggerMagicEffect)
                                        {
                                                // Magic is matched by id alone, since there is no
                                                // monster flag to tell entries apart.
                                                magicData = finalTarget.Data.MagicSkills.Find(o => o.Id == MagicSkillId);
                                                if (magicData == null)
                                                {
                                                        // A fallback magic instance gets no Role here. Its
                                                        // target-select data is refreshed later through
                                                        // UpdateValidTargetSelectData with this combatant
                                                        // passed in.
                                                        magicData = new MagicSkillData();
                                                        MagicData tableData = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == MagicSkillId);
                                                        magicData.Install(tableData);
                                                }
                                        }
                                        else if (UseLastSkillRecord)
                                        {
                                                // The record only supplies an id and, for skills,
                                                // the monster flag. The action actually run is the
                                                // combatant's own instance with that id or a fresh
                                                // table instance, not the recorded object itself.
                                                HeroSkillRecord record = finalTarget.LastSkillRecord;
                                                if (record != null)
                                                {
                                                        if (record.BattleSkillData != null)
                                                        {
                                                                // The recorded monster flag decides which table and
                                                                // which owned-skill filter are used, mirroring the
                                                                // two explicit skill branches above.
                                                                if (record.BattleSkillData.IsMonsterSkill)
                                                                {
                                                                        skillData = finalTarget.Data.BattleSkills.Find(o => o.Id == record.BattleSkillData.Id && o.IsMonsterSkill);
                                                                        if (skillData == null)
                                                                        {
                                                                                skillData = new BattleSkillData();
                                                                                BattleSkillTableData tableData = Singleton<ResManager>.Instance.MonsterBattleSkillData.Find(o => o.Id == record.BattleSkillData.Id);
                                                                                skillData.Install(tableData);
                                                                                skillData.Role = finalTarget;
                                                                        }
                                                                }
                                                                else
                                                                {
                                                                        skillData = finalTarget.Data.BattleSkills.Find(o => o.Id == record.BattleSkillData.Id && !o.IsMonsterSkill);
                                                                        if (skillData == null)
                                                                        {
                                                                                skillData = new BattleSkillData();
                                                                                BattleSkillTableData tableData = Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o => o.Id == record.BattleSkillData.Id);
                                                                                skillData.Install(tableData);
                                                                                skillData.Role = finalTarget;
                                                                        }
                                                                }
                                                        }
                                                        else if (record.MagicData != null)
                                                        {
                                                                magicData = finalTarget.Data.MagicSkills.Find(o => o.Id == record.MagicData.Id);
                                                                if (magicData == null)
                                                                {
                                                                        magicData = new MagicSkillData();
                                                                        MagicData tableData = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == record.MagicData.Id);
                                                                        magicData.Install(tableData);
                                                                }
                                                        }
                                                }
                                        }

                                        // With no action found and no hand attack fallback, this
                                        // combatant skips to restoring its planned action and the
                                        // remaining combatants still act.
                                        if (skillData == null && magicData == null)
                                        {
                                                // The fallback hand attack is used as is, without a
                                                // side filter of its own. It passes through the same
                                                // show checks and target selection as any configured
                                                // skill.
                                                if (TriggerHandAttackSkill)
                                                {
                                                        //保底的徒手攻击
                                                        skillData = finalTarget.Data.BattleSkills.Find(o => o.Id == GameConstants.HAND_ATTACK_ID && o.IsMonsterSkill == false);
                                                        if (skillData == null)
                                                        {
                                                                // A missing hand attack skill also skips this
                                                                // combatant's action.
                                                                goto RestoreBehaviour;
                                                        }
                                                }
                                                else
                                                {
                                                        goto RestoreBehaviour;
                                                }
                                        }

                                        // isSatisfy decides whether the resolved action runs.
                                        // resultRole starts as every ally plus every enemy in the
                                        // current wave, and it is narrowed only when a role filter
                                        // check yields roles.
                                        bool isSatisfy = false;
                                        // The order is allies first, then current-wave enemies.
                                        // Later filtering keeps that order for any target modes
                                        // that walk this list.
                                        List<BattleRole> resultRole = new List<BattleRole>();
                                        resultRole.AddRange(BattleHelper.FightContent.Allies);
                                        resultRole.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                                        List<BattleRole> filterResult = new List<BattleRole>();
                                        if (skillData != null)
                                        {
                                                // limitSatisfy turns false as soon as a show check
                                                // fails in all-mode (AnyCheckReach false).
                                                // haveAnyReach records that at least one check
                                                // passed.
                                                bool limitSatisfy = true;
                                                bool haveAnyReach = false;
                                                // Every passing show check that is a role
                                                // FilterCheck adds its FilterResult to filterResult.
                                                // With several such checks the lists are
                                                // concatenated, so a role can appear more than once.
                                                if (skillData.Config.ShowCheck != null)
                                                {
                                                        for (int i = 0; i < skillData.Config.ShowCheck.Count; i++)
                                                        {
                                                                if (skillData.Config.ShowCheck[i].IsReach(finalTarget))
                                                                {
                                                                        // Only FilterCheck entries with FilterType
                                                                        // RoleFilter and a non-null RoleFilter add to the
                                                                        // candidate pool. Other checks only affect pass or
                                                                        // fail.
                                                                        if (skillData.Config.ShowCheck[i] is FilterCheck)
                                                                        {
                                                                                FilterCheck check = skillData.Config.ShowCheck[i] as FilterCheck;
                                                                                if (check.FilterType == FilterCheck.EFilterType.RoleFilter && check.RoleFilter != null)
                                                                                {
                                                                                        filterResult.AddRange(check.RoleFilter.FilterResult);
                                                                                }
                                                                        }

                                                                        haveAnyReach = true;
                                                                }
                                                                else if (skillData.Config.AnyCheckReach == false)
                                                                {
                                                                        limitSatisfy = false;
                                                                }
                                                        }
                                                }

                                                // With AnyCheckReach false, every ShowCheck must
                                                // pass. With it true, at least one must pass.
                                                // Example with three checks where only the second
                                                // fails: all-mode leaves isSatisfy false, while
                                                // any-mode passes. A null ShowCheck list passes in
                                                // all-mode but fails in any-mode, because nothing
                                                // was reached.
                                                if (skillData.Config.AnyCheckReach || limitSatisfy)
                                                {
                                                        if (skillData.Config.AnyCheckReach == false || haveAnyReach)
                                                        {
                                                                isSatisfy = true;
                                                        }
                                                }

                                                // The pool is narrowed even when the checks failed.
                                                // It only matters if isSatisfy is true, since
                                                // otherwise the pool is not used.
                                                if (filterResult.Count > 0)
                                                {
                                                        resultRole.Clear();
                                                        resultRole.AddRange(filterResult);
                                                }
                                        }
                                        else if (magicData != null)
                                        {
                                                // This refreshes CurValidTargetSelectData before any
                                                // check, so the target type and dead-target flag
                                                // read after the checks reflect this combatant.
                                                magicData.UpdateValidTargetSelectData(finalTarget , null);
                                                bool haveAnyReach = false;
                                                // A null or empty show-check list counts as
                                                // satisfied for magic. That differs from a skill,
                                                // where a null list fails in any-mode.
                                                if (magicData.Config != null && magicData.Config.ShowCheckList != null && magicData.Config.ShowCheckList.Count > 0)
                                                {
                                                        bool limitSatisfy = true;
                                                        for (int i = 0; i < magicData.Config.ShowCheckList.Count; i++)
                                                        {
                                                                if (magicData.Config.ShowCheckList[i].IsReach(finalTarget) == false)
                                                                {
                                                                        limitSatisfy = false;
                                                                        if (magicData.Config.AnyCheckReach == false)
                                                                        {
                                                                                break;
                                                                        }
                                                                }
                                                                else
                                                                {
                                                                        haveAnyReach = true;
                                                                }
                                                        }

                                                        // && binds tighter than ||, so this reads
                                                        // limitSatisfy || (AnyCheckReach && haveAnyReach).
                                                        // Example with two checks where the first fails and
                                                        // the second passes: all-mode breaks at the first
                                                        // check and stays unsatisfied. Any-mode keeps
                                                        // looping, sets haveAnyReach, and passes.
                                                        if (limitSatisfy || magicData.Config.AnyCheckReach && haveAnyReach)
                                                        {
                                                                isSatisfy = true;
                                                        }
                                                }
                                                else
                                                {
                                                        isSatisfy = true;
                                                }

                                                if (isSatisfy)
                                                {
                                                        // Runs the cost check and the limit checks. It
                                                        // always hands back a non-null candidate list: every
                                                        // combatant, or the roles from passing role filters.
                                                        bool isLimitSatisfy = _CheckMagicDataSatisfy(magicData, finalTarget , out List<BattleRole> tempFilterResult);
                                                        // When the magic has a target-select filter, only
                                                        // candidates also listed in
                                                        // TargetSelectCheckFilterRole are kept. An empty
                                                        // TargetSelectCheckFilterRole leaves filterResult
                                                        // empty, which fails the count test below.
                                                        if (magicData.HaveTargetSelectFilter)
                                                        {
                                                                if (magicData.TargetSelectCheckFilterRole.Count > 0)
                                                                {
                                                                        for (int i = 0; i < tempFilterResult.Count; i++)
                                                                        {
                                                                                BattleRole role = tempFilterResult[i];
                                                                                if (magicData.TargetSelectCheckFilterRole.Contains(role))
                                                                                {
                                                                                        filterResult.Add(role);
                                                                                }
                                                                        }
                                                                }
                                                        }
                                                        else
                                                        {
                                                                filterResult.AddRange(tempFilterResult);
                                                        }

                                                        // Only magic whose UseLimit is All or Battle may be
                                                        // cast here. Any other UseLimit rejects it even when
                                                        // every check passed.
                                                        var checkUseLimit = magicData.Config.UseLimit == ItemInfoData.EUseLimit.All || magicData.Config.UseLimit == ItemInfoData.EUseLimit.Battle;
                                                        // All three must hold. Example: costs are payable
                                                        // and limit checks pass, but UseLimit allows neither
                                                        // All nor Battle, so the magic does not run and the
                                                        // hand attack fallback may run instead.
                                                        isSatisfy = isLimitSatisfy && checkUseLimit && filterResult.Count > 0;
                                                }
                                
                                                // For magic, filterResult already includes the
                                                // target-select filter, so the pool used for
                                                // targeting is final here. The magic branch below
                                                // does not filter it again.
                                                if (filterResult.Count > 0)
                                                {
                                                        resultRole.Clear();
                                                        resultRole.AddRange(filterResult);        
                                                }
                                        }

                                        // When satisfied, the behaviour is re-equipped with the
                                        // resolved action, targets are chosen, and it runs. When
                                        // not satisfied and the hand attack flag is set, a random
                                        // hand attack is tried instead.
                                        if (isSatisfy)
                                        {
                                                // If magic has no CurValidTargetSelectData,
                                                // targetSelectType stays None. _UpdateFinalTargets
                                                // has no case for None, so the behaviour runs with
                                                // no targets.
                                                ETargetSelect targetSelectType = ETargetSelect.None;
                                                bool canChooseDeathRole = false;
                                                List<BattleRole> finalFilter = new List<BattleRole>();
                                                String sourceKey = "";
                                                if (skillData != null)
                                                {
                                                        // The record must be registered before the behaviour
                                                        // runs. The same sourceKey is used for removal after
                                                        // the run, so it is captured here.
                                                        if (IgnoreDiceCheck)
                                                        {
                                                                sourceKey = skillData.SourceKey;
                                                                finalTarget.AddBattleSkillSkipDiceRecord(sourceKey , skillData.Id , false , skillData.IsMonsterSkill);
                                                        }

                                                        // The magic is unequipped first so the behaviour
                                                        // holds only the skill. ActionType comes from the
                                                        // skill's config rather than being fixed as it is
                                                        // for magic.
                                                        await finalTarget.CurrentBehaviourData.UnEquipMagic();
                                                        finalTarget.CurrentBehaviourData.ActionType = skillData.Config.ActionType;
                                                        await finalTarget.CurrentBehaviourData.EquipSkill(skillData);
                                           
                                                        // Refreshed after equipping, so the target type and
                                                        // dead-target flag read next match this combatant
                                                        // and this skill.
                                                        skillData.UpdateValidTargetSelectData(finalTarget);

                                                        TargetSelectData validTargetSelectData = skillData.CurValidTargetSelectData;
                                                        targetSelectType = validTargetSelectData.TargetType;
                                                        canChooseDeathRole = validTargetSelectData.CanChooseDeathRole;
                                                        // With a target-select filter, only pool members
                                                        // listed in TargetSelectCheckFilterRole are kept. If
                                                        // that list is empty, finalFilter stays empty and
                                                        // _UpdateFinalTargets adds no targets at all.
                                                        if (skillData.HaveTargetSelectFilter)
                                                        {
                                                                if (skillData.TargetSelectCheckFilterRole.Count > 0)
                                                                {
                                                                        for (int i = 0; i < resultRole.Count; i++)
                                                                        {
                                                                                BattleRole role = resultRole[i];
                                                                                if (skillData.TargetSelectCheckFilterRole.Contains(role))
                                                                                {
                                                                                        finalFilter.Add(role);        
                                                                                }
                                                                        }
                                                                }
                                                        }
                                                        else
                                                        {
                                                                finalFilter.AddRange(resultRole);
                                                        }

                                                        // Set from the refreshed select data. In the skill
                                                        // branch this target type is also what
                                                        // _UpdateFinalTargets receives, so the two stay in
                                                        // step.
                                                        finalTarget.CurrentBehaviourData.TargetSelectType = targetSelectType;
                                                }
                                                else if (magicData != null)
                                                {
                                                        // The magic pool is taken whole because the
                                                        // target-select filter was already applied during
                                                        // the satisfy checks.
                                                        finalFilter.AddRange(resultRole);
                                                        if (magicData.CurValidTargetSelectData != null)
                                                        {
                                                                targetSelectType = magicData.CurValidTargetSelectData.TargetType;
                                                                canChooseDeathRole = magicData.CurValidTargetSelectData.CanChooseDeathRole;
                                                        }
                                                        // As in the skill branch, the skip record is keyed
                                                        // by the magic's SourceKey, and the true flag marks
                                                        // it as magic.
                                                        if (IgnoreDiceCheck)
                                                        {
                                                                sourceKey = magicData.SourceKey;
                                                                finalTarget.AddBattleSkillSkipDiceRecord(sourceKey , magicData.Id , true , false);
                                                        }

                                                        // The skill is unequipped before the magic is
                                                        // equipped, so the behaviour never holds both.
                                                        // ActionType is then forced to Magic.
                                                        await finalTarget.CurrentBehaviourData.UnEquipSkill();
                                                        await finalTarget.CurrentBehaviourData.EquipMagic(magicData);
                                                        finalTarget.CurrentBehaviourData.ActionType = EBattleActionType.Magic;
                                                        finalTarget.CurrentBehaviourData.TargetSelectType = targetSelectType;
                                                        // Only this path passes MagicNoCost to the
                                                        // behaviour. Magic chosen by the AI or restored
                                                        // later is run or re-equipped without it.
                                                        finalTarget.CurrentBehaviourData.MagicNoCost = MagicNoCost;
                                                }

                                                // Targets left in CurrentBehaviourData are cleared
                                                // first, then the new targets are added.
                                                finalTarget.CurrentBehaviourData.Targets.Clear();
                                                // Fills Targets from finalFilter according to the
                                                // target type. The equip and select-type steps must
                                                // come first, because the select count is read from
                                                // CurrentBehaviourData.
                                                _UpdateFinalTargets(finalTarget , targetSelectType , skillData , magicData  , canChooseDeathRole , finalFilter);
                                                // Awaited, so the dice-skip record stays registered
                                                // for the whole action and is removed only after the
                                                // action completes.
                                                await finalTarget.CurrentBehaviourData.Run();
                                                // The removal uses the key captured before the run,
                                                // so it matches the record added above even if the
                                                // skill's state changed during the run.
                                                if (IgnoreDiceCheck)
                                                {
                                                        finalTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);
                                                }
                                        }
                                        else if (TriggerHandAttackSkill)
                                        {
                                                //保底的徒手攻击
                                                skillData = finalTarget.Data.BattleSkills.Find(o => o.Id == GameConstants.HAND_ATTACK_ID && o.IsMonsterSkill == false);
                                                // If the combatant lacks the hand attack skill,
                                                // nothing runs and the combatant goes on to restore.
                                                if (skillData != null)
                                                {
                                                        BattleRole atkTarget = null;
                                                        // The side is chosen from IsAlly alone: a non-ally
                                                        // picks among living allies, and an ally picks among
                                                        // living current-wave enemies. Self is excluded, as
                                                        // is anyone failing CheckCanBeSelectedAsTarget.
                                                        // Charm is not consulted here.
                                                        if (finalTarget.IsAlly == false)
                                                        {
                                                                var allyChooseTargets = BattleHelper.FightContent.Allies.Where(o => o.IsDeath == false && o != finalTarget && o.CheckCanBeSelectedAsTarget(finalTarget , true)).ToList();
                                                                if (allyChooseTargets.Count > 0)
                                                                {
                                                                        int ranIndex = BattleHelper.RandomRange(0 , allyChooseTargets.Count);
                                                                        atkTarget = allyChooseTargets[ranIndex];
                                                                }
                                                        }
                                                        else
                                                        {
                                                                var allyChooseTargets = BattleHelper.FightContent.CurWaveEnemies.Where(o => o.IsDeath == false && o != finalTarget && o.CheckCanBeSelectedAsTarget(finalTarget , true)).ToList();
                                                                if (allyChooseTargets.Count > 0)
                                                                {
                                                                        int ranIndex = BattleHelper.RandomRange(0 , allyChooseTargets.Count);
                                                                        atkTarget = allyChooseTargets[ranIndex];
                                                                }
                                                        }

                                                        // With no valid opponent, the hand attack is skipped
                                                        // and the behaviour is left as the previous steps
                                                        // set it.
                                                        if (atkTarget != null)
                                                        {
                                                                String sourceKey = skillData.SourceKey;
                                                                if (IgnoreDiceCheck)
                                                                {
                                                                        finalTarget.AddBattleSkillSkipDiceRecord(sourceKey , skillData.Id , false , skillData.IsMonsterSkill);
                                                                }

                                                                // Clear resets the whole behaviour before the hand
                                                                // attack is equipped, unlike the main path, which
                                                                // unequips only the other action kind.
                                                                await finalTarget.CurrentBehaviourData.Clear();
                                                                await finalTarget.CurrentBehaviourData.EquipSkill(skillData);
                                                                skillData.UpdateValidTargetSelectData(finalTarget);
                                                                TargetSelectData validTargetSelectData = skillData.CurValidTargetSelectData;
                                                                finalTarget.CurrentBehaviourData.TargetSelectType = validTargetSelectData.TargetType;
                                                                finalTarget.CurrentBehaviourData.ActionType = skillData.Config.ActionType;
                                                                // Exactly one target is added, the randomly picked
                                                                // opponent, whatever count or target type the hand
                                                                // attack's select data gives.
                                                                finalTarget.CurrentBehaviourData.Targets.Add(atkTarget);
                                                                await finalTarget.CurrentBehaviourData.Run();
                                                                
                                                                if (IgnoreDiceCheck)
                                                                {
                                                                        finalTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);
                                                                }
                                                        }

                                                        atkTarget = null;
                                                }
                                        }

                                        skillData = null;
                                        magicData = null;
                                }
                                else if(useAIConfig)
                                {
                                        // The AI already equipped both the action and its targets,
                                        // so this path only brackets the run with the dice-skip
                                        // record. An empty sourceKey remains when IgnoreDiceCheck
                                        // is off.
                                        String sourceKey = "";
                                        if (finalTarget.CurrentBehaviourData.BattleSkillData != null)
                                        {
                                                BattleSkillData skillData = finalTarget.CurrentBehaviourData.BattleSkillData;
                                                if (IgnoreDiceCheck)
                                                {
                                                        sourceKey = skillData.SourceKey;
                                                        finalTarget.AddBattleSkillSkipDiceRecord(sourceKey , skillData.Id ,false , skillData.IsMonsterSkill);
                                                }
                                        }
                                        else if (finalTarget.CurrentBehaviourData.MagicData != null)
                                        {
                                                MagicSkillData magicData = finalTarget.CurrentBehaviourData.MagicData;
                                                if (IgnoreDiceCheck)
                                                {
                                                        sourceKey = magicData.SourceKey;
                                                        finalTarget.AddBattleSkillSkipDiceRecord(sourceKey , magicData.Id , true , false);
                                                }
                                        }
                                        // The AI-chosen behaviour runs as EnterAction left it;
                                        // nothing here re-checks costs, show checks or use limits.
                                        await finalTarget.CurrentBehaviourData.Run();
                                        if (IgnoreDiceCheck)
                                        {
                                                finalTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);
                                        }
                                }

                                //还原角色计划中行为
                                RestoreBehaviour:
                                await finalTarget.CurrentBehaviourData.Clear();
                                // Without a snapshot, the combatant keeps the cleared behaviour,
                                // so any action it had not planned is gone after the forced
                                // action.
                                if (oldBehaviourData != null)
                                {
                                        // The stored snapshot is copied again rather than
                                        // assigned. The skill and magic snapshots are re-equipped
                                        // on the result separately, after the copy.
                                        finalTarget.CurrentBehaviourData = BattleHelper.CopyBattleBehaviorData(oldBehaviourData);
                                        if (oldBattleSkillData != null)
                                        {
                                                await finalTarget.CurrentBehaviourData.EquipSkill(oldBattleSkillData);
                                        }

                                        if (oldMagicData != null)
                                        {
                                                await finalTarget.CurrentBehaviourData.EquipMagic(oldMagicData);
                                        }

                                        // Targets are appended after re-equipping, from the
                                        // snapshot's own Targets list.
                                        finalTarget.CurrentBehaviourData.Targets.AddRange(oldBehaviourData.Targets);
                                }

                                oldBehaviourData = null;
                                oldBattleSkillData = null;
                                oldMagicData = null;
                        }
                }

                /// <summary>
                /// Returns false on null data, on an unpaid cost, on a failed check in all-mode, or
                /// when no check passed in any-mode. filterResult is filled with every ally and
                /// current-wave enemy before any return, so the caller always gets a non-null list.
                /// </summary>
                bool _CheckMagicDataSatisfy(MagicSkillData data , BattleRole role , out List<BattleRole> filterResult)
                {
                        // On a false result filterResult still holds the full pool. The caller
                        // ignores it in that case because isSatisfy becomes false.
                        filterResult = new List<BattleRole>();
                        filterResult.AddRange(BattleHelper.FightContent.Allies);
                        filterResult.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        List<BattleRole> resultFilter = new List<BattleRole>();
                        if (data == null)
                        {
                                return false;
                        }

                        // Costs are checked before the limit checks, so magic the combatant cannot
                        // pay fails without evaluating its CheckList.
                        if (_CheckCostSatisfy(data, role) == false)
                        {
                                return false;
                        }

                        bool haveAnyReach = false;
                        // A null CheckList returns true at once with the full pool. A non-null but
                        // empty list falls through. It passes when AnyLimitCheckReach is false and
                        // fails when it is true, since nothing was reached.
                        if (data.Config.CheckList != null)
                        {
                                for (int i = 0; i < data.Config.CheckList.Count; i++)
                                {
                                        if (data.Config.CheckList[i].IsReach(role))
                                        {
                                                if (data.Config.CheckList[i] is FilterCheck)
                                                {
                                                        FilterCheck check = data.Config.CheckList[i] as FilterCheck;
                                                        if (check.FilterType == FilterCheck.EFilterType.RoleFilter && check.RoleFilter != null)
                                                        {
                                                                resultFilter.AddRange(check.RoleFilter.FilterResult);
                                                        }
                                                }
                                                haveAnyReach = true;
                                        }
                                        else
                                        {
                                                // In all-mode the first failed check ends the
                                                // method. Role filter results gathered from earlier
                                                // passing checks are then not used.
                                                if (data.Config.AnyLimitCheckReach == false)
                                                {
                                                        return false;
                                                }
                                        }
                                }
                        }
                        else
                        {
                                return true;
                        }

                        // In any-mode at least one check must pass. Example: three checks all
                        // failing returns false; one passing is enough to return true.
                        if (data.Config.AnyLimitCheckReach &&  haveAnyReach == false)
                        {
                                return false;
                        }

                        // Role filter results from passing checks replace the full pool. Several
                        // role filters are concatenated, so duplicates are possible.
                        if (resultFilter.Count > 0)
                        {
                                filterResult.Clear();
                                filterResult.AddRange(resultFilter);
                        }

                        return true;
                }

                /// <summary>
                /// Every cost entry must be affordable; the first unaffordable one returns false. A
                /// null or empty cost list returns true.
                /// </summary>
                bool _CheckCostSatisfy(MagicSkillData data, BattleRole role)
                {
                        if (data == null)
                        {
                                return false;
                        }

                        // Each cost is converted to a required count, optionally redirected by a
                        // switch-cost buff, and then compared with the matching stat or with item
                        // ownership.
                        if (data.Config.Costs != null && data.Config.Costs.Count > 0)
                        {
                                for (int costIndex = 0; costIndex < data.Config.Costs.Count; costIndex++)
                                {
                                        // The switch-cost step below writes cost.Attribute and
                                        // cost.ExtraAttr, so the loop works on the value returned
                                        // by GameHelper.Clone rather than on the config list entry
                                        // directly.
                                        MagicCostData cost = GameHelper.Clone(data.Config.Costs[costIndex]);
                                        // needCount is the value the DiceValueData reports after
                                        // FreshDiceValue(cost.Count) and GetMinValue. It is
                                        // evaluated fresh for every cost entry.
                                        DiceValueData diceValue = new DiceValueData();
                                        diceValue.FreshDiceValue(cost.Count);
                                        diceValue.GetMinValue();
                                        int needCount = diceValue.GetValue(true);
                                        bool costSatisfy = false;

                                        // A switch-cost buff of type Magic may redirect one
                                        // attribute or extra attribute to another, scaling the
                                        // requirement by the record's Ratio.
                                        bool isSwitch = BuffHelper.HaveSwitchCostType(role, ESwitchCostType.Magic);
                                        if (isSwitch)
                                        {
                                                SwitchCostTypesData.SwitchCostTypesRecord record = role.Data.SwitchCostData.Records.Find(o => o.Type == ESwitchCostType.Magic);
                                                // The record must have both origin and target
                                                // attributes. The redirection applies only when the
                                                // cost's type matches the kind the target replaces
                                                // and the cost names the origin attribute.
                                                if (record != null && record.TargetAttr != null && record.OriginAttr != null)
                                                {
                                                        //替换需求属性/额外需求属性
                                                        if (cost.DataType == ERoleDataChangeType.Attr && record.TargetAttr.Attr != EHeroAttribute.None)
                                                        {
                                                                //如果替换类型是属性 ，且需求数值类型原本类型是属性
                                                                if (cost.Attribute == record.OriginAttr.Attr)
                                                                {
                                                                        // The cast truncates toward zero. Example: needCount
                                                                        // 3 with Ratio 1.5 gives 4.5 and becomes 4. With
                                                                        // Ratio 2 it becomes 6. The cost then reads the
                                                                        // target attribute instead of the origin.
                                                                        needCount = (int)(needCount * record.Ratio);
                                                                        cost.Attribute = record.TargetAttr.Attr;
                                                                }
                                                        }
                                                        else if (cost.DataType == ERoleDataChangeType.Extra && record.TargetAttr.ExtrAttr != ERoleExtraAttribute.None)
                                                        {
                                                                //如果替换类型是额外属性 ，且需求数值类型原本类型是额外属性
                                                                if (cost.ExtraAttr == record.OriginAttr.ExtrAttr)
                                                                {
                                                                        needCount = (int)(needCount * record.Ratio);
                                                                        cost.ExtraAttr = record.TargetAttr.ExtrAttr;
                                                                }
                                                        }
                                                }
                                        }

                                        // A DataType not listed here leaves costSatisfy false and
                                        // fails the check.
                                        switch (cost.DataType)
                                        {
                                                case ERoleDataChangeType.Extra:
                                                {
                                                        //额外属性类型需注意当前魔力不足的需求数值会尝试转换到当前理智上
                                                        //如当前魔力1点，需求数值为2的话会判断当前魔力是否满足,不满足的话会将1点转换为3点理智需求进行判断
                                                        //如果设置为搜魂术可以进入后会让当前魔力湿转(SwitchCost)到当前理智上需求则会变为：当前魔力达到2或为理智转换魔力则当前理智达到6

                                                        ERoleExtraAttribute type = cost.ExtraAttr;
                                                        // The comparison uses needCount after any
                                                        // switch-cost scaling, so a redirected cost is
                                                        // checked against the replacement attribute's
                                                        // current value.
                                                        int current = role.Data.GetRoleExtraAttrValue(cost.ExtraAttr);
                                                        costSatisfy = current >= needCount;
                                                        // The sanity fallback applies only when the extra
                                                        // attribute is still CurrentMp after redirection.
                                                        // Example: 0 current MP against a need of 4 requires
                                                        // at least 12 current sanity.
                                                        if (type == ERoleExtraAttribute.CurrentMp && costSatisfy == false)
                                                        {
                                                                if (role.Data.San.IsFixedValue)
                                                                {
                                                                        costSatisfy = false;
                                                                }
                                                                else
                                                                {
                                                                        // Only the shortfall is converted, at three sanity
                                                                        // per missing point. A combatant whose San is fixed
                                                                        // gets no conversion and fails.
                                                                        int sanCost = (needCount - current) * 3;
                                                                        costSatisfy = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) >= sanCost;
                                                                }
                                                        }
                                                }
                                                        break;

                                                case ERoleDataChangeType.Attr:
                                                        costSatisfy = role.Data.GetAttributeValue(cost.Attribute) >= needCount;
                                                        break;

                                                case ERoleDataChangeType.Skill:
                                                        costSatisfy = role.Data.GetSkillValue(cost.Skill) >= needCount;
                                                        break;
                                                case ERoleDataChangeType.Item:
                                                        // A null ItemFilter leaves costSatisfy false, so the
                                                        // magic is rejected.
                                                        if (cost.ItemFilter != null)
                                                        {
                                                                switch (cost.ItemFilter.FilterType)
                                                                {
                                                                        // The id must exist in the ItemFactory before
                                                                        // ownership is tested. An unknown id leaves the cost
                                                                        // unpaid.
                                                                        case BattleItemFilter.EItemFilterType.IdFilter:
                                                                                ItemData itemData = Singleton<ResManager>.Instance.ItemFactory.Find(cost.ItemFilter.ItemId);
                                                                                if (itemData != null)
                                                                                {
                                                                                        costSatisfy = role.HaveItem(cost.ItemFilter.ItemId);
                                                                                }

                                                                                break;
                                                                        // Any owned item carrying the given weapon damage
                                                                        // attribute satisfies the cost.
                                                                        case BattleItemFilter.EItemFilterType.DamageAttrFilter:
                                                                                costSatisfy = role.AllItem.Find(o => o.HaveWeaponDamageAttr(cost.ItemFilter.DamageAttr)) != null;
                                                                                break;
                                                                }
                                                        }
                                                        break;
                                        }

                                        // A single unaffordable entry rejects the whole magic. The
                                        // entries after it are not evaluated.
                                        if (costSatisfy == false)
                                        {
                                                return false;        
                                        }
                                }
                        }
                        return true;
                }
                
                /// <summary>
                /// 处理战斗行动
                /// </summary>
                /// <param name="role"></param>
                /// <param name="targetType"></param>
                /// <param name="battleSkill"></param>
                /// <param name="magicSkill"></param>
                /// <param name="canSelectDeathRole"></param>
                /// <param name="filterRole"></param>
                void _UpdateFinalTargets(BattleRole role, ETargetSelect targetType, BattleSkillData battleSkill, MagicSkillData magicSkill, bool canSelectDeathRole, List<BattleRole> filterRole)
                {
                        // Adds targets to role.CurrentBehaviourData.Targets without clearing it
                        // first. The caller clears Targets beforehand.
                        if (role == null)
                        {
                                return;
                        }

                        // Random re-picking happens only for the three random target types whose
                        // select data has RandomSelectTarget set. Every other case draws one index
                        // and repeats that target count times.
                        bool randomType = targetType == ETargetSelect.All_Random || targetType == ETargetSelect.Self_Random || targetType == ETargetSelect.Enemy_Random;
                        bool randomSelect = false;
                        int count = 1;
                        if (battleSkill != null && battleSkill.CurValidTargetSelectData != null)
                        {
                                randomSelect = randomType && battleSkill.CurValidTargetSelectData.RandomSelectTarget;
                        }
                        else if (magicSkill != null && magicSkill.CurValidTargetSelectData != null)
                        {
                                randomSelect = randomType && magicSkill.CurValidTargetSelectData.RandomSelectTarget;
                        }

                        // count comes from the behaviour's GetMaxSelectCount and overrides the
                        // initial 1. The loops below add targets count times, so the same role can
                        // appear more than once.
                        count = role.CurrentBehaviourData.GetMaxSelectCount();
                        // A null or empty filter adds nothing, including for Self and All, which
                        // do not otherwise need the filter.
                        if (filterRole != null && filterRole.Count > 0)
                        {
                                // A charmed combatant swaps sides. The repeated condition is true
                                // for an uncharmed ally or a charmed non-ally. Example: a charmed
                                // ally counts as the enemy side, so Self_All gives it the
                                // current-wave enemies.
                                bool beCharmed = role.HaveRoleTag(ERoleTag.BeCharmed);
                                switch (targetType)
                                {
                                        // Adds the role itself count times. The filter is not
                                        // consulted, as long as it is not empty.
                                        case ETargetSelect.Self:
                                                for (int i = 0; i < count; i++)
                                                {
                                                        role.CurrentBehaviourData.Targets.Add(role);        
                                                }
                                                break;
                                        // Takes the role's own side (after the charm swap) in list
                                        // order, keeping members found in filterRole, and repeats
                                        // the sweep count times. Dead members are not excluded
                                        // here.
                                        case ETargetSelect.Self_All:
                                                if ((role.IsAlly && beCharmed == false) || (role.IsAlly == false && beCharmed == true))
                                                {
                                                        for (int i = 0; i < count; i++)
                                                        {
                                                                for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                                                {
                                                                        BattleRole alliy = BattleHelper.FightContent.Allies[j];
                                                                        if (filterRole.Contains(alliy))
                                                                        {
                                                                                role.CurrentBehaviourData.Targets.Add(alliy);                                               
                                                                        }
                                                                }
                                                        }
                                                }
                                                else
                                                {
                                                        for (int i = 0; i < count; i++)
                                                        {
                                                                for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                                                {
                                                                        BattleNpcRole enemy = BattleHelper.FightContent.CurWaveEnemies[j];
                                                                        if (filterRole.Contains(enemy))
                                                                        {
                                                                                role.CurrentBehaviourData.Targets.Add(enemy);                                               
                                                                        }
                                                                }
                                                        }        
                                                }
                                                break;
                                        // Mirror of Self_All for the opposite side. Example: count
                                        // 2 with two filtered enemies adds four targets, namely
                                        // each enemy twice.
                                        case ETargetSelect.Enemy_All:
                                                if ((role.IsAlly && beCharmed == false) || (role.IsAlly == false && beCharmed == true))
                                                {
                                                        for (int i = 0; i < count; i++)
                                                        {
                                                                for (int j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                                                {
                                                                        BattleNpcRole enemy = BattleHelper.FightContent.CurWaveEnemies[j];
                                                                        if (filterRole.Contains(enemy))
                                                                        {
                                                                                role.CurrentBehaviourData.Targets.Add(enemy);                                               
                                                                        }
                                                                }
                                                        }
                                                }
                                                else
                                                {
                                                        for (int i = 0; i < count; i++)
                                                        {
                                                                for (int j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                                                {
                                                                        BattleRole alliy = BattleHelper.FightContent.Allies[j];
                                                                        if (filterRole.Contains(alliy))
                                                                        {
                                                                                role.CurrentBehaviourData.Targets.Add(alliy);                                               
                                                                        }
                                                                }
                                                        }
                                                }
                                                break;
                                        // Both types share one body. Only Self_Random can enable
                                        // per-pick randomness, so Self_Single always repeats a
                                        // single random pick.
                                        case ETargetSelect.Self_Random:
                                        case ETargetSelect.Self_Single:
                                        {
                                                List<BattleRole> selfTargets = new List<BattleRole>();
                                                // The side test is made on each candidate's IsAlly.
                                                // When dead roles may be chosen, the filter is not
                                                // checked for death.
                                                if (canSelectDeathRole)
                                                {
                                                        if ((role.IsAlly && beCharmed == false) || (role.IsAlly == false && beCharmed == true))
                                                        {
                                                                selfTargets = filterRole.Where(o => o.IsAlly).ToList();
                                                        }
                                                        else
                                                        {
                                                                selfTargets = filterRole.Where(o => o.IsAlly == false).ToList();
                                                        }
                                                }
                                                else
                                                {
                                                        if ((role.IsAlly && beCharmed == false) || (role.IsAlly == false && beCharmed == true))
                                                        {
                                                                selfTargets = filterRole.Where(o => o.IsDeath == false && o.IsAlly).ToList();
                                                        }
                                                        else
                                                        {
                                                                selfTargets = filterRole.Where(o => o.IsDeath == false && o.IsAlly == false).ToList();
                                                        }
                                                }

                                                // Example: count 3 with two candidates. With
                                                // randomSelect on, three independent draws are made
                                                // and may repeat. With it off, one drawn candidate
                                                // is added three times.
                                                if (selfTargets != null && selfTargets.Count > 0)
                                                {
                                                        if (randomSelect)
                                                        {
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        int ranIndex = BattleHelper.RandomRange(0, selfTargets.Count);
                                                                        role.CurrentBehaviourData.Targets.Add(selfTargets[ranIndex]);
                                                                }
                                                        }
                                                        else
                                                        {
                                                                // Single-target mode draws once and adds that
                                                                // candidate count times.
                                                                int ranIndex = BattleHelper.RandomRange(0, selfTargets.Count);
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        role.CurrentBehaviourData.Targets.Add(selfTargets[ranIndex]);
                                                                }
                                                        }
                                                }
                                        }
                                                break;
                                        // Same as the self-side case but with the side inverted,
                                        // so Enemy_Single repeats one pick and Enemy_Random may
                                        // draw anew each time.
                                        case ETargetSelect.Enemy_Single:
                                        case ETargetSelect.Enemy_Random:
                                        {
                                                List<BattleRole> otherTargets = new List<BattleRole>();
                                                if (canSelectDeathRole)
                                                {
                                                        if ((role.IsAlly && beCharmed == false) || (role.IsAlly == false && beCharmed == true))
                                                        {
                                                                otherTargets = filterRole.Where(o => o.IsAlly == false).ToList();
                                                        }
                                                        else
                                                        {
                                                                otherTargets = filterRole.Where(o => o.IsAlly).ToList();
                                                        }
                                                }
                                                else
                                                {
                                                        if ((role.IsAlly && beCharmed == false) || (role.IsAlly == false && beCharmed == true))
                                                        {
                                                                otherTargets = filterRole.Where(o => o.IsDeath == false && o.IsAlly == false).ToList();
                                                        }
                                                        else
                                                        {
                                                                otherTargets = filterRole.Where(o => o.IsDeath == false && o.IsAlly).ToList();
                                                        }
                                                }

                                                if (otherTargets != null && otherTargets.Count > 0)
                                                {
                                                        if (randomSelect)
                                                        {
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        int ranIndex = BattleHelper.RandomRange(0, otherTargets.Count);
                                                                        role.CurrentBehaviourData.Targets.Add(otherTargets[ranIndex]);
                                                                }
                                                        }
                                                        else
                                                        {
                                                                int ranIndex = BattleHelper.RandomRange(0, otherTargets.Count);
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        role.CurrentBehaviourData.Targets.Add(otherTargets[ranIndex]);
                                                                }
        
                                                        }
                                                }
                                        }
                                                break;
                                        // Candidates from both sides, with the dead dropped unless
                                        // allowed. The draws follow the same randomSelect rule as
                                        // the single-side cases.
                                        case ETargetSelect.All_Random:
                                        {
                                                List<BattleRole> allTargets = new List<BattleRole>();
                                                if (canSelectDeathRole)
                                                {
                                                        allTargets.AddRange(filterRole);
                                                }
                                                else
                                                {
                                                        allTargets = filterRole.Where(o => o.IsDeath == false).ToList();
                                                }

                                                if (allTargets != null && allTargets.Count > 0)
                                                {
                                                        if (randomSelect)
                                                        {
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        int ranIndex = BattleHelper.RandomRange(0, allTargets.Count);
                                                                        role.CurrentBehaviourData.Targets.Add(allTargets[ranIndex]);
                                
                                                                }
                                                        }
                                                        else
                                                        {
                                                                int ranIndex = BattleHelper.RandomRange(0, allTargets.Count);
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        role.CurrentBehaviourData.Targets.Add(allTargets[ranIndex]);
                                
                                                                }
                                                        }
                                                }
                                        }
                                                break;
                                        // Candidates are the role's own side minus the role
                                        // itself. Death state and canSelectDeathRole are not
                                        // consulted in this case.
                                        case ETargetSelect.Ally_Single_ExceptSelf:
                                        {
                                                List<BattleRole> targets = new List<BattleRole>();
                                                if ((role.IsAlly && beCharmed == false) || (role.IsAlly == false && beCharmed == true))
                                                {
                                                        targets = filterRole.Where(o => o.IsAlly && o != role).ToList();
                                                }
                                                else
                                                {
                                                        targets = filterRole.Where(o => o.IsAlly == false && o != role).ToList();
                                                }

                                                if (targets != null && targets.Count > 0)
                                                {
                                                        int ranIndex;
                                                        if (randomSelect)
                                                        {
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        ranIndex = BattleHelper.RandomRange(0, targets.Count); 
                                                                        role.CurrentBehaviourData.Targets.Add(targets[ranIndex]);
                                                                }
                                                        }
                                                        else
                                                        {
                                                                ranIndex = BattleHelper.RandomRange(0, targets.Count); 
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        role.CurrentBehaviourData.Targets.Add(targets[ranIndex]);
                                                                }
                                                        }
                                                }
                                        }
                                                break;
                                        // Any filter member qualifies if alive or if dead roles
                                        // may be chosen, regardless of side.
                                        case ETargetSelect.All_Single:
                                                {
                                                        List<BattleRole> targets = new List<BattleRole>();
                                                        for (int i = 0; i < filterRole.Count; i++)
                                                        {
                                                                if (filterRole[i].IsDeath == false || canSelectDeathRole == true)
                                                                {
                                                                        targets.Add(filterRole[i]);
                                                                }
                                                        }

                                                        if (targets.Count > 0)
                                                        {
                                                                if (randomSelect)
                                                                {
                                                                        for (int i = 0; i < count; i++)
                                                                        {
                                                                                int ranIndex = BattleHelper.RandomRange(0, targets.Count);
                                                                                role.CurrentBehaviourData.Targets.Add(targets[ranIndex]);
                                                                        }
                                                                }
                                                                else
                                                                {
                                                                        int ranIndex = BattleHelper.RandomRange(0, targets.Count);
                                                                        for (int i = 0; i < count; i++)
                                                                        {
                                                                                role.CurrentBehaviourData.Targets.Add(targets[ranIndex]);
                                                                        }
                                                                }
                                                        }
                                                }

                                                break;
                                        // Same as All_Single but excludes the acting role from the
                                        // candidates.
                                        case ETargetSelect.All_Single_ExceptSelf:
                                        {
                                                List<BattleRole> targets = new List<BattleRole>();
                                                for (int i = 0; i < filterRole.Count; i++)
                                                {
                                                        if ((filterRole[i].IsDeath == false || canSelectDeathRole == true) && filterRole[i] != role)
                                                        {
                                                                targets.Add(filterRole[i]);
                                                        }
                                                }
                                                if (targets.Count > 0)
                                                {
                                                        if (randomSelect)
                                                        {
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        int ranIndex = BattleHelper.RandomRange(0, targets.Count);
                                                                        role.CurrentBehaviourData.Targets.Add(targets[ranIndex]);
                                                                }
                                                        }
                                                        else
                                                        {
                                                                int ranIndex = BattleHelper.RandomRange(0, targets.Count);
                                                                for (int i = 0; i < count; i++)
                                                                {
                                                                        role.CurrentBehaviourData.Targets.Add(targets[ranIndex]);
                                                                }
                                                        }
                                                }
                                        }
                                                break;
                                        // Walks all allies and then all current-wave enemies,
                                        // keeping filter members that are alive or allowed while
                                        // dead, and repeats the sweep count times.
                                        case ETargetSelect.All:
                                                List<BattleRole> roles = new List<BattleRole>();
                                                roles.AddRange(BattleHelper.FightContent.Allies);
                                                roles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                                                for (int i = 0; i < count; i++)
                                                {
                                                        for (int j = 0; j < roles.Count; j++)
                                                        {
                                                                BattleRole battleRole = roles[j];
                                                                if (filterRole.Contains(battleRole))
                                                                {
                                                                        if (battleRole.IsDeath == false || canSelectDeathRole == true)
                                                                        {
                                                                                role.CurrentBehaviourData.Targets.Add(battleRole);
                                                                        }
                                                                }
                                                        }
                                                }

                                                break;
                                        // targetId comes from the skill's select data, or else the
                                        // magic's. It stays 0 when neither has select data.
                                        case ETargetSelect.Fixed:
                                                int targetId = 0;
                                                if (battleSkill != null && battleSkill.CurValidTargetSelectData != null)
                                                {
                                                        targetId = battleSkill.CurValidTargetSelectData.TargetId;
                                                }
                                                else if (magicSkill != null && magicSkill.CurValidTargetSelectData != null)
                                                {
                                                        targetId = magicSkill.CurValidTargetSelectData.TargetId;
                                                }
                                                for (int i = 0; i < count; i++)
                                                {
                                                        for (int j = 0; j < filterRole.Count; j++)
                                                        {
                                                                BattleRole battleRole = filterRole[j];
                                                                // Matches on Data.ConfigId. The break stops at the
                                                                // first eligible match in each repetition, so count
                                                                // repetitions add that same role count times.
                                                                if (battleRole.Data.ConfigId == targetId)
                                                                {
                                                                        if (battleRole.IsDeath == false || canSelectDeathRole == true)
                                                                        {
                                                                                role.CurrentBehaviourData.Targets.Add(battleRole);
                                                                                break;
                                                                        }
                                                                }
                                                        }
                                                }
                                                break;
                                }
                        }
                }
        }
}
