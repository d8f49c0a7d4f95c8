/*
 * Bit flags for hiding modes; Normal is bit value 1, so Stealth combined with MobileStealth gives
 * 10.
 */
using Sirenix.OdinInspector;
using System;

[Flags]
public enum ERoleHideState
{
    None = 0,
    [LabelText("通常")]
    Normal = (1 << 0), //1
    [LabelText("潜行")]
    Stealth = (1 << 1), //2
    [LabelText("乔装")]
    Disguise = (1 << 2),//4
    [LabelText("移动时隐匿")]
    MobileStealth = (1 << 3),//8
}
