/*
 * Formats a line saying a buff was gained or lost by the target. It fills one shared three-slot
 * template, putting one of two global words chosen by IsAdd in the middle. A second clause is
 * appended when IsSingleBuff is set.
 */
using MOD;
using UnityEngine;
using Game;

public class BuffChangeEffectLogData : EffectLogBaseData
{
    public bool IsAdd;
    public LocalizationKeyData BuffNameKey;
    public bool IsSingleBuff;

    public override string GetEffectLog()
    {
        string result = "";
        // The buff name is resolved once and reused by both the main template and the extra
        // clause.
        string buffName = BuffNameKey.GetValue();
        if (IsAdd)
            result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("通配符012"),
                TargetNameKey.GetValue(),
                Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加"),
                buffName);
        else
            result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("通配符012"),
                TargetNameKey.GetValue(),
                Singleton<LocalizationHandler>.Instance.GetGlobalValue("减少"),
                buffName);

        // The extra clause names the buff again and is joined to the main line with a comma.
        if (IsSingleBuff)
        {
            string singleString = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-buff已存在"), buffName);

            result += "," + singleString;
        }

        return result;
    }
}
