/*
 * Lets a list element be dragged with the pointer and hands the drop to its ListDragCtrl.
 * OnBeginDrag records the start position, makes the element half-transparent and stops it blocking
 * raycasts so the pointers beneath get enter events, then registers with the parent controller and
 * shows the preview. OnDrag moves the element under the pointer, and OnEndDrag puts it back at
 * StartPos and calls EndDragFunc to apply the reorder.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class ListElementDragCtrl : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public RectTransform EleRect;
    public CanvasGroup EleGroup;
    public Vector3 StartPos;
    public Transform PreviewTrs;
    public Canvas PreviewCanvas;
    public TextMeshProUGUI PreviewText;
    public MyCustomTypeEditor DataEditor;

    public UnityAction BeginAction;
    public UnityAction DragAction;
    public UnityAction EndAction;

    public ListDragCtrl ParentCtrl;
    public bool DragEnable = false;

    private void Start()
    {
        EleGroup = GetComponent<CanvasGroup>();
        EleRect = GetComponent<RectTransform>();
        PreviewTrs = transform.Find("Trans_DragPreview");
        PreviewCanvas = PreviewTrs.GetComponent<Canvas>();
        // Start needs a child Trans_DragPreview with a Canvas and a Label child holding a
        // TextMeshProUGUI.
        PreviewText = transform.Find("Trans_DragPreview/Label").GetComponent<TextMeshProUGUI>();
        PreviewTrs.gameObject.SetActive(false);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Recorded before the DragEnable check, so it is set even when dragging is off.
        StartPos = EleRect.localPosition;
        if (!DragEnable) return;
        // Without this the dragged element would sit under the pointer and hide the
        // ListElementPointer objects from pointer-enter events.
        EleGroup.blocksRaycasts = false;
        EleGroup.alpha = 0.5f;
        if (BeginAction != null)
        {
            BeginAction();
        }

        if (ParentCtrl == null)
        {
            Debug.LogError("空的父级控制脚本");
            return;
        }

        ParentCtrl.SetDragCtrl(this);
        ParentCtrl.BeginDragFunc();


        PreviewTrs.gameObject.SetActive(true);
        Debug.Log("开始拖动");
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!DragEnable) return;
        // The screen point is projected onto the element's own plane using the press camera; z is
        // then forced to 0.
        RectTransform dragRectTransform = GetComponent<RectTransform>();
        Vector3 worldPosition;
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(dragRectTransform, eventData.position,
                eventData.pressEventCamera, out worldPosition))
        {
            worldPosition.z = 0;
            dragRectTransform.position = worldPosition;
        }

        if (DragAction != null)
        {
            DragAction();
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!DragEnable) return;
        EleGroup.blocksRaycasts = true;
        EleGroup.alpha = 1f;
        // The element always snaps back; any new order comes only from ExchangeListPos inside
        // EndDragFunc.
        EleRect.localPosition = StartPos;
        if (EndAction != null)
        {
            EndAction();
        }

        if (ParentCtrl != null)
        {
            ParentCtrl.EndDragFunc();
        }

        PreviewTrs.gameObject.SetActive(false);
        Debug.Log("结束拖动");
    }

    public void SetParentCtr(ListDragCtrl tarCtrl)
    {
        ParentCtrl = tarCtrl;
    }

    //设置预览显示
    public void SetPreviewInfo(string showStr)
    {
        PreviewText.text = showStr;
    }

    public void SetDataEditor(MyCustomTypeEditor tarEditor)
    {
        DataEditor = tarEditor;
    }
}
