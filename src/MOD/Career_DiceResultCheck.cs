/*
 * Tests a dice check event against configured rules. IsReach reads three arguments: the
 * DiceCheckElement describing the roll, whether it was an opposed roll, and the opposed result. An
 * optional dice type filter first rejects the wrong kind of roll. Then either the opposed result
 * is compared with CompareResult, or the roll is matched against DiceCheckElements and passes if
 * any element matches.
 */
using System.Collections.Generic;
using DG.Tweening;
using Game;
using Sirenix.OdinInspector;
using UnityEngine;
namespace MOD;
[LabelText("检定结果检查")]
public class Career_DiceResultCheck : CareerBaseCheck
{
    [LabelText("检查骰子类型")]
    public bool CheckDiceType = false;

    [ShowIf("@CheckDiceType == true")]
    [LabelText("骰子类型")]
    public EDiceType DiceType = EDiceType.None;

    [LabelText("检查对抗骰结果")]
    public bool CheckIsCompare = false;
    
    [ShowIf("@CheckIsCompare == true")]
    [LabelText("对抗骰结果")]
    public EDiceResult CompareResult = EDiceResult.None;
    
    [ShowIf("@CheckIsCompare == false")]
    [LabelText("检定数据设置")]
    public List<BuffEventData.DiceCheckElement> DiceCheckElements = new List<BuffEventData.DiceCheckElement>();


    public override bool IsReach(RoleData target, RoleLibraryData libRole, params object[] args)
    {
        if (args != null && args.Length > 0 && args[0] is BuffEventData.DiceCheckElement)
        {
            BuffEventData.DiceCheckElement checkData = args[0] as BuffEventData.DiceCheckElement;
            // args[1] and args[2] are cast directly, so callers must pass a bool and an
            // EDiceResult in those slots.
            bool isCompareDice = (bool) args[1];
            EDiceResult result = (EDiceResult) args[2];
            // With DiceType None, the filter stays off even when CheckDiceType is set.
            if (CheckDiceType && DiceType != EDiceType.None)
            {
                if (DiceType == EDiceType.Normal && isCompareDice)
                {
                    return false;
                }

                if (DiceType == EDiceType.CompareDice && !isCompareDice)
                {
                    return false;
                }
            }

            // In opposed mode, a non-opposed roll fails and an opposed roll passes only when its
            // result equals CompareResult; the element list is not consulted.
            if (CheckIsCompare)
            {
                if (!isCompareDice)
                {
                    return false;
                }

                if (result == CompareResult)
                {
                    return true;
                }
            }
            else if (DiceCheckElements.Count > 0)
            {
                bool itemCheckResult = false;
                for (int i = 0; i < DiceCheckElements.Count; i++)
                {
                    BuffEventData.DiceCheckElement diceCheckElement = DiceCheckElements[i];
                    // An element with CheckResult None matches on what was checked. The roll's
                    // attribute, explore skill or extra attribute must be set and equal the
                    // element's, or the element must include all of that kind. Otherwise both
                    // sides must include custom skills.
                    if (diceCheckElement.CheckResult == EDiceResult.None)
                    {
                        //并非结果判定
                        bool attrCheckResult = (checkData.Attr != EHeroAttribute.None) && (diceCheckElement.Attr == checkData.Attr || diceCheckElement.IncludeAllAttr);
                        bool skillCheckResult = (checkData.CheckSkill != GamePlayEvent.EExploreSkill.None) && (diceCheckElement.CheckSkill == checkData.CheckSkill || diceCheckElement.IncludeAllSkill);
                        bool extraAttrCheckResult = (checkData.ExtraAttr != ERoleExtraAttribute.None) && (diceCheckElement.ExtraAttr == checkData.ExtraAttr || diceCheckElement.IncludeAllExtraAttr);

                        bool otherCheckResult = checkData.IncludeCustomSkill && diceCheckElement.IncludeCustomSkill;
                        if (attrCheckResult || skillCheckResult || extraAttrCheckResult || otherCheckResult)
                        {
                            itemCheckResult = true;
                        }
                    }
                    else
                    {
                        //结果判定
                        bool resultCheck = false;
                        // If the element's level is at least GetLevel(Success), the roll's level
                        // must be at least the element's level. Otherwise it must be at most the
                        // element's level.
                        if (BattleHelper.GetLevel(diceCheckElement.CheckResult) >= BattleHelper.GetLevel(EDiceResult.Success))
                        {
                            resultCheck = BattleHelper.GetLevel(checkData.CheckResult) >= BattleHelper.GetLevel(diceCheckElement.CheckResult);
                        }
                        else
                        {
                            resultCheck = BattleHelper.GetLevel(checkData.CheckResult) <= BattleHelper.GetLevel(diceCheckElement.CheckResult);
                        }

                        // An element naming no attribute, skill or extra attribute matches on the
                        // result level alone. Otherwise the subject matching above must also hold.
                        if (diceCheckElement.Attr == EHeroAttribute.None
                            && diceCheckElement.CheckSkill == GamePlayEvent.EExploreSkill.None
                            && diceCheckElement.ExtraAttr == ERoleExtraAttribute.None)
                        {
                            if (resultCheck)
                            {
                                itemCheckResult = true;   
                            }   
                        }
                        else
                        {
                            bool attrCheckResult = (checkData.Attr != EHeroAttribute.None) && (diceCheckElement.Attr == checkData.Attr || diceCheckElement.IncludeAllAttr);
                            bool skillCheckResult = (checkData.CheckSkill != GamePlayEvent.EExploreSkill.None) && (diceCheckElement.CheckSkill == checkData.CheckSkill || diceCheckElement.IncludeAllSkill);
                            bool extraAttrCheckResult = (checkData.ExtraAttr != ERoleExtraAttribute.None) && (diceCheckElement.ExtraAttr == checkData.ExtraAttr || diceCheckElement.IncludeAllExtraAttr);

                            bool otherCheckResult = checkData.IncludeCustomSkill && diceCheckElement.IncludeCustomSkill;
                            if ((attrCheckResult || skillCheckResult || extraAttrCheckResult || otherCheckResult) && resultCheck)
                            {
                                itemCheckResult = true;
                            }    
                        }
                    }
                }

                // The loop does not stop at a match, and one matching element is enough.
                if (itemCheckResult)
                {
                    return true;
                }
            }
        }

        return false;
    }
}
