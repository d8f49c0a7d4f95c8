/*
 * Sums Count random rolls, each drawn from BattleHelper.RandomRange(1, CustomValue + 1), and
 * negates the total when IsNegativeValue; the min and max methods give the bounds without rolling.
 */
using MOD;
using UnityEngine;

/// <summary>
/// dice数据
/// </summary>
public class DiceData
{
    /// <summary>
    /// 默认指定骰子上限
    /// </summary>
    public int CustomValue;
    /// <summary>
    /// 骰子颗数
    /// </summary>
    public int Count;
    /// <summary>
    /// 负数变换
    /// </summary>
    public bool IsNegativeValue;
    public string SourceKey;

    public int GetValue()
    {
        var value = 0;
        var sign = IsNegativeValue ? -1 : 1;
        for (var i = 0; i < Count; i++)
        {
            value += BattleHelper.RandomRange(1, CustomValue + 1);
        }

        return value * sign;
    }
    public int GetMinValue()
    {
        // Count 2, CustomValue 6: min 2, max 12; with IsNegativeValue, min -12, max -2. Count 0
        // gives 0 for both.
        return IsNegativeValue ? -1 * GetMaxDiceAbsValue() : Count;
    }
    public int GetMaxValue()
    {
        return IsNegativeValue ? -Count : GetMaxDiceAbsValue();
    }
    /// <summary>
    /// 获得最大骰值的绝对值
    /// </summary>
    /// <returns></returns>
    public int GetMaxDiceAbsValue()
    {
        var v = 0;
        for (var i = 0; i < Count; i++)
        {
            v += CustomValue;
        }
        return v;
    }
}
