/*
 * Condition that runs a role, item or trait filter for the source, counts the survivors and
 * compares that count with CompareValue using CompareType. The role variant builds its candidate
 * pool from the live fight, or outside battle from the hero teams plus SceneAddFilter. It then
 * writes the filtered roles into the source's current behaviour data, so that data holds the
 * latest result. GetConditionType inspects the filter setup and reports the dependencies it
 * implies, such as needing a human or communicating role or a weapon type.
 */
using Sirenix.OdinInspector;
using System.Collections.Generic;
using Game;
using UnityEngine;

namespace BattleSkillEvent
{
    /// <summary>
    /// 筛选器检查
    /// </summary>
    [LabelText("筛选器检查")]
    [HelpLink("https://docs.example/battle-skill#REMqU")]
    public class FilterCheck : BattleSkillBaseCheck
    {
        /// <summary>
        /// Chooses which filter field IsReach uses; None leaves the count at zero.
        /// </summary>
        public enum EFilterType : int
        {
            None = 0,
            [LabelText("角色筛选器")] RoleFilter = 1,
            [LabelText("自身道具筛选器")] SelfItemFilter = 2,
            [LabelText("自身特质筛选器")] SelfTraitFilter = 3,
        }

        [LabelText("筛选器类型")] public EFilterType FilterType;

        [LabelText("角色筛选器")]
        [ShowIf("@FilterType == EFilterType.RoleFilter")]
        public BattleRoleFilter RoleFilter = new BattleRoleFilter();
        
        [LabelText("自身道具筛选器")]
        [ShowIf("@FilterType == EFilterType.SelfItemFilter")]
        public BattleItemFilter SelfItemFilter = new BattleItemFilter();
        
        [LabelText("自身特质筛选器")]
        [ShowIf("@FilterType == EFilterType.SelfTraitFilter")]
        public BattleTraitFilter SelfTraitFilter = new BattleTraitFilter();
        
        [LabelText("对比类型")] public MOD.ECompareType CompareType;

        [LabelText("对比数量")] public int CompareValue;

        /// <summary>
        /// Extra roles added to the candidate pool, used only for role filtering outside battle; it
        /// is not cleared here, so whatever was put in stays in the pool for every later call.
        /// </summary>
        [HideInInspector]
        public List<Game.BattleRole> SceneAddFilter = new List<Game.BattleRole>();
        
        public override bool IsReach(Game.BattleRole source)
        {
            // A null source fails outright, before any filter runs or any behaviour data is
            // written.
            if (source == null)
            {
                return false;
            }
            // Stays zero for None or a null filter, so the comparison then runs against an empty
            // count.
            int filterValue = 0;
            switch (FilterType)
            {
                case EFilterType.RoleFilter:
                {
                    if (RoleFilter != null)
                    {
                        List<Game.BattleRole> filterList = new List<Game.BattleRole>();
                        // In battle the pool is allies plus the current wave's enemies; out of
                        // battle it is the main and backup hero teams plus SceneAddFilter.
                        if (BattleHelper.IsInBattle)
                        {
                            filterList.AddRange(BattleHelper.FightContent.Allies);
                            filterList.AddRange(BattleHelper.FightContent.CurWaveEnemies);
                        }
                        else
                        {
                            filterList.AddRange(BattleHelper.GetHeroTeamRoleList());
                            filterList.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
                            if (SceneAddFilter != null)
                            {
                                filterList.AddRange(SceneAddFilter);
                            }
                        }

                        // The survivors are read back from RoleFilter.FilterResult after this
                        // call, both for the copy into behaviour data and for the count.
                        RoleFilter.Filter(source, filterList);
                        // The list is created on demand and cleared before copying, so FilterRoles
                        // holds only this call's result, not an accumulation of earlier checks.
                        if (source != null && source.CurrentBehaviourData != null)
                        {
                            if (source.CurrentBehaviourData.FilterRoles == null)
                            {
                                source.CurrentBehaviourData.FilterRoles = new List<Game.BattleRole>();
                            }
                            source.CurrentBehaviourData.FilterRoles.Clear();
                            source.CurrentBehaviourData.FilterRoles.AddRange(RoleFilter.FilterResult);
                        }
                        
                        // Example: if 3 of 7 candidates survive and CompareValue is 2, the final
                        // comparison is made on 3 against 2.
                        filterValue = RoleFilter.FilterResult.Count;
                    }

                    break;
                }
                case EFilterType.SelfItemFilter:
                {
                    if (SelfItemFilter != null)
                    {
                        List<MOD_Dynamic_Item> filterList = new List<MOD_Dynamic_Item>();
                        // Item filtering only looks at the source's own items, copied into a new
                        // list before filtering.
                        filterList.AddRange(source.AllItem);
                        SelfItemFilter.Filter(source, filterList);
                        filterValue = SelfItemFilter.FilterResult.Count;
                    }

                    break;
                }
                case EFilterType.SelfTraitFilter:
                {
                    if (SelfTraitFilter != null)
                    {
                        List<MOD_Dynamic_Trait> filterList = new List<MOD_Dynamic_Trait>();

                        // Missing data or a missing trait list leaves the pool empty instead of
                        // throwing, so the count is then zero.
                        if (source.Data != null && source.Data.Traits != null)
                        {
                            filterList.AddRange(source.Data.Traits);
                        }
                        SelfTraitFilter.Filter(source, filterList);
                        filterValue = SelfTraitFilter.FilterResult.Count;
                    }

                    break;
                }
            }

            // All three branches and None meet here: one comparison of the count against
            // CompareValue decides the result.
            return BattleHelper.CheckCompareResult(CompareType, CompareValue, filterValue);
        }

