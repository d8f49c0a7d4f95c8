using Game;
using MOD;
using System.Collections.Generic;
using Sirenix.Serialization;

/// <summary>
/// 传入一些附加的伤害信息
/// </summary>
public class DamageAdditionalData
{
    /// <summary>
    /// Only DamageRatio starts at a non-default value (1). Flags start false, and Weapon,
    /// AddEffectTypes and BonusDamage start null, so they need checks before use.
    /// </summary>
    public float DamageRatio = 1;

    public EDamageSourceType SourceType;

    public bool IsWeaponDamage;

    public MOD_Dynamic_Item Weapon;

    public bool IsDirectDamage;

    /// <summary>
    /// 最大生命值伤害
    /// </summary>
    public bool MaxHpDamage;

    /// <summary>
    /// 最大伤害的伤害
    /// </summary>
    public bool MaxDamage;

    /// <summary>
    /// 是否暴击
    /// </summary>
    public bool IsCritical;

    /// <summary>
    /// 无视了最大伤害技能
    /// </summary>
    public bool IsImmuneMax;

    /// <summary>
    /// 能不能进行伤害数值的修改
    /// </summary>
    public bool EnableChangeDamageValue;

    /// <summary>
    /// 攻击技能附带的buff
    /// </summary>
    public List<EBattleAttackAddEffectType> AddEffectTypes;


    /// <summary>
    /// 骰子伤害增加
    /// </summary>
    public DiceValueData BonusDamage;
        
    // 攻击的结果，这里采用攻击的结果，为了方便显示暴击的提示UI，以前是在技能释放的地方一块算的
    // 有需要拿到检查结果的慎用！
    public EDiceResult DiceResult;
    
    // 物品给予的额外骰子加伤，这里主要是受装备物品的影响
    public int ExtraItemAddDamage;
    
    public int MagicId;
}
