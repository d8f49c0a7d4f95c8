/// <summary>
/// Log tags for GameHelper.MyDebug, as its colour modes; Error is written in red (mode 5).
/// </summary>
public static class MyDebugTag
{
    public const int Error = 5;
}
