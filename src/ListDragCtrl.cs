/*
 * Coordinates drag-reordering of the custom type editors under a child named "Panel". A dragged
 * element registers itself through SetDragCtrl and calls BeginDragFunc, which collects the
 * MyCustomTypeEditor on each direct child of Panel and arms its up, down and background pointers.
 * Pointer enter and exit events set and clear CurEnterPointer. EndDragFunc hides all pointers and,
 * when both a dragged element and a target pointer are set, asks CustomListEditor.ExchangeListPos
 * to move the data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Battlehub.RTEditor;

public class ListDragCtrl : MonoBehaviour
{
    //当前正在拖拽的目标
    public ListElementDragCtrl CurDragCtrl;

    //当前尝试插入的目标排序
    public ListElementPointer CurEnterPointer;

    //当前生成的所有指示器
    public List<ListElementPointer>
        AllPointer;

    public CustomListEditor ListEditor;

    public void BeginDragFunc()
    {
        if (AllPointer == null)
        {
            AllPointer = new List<ListElementPointer>();
        }

        // Rebuilt from scratch on each drag so the list holds only the pointers of the editors
        // present now.
        AllPointer.Clear();
        if (ListEditor == null)
        {
            ListEditor = GetComponent<CustomListEditor>();
        }

        // Requires a child named Panel; only its direct children are scanned.
        var contentPanel = transform.Find("Panel");
        var editors = new List<MyCustomTypeEditor>();
        for (var i = 0; i < contentPanel.childCount; i++)
        {
            var editor = contentPanel.GetChild(i).GetComponent<MyCustomTypeEditor>();
            if (editor != null)
            {
                editors.Add(editor);
            }
        }

        Debug.Log("子Editor数量： " + editors.Count + "  " + transform.name);

        //遍历所有的Editor
        for (var k = 0; k < editors.Count; k++)
        {
            // Copied into a local so each lambda below captures its own editor rather than the
            // shared loop index.
            var tmpEditor = editors[k];
            
            tmpEditor.UpPointer.SetDragImgDisplay(true);
            tmpEditor.DownPointer.SetDragImgDisplay(true);
            tmpEditor.BgPointer.SetDragImgDisplay(true);
            tmpEditor.UpPointer.SetParentCtr(this);
            tmpEditor.DownPointer.SetParentCtr(this);
            tmpEditor.BgPointer.SetParentCtr(this);
            tmpEditor.UpPointer.CtrlEnable = true;
            tmpEditor.DownPointer.CtrlEnable = true;
            tmpEditor.BgPointer.CtrlEnable = true;
            // DirExtraValue is handed to ExchangeListPos: -1 for the up pointer, 1 for the down
            // pointer and 0 for the background pointer.
            tmpEditor.UpPointer.DirExtraValue = -1;
            tmpEditor.DownPointer.DirExtraValue = 1;
            tmpEditor.BgPointer.DirExtraValue = 0;

            //进入UP后,之后会展示探测球
            tmpEditor.UpPointer.EnterAction += () => { tmpEditor.UpPointer.ShowPointColor(false); };
            tmpEditor.DownPointer.EnterAction += () => { tmpEditor.DownPointer.ShowPointColor(false); };

            AllPointer.Add(tmpEditor.UpPointer);
            AllPointer.Add(tmpEditor.DownPointer);
            AllPointer.Add(tmpEditor.BgPointer);
        }
    }

    public void EndDragFunc()
    {
        //结束拖拽的时候,把所有指示器恢复成初始化状态
        for (int i = 0; i < AllPointer.Count; i++)
        {
            // Deactivating each pointer and making its image transparent stops it receiving enter
            // and exit events until the next drag.
            AllPointer[i].SetDragImgDisplay(false);
            AllPointer[i].ShowPointColor(true);
        }

        //处理数据交换的核心
        if (CurDragCtrl != null && CurEnterPointer != null)
        {
            if (ListEditor == null)
            {
                ListEditor = GetComponent<CustomListEditor>();
            }

            Debug.Log("交换顺序");
            // Example: dropping onto editor B's down pointer passes B and 1; onto B's background
            // passes B and 0.
            ListEditor.ExchangeListPos(CurDragCtrl.DataEditor, CurEnterPointer.DataEditor,
                CurEnterPointer.DirExtraValue);
            if (CurEnterPointer.ExitAction != null)
            {
                //退出的作用是为了恢复引导球颜色
                CurEnterPointer.ExitAction();
            }

            // Cleared so a later EndDragFunc does not reuse this target; CurDragCtrl is kept until
            // the next drag overwrites it.
            CurEnterPointer = null;
        }
    }

    public void OnDragEnterFunc(ListElementPointer tarPointer)
    {
        // A null pointer leaves the current target unchanged.
        if (tarPointer != null)
        {
            CurEnterPointer = tarPointer;
        }
    }

    public void SetDragCtrl(ListElementDragCtrl dragCtrl)
    {
        CurDragCtrl = dragCtrl;
    }
}
