using UnityEngine.Events;

/// <summary>
/// The callbacks an InputListener calls for one registered object; any may be left null.
/// </summary>
public class InputCallback
{
    public UnityAction PressCallBack;
    public UnityAction ClickCallBack;
    public UnityAction DoubleClickCallBack;
    public UnityAction LongPressCallBack;
    public UnityAction DragCallBack;
    /// <summary>
    /// Called on every release (and when a long press turns into a drag) with the gesture's state.
    /// </summary>
    public UnityAction<InputListener.State> CancelCallBack;
    public UnityAction PointEnterCallBack;
    public UnityAction PointExitCallBack;
}
