/*
 * Flag set of skills a trusted role offers; for example, Give combined with Heal has value 5.
 */
using Sirenix.OdinInspector;
using System;

[Flags]
public enum ERoleTrustSkill
{
    None,
    [LabelText("赠与")]
    Give = (1 << 0),//1
    [LabelText("传授")]
    Teach = (1 << 1),//2
    [LabelText("救治")]
    Heal = (1 << 2),//4
    [LabelText("加入行动")]
    TeamUp = (1 << 3),//8
}
