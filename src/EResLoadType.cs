/*
 * Bit flags for resource origin, combined with bitwise OR; All sets all three bits, giving 7.
 */
using System;

/// <summary>
/// 方便查询资源的来源
/// </summary>
[Flags]
public enum EResLoadType
{
    None = 0,
    BuildIn = 1,
    UGC = 2,
    RTE = 4,
    All = UGC | BuildIn | RTE,
}
