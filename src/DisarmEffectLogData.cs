/*
 * Formats a disarm line. When HaveWeapon is set it names the source, target and weapon; otherwise
 * it names only the target.
 */
using MOD;
using UnityEngine;
using Game;

public class DisarmEffectLogData : EffectLogBaseData
{
    public bool HaveWeapon;
    public LocalizationKeyData WeaponNameKey;

    public override string GetEffectLog()
    {
        // The weapon key is resolved before the branch, so it is read in both cases.
        string weaponName = WeaponNameKey.GetValue();
        if (HaveWeapon)
            return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-缴械有武器"), SourceNameKey.GetValue(), TargetNameKey.GetValue(), weaponName);
        else
            return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-缴械无武器"), TargetNameKey.GetValue());
    }
}
