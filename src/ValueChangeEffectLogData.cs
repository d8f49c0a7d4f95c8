/*
 * Formats an attribute change line for the target, choosing between two templates by the sign of
 * ChangeValue.
 */
using MOD;
using UnityEngine;
using Game;

public class ValueChangeEffectLogData : EffectLogBaseData
{
    public LocalizationKeyData AttrNameKey;
    public int ChangeValue;

    public override string GetEffectLog()
    {
        // Both templates receive the magnitude, so -5 prints as 5 under the negative-value
        // template; a zero change yields an empty string.
        if (ChangeValue > 0)
            return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-数值增加"), TargetNameKey.GetValue(), AttrNameKey.GetValue(), Mathf.Abs(ChangeValue));
        else if (ChangeValue < 0)
            return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-数值减少"), TargetNameKey.GetValue(), AttrNameKey.GetValue(), Mathf.Abs(ChangeValue));
        else
            return "";
    }
}
