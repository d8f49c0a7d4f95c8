/*
 * EventTrigger that passes pointer enter and exit events to its entries only while the cursor is
 * visible. All other events behave as in EventTrigger.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

//重写EvenTrigger
public class LimitedEvenTrigger:EventTrigger
{
    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (!Cursor.visible)
        {
            return;
        }

        base.OnPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (!Cursor.visible)
        {
            return;
        }

        base.OnPointerExit(eventData);
    }
}
