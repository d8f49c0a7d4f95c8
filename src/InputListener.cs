/*
 * Tracks one pointer gesture per press and passes it to the handlers in Callback, which must be
 * set before any method runs. OnPointerDown resets CurState to None. The first of double click,
 * long press, drag or release to arrive while the state is still None claims the gesture.
 * Pointer-up then reports the final state to the cancel callback, if one is set. Enter and exit
 * are tracked separately through IsSelect.
 */
using UnityEngine;

public class InputListener
{
    public enum State
    {
        None,
        Click,
        LongPress,
        Drag,
        Double
    }

    public bool IsSelect;
    public State CurState;
    public InputCallback Callback;

    //  鼠标按下
    public void OnPointerDown()
    {
        CurState = State.None;
        if (Callback.PressCallBack != null)
        {
            Callback.PressCallBack();
        }
    }

   public void OnDoubleClick()
    {
        if (Callback.DoubleClickCallBack != null && CurState == State.None)
        {
            CurState = State.Double;
            Callback.DoubleClickCallBack();
        }
    }

    // 鼠标松开
    public void OnPointerUp()
    {
        // Click fires only when nothing else claimed the press. For example, Down then Up gives
        // Click, but Down, LongPress, Up gives only the cancel report carrying LongPress.
        if (Callback.ClickCallBack != null && CurState == State.None)
        {
            CurState = State.Click;
            Callback.ClickCallBack();
        }

        if (Callback.CancelCallBack != null)
        {
            Callback.CancelCallBack(CurState);
        }
    }

    public void OnDrag()
    {
        // A long press interrupted by a drag is closed with a cancel report carrying LongPress
        // before the state becomes Drag.
        if (CurState == State.LongPress)
        {
            if (Callback.CancelCallBack != null)
            {
                Callback.CancelCallBack(CurState);
            }
            CurState = State.None;
        }
        
        CurState = State.Drag;
        if (Callback.DragCallBack != null)
        {
            Callback.DragCallBack();
        }
      
    }

    // 鼠标长按
    public void OnLongPress()
    {
        if (Callback.LongPressCallBack != null && CurState == State.None)
        {
            CurState = State.LongPress;
            Callback.LongPressCallBack();
        }
    }

    public void OnPointEnter()
    {
        // IsSelect makes repeated enter events fire the callback once, until an exit clears it.
        if (IsSelect == false)
        {
            IsSelect = true;
            if (Callback.PointEnterCallBack != null)
            {
                Callback.PointEnterCallBack();
            }
        }
    }

    public void OnPointExit()
    {
        if (IsSelect)
        {
            IsSelect = false;
            if (Callback.PointExitCallBack != null)
            {
                Callback.PointExitCallBack();
            }
        }
    }
}
