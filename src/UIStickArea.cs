/*
 * Forwards begin-drag, drag and end-drag pointer events from this area to the JoyStickControler on
 * UIMapPanel's Trans_JoyStick, so dragging in the area drives that stick.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Rewired;
using LitJson;

public class UIStickArea : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public void OnBeginDrag(PointerEventData eventData)
    {
        // The controller is looked up on every event, so a missing component throws here rather
        // than at startup.
        PrefabSingleton<UIMapPanel>.Instance.Trans_JoyStick.GetComponent<JoyStickControler>().OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        PrefabSingleton<UIMapPanel>.Instance.Trans_JoyStick.GetComponent<JoyStickControler>().OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        PrefabSingleton<UIMapPanel>.Instance.Trans_JoyStick.GetComponent<JoyStickControler>().OnEndDrag(eventData);
    }
    private void Update()
    {
        
    }
}
