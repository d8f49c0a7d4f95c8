/*
 * Builds an item gain or loss line by joining the target name, one of two global words picked by
 * IsAdd, and the item name, with no separators.
 */
using MOD;
using UnityEngine;
using Game;

public class ItemChangeEffectLogData : EffectLogBaseData
{
    public bool IsAdd;
    public LocalizationKeyData ItemNameKey;

    public override string GetEffectLog()
    {
        string itemName = ItemNameKey.GetValue();

        if (IsAdd)
            return string.Format("{0}{1}{2}", TargetNameKey.GetValue(), Singleton<LocalizationHandler>.Instance.GetGlobalValue("增加"), itemName);
        else
            return string.Format("{0}{1}{2}", TargetNameKey.GetValue(), Singleton<LocalizationHandler>.Instance.GetGlobalValue("减少"), itemName);
    }
}
