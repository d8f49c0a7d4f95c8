/*
 * Narrows a role's trait list in the same pass-by-pass way as the item filter. Each entry in
 * TraitFilter keeps only the previous pass's traits that _CheckTraitSatisfy accepts, and the final
 * survivors go into FilterResult. An entry matches by trait id, by whether the trait's configured
 * type is in a list, or by its current state, and Not can flip each test.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using MOD;
using UnityEngine;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

namespace BattleSkillEvent
{
    [LabelText("自身特质筛选器")]
    public class BattleTraitFilter : BattleSkillBaseFilter<MOD_Dynamic_Trait>
    {
        [LabelText("自身特质筛选列表")]
        public List<SelfTraitFilterData> TraitFilter = new List<SelfTraitFilterData>();

        /// <summary>
        /// FilterResult is reset on every call. A null source, null or empty input, or null
        /// TraitFilter leaves it empty, and an empty TraitFilter passes every input through. The
        /// caller's list is copied and never changed.
        /// </summary>
        public override void Filter(BattleRole source, List<MOD_Dynamic_Trait> filterSource)
        {
            FilterResult = new List<MOD_Dynamic_Trait>();
            if (source == null || filterSource == null || filterSource.Count == 0)
            {
                return;
            }

            if (TraitFilter == null)
            {
                return;
            }

            var tmpRecord = new List<MOD_Dynamic_Trait>();
            tmpRecord.AddRange(filterSource);
            var result = new List<MOD_Dynamic_Trait>();
            for (var i = 0; i < TraitFilter.Count; i++)
            {
                result.Clear();
                for (var j = 0; j < tmpRecord.Count; j++)
                {
                    if (_CheckTraitSatisfy(source, TraitFilter[i], tmpRecord[j]))
                    {
                        result.Add(tmpRecord[j]);
                    }
                }

                tmpRecord.Clear();
                tmpRecord.AddRange(result);
            }

            FilterResult.AddRange(tmpRecord);
        }

        /// <summary>
        /// A trait with no Config fails every entry, including inverted entries and IdFilter, which
        /// does not read Config.
        /// </summary>
        private bool _CheckTraitSatisfy(BattleRole source, SelfTraitFilterData filterData, MOD_Dynamic_Trait trait)
        {
            if (filterData == null || trait == null || trait.Config == null)
            {
                return false;
            }

            var not = filterData.Not;
            switch (filterData.FilterType)
            {
                case ETraitFilterType.IdFilter:
                    if (not)
                    {
                        return trait.Id != filterData.TraitId;
                    }
                    else
                    {
                        return trait.Id == filterData.TraitId;
                    }
                // TraitTypes works as an any-of set. Example: TraitTypes [X, Y] keeps traits of
                // type X or Y, and Not drops them. An empty list keeps nothing, or keeps
                // everything when Not is set.
                case ETraitFilterType.TraitTypeFilter:
                    if (not)
                    {
                        return !filterData.TraitTypes.Contains(trait.Config.Type);
                    }
                    else
                    {
                        return filterData.TraitTypes.Contains(trait.Config.Type);
                    }
                case ETraitFilterType.TraitStateFilter:
                    if (not)
                    {
                        return filterData.TraitState != trait.CurrentState;
                    }
                    else
                    {
                        return filterData.TraitState == trait.CurrentState;
                    }
            }

            return false;
        }

        /// <summary>
        /// One trait criterion. Not has no ShowIf, so it shows and applies for every FilterType.
        /// </summary>
        public class SelfTraitFilterData : MOD_ES3Data
        {
            [LabelText("筛选类型")]
            public ETraitFilterType FilterType;
            [ShowIf("@FilterType == ETraitFilterType.IdFilter")]
            [ValueDropdown("@MODHelper.EditorTraitIdList")]
            [LabelText("道具id")]
            public int TraitId;
            [ShowIf("@FilterType == ETraitFilterType.TraitStateFilter")]
            [LabelText("特质状态")]
            public ETraitState TraitState;
            [LabelText("取反")]
            public bool Not;
            [ShowIf("@FilterType == ETraitFilterType.TraitTypeFilter")]
            [LabelText("特质类型")]
            public List<ETraitType> TraitTypes = new List<ETraitType>();
        }
        
        public enum ETraitFilterType
        {
            [LabelText("按特质id筛选")]
            IdFilter,
            [LabelText("按特质类型筛选")]
            TraitTypeFilter,
            [LabelText("按特质状态筛选")]
            TraitStateFilter,
        }
    }
}
