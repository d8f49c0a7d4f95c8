/*
 * Condition checks for careers, each derived from CareerBaseCheck and answering IsReach for a role
 * plus event arguments passed in args. Some read the call arguments (a used item id and its
 * targets, or a batch of attribute changes), others query the current fight through
 * BattleHelper.FightContent, role records through RecordHelper, or a configured filter, and one
 * combines other checks. Count-based checks share BattleHelper.CheckCompareResult with a
 * configured ECompareType and value. Missing input usually makes a check fail, but the list check
 * passes instead.
 */
using Game;
using NPOI.SS.Formula.Functions;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace MOD {
    [LabelText("道具使用检查")]
    public class Career_ItemUsageCheck : CareerBaseCheck
    {
        [LabelText("检查道具id")]
        public bool CheckItemId;

        [ShowIf("@CheckItemId == true")]
        [ValueDropdown("@MODHelper.EditorConfigItemList")]
        [LabelText("道具id")]
        public int Itemid;

        [LabelText("检查道具使用目标")]
        public bool CheckUsageTargets;

        [ShowIf("@CheckUsageTargets == true")]
        [LabelText("是否为友方")]
        public bool HaveAlly;
        /// <summary>
        /// Expects args[0] to be the list of roles the item was used on and args[1] to be the used
        /// item's id as a boxed int. With null args or fewer than two entries the check fails.
        /// </summary>
        public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
        {
            if (target == null ||target.Role == null)
                return false;

            if (args != null && args.Length >= 2)
            {
                var useTargetList = args[0] as List<BattleRole>;
                var itemId = (int)args[1];

                // Each part starts as true, so a toggle left off never blocks the combined result.
                var checkItemIdResult = true;
                if (CheckItemId)
                    checkItemIdResult = itemId == Itemid;


                var checkTargetRusult = true;
                // A null or empty target list skips the side test, and that part then passes even
                // with CheckUsageTargets on.
                if (CheckUsageTargets && useTargetList != null && useTargetList.Count > 0)
                {
                    // Sides are compared with the checked role's IsAlly, and one matching role is
                    // enough. For example, a checked ally with HaveAlly true, used on one enemy
                    // and one ally, finds the ally and passes; with HaveAlly false it finds the
                    // enemy and also passes.
                    if (HaveAlly)
                        checkTargetRusult = useTargetList.Find(o => o.IsAlly == target.Role.IsAlly) != null;
                    else
                        checkTargetRusult = useTargetList.Find(o => o.IsAlly != target.Role.IsAlly) != null;
                }

                return checkItemIdResult && checkTargetRusult;
            }

            return false;
        }
    }

    [LabelText("检查战斗记录")]
    public class Career_BattleRecordCheck : CareerBaseCheck
    {
        /// <summary>
        /// Name of an entry in the current fight's record store, the same store
        /// Career_BattleRecordOption writes to.
        /// </summary>
        public string Key;

        [LabelText("检查记录次数")]
        public bool IsCompareValue;

        [ShowIf("@IsCompareValue == true")]
        [LabelText("对比类型")]
        public ECompareType CompareType;

        [ShowIf("@IsCompareValue == true")]
        [LabelText("对比值")]
        public int CompareValue;

        [ShowIf("@IsCompareValue == false")]
        [LabelText("取反")]
        public bool Not;

        /// <summary>
        /// Outside battle this always fails. In count mode the record's Count is compared with
        /// CompareValue, and a missing record fails. Otherwise only the record's presence is
        /// tested, inverted when Not is set.
        /// </summary>
        public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
        {
            if(!BattleHelper.IsInBattle)
                return false;

            if (IsCompareValue)
            {
                var record = BattleHelper.FightContent.GerBattleRecord(Key);
                if (record != null)
                {
                    var curVaule = record.Count;
                    // The comparison receives the configured type, the configured value and the
                    // live count, in that order.
                    var checkResult = BattleHelper.CheckCompareResult(CompareType, CompareValue, curVaule);
                    return checkResult;
                }
            }
            else
            {
                // Not applies only in presence mode, so "no record yet" can itself be the
                // condition.
                if (Not)
                    return !BattleHelper.FightContent.HaveBattleRecord(Key);
                else
                    return BattleHelper.FightContent.HaveBattleRecord(Key);
            }

            return false;
        }
    }

    [LabelText("检查是否还有尚未行动的敌人")]
    public class Career_CheckNotActionEmeny : CareerBaseCheck
    {
        /// <summary>
        /// Passes when at least one role in the fight's sequence list is not the checked role, is
        /// on the opposite side, and still holds a current behaviour with a battle skill or magic
        /// assigned. A null sequence list or no match fails, as does being outside battle.
        /// </summary>
        public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
        {
            if (target == null || target.Role == null)
                return false;

            if (BattleHelper.IsInBattle == false)
                return false;

            var restActionList = BattleHelper.FightContent.SequenceList?.Where(o => o!= target.Role && o.IsAlly != target.Role.IsAlly && o.CurrentBehaviourData != null &&
                                                                        (o.CurrentBehaviourData.BattleSkillData != null || o.CurrentBehaviourData.MagicData != null)).ToList();
            if (restActionList != null && restActionList.Count > 0)
                return true;
            return false;
        }
    }

    [LabelText("列表检查")]
    public class Career_CheckListCheck : CareerBaseCheck
    {

        [LabelText("检测列表")]
        public List<CareerBaseCheck> Checks = new List<CareerBaseCheck>();

        [LabelText("满足任一条件即可")]
        public bool SatisfyAny;
        /// <summary>
        /// Combines child checks: by default every non-null check must pass and the first failure
        /// returns false; with SatisfyAny one pass is enough. A null or empty list, or a null
        /// target, passes. Null entries are skipped, so with SatisfyAny a list holding only nulls
        /// fails. Children get null for libRole and the same args. For example, pass/fail/pass
        /// returns false at the second check in AND mode, and true in OR mode.
        /// </summary>
        public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
        {
            if (Checks == null || Checks.Count <= 0 || target == null)
            {
                return true;
            }

            bool isSatisfyAny = false;
            for (int i = 0; i < Checks.Count; i++)
            {
                var check = Checks[i];
                if (check != null)
                {
                    if (!check.IsReach(target, null, args))
                    {
                        if (!SatisfyAny)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        isSatisfyAny = true;
                    }
                }
            }

            if (SatisfyAny)
            {
                return isSatisfyAny;
            }

            return true;
        }
    }

    [LabelText("属性变化检测（仅响应自身属性及战斗中非自身属性变化的触发节点）")]
    public class Career_RoleAttrResultCheck : CareerBaseCheck
    {
        //check 属性变化是否是这样

        [LabelText("基础属性")]
        public EHeroAttribute CheckAttr;

        [LabelText("技能")]
        public GamePlayEvent.EExploreSkill CheckSkill;

        [LabelText("额外属性")]
        public ERoleExtraAttribute CheckEx;

        [LabelText("是否为增加")]
        public bool IsAdd;

        [LabelText("检查属性变化目标")]
        public bool CheckChangeTarget;

        [ShowIf("@CheckChangeTarget == true")]
        [LabelText("是否为友方")]
        public bool IsAlly;

        /// <summary>
        /// Expects exactly five args, with args[0] as the BattleRole whose values changed and
        /// args[3] as the ChangeInfoData. Any other count fails.
        /// </summary>
        public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
        {
            if (target == null)
                return false;

            if(args.Length == 5) 
            {
                var range = args[0] as BattleRole;
                var changeInfo = args[3] as ChangeInfoData;

                if (changeInfo == null)
                    return false;

                // The first change entry that passes every enabled filter sets the result. A
                // filter set to None is skipped, so with all three at None any first entry passes.
                var conditionPass = false;
                if(changeInfo.Datas != null)
                {
                    for (int i = 0;i < changeInfo.Datas.Count; i++)
                    {
                        var info = changeInfo.Datas[i];
                        if (CheckAttr != EHeroAttribute.None)
                        {
                            //属性值变化
                            if (info is RoleAttrChange)
                            {
                                var attr = ((RoleAttrChange)info);
                                if (CheckAttr != attr.AttrType)
                                    continue;
                                // Equal values pass in both directions. For example, with IsAdd
                                // set, a drop from 5 to 3 is skipped because 3 < 5, while 5 to 5
                                // still matches.
                                if ((IsAdd && attr.NextVaule < attr.UpVaule) || (!IsAdd && attr.NextVaule > attr.UpVaule))
                                    continue;
                            }
                            else 
                                continue;
                        }

                        // An enabled filter skips entries of any other change type. Each entry
                        // must satisfy every enabled filter by itself.
                        if (CheckSkill != GamePlayEvent.EExploreSkill.None)
                        {
                            //属性值变化
                            if (info is SkillChange)
                            {
                                var skill = ((SkillChange)info);
                                if (CheckSkill != skill.SkillType)
                                    continue;
                                if ((IsAdd && skill.NextVaule < skill.UpVaule) || (!IsAdd && skill.NextVaule > skill.UpVaule))
                                    continue;
                            }
                            else
                                continue;
                        }

                        if (CheckEx != ERoleExtraAttribute.None)
                        {
                            //属性值变化
                            if (info is RoleExtraChange)
                            {
                                var exAttr = ((RoleExtraChange)info);
                                if (CheckEx != exAttr.ExtraType)
                                    continue;
                                if ((IsAdd && exAttr.NextVaule < exAttr.UpVaule) || (!IsAdd && exAttr.NextVaule > exAttr.UpVaule))
                                    continue;
                            }
                            else
                                continue;
                        }

                        conditionPass = true;
                        break;
                    }

                }

                // The side test runs after the scan and can only turn a pass into a failure. It is
                // skipped when args[0] is not a BattleRole.
                if (CheckChangeTarget && range != null)
                {
                    if (IsAlly)
                    {
                        // With IsAlly set, the changed role must be on the checked role's side;
                        // otherwise it must be on the opposite side.
                        if (target.Role.IsAlly != range.IsAlly )
                            conditionPass = false;
                    }
                    else
                    {
                        if (target.Role.IsAlly == range.IsAlly )
                            conditionPass = false;
                    }
                }

                if (conditionPass)
                    return true;
            }

            return false;
        }
    }

    [LabelText("筛选器检查")]
    public class Career_FilterCheck : CareerBaseCheck
    {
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
        /// Extra candidate roles, hidden in the inspector, that join the role pool only outside
        /// battle.
        /// </summary>
        [HideInInspector]
        public List<BattleRole> SceneAddFilter = new List<BattleRole>();
        /// <summary>
        /// Counts what the selected filter lets through for the checked role and compares that
        /// count with CompareValue. With FilterType None, or a null filter, the count stays 0 and
        /// the comparison still runs against zero.
        /// </summary>
        public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
        {
            if (target == null ||target.Role == null)
                return false;

            var result = 0;

            switch (FilterType)
            {
                case EFilterType.RoleFilter:
                    if (RoleFilter != null)
                    {
                        var allRoles = new List<BattleRole>();
                        // In battle the pool is allies plus the current wave's enemies. Outside
                        // battle it is the hero team, the backup team and SceneAddFilter.
                        if (BattleHelper.IsInBattle)
                        {
                            allRoles.AddRange(BattleHelper.FightContent.Allies);
                            allRoles.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        }
                        else
                        {
                            allRoles.AddRange(BattleHelper.GetHeroTeamRoleList());
                            allRoles.AddRange(BattleHelper.GetHeroBackupTeamRoleList());

                            if (SceneAddFilter != null)
                                allRoles.AddRange(SceneAddFilter);
                        }

                        // Filter must run before FilterResult is read, because the count comes
                        // from that result after filtering.
                        RoleFilter.Filter(target.Role, allRoles);
                        result = RoleFilter.FilterResult.Count;
                    }
                    break;

                case EFilterType.SelfItemFilter:
                    if (SelfItemFilter != null)
                    {
                        // The role's items and traits are copied into fresh lists before
                        // filtering. Null traits give an empty list and a count of 0.
                        var items = new List<MOD_Dynamic_Item>();

                        items.AddRange(target.Role.AllItem);
                        SelfItemFilter.Filter(target.Role, items);

                        result = SelfItemFilter.FilterResult.Count;
                    }
                    break;

                case EFilterType.SelfTraitFilter:
                    if (SelfTraitFilter != null)
                    {
                        var traits = new List<MOD_Dynamic_Trait>();

                        if (target.Traits != null)
                        {
                            traits.AddRange(target.Traits);
                        }

                        SelfTraitFilter.Filter(target.Role, traits);

                        result = SelfTraitFilter.FilterResult.Count;
                    }
                    break;
            }
            var checkResult = BattleHelper.CheckCompareResult(CompareType, CompareValue, result);

            return checkResult;
        }
    }

    [LabelText("检查角色记录")]
    public class Career_RoleRecordCheck : CareerBaseCheck
    {
        public string Key;

        [LabelText("检查记录次数")]
        public bool IsCompareValue;

        [ShowIf("@IsCompareValue == true")]
        [LabelText("对比类型")]
        public ECompareType CompareType;

        [ShowIf("@IsCompareValue == true")]
        [LabelText("对比值")]
        public int CompareValue;

        [ShowIf("@IsCompareValue == false")]
        [LabelText("取反")]
        public bool Not;

        public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
        {
            // Records live on the role's map model, so a role without a model or map model fails.
            if(target == null || target.Role == null|| target.Role.Model == null || target.Role.Model.MapModel == null)
                return false;

            var unit = target.Role.Model.MapModel;
            if (IsCompareValue)
            {
                // Count mode compares the Element-type record's Count, and a missing record fails.
                // Presence mode returns whether the record exists, inverted by Not.
                var record = RecordHelper.LoadRecord(Key, GamePlayEvent.Record.ERecordType.Element, unit);
                if (record != null)
                {
                    var curVaule = record.Count;
                    var checkResult = BattleHelper.CheckCompareResult(CompareType, CompareValue, curVaule);
                    return checkResult;
                }
            }
            else
            {
                var record = RecordHelper.LoadRecord(Key, GamePlayEvent.Record.ERecordType.Element, unit);

                if (Not)
                    return record == null;
                else
                    return record != null;
            }
            
            return false;
        }
    }
}
