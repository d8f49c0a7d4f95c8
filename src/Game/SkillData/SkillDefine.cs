/*
 * Declares skill enums for attack range, damage kind, dodge and counter restrictions, and skill
 * category, with most members labelled for Odin Inspector.
 */
using Sirenix.OdinInspector;

namespace Game.SkillData
{
    #region 技能相关枚举

    /// <summary>
    /// 攻击的类型
    /// </summary>
    public enum EAttackType
    {
        /// <summary>
        /// Zero is the default of any unset field of this type, so such a field reads as None.
        /// </summary>
        None = 0,

        //近战
        [LabelText("近战")] Melee = 1,

        //远程
        [LabelText("远程")] Remote = 2,

        //均可
        [LabelText("均可")] Both = 3,
    }

    /// <summary>
    /// 伤害类型
    /// </summary>
    public enum EDamageType
    {
        /// <summary>
        /// Ordinary is zero, so an unassigned damage type field reads as Ordinary.
        /// </summary>
        [LabelText("普通伤害")] Ordinary = 0,

        [LabelText("爆炸伤害")] Explosion = 1,

        [LabelText("法术伤害")] Magic = 2,
    }

    /// <summary>
    /// 攻击的效果枚举
    /// </summary>
    public enum EAttackEffectType
    {
        /// <summary>
        /// Value 3 below equals NoDodging | NoStrikeBack numerically, but the enum has no Flags
        /// attribute.
        /// </summary>
        [LabelText("既可闪避也可反击")] None = 0,

        //不可闪避
        [LabelText("不可闪避")] NoDodging = 1,

        //不可反击
        [LabelText("不可反击")] NoStrikeBack = 2,

        //不可闪避与反击
        [LabelText("不可闪避不可反击")] NoDodgingAndStrikeBack = 3,
    }

    /// <summary>
    /// 技能类型
    /// </summary>
    public enum ESkillType
    {
        None = 0,

        //攻击类
        [LabelText("攻击类")] Attack = 1,

        //效果类
        [LabelText("效果类")] Effect = 2,

        //攻击加效果类
        [LabelText("攻击加效果类")] All = 3,
    }
    #endregion


}
