/*
 * Shows a bottom bar of input prompts for an ordered, duplicate-free list of Rewired action ids.
 * Adding or removing actions edits ActionList and then FreshTip rebuilds every pooled element,
 * choosing keyboard or joystick glyphs from the tracked controller type. Rewired connect and
 * disconnect events and ControllerChanged keep that type current. Actions saved through
 * SaveActionKey are stored in PlayerPrefs as never to show again and are skipped. _isUnLock, set
 * by ActivePanel, decides whether Open makes the bar visible, though the actions are recorded
 * either way.
 */
using DG.Tweening;
using Game;
using Rewired;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static LocalizationHandler;
using System.Linq;

[ResourceConfig("UI/Prefabs/UIBottomTipPanel/UIBottomTipPanel")]
public class UIBottomTipPanel : PrefabSingleton<UIBottomTipPanel>
{
    /// <summary>
    /// Set by Open when the panel is unlocked and cleared by Close; ActivePanel leaves it
    /// unchanged.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Display order of prompts; each id appears at most once because both AddAction overloads
    /// check Contains first.
    /// </summary>
    public List<int> ActionList = new List<int>();
    /// <summary>
    /// The pooled elements now on screen; they are rebuilt on every refresh and returned to the
    /// pool by _ClearElement.
    /// </summary>
    public List<UIBottomTipElement> Elements = new List<UIBottomTipElement>();

    private ControllerType _controllerType;
    /// <summary>
    /// True from Initialize on; when false, Open still records actions but does not show the
    /// content.
    /// </summary>
    private bool _isUnLock;

    public FastPrefabPool Pool_Tip;
    public Animator Anim_Content;
    public CanvasGroup CanvasGroup_Self;
    public Transform Trans_Tip;
    public Transform Trans_Bg;

    /// <summary>
    /// Child components are found by fixed hierarchy paths before base.Awake, so renaming or moving
    /// those children breaks these lookups.
    /// </summary>
    protected override void Awake()
    {
        Pool_Tip = gameObject.transform.Find("Pool_Tip").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        CanvasGroup_Self = gameObject.transform.Find("Anim_Content/CanvasGroup_Self").GetComponent<CanvasGroup>();
        Trans_Tip = gameObject.transform.Find("Anim_Content/CanvasGroup_Self/Trans_Tip").GetComponent<Transform>();
        Trans_Bg = gameObject.transform.Find("Anim_Content/CanvasGroup_Self/Trans_Tip/Trans_Bg").GetComponent<Transform>();
        base.Awake();
    }

    protected override void Initialize()
    {
        _isUnLock = true;
        // Uninitialize removes these same two handlers.
        ReInput.ControllerConnectedEvent += OnControllerConnected;
        ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
    }

    protected override void Uninitialize()
    {
        ReInput.ControllerConnectedEvent -= OnControllerConnected;
        ReInput.ControllerDisconnectedEvent -= OnControllerDisconnected;
    }

