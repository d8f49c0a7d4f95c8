/*
 * Turns a held pointer into a long-press event: pointer-down starts a coroutine that adds up frame
 * time in pressTime, and pointer-up clears IsPressed so that loop exits on its next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float longPressTime = 1f;
    public UnityEvent onLongPress;
    [HideInInspector]
    public bool IsPressed;
    private float pressTime;

    public void OnPointerDown(PointerEventData eventData)
    {
        IsPressed = true;
        pressTime = 0;
        StartCoroutine(CheckLongPress());
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        IsPressed = false;
        pressTime = 0;
        StopCoroutine(CheckLongPress());
    }

    private IEnumerator CheckLongPress()
    {
        while (IsPressed)
        {
            pressTime += Time.deltaTime;
            // With longPressTime 1, the event first fires once pressTime reaches 1 second, then
            // again on every later frame while the pointer stays down.
            if (pressTime >= longPressTime)
            {
                onLongPress.Invoke();
            }
            yield return null;
        }
    }
}
