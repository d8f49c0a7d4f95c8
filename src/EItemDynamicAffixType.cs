/*
 * Lists the variable affixes an item can carry; each LabelText attribute from Odin Inspector gives
 * a member its display name in the Unity editor.
 */
using Sirenix.OdinInspector;

public enum EItemDynamicAffixType
{
    /// <summary>
    /// None is 0, the default when no affix is set.
    /// </summary>
    None,

    [LabelText("锐器")]
    Bleed,
    [LabelText("钝器")]
    Fracture,
    [LabelText("破甲")]
    ArmorPiercing,
    [LabelText("毁甲")]
    ArmorDestory,
    [LabelText("锋利")]
    IncreaseDamage,
    [LabelText("损坏")]
    DecreaseDamage,
    [LabelText("壁垒")]
    AddArmor,
    [LabelText("破损")]
    RemoveArmor,
    [LabelText("奖励骰")]
    RewardRoll,
    [LabelText("惩罚骰")]
    PunishRoll,
    [LabelText("数值提升")]
    ValueIncrease,
    [LabelText("数值下降")]
    ValueDecrease,
    [LabelText("耐久")]
    AddCharge,
    [LabelText("残缺")]
    RemoveCharge,
    [LabelText("淬毒")]
    Poison,
    [LabelText("骨折")]
    FractureOnly,
}
