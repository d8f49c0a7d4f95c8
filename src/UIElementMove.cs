/*
 * Moves one element of a looping row of slots by a single step with a DOTween move, playing appear
 * and disappear animations at set slot numbers. Move refuses to start while IsMove is set. It then
 * shifts Index by one with wrap-around, tweens to posList[Index], and waits each frame until the
 * tween's completion clears IsMove before invoking the caller's action. SetSelect reports Index to
 * the UIScrollSwitch as the page number, and FreshData forwards only its first argument to the
 * click callback.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityWeld.Binding;

/// <summary>
/// 组件移动
/// </summary>
public class UIElementMove : MonoBehaviour
{
    public int Index;
    public Button Button_Click;
    public Animator Anim_Content;
    /// <summary>
    /// 是否移动中
    /// </summary>
    public bool IsMove;
    public bool IsSelect;//是否选择
    /// <summary>
    /// 页码
    /// </summary>
    public UIScrollSwitch ScrollSwitch;
    /// <summary>
    /// 点击回调
    /// </summary>
    public UnityAction<object> CallBack;
    /// <summary>
    /// 是否选择回调，当前界面，需判断是否被选中，如果没选中则刷新。
    /// </summary>
    public UnityAction<bool> SelectCallBack;

    /// <summary>
    /// 设置页码
    /// </summary>
    /// <param name="data"></param>
    public void SetScrollSwitch(UIScrollSwitch data)
    {
        ScrollSwitch = data;
    }
    /// <summary>
    /// 设置索引
    /// </summary>
    /// <param name="index"></param>
    public void SetIndex(int index)
    {
        Index = index;
    }

    /// <summary>
    /// Shows or hides the animated content and the click button together.
    /// </summary>
    public void ActiveElement(bool active)
    {
        Anim_Content.gameObject.SetActive(active);
        Button_Click.gameObject.SetActive(active);
        
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="up"></param>
    /// <param name="posList"></param>
    /// <param name="action"></param>
    public async void Move(bool up, List<Vector3> posList, UnityAction action, float duringtime)
    {
        //有移动中不能触发
        if (IsMove) return;
        IsMove = true;
        
        // Moving up, leaving slot 1 plays disappear, while the element at slot 6 is reactivated
        // and plays appear before its index changes.
        if (up)
        {
            switch (Index)
            {
                case 1:
                    Anim_Content.Play("disappear");
                    break;
                case 6:
                    SelectCallBack?.Invoke(true);
                    ActiveElement(true);
                    Anim_Content.Play("appear");
                    break;
            }
            // Up steps the index back by one and wraps 0 to the last slot; with 7 positions, 3
            // becomes 2 and 0 becomes 6.
            Index = Index == 0 ? posList.Count - 1 : (Index - 1) % posList.Count;
        }
        else
        {
            switch (Index)
            {
                case 0:
                    SelectCallBack?.Invoke(true);
                    ActiveElement(true);
                    Anim_Content.Play("appear");
                    break;
                case 5:
                    Anim_Content.Play("disappear");
                    break;
            }
            // Down steps forward by one; 6 wraps to 0, and any other index wraps at posList.Count
            // through the modulo.
            Index = Index == 6 ? 0 : (Index + 1) % posList.Count;
        }
        var molist = posList[Index];
        transform.DOMove(molist, duringtime).OnComplete(() =>
        {
            IsMove = false;
        });
        // Polls once per frame until the tween's OnComplete clears IsMove, so action runs only
        // after the element has arrived.
        while (IsMove)
        {
            await new WaitForEndOfFrame();
        }
        action?.Invoke();
    }


    /// <summary>
    /// 刷新数据
    /// </summary>
    public void FreshData(params object[] objs)
    {
        CallBack?.Invoke(objs[0]);
    }
    /// <summary>
    /// 设置回调
    /// </summary>
    public void SetCallBack(UnityAction<object> callback)
    {
        CallBack = callback;
    }
    public void SetSelectCallBack(UnityAction<bool> callback)
    {
        SelectCallBack = callback;
    }

    /// <summary>
    /// 设置是否选中
    /// </summary>
    /// <param name="active"></param>
    public void SetSelect(bool active)
    {
        if (active)
        {
            // Selecting pushes the current slot index to the page indicator; deselecting only
            // clears the flag.
            ScrollSwitch.SetPage(Index);
        }
        IsSelect = active;
    }


    private void Finish()
    {
        IsMove = false;
    }
}
