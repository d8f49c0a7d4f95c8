/*
 * Base for a control that steps through a list with one Rewired action while it is marked
 * selected. Run does not run on its own: some owner must call it each frame. It reads the current
 * player from KeyboardEventManager and calls ChangeIndex with true for the positive button and
 * false for the negative one. Subclasses override ChangeIndex to move SelectedIndex. With
 * CanLongPress on, a held button repeats through LongPress, throttled by _isRun. Enabling and
 * disabling adds and removes the tip for ActionId, and disabling also deselects when IsNormal is
 * set.
 */
using System.Collections.Generic;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BaseListSwitch : MonoBehaviour
{
    [HideInInspector] public int SelectedIndex;


    public UnityAction<int> OnValueChange; //元素切换事件

    public bool IsSelected; //是否有被选中

    [LabelText("向前切换按钮")]
    public Button Button_MoveForward;

    [LabelText("向后切换按钮")]
    public Button Button_MoveBackward;

    [ValueDropdown("@UIHelper.EditorConfigCharacterList")]
    public int ActionId = -1;

    public bool IsNormal = true;

    [LabelText("可长按")]
    public bool CanLongPress;

    [LabelText("间隔时间")]
    [ShowIf("@CanLongPress", true)]
    public float DurTime;

    /// <summary>
    /// Set while a long-press step is waiting out DurTime. OnEnable clears it so each enable starts
    /// unlocked.
    /// </summary>
    bool _isRun;

    private void OnEnable()
    {
        _isRun = false;
        UIHelper.AddActionTip(new List<int>() { ActionId }, false);
    }

    private void OnDisable()
    {
        UIHelper.RemoveActionTip(new List<int>() { ActionId });
        if (IsNormal)
        {
            SetSelectState(false);
        }
    }

    /// <summary>
    /// False while any of the three panels exists and is open, which stops Run from switching
    /// underneath them.
    /// </summary>
    public bool ActiveSwitch
    {
        get
        {
            if (PrefabSingleton<UIMultipleDicePanel>.HasInstance && PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen)
                return false;
            if (PrefabSingleton<UIDicePanel>.HasInstance             && PrefabSingleton<UIDicePanel>.Instance.IsOpen)
                return false;
            if (PrefabSingleton<UIRelationSelectPanel>.HasInstance && PrefabSingleton<UIRelationSelectPanel>.Instance.IsOpen)
                return false;
            return true;
        }
    }

    public virtual void Run()
    {
        Player player = MonoSingleton<KeyboardEventManager>.Instance.CurPlayer;
        if (!ActiveSwitch || player == null || !IsSelected)
        {
            return;
        }

        if (player.GetNegativeButtonDown(ActionId))
        {
            ChangeIndex(false);
        }

        // Both checks run in the same frame, so a negative and a positive press together step back
        // and then forward.
        if (player.GetButtonDown(ActionId))
        {
            ChangeIndex(true);
        }

        if (CanLongPress)
        {
            if (player.GetNegativeButtonLongPress(ActionId))
            {
                LongPress(false);
            }

            if (player.GetButtonLongPress(ActionId))
            {
                LongPress(true);
            }
        }
    }

    public void SetSelectState(bool select)
    {
        IsSelected = select;
    }

    /// <summary>
    /// Steps once, then keeps _isRun set until Time.time reaches the start time plus DurTime. A
    /// held button therefore steps about once per DurTime: with 0.25 that is four steps a second.
    /// With DurTime 0 the lock ends after one awaited frame end.
    /// </summary>
    public async void LongPress(bool isForward)
    {
        if (_isRun) return;
        _isRun = true;
        ChangeIndex(isForward);
        float curTime = 0;
        float endTim  = Time.time + DurTime;
        while (curTime < endTim)
        {
            curTime = Time.time;
            await new WaitForEndOfFrame();
        }

        _isRun = false;
    }

    /// <summary>
    /// Empty here, so a plain BaseListSwitch reads input but changes nothing.
    /// </summary>
    public virtual void ChangeIndex(bool add)
    {
    }
}
