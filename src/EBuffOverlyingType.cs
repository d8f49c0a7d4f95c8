/*
 * Stacking rule for a buff: add layers, stay independent, replace, or let several coexist, per the
 * labels.
 */
using System;

public enum EBuffOverlyingType
{
    None,

    [Sirenix.OdinInspector.LabelText("叠加层数")]
    OverlyLayer,

    [Sirenix.OdinInspector.LabelText("独立")]
    Single,

    [Sirenix.OdinInspector.LabelText("替换")]
    Replace,

    [Sirenix.OdinInspector.LabelText("多个存在")]
    Multiple,
}
