/*
 * Marks a drop target beside or behind a list element during a drag. While CtrlEnable is set,
 * entering reports this pointer to the ListDragCtrl as the current target and exiting clears that
 * target and hides the image.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class ListElementPointer : MonoBehaviour, IPointerEnterHandler
    , IPointerExitHandler
{
    public Image CurImg;
    public UnityAction EnterAction;
    public UnityAction ExitAction;
    public ListDragCtrl ParentCtrl;
    public bool CtrlEnable;
    public MyCustomTypeEditor DataEditor;

    public int DirExtraValue;

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!CtrlEnable) return;
        // ParentCtrl must be set, which BeginDragFunc does, before CtrlEnable is true.
        ParentCtrl.OnDragEnterFunc(this);
        if (EnterAction != null)
        {
            EnterAction();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!CtrlEnable) return;
        ShowPointColor(true);
        // Clears the target directly, so leaving a pointer before release cancels the drop.
        ParentCtrl.CurEnterPointer = null;
        if (ExitAction != null)
        {
            ExitAction();
        }
    }

    public void SetParentCtr(ListDragCtrl tarCtrl)
    {
        ParentCtrl = tarCtrl;
    }

    //用于显示和隐藏生成的可拖动bar
    public void SetDragImgDisplay(bool isShow)
    {
        // The colour is reset to transparent before activation, so a newly shown pointer stays
        // invisible until entered.
        ShowPointColor(true);
        gameObject.SetActive(isShow);
    }

    //显示引导球
    public void ShowPointColor(bool isHide = false)
    {
        if (CurImg == null)
        {
            CurImg = GetComponent<Image>();
        }

        if (CurImg != null)
        {
            // true gives alpha 0, a fully transparent colour; false gives opaque white.
            if (isHide)
            {
                CurImg.color = new Color32(1, 1, 1, 0);
            }
            else
            {
                CurImg.color = Color.white;
            }
        }
    }

    public void SetDataEditor(MyCustomTypeEditor tarEditor)
    {
        DataEditor = tarEditor;
    }
}
