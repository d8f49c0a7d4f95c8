/*
 * Dice check outcomes; the numbers don't rank them, since GreatFail (3) sits between Success (2)
 * and Fail (4).
 */
using Sirenix.OdinInspector;

public enum EDiceResult
{
    None,

    [LabelText("大成功")]
    GreatSuccess,

    [LabelText("成功")]
    Success,
    
    [LabelText("大失败")]
    GreatFail , 
    
    [LabelText("失败")]
    Fail,

    /// <summary>
    /// 仅在技能对抗中使用
    /// </summary>
    [LabelText("困难成功-技能对抗使用")]
    DiffSuc,
}
