/*
 * Defines buff conditions, each a BaseBuffCheck subclass whose IsReach(BuffData, params object[])
 * returns whether the condition currently holds. Odin Inspector attributes configure them, and
 * ShowIf expressions hide options that do not apply to the current settings. Checks read from one
 * of three places: the buff's TargetRole, global battle, map or hero state through BattleHelper,
 * or trigger arguments passed in args at fixed positions per trigger. The count-based checks pass
 * their tally to BattleHelper.CheckCompareResult as (CompareType, configured value, actual value).
 * Most checks return false when the data they need is missing or the game is not in the required
 * mode.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using UnityEngine;

namespace MOD
{
    /// <summary>
    /// Matches the target role's skill action against one criterion. The ShowIf expressions keep
    /// the id, action type, target type and kind options mutually exclusive in the inspector.
    /// IsReach tests them in priority order: CheckId, then CheckBattleSkillType, then
    /// CheckBattleSkillTargetType, then IsBattleSkill, IsMagicSkill and IsAttackSkill.
    /// </summary>
    [LabelText("检查战斗行为")]
    public class Buff_CheckBattleActionOption : BaseBuffCheck
    {
        /// <summary>
        /// When true, IsReach reads TargetRole.LastSkillRecord; otherwise it reads
        /// TargetRole.CurrentBehaviourData. The two sources expose action type and target selection
        /// through different members.
        /// </summary>
        [LabelText("检查上一回合战斗行为")]
        public bool CheckLastUseRecord;

        [ShowIf("@CheckBattleSkillType == false && CheckBattleSkillTargetType == false", true)]
        [LabelText("检查技能id")]
        public bool CheckId = false;

        /// <summary>
        /// CheckMonsterSkill and CheckMagicSkill hide each other, so the inspector sets at most
        /// one. Together they choose both the dropdown source for SkillId and which id IsReach
        /// compares.
        /// </summary>
        [ShowIf("@CheckId == true && CheckMagicSkill == false", true)]
        [LabelText("检查怪物技能")]
        public bool CheckMonsterSkill = false;

        [ShowIf("@CheckId == true && CheckMonsterSkill == false", true)]
        [LabelText("检查法术")]
        public bool CheckMagicSkill = false;

        /// <summary>
        /// Compared with MagicData.Id when magic is checked and present; otherwise compared with
        /// BattleSkillData.Id, where the monster-skill flag must also agree with CheckMonsterSkill.
        /// </summary>
        [ShowIf("@CheckId == true", true)]
        [LabelText("技能id")]
        [ValueDropdown("GetBattleSkillId")]
        public int SkillId = 0;

        /// <summary>
        /// Each of the three kind flags is shown only while the other two, CheckId and both type
        /// checks are off, so at most one kind is chosen from the inspector.
        /// </summary>
        [ShowIf("@IsMagicSkill == false && IsAttackSkill == false && CheckId == false && CheckBattleSkillType == false && CheckBattleSkillTargetType == false", true)]
        [LabelText("是否为普通技能")]
        public bool IsBattleSkill = false;

        [ShowIf("@IsBattleSkill == false && IsAttackSkill == false && CheckId == false && CheckBattleSkillType == false && CheckBattleSkillTargetType == false", true)]
        [LabelText("是否为法术技能")]
        public bool IsMagicSkill = false;

        [ShowIf("@IsBattleSkill == false && IsMagicSkill == false && CheckId == false && CheckBattleSkillType == false && CheckBattleSkillTargetType == false", true)]
        [LabelText("是否为主动攻击技能")]
        public bool IsAttackSkill = false;

        [ShowIf("@IsBattleSkill == false && IsMagicSkill == false && IsAttackSkill == false && CheckId == false && CheckBattleSkillTargetType == false", true)]
        [LabelText("检查技能类型")]
        public bool CheckBattleSkillType = false;

        [ShowIf("@CheckBattleSkillType == true", true)]
        [LabelText("技能类型")]
        public EBattleActionType BattleSkillType;

        [ShowIf("@IsBattleSkill == false && IsMagicSkill == false && IsAttackSkill == false && CheckId == false && CheckBattleSkillType == false", true)]
        [LabelText("检查技能目标类型")]
        public bool CheckBattleSkillTargetType = false;

        /// <summary>
        /// A null or empty list matches nothing: IsReach returns false in that case.
        /// </summary>
        [ShowIf("@CheckBattleSkillTargetType == true", true)]
        [LabelText("技能目标类型")]
        public List<ETargetSelect> TargetSelectList = new List<ETargetSelect>();

        /// <summary>
        /// Supplies the SkillId dropdown. Magic ids take precedence over monster skill ids, and
        /// role skill ids are the default when neither flag is set.
        /// </summary>
        public ValueDropdownList<int> GetBattleSkillId()
        {
            var valueDropdowns = new ValueDropdownList<int>();
            if (CheckMagicSkill)
                valueDropdowns = MODHelper.EditorMagicIdList;
            else if (CheckMonsterSkill)
                valueDropdowns = MODHelper.EditorMonsterSkillIdList;
            else
                valueDropdowns = MODHelper.EditorRoleSkillIdList;
            return valueDropdowns;
        }

        /// <summary>
        /// Every path that finds nothing to compare ends in false, either at the record branch's
        /// own return or at the final return.
        /// </summary>
        public override bool IsReach(BuffData data, params object[] args)
        {
            if(data != null && data.TargetRole != null)
            {
                if(CheckLastUseRecord)
                {
                    var record = data.TargetRole.LastSkillRecord;

                    if (record != null)
                    {
                        if(CheckId)
                        {
                            // If CheckMagicSkill is set but the action has no MagicData, this
                            // falls through to the battle-skill comparison. There a non-monster
                            // skill with a matching id still passes. Example: SkillId 12,
                            // CheckMagicSkill true, record holds only a non-monster
                            // BattleSkillData with Id 12, so the result is true.
                            if(CheckMagicSkill && record.MagicData != null)
                            {
                                return record.MagicData.Id == SkillId;
                            }
                            if (record.BattleSkillData != null)
                            {
                                // The IsMonsterSkill test separates monster skills from role
                                // skills that may share an id number.
                                if (CheckMonsterSkill)
                                    return record.BattleSkillData.IsMonsterSkill && record.BattleSkillData.Id == SkillId;
                                else
                                    return !record.BattleSkillData.IsMonsterSkill && record.BattleSkillData.Id == SkillId;
                            }
                        }
                        else
                        {
                            if (CheckBattleSkillType)
                            {
                                // The record stores its ActionType directly, so this branch
                                // compares it without looking at any config.
                                return record.ActionType == BattleSkillType;
                            }
                            else if (CheckBattleSkillTargetType)
                            {
                                // When the list is null or empty, no value is returned here and
                                // execution reaches the record branch's return false.
                                if (TargetSelectList != null && TargetSelectList.Count > 0)
                                    return TargetSelectList.Contains(record.TargetSelect);
                            }
                            else
                            {
                                // Only the first set flag among the three is evaluated. With none
                                // set, the result is false.
                                if (IsBattleSkill)
                                    return record.BattleSkillData != null;
                                else if (IsMagicSkill)
                                    return record.MagicData != null;
                                else if (IsAttackSkill)
                                {
                                    // Battle skill data wins when both kinds are present. Skill
                                    // types Attack and All both count as attacking, while magic
                                    // counts only when its config exists and its type is Attack.
                                    if (record.BattleSkillData != null)
                                        return record.BattleSkillData.SkillType == Game.SkillData.ESkillType.Attack || record.BattleSkillData.SkillType == Game.SkillData.ESkillType.All;
                                    else if (record.MagicData != null)
                                        return record.MagicData.Config != null && record.MagicData.Config.Type == EMagicType.Attack;
                                }
                            }

                        }

                        // Reached when the chosen branch had no data to compare, for example id
                        // mode with neither MagicData nor BattleSkillData on the record.
                        return false;
                    }
                }
                else
                {
                    // Mirrors the last-record branch on the role's current behaviour. The action
                    // type and target selection values come from different members here.
                    var data_behav = data.TargetRole.CurrentBehaviourData;
                    if (data_behav != null)
                    {
                        if (CheckId)
                        {
                            if (CheckMagicSkill && data_behav.MagicData != null)
                            {
                                return data_behav.MagicData.Id == SkillId;
                            }
                            if (data_behav.BattleSkillData != null)
                            {
                                if (CheckMonsterSkill)
                                    return data_behav.BattleSkillData.IsMonsterSkill && data_behav.BattleSkillData.Id == SkillId;
                                else
                                    return !data_behav.BattleSkillData.IsMonsterSkill && data_behav.BattleSkillData.Id == SkillId;
                            }
                        }
                        else
                        {
                            if (CheckBattleSkillType)
                            {
                                // The action type is derived from BattleSkillData.Config. A magic
                                // action with no battle skill counts as type Magic. Example:
                                // BattleSkillType Magic with a configured current magic gives
                                // true, while any other configured type gives false. With neither
                                // config present, the check ends in false.
                                if (data_behav.BattleSkillData != null && data_behav.BattleSkillData.Config != null)
                                {
                                    return data_behav.BattleSkillData.Config.ActionType == BattleSkillType;
                                }
                                else if (data_behav.MagicData != null && data_behav.MagicData.Config != null)
                                {
                                    return (BattleSkillType == EBattleActionType.Magic);
                                }
                            }
                            else if (CheckBattleSkillTargetType)
                            {
                                // Compares TargetSelectType, the behaviour-side counterpart of the
                                // record's TargetSelect.
                                if (TargetSelectList != null && TargetSelectList.Count > 0)
                                    return TargetSelectList.Contains(data_behav.TargetSelectType);
                            }
                            else
                            {
                                if (IsBattleSkill)
                                    return data_behav.BattleSkillData != null;
                                else if (IsMagicSkill)
                                    return data_behav.MagicData != null;
                                else if (IsAttackSkill)
                                {
                                    if (data_behav.BattleSkillData != null)
                                        return data_behav.BattleSkillData.SkillType == Game.SkillData.ESkillType.Attack || data_behav.BattleSkillData.SkillType == Game.SkillData.ESkillType.All;
                                    else if (data_behav.MagicData != null)
                                        return data_behav.MagicData.Config != null && data_behav.MagicData.Config.Type == EMagicType.Attack;
                                }
                            }
                        }
                    }
                }
            }
            // Covers a null data or TargetRole, a missing record or behaviour, and any
            // current-behaviour branch that did not return.
            return false;
        }
    }

    /// <summary>
    /// Runs the selected filter over candidates gathered for the target role, counts the filter's
    /// results and compares that count with CompareValue. With FilterType None or a null filter,
    /// count stays 0 and the outcome depends only on comparing 0 against CompareValue.
    /// </summary>
    [LabelText("筛选器检查")]
    public class Buff_FilterCheck : BaseBuffCheck
    {
        public enum EFilterType
        {
            None,
            [LabelText("角色筛选器")]
            RoleFilter,
            [LabelText("自身道具筛选器")]
            SelfItemFilter,
            [LabelText("自身特质筛选器")]
            SelfTraitFilter
        }

        [LabelText("筛选器类型")]
        public EFilterType FilterType = EFilterType.None;

        [ShowIf("@FilterType == EFilterType.RoleFilter", true)]
        [LabelText("角色筛选器")]
        public BattleSkillEvent.BattleRoleFilter RoleFilter = new BattleSkillEvent.BattleRoleFilter();

        [ShowIf("@FilterType == EFilterType.SelfItemFilter", true)]
        [LabelText("自身道具筛选器")]
        public BattleSkillEvent.BattleItemFilter SelfItemFilter = new BattleSkillEvent.BattleItemFilter();

        [ShowIf("@FilterType == EFilterType.SelfTraitFilter", true)]
        [LabelText("自身特质筛选器")]
        public BattleSkillEvent.BattleTraitFilter SelfTraitFilter = new BattleSkillEvent.BattleTraitFilter();

        [LabelText("对比类型")]
        public ECompareType CompareType;

        [LabelText("对比数量")]
        public int CompareValue = 0;

        /// <summary>
        /// Extra candidate roles that are added only outside battle. The field is hidden from the
        /// inspector, and IsReach only reads it.
        /// </summary>
        [HideInInspector]
        public List<Game.BattleRole> SceneAddFilter = new List<Game.BattleRole>();

        public override bool IsReach(BuffData data, params object[] args)
        {
            if (data == null || data.TargetRole == null)
                return false;

            int count = 0;
            switch(FilterType)
            {
                case EFilterType.RoleFilter:
                    {
                        if(RoleFilter != null)
                        {
                            // A new candidate list is built on every call. In battle it holds
                            // allies plus the current wave's enemies; outside battle it holds the
                            // hero team, the backup team and SceneAddFilter.
                            List<Game.BattleRole> filters = new List<Game.BattleRole>();
                            if(BattleHelper.IsInBattle)
                            {
                                filters.AddRange(BattleHelper.FightContent.Allies);
                                filters.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                            }
                            else
                            {
                                filters.AddRange(BattleHelper.GetHeroTeamRoleList());
                                filters.AddRange(BattleHelper.GetHeroBackupTeamRoleList());

                                if(SceneAddFilter != null)
                                    filters.AddRange(SceneAddFilter);
                            }
                            // The target role is passed as the filter's reference role. The
                            // results replace data.FilterRoles, so FilterRoles holds exactly the
                            // roles this check matched. Only the role filter writes FilterRoles;
                            // the item and trait filters only count.
                            RoleFilter.Filter(data.TargetRole, filters);

                            data.FilterRoles.Clear();
                            data.FilterRoles.AddRange(RoleFilter.FilterResult);
                            count = RoleFilter.FilterResult.Count;
                        }
                    }
                    break;
                case EFilterType.SelfItemFilter:
                    {
                        if(SelfItemFilter != null)
                        {
                            List<MOD_Dynamic_Item> filters = new List<MOD_Dynamic_Item>();
                            // Copies the target role's items into a fresh list before filtering.
                            filters.AddRange(data.TargetRole.AllItem);
                            SelfItemFilter.Filter(data.TargetRole, filters);

                            count = SelfItemFilter.FilterResult.Count;
                        }
                    }
                    break;
                case EFilterType.SelfTraitFilter:
                    {
                        if(SelfTraitFilter != null)
                        {
                            List<MOD_Dynamic_Trait> filters = new List<MOD_Dynamic_Trait>();
                            // A role without data or traits still runs the filter, but over an
                            // empty list.
                            if(data.TargetRole.Data != null && data.TargetRole.Data.Traits != null)
                            {
                                filters.AddRange(data.TargetRole.Data.Traits);
                            }
                            SelfTraitFilter.Filter(data.TargetRole, filters);

                            count = SelfTraitFilter.FilterResult.Count;
                        }
                    }
                    break;
            }
            return BattleHelper.CheckCompareResult(CompareType, CompareValue, count);
        }
    }

    /// <summary>
    /// Delegates to an exploration branch check, evaluated against the map model reached through
    /// the target role's Model. Any missing link in that chain returns false without calling Check.
    /// </summary>
    [LabelText("转化为探索中的配置check")]
    public class Buff_ConvertToGameBranchCheck : BaseBuffCheck
    {
        public BaseBranchCheck Check;

        public override bool IsReach(BuffData data, params object[] args)
        {
            if (Check == null || data == null || data.TargetRole == null)
                return false;
            if (data.TargetRole.Model == null || data.TargetRole.Model.MapModel == null)
                return false;
            return Check.IsReach(data.TargetRole.Model.MapModel);
        }
    }

    /// <summary>
    /// Counts active rule-module clue records whose state is On and compares the count with
    /// CompareValue. This applies only while the current module type is Rule.
    /// </summary>
    [LabelText("检查规则模组线索数量")]
    public class Buff_RuleModuleClueCountCheck : BaseBuffCheck
    {
        [LabelText("仅检查当前模组线索数量")]
        public bool CheckCurModule;
        [LabelText("对比方式")]
        public ECompareType CompareType;
        [LabelText("对比数量")]
        public int CompareValue;

        public override bool IsReach(BuffData data, params object[] args)
        {
            if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
                return false;

            List<RuleModuleClueRecord> records = new List<RuleModuleClueRecord>();
            if (CheckCurModule)
            {
                // Restricts the count to records whose ModuleKey equals the current module
                // record's key. Records with a null or empty key are dropped only in this mode.
                records.AddRange(BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.FindAll(o => {
                    if (o == null || string.IsNullOrEmpty(o.ModuleKey))
                        return false;
                    if (o.ModuleKey == BattleHelper.ModuleRecord.ModuleKey && o.Active && o.State == EModuleProgressEventState.On)
                        return true;
                    return false;
                }));
            }
            else
            {
                records.AddRange(BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.FindAll(o => {
                    if (o == null)
                        return false;
                    if (o.Active && o.State == EModuleProgressEventState.On)
                        return true;
                    return false;
                }));
            }

            return BattleHelper.CheckCompareResult(CompareType, CompareValue, records.Count);
        }
    }

    /// <summary>
    /// Compares the target role's MagicSkipCostCount with CompareValue.
    /// </summary>
    [LabelText("检查法术无需消耗的次数")]
    public class Buff_SkipMagicCostCheck : BaseBuffCheck
    {
        [LabelText("对比类型")]
        public ECompareType CompareType;
        [LabelText("对比值")]
        public int CompareValue = 0;

        public override bool IsReach(BuffData data, params object[] args)
        {
            if (data == null || data.TargetRole == null || data.TargetRole.Data == null)
                return false;
            return BattleHelper.CheckCompareResult(CompareType, CompareValue, data.TargetRole.Data.MagicSkipCostCount);
        }
    }

    /// <summary>
    /// Reads the trigger arguments: args[0] is the changed buff's id and args[1] is whether the
    /// change was an add. Both are unboxed as int and bool, so differently typed arguments throw
    /// InvalidCastException.
    /// </summary>
    [LabelText("自身buff变化检查（仅能和buff变化的触发节点使用）")]
    public class Buff_BuffChangeCheck : BaseBuffCheck
    {
        [ShowIf("@CheckBuffEffectType == false", true)]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("Buff Id")]
        public int Id;
        [LabelText("检查 buff 变化类型")]
        public bool CheckBuffEffectType = false;
        [ShowIf("@CheckBuffEffectType == true", true)]
        [LabelText("buff 类型")]
        public EBuffEffectType BuffEffectType;
        [LabelText("是否为添加buff")]
        public bool IsAdd;

        public override bool IsReach(BuffData data, params object[] args)
        {
            if (args == null || args.Length < 2)
                return false;

            int buffId = (int)args[0];
            bool isAdd = (bool)args[1];

            // In effect-type mode the buff id is resolved through the buff factory's config. An
            // unknown id yields false at the final return. In id mode the ids are compared
            // directly, and the add flag must match in both modes.
            if(CheckBuffEffectType)
            {
                BuffTableData config = Singleton<ResManager>.Instance.BuffFactory.GetConfig(buffId);
                if(config != null)
                {
                    return config.BuffEffectType == BuffEffectType && isAdd == IsAdd;
                }
            }
            else
            {
                return buffId == Id && isAdd == IsAdd;
            }

            return false;
        }
    }

    /// <summary>
    /// Compares the fight's CurrentResult with Result, and Not inverts the comparison. Outside
    /// battle the check is false even when Not is set.
    /// </summary>
    [LabelText("检查战斗结果")]
    public class Buff_BattleResultCheck : BaseBuffCheck
    {
        [LabelText("战斗结果")]
        public Game.EFightResult Result;
        [LabelText("取反")]
        public bool Not = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (!BattleHelper.IsInBattle)
                return false;
            var result = BattleHelper.FightContent.CurrentResult;
            if (Not)
                return result != Result;
            return result == Result;
        }
    }

    /// <summary>
    /// Resolves targets through the inherited GetTargets and tests each one's IsAlly, or its
    /// negation when IsEnemy is set. With SatisfyAny, one match is enough; otherwise every target
    /// must match. An empty target list gives false in both modes.
    /// </summary>
    [LabelText("检查是否为友方")]
    public class Buff_SelfIsAllyCheck : BaseBuffCheck
    {
        [LabelText("生效目标")]
        public BaseBuffOption.EBuffOptionTargetType TargetType;

        [LabelText("目标类型额外配置")]
        public BaseBuffOption.BuffTargetAdditionalData TargetAddData = new BaseBuffOption.BuffTargetAdditionalData();

        [LabelText("是否为敌方")]
        public bool IsEnemy = false;

        [LabelText("任一通过即可")]
        public bool SatisfyAny = false;

        [LabelText("取反")]
        public bool Not = false;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            List<Game.BattleRole> roles = GetTargets(buff, buff.TargetRole, TargetType, TargetAddData);
            if(roles.Count > 0)
            {
                // Holds whether every role checked so far matched. The first mismatch sets it
                // false and stops the loop.
                bool isAnySatisfy = true;
                for (int i = 0; i < roles.Count; i++)
                {
                    var role = roles[i];

                    bool result = false;
                    if (IsEnemy)
                        result = !role.IsAlly;
                    else
                        result = role.IsAlly;
                    if (SatisfyAny && result) return true;
                    if(!SatisfyAny && !result)
                    {
                        isAnySatisfy = false;
                        break;
                    }
                }
                // In SatisfyAny mode, reaching this point means no role matched, so the method
                // falls through to false. Example: targets [ally, enemy] with IsEnemy false return
                // true at the ally under SatisfyAny, and false at the enemy otherwise.
                if (!SatisfyAny)
                    return isAnySatisfy;
            }
            return false;
        }
    }

    /// <summary>
    /// Looks for any mythical grade entry whose grade is not None and whose MythicalId is neither
    /// -1 nor 0. Not inverts the result, but missing hero data or a missing list returns false
    /// regardless of Not.
    /// </summary>
    [LabelText("检查玩家是否有神话物品投影")]
    public class Buff_HeroHaveEnterModuleMythicalItemCheck : BaseBuffCheck
    {
        [LabelText("取反")]
        public bool Not = false;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if(BattleHelper.SceneHeroData != null && BattleHelper.SceneHeroData.RoleMythicalItemDatas != null)
            {
                MythicalGradeData data = BattleHelper.SceneHeroData.RoleMythicalItemDatas.Find(o => {
                    if (o.Grade == EMythicalItemPriceGrade.None || o.MythicalId == -1 || o.MythicalId == 0) return false;
                    return true;
                });
                if (Not)
                    return data == null;
                return data != null;
            }
            return false;
        }
    }

    /// <summary>
    /// Compares the target role's ConfigId with CharacterId, and Not inverts the comparison. A
    /// missing buff, role or role data gives false regardless of Not.
    /// </summary>
    [LabelText("检查角色id")]
    public class Buff_SelfCharacterIdCheck : BaseBuffCheck
    {
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("角色id")]
        public int CharacterId = 0;
        [LabelText("取反")]
        public bool Not = false;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if(buff != null && buff.TargetRole != null && buff.TargetRole.Data != null)
            {
                if(Not)
                    return buff.TargetRole.Data.ConfigId != CharacterId;
                return buff.TargetRole.Data.ConfigId == CharacterId;
            }
            return false;
        }
    }

    /// <summary>
    /// Compares the character id of the role passed as args[0], not the buff's own target. A
    /// missing argument or one that is not a BattleRole gives false.
    /// </summary>
    [LabelText("检查角色id")]
    public class Buff_TargetCharacterIdCheck : BaseBuffCheck
    {
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("角色id")]
        public int CharacterId = 0;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (args != null && args.Length > 0)
            {
                if (args[0] is Game.BattleRole)
                {
                    Game.BattleRole targetRole = args[0] as Game.BattleRole;
                    if (targetRole.Data != null && targetRole.Data.ConfigId == CharacterId)
                        return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Reads args[0] as the calling unit (it may be null), args[1] as whether an item rather than a
    /// token was taken, and args[2] as the item or the ERoleExtraAttribute. The taken kind must
    /// match IsItem.
    /// </summary>
    [LabelText("检查从储物箱获得的物品(仅能和拿取储存箱物品时的触发节点使用)")]
    public class Buff_GetStorageItemCheck : BaseBuffCheck
    {
        [LabelText("是否为道具")]
        public bool IsItem;
        [ShowIf("@IsItem == true", true)]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具id")]
        public int ItemId = 0;
        [ShowIf("@IsItem == false", true)]
        [LabelText("token 类型")]
        public ERoleExtraAttribute ExtraAttr = ERoleExtraAttribute.None;

        [LabelText("检查储物箱物品来源")]
        public bool CheckSourceRole = false;
        [ShowIf("@CheckSourceRole == true", true)]
        [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
        [LabelText("角色id")]
        public int CharacterId = 0;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (args == null || args.Length < 3)
                return false;

            MOD_Entity_BaseUnit caller = args[0] as MOD_Entity_BaseUnit;
            bool isItem = (bool)args[1];

            if (IsItem != isItem)
                return false;

            bool ret_1 = true;

            if (isItem)
            {
                MOD_Dynamic_Item item_1 = args[2] as MOD_Dynamic_Item;
                // An ItemId of 0 or less never matches, so an item must be configured with a
                // positive id.
                if (item_1 != null && ItemId > 0)
                {
                    ret_1 = item_1.Id == ItemId;
                }
                else
                {
                    ret_1 = false;
                }
            }
            else
            {
                // args[2] is unboxed as ERoleExtraAttribute here. An ExtraAttr left at None never
                // matches.
                ERoleExtraAttribute extraType = (ERoleExtraAttribute)args[2];
                if (ExtraAttr != ERoleExtraAttribute.None)
                {
                    ret_1 = ExtraAttr == extraType;
                }
                else
                {
                    ret_1 = false;
                }
            }

            bool ret_2 = true;
            // The source check needs a caller with an Npc, a BattleRole and role data, plus a
            // positive CharacterId. If any is missing, the check fails.
            if (CheckSourceRole)
            {
                if (caller != null && caller.Npc != null && caller.Npc.BattleRole != null)
                {
                    Game.BattleNpcRole role = caller.Npc.BattleRole;
                    if (CharacterId > 0 && role.Data != null)
                    {
                        ret_2 = CharacterId == role.Data.ConfigId;
                    }
                    else
                    {
                        ret_2 = false;
                    }
                }
                else
                {
                    ret_2 = false;
                }
            }

            // Both parts must pass. Example: IsItem true, ItemId 5, a taken item with Id 5 and
            // CheckSourceRole off gives true.
            return ret_1 && ret_2;
        }
    }

    /// <summary>
    /// Active only during module exploration. It compares args[0], unboxed as int, with RelationId.
    /// </summary>
    [LabelText("检查探索中的交互id")]
    public class Buff_ExploreRelationSkillCheck : BaseBuffCheck
    {
        [LabelText("交互id")]
        [ValueDropdown("@MODHelper.EditorConfigRelationList")]
        public int RelationId = 0;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (!BattleHelper.IsInModuleExplore)
                return false;

            if(args != null && args.Length > 0)
            {
                int relationId = (int)args[0];
                return RelationId == relationId;
            }

            return false;
        }
    }

    /// <summary>
    /// Reads CanEscape from the current fight's creation info. A missing fight content or creation
    /// info gives false.
    /// </summary>
    [LabelText("战斗可否逃脱检测")]
    public class Buff_BattleCanEscapeCheck : BaseBuffCheck
    {
        [HideInInspector]
        public int Id;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            return BattleHelper.FightContent != null && BattleHelper.FightContent.CreateInfo != null && BattleHelper.FightContent.CreateInfo.CanEscape;
        }
    }

    /// <summary>
    /// Takes exactly two arguments: args[0] as the trait (anything that is not a MOD_Dynamic_Trait
    /// becomes null) and args[1] as the new state, unboxed as int. Each criterion applies only when
    /// its flag is set, so with no flags any two-argument call passes. A trait criterion counts as
    /// matched when the trait, or for the type check its config, is null.
    /// </summary>
    [LabelText("检查特质状态变化（仅能和特质状态变化的触发节点使用）")]
    public class Buff_TraitStateChangeCheck : BaseBuffCheck
    {
        [LabelText("检查特质数据")]
        public bool CheckTrait = false;
        [ShowIf("@CheckTrait == true", true)]
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        [LabelText("特质id")]
        public int TraitId = 0;

        [LabelText("检查特质类型")]
        public bool CheckTraitType = false;
        [ShowIf("@CheckTraitType == true", true)]
        [LabelText("特质类型")]
        public ETraitType TraitType;

        [LabelText("检查特质变化状态")]
        public bool CheckState = false;
        [ShowIf("@CheckState == true", true)]
        [LabelText("特质变化状态")]
        public ETraitState State = ETraitState.Default;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if(args != null && args.Length == 2)
            {
                MOD_Dynamic_Trait trait = null;
                if (args[0] is MOD_Dynamic_Trait)
                    trait = args[0] as MOD_Dynamic_Trait;
                int state = (int)args[1];

                bool match_1 = true;
                if (CheckTrait && trait != null)
                    match_1 = trait.Id == TraitId;

                bool match_2 = true;
                if (CheckTraitType && trait != null && trait.Config != null)
                    match_2 = trait.Config.Type == TraitType;

                bool match_3 = true;
                // The state is compared as an integer against State's underlying value.
                if (CheckState)
                    match_3 = (int)State == state;

                return match_1 && match_2 && match_3;
            }
            return false;
        }
    }

    /// <summary>
    /// Fetches the target role's trait by TraitId through TraitHelper; a role without that trait
    /// gives false. A State of Default accepts any current state, and any other value must equal
    /// CurrentState.
    /// </summary>
    public class Buff_TraitStateCheck : BaseBuffCheck
    {
        [ValueDropdown("@MODHelper.EditorTraitIdList")]
        [LabelText("特质id")]
        public int TraitId = 0;

        [LabelText("特质状态")]
        public ETraitState State = ETraitState.Default;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            var trait = TraitHelper.GetTraitData(buff.TargetRole, TraitId);
            if (trait == null)
                return false;
            if (State != ETraitState.Default && trait.CurrentState != State)
                return false;
            return true;
        }
    }

    /// <summary>
    /// Returns the target role's IsEscape, or its negation when Not is set, but only in battle.
    /// Outside battle the result is false either way.
    /// </summary>
    [LabelText("检查自身是否处于逃跑状态")]
    public class Buff_SelfCheckEscape : BaseBuffCheck
    {
        [LabelText("取反")]
        public bool Not = false;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (buff != null && buff.TargetRole != null && BattleHelper.IsInBattle)
            {
                if (Not) return !buff.TargetRole.IsEscape;
                return buff.TargetRole.IsEscape;
            }

            return false;
        }
    }

    /// <summary>
    /// Takes the first of the target role's items with ItemId. With CheckEquipItem it skips items
    /// whose InState is InBag. The item must report IsExitCharge, and its ChargeCount is then
    /// compared with CharingCount.
    /// </summary>
    public class Buff_ItemChargingCheck : BaseBuffCheck
    {
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具ID")]
        public int ItemId = 0;

        [LabelText("仅检查已装备道具")]
        public bool CheckEquipItem = false;

        [LabelText("充能数量")]
        public int CharingCount = 0;

        [LabelText("对比方式")]
        public ECompareType CompareType;
        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (buff == null || buff.TargetRole == null)
                return false;

            MOD_Dynamic_Item item = null;
            if (CheckEquipItem)
                item = buff.TargetRole.AllItem.Find(o => o.Id == ItemId && o.InState != EItemInState.InBag);
            else
                item = buff.TargetRole.AllItem.Find(o => o.Id == ItemId);

            if (item == null || !item.IsExitCharge)
                return false;

            return BattleHelper.CheckCompareResult(CompareType, CharingCount, item.ChargeCount);
        }
    }

    /// <summary>
    /// Reads the target role's UseSameSkillWithLast flag. Outside battle, or with no buff or role,
    /// the result is false.
    /// </summary>
    [LabelText("自身战斗中是否与上回合使用相同行动")]
    public class Buff_CheckUseSameSkillWithLast : BaseBuffCheck
    {
        [HideInInspector]
        public int Id;

        public override bool IsReach(BuffData buff, params object[] args)
        {
            if (!BattleHelper.IsInBattle)
                return false;

            return buff != null && buff.TargetRole != null && buff.TargetRole.UseSameSkillWithLast;
        }
    }
}
