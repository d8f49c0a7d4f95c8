using UnityEngine;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;


/// <summary>  
/// 滑动组件事件监听器  
/// </summary>  
public class ScrollViewEventControl : MonoBehaviour
{
    #region public  
    /// <summary>  
    /// 点击有效距离 当点击和放开坐标差大于该距离时 判定该点击无效  
    /// </summary>  
    public float ClickRange = 8;

    /// <summary>  
    /// 当滑动组件开始拖动时的回调（不严谨）  
    /// </summary>  
    public event Action<PointerEventData> BeginDragEvent;
    /// <summary>  
    /// 当滑动组件正在被拖动时的回调  
    /// </summary>  
    public event Action<PointerEventData> DragEvent;
    /// <summary>  
    /// 当滑动组件结束拖动时的回调（不严谨）  
    /// </summary>  
    public event Action<PointerEventData> EndDragEvent;
    /// <summary>  
    /// 当滑动组件点击事件的回调（当 鼠标/手指 在屏幕上时 期间位置变化大于一定值 将取消点击判定）  
    /// </summary>  
    public event Action<PointerEventData> ClickEvent;
    #endregion

    #region private param  
    /// <summary>  
    /// 记录按下时的坐标  
    /// </summary>  
    private Vector2 _pointerDownPos;
    /// <summary>  
    /// 记录松开时的坐标  
    /// </summary>  
    private Vector2 _pointerUpPos;
    #endregion

    #region 利用UnityEvent调用 获得组件拖动状态  
    /// <summary>  
    /// 开始拖动组件时执行  
    /// </summary>  
    public void OnBeginDrag(BaseEventData data)
    {
        // Handlers get null when the event data is not a PointerEventData.
        BeginDragEvent?.Invoke(data as PointerEventData);
    }

    /// <summary>  
    /// 当组件处于拖动状态时执行  
    /// </summary>  
    public void OnDrag(BaseEventData data)
    {
        DragEvent?.Invoke(data as PointerEventData);
    }

    /// <summary>  
    /// 结束拖动组件时执行  
    /// </summary>  
    public void OnEndDrag(BaseEventData data)
    {
        EndDragEvent?.Invoke(data as PointerEventData);
    }

    /// <summary>  
    /// 当鼠标指针在该组件上按下时  
    /// </summary>  
    public void OnPointerDown(BaseEventData data)
    {
        //记录按下时的坐标  
        _pointerDownPos = (data as PointerEventData).position;
    }

    /// <summary>  
    /// 当鼠标指针在该组件上松开  
    /// </summary>  
    public void OnPointerUp(BaseEventData data)
    {
        //记录此时的坐标  
        _pointerUpPos = (data as PointerEventData).position;

        // Screen-pixel distance: press (100,100) and release (105,106) give about 7.8, so a click
        // fires; release at (106,106) gives about 8.5, so it does not.
        if ((_pointerDownPos - _pointerUpPos).magnitude <= ClickRange)
        {
            // Drag events are not checked, so a drag of 8 pixels or less also fires a click.
            ClickEvent?.Invoke(data as PointerEventData);
        }
    }
    #endregion

}
