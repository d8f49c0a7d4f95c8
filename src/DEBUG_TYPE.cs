/// <summary>
/// Log kinds for GameHelper.MyDebug, as its colour modes; CHOPE_LOG is the start-up timing log,
/// written in the default colour.
/// </summary>
public static class DEBUG_TYPE
{
    public const int CHOPE_LOG = 0;
}
