/*
 * Renders dice check outcomes as one localized battle log line. Normal checks list the source's
 * check, when it has a check type, and then each target check that has a type and a positive
 * value. Each entry shows the name, the check name, the roll text and the localized result.
 * Compare checks set the source against exactly one target and report whether the source won.
 * GetDiceCheckResultString supplies the roll text for every entry, and a trailing comma left by
 * skipped targets is stripped at the end.
 */
using System;
using System.Collections.Generic;
using MOD;
using UnityEngine;
using Game;

public class DiceInfoLogData : InfoLogBaseData
{
    public EDiceType DiceType;
    public LocalizationKeyData SourceNameKey;
    public DiceResultData SourceDice;
    public List<LocalizationKeyData> TargetNameKeys;
    public List<DiceResultData> TargetDices;

    public override string GetEffectLog()
    {
        string result = "";

        if (DiceType == EDiceType.Normal)
        {
            if (SourceDice != null && SourceDice.CheckType != EDiceValueType.None)
            {
                result += string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-骰子检定"), SourceNameKey.GetValue(), SourceDice.CheckNameKey.GetValue(), GetDiceCheckResultString(SourceDice), BattleHelper.GetLocalization(SourceDice.Result).GetValue());
            }

            // TargetNameKeys is read at the same index as TargetDices, so it needs at least as
            // many entries, in the same order.
            if (TargetDices != null && TargetNameKeys != null && TargetDices.Count > 0)
            {
                if (SourceDice != null && SourceDice.CheckType != EDiceValueType.None)
                    result += ",";
                for (int i = 0; i < TargetDices.Count; i++)
                {
                    if (TargetDices[i].CheckType != EDiceValueType.None && TargetDices[i].CheckValue > 0)
                    {
                        result += string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-骰子检定"), TargetNameKeys[i].GetValue(), TargetDices[i].CheckNameKey.GetValue(), GetDiceCheckResultString(TargetDices[i]), BattleHelper.GetLocalization(TargetDices[i].Result).GetValue());
                        // A comma is written only after a shown entry, so a skipped last target
                        // can leave the result ending in a comma; the check after the branches
                        // removes it.
                        if (i < TargetDices.Count - 1)
                            result += ",";
                    }
                }
            }
        }
        else if (DiceType == EDiceType.CompareDice)
        {
            if (SourceDice != null && TargetDices != null && TargetDices.Count == 1 && TargetNameKeys != null)
            {
                string sourceCheckName = SourceDice.CheckNameKey.GetValue();
                string targetCheckName = TargetDices[0].CheckNameKey.GetValue();
                // Equal check names are shown once; different names A and B are shown as A-B.
                string finalName = sourceCheckName == targetCheckName ? sourceCheckName : string.Format("{0}-{1}", sourceCheckName, targetCheckName);
                // The source wins only with a strictly higher level; equal levels count as a
                // failure.
                string finalResultName = BattleHelper.GetLevel(SourceDice.Result) > BattleHelper.GetLevel(TargetDices[0].Result) ?
                    BattleHelper.GetLocalization(EDiceResult.Success).GetValue() : BattleHelper.GetLocalization(EDiceResult.Fail).GetValue();
                // The names resolved from the keys go through GetValue a second time before
                // formatting.
                result += string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-对抗检定"),
                    finalName,
                    Singleton<LocalizationHandler>.Instance.GetValue(SourceNameKey.GetValue()), sourceCheckName, GetDiceCheckResultString(SourceDice),
                    Singleton<LocalizationHandler>.Instance.GetValue(TargetNameKeys[0].GetValue()), targetCheckName, GetDiceCheckResultString(TargetDices[0]),
                    finalResultName);
            }
        }

        // At most one trailing comma is removed.
        if (result.EndsWith(","))
            result = result.Remove(result.Length - 1);

        return result;
    }

    /// <summary>
    /// Builds the roll text. It returns the raw ResultValue when there is no list and the lone roll
    /// when there is one. Otherwise it gives the chosen roll followed by all rolls in parentheses,
    /// so normal rolls 3 and 7 with a result of 7 give 7(3,7).
    /// </summary>
    public string GetDiceCheckResultString(DiceResultData dice)
    {
        if (dice == null) return "";

        if (dice.DiceResultList == null || dice.DiceResultList.Count == 0)
            return dice.ResultValue.ToString();

        string resultString = "";
        string fullString = "";

        if (dice.DiceResultList.Count == 1)
        {
            resultString = dice.DiceResultList[0].ToString();
            return resultString;
        }

        for (int i = 0; i < dice.DiceResultList.Count; i++)
        {
            string str = "";
            if (i == 0)
                str = dice.DiceResultList[i].ToString();
            else
            {
                // The first roll is never wrapped; later rolls get a rich-text color tag for
                // Reward and Punish dice types.
                switch (dice.DiceType)
                {
                    case EExDiceType.Normal:
                        str = dice.DiceResultList[i].ToString();
                        break;
                    case EExDiceType.Reward:
                        str = string.Format("<color=#5A91B1FF>{0}</color>", dice.DiceResultList[i]);
                        break;
                    case EExDiceType.Punish:
                        str = string.Format("<color=#AA3223FF>{0}</color>", dice.DiceResultList[i]);
                        break;
                }
            }

            // If several rolls equal ResultValue, the last one is used; if none do, the part
            // before the parentheses is empty.
            if (dice.ResultValue == dice.DiceResultList[i])
            {
                resultString = str;
            }
            fullString += str;

            if (i < dice.DiceResultList.Count - 1)
                fullString += ",";
        }

        return string.Format("{0}({1})", resultString, fullString);
    }
}
