/*
 * Fills one global localized template with the source name, then the target name.
 */
using MOD;
using UnityEngine;
using Game;

public class StrickBackEffectLogData : EffectLogBaseData
{
    public override string GetEffectLog()
    {
        return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-反击"), SourceNameKey.GetValue(), TargetNameKey.GetValue());
    }
}
