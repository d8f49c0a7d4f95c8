/*
 * A ScrollRect used as a virtual joystick. Dragging moves the content knob, clamped to a circle
 * whose radius is half the control's width. While the knob is active, each physics step passes it
 * to JoystickMoveHandle. Ending a drag recenters the knob and clears the map panel's drag state.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoyStickControler : ScrollRect
{
    private float _mRadius;
    public Action<RectTransform> JoystickMoveHandle;
    public Action<RectTransform> JoystickEndHandle;

    public float _answerDIstance = 2;

    protected override void Start()
    {
        _mRadius = GetComponent<RectTransform>().sizeDelta.x * 0.5f;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        content.gameObject.SetActive(true);
        Vector2 v2Vec = content.anchoredPosition;

        // For example, with radius 100, a knob at (300, 400) has magnitude 500 and is pulled back
        // to (60, 80).
        if (v2Vec.magnitude > _mRadius)
        {
            v2Vec = (v2Vec.normalized * _mRadius);
            SetContentAnchoredPosition(v2Vec);
        }

        PrefabSingleton<UIMapPanel>.Instance.SetDragState(true);
    }

    void FixedUpdate()
    {
        // Nothing here deactivates the knob again, so after the first drag the handler keeps
        // receiving it, recentered once a drag ends.
        if (content.gameObject.activeInHierarchy)
        {
            if (JoystickMoveHandle != null)
                JoystickMoveHandle(content);
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        content.localPosition = new Vector2(0, 0);
        PrefabSingleton<UIMapPanel>.Instance.SetDragState(false);
    }

    public void RestAreaVaule()
    {
        content.localPosition = new Vector2(0, 0);
    }
}
