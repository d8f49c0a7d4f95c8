using MOD;
using System.Collections.Generic;

/// <summary>
/// The entries of the in-game help.
/// </summary>
public class HelpSystemResFactory : BaseFactory<HelpSystemData>
{
    public List<HelpSystemData> ProcessDatas => All;
}
