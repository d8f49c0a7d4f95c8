/*
 * Holds one tip entry: an interlude time change, attribute kinds and a value.
 */
using UnityEngine.UI;

public class InterludeInfoTipData
{
    public int InterludeTimeChange;

    public ERoleExtraAttribute ExtraType;

    public EHeroAttribute AttrType;

    public int ChangeValue;
}
