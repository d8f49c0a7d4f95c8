/*
 * Formats a steal line naming the source, target and item when HaveItem is set; otherwise a
 * different template names only the target.
 */
using MOD;
using UnityEngine;
using Game;

public class StealEffectLogData : EffectLogBaseData
{
    public bool HaveItem;
    public LocalizationKeyData ItemNameKey;

    public override string GetEffectLog()
    {
        if (HaveItem)
            return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-偷取道具"), SourceNameKey.GetValue(), TargetNameKey.GetValue(), ItemNameKey.GetValue());
        else
            return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("偷取空道具提示"), TargetNameKey.GetValue());
    }
}
