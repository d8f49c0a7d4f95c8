/*
 * Formats a recovery line from the target's name and RecoverAmount, printed as stored without
 * taking an absolute value.
 */
using MOD;
using UnityEngine;
using Game;

public class RecoverEffectLogData : EffectLogBaseData
{
    public int RecoverAmount;

    public override string GetEffectLog()
    {
        return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-恢复"), TargetNameKey.GetValue(), RecoverAmount);
    }
}
