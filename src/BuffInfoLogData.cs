/*
 * Produces one localized log line by filling a global template with the resolved target name and
 * buff name.
 */
using MOD;
using UnityEngine;
using Game;

public class BuffInfoLogData : InfoLogBaseData
{
    public int BuffId;
    public LocalizationKeyData BuffNameKey;
    public LocalizationKeyData TargetNameKey;

    public override string GetEffectLog()
    {
        string result = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-buff生效"), TargetNameKey.GetValue(), BuffNameKey.GetValue());

        return result;
    }
}
