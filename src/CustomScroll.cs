/*
 * ScrollRect that ignores dragging, since all three drag handlers are empty, and turns mouse-wheel
 * input into page turns. After the base scroll, a positive y delta calls TurnPage(false) and a
 * negative one calls TurnPage(true) on an AutoCenterView on the same object, if there is one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomScroll : ScrollRect
{
    public AutoCenterView _autoCenter;
    protected override void Awake()
    {
        _autoCenter = GetComponent<AutoCenterView>();
    }
    
    public override void OnScroll(PointerEventData data)
    {
        base.OnScroll(data);
        if (_autoCenter != null)
        {
            if (data.scrollDelta.y > 0)
                _autoCenter.TurnPage(false);
            else if (data.scrollDelta.y < 0)
                _autoCenter.TurnPage(true);
        }
    }
        
    public override void OnBeginDrag(PointerEventData eventData)
    {
    }
        
    public override void OnDrag(PointerEventData eventData) { }
        
    public override void OnEndDrag(PointerEventData eventData) { }
}
