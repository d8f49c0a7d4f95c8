/// <summary>
/// Kind of record tip to show, with None as the zero default.
/// </summary>
public enum EAvgRecordTipMode
{
    None,

    Clue,

    Trait,

    Achieve,
}
