/*
 * A Toggle that announces its selection through ScrollNavigateEvent and, like LimitedSlider,
 * routes all four navigation directions through UIHelper.FindNextSelectable with a unit direction
 * vector.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LimitedToggle : Toggle
{
    public UnityEngine.Events.UnityAction<RectTransform, bool> ScrollNavigateEvent;
    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        // Runs after the base selection handling and passes this toggle's RectTransform and false
        // to every listener; nothing happens when no listener is attached.
        ScrollNavigateEvent?.Invoke(GetComponent<RectTransform>(), false);
    }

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
