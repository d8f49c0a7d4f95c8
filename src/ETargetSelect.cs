/*
 * Target selection modes grouped into self, enemy, ally and mixed sides, each with an editor
 * label; Self is fixed at 1.
 */
using Sirenix.OdinInspector;

public enum ETargetSelect
{
    None,
    [LabelText("自身")]
    Self = 1,
    [LabelText("敌方单体")]
    Enemy_Single,
    [LabelText("敌方全体")]
    Enemy_All,
    [LabelText("敌方随机")]
    Enemy_Random,
    [LabelText("我方全体")]
    Self_All,
    [LabelText("我方随机")]
    Self_Random,
    [LabelText("我方单体")]
    Self_Single,
    [LabelText("敌我单体")]
    All_Single,
    [LabelText("敌我随机")]
    All_Random,
    [LabelText("敌我全体")]
    All,
    /// <summary>
    /// Fixed is 11, counted up from Self at 1.
    /// </summary>
    [LabelText("固定目标")]
    Fixed,
    [LabelText("除自己外的友方")]
    Ally_Single_ExceptSelf,
    [LabelText("除自己外的敌我单体")]
    All_Single_ExceptSelf
}
