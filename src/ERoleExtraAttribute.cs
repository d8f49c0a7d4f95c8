/*
 * Extra role attributes keyed by explicit ids from 101 to 120, each labelled for the editor; None
 * is 0.
 */
using Sirenix.OdinInspector;

public enum ERoleExtraAttribute
{
    None,

    [LabelText("当前血量")]
    CurrentHp = 101,
    [LabelText("当前精神值")]
    CurrentSan = 102,
    [LabelText("当前魔法值")]
    CurrentMp = 103,
    [LabelText("徒手伤害")]
    AddDamage = 104,
    /// <summary>
    /// Values jump from 104 to 106 here, so ids cannot be found by counting members.
    /// </summary>
    [LabelText("金钱")]
    Gold = 106,
    [LabelText("子弹")]
    Bullet = 107,
    [LabelText("幸运")]
    Luck = 108,
    [LabelText("护甲值")]
    Armor = 112,
    [LabelText("每回合耐久回复")]
    HpRover = 113,
    [LabelText("每回合魔法回复")]
    MpRover = 114,
    [LabelText("零件(合成源质1)")]
    Parts = 117,
    [LabelText("闪避")]
    Dodge = 118,
    [LabelText("速度")]
    Speed = 119,
    [LabelText("月光石")]
    MoonLightStone = 120
}
