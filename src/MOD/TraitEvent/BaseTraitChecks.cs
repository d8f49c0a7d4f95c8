/*
 * Implements the concrete trait conditions. Each subclass overrides IsReach to test the owner
 * role, the trait instance, or the extra param values the caller passes. Several compare a
 * measured count or value with a configured number, either in a local switch over ECompareType or
 * through BattleHelper.CheckCompareResult. The checks that read params look at fixed positions,
 * and only when the array has exactly the expected length; any other length fails. Apart from the
 * editor fields, the only other state is the hidden SceneAddFilter list of Trait_FilterCheck.
 */
using System;
using GamePlayEvent;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MOD.TraitEvent
{
    /// <summary>
    /// 刻画次数检测
    /// </summary>
    public class RecordCheck : BaseTraitCheck
    {
        /// <summary>
        /// Passes when RecordHelper.LoadRecord finds a record for Key on this trait. Role and param
        /// are not read.
        /// </summary>
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            if (RecordHelper.LoadRecord(Key, data) != null)
            {
                return true;
            }

            return false;
        }

        public String Key;
    }

    /// <summary>
    /// 计数检测
    /// </summary>
    public class CounterCheck : BaseTraitCheck
    {
        /// <summary>
        /// Fails when no record exists for Key. Otherwise it compares the record's Count with the
        /// configured Count. Example: record Count 3, Count 5, Type Less gives true; with
        /// GreaterEqual it gives false. A Type outside the five listed cases falls through to
        /// false.
        /// </summary>
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            var counter = RecordHelper.LoadRecord(Key, data);
            if (counter == null) return false;
            switch (Type)
            {
                case ECompareType.Less:
                    if (counter.Count < Count) return true;
                    break;
                case ECompareType.LessEqual:
                    if (counter.Count <= Count) return true;
                    break;
                case ECompareType.Equal:
                    if (counter.Count == Count) return true;
                    break;
                case ECompareType.Greater:
                    if (counter.Count > Count) return true;
                    break;
                case ECompareType.GreaterEqual:
                    if (counter.Count >= Count) return true;
                    break;
            }

            return false;
        }

        public String Key;
        public int Count;
        public ECompareType Type;
    }

    public class TraitCountCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            int count = 0;
            // Filters the role's traits by State, by Type or by both, depending on which of them
            // is not None. When both are None the count stays 0 and only the comparison runs, so,
            // for example, Equal with Count 0 passes.
            if (State != ETraitState.None && Type != ETraitType.None)
            {
                count = role.Traits.Where(r => r.CurrentState == State)
                    .Where(o => o.Config.Type == Type).ToList().Count;
            }else if(State == ETraitState.None && Type != ETraitType.None)
            {
                count = role.Traits
                    .Where(o => o.Config.Type == Type).ToList().Count;
            }else if (State != ETraitState.None && Type == ETraitType.None)
            {
                count = role.Traits.Where(r => r.CurrentState == State).ToList().Count;
            }

            // The role's count is the left side of each comparison. Example: 2 traits found, Count
            // 3, CompareType Less gives true.
            switch (CompareType)
            {
                case ECompareType.Less:
                    if (count < Count) return true;
                    break;
                case ECompareType.LessEqual:
                    if (count <= Count) return true;
                    break;
                case ECompareType.Equal:
                    if (count == Count) return true;
                    break;
                case ECompareType.Greater:
                    if (count > Count) return true;
                    break;
                case ECompareType.GreaterEqual:
                    if (count >= Count) return true;
                    break;
            }

            return false;
        }

        public ETraitType Type;
        public ETraitState State;
        public ECompareType CompareType;
        public int Count;
    }

    /// <summary>
    /// 存在检测
    /// </summary>
    public class TraitExitCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            // IsExit sets the direction. When true, the check passes if trait Id is found on the
            // role; when false, it passes if Id is absent.
            var info = TraitHelper.GetTraitData(role.Role, Id);
            if(info != null)
            {
                if (IsExit) return true;
            }
            else
            {
                if (!IsExit) return true;
            }

            return false;
        }

        public int Id;
        public bool IsExit;
    }

    /// <summary>
    /// 新增队友检测
    /// </summary>
    [LabelText("新增队友检测")]
    public class AddTeammateCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            bool isAddTeammate = false;
            // The flag is read only from the third param, and only when exactly three are passed.
            // Any other length fails, and a value there that is not a bool makes the cast throw.
            if (param.Length == 3)
            {
                isAddTeammate = (bool) param[2];
            }
            return isAddTeammate;
        }

        [HideInInspector]
        public int Id;
    }

    /// <summary>
    /// 战斗结果检测
    /// </summary>
    [LabelText("战斗结果检测")]
    public class BattleResultCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            // The fight result is expected as the second of exactly two params, and any other
            // length fails. Not inverts the match, so Not with Result equal to the actual result
            // fails.
            if (param.Length == 2)
            {
                Game.EFightResult result = (Game.EFightResult)param[1];
                if (Not)
                {
                    return result != Result;
                }
                else
                {
                    return result == Result;
                }
            }
            
            return false;
        }

        [LabelText("战斗结果")]
        public Game.EFightResult Result;
        [LabelText("取反")]
        public bool Not;
    }

    /// <summary>
    /// 角色检测
    /// </summary>
    [LabelText("角色检查")]
    public class RoleCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            // A missing owner or owner battle role fails before any field is read.
            if (role == null || role.Role == null)
            {
                return false;
            }

            Game.BattleRole checkRole = null;
            // With CheckSelf the owner's own role is tested. Otherwise the second of exactly two
            // params is taken as the target, and any other length leaves the target null, so the
            // check fails.
            if (CheckSelf)
            {
                checkRole = role.Role;
            }
            else
            {
                if (param.Length == 2)
                {
                    checkRole = (Game.BattleRole)param[1];
                }
            }

            if (checkRole != null && checkRole.Data != null)
            {
                bool isReachSideCheck = true;
                // Each sub-test defaults to true, so only the tests that are switched on can
                // reject the role.
                if (CheckRoleSide)
                {
                    if (IsAlly)
                    {
                        if (CheckSelf)
                        {
                            isReachSideCheck = checkRole.IsAlly;
                        }
                        else
                        {
                            // Side is judged relative to the owner. With neither role charmed, the
                            // same IsAlly value means friendly; if either role has BeCharmed, the
                            // relation flips. Example: an ally owner and an enemy target with no
                            // charm fails; the same pair with the target charmed passes.
                            isReachSideCheck = (!checkRole.HaveRoleTag(ERoleTag.BeCharmed) && !role.Role.HaveRoleTag(ERoleTag.BeCharmed) &&
                                role.Role.IsAlly == checkRole.IsAlly) ||
                            //自身被魅惑或者检测角色魅惑则敌友相反
                            ((checkRole.HaveRoleTag(ERoleTag.BeCharmed) || role.Role.HaveRoleTag(ERoleTag.BeCharmed)) &&
                             role.Role.IsAlly != checkRole.IsAlly);
                        }
                    }
                    else
                    {
                        if (CheckSelf)
                        {
                            isReachSideCheck = !checkRole.IsAlly;
                        }
                        else
                        {
                            // Mirror of the ally case: different sides count as hostile unless
                            // either role is charmed, which flips the result.
                            isReachSideCheck = (!checkRole.HaveRoleTag(ERoleTag.BeCharmed) && !role.Role.HaveRoleTag(ERoleTag.BeCharmed) &&
                                role.Role.IsAlly != checkRole.IsAlly) ||
                            //自身被魅惑或者检测角色魅惑则敌友相反
                            ((checkRole.HaveRoleTag(ERoleTag.BeCharmed) || role.Role.HaveRoleTag(ERoleTag.BeCharmed)) &&
                             role.Role.IsAlly == checkRole.IsAlly);
                        }
                    }
                }

                bool isReachIgnoreCheck = true;
                if (IgnoreSelf)
                {
                    // This compares references, so IgnoreSelf rejects only the owner's own role
                    // object.
                    isReachIgnoreCheck = (role.Role != checkRole);
                }

                bool isReachRoleTypeCheck = true;
                // An empty RoleTypes list accepts every role type.
                if (RoleTypes.Count > 0)
                {     
                    isReachRoleTypeCheck = RoleTypes.Contains(checkRole.Data.RoleType);
                }

                bool isReachLifeStateCheck = true;
                // A state of None turns the life-state test off even when CheckLifeState is set.
                // The SanState test below works the same way.
                if (CheckLifeState && LifeState != ELifeState.None)
                {
                    isReachLifeStateCheck = checkRole.Data.LifeState == LifeState;
                }

                bool isReachSanStateCheck = true;
                if (CheckSanState && SanState != ESanState.None)
                {
                    isReachSanStateCheck = checkRole.Data.SanState == SanState;
                }
                
                // All five sub-tests must hold together for the check to pass.
                if (isReachSideCheck && isReachIgnoreCheck && isReachRoleTypeCheck && isReachLifeStateCheck && isReachSanStateCheck)
                {
                    return true;
                }
            }
            
            return false;
        }

        [LabelText("检查自身")]
        public bool CheckSelf;
        [LabelText("检查角色敌友")]
        public bool CheckRoleSide;
        [ShowIf("@CheckRoleSide == true")]
        [LabelText("是否为友方")]
        public bool IsAlly;
        [LabelText("检查角色生命状态")]
        public bool CheckLifeState;
        [ShowIf("@CheckLifeState == true")]
        [LabelText("生命状态")]
        public ELifeState LifeState = ELifeState.None;
        [LabelText("检查角色精神状态")]
        public bool CheckSanState;
        [ShowIf("@CheckSanState == true")]
        [LabelText("精神状态")]
        public ESanState SanState = ESanState.None;
        [ShowIf("@CheckSelf == false")]
        [LabelText("忽略自身")]
        public bool IgnoreSelf;
        [LabelText("角色类型")]
        public List<ERoleType> RoleTypes = new List<ERoleType>();
    }

    public class RoleValueCompareCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            // Needs a role and a first value type. value1 stays 0 when its matching attribute,
            // extra attribute or skill is None, and also for any other CheckType1.
            if (role != null && CheckType1 != EDiceValueType.None)
            {
                int value1 = 0;
                int value2 = 0;
                switch (CheckType1)
                {
                    case EDiceValueType.Attr:
                        if (Attr1 != EHeroAttribute.None)
                        {
                            value1 = role.GetAttributeValue(Attr1); 
                        }
                        break;
                    case EDiceValueType.ExtraAttr:
                        if (ExtraAttr1 != ERoleExtraAttribute.None)
                        {
                            value1 = role.GetRoleExtraAttrValue(ExtraAttr1);   
                        }
                        break;
                    case EDiceValueType.Skill:
                        if (Skill1 != GamePlayEvent.EExploreSkill.None)
                        {
                            value1 = role.GetSkillValue(Skill1);   
                        }
                        break;
                }

                // Custom mode ignores every second-value field.
                if (CompareWithCustomValue)
                {
                    return BattleHelper.CheckCompareResult(Type, CustomCompareValue, value1);
                }
                else
                {
                    // With CheckType2 set to None this path returns false, even though value1 was
                    // read.
                    if (CheckType2 != EDiceValueType.None)
                    {
                        switch (CheckType2)
                        {
                            case EDiceValueType.Attr:
                                if (Attr2 != EHeroAttribute.None)
                                {
                                    value2 = role.GetAttributeValue(Attr2); 
                                }
                                break;
                            case EDiceValueType.ExtraAttr:
                                if (ExtraAttr2 != ERoleExtraAttribute.None)
                                {
                                    value2 = role.GetRoleExtraAttrValue(ExtraAttr2);   
                                }
                                break;
                            case EDiceValueType.Skill:
                                if (Skill2 != GamePlayEvent.EExploreSkill.None)
                                {
                                    value2 = role.GetSkillValue(Skill2);   
                                }
                                break;
                        }
                        
                        // value2 and value1 go to the helper in the same argument positions as
                        // CustomCompareValue and value1 above, so both modes compare the same way.
                        return BattleHelper.CheckCompareResult(Type, value2, value1);
                    }
                }
            }

            return false;
        }

        [LabelText("类型1")]
        public EDiceValueType CheckType1;
        [ShowIf("@CheckType1 == EDiceValueType.Attr")]
        [LabelText("基础属性1")]
        public EHeroAttribute Attr1;
        [ShowIf("@CheckType1 == EDiceValueType.ExtraAttr")]
        [LabelText("额外属性1")]
        public ERoleExtraAttribute ExtraAttr1;
        [ShowIf("@CheckType1 == EDiceValueType.Skill")]
        [LabelText("技能1")]
        public GamePlayEvent.EExploreSkill Skill1;
        [LabelText("和自定义值比较")]
        public bool CompareWithCustomValue;
        [ShowIf("@CompareWithCustomValue == false")]
        [LabelText("类型2")]
        public EDiceValueType CheckType2;
        [ShowIf("@CheckType2 == EDiceValueType.Attr && CompareWithCustomValue == false")]
        [LabelText("基础属性2")]
        public EHeroAttribute Attr2;
        [ShowIf("@CheckType2 == EDiceValueType.ExtraAttr && CompareWithCustomValue == false")]
        [LabelText("额外属性2")]
        public ERoleExtraAttribute ExtraAttr2;
        [ShowIf("@CheckType2 == EDiceValueType.Skill && CompareWithCustomValue == false")]
        [LabelText("技能2")]
        public GamePlayEvent.EExploreSkill Skill2;
        [LabelText("比较类型")]
        public ECompareType Type;
        [ShowIf("@CompareWithCustomValue == true")]
        [LabelText("比较值")]
        public int CustomCompareValue = 0;
    }

    [LabelText("当前状态检测")]
    public class CurrentStateCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            // Passes when BattleHelper.IsInBattle matches IsInBattle. Role, trait and params are
            // not read.
            return BattleHelper.IsInBattle == IsInBattle;
        }

        [LabelText("是否在战斗中")]
        public bool IsInBattle;
    }

    [LabelText("特质重复获取次数检查")]
    public class TraitRepeateCountCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            if (data != null)
            {
                // CountCheck wins when both flags are set. A null trait, or neither flag set,
                // fails.
                if (CountCheck)
                {
                    return BattleHelper.CheckCompareResult(CompareType, CompareCount, data.RepeatCount);
                }else if (TimesCheck)
                {
                    // The guard keeps the modulo away from zero and negative divisors. Example:
                    // with CompareTimes 3, RepeatCount 6 passes and 7 fails; RepeatCount 0 passes
                    // for any positive CompareTimes.
                    if (CompareTimes > 0)
                    {
                        return data.RepeatCount % CompareTimes == 0;
                    }
                }
            }

            return false;
        }

        [ShowIf("@TimesCheck == false")]
        [LabelText("数量检查")]
        public bool CountCheck;
        [ShowIf("@CountCheck == false")]
        [LabelText("倍数检查")]
        public bool TimesCheck;
        [ShowIf("@CountCheck == true")]
        [LabelText("对比方式")]
        public ECompareType CompareType;
        [ShowIf("@CountCheck == true")]
        [LabelText("对比数量")]
        public int CompareCount;
        [ShowIf("@TimesCheck == true")]
        [LabelText("对比倍数")]
        public int CompareTimes;
    }

    public class BuffCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            // Requires the owner's battle role. IsExit chooses whether buff Id must be present or
            // absent.
            if (role != null && role.Role != null)
            {
                if (IsExit)
                {
                    return BuffHelper.HaveBuff(role.Role, Id);
                }
                else
                {
                    return !BuffHelper.HaveBuff(role.Role, Id);
                }
            }

            return false;
        }

        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int Id;
        [LabelText("是否存在")]
        public bool IsExit;
    }

    [LabelText("筛选器检查")]
    public class Trait_FilterCheck : BaseTraitCheck
    {
        public override bool IsReach(RoleData role, MOD_Dynamic_Trait data, params object[] param)
        {
            // Builds a candidate list for the chosen filter, runs the filter against the owner's
            // role, and compares the size of FilterResult with CompareValue. A null filter, or
            // FilterType None, leaves the count at 0, and that 0 is still compared, so for example
            // Equal with CompareValue 0 passes.
            if (data != null && role != null && role.Role != null)
            {
                int checkValue = 0;
                switch (FilterType)
                {
                    case EFilterType.RoleFilter:
                        if (RoleFilter != null)
                        {
                            List<Game.BattleRole> roles = new List<Game.BattleRole>();
                            // In battle the candidates are all allies plus the current wave of
                            // enemies. Outside battle they are the hero team, the backup team and
                            // any roles in SceneAddFilter.
                            if (BattleHelper.IsInBattle)
                            {
                                roles.AddRange(BattleHelper.FightContent.Allies);
                                roles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                            }
                            else
                            {
                                //初始探索状态时角色只能是小队成员
                                roles.AddRange(BattleHelper.GetHeroTeamRoleList());
                                roles.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                                //敌人追上情况下角色需要加上敌人
                                if(SceneAddFilter != null)
                                    roles.AddRange(SceneAddFilter);
                            }
                            RoleFilter.Filter(role.Role, roles);
                            checkValue = RoleFilter.FilterResult.Count;
                        }
                        break;
                    case EFilterType.SelfItemFilter:
                        if (SelfItemFilter != null)
                        {
                            List<MOD_Dynamic_Item> items = new List<MOD_Dynamic_Item>();
                            // Candidates are all items held by the owner's role, copied into a new
                            // list before filtering.
                            items.AddRange(role.Role.AllItem) ;
                            
                            SelfItemFilter.Filter(role.Role, items);
                            checkValue = SelfItemFilter.FilterResult.Count;
                        }
                        break;
                    case EFilterType.SelfTraitFilter:
                        if (SelfTraitFilter != null)
                        {
                            List<MOD_Dynamic_Trait> traits = new List<MOD_Dynamic_Trait>();
                            // A null Traits list gives an empty candidate list, so the filter runs
                            // on nothing.
                            if (role.Traits != null)
                            {
                                traits.AddRange(role.Traits);
                            }
                            SelfTraitFilter.Filter(role.Role, traits);
                            checkValue = SelfTraitFilter.FilterResult.Count;
                        }
                        break;
                }

                return BattleHelper.CheckCompareResult(CompareType, CompareValue, checkValue);
            }

            return false;
        }
        
        public enum EFilterType
        {
            None,
            [LabelText("角色筛选器")]
            RoleFilter,
            [LabelText("自身道具筛选器")]
            SelfItemFilter,
            [LabelText("自身特质筛选器")]
            SelfTraitFilter,
        }
        
        [LabelText("筛选器类型")]
        public EFilterType FilterType;
        [ShowIf("@FilterType == EFilterType.RoleFilter")]
        [LabelText("角色筛选器")]
        public BattleSkillEvent.BattleRoleFilter RoleFilter = new BattleSkillEvent.BattleRoleFilter();
        [ShowIf("@FilterType == EFilterType.SelfItemFilter")]
        [LabelText("自身道具筛选器")]
        public BattleSkillEvent.BattleItemFilter SelfItemFilter = new BattleSkillEvent.BattleItemFilter();
        [ShowIf("@FilterType == EFilterType.SelfTraitFilter")]
        [LabelText("自身特质筛选器")]
        public BattleSkillEvent.BattleTraitFilter SelfTraitFilter = new BattleSkillEvent.BattleTraitFilter();
        [LabelText("对比类型")]
        public ECompareType CompareType;
        [LabelText("对比数量")]
        public int CompareValue;
        /// <summary>
        /// Extra roles added only to the candidates used outside battle. They are hidden in the
        /// inspector, so they are filled at runtime.
        /// </summary>
        [HideInInspector]
        public List<Game.BattleRole> SceneAddFilter = new List<Game.BattleRole>();
    }
}
