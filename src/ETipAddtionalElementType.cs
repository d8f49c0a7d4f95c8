/// <summary>
/// Kind of an additional entry of the detailed tip panel; it decides how the entry's Params are
/// read. The kinds are set by the code that builds the tips.
/// </summary>
public enum ETipAddtionalElementType
{
}
