using Sirenix.OdinInspector;

/// <summary>
/// Kind of token (currency) a reward or shop entry is paid in. The shop lists the values 1 to 4
/// in order, so Gold to Luck keep those numbers.
/// </summary>
public enum ETokenType
{
    [LabelText("金币")]
    Gold = 1,
    [LabelText("子弹")]
    Bullet = 2,
    [LabelText("零件")]
    Origin = 3,
    [LabelText("幸运")]
    Luck = 4,
    [LabelText("月光石")]
    MoonLightStone = 5,
}
