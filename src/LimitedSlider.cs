/*
 * A Slider that resolves all four navigation directions through UIHelper.FindNextSelectable, using
 * its own transform and a unit direction vector instead of the Slider's built-in search.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitedSlider : Slider
{
    public override Selectable FindSelectableOnLeft()
    {
        return UIHelper.FindNextSelectable(this, transform, Vector3.left);
    }

    public override Selectable FindSelectableOnRight()
    {
        return UIHelper.FindNextSelectable(this, transform, Vector3.right);
    }

    public override Selectable FindSelectableOnUp()
    {
        return UIHelper.FindNextSelectable(this, transform, Vector3.up);
    }

    public override Selectable FindSelectableOnDown()
    {
        return UIHelper.FindNextSelectable(this, transform, Vector3.down);
    }
}
