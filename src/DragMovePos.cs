/*
 * Lets a UI element be dragged by the pointer. A release with no drag in between counts as a click
 * that shows Obj_Active and hides this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class DragMovePos : MonoBehaviour,IPointerUpHandler,IDragHandler {

    private RectTransform _rect;
    public GameObject Obj_Active;
    // Use this for initialization
    private bool _isDrag;
	void Start () {
        //拖拽的事件赋值
        _rect= this.gameObject.GetComponent<RectTransform>();
    }

    public void OnDrag(PointerEventData eventData)
    {
        _isDrag = true;
        _rect.position = eventData.position;
    }



    public void OnPointerUp(PointerEventData eventData)
    {
        if (!_isDrag)
        {
            Obj_Active.gameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }
        // Reset on every release so the next press starts out as a possible click.
        _isDrag = false;
    }
}
