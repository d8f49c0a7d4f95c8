using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.OdinInspector;
using Debug = UnityEngine.Debug;

namespace MOD
{
    /// <summary>
    /// Buff option that makes one or more units act at once. For each unit it takes a snapshot of
    /// that unit's pending plan. It then picks a battle skill or a magic, from the AI, the
    /// configured ids, the last-used record or the unarmed fallback, and checks the show and cost
    /// conditions. It chooses targets, runs the action, and finally rebuilds the unit's plan from
    /// the snapshot.
    /// </summary>
    [LabelText("战斗中触发技能效果")]
    public class Buff_TriggerBattleActionEffect : BaseBuffOption
    {
        /// <summary>
        /// When true, OnAction ignores TargetType and TargetAddData and acts only with the unit
        /// passed as paramArgs[0]. If no such unit is passed, nothing happens.
        /// </summary>
        [LabelText("触发召唤目标效果（需要和召唤物增加时的触发节点使用）")]
        public bool IsAfferentTarget;
        /// <summary>
        /// The editor hides this when another source flag is set. At run time the four source flags
        /// are tested as an else-if chain, so if several are set the order is battle skill, then
        /// monster skill, then magic, then last record.
        /// </summary>
        [LabelText("触发角色技能效果")][ShowIf("@TriggerMonsterSkillEffect == false && TriggerMagicEffect == false && UseLastRecord == false")]
        public bool TriggerBattleSkillEffect;
        /// <summary>
        /// Looked up first among the acting unit's own non-monster skills. If the unit lacks the
        /// skill, a fresh instance is built from the character skill table.
        /// </summary>
        [LabelText("角色技能id")][ShowIf("@TriggerBattleSkillEffect == true")][ValueDropdown("@MODHelper.EditorRoleSkillIdList")]
        public int BattleSkillId;
        /// <summary>
        /// Same lookup as the role skill, but it matches only skills flagged as monster skills and
        /// falls back to the monster skill table.
        /// </summary>
        [LabelText("触发怪物技能效果")][ShowIf("@TriggerBattleSkillEffect == false && TriggerMagicEffect == false && UseLastRecord == false")]
        public bool TriggerMonsterSkillEffect;
        /// <summary>
        /// Matched against BattleSkillData.Id together with IsMonsterSkill == true, so a role skill
        /// with the same id is never picked here.
        /// </summary>
        [LabelText("怪物技能id")][ShowIf("@TriggerMonsterSkillEffect == true")][ValueDropdown("@MODHelper.EditorMonsterSkillIdList")]
        public int MonsterSkillId;
        /// <summary>
        /// Magic is looked up in the unit's MagicSkills by MagicSkillId, or installed from the
        /// magic table when the unit has none. Unlike skills, magic must also pass cost, use-limit
        /// and target-pool checks.
        /// </summary>
        [LabelText("触发法术效果")][ShowIf("@TriggerMonsterSkillEffect == false && TriggerBattleSkillEffect == false && UseLastRecord == false")]
        public bool TriggerMagicEffect;
        /// <summary>
        /// Only read when TriggerMagicEffect is the first source flag set in the chain.
        /// </summary>
        [LabelText("法术id")][ShowIf("@TriggerMagicEffect == true")][ValueDropdown("@MODHelper.EditorMagicIdList")]
        public int MagicSkillId;
        /// <summary>
        /// Used in two places. It supplies the unarmed skill when no configured source resolves to
        /// anything. It also performs a random unarmed attack when the chosen skill or magic fails
        /// its conditions. The unit must already own the unarmed skill
        /// (GameConstants.HAND_ATTACK_ID, non-monster).
        /// </summary>
        [LabelText("无任何可用技能时触发保底徒手攻击效果")]
        public bool TriggerHandAttackSkill;
        /// <summary>
        /// When set and the unit has an AI, the AI plans first. The configured source is used only
        /// if that plan has no targets or has neither a skill nor a magic equipped.
        /// </summary>
        [LabelText("优先触发AI配置技能")]
        public bool AIActionSelectFirst;
        /// <summary>
        /// Fires the unit's ActionEnd buffs after a configured action has run with targets. The AI
        /// path and the unarmed fallback attack do not fire them.
        /// </summary>
        [LabelText("触发行动结束buff效果")]
        public bool IsTriggerActionEnd;
        /// <summary>
        /// Reuses LastSkillRecord. Its battle skill wins over its magic when both are present. If
        /// the record is null or empty, the unarmed fallback or the snapshot restore takes over.
        /// </summary>
        [LabelText("使用上回合用过的技能")][ShowIf("@TriggerMonsterSkillEffect == false && TriggerMagicEffect == false && TriggerBattleSkillEffect == false")]
        public bool UseLastRecord;
        /// <summary>
        /// When true, the targets are copied from LastSkillRecord.Targets instead of being chosen
        /// by _UpdateFinalTargets. If the record is null, the target list stays empty and the
        /// action does not run.
        /// </summary>
        [LabelText("使用上回合战斗技能的目标")][ShowIf("@UseLastRecord == true")]
        public bool UseLastActionTargets;
        /// <summary>
        /// Written onto CurrentBehaviourData only in the configured-magic branch. The AI path and
        /// skill paths leave that flag as it was.
        /// </summary>
        [LabelText("法术无消耗释放")][ShowIf("@TriggerMagicEffect == true || UseLastRecord == true")]
        public bool MagicNoCost;
        /// <summary>
        /// Registers a skip-dice record under the skill's or magic's SourceKey before the action
        /// runs and removes it afterwards. Each path that adds the record also removes it, whether
        /// or not the action ran.
        /// </summary>
        [LabelText("不检定直接触发效果")]
        public bool IgnoreDiceCheck;
        /// <summary>
        /// Follow-up options run in list order with the same buff and paramArgs, and with the
        /// acting unit as their target. They run only after a configured action actually ran with
        /// at least one target.
        /// </summary>
        [LabelText("成功触发效果后的处理")]
        public List<BaseBuffOption> Opts = new List<BaseBuffOption>();
        /// <summary>
        /// Zero or less means no cap. A positive value caps the behaviour's own maximum; for
        /// example a maximum of 3 with MaxTargetCount 2 gives 2 picks.
        /// </summary>
        [LabelText("最大目标选取数量限制")]
        public int MaxTargetCount = 0;
        /// <summary>
        /// Passed with TargetAddData to the inherited GetTargets to find the acting units when
        /// IsAfferentTarget is false.
        /// </summary>
        [LabelText("生效目标")][ShowIf("@!IsAfferentTarget")]
        public EBuffOptionTargetType TargetType;
        [LabelText("目标类型额外配置")]
        public BuffTargetAdditionalData TargetAddData = new BuffTargetAdditionalData();
        
