/*
 * Fills one global localized template with the target's resolved name to produce a battle log
 * line.
 */
using MOD;
using UnityEngine;
using Game;

public class ActionClearEffectLogData : EffectLogBaseData
{
    public override string GetEffectLog()
    {
        return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-行动中止"), TargetNameKey.GetValue());
    }
}