        /// <summary>
        /// Derives dependencies only from the role and item filter setups; trait filtering and None
        /// report nothing.
        /// </summary>
        public override List<BattleSkillConditionData> GetConditionType()
        {
            List<BattleSkillConditionData> res = new List<BattleSkillConditionData>();
            if (FilterType == EFilterType.RoleFilter)
            {
                if (RoleFilter != null)
                {
                    if (RoleFilter.RoleFilter != null)
                    {
                        for (int i = 0; i < RoleFilter.RoleFilter.Count; i++)
                        {
                            var roleData = RoleFilter.RoleFilter[i];
                            // A communication tag filter needs a role that can speak; the Find
                            // guard keeps CanSpeakRole to one entry, however many filters ask for
                            // it.
                            if (roleData.FilterType == BattleRoleFilter.ERoleFilterType.RoleTagFilter)
                            {
                                if (roleData.RoleTag == ERoleTag.CanCommunicate)
                                {
                                    //依赖于能对话 通讯buff
                                    var findRes =
                                        res.Find(o => o.ConditionType == EBattleSkillConditionType.CanSpeakRole);
                                    if (findRes == null)
                                    {
                                        var addRes = new BattleSkillConditionData();
                                        addRes.ConditionType = EBattleSkillConditionType.CanSpeakRole;
                                        res.Add(addRes);
                                    }
                                }
                            }
                            else if (roleData.FilterType == BattleRoleFilter.ERoleFilterType.RoleTypeFilter)
                            {
                                // Any type filter naming Human, Investigator or Partner adds
                                // HumanRole once; other role types add nothing.
                                if (roleData.RoleTypes.Contains(ERoleType.Human) ||
                                    roleData.RoleTypes.Contains(ERoleType.Investigator) ||
                                    roleData.RoleTypes.Contains(ERoleType.Partner))
                                {
                                    var findRes =
                                        res.Find(o => o.ConditionType == EBattleSkillConditionType.HumanRole);
                                    if (findRes == null)
                                    {
                                        var addRes = new BattleSkillConditionData();
                                        addRes.ConditionType = EBattleSkillConditionType.HumanRole;
                                        res.Add(addRes);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (FilterType == EFilterType.SelfItemFilter)
            {
                if (SelfItemFilter != null)
                {
                    if (SelfItemFilter.ItemFilter != null)
                    {
                        for (int i = 0; i < SelfItemFilter.ItemFilter.Count; i++)
                        {
                            var itemData = SelfItemFilter.ItemFilter[i];
                            // Each weapon-type filter adds its own HaveWeaponLimit entry with the
                            // weapon type's integer as Param. There is no duplicate check here,
                            // unlike the role branches, so two filters on the same type give two
                            // entries.
                            if (itemData.FilterType == BattleItemFilter.EItemFilterType.WeaponTypeFilter)
                            {
                                var addRes = new BattleSkillConditionData();
                                addRes.ConditionType = EBattleSkillConditionType.HaveWeaponLimit;
                                addRes.Param = ((int)itemData.WeaponType).ToString();
                                res.Add(addRes);
                            }
                        }
                    }
                }
            }
            return res;
        }
    }
}
