/// <summary>
/// Price grades for mythical items, First to Third, with None as 0.
/// </summary>
public enum EMythicalItemPriceGrade
{
    None,
    First,
    Second,
    Third
}
