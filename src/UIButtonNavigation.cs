/*
 * A Button whose navigation can be overridden per direction by assigned neighbours, falling back
 * to the base search for any direction left unset. It also forwards Cancel events to CancelAction.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class UIButtonNavigation : Button, ICancelHandler
{
    public Graphic BeSelectGraphic;
    public Selectable Up;
    public Selectable Down;
    public Selectable Right;
    public Selectable Left;

    public UnityAction CancelAction;
    public override Selectable FindSelectableOnUp()
    {
        // Only a null neighbour falls through to the base search; the same rule holds for the
        // other three directions.
        if(Up != null)    
            return Up;
        else
            return base.FindSelectableOnUp();
    }
    public override Selectable FindSelectableOnDown()
    {
        if (Down != null)
            return Down;
        else
            return base.FindSelectableOnDown();
    }
    public override Selectable FindSelectableOnLeft()
    {
        if (Left != null)
            return Left;
        else
            return base.FindSelectableOnLeft();
    }
    public override Selectable FindSelectableOnRight()
    {
        if (Right != null)
            return Right;
        else
            return base.FindSelectableOnRight();
    }

    public void OnCancel(BaseEventData eventData)
    {
        // Does nothing when no action is assigned.
        CancelAction?.Invoke();
    }
}
