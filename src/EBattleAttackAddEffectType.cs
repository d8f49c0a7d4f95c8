/*
 * Names the extra effects an attack can carry, each shown in the Odin inspector by a Chinese
 * label; Fracture and Blunt both display the blunt-weapon label, so only the member name tells
 * them apart.
 */
using Sirenix.OdinInspector;

/// <summary>
/// 攻击时附加效果延迟结算类型
/// </summary>
public enum EBattleAttackAddEffectType
{
    None,
    [LabelText("锐器")]
    Bleed,
    [LabelText("钝器")]
    Fracture,
    [LabelText("枪支")]
    Gun,
    [LabelText("灵巧型武器")]
    DexterousWeapon,
    [LabelText("淬毒")]
    Poison,
    [LabelText("破甲")]
    ArmorPiercing ,
    [LabelText("毁甲")]
    ArmorDestroy ,
    [LabelText("麻痹")]
    Paralysis ,
    [LabelText("打断")]
    BreakAction ,
    [LabelText("燃烧")]
    LightFire ,
    [LabelText("洞察")]
    Perceive ,
    [LabelText("钝器")]   //钝器命中需要单独判断所以不和其他类型命中合并
    Blunt ,
}
