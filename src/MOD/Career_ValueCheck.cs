/*
 * Compares a progress count, chosen by ValueType, with CompareValue using CompareType. The counts
 * come from the library role's experiences or from hall data on HallWorld. IsReach and
 * GetCurrentValue compute the same counts, and GetTargetValue gives the count that must be
 * reached.
 */
using System.Collections.Generic;
using Game;
using Sirenix.OdinInspector;

namespace MOD;

[LabelText("相关数据检查")]
public class Career_ValueCheck : CareerBaseCheck
{
    /// <summary>
    /// None matches no case, so the count stays 0 in both IsReach and GetCurrentValue.
    /// </summary>
    public enum EValueType
    {
        None,
        [LabelText("角色完成模组数")]
        RoleExperience,
        [LabelText("总完成模组数")]
        AllFinishedModule,
        [LabelText("解锁的神话物品投影数")]
        UnlockMythItemCount,
        [LabelText("解锁的伙伴数")]
        UnlockPartnerCount,
        [LabelText("达成的结局数")]
        FinishedEndingCount
    }
    
    [LabelText("检查数据类型")]
    public EValueType ValueType = EValueType.None;
    
    [LabelText("对比类型")]
    public ECompareType CompareType;
    
    [LabelText("对比数量")]
    public int CompareValue = 0;

    public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
    {
        int value = 0;
        switch (ValueType)
        {
            case EValueType.RoleExperience:
                // Counts distinct ModuleKey values; for example, experiences with keys A, A and B
                // give 2. A null libRole leaves 0.
                if (libRole != null)
                {
                    List<string> ids = new List<string>();
                    for (int i = 0; i < libRole.Experiences.Count; i++)
                    {
                        if (!ids.Contains(libRole.Experiences[i].ModuleKey))
                        {
                            ids.Add(libRole.Experiences[i].ModuleKey);   
                        }
                    }
                    value = ids.Count;
                }
                break;
            // Counts modules with at least one ending; missing hall data leaves 0. Example: three
            // modules with 2, 0 and 1 endings give 2.
            case EValueType.AllFinishedModule:
                if (HallWorld.HasInstance && HallWorld.Instance.HallData != null && HallWorld.Instance.HallData.HallModule != null)
                {
                    for (int i = 0; i < HallWorld.Instance.HallData.HallModule.StoryModules.Count; i++)
                    {
                        if (HallWorld.Instance.HallData.HallModule.StoryModules[i].Endings.Count > 0)
                        {
                            value++;
                        }
                    }
                }
                break;
            case EValueType.UnlockMythItemCount:
                if (HallWorld.HasInstance && HallWorld.Instance.HallData != null && HallWorld.Instance.HallData.HallMythicalData != null)
                {
                    value = HallWorld.Instance.HallData.HallMythicalData.MythicalItemList.Count;
                }

                break;
            case EValueType.UnlockPartnerCount:
                if (HallWorld.HasInstance && HallWorld.Instance.HallData != null && HallWorld.Instance.HallData.PartnerData != null)
                {
                    for (int i = 0; i < HallWorld.Instance.HallData.PartnerData.LibraryPartners.Count; i++)
                    {
                        if (HallWorld.Instance.HallData.PartnerData.LibraryPartners[i].Unlock)
                        {
                            value++;
                        }
                    }
                }
                break;
            // Sums the endings over all modules; the same 2, 0 and 1 example gives 3.
            case EValueType.FinishedEndingCount:
                for (int i = 0; i < HallWorld.Instance.HallData.HallModule.StoryModules.Count; i++)
                {
                    if (HallWorld.Instance.HallData.HallModule.StoryModules[i].Endings.Count > 0)
                    {
                        value += HallWorld.Instance.HallData.HallModule.StoryModules[i].Endings.Count;
                    }
                }
                break;
        }
        
        // CompareValue is passed as the reference and the computed count as the value under test.
        return BattleHelper.CheckCompareResult(CompareType, CompareValue, value);
    }
    
    /// <summary>
    /// Returns the count needed to pass. With CompareValue 3, Greater gives 4, Equal or
    /// GreaterEqual give 3, and any other compare type gives 0.
    /// </summary>
    public int GetTargetValue()
    {
        switch (CompareType)
        {
            case ECompareType.Greater:
                return CompareValue + 1;
            case ECompareType.Equal:
            case ECompareType.GreaterEqual:
                return CompareValue;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Repeats the counting from IsReach without comparing. A null libRole returns 0 before any
    /// case runs, even for hall-wide counts.
    /// </summary>
    public int GetCurrentValue(RoleLibraryData libRole)
    {
        if (libRole == null)
        {
            return 0;
        }
        int value = 0;
        switch (ValueType)
        {
            case EValueType.RoleExperience:
                if (libRole != null)
                {
                    List<string> ids = new List<string>();
                    for (int i = 0; i < libRole.Experiences.Count; i++)
                    {
                        if (!ids.Contains(libRole.Experiences[i].ModuleKey))
                        {
                            ids.Add(libRole.Experiences[i].ModuleKey);   
                        }
                    }
                    value = ids.Count;
                }
                break;
            case EValueType.AllFinishedModule:
                if (HallWorld.HasInstance && HallWorld.Instance.HallData != null && HallWorld.Instance.HallData.HallModule != null)
                {
                    for (int i = 0; i < HallWorld.Instance.HallData.HallModule.StoryModules.Count; i++)
                    {
                        if (HallWorld.Instance.HallData.HallModule.StoryModules[i].Endings.Count > 0)
                        {
                            value++;
                        }
                    }
                }
                break;
            case EValueType.UnlockMythItemCount:
                if (HallWorld.HasInstance && HallWorld.Instance.HallData != null && HallWorld.Instance.HallData.HallMythicalData != null)
                {
                    value = HallWorld.Instance.HallData.HallMythicalData.MythicalItemList.Count;
                }

                break;
            case EValueType.UnlockPartnerCount:
                if (HallWorld.HasInstance && HallWorld.Instance.HallData != null && HallWorld.Instance.HallData.PartnerData != null)
                {
                    for (int i = 0; i < HallWorld.Instance.HallData.PartnerData.LibraryPartners.Count; i++)
                    {
                        if (HallWorld.Instance.HallData.PartnerData.LibraryPartners[i].Unlock)
                        {
                            value++;
                        }
                    }
                }
                break;
            case EValueType.FinishedEndingCount:
                for (int i = 0; i < HallWorld.Instance.HallData.HallModule.StoryModules.Count; i++)
                {
                    if (HallWorld.Instance.HallData.HallModule.StoryModules[i].Endings.Count > 0)
                    {
                        value += HallWorld.Instance.HallData.HallModule.StoryModules[i].Endings.Count;
                    }
                }
                break;
        }

        return value;
    }
}
