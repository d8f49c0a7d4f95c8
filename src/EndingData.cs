using MOD;

/// <summary>
/// One module row of the ending panel in library mode: the module and the real ending the role
/// has inherited there, or null when none.
/// </summary>
public class EndingData
{
    public string ModuleKey;
    public ModuleEndingData Ending;
}