    private void _SetCurType(ControllerType controllerType)
    {
        _controllerType = controllerType;
    }
    /// <summary>
    /// Repeating the current type does nothing; a new type is stored and the prompts are rebuilt
    /// for it.
    /// </summary>
    public void ControllerChanged(ControllerType controllerType)
    {
        if (controllerType==_controllerType)
        {
            return;
        }
        _SetCurType(controllerType);
        FreshTip(controllerType);
    }
    /// <summary>
    /// Actions are added before the lock check, so a locked panel keeps them, and FreshTip has
    /// already rebuilt their elements.
    /// </summary>
    public void Open(List<int> actionIds, bool insert = false)
    {
        AddAction(actionIds, insert);
        if (!_isUnLock)
        {
            return;
        }
        if (!IsOpen)
        {
            IsOpen = true;
            Anim_Content.gameObject.SetActive(true);
        }
    }
    public void Open(List<string> actionNames, bool insert = false)
    {
        AddAction(actionNames, insert);

        if (!_isUnLock)
        {
            return;
        }
        if (!IsOpen)
        {
            IsOpen = true;
            Anim_Content.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// ActionList is kept, so the next Open shows the earlier actions plus any new ones.
    /// </summary>
    public void Close()
    {
        _ClearElement();
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
    }

    /// <summary>
    /// Each element is returned to Pool_Tip and reset, then the list is emptied.
    /// </summary>
    private void _ClearElement()
    {
        Elements.ForEach(o =>
        {
            Pool_Tip.Recycle(o.transform);
            o.Clear();
        });
        Elements.Clear();
    }

    /// <summary>
    /// Runs as async void, so callers do not wait for the layout frame; Custom makes AddElement
    /// pick joystick or keyboard from KeyboardEventManager.
    /// </summary>
    public async void FreshTip(ControllerType controllerType = ControllerType.Custom)
    {
        _ClearElement();
        for (int i = 0; i < ActionList.Count; i++)
        {
            var action = UIHelper.GetAction(ActionList[i]);
            if (action != null)
            {
                // Unity's GetInt returns 0 for a missing key, so an action is hidden only after
                // SaveActionKey has stored 1 for it.
                if (PlayerPrefs.GetInt("COMMON_" + action.name) != 1)
                {
                    AddElement(ActionList[i], controllerType);
                }
            }
        }
        #region 优化tip展示
        // Groups the new elements by action id, so the two halves of an axis can be found.
        Dictionary<int, List<UIBottomTipElement>> elementDic = new Dictionary<int, List<UIBottomTipElement>>();
        for (int i = 0; i < Elements.Count; i++)
        {
            UIBottomTipElement element = Elements[i];
            if (!elementDic.ContainsKey(element.ActionId))
            {
                List<UIBottomTipElement> list = new List<UIBottomTipElement>();
                list.Add(element);
                elementDic.Add(element.ActionId, list);
            }
            else
            {
                List<UIBottomTipElement> list = elementDic[element.ActionId];
                if (!list.Contains(element))
                {
                    list.Add(element);
                }
            }
        }
        foreach (var item in elementDic)
        {
            List<UIBottomTipElement> list = item.Value;
            // An id with exactly two elements, such as an axis with positive and negative keys,
            // gets one label: the first element's name is hidden and the second shows the action's
            // overall descriptive name.
            if (list.Count == 2)
            {
                list[0].ActiveName(false);
                var action = UIHelper.GetAction(list[0].ActionId);
                if (action != null)
                {
                    list[1].SetName(action.descriptiveName);
                }
            }
        }
        #endregion

        //重建布局
        await new WaitForEndOfFrame();
        // The background depends on ActionList, not on Elements, so it stays visible even when
        // every action is filtered out.
        Trans_Bg.gameObject.SetActive(ActionList.Count != 0);
    }

    /// <summary>
    /// If the panel is closed, this returns without saving and without refreshing, which leaves no
    /// elements shown; otherwise it stores 1 for each known action and removes them, which triggers
    /// a refresh.
    /// </summary>
    public void SaveActionKey(List<string> actionNames)
    {
        _ClearElement();
        //关闭tips
        if (!IsOpen)
        {
            return;
        }
        //关闭显示tips,并在本地记录显示状态为 不再显示
        for (int i = 0; i < actionNames.Count; i++)
        {
            var action = UIHelper.GetAction(actionNames[i]);
            if (action != null)
            {
                PlayerPrefs.SetInt("COMMON_" + action.name, 1);
            }
        }
        RemoveAction(actionNames);
    }

    /// <summary>
    /// With insert each new id goes to index 0, so adding [a, b] to [x] gives [b, a, x]; without
    /// insert it gives [x, a, b].
    /// </summary>
    public void AddAction(List<int> actions, bool insert = false)
    {
        _ClearElement();
        for (int i = 0; i < actions.Count; i++)
        {
            int actionId = actions[i];
            if (!ActionList.Contains(actionId))
            {
                if (!insert)
                {
                    ActionList.Add(actionId);
                }
                else
                {
                    ActionList.Insert(0, actionId);
                }
            }
        }
        FreshTip(_controllerType);
    }
    /// <summary>
    /// Names that UIHelper cannot resolve are skipped silently.
    /// </summary>
    public void AddAction(List<string> actions, bool insert = false)
    {
        _ClearElement();
        for (int i = 0; i < actions.Count; i++)
        {
            var action = UIHelper.GetAction(actions[i]);
            if (action != null)
            {
                int actionId = action.id;
                if (!ActionList.Contains(actionId))
                {
                    if (!insert)
                    {
                        ActionList.Add(actionId);
                    }
                    else
                    {
                        ActionList.Insert(0, actionId);
                    }
                }
            }
        }
        FreshTip(_controllerType);
    }
    /// <summary>
    /// Unknown names and ids not in the list are ignored, and the list is refreshed afterwards in
    /// either case.
    /// </summary>
    public void RemoveAction(List<string> actions)
    {
        _ClearElement();
        for (int i = 0; i < actions.Count; i++)
        {
            var action = UIHelper.GetAction(actions[i]);
            if (action != null)
            {
                if (ActionList.Contains(action.id))
                {
                    ActionList.Remove(action.id);
                }
            }
        }
        FreshTip(_controllerType);
    }
    public void RemoveAction(List<int> actions)
    {
        _ClearElement();
        for (int i = 0; i < actions.Count; i++)
        {
            int action = actions[i];
            if (ActionList.Contains(action))
            {
                ActionList.Remove(action);
            }
        }
        FreshTip(_controllerType);
    }

    #region 增加Tips
    /// <summary>
    /// No element is created while Rewired is not ready, when the id is unknown, for the action
    /// named UIAnyDirectionInput, or when there is no KeyboardEventManager instance.
    /// </summary>
    private void AddElement(int actionId, ControllerType controllerType = ControllerType.Custom)
    {
        if (!ReInput.isReady)
        {
            return;
        }

        var action = UIHelper.GetAction(actionId);
        if (action == null)
        {
            return;
        }
        // Past the next return isDouble is always false, so every Fresh call below receives false.
        bool isDouble = action.name == "UIAnyDirectionInput";
        if (isDouble)
        {
            return;
        }

        if (!KeyboardEventManager.HasInstance)
        {
            return;
        }
        if (controllerType == ControllerType.Custom)
        {
            controllerType = KeyboardEventManager.Instance.IsJoyStickAccess ? ControllerType.Joystick : ControllerType.Keyboard;
        }
        switch (action.type)
        {
            case InputActionType.Button:
                var mapKey = UIHelper.GetActionElementMap(action.id, controllerType);
                if (mapKey != null)
                {
                    var element = Pool_Tip.Alloc<UIBottomTipElement>();
                    // Keyboard prompts take the mapped keyCode, while joystick prompts take the
                    // whole element map.
                    if (controllerType != ControllerType.Joystick)
                        element.Fresh(actionId, action.descriptiveName, mapKey.keyCode);
                    else
                        element.Fresh(actionId, action.descriptiveName, mapKey, isDouble);
                    Elements.Add(element);
                }
                break;
            case InputActionType.Axis:
                switch (controllerType)
                {
                    case ControllerType.Joystick:
                        // On joystick, only these two axis actions get separate positive and
                        // negative prompts; other axes get one combined prompt.
                        if (action.name == "Option Switch" || action.name == "Common_Switch")
                        {
                            var mapPositive = UIHelper.GetActionElementMap(action.id, controllerType, AxisRange.Positive, true);
                            if (mapPositive != null)
                            {
                                var element = Pool_Tip.Alloc<UIBottomTipElement>();
                                element.Fresh(actionId, action.positiveDescriptiveName, mapPositive, isDouble);
                                Elements.Add(element);
                            }
                            var mapNegative = UIHelper.GetActionElementMap(action.id, controllerType, AxisRange.Negative, true);
                            if (mapNegative != null)
                            {
                                var element = Pool_Tip.Alloc<UIBottomTipElement>();
                                element.Fresh(actionId, action.negativeDescriptiveName, mapNegative, isDouble);
                                Elements.Add(element);
                            }
                        }
                        else
                        {
                            var map = UIHelper.GetActionElementMap(action.id, controllerType);
                            if (map != null)
                            {
                                var element = Pool_Tip.Alloc<UIBottomTipElement>();
                                element.Fresh(actionId, action.descriptiveName, map, isDouble);
                                Elements.Add(element);
                            }
                        }
                        break;
                    // Non-joystick axes always produce one element per bound direction, each with
                    // its positive or negative name.
                    default:
                        var keyPositive = UIHelper.GetActionElementMap(action.id, controllerType, AxisRange.Positive);
                        if (keyPositive != null)
                        {
                            var element = Pool_Tip.Alloc<UIBottomTipElement>();
                            element.Fresh(actionId, action.positiveDescriptiveName, keyPositive.keyCode);
                            Elements.Add(element);
                        }
                        var keyNegative = UIHelper.GetActionElementMap(action.id, controllerType, AxisRange.Negative);
                        if (keyNegative != null)
                        {
                            var element = Pool_Tip.Alloc<UIBottomTipElement>();
                            element.Fresh(actionId, action.negativeDescriptiveName, keyNegative.keyCode);
                            Elements.Add(element);
                        }
                        break;
                }
                break;
        }
    }
    #endregion

    #region 手柄相关回调
    /// <summary>
    /// The type is read from KeyboardEventManager, not from the event arguments, and the prompts
    /// are rebuilt even if the type has not changed.
    /// </summary>
    private void OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        var controllerType = KeyboardEventManager.Instance.IsJoyStickAccess ? ControllerType.Joystick : ControllerType.Keyboard;
        _SetCurType(controllerType);
        FreshTip(controllerType);
    }

    private void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
    {
        var controllerType = KeyboardEventManager.Instance.IsJoyStickAccess ? ControllerType.Joystick : ControllerType.Keyboard;
        _SetCurType(controllerType);
        FreshTip(controllerType);
    }
    #endregion

    /// <summary>
    /// This sets the lock and the content visibility together; IsOpen does not change.
    /// </summary>
    public void ActivePanel(bool active)
    {
        _isUnLock = active;
        Anim_Content.gameObject.SetActive(active);
    }

    /// <summary>
    /// Only the alpha changes; the elements, the lock and IsOpen stay as they are.
    /// </summary>
    public void HidePanel(bool active)
    {
        CanvasGroup_Self.alpha = active ? 1 : 0;
    }

}
