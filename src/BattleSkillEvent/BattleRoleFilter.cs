/*
 * Selects which battle roles a skill or event applies to, given a source role and a candidate
 * list. The configured RoleFilterData entries are applied one after another, and each pass keeps
 * only the candidates that passed the previous pass, so all conditions must hold. After that, at
 * most one narrowing step runs, in this priority: extreme value of a stat, distance in battle
 * position, or extreme buff layer count. The survivors are written to FilterResult. The fields are
 * edited in an Odin inspector, and their ShowIf strings name other members, so renaming a field
 * also means editing those strings.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using MOD;
using Sirenix.OdinInspector;
using UnityEngine;
using GamePlayEvent;

namespace BattleSkillEvent
{
    [LabelText("角色筛选器")]
    public class BattleRoleFilter : BattleSkillBaseFilter<BattleRole>
    {
        /// <summary>
        /// One condition in the RoleFilter chain. FilterType chooses which of the other fields
        /// _CanAddToResult reads; the rest are ignored for that entry.
        /// </summary>
        public class RoleFilterData : MOD_ES3Data
        {  
            
            /// <summary>
            /// Chooses the branch of the switch in _CanAddToResult that evaluates this entry.
            /// </summary>
            [LabelText("筛选类型")]
            public ERoleFilterType FilterType;

            /// <summary>
            /// Read only by RoleSideFilter. The values 0, 1 and 2 match the entries of
            /// GetRoleSideList and are compared as literals in _CanAddToResult, so the two must
            /// stay in step.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleSideFilter")]
            [ValueDropdown("GetRoleSideList")]
            [LabelText("敌我类型")]
            public int RoleSide;
            
            /// <summary>
            /// Odin calls this by name through the ValueDropdown attribute above RoleSide, so
            /// renaming the method breaks the dropdown.
            /// </summary>
            public ValueDropdownList<int> GetRoleSideList()
            {
                return new ValueDropdownList<int>()
                {
                    { "友方", 0 },
                    { "敌方", 1 },
                    { "除自身外的友方", 2 }
                };
            }
            /// <summary>
            /// Shared by BuffIdFilter (presence check) and BuffLayerFilter (layer count check),
            /// both through BuffHelper.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.BuffIdFilter || FilterType == ERoleFilterType.BuffLayerFilter")]
            [ValueDropdown("@MODHelper.EditorConfigBuffList")]
            [LabelText("buff id")]
            public int BuffId;

            /// <summary>
            /// Buffs on the target whose config BuffEffectType equals this value are counted, and
            /// that count is compared using CompareType and CompareValue.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.BuffTypeFilter")]
            [LabelText("buff 类型")]
            public EBuffEffectType BuffType;

            /// <summary>
            /// Passed as the first argument to BattleHelper.CheckCompareResult for both the buff
            /// layer filter and the buff type filter.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.BuffLayerFilter || FilterType == ERoleFilterType.BuffTypeFilter")]
            [LabelText("对比类型")]
            public ECompareType CompareType;

            /// <summary>
            /// The reference number for the layer or buff count comparison. For example, with a
            /// comparison type meaning "at least" and the value 2, a target with 3 layers would
            /// pass.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.BuffLayerFilter || FilterType == ERoleFilterType.BuffTypeFilter")]
            [LabelText("对比数量")]
            public int CompareValue;


            /// <summary>
            /// Passes when TraitHelper.GetTraitData finds a trait with this id on the target. With
            /// Not set, it passes when none is found.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.TraitIdFilter")]
            [LabelText("特质id")]
            [ValueDropdown("@MODHelper.EditorTraitIdList")]
            public int TraitId;

            /// <summary>
            /// Compared directly against target.Data.Id.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleId")]
            [LabelText("角色id")]
            [ValueDropdown("@MODHelper.EditorConfigCharacterList")]
            public int RoleId;

            /// <summary>
            /// Checked through TraitHelper.HaveTrait on the target.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.TraitTypeFilter")]
            [LabelText("特质类型")]
            public ETraitType TraitType;

            /// <summary>
            /// Compared for equality with target.Data.LifeState.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.LifeStateFilter")]
            [LabelText("生命状态")]
            public ELifeState LifeState;

            /// <summary>
            /// Checked through target.HaveRoleTag, the same call RoleSideFilter uses to detect the
            /// BeCharmed tag on the source.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleTagFilter")]
            [LabelText("生命状态")]
            public ERoleTag RoleTag;

            /// <summary>
            /// The inspector shows only one of Attribute, Skill and ExtraAttr at a time. In code,
            /// Attribute is checked first, then Skill, then ExtraAttr, and the first one that is
            /// not None supplies the target's value.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
            [LabelText("基础属性")]
            public EHeroAttribute Attribute;

            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
            [LabelText("技能")]
            public EExploreSkill Skill;

            /// <summary>
            /// The choice of ExtraAttr also decides CanCompareWithMax, because only the current HP,
            /// MP and San extra attributes have a max to compare against.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && Skill == EExploreSkill.None && Attribute == EHeroAttribute.None")]
            [LabelText("额外属性")]
            public ERoleExtraAttribute ExtraAttr;

            /// <summary>
            /// Passed to CheckCompareResult along with the reference value and the target's current
            /// value.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter")]
            [LabelText("对比类型")]
            public ECompareType ValueCompareType;
            
            /// <summary>
            /// The default reference value. It is replaced when CompareWithMaxValue is set, or when
            /// CompareWithSelf is set and a compare stat is chosen.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && CompareWithMaxValue == false && CompareWithSelf == false")]
            [LabelText("对比数量")]
            public int ValueCompareValue;

            /// <summary>
            /// If this is set, it takes precedence over CompareWithSelf in _CanAddToResult. The
            /// reference value becomes the target's own max for the chosen stat, scaled by
            /// MaxValueRatio.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && CanCompareWithMax == true && CompareWithSelf == false")]
            [LabelText("和最大值比较")]
            public bool CompareWithMaxValue;

            /// <summary>
            /// The reference value is read from the source role's stat instead of the target's, so
            /// the target's stat is compared against the caster's.
            /// </summary>
            [LabelText("和自身比较")]
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && CompareWithMaxValue == false")]
            public bool CompareWithSelf;

            /// <summary>
            /// Compare counterpart of Attribute, read from the source role. Like the target side,
            /// the first of CompareAttribute, CompareSkill and CompareExtraAttr that is not None is
            /// used.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && CompareSkill == EExploreSkill.None && CompareExtraAttr == ERoleExtraAttribute.None && CompareWithSelf == true")]
            [LabelText("对比基础属性")]
            public EHeroAttribute CompareAttribute;

            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && CompareAttribute == EHeroAttribute.None && CompareExtraAttr == ERoleExtraAttribute.None && CompareWithSelf == true")]
            [LabelText("对比技能")]
            public EExploreSkill CompareSkill;

            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && CompareSkill == EExploreSkill.None && Attribute == EHeroAttribute.None && CompareWithSelf == true")]
            [LabelText("对比额外属性")]
            public ERoleExtraAttribute CompareExtraAttr;

            /// <summary>
            /// The target passes when its Data.RoleType is one of these. An empty list lets no
            /// target pass, unless Not is set.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleTypeFilter")]
            [LabelText("角色类型")]
            public List<ERoleType> RoleTypes = new List<ERoleType>();

            /// <summary>
            /// Any one of these buff ids on the target is enough to count it as needing first aid,
            /// together with being dead or having HP below max.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleCanFirstAid")]
            [ValueDropdown("@MODHelper.EditorConfigBuffList")]
            [LabelText("可移除异常状态")]
            public List<int> CanRemoveBuffs = new List<int>();
            
            /// <summary>
            /// Searched by Id, first in target.Data.Equips and then in target.Data.Weapons.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleHaveSpecificEquip")]
            [LabelText("装备id")]
            [ValueDropdown("@MODHelper.EditorConfigItemList")]
            public int EquipItemId;

            /// <summary>
            /// The target's max is truncated to an int first and then multiplied by this ratio. For
            /// example, a max HP of 120 with a ratio of 0.5 gives a reference value of 60. The
            /// default of 1.0 compares against the full max.
            /// </summary>
            [ShowIf("@FilterType == ERoleFilterType.RoleValueFilter && CanCompareWithMax == true && CompareWithMaxValue == true")]
            [LabelText("最大值比例")]
            public float MaxValueRatio = 1.0f;
            /// <summary>
            /// Used only by the ShowIf conditions, to decide whether the max comparison options can
            /// be shown for the chosen stat.
            /// </summary>
            public bool CanCompareWithMax
            {
                get
                {
                    // Any filter type other than RoleValueFilter has no stat to take a max from.
                    if (FilterType != ERoleFilterType.RoleValueFilter) return false;
                    if (Attribute != EHeroAttribute.None) return true;
                    if (Skill != EExploreSkill.None) return true;
                    // Among the extra attributes, only the three current values (HP, MP and San)
                    // have a max, so any other extra attribute returns false.
                    if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        if (ExtraAttr == ERoleExtraAttribute.CurrentHp || ExtraAttr == ERoleExtraAttribute.CurrentMp || ExtraAttr == ERoleExtraAttribute.CurrentSan)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            
            /// <summary>
            /// Inverts the result for most filter types. RoleSideFilter and RoleValueFilter hide it
            /// in the inspector, and their cases in _CanAddToResult never read it.
            /// </summary>
            [ShowIf("@FilterType != ERoleFilterType.RoleSideFilter && FilterType != ERoleFilterType.RoleValueFilter")]
            [LabelText("取反")]
            public bool Not;
        }
        /// <summary>
        /// Each member is handled by one case in _CanAddToResult. A member with no case leaves the
        /// result false, so every target would fail that condition.
        /// </summary>
        public enum ERoleFilterType
        {
            [LabelText("按敌我筛选")]
            RoleSideFilter,
            [LabelText("按角色类型筛选")]
            RoleTypeFilter,
            [LabelText("按buff id 筛选")]
            BuffIdFilter,
            [LabelText("按buff层数筛选")]
            BuffLayerFilter,
            [LabelText("按特质id筛选")]
            TraitIdFilter,
            [LabelText("按特质类型筛选")]
            TraitTypeFilter,
            [LabelText("按生命状态筛选")]
            LifeStateFilter,
            [LabelText("按角色tag筛选")]
            RoleTagFilter,
            [LabelText("按角色能否行动筛选")]
            RoleCanActionFilter,
            [LabelText("按角色身上是否有道具筛选")]
            RoleHaveItemFilter,
            [LabelText("按角色是否可组队筛选")]
            RoleCanEnterTeam,
            [LabelText("按角色能否急救筛选")]
            RoleCanFirstAid,
            [LabelText("按角色数值筛选")]
            RoleValueFilter,
            [LabelText("按角色能否被搜身筛选")]
            RoleCanBeSearchedItemFilter,
            [LabelText("按buff类型筛选")]
            BuffTypeFilter,
            [LabelText("按角色是否为召唤物筛选")]
            IsSummonRoleFilter,
            [LabelText("按角色是否有指定装备")]
            RoleHaveSpecificEquip,
            [LabelText("按角色是否在战斗队列中")]
            RoleInBattleTeam,
            [LabelText("按角色ID筛选")]
            RoleId,
		}

        /// <summary>
        /// With None, _GetDistanceFilterResult returns null, and Filter then keeps the candidate
        /// list unchanged.
        /// </summary>
        public enum EDistanceFilterType
	    {
	        None,
	        [LabelText("最近的")]
	        Nearest,
	        [LabelText("最远的")]
	        Farthest,
	    }

	    /// <summary>
	    /// Shared by the stat extreme step and the buff layer extreme step. None makes both of them
	    /// leave the list as it is.
	    /// </summary>
	    public enum EValueMinMaxType
    	{
    	    None,
    	    [LabelText("最大")]
    	    Max,
    	    [LabelText("最小")]
    	    Min,
    	}

	    /// <summary>
	    /// Applied in list order. Each entry only sees the roles that passed the entries before it.
	    /// </summary>
	    [LabelText("筛选条件")]
        public List<RoleFilterData> RoleFilter = new List<RoleFilterData>();

	    /// <summary>
	    /// The three narrowing toggles hide each other in the inspector. If saved data has more
	    /// than one set, Filter uses the first of max/min, distance, then buff layer.
	    /// </summary>
	    [ShowIf("@EnableDistanceFilter == false && EnableBuffLayerFilter == false")]
        [LabelText("最值筛选")]
	    public bool EnableMaxMinFilter;

	    /// <summary>
	    /// As in RoleFilterData, the first of Attribute, Skill and ExtraAttr that is not None
	    /// supplies the value compared in _GetMaxMinFilterResult.
	    /// </summary>
	    [ShowIf("@EnableMaxMinFilter == true && Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None")]
        [LabelText("基础属性")]
	    public EHeroAttribute Attribute;

	    [ShowIf("@EnableMaxMinFilter == true && Attribute == EHeroAttribute.None && ExtraAttr == ERoleExtraAttribute.None")]
        [LabelText("技能")]
	    public GamePlayEvent.EExploreSkill Skill;

	    [ShowIf("@EnableMaxMinFilter == true && Skill == EExploreSkill.None && Attribute == EHeroAttribute.None")]
        [LabelText("额外属性")]
	    public ERoleExtraAttribute ExtraAttr;

        /// <summary>
        /// Max keeps the roles with the highest value and Min those with the lowest. Ties are all
        /// kept.
        /// </summary>
        [ShowIf("@EnableMaxMinFilter == true")]
	    [LabelText("最值类型")]
	    public EValueMinMaxType MaxMinType;

        /// <summary>
        /// Narrows to a single role based on PositionInBattle relative to the source. The source
        /// itself is never picked.
        /// </summary>
        [ShowIf("@EnableMaxMinFilter == false && EnableBuffLayerFilter == false")]
	    [LabelText("距离筛选")]
        public bool EnableDistanceFilter;

        /// <summary>
        /// Nearest picks the smallest position difference and Farthest the largest.
        /// </summary>
        [ShowIf("@EnableDistanceFilter == true")]
	    [LabelText("距离类型")]
        public EDistanceFilterType DistanceFilterType;

	    /// <summary>
	    /// Keeps the roles with the most or fewest layers of BuffId. A role without the buff counts
	    /// as having 0 layers.
	    /// </summary>
	    [ShowIf("@EnableMaxMinFilter == false && EnableDistanceFilter == false")]
        [LabelText("buff 层数最值筛选")]
	    public bool EnableBuffLayerFilter;

	    /// <summary>
	    /// The buff whose layers are counted by _GetBuffLayerFilterResult. It is separate from the
	    /// per-entry BuffId in RoleFilterData.
	    /// </summary>
	    [ShowIf("@EnableBuffLayerFilter == true")]
        [ValueDropdown("@MODHelper.EditorConfigBuffList")]
        [LabelText("buff id")]
        public int BuffId;
        
        /// <summary>
        /// With None, _GetBuffLayerFilterResult returns null and the candidates stay unchanged.
        /// </summary>
        [ShowIf("@EnableBuffLayerFilter == true")]
        [LabelText("最值类型")]
        public EValueMinMaxType BuffLayerMaxMinType;

	    /// <summary>
	    /// Callers read the outcome from FilterResult, not from a return value. The input list is
	    /// copied before filtering, so filterSource itself is not changed.
	    /// </summary>
	    public override void Filter(BattleRole source, List<BattleRole> filterSource)
        {
            // A fresh list is assigned on every call, so a result from an earlier call is never
            // carried over, even when the method returns early.
            FilterResult = new List<BattleRole>();
            // A missing source or empty input leaves FilterResult empty.
            if (source == null || filterSource == null || filterSource.Count == 0)
            {
                return;
            }
            //根据筛选条件筛选
            if (RoleFilter == null || RoleFilter.Count == 0)
            {
                // With no conditions configured, the result is empty rather than all candidates.
                return;
            }

            // tempRoles holds the survivors of the passes so far and starts as a copy of the
            // input.
            var tempRoles = new List<BattleRole>();
            tempRoles.AddRange(filterSource);

            var tempRoleList = new List<BattleRole>();
            if (RoleFilter != null)
            {
                // Example: with conditions "enemy" and then "has buff X", and candidates A (enemy
                // with X), B (enemy) and C (ally), the first pass keeps A and B, and the second
                // keeps only A.
                for (int j = 0; j < RoleFilter.Count; j++)
                {
                    tempRoleList.Clear();
                    for (int i = 0; i < tempRoles.Count; i++)
                    {
                        // Evaluates one condition for one role, using the source for side, charm
                        // and compare-with-self checks.
                        if (_CanAddToResult(RoleFilter[j], source, tempRoles[i]))
                        {
                            tempRoleList.Add(tempRoles[i]);
                        }
                    }
                    // Swaps the survivors in, so the next condition only tests them. An empty
                    // result here leaves all later passes empty.
                    tempRoles.Clear();
                    tempRoles.AddRange(tempRoleList);
                }
            }
            //筛选最值
            if (tempRoles.Count > 0)
            {
                // Only one narrowing step runs. Max/min replaces the list with its result, which
                // can be the same list object when it returns early. That is why it copies into rs
                // before clearing tempRoles.
                if (EnableMaxMinFilter)
                {
                    var rs = new List<BattleRole>(_GetMaxMinFilterResult(tempRoles));
                    tempRoles.Clear();
                    tempRoles.AddRange(rs);
                }
                else if (EnableDistanceFilter)
                {
                    // A null result, when the distance type is None or only the source remains,
                    // keeps the current candidates.
                    var obj = _GetDistanceFilterResult(source, tempRoles);
                    if (obj != null)
                    {
                        tempRoles.Clear();
                        tempRoles.Add(obj);
                    }
                }
                else if (EnableBuffLayerFilter)
                {
                    // A null result means there was nothing to narrow, so the candidates are kept.
                    var rs = _GetBuffLayerFilterResult(tempRoles);
                    if (rs != null)
                    {
                        tempRoles.Clear();
                        tempRoles.AddRange(rs);
                    }
                }
            }
            // Whatever survived the conditions and the optional narrowing step becomes the public
            // result.
            FilterResult.AddRange(tempRoles);
        }

        /// <summary>
        /// Decides whether one target passes one condition. A null entry, source or target always
        /// fails. The Not flag is applied inside each case, not after the switch.
        /// </summary>
        private bool _CanAddToResult(RoleFilterData filterData, BattleRole source, BattleRole target)
        {
            if (filterData == null || source == null || target == null)
            {
                return false;
            }

            // Stays false for any case that does not set it, including a filter type with no case.
            var filterReuslt = false;

            //取反
            var isNot = filterData.Not;
            
            var roleFilterType = filterData.FilterType;
            switch (roleFilterType)
            {
                case ERoleFilterType.RoleSideFilter:
                    // A charmed source (BeCharmed tag) swaps sides, so its friends are the roles
                    // on the opposite IsAlly side and its enemies are on its own side.
                    var isCharmed = source.HaveRoleTag(ERoleTag.BeCharmed);
                    //选友方
                    var isFriend = filterData.RoleSide == 0 && ((!isCharmed && target.IsAlly == source.IsAlly) || (isCharmed && target.IsAlly != source.IsAlly));
                    //选敌方
                    var isEnemy = filterData.RoleSide == 1 && ((!isCharmed && target.IsAlly != source.IsAlly) || (isCharmed && target.IsAlly == source.IsAlly)) && target != source;
                    //除自身外的友方
                    var isOtherFriend = filterData.RoleSide == 2 && ((!isCharmed && target.IsAlly == source.IsAlly) || (isCharmed && target.IsAlly != source.IsAlly)) && target != source;
                    // With side 0 and no charm, the source passes as its own friend. When the
                    // source is charmed, it has the opposite side from itself under the swapped
                    // rule and drops out. Sides 1 and 2 exclude the source explicitly.
                    filterReuslt = (isFriend || isEnemy || isOtherFriend);
                    break;
                // Contains is called on RoleTypes directly, so this case depends on that list
                // being present.
                case ERoleFilterType.RoleTypeFilter:
                    if (isNot)
                    {
                        filterReuslt = !filterData.RoleTypes.Contains(target.Data.RoleType);
                    }
                    else
                    {
                        filterReuslt = filterData.RoleTypes.Contains(target.Data.RoleType);
                    }
                    break;
                case ERoleFilterType.BuffIdFilter:
                    if (isNot)
                    {
                        filterReuslt = !BuffHelper.HaveBuff(target, filterData.BuffId);
                    }
                    else
                    {
                        filterReuslt = BuffHelper.HaveBuff(target, filterData.BuffId);
                    }
                    break;
                // A target without the buff is treated as having 0 layers, so a comparison such as
                // "less than 1" matches roles that lack the buff entirely.
                case ERoleFilterType.BuffLayerFilter:
                    var have = BuffHelper.HaveBuff(target, filterData.BuffId);
                    var curLayer = 0;
                    if (isNot)
                    {
                        if (have)
                        {
                            var tbuff = BuffHelper.GetBuff(target, filterData.BuffId);
                            curLayer = tbuff.CurLayer;
                        }
                        filterReuslt = !BattleHelper.CheckCompareResult(filterData.CompareType, filterData.CompareValue, curLayer);
                    }
                    else
                    {
                        if (have)
                        {
                            var tbuff = BuffHelper.GetBuff(target, filterData.BuffId);
                            curLayer = tbuff.CurLayer;
                        }
                        filterReuslt = BattleHelper.CheckCompareResult(filterData.CompareType, filterData.CompareValue, curLayer);
                    }
                    break;
                // Presence is taken from whether GetTraitData returns a value, not from a separate
                // check.
                case ERoleFilterType.TraitIdFilter:
                    if (isNot)
                    {
                        filterReuslt = TraitHelper.GetTraitData(target, filterData.TraitId) == null;
                    }
                    else
                    {
                        filterReuslt = TraitHelper.GetTraitData(target, filterData.TraitId) != null;
                    }
                    break;
                case ERoleFilterType.TraitTypeFilter:
                    if (isNot)
                    {
                        filterReuslt = !TraitHelper.HaveTrait(target, filterData.TraitType);
                    }
                    else
                    {
                        filterReuslt = TraitHelper.HaveTrait(target, filterData.TraitType);
                    }
                    break;
                case ERoleFilterType.LifeStateFilter:
                    if (isNot)
                    {
                        filterReuslt = target.Data.LifeState != filterData.LifeState;
                    }
                    else
                    {
                        filterReuslt = target.Data.LifeState == filterData.LifeState;
                    }
                    break;
                case ERoleFilterType.RoleTagFilter:
                    if (isNot)
                    {
                        filterReuslt = !target.HaveRoleTag(filterData.RoleTag);
                    }
                    else
                    {
                        filterReuslt = target.HaveRoleTag(filterData.RoleTag);
                    }
                    break;
                // A role passes when IsUnableAct is false, which means it can act. Not selects the
                // roles that cannot act.
                case ERoleFilterType.RoleCanActionFilter:
                    if (isNot)
                    {
                        filterReuslt = target.IsUnableAct;
                    }
                    else
                    {
                        filterReuslt = !target.IsUnableAct;
                    }
                    break;
                // Passes when GetCurrentAllItem returns at least one item. Not selects roles with
                // none.
                case ERoleFilterType.RoleHaveItemFilter:
                    var items = target.GetCurrentAllItem();
                    if (isNot)
                    {
                        filterReuslt = items.Count <= 0;
                    }
                    else
                    {
                        filterReuslt = items.Count > 0;
                    }
                    break;
                // Only a non-ally whose Model, MapModel and Npc are all present can pass. The role
                // qualifies if any of its relations is a TeamRelation whose ShowCheck and
                // ActiveCheck both return true. Allies get false before Not is applied, so with
                // Not they pass.
                case ERoleFilterType.RoleCanEnterTeam:
                    var filterResult = false;
                    //敌人
                    if (!target.IsAlly && target.Model != null && target.Model.MapModel != null && target.Model.MapModel.Npc != null)
                    {
                        var relations = target.Model.MapModel.Npc.Relations;
                        for (int i = 0; i < relations.Count; i++)
                        {
                            var tRelation = relations[i];
                            if (tRelation is TeamRelation)
                            {
                                var tTeamRelation = tRelation as TeamRelation;
                                if (tTeamRelation.ShowCheck() && tTeamRelation.ActiveCheck())
                                {
                                    filterResult = true;
                                    break;
                                }
                            }
                        }
                    }
                    filterReuslt = isNot ? !filterResult : filterResult;
                    break;
                // A target needs first aid if it is dead, has current HP below max HP, or carries
                // any buff from CanRemoveBuffs. Not selects only targets with none of these three.
                case ERoleFilterType.RoleCanFirstAid:
                    var isLowHp = target.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp) <
                             target.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp);
                    var isDeath = target.IsDeath;
                    var hasBadBuffs = false;
                    // Stops at the first listed buff found. An empty list leaves only the death
                    // and HP checks.
                    for (int i = 0; i < filterData.CanRemoveBuffs.Count; i++)
                    {
                        var tBuffId = filterData.CanRemoveBuffs[i];
                        if (BuffHelper.HaveBuff(target, tBuffId))
                        {
                            hasBadBuffs = true;
                            break;
                        }
                    }
                    if (isNot)
                    {
                        filterReuslt = !isDeath && !isLowHp && !hasBadBuffs;
                    }
                    else
                    {
                        filterReuslt = isDeath || isLowHp || hasBadBuffs;
                    }
                    break;
                // Compares one stat of the target against a reference value. The Not flag is not
                // read in this case.
                case ERoleFilterType.RoleValueFilter:
                    // Starts as the fixed ValueCompareValue, converted to float, and may be
                    // replaced below.
                    float value = filterData.ValueCompareValue;
                    var curValue = 0f;
                    // If Attribute, Skill and ExtraAttr are all None, the current value stays 0.
                    if (filterData.Attribute != EHeroAttribute.None)
                    {
                        curValue = target.Data.GetAttributeValue(filterData.Attribute);
                    }
                    else if (filterData.Skill != EExploreSkill.None)
                    {
                        curValue = target.Data.GetSkillValue(filterData.Skill);
                    }
                    else if (filterData.ExtraAttr != ERoleExtraAttribute.None)
                    {
                        curValue = target.Data.GetRoleExtraAttrValue(filterData.ExtraAttr);
                    }
                    // The max comparison is checked before CompareWithSelf, so it wins when both
                    // are set. It uses the target's own max, not the source's.
                    if (filterData.CompareWithMaxValue)
                    {
                        if (filterData.Attribute != EHeroAttribute.None)
                        {
                            // The cast to int happens before the multiplication, so a fractional
                            // max is truncated first.
                            value = (int)(target.Data.Attribute.GetMaxValue(filterData.Attribute)) * filterData.MaxValueRatio;
                        }
                        else if (filterData.Skill != EExploreSkill.None)
                        {
                            value = (int)(target.Data.GetSkillMaxValue(filterData.Skill)) * filterData.MaxValueRatio;
                        }
                        else if (filterData.ExtraAttr != ERoleExtraAttribute.None)
                        {
                            value = (int)(target.Data.GetRoleExtraAttrMaxValue(filterData.ExtraAttr)) * filterData.MaxValueRatio;
                        }
                    }
                    else if (filterData.CompareWithSelf)
                    {
                        // The reference value comes from the source role. If all three compare
                        // stats are None, ValueCompareValue stays in effect.
                        if (filterData.CompareAttribute != EHeroAttribute.None)
                        {
                            value = source.Data.GetAttributeValue(filterData.CompareAttribute);
                        }
                        else if (filterData.CompareSkill != EExploreSkill.None)
                        {
                            value = source.Data.GetSkillValue(filterData.CompareSkill);
                        }
                        else if (filterData.CompareExtraAttr != ERoleExtraAttribute.None)
                        {
                            value = source.Data.GetRoleExtraAttrValue(filterData.CompareExtraAttr);
                        }
                    }
                    // The argument order is compare type, reference value, then the target's
                    // current value. CheckCompareResult decides how the two values are related
                    // under that type.
                    filterReuslt = BattleHelper.CheckCompareResult(filterData.ValueCompareType, value, curValue);
                    break;
                case ERoleFilterType.RoleCanBeSearchedItemFilter:
                    if (isNot)
                    {
                        filterReuslt = !target.Data.CanBeSearchedItems;
                    }
                    else
                    {
                        filterReuslt = target.Data.CanBeSearchedItems;
                    }
                    break;
                // Counts the target's buffs whose config has the chosen BuffEffectType, then
                // compares the count. Buffs with no Config are not counted. If Data or BuffList is
                // null, the result stays false whether or not Not is set.
                case ERoleFilterType.BuffTypeFilter:
                    if (target.Data != null && target.Data.BuffList != null)
                    {
                        // Example: with two buffs of the chosen type, the comparison uses a count
                        // of 2 against CompareValue.
                        var targetTypeBuffs = target.Data.BuffList.Where(o => o.Config != null && o.Config.BuffEffectType == filterData.BuffType).ToList();
                        if (isNot)
                        {
                            filterReuslt = !BattleHelper.CheckCompareResult(filterData.CompareType, filterData.CompareValue, targetTypeBuffs.Count);
                        }
                        else
                        {
                            filterReuslt = BattleHelper.CheckCompareResult(filterData.CompareType, filterData.CompareValue, targetTypeBuffs.Count);
                        }
                    }
                    break;
                case ERoleFilterType.IsSummonRoleFilter:
                    if (isNot)
                    {
                        filterReuslt = !target.IsSummonRole;
                    }
                    else
                    {
                        filterReuslt = target.IsSummonRole;
                    }

                    break;
                // Unlike the other cases, this one returns directly instead of setting the result
                // and breaking.
                case ERoleFilterType.RoleHaveSpecificEquip:
                    if (target.Data != null)
                    {
                        // Equips is searched first. Weapons is searched only if nothing matched
                        // there, and null entries in either list are skipped.
                        MOD_Dynamic_Item equip = null;
                        if (target.Data.Equips != null)
                        {
                            equip = target.Data.Equips.Find(o => o != null && o.Id == filterData.EquipItemId);
                        }

                        if (equip == null && target.Data.Weapons != null)
                        {
                            equip = target.Data.Weapons.Find(o => o != null && o.Id == filterData.EquipItemId);
                        }
                        // With Not set, the target passes only when neither list holds the item.
                        if (isNot)
                        {
                            return equip == null;
                        }
                        return equip != null;
                    }

                    break;
                // Which list counts as the team depends on whether a battle is running.
                case ERoleFilterType.RoleInBattleTeam:
                    //战斗中
                    if (BattleHelper.IsInBattle)
                    {
                        // During a fight, allies are checked against FightContent.Allies, and
                        // other roles only against the current wave's enemies.
                        if (target.IsAlly)
                        {
                            if (isNot)
                            {
                                filterReuslt = !BattleHelper.FightContent.Allies.Contains(target);
                            }
                            else
                            {
                                filterReuslt = BattleHelper.FightContent.Allies.Contains(target);
                            }
                        }
                        else
                        {
                            if (isNot)
                            {
                                filterReuslt = !BattleHelper.FightContent.CurWaveEnemies.Contains(target);
                            }
                            else
                            {
                                filterReuslt = BattleHelper.FightContent.CurWaveEnemies.Contains(target);
                            }
                        }
                    }
                    //普通回合制（战斗界面已经生成，但还没到战斗）
                    else
                    {
                        // Outside a fight, only allies are checked, against the hero team list.
                        // For any other role the result stays false whether or not Not is set.
                        if (target.IsAlly)
                        {
                            var tTeam = BattleHelper.GetHeroTeamRoleList();
                            if (isNot)
                            {
                                filterReuslt = !tTeam.Contains(target);
                            }
                            else
                            {
                                filterReuslt = tTeam.Contains(target);
                            }
                        }
                    }
                    break;
                // Compares the role's configured id, so every role sharing that id passes.
                case ERoleFilterType.RoleId:
                    if (isNot)
                    {
                        filterReuslt = target.Data.Id != filterData.RoleId;
                    }
                    else
                    {
                        filterReuslt = target.Data.Id == filterData.RoleId;
                    }
                    break;
            }
            return filterReuslt;
        }

        /// <summary>
        /// Returns every role tied for the highest or lowest value of the chosen stat. If no stat
        /// or no extreme type is chosen, it returns the input list itself rather than a copy.
        /// </summary>
        private List<BattleRole> _GetMaxMinFilterResult(List<BattleRole> roles)
        {
            if (Attribute == EHeroAttribute.None && Skill == EExploreSkill.None && ExtraAttr == ERoleExtraAttribute.None)
            {
                return roles;
            }
            if (MaxMinType == EValueMinMaxType.None)
            {
                return roles;
            }
            // The first pass finds the extreme value, and the second pass keeps every role that
            // equals it. For example, values 5, 8 and 8 give a max of 8 and two roles.
            var rs = new List<BattleRole>();

            if (MaxMinType == EValueMinMaxType.Max)
            {
                // Starting at int.MinValue means any value read in the loop becomes the first max.
                // The same holds for int.MaxValue in the Min branch.
                var max = int.MinValue;
                for (int i = 0; i < roles.Count; i++)
                {
                    var tRole = roles[i];
                    var curValue = 0;
                    if (Attribute != EHeroAttribute.None)
                    {
                        curValue = tRole.Data.GetAttributeValue(Attribute);
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        curValue = tRole.Data.GetSkillValue(Skill);
                    }
                    else if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        curValue = tRole.Data.GetRoleExtraAttrValue(ExtraAttr);
                    }
                    if (curValue > max)
                    {
                        max = curValue;
                    }
                }
                // The value is read again for each role instead of being cached from the first
                // pass, so the two passes agree only while the role data stays the same between
                // them.
                for (int i = 0; i < roles.Count; i++)
                {
                    var tRole = roles[i];
                    var curValue = 0;
                    if (Attribute != EHeroAttribute.None)
                    {
                        curValue = tRole.Data.GetAttributeValue(Attribute);
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        curValue = tRole.Data.GetSkillValue(Skill);
                    }
                    else if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        curValue = tRole.Data.GetRoleExtraAttrValue(ExtraAttr);
                    }
                    if (curValue == max)
                    {
                        rs.Add(tRole);
                    }
                }
            }
            else if (MaxMinType == EValueMinMaxType.Min)
            {
                // Mirrors the Max branch, keeping all roles that share the lowest value.
                var min = int.MaxValue;
                for (int i = 0; i < roles.Count; i++)
                {
                    var tRole = roles[i];
                    var curValue = 0;
                    if (Attribute != EHeroAttribute.None)
                    {
                        curValue = tRole.Data.GetAttributeValue(Attribute);
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        curValue = tRole.Data.GetSkillValue(Skill);
                    }
                    else if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        curValue = tRole.Data.GetRoleExtraAttrValue(ExtraAttr);
                    }
                    if (curValue < min)
                    {
                        min = curValue;
                    }
                }
                for (int i = 0; i < roles.Count; i++)
                {
                    var tRole = roles[i];
                    var curValue = 0;
                    if (Attribute != EHeroAttribute.None)
                    {
                        curValue = tRole.Data.GetAttributeValue(Attribute);
                    }
                    else if (Skill != EExploreSkill.None)
                    {
                        curValue = tRole.Data.GetSkillValue(Skill);
                    }
                    else if (ExtraAttr != ERoleExtraAttribute.None)
                    {
                        curValue = tRole.Data.GetRoleExtraAttrValue(ExtraAttr);
                    }
                    if (curValue == min)
                    {
                        rs.Add(tRole);
                    }
                }
            }
            return rs;
        }

	    /// <summary>
	    /// Returns the single role closest to or farthest from the source by PositionInBattle. It
	    /// returns null when no choice can be made, and Filter then keeps the candidates.
	    /// </summary>
	    private BattleRole _GetDistanceFilterResult(BattleRole source, List<BattleRole> filterRoles)
	    {
	        if (source == null)
	        {
	            return null;
	        }
	        // No distance type means there is nothing to choose by.
	        if (DistanceFilterType == EDistanceFilterType.None)
	        {
	            return null;
	        }
            //去掉自己后
	        var filterRs = filterRoles.Where(o => o != source).ToList();
	        // If the source was the only candidate, nothing remains and null is returned.
	        if (filterRs.Count > 0)
	        {
	            switch (DistanceFilterType)
	            {
                    //位置差最小
	                case EDistanceFilterType.Nearest:
	                    // OrderBy is a stable sort, so among roles at equal distance the one
	                    // earliest in the list wins.
	                    return filterRs.OrderBy(o => Mathf.Abs(source.PositionInBattle - o.PositionInBattle)).First();
                    //位置差最大
                    case EDistanceFilterType.Farthest:
	                    // Ordering by the negative distance puts the largest difference first.
	                    // Ties again go to the earliest role in the list.
	                    return filterRs.OrderBy(o => - Mathf.Abs(source.PositionInBattle - o.PositionInBattle)).First();
	            }
	        }
	        return null;
	    }

        /// <summary>
        /// Keeps the roles with the fewest or most layers of BuffId, counting a missing buff as 0.
        /// It returns null for a null list, a None type, an empty list, or an empty result.
        /// </summary>
        private List<BattleRole> _GetBuffLayerFilterResult(List<BattleRole> filterRoles)
        {
            if (filterRoles == null)
            {
                return null;
            }
            if (BuffLayerMaxMinType == EValueMinMaxType.None)
            {
                return null;
            }
            if (filterRoles.Count > 0)
            {
                var rs = new List<BattleRole>();

                // Example for Min: A has 3 layers, B has no buff and C has 2. A sets the min to 3.
                // B resets the min to 0 and replaces A. C matches neither case, so only B is kept.
                if (BuffLayerMaxMinType == EValueMinMaxType.Min)
                {
                    var min = int.MaxValue;
                    for (int i = 0; i < filterRoles.Count; i++)
                    {
                        var tRole = filterRoles[i];
                        //没有buff值为0
                        if (BuffHelper.HaveBuff(tRole, BuffId))
                        {
                            // The layer is read only after HaveBuff confirms the buff exists, so
                            // GetBuff is called only for roles that carry the buff.
                            var tCurLayer = BuffHelper.GetBuff(tRole, BuffId).CurLayer;
                            if (tCurLayer < min)
                            {
                                rs.Clear();
                                min = tCurLayer;
                                rs.Add(tRole);
                            }
                            else if (tCurLayer == min)
                            {
                                rs.Add(tRole);
                            } 
                        }
                        else
                        {
                            // The list is cleared only when the 0 from a missing buff beats the
                            // current min. If the min is already 0, the role is added as a tie.
                            if (min > 0)
                            {
                                rs.Clear();
                            }
                            min = 0;
                            rs.Add(tRole);
                        }
                    }
                }
                else if (BuffLayerMaxMinType == EValueMinMaxType.Max)
                {
                    // Starting at 0 rather than int.MinValue makes roles without the buff, counted
                    // as 0, comparable to roles that have it.
                    var max = 0;
                    for (int i = 0; i < filterRoles.Count; i++)
                    {
                        var tRole = filterRoles[i];
                        if (BuffHelper.HaveBuff(tRole, BuffId))
                        {
                            var tCurLayer = BuffHelper.GetBuff(tRole, BuffId).CurLayer;
                            if (tCurLayer > max)
                            {
                                rs.Clear();
                                max = tCurLayer;
                                rs.Add(tRole);
                            }
                            else if (tCurLayer == max)
                            {
                                rs.Add(tRole);
                            }
                        }
                        //没有buff当做0
                        else
                        {
                            // A role without the buff joins only while no role with a positive
                            // layer count has been seen. Example: B with no buff, then A with 2
                            // layers, then C with no buff gives [A]. If all roles lack the buff,
                            // all are kept.
                            if (max == 0)
                            {
                                max = 0;
                                rs.Add(tRole);
                            }
                        }
                    }
                }
                // An empty result is turned into null, so Filter keeps the candidates unchanged.
                if (rs.Count > 0)
                {
                    return rs;
                }
            }
            return null;
        }
	}
}