        /// <summary>
        /// Acts for every unit in the target list in order, awaiting each unit's whole action
        /// before the next. Every unit that gets past the early checks reaches RestoreBehaviour, so
        /// its earlier plan is rebuilt even when nothing was cast.
        /// </summary>
        public override async Task OnAction(BuffData buff, Game.BattleRole target, object[] paramArgs = null)
        {
            List<Game.BattleRole> targets = new List<Game.BattleRole>();

            if (IsAfferentTarget == false)
            {
                // The acting units come from the inherited selection with this option's TargetType
                // and TargetAddData.
                targets = GetTargets(buff, target, TargetType, TargetAddData);
            }
            else
            {
                // A missing, empty or non-BattleRole argument leaves the list empty, so no unit
                // acts.
                if (paramArgs != null && paramArgs.Length > 0)
                {
                    if (paramArgs[0] is Game.BattleRole role)
                    {
                        if (role != null)
                        {
                            targets.Add(role);
                        }
                    }
                }
            }

            for (int i = 0; i < targets.Count; i++)
            {
                Game.BattleRole finalTarget = targets[i];
                // This returns rather than continues, so a battle that ended or a null unit stops
                // all units after it as well.
                if (BattleHelper.IsInBattle == false || finalTarget == null || finalTarget.Data == null)
                {
                    return;
                }
                // A unit that cannot act is skipped before its plan is snapshotted, so its plan is
                // left untouched.
                if (finalTarget.IsUnableAct)
                {
                    continue;
                }

                // The snapshot is taken only for an unfinished plan that holds a skill or a magic.
                // The triggered action overwrites CurrentBehaviourData, and these copies let the
                // restore step equip the same skill, magic and targets again.
                BattleActiveBehaviorData oldBehaviourData = null;
                Game.SkillData.BattleSkillData oldBattleSkillData = null;
                Game.SkillData.MagicSkillData oldMagicData = null;
                if (finalTarget.CurrentBehaviourData != null && finalTarget.CurrentBehaviourData.ActionFinish == false)
                {
                    if (finalTarget.CurrentBehaviourData.BattleSkillData != null || finalTarget.CurrentBehaviourData.MagicData != null)
                    {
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
                
                // Exactly one of these ends true. AI-first with an AI sets one of them according
                // to the plan's result, and every other case uses the configured source.
                bool useConfigSkill = false;
                bool useAIConfig = false;
                if (AIActionSelectFirst == true && finalTarget.Data.AI != null)
                {
                    // The AI's choice is read back from CurrentBehaviourData right after this
                    // call. A plan counts as usable only with a positive TargetCount and an
                    // equipped skill or magic.
                    await finalTarget.Data.AI.EnterAction(finalTarget, true);
                    if (finalTarget.CurrentBehaviourData.TargetCount > 0 &&
                        (finalTarget.CurrentBehaviourData.BattleSkillData != null ||
                         finalTarget.CurrentBehaviourData.MagicData != null))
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

                // Configured path: resolve a skill or magic, check its conditions, build targets,
                // run, and otherwise fall back to a random unarmed attack.
                if (useConfigSkill == true)
                {
                    Game.SkillData.BattleSkillData skillData = null;
                    Game.SkillData.MagicSkillData magicData = null;
                    if (TriggerBattleSkillEffect == true)
                    {
                        // The unit's own instance is preferred. Only when it is missing is a new
                        // one installed from the character table row and bound to the unit through
                        // Role.
                        skillData =
                            finalTarget.Data.BattleSkills.Find(o => o.Id == BattleSkillId && o.IsMonsterSkill == false);
                        if (skillData == null)
                        {
                            skillData = new Game.SkillData.BattleSkillData();
                            BattleSkillTableData buttleSkillData = Singleton<ResManager>.Instance
                                .CharacterBattleSkillData.Find(o => o.Id == BattleSkillId);
                            skillData.Install(buttleSkillData);
                            skillData.Role = finalTarget;
                        }
                    }
                    else if (TriggerMonsterSkillEffect == true)
                    {
                        // Same pattern as the role skill, but filtered to monster skills and
                        // backed by the monster skill table.
                        skillData =
                            finalTarget.Data.BattleSkills.Find(o => o.Id == MonsterSkillId && o.IsMonsterSkill == true);
                        if (skillData == null)
                        {
                            skillData = new Game.SkillData.BattleSkillData();
                            BattleSkillTableData buttleSkillData = Singleton<ResManager>.Instance
                                .MonsterBattleSkillData.Find(o => o.Id == MonsterSkillId);
                            skillData.Install(buttleSkillData);
                            skillData.Role = finalTarget;
                        }
                    }
                    else if (TriggerMagicEffect == true)
                    {
                        // Newly installed magic gets no Role assignment here; its target data is
                        // refreshed later with the acting unit passed in.
                        magicData = finalTarget.Data.MagicSkills.Find(o => o.Id == MagicSkillId);
                        if (magicData == null)
                        {
                            magicData = new Game.SkillData.MagicSkillData();
                            MagicData data = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == MagicSkillId);
                            magicData.Install(data);
                        }
                    }
                    else if (UseLastRecord == true)
                    {
                        // The record is used as stored, without copying, so later equip calls act
                        // on the recorded instance itself.
                        if (finalTarget.LastSkillRecord != null)
                        {
                            if (finalTarget.LastSkillRecord.BattleSkillData != null)
                            {
                                skillData = finalTarget.LastSkillRecord.BattleSkillData;
                            }
                            else if (finalTarget.LastSkillRecord.MagicData != null)
                            {
                                magicData = finalTarget.LastSkillRecord.MagicData;
                            }
                        }
                    }

                    // With nothing to cast, the unarmed attack is the only fallback; if the unit
                    // lacks it too, this unit skips to restoring its plan and later targets still act.
                    if (skillData == null && magicData == null)
                    {
                        // The unarmed skill found here then goes through the same show-check path
                        // as any configured skill.
                        if (TriggerHandAttackSkill == true)
                        {
                            skillData = finalTarget.Data.BattleSkills.Find(o =>
                                o.Id == GameConstants.HAND_ATTACK_ID && o.IsMonsterSkill == false);
                            if (skillData == null)
                            {
                                goto RestoreBehaviour;
                            }
                        }
                        else
                        {
                            goto RestoreBehaviour;
                        }
                    }

                    // The default target pool is every ally plus the current wave's enemies. It is
                    // replaced only when a filter check yields roles.
                    bool finalTriggerSatisfy = false;
                    List<Game.BattleRole> resultRole = new List<Game.BattleRole>();
                    resultRole.AddRange(BattleHelper.FightContent.Allies);
                    resultRole.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                    List<Game.BattleRole> finalFilterRole = new List<Game.BattleRole>();
                    
                    // Show-check rule for skills. With AnyCheckReach false, every check must pass,
                    // and a null list also counts as passing. With AnyCheckReach true, at least
                    // one must pass, so a null or empty list fails. For example, with three checks
                    // and one passing, the trigger succeeds only when AnyCheckReach is true.
                    if (skillData != null)
                    {
                        bool filterSatisfy = true;
                        bool haveReachCheck = false;
                        if (skillData.Config.ShowCheck != null)
                        {
                            for (int listIndex = 0; listIndex < skillData.Config.ShowCheck.Count; listIndex++)
                            {
                                if (skillData.Config.ShowCheck[listIndex].IsReach(finalTarget))
                                {
                                    // A passing role-filter check adds its FilterResult to the
                                    // pool. Several such checks simply append, so a role can
                                    // appear more than once.
                                    if (skillData.Config.ShowCheck[listIndex] is BattleSkillEvent.FilterCheck)
                                    {
                                        BattleSkillEvent.FilterCheck filterCheck =
                                            skillData.Config.ShowCheck[listIndex] as BattleSkillEvent.FilterCheck;

                                        if (filterCheck.FilterType ==
                                            BattleSkillEvent.FilterCheck.EFilterType.RoleFilter)
                                        {
                                            if (filterCheck.RoleFilter != null)
                                            {
                                                finalFilterRole.AddRange(filterCheck.RoleFilter.FilterResult);
                                            }
                                        }
                                    }

                                    haveReachCheck = true;
                                }
                                else
                                {
                                    if (skillData.Config.AnyCheckReach == false)
                                    {
                                        filterSatisfy = false;
                                    }
                                }
                            }
                        }

                        if (skillData.Config.AnyCheckReach == true || filterSatisfy == true)
                        {
                            if (skillData.Config.AnyCheckReach == false || haveReachCheck == true)
                            {
                                finalTriggerSatisfy = true;
                            }
                        }
                        // The pool is narrowed only when the filters produced someone; otherwise
                        // the whole field stays in play.
                        if (finalFilterRole.Count > 0)
                        {
                            resultRole.Clear();
                            resultRole.AddRange(finalFilterRole);
                        }
                    }
                    else
                    {
                        if (magicData != null)
                        {
                            // The target-select data is refreshed for the acting unit before any
                            // check, because CurValidTargetSelectData is read later to pick the
                            // targeting type.
                            magicData.UpdateValidTargetSelectData(finalTarget);
                            bool haveReachCheck = false;
                            // Show-check rule for magic. A missing or empty list passes. Otherwise
                            // it passes when all checks pass, or when AnyCheckReach is true and at
                            // least one passes. With AnyCheckReach false, the first failure ends
                            // the loop, since the result can no longer pass.
                            if (magicData.Config != null && magicData.Config.ShowCheckList != null && magicData.Config.ShowCheckList.Count > 0)
                            {
                                bool allReach = true;
                                for (int listIndex = 0; listIndex < magicData.Config.ShowCheckList.Count; listIndex++)
                                {
                                    if (magicData.Config.ShowCheckList[listIndex].IsReach(finalTarget) == false)
                                    {
                                        allReach = false;
                                        if (magicData.Config.AnyCheckReach == false)
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        haveReachCheck = true;
                                    }
                                }
                                
                                if (allReach == true || (magicData.Config.AnyCheckReach == true && haveReachCheck == true))
                                {
                                    finalTriggerSatisfy = true;
                                }
                            }
                            else
                            {
                                finalTriggerSatisfy = true;
                            }
                            
                            if (finalTriggerSatisfy == true)
                            {
                                // This returns the cost and limit-check result together with a
                                // candidate pool. The pool is either the full field or the roles
                                // from passing role-filter checks.
                                bool checkSatisfy = _CheckMagicDataSatisfy(magicData, finalTarget, out List<Game.BattleRole> filterResult);
                                // With a target-select filter, only roles in both the pool and
                                // TargetSelectCheckFilterRole are kept. If that check list is
                                // empty, nothing is kept and the magic fails below.
                                if (magicData.HaveTargetSelectFilter)
                                {
                                    if (magicData.TargetSelectCheckFilterRole.Count > 0)
                                    {
                                        for (int k = 0; k < filterResult.Count; k++)
                                        {
                                            Game.BattleRole role = filterResult[k];
                                            if (magicData.TargetSelectCheckFilterRole.Contains(role))
                                            {
                                                finalFilterRole.Add(role);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    finalFilterRole.AddRange(filterResult);
                                }
                                // Only magic usable in all contexts or in battle may be triggered
                                // here.
                                bool limitCanUse = magicData.Config.UseLimit == ItemInfoData.EUseLimit.All ||
                                                   magicData.Config.UseLimit == ItemInfoData.EUseLimit.Battle;
                                // The magic proceeds only if costs and checks pass, the use limit
                                // allows battle, and at least one candidate target remains.
                                finalTriggerSatisfy = checkSatisfy && limitCanUse && finalFilterRole.Count > 0;
                                if (finalFilterRole.Count > 0)
                                {
                                    resultRole.Clear();
                                    resultRole.AddRange(finalFilterRole);
                                }
                            }
                        }
                    }

                    // From here the chosen skill or magic is equipped on the live plan, its
                    // targets are rebuilt and it runs. Failing this gate leads to the unarmed
                    // fallback.
                    if (finalTriggerSatisfy == true)
                    {
                        ETargetSelect targetSelectType = ETargetSelect.None;
                        bool canChooseDeathRole = false;
                        List<Game.BattleRole> finalFilter = new List<Game.BattleRole>();
                        string sourceKey = "";
                        if (skillData != null)
                        {
                            // The skip-dice record is keyed by SourceKey, so the same key is used
                            // for removal after the run.
                            if (IgnoreDiceCheck)
                            {
                                sourceKey = skillData.SourceKey;
                                finalTarget.AddBattleSkillSkipDiceRecord(sourceKey, skillData.Id, false, skillData.IsMonsterSkill);
                            }
                            //释放角色技能
                            //更新释放意图的技能目前依靠的还是释放时候的装备方法
                            await finalTarget.CurrentBehaviourData.UnEquipMagic();
                            // ActionType is set from the skill's config before equipping, and the
                            // magic slot is emptied first so the plan holds only this skill.
                            finalTarget.CurrentBehaviourData.ActionType = skillData.Config.ActionType;
                            await finalTarget.CurrentBehaviourData.EquipSkill(skillData);
                            // The refresh uses the acting unit, so TargetType and
                            // CanChooseDeathRole reflect that unit's current state.
                            skillData.UpdateValidTargetSelectData(finalTarget);
                            TargetSelectData tartgetSelectData = skillData.CurValidTargetSelectData;
                            targetSelectType = tartgetSelectData.TargetType;
                            canChooseDeathRole = tartgetSelectData.CanChooseDeathRole;
                            // The skill's own target filter keeps only pool roles it lists. An
                            // active filter with an empty list leaves no candidates, so no targets
                            // are picked and the action does not run.
                            if (skillData.HaveTargetSelectFilter)
                            {
                                if (skillData.TargetSelectCheckFilterRole.Count > 0)
                                {
                                    for (int k = 0; k < resultRole.Count; k++)
                                    {
                                        Game.BattleRole role = resultRole[k];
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

                            finalTarget.CurrentBehaviourData.TargetSelectType = targetSelectType;
                        }
                        else
                        {
                            //释放法术
                            finalFilter.AddRange(resultRole);
                            // Without valid select data the type stays None. None matches no case
                            // in _UpdateFinalTargets, so no targets are added and the magic does
                            // not run.
                            if (magicData.CurValidTargetSelectData != null)
                            {
                                targetSelectType = magicData.CurValidTargetSelectData.TargetType;
                                canChooseDeathRole = magicData.CurValidTargetSelectData.CanChooseDeathRole;
                            }

                            if (IgnoreDiceCheck)
                            {
                                sourceKey = magicData.SourceKey;
                                finalTarget.AddBattleSkillSkipDiceRecord(sourceKey, magicData.Id, true, false);
                            }
                            
                            // The skill slot is emptied before equipping the magic, mirroring the
                            // skill branch, so only one of the two is held.
                            await finalTarget.CurrentBehaviourData.UnEquipSkill();
                            await finalTarget.CurrentBehaviourData.EquipMagic(magicData);
                            
                            //更新释放意图的技能目前依靠的还是释放时候的装备方法
                            finalTarget.CurrentBehaviourData.ActionType = EBattleActionType.Magic;
                            finalTarget.CurrentBehaviourData.TargetSelectType = targetSelectType;
                            finalTarget.CurrentBehaviourData.MagicNoCost = MagicNoCost;
                        }
                        
                        // Cleared so targets left from the snapshot or an AI plan do not mix with
                        // the new ones. _UpdateFinalTargets only appends.
                        finalTarget.CurrentBehaviourData.Targets.Clear();
                        //调用上回合技能目标
                        if (UseLastActionTargets)
                        {
                            if (finalTarget.LastSkillRecord != null)
                            {
                                // Recorded targets are copied as they are, with no check for
                                // death, side or the filter pool.
                                finalTarget.CurrentBehaviourData.Targets.AddRange(finalTarget.LastSkillRecord.Targets);
                            }
                        }
                        else
                        {
                            // The targeting type, the death allowance and the filtered pool decide
                            // who is added, up to the behaviour's maximum capped by
                            // MaxTargetCount.
                            _UpdateFinalTargets(finalTarget, targetSelectType, skillData, magicData, canChooseDeathRole, finalFilter);
                        }

                        // The action runs only if targeting found someone; otherwise the skip-dice
                        // record is still removed, and follow-up options do not fire.
                        if (finalTarget.CurrentBehaviourData.TargetCount > 0)
                        {
                            // Order matters here: run the action, fire ActionEnd buffs, drop the
                            // skip-dice record, then run the follow-up options. The options
                            // therefore run without the skip record in place.
                            await finalTarget.CurrentBehaviourData.Run();
                            if (IsTriggerActionEnd == true)
                            {
                                await finalTarget.TriggerBuffs(EBuffTriggerType.ActionEnd);
                            }

                            if (IgnoreDiceCheck == true)
                            {
                                finalTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);
                            }
                            
                            if (Opts != null && Opts.Count > 0)
                            {
                                for (int optionIndex = 0; optionIndex < Opts.Count; optionIndex++)
                                {
                                    await Opts[optionIndex].OnAction(buff, finalTarget, paramArgs);
                                }
                            }
                        }
                        else if (IgnoreDiceCheck == true)
                        {
                            finalTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);
                        }
                    }
                    else
                    {
                        // Fallback when the skill or magic failed its conditions. It picks one
                        // random unit from the acting unit's own side list: Allies when IsAlly,
                        // else CurWaveEnemies. The pick excludes the acting unit itself and dead
                        // units, and keeps only units that pass CheckCanBeSelectedAsTarget.
                        if (TriggerHandAttackSkill == true)
                        {
                            skillData = finalTarget.Data.BattleSkills.Find(o =>
                                o.Id == GameConstants.HAND_ATTACK_ID && o.IsMonsterSkill == false);
                            if (skillData != null)
                            {
                                Game.BattleRole atkTarget = null;
                                if (finalTarget.IsAlly == true)
                                {
                                    List<Game.BattleRole> list = BattleHelper.FightContent.Allies.Where(o =>
                                            o.IsDeath == false && o != finalTarget && o.CheckCanBeSelectedAsTarget(finalTarget))
                                        .ToList();
                                    if (list.Count > 0)
                                    {
                                        int random = BattleHelper.RandomRange(0, list.Count);
                                        atkTarget = list[random];
                                    }
                                }
                                else
                                {
                                    List<Game.BattleNpcRole> list = BattleHelper.FightContent.CurWaveEnemies.Where(o =>
                                            o.IsDeath == false && o != finalTarget && o.CheckCanBeSelectedAsTarget(finalTarget)).ToList();
                                    if (list.Count > 0)
                                    {
                                        int random = BattleHelper.RandomRange(0, list.Count);
                                        atkTarget = list[random];
                                    }
                                }
                                
                                // With no eligible unit nothing runs, and the snapshot restore
                                // follows.
                                if (atkTarget != null)
                                {
                                    string sourceKey = skillData.SourceKey;
                                    if (IgnoreDiceCheck == true)
                                    {
                                        finalTarget.AddBattleSkillSkipDiceRecord(sourceKey, skillData.Id, false,
                                            skillData.IsMonsterSkill);
                                    }
                                    
                                    // The whole plan is cleared rather than only one slot. The
                                    // unarmed skill then becomes the only equipped action, with
                                    // exactly one target.
                                    await finalTarget.CurrentBehaviourData.Clear();
                                    await finalTarget.CurrentBehaviourData.EquipSkill(skillData);
                                    skillData.UpdateValidTargetSelectData(finalTarget);
                                    TargetSelectData tartgetSelectData = skillData.CurValidTargetSelectData;
                                    finalTarget.CurrentBehaviourData.TargetSelectType = tartgetSelectData.TargetType;
                                    finalTarget.CurrentBehaviourData.ActionType = skillData.Config.ActionType;
                                    finalTarget.CurrentBehaviourData.Targets.Add(atkTarget);
                                    // This fallback attack fires no ActionEnd buffs and runs no
                                    // follow-up options.
                                    await finalTarget.CurrentBehaviourData.Run();
                                    
                                    if (IgnoreDiceCheck == true)
                                    {
                                        finalTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);
                                    }
                                }

                                atkTarget = null;
                            }
                        }
                    }

                    skillData = null;
                    magicData = null;
                }
                else
                {
                    // AI path: the plan the AI built is run as it is, with no show, cost or target
                    // checks of its own. Only the skip-dice record is added around it.
                    if (useAIConfig == true)
                    {
                        string sourceKey = "";
                        //AI的结果，避免脱战被强行更改，填充到技能或者法术里面
                        if (finalTarget.CurrentBehaviourData.BattleSkillData != null)
                        {
                            Game.SkillData.BattleSkillData data = finalTarget.CurrentBehaviourData.BattleSkillData;
                            if (IgnoreDiceCheck)
                            {
                                sourceKey = data.SourceKey;
                                finalTarget.AddBattleSkillSkipDiceRecord(sourceKey, data.Id, false, data.IsMonsterSkill);
                            }
                        }
                        else if (finalTarget.CurrentBehaviourData.MagicData != null)
                        {
                            Game.SkillData.MagicSkillData data = finalTarget.CurrentBehaviourData.MagicData;
                            if (IgnoreDiceCheck)
                            {
                                sourceKey = data.SourceKey;
                                finalTarget.AddBattleSkillSkipDiceRecord(sourceKey, data.Id, true, false);
                            }
                        }
                        
                        // When the plan holds neither skill nor magic, sourceKey stays empty, and
                        // that empty key is what gets removed afterwards.
                        await finalTarget.CurrentBehaviourData.Run();
                        
                        if (IgnoreDiceCheck)
                        {
                            finalTarget.RemoveBattleSkillSkipDiceRecord(sourceKey);
                        }
                    }
                }

                // Every unit that reached the action stage ends here, including the jumps from the
                // no-source case. The live plan is cleared, then rebuilt from a fresh copy of the
                // snapshot when one exists, and left empty otherwise.
                RestoreBehaviour:
                await finalTarget.CurrentBehaviourData.Clear();
                if (oldBehaviourData != null)
                {
                    // Copying again keeps the stored snapshot separate from the object that is
                    // equipped and mutated below.
                    finalTarget.CurrentBehaviourData = BattleHelper.CopyBattleBehaviorData(oldBehaviourData);
                    if (oldBattleSkillData != null)
                    {
                        await finalTarget.CurrentBehaviourData.EquipSkill(oldBattleSkillData);
                    }

                    if (oldMagicData != null)
                    {
                        await finalTarget.CurrentBehaviourData.EquipMagic(oldMagicData);
                    }
                    // Targets are added back after the skill and magic are equipped, restoring the
                    // pre-trigger plan in full.
                    finalTarget.CurrentBehaviourData.Targets.AddRange(oldBehaviourData.Targets);
                }
                // The battle panel's skill icons and action order are refreshed only while it is
                // open and in a show type other than None or ActionPerform.
                if (BattleHelper.IsInBattle && PrefabSingleton<UIBattlePanel>.Instance.IsOpen &&
                    PrefabSingleton<UIBattlePanel>.Instance.ShowType != UIBattlePanel.EShowType.None &&
                    PrefabSingleton<UIBattlePanel>.Instance.ShowType != UIBattlePanel.EShowType.ActionPerform)
                {
                    await PrefabSingleton<UIBattlePanel>.Instance.UpdateSkillIconAndActionOrder();
                }

                oldBehaviourData = null;
                oldBattleSkillData = null;
                oldMagicData = null;
                oldBehaviourData = null;
                oldBattleSkillData = null;
                oldMagicData = null;
            }
        }

        /// <summary>
        /// Cost check first, then the limit checks. A null CheckList passes with the full field as
        /// the pool. With AnyLimitCheckReach false, the first failing check returns false. With it
        /// true, at least one must pass, so an empty non-null list fails. The out pool is filled
        /// before any early return, so callers always get a list.
        /// </summary>
        private bool _CheckMagicDataSatisfy(Game.SkillData.MagicSkillData data, Game.BattleRole role, out List<Game.BattleRole> filterResult)
        {
            filterResult = new List<Game.BattleRole>();
            filterResult.AddRange(BattleHelper.FightContent.Allies);
            filterResult.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            List<Game.BattleRole> filterRole = new List<Game.BattleRole>();

            // A null magic returns false, with the out pool holding the full field.
            if (data == null)
            {
                return false;
            }

            if (_CheckCostSatisfy(data, role) == false)
            {
                return false;
            }
            
            bool haveReachCheck = false;
            if (data.Config.CheckList != null)
            {
                for (int i = 0; i < data.Config.CheckList.Count; i++)
                {
                    if (data.Config.CheckList[i].IsReach(role) == true)
                    {
                        // Only role-filter checks add to the pool. Other passing checks only count
                        // toward the any-reach rule.
                        if (data.Config.CheckList[i] is BattleSkillEvent.FilterCheck)
                        {
                            BattleSkillEvent.FilterCheck filterCheck =
                                data.Config.CheckList[i] as BattleSkillEvent.FilterCheck;
                            if (filterCheck.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter)
                            {
                                if (filterCheck.RoleFilter != null)
                                {
                                    filterRole.AddRange(filterCheck.RoleFilter.FilterResult);
                                }
                            }
                        }
                        haveReachCheck = true;
                    }
                    else
                    {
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

            if (data.Config.AnyLimitCheckReach && haveReachCheck == false)
            {
                return false;
            }

            // The default pool is replaced only when some filter check produced roles.
            if (filterRole.Count > 0)
            {
                filterResult.Clear();
                filterResult.AddRange(filterRole);
            }

            return true;
        }

        /// <summary>
        /// Every cost entry must be affordable, and the first unaffordable one returns false. A
        /// null or empty cost list always passes.
        /// </summary>
        private bool _CheckCostSatisfy(Game.SkillData.MagicSkillData data, Game.BattleRole role)
        {
            if (data == null)
            {
                return false;
            }

            if (data.Config.Costs != null && data.Config.Costs.Count > 0)
            {
                for (int i = 0; i < data.Config.Costs.Count; i++)
                {
                    MagicCostData origin = data.Config.Costs[i];
                    // The entry is cloned because the cost-type switch below rewrites its
                    // attribute. Editing the config entry itself would change later casts.
                    MagicCostData cost = GameHelper.Clone(origin);
                    DiceValueData dice = new DiceValueData();
                    // The dice is built from the entry's Count.
                    dice.FreshDiceValue(cost.Count);
                    // The cost is checked at the dice maximum, as the magic panel checks it, so a
                    // unit counts as able to cast only if it can pay the largest roll.
                    int costValue = dice.GetValue(true);
                    bool findSatisfy = false;

                    //类型转换
                    if (BuffHelper.HaveSwitchCostType(role, ESwitchCostType.Magic))
                    {
                        SwitchCostTypesData.SwitchCostTypesRecord record =
                            role.Data.SwitchCostData.Records.Find(o => o.Type == ESwitchCostType.Magic);
                        if (record != null && record.TargetAttr != null && record.OriginAttr != null)
                        {
                            if (cost.DataType == ERoleDataChangeType.Attr &&
                                record.TargetAttr.Attr != EHeroAttribute.None)
                            {
                                if (cost.Attribute == record.OriginAttr.Attr)
                                {
                                    // The int cast truncates: a cost of 10 with Ratio 1.5 becomes
                                    // 15, and with Ratio 0.25 it becomes 2.
                                    costValue = (int)(costValue * record.Ratio);
                                    cost.Attribute = record.TargetAttr.Attr;
                                }
                            }
                            else if (cost.DataType == ERoleDataChangeType.Extra &&
                                     record.TargetAttr.ExtrAttr != ERoleExtraAttribute.None)
                            {
                                if (cost.ExtraAttr == record.OriginAttr.ExtrAttr)
                                {
                                    costValue = (int)(costValue * record.Ratio);
                                    cost.ExtraAttr = record.TargetAttr.ExtrAttr;
                                }
                            }
                        }
                    }

                    switch (cost.DataType)
                    {
                        case ERoleDataChangeType.Extra:
                        {
                            ERoleExtraAttribute extraType = cost.ExtraAttr;
                            int numInRole = role.Data.GetRoleExtraAttrValue(cost.ExtraAttr);
                            findSatisfy = numInRole >= costValue;
                            // A CurrentMp shortfall can be covered by CurrentSan at three per
                            // missing point, unless San is fixed. For example, a cost of 10 with 6
                            // MP gives a shortfall of 4, so at least 12 San is needed to pass.
                            if (extraType == ERoleExtraAttribute.CurrentMp && findSatisfy == false)
                            {
                                if (role.Data.San.IsFixedValue)
                                {
                                    findSatisfy = false;
                                }
                                else
                                {
                                    int lack = costValue - numInRole;
                                    int needSan = lack * 3;
                                    findSatisfy =
                                        role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) >= needSan;
                                }
                            }

                            break;
                        }
                        case ERoleDataChangeType.Attr:
                            // Attribute and skill costs pass when the unit's value is at least the
                            // scaled cost, so equality is enough.
                            findSatisfy = role.Data.GetAttributeValue(cost.Attribute) >= costValue;
                            break;
                        case ERoleDataChangeType.Skill:
                            findSatisfy = role.Data.GetSkillValue(cost.Skill) >= costValue;
                            break;
                        case ERoleDataChangeType.Item:
                        {
                            // A null ItemFilter, or a filter type other than the two handled,
                            // leaves findSatisfy false and fails the cost.
                            if (cost.ItemFilter != null)
                            {
                                if (cost.ItemFilter.FilterType == BattleSkillEvent.BattleItemFilter.EItemFilterType.IdFilter)
                                {
                                    // An id missing from the item factory fails the cost before
                                    // the unit's items are even checked.
                                    if (Singleton<ResManager>.Instance.ItemFactory.Find(cost.ItemFilter.ItemId) == null)
                                    {
                                        break;
                                    }
                                    findSatisfy = role.HaveItem(cost.ItemFilter.ItemId);
                                }
                                else if (cost.ItemFilter.FilterType == BattleSkillEvent.BattleItemFilter.EItemFilterType.DamageAttrFilter)
                                {
                                    // Passes if any item the unit holds carries the required
                                    // weapon damage attribute.
                                    findSatisfy = role.AllItem.Find(o => o.HaveWeaponDamageAttr(cost.ItemFilter.DamageAttr)) != null;
                                }
                            }

                            break;
                        }
                    }

                    if (findSatisfy == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Appends chosen targets to the unit's CurrentBehaviourData.Targets; the caller clears
        /// that list first. The pick count is the behaviour's maximum, capped by MaxTargetCount. A
        /// null or empty pool adds nothing. Every case also repeats its picks or its sweep selCount
        /// times, so the same unit can appear several times.
        /// </summary>
        private void _UpdateFinalTargets(Game.BattleRole role, ETargetSelect targetType, Game.SkillData.BattleSkillData battleSkill, Game.SkillData.MagicSkillData magicSkill, bool canSelectDeathRole, List<Game.BattleRole> filterRole)
        {
            if (role == null)
            {
                return;
            }
            // A random type draws independently per pick only when the select data also sets
            // RandomSelectTarget. Otherwise one random unit is drawn and added selCount times.
            bool randomSel = targetType == ETargetSelect.All_Random ||
                             targetType == ETargetSelect.Self_Random ||
                             targetType == ETargetSelect.Enemy_Random;
            bool randomList = false;
            int selCount = 1;
            // The battle skill's select data is preferred. Magic data is consulted only when there
            // is no battle skill or its data is null.
            if (battleSkill != null && battleSkill.CurValidTargetSelectData != null)
            {
                randomList = randomSel && battleSkill.CurValidTargetSelectData.RandomSelectTarget;
            }
            else
            {
                if (magicSkill != null && magicSkill.CurValidTargetSelectData != null)
                {
                    randomList = randomSel && magicSkill.CurValidTargetSelectData.RandomSelectTarget;
                }
            }

            // For example, a maximum of 3 with MaxTargetCount 0 gives 3 picks, and with
            // MaxTargetCount 2 gives 2.
            selCount = role.CurrentBehaviourData.GetMaxSelectCount();
            if (MaxTargetCount > 0)
            {
                selCount = UnityEngine.Mathf.Min(selCount, MaxTargetCount);
            }

            if (filterRole != null && filterRole.Count > 0)
            {
                // A charmed unit swaps sides. The friendly side is Allies when IsAlly differs from
                // charmed, so a charmed enemy treats the allies as its own side.
                bool charmed = role.HaveRoleTag(ERoleTag.BeCharmed);
                switch (targetType)
                {
                    // Adds the acting unit selCount times. The pool is not consulted beyond having
                    // to be non-empty.
                    case ETargetSelect.Self:
                        for (int i = 0; i < selCount; i++)
                        {
                            role.CurrentBehaviourData.Targets.Add(role);
                        }

                        break;
                    // Adds every own-side unit that is in the pool, with no death check. The sweep
                    // repeats selCount times, so with selCount 2 each unit appears twice.
                    case ETargetSelect.Self_All:
                        if ((role.IsAlly == true && charmed == false) ||
                            (role.IsAlly == false && charmed == true))
                        {
                            for (int i = 0; i < selCount; i++)
                            {
                                for (int index = 0; index < BattleHelper.FightContent.Allies.Count; index++)
                                {
                                    Game.BattleRole roleSelf = BattleHelper.FightContent.Allies[index];
                                    if (filterRole.Contains(roleSelf))
                                    {
                                        role.CurrentBehaviourData.Targets.Add(roleSelf);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < selCount; i++)
                            {
                                for (int index = 0; index < BattleHelper.FightContent.CurWaveEnemies.Count; index++)
                                {
                                    Game.BattleNpcRole roleSelf = BattleHelper.FightContent.CurWaveEnemies[index];
                                    if (filterRole.Contains(roleSelf))
                                    {
                                        role.CurrentBehaviourData.Targets.Add(roleSelf);
                                    }
                                }
                            }
                        }

                        break;
                    // Same sweep as Self_All but over the opposing side, again repeated selCount
                    // times with no death check.
                    case ETargetSelect.Enemy_All:
                        if ((role.IsAlly == true && charmed == false) ||
                                   (role.IsAlly == false && charmed == true))
                        {
                            for (int i = 0; i < selCount; i++)
                            {
                                for (int index = 0; index < BattleHelper.FightContent.CurWaveEnemies.Count; index++)
                                {
                                    Game.BattleNpcRole roleEnemy = BattleHelper.FightContent.CurWaveEnemies[index];
                                    if (filterRole.Contains(roleEnemy))
                                    {
                                        role.CurrentBehaviourData.Targets.Add(roleEnemy);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < selCount; i++)
                            {
                                for (int index = 0; index < BattleHelper.FightContent.Allies.Count; index++)
                                {
                                    Game.BattleRole roleEnemy = BattleHelper.FightContent.Allies[index];
                                    if (filterRole.Contains(roleEnemy))
                                    {
                                        role.CurrentBehaviourData.Targets.Add(roleEnemy);
                                    }
                                }
                            }
                        }

                        break;
                    // Candidates are own-side pool members, with dead units dropped unless
                    // canSelectDeathRole. For example, with selCount 3 and two candidates,
                    // random-list mode makes three draws with repeats possible. Otherwise one
                    // candidate is added three times.
                    case ETargetSelect.Self_Random:
                    case ETargetSelect.Self_Single:
                    {
                        List<Game.BattleRole> filteredTar = new List<Game.BattleRole>();
                        if (canSelectDeathRole == true)
                        {
                            if ((role.IsAlly == true && charmed == false) ||
                                (role.IsAlly == false && charmed == true))
                            {
                                filteredTar = filterRole.Where(o => o.IsAlly).ToList();
                            }
                            else
                            {
                                filteredTar = filterRole.Where(o => o.IsAlly == false).ToList();
                            }
                        }
                        else
                        {
                            if ((role.IsAlly == true && charmed == false) ||
                                (role.IsAlly == false && charmed == true))
                            {
                                filteredTar = filterRole.Where(o => o.IsDeath == false && o.IsAlly).ToList();
                            }
                            else
                            {
                                filteredTar = filterRole.Where(o => o.IsDeath == false && o.IsAlly == false).ToList();
                            }
                        }
                        
                        if (filteredTar != null && filteredTar.Count > 0)
                        {
                            if (randomList)
                            {
                                for (int i = 0; i < selCount; i++)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                            else
                            {
                                int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                for (int i = 0; i < selCount; i++)
                                {
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                        }
                        break;
                    }
                    // Mirror of the own-side single case, using the opposing side for candidates.
                    case ETargetSelect.Enemy_Single:
                    case ETargetSelect.Enemy_Random:
                    {
                        List<Game.BattleRole> filteredTar = new List<Game.BattleRole>();
                        if (canSelectDeathRole == true)
                        {
                            if ((role.IsAlly == true && charmed == false) ||
                                (role.IsAlly == false && charmed == true))
                            {
                                filteredTar = filterRole.Where(o => o.IsAlly == false).ToList();
                            }
                            else
                            {
                                filteredTar = filterRole.Where(o => o.IsAlly == true).ToList();
                            }
                        }
                        else
                        {
                            if ((role.IsAlly == true && charmed == false) ||
                                (role.IsAlly == false && charmed == true))
                            {
                                filteredTar = filterRole.Where(o => o.IsDeath == false && o.IsAlly == false).ToList();
                            }
                            else
                            {
                                filteredTar = filterRole.Where(o => o.IsDeath == false && o.IsAlly == true).ToList();
                            }
                        }
                        if (filteredTar != null && filteredTar.Count > 0)
                        {
                            if (randomList)
                            {
                                for (int i = 0; i < selCount; i++)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                            else
                            {
                                int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                for (int i = 0; i < selCount; i++)
                                {
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                        }
                        break;
                    }
                    // Candidates come from any side of the pool, with dead units dropped unless
                    // canSelectDeathRole.
                    case ETargetSelect.All_Random:
                    {
                        List<Game.BattleRole> filteredTar = new List<Game.BattleRole>();
                        if (canSelectDeathRole == true)
                        {
                            filteredTar.AddRange(filterRole);
                        }
                        else
                        {
                            filteredTar = filterRole.Where(o => o.IsDeath == false).ToList();
                        }
                        if (filteredTar != null && filteredTar.Count > 0)
                        {
                            if (randomList)
                            {
                                for (int i = 0; i < selCount; i++)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                            else
                            {
                                int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                for (int i = 0; i < selCount; i++)
                                {
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                        }
                        break;
                    }
                    // Candidates are own-side pool members other than the acting unit. This case
                    // filters only by side and self, not by IsDeath or canSelectDeathRole.
                    case ETargetSelect.Ally_Single_ExceptSelf:
                    {
                        List<Game.BattleRole> filteredTar = new List<Game.BattleRole>();
                        if ((role.IsAlly == true && charmed == false) ||
                            (role.IsAlly == false && charmed == true))
                        {
                            filteredTar = filterRole.Where(o => o.IsAlly && o != role).ToList();
                        }
                        else
                        {
                            filteredTar = filterRole.Where(o => o.IsAlly == false && o != role).ToList();
                        }
                        if (filteredTar != null && filteredTar.Count > 0)
                        {
                            if (randomList)
                            {
                                for (int i = 0; i < selCount; i++)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                            else
                            {
                                int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                for (int i = 0; i < selCount; i++)
                                {
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                        }
                        break;
                    }
                    // Any pool member qualifies if alive, or if dead units may be chosen. Side is
                    // ignored.
                    case ETargetSelect.All_Single:
                    {
                        List<Game.BattleRole> filteredTar = new List<Game.BattleRole>();
                        for (int index = 0; index < filterRole.Count; index++)
                        {
                            if (filterRole[index].IsDeath == false || canSelectDeathRole == true)
                            {
                                filteredTar.Add(filterRole[index]);
                            }
                        }
                        if (filteredTar != null && filteredTar.Count > 0)
                        {
                            if (randomList)
                            {
                                for (int i = 0; i < selCount; i++)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                            else
                            {
                                int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                for (int i = 0; i < selCount; i++)
                                {
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                        }
                        break;
                    }
                    // Same as All_Single but the acting unit itself is left out.
                    case ETargetSelect.All_Single_ExceptSelf:
                    {
                        List<Game.BattleRole> filteredTar = new List<Game.BattleRole>();
                        for (int index = 0; index < filterRole.Count; index++)
                        {
                            if ((filterRole[index].IsDeath == false || canSelectDeathRole == true) &&
                                filterRole[index] != role)
                            {
                                filteredTar.Add(filterRole[index]);
                            }
                        }
                        if (filteredTar != null && filteredTar.Count > 0)
                        {
                            if (randomList)
                            {
                                for (int i = 0; i < selCount; i++)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                            else
                            {
                                int randomIndex = BattleHelper.RandomRange(0, filteredTar.Count);
                                for (int i = 0; i < selCount; i++)
                                {
                                    role.CurrentBehaviourData.Targets.Add(filteredTar[randomIndex]);
                                }
                            }
                        }
                        break;
                    }
                    // Walks allies then current-wave enemies in that order. It adds each one that
                    // is in the pool and alive or allowed dead, and repeats the sweep selCount
                    // times.
                    case ETargetSelect.All:
                    {
                        List<Game.BattleRole> list = new List<Game.BattleRole>();
                        list.AddRange(BattleHelper.FightContent.Allies);
                        list.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        for (int i = 0; i < selCount; i++)
                        {
                            for (int index = 0; index < list.Count; index++)
                            {
                                Game.BattleRole roleEnemy = list[index];
                                if (filterRole.Contains(roleEnemy) &&
                                    (roleEnemy.IsDeath == false || canSelectDeathRole == true))
                                {
                                    role.CurrentBehaviourData.Targets.Add(roleEnemy);
                                }
                            }
                        }

                        break;
                    }
                    // The target config id comes from the battle skill's select data, else the
                    // magic's, else stays 0. Each of the selCount passes adds the first pool
                    // member with that ConfigId that is alive or allowed dead. The same unit is
                    // therefore added on every pass.
                    case ETargetSelect.Fixed:
                    {
                        int selectId = 0;
                        if (battleSkill != null && battleSkill.CurValidTargetSelectData != null)
                        {
                            selectId = battleSkill.CurValidTargetSelectData.TargetId;
                        }
                        else
                        {
                            if (magicSkill != null && magicSkill.CurValidTargetSelectData != null)
                            {
                                selectId = magicSkill.CurValidTargetSelectData.TargetId;
                            }
                        }

                        for (int i = 0; i < selCount; i++)
                        {
                            for (int index = 0; index < filterRole.Count; index++)
                            {
                                Game.BattleRole roleEnemy = filterRole[index];
                                if (roleEnemy.Data.ConfigId == selectId && (roleEnemy.IsDeath == false || canSelectDeathRole == true))
                                {
                                    role.CurrentBehaviourData.Targets.Add(roleEnemy);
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
