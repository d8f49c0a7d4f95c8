/*
 * One configurable input binding, run by InputResponseData.Run with the owning panel root. Run
 * gets the current Rewired player and gives up if any listed KeyCode is held. Otherwise it fires
 * SingleEvent, or BackwardEvent and FowardEvent in multi mode, on the press frame or, with
 * IsContinuous, every frame the button is held. When enabled, it also fires UpEvent on release.
 * Every firing must first pass ClickCheck and then sets IsTriggered, which the owner reads through
 * IsTriggerSuccess and clears with ResetInputDataState.
 */
using System;
using System.Collections.Generic;
using Rewired;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class InputActionData
{
    [ValueDropdown("@UIHelper.EditorConfigCharacterList")]
    [LabelText("RewiredAction序号")]
    public int ActionId = -1;

    public bool         IsMult;            //是否为多事件
    [LabelText("持续检测")]
    public bool         IsContinuous;      //持续事件检测
    [ShowIf("@!IsMult", true)]
    public UnityEvent   SingleEvent;       //单个事件 单事件赋值

    [LabelText("设置抬起事件")]
    public bool        EnableUpEvent;      //是否开启抬起响应
    [ShowIf("@IsMult", true)]
    public UnityEvent<bool> FowardEvent;        //多事件 正向事件 负向跳转至单事件
    [ShowIf("@IsMult", true)]
    public UnityEvent<bool> BackwardEvent;      //多事件 负向事件 正相跳转至单事件

    [ShowIf("@EnableUpEvent", true)]
    public  UnityEvent       UpEvent;           //抬起响应事件
    [HideInInspector]
    public  bool             IsTriggered;       //是否被触发

    /// <summary>
    /// Holding any of these keys blocks the whole binding for that frame, the release event
    /// included.
    /// </summary>
    public List<KeyCode> KeyCodes = new List<KeyCode>();

    public virtual void Run(GameObject root, bool isCommon)
    {
        Player player = MonoSingleton<KeyboardEventManager>.Instance.CurPlayer;
        if (KeyCodes != null)
        {
            for (int index = 0; index < KeyCodes.Count; index++)
            {
                if (Input.GetKey(KeyCodes[index]))
                {
                    return;
                }
            }
        }
        if (!IsMult)
        {
            // Without IsContinuous only the press frame fires; with it, every frame the button
            // stays down fires again.
            if (!IsContinuous)
            {
                if (player.GetButtonDown(ActionId))
                {
                    if (!ClickCheck(root, isCommon))
                        return;
                    SingleEvent.Invoke();
                    SetState(true);
                }
            }
            else
            {
                if (player.GetButton(ActionId))
                {
                    if (!ClickCheck(root, isCommon))
                        return;
                    SingleEvent.Invoke();
                    SetState(true);
                }
            }
        }
        else
        {
            // Positive input calls BackwardEvent(false) and negative input calls
            // FowardEvent(true). When both are active, the positive one wins through the else-if.
            if (!IsContinuous)
            {
                if (player.GetButtonDown(ActionId))
                {
                    if (!ClickCheck(root, isCommon))
                        return;
                    BackwardEvent.Invoke(false);
                    SetState(true);
                }
                else if (player.GetNegativeButtonDown(ActionId))
                {
                    if (!ClickCheck(root, isCommon))
                        return;
                    FowardEvent.Invoke(true);
                    SetState(true);
                }
            }
            else
            {
                if (player.GetButton(ActionId))
                {
                    if (!ClickCheck(root, isCommon))
                        return;
                    BackwardEvent.Invoke(false);
                    SetState(true);
                }
                else if (player.GetNegativeButton(ActionId))
                {
                    if (!ClickCheck(root, isCommon))
                        return;
                    FowardEvent.Invoke(true);
                    SetState(true);
                }
            }
        }

        // Checked after the press branches, so one frame can fire both a press and a release
        // event. Releasing either direction fires UpEvent.
        if (EnableUpEvent)
        {
            if (player.GetButtonUp(ActionId) || player.GetNegativeButtonUp(ActionId))
            {
                if (!ClickCheck(root, isCommon))
                    return;
                UpEvent?.Invoke();
                SetState(true);
            }
        }
    }

    /// <summary>
    /// Passes when root is the UIRoot object or the binding is common. Otherwise it fails only when
    /// root and the current panel are both known and differ, so a null root or no current panel
    /// still passes.
    /// </summary>
    public bool ClickCheck(GameObject root, bool isCommon)
    {
        if (root == PrefabSingleton<UIRoot>.Instance.gameObject)
            return true;

        GameObject curPanel = PrefabSingleton<UIRoot>.Instance.CurrentPanel;
        if (!isCommon && root != null && curPanel != null && root != curPanel)
        {
            return false;
        }

        return true;
    }

    public void SetState(bool active)
    {
        IsTriggered = active;
    }
}
