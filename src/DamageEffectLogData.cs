/*
 * Formats a damage line from the target name, the damage as an absolute value (a stored -30 prints
 * as 30) and the localized damage type.
 */
using MOD;
using UnityEngine;
using Game;

public class DamageEffectLogData : EffectLogBaseData
{
    public int Damage;
    public Game.SkillData.EDamageType DamageType;

    public override string GetEffectLog()
    {
        return string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("战斗提示-伤害提示"), TargetNameKey.GetValue(), Mathf.Abs(Damage), BattleHelper.GetLocalization(DamageType).GetValue());
    }
}
