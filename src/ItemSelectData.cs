using System.Collections.Generic;

/// <summary>
/// One slot of the item usage panel's multi-item selection: what the item chosen for it must
/// allow, either one of these targets or this damage attribute.
/// </summary>
public class ItemSelectData
{
    public List<ETargetSelect> Targets;
    public EDamageAttr DamageAttr;
}
