/*
 * Always passes, whatever unit it is given, and reads no field or preference.
 */
using Sirenix.OdinInspector;

public class PlayerPrefsValueCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        return true;
    }
}
