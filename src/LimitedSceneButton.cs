/*
 * Narrows the directional navigation inherited from LimitedButton. Each of the four overrides
 * first asks the base class for a neighbour. If this button's navigation mode is Explicit, it
 * passes that neighbour through unchanged. Otherwise it keeps the neighbour only when
 * UIHelper.SelectableCheck accepts this transform paired with the neighbour's, and returns null so
 * navigation stops there.
 */
using UnityEngine;
using UnityEngine.UI;

public class LimitedSceneButton : LimitedButton
{
    public override Selectable FindSelectableOnLeft()
    {
        Selectable tar = base.FindSelectableOnLeft();
        if (tar == null)
            return null;

        // Explicit links are set on the component itself, so they skip the check; the other three
        // directions repeat this same sequence.
        if (this.navigation.mode == Navigation.Mode.Explicit)
            return tar;

        if (UIHelper.SelectableCheck(transform, tar.transform))
            return tar;

        return null;
    }

    public override Selectable FindSelectableOnRight()
    {
        Selectable tar = base.FindSelectableOnRight();
        if (tar == null)
            return null;

        if (this.navigation.mode == Navigation.Mode.Explicit)
            return tar;

        if (UIHelper.SelectableCheck(transform, tar.transform))
            return tar;

        return null;
    }

    public override Selectable FindSelectableOnUp()
    {
        Selectable tar = base.FindSelectableOnUp();
        if (tar == null)
            return null;

        if (this.navigation.mode == Navigation.Mode.Explicit)
            return tar;

        if (UIHelper.SelectableCheck(transform, tar.transform))
            return tar;

        return null;
    }

    public override Selectable FindSelectableOnDown()
    {
        Selectable tar = base.FindSelectableOnDown();
        if (tar == null)
            return null;

        if (this.navigation.mode == Navigation.Mode.Explicit)
            return tar;

        if (UIHelper.SelectableCheck(transform, tar.transform))
            return tar;

        return null;
    }
}
