/// <summary>
/// A condition of a map branch, trigger or option list, checked against the unit it is run for.
/// </summary>
public interface IBranchCheck
{
    bool IsReach(MOD_Entity_BaseUnit element);
    string GetKey();
}
