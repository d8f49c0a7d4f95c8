using MOD;
using System.Collections.Generic;

/// <summary>
/// The player module contest entries.
/// </summary>
public class RTEPlayerModDataFactory : BaseFactory<RTEPlayerModData>
{
    public List<RTEPlayerModData> RTEPlayerModDatas => All;
}
