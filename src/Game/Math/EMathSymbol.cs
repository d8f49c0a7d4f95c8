/*
 * Lists arithmetic operators, with Odin Inspector labels naming each one in the editor; None is
 * zero.
 */
using Sirenix.OdinInspector;

namespace Game.Math
{
    /// <summary>
    /// 数学运算的符号
    /// </summary>
    public enum EMathSymbol
    {
        None = 0,

        [LabelText("加")] Add = 1,

        [LabelText("减")] Reduce = 2,

        [LabelText("乘")] Multi = 3,

        [LabelText("除")] Division = 4,
    }
    
}
