/*
 * Static helpers for a Unity UI driven by Rewired input: gamepad-style navigation between
 * Selectables, scroll-view positioning, key and action lookups, and bulk opening, closing and
 * destroying of panels. Most members forward to shared singletons such as PrefabSingleton<UIRoot>,
 * PrefabSingleton<UIBottomTipPanel> and KeyboardEventManager.Instance, so they expect those
 * objects to exist, and several check HasInstance first so they never create a panel.
 * FindNextSelectable relies on SelectableCheck and _GetLimitTrans to keep navigation inside the
 * subtree marked by the nearest UINavLimit. LoadAllUI creates a fixed set of panels up front,
 * CloseAllUI closes whichever panels exist, and ClearAllUI destroys them and then empties the pool
 * caches.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rewired.UI.ControlMapper;
using Sirenix.Serialization;
using Rewired;
using Rewired.UI;
using Rewired.Utils;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds no state; every call reads the live singletons, the Selectable registry or the ScrollRect
/// it is given.
/// </summary>
public static class UIHelper
{
    /// <summary>
    /// Scrolls vertically by an analog stick value scaled down by 100, so a full deflection of 1
    /// moves the normalized position by 0.01 per call.
    /// </summary>
    public static void OnScrollRectMove(this ScrollRect scroll, float value)
    {
        // Dead zone: values whose magnitude is under 0.02 leave the scroll position unchanged.
        if (Mathf.Abs(value) < 0.02f)
            return;
        // The compound assignment writes the unclamped position to the ScrollRect first; the next
        // line then overwrites it with the value clamped to the range 0 to 1.
        var result = scroll.verticalNormalizedPosition += value / 100f;
        scroll.verticalNormalizedPosition = Mathf.Clamp(result, 0, 1);
    }

    /// <summary>
    /// Picks the Selectable to move to from transform in direction. It keeps two candidates: the
    /// closest one hit by a long ray cast from the edge of transform, and the closest one whose
    /// center lies within 75 degrees of the direction. Returns null when transform is not a
    /// RectTransform or when no candidate qualifies.
    /// </summary>
    public static Selectable FindNextSelectable(Selectable selectable, Transform transform, Vector3 direction)
    {
        Selectable fNeareast = null;
        Selectable fNeareastHit = null;
        try
        {
            RectTransform rectTransform = transform as RectTransform;
            if (rectTransform == null) return null;

            // 获取所有菜单上的选择
            IList<Selectable> list = Selectable.allSelectables;
            // Drops every Selectable outside the navigation scope of transform, as decided by
            // SelectableCheck. The loop runs backward so removing an entry does not shift the ones
            // still to be visited.
            if (list.Count != 0)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    Selectable ele = list[i];
                    if (!SelectableCheck(transform, ele.transform))
                    {
                        list.Remove(ele);
                    }
                }
            }
            
            int count = list.Count;

            // Normalizing makes the exact comparison with Vector2.right and its negation work for
            // any input length, so only pure left or right input counts as horizontal.
            direction.Normalize();
            Vector2 a = direction;
            // 获取请求指针方向的边缘
            Vector2 pointOnEdge = UITools.GetPointOnRectEdge(rectTransform, a);

            // 如果水平可选
            bool isHorizontal = (a == Vector2.right * -1 || a == Vector2.right);

            // Both bests start at infinity so the first qualifying candidate always wins; the ray
            // runs from pointOnEdge to a point 999999 units along the direction.
            float nearestSqrLength = float.PositiveInfinity;
            float nearestHitDistance = float.PositiveInfinity;

            // 在父上创建线末端的点
            Vector3 v = pointOnEdge + a * 999999f;

            // 迭代菜单上当前的所有的Selectable
            for (int j = 0; j < count; j++)
            {
                Selectable current = list[j];
                // Skips the Selectable that is navigating and any entry whose Unity object has
                // been destroyed, which compares equal to null.
                if (current != selectable && !(current == null))
                {
                    // 如果导航模式为None时跳过
                    if (current.navigation.mode != Navigation.Mode.None)
                    {
                        // 如果不可交互时跳过
                        if (current.IsInteractable() || ReflectionTools.GetPrivateField<Selectable, bool>(current, "m_GroupsAllowInteraction"))
                        {
                            // Reached only for candidates whose navigation mode is not None and
                            // that are interactable, or whose private m_GroupsAllowInteraction
                            // field, read by reflection, is true.
                            RectTransform currentRect = current.transform as RectTransform;
                            if (!(currentRect == null))
                            {
                                // The candidate rect is expressed in the local space of transform
                                // with Y inverted, the same space as pointOnEdge, before the ray
                                // test.
                                Rect tempRect = UITools.InvertY(UITools.TransformRectTo(currentRect, transform, currentRect.rect));
                                if (MathTools.LineIntersectsRect(pointOnEdge, v, tempRect, out var hitDistance))
                                {
                                    // 在与当前左上角其他选择的交叉线以内，找距离最短的一个
                                    if (isHorizontal)
                                    {
                                        // Horizontal hits count at a quarter of their distance, so
                                        // when moving left or right a hit 200 units away scores 50
                                        // and beats a vertical-axis score of 60.
                                        hitDistance *= 0.25f;
                                    }

                                    // Strict less-than keeps the earlier list entry when two hits
                                    // score the same.
                                    if (hitDistance < nearestHitDistance)
                                    {
                                        nearestHitDistance = hitDistance;
                                        fNeareastHit = current;
                                    }
                                }

                                // Offset from the edge point to the candidate center, both in the
                                // local space of transform.
                                Vector2 vector = (Vector2) UnityTools.TransformPoint(currentRect, transform, currentRect.rect.center) - pointOnEdge;
                                // Cone test: a center 100 units to the right and 30 up, with
                                // direction right, is about 16.7 degrees off axis and qualifies,
                                // while one straight above at 90 degrees does not.
                                if (!(Mathf.Abs(Vector2.Angle(a, vector)) > 75f))
                                {
                                    // Squared length is enough to rank by distance; the example
                                    // above scores 100*100 + 30*30 = 10900.
                                    float sqrLength = vector.sqrMagnitude;
                                    if (sqrLength < nearestSqrLength)
                                    {
                                        nearestSqrLength = sqrLength;
                                        fNeareast = current;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // With both candidates found, the ray-hit score is compared directly against the cone
            // candidate's squared length, and the cone candidate wins only when the hit score is
            // larger.
            if (fNeareastHit != null && fNeareast != null)
            {
                // 存在与指定方向中最近的 又存在相交的 比较距离
                if (nearestHitDistance > nearestSqrLength) return fNeareast;

                // On a tie or a smaller hit score the ray-hit candidate is returned.
                return fNeareastHit;
            }
        }
        catch
        {     
        }

        // Also reached when an exception is caught, in which case the best candidates found before
        // the exception are used; the ray hit is preferred, then the cone candidate, else null.
        return fNeareastHit ?? fNeareast;
    }

    // 防止不同UI域中的Selectable继续链接
    public static bool SelectableCheck(Transform self, Transform target)
    {
        // Decides whether target may be a navigation destination from self. A null target counts
        // as allowed, the same transform never does, and otherwise both must share the same
        // nearest UINavLimit root, or both have none.
        if (target == null) return true;
        if (self == target)
            return false;
        // Each root is the nearest transform, itself included, that carries a UINavLimit, or null
        // when no ancestor has one; two unmarked transforms therefore both get null and stay
        // linked.
        var targetRoot = _GetLimitTrans(target);
        var currRoot = _GetLimitTrans(self);
        // self must not jump onto the transform that marks the target's scope, for example a
        // Selectable sitting on the UINavLimit object itself.
        if (self == targetRoot)
        {
            return false;
        }

        // Symmetrically, target may not be the root that marks the scope of self.
        if (target == currRoot)
        {
            return false;
        }

        // Different scopes, including one marked and one unmarked, block navigation between the
        // two.
        if (targetRoot != currRoot)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Recursively walks up the parents until a transform with UINavLimit is found; returns null
    /// once it passes the scene root.
    /// </summary>
    private static Transform _GetLimitTrans(Transform trans)
    {
        if (trans == null)
            return null;
        if (trans.GetComponent<UINavLimit>() != null)
        {
            return trans;
        }

        // Recursion depth equals the hierarchy depth between trans and its nearest marked
        // ancestor.
        return _GetLimitTrans(trans.parent);
    }

    /// <summary>
    /// This and the next three lookups go straight to PrefabSingleton&lt;UIRoot&gt;.Instance
    /// without checking HasInstance first.
    /// </summary>
    public static bool IsNoDisPlay(int actionId)
    {
        return PrefabSingleton<UIRoot>.Instance.NoDisplayActions.Contains(actionId);
    }

    public static InputAction GetAction(int actionId)
    {
        return PrefabSingleton<UIRoot>.Instance.GetAction(actionId);
    }

    public static InputAction GetAction(string actionName)
    {
        return PrefabSingleton<UIRoot>.Instance.GetAction(actionName);
    }

    public static List<InputAction> GetAllActions()
    {
        return PrefabSingleton<UIRoot>.Instance.GetAllActions();
    }

    /// <summary>
    /// Recomputes on every read, so each access reloads the prefab resource and rebuilds the list
    /// through GetRewiredAction.
    /// </summary>
    public static ValueDropdownList<int> EditorConfigCharacterList => GetRewiredAction();

    /// <summary>
    /// 临时方案
    /// </summary>
    /// <returns></returns>
    public static ValueDropdownList<int> GetRewiredAction()
    {
        // Builds an editor dropdown of all Rewired actions, with the action name as the label and
        // the action id as the value.
        ValueDropdownList<int> list = new ValueDropdownList<int>();

        Dictionary<int, string> m_data = new Dictionary<int, string>();
        // Reads the Rewired InputManager from the child named "Rewired Input Manager" of the
        // UIRoot prefab resource, not from a live scene object.
        InputManager m_InputManager = GameHelper.LoadRes<GameObject>("UI/Prefabs/UIRoot").transform
            .Find("Rewired Input Manager").GetComponent<InputManager>();
        if (m_data.Count == 0)
        {
            // The id and name arrays are paired by index, so names[i] labels ids[i].
            var ids = m_InputManager.userData.GetActionIds();
            var names = m_InputManager.userData.GetActionNames();
            for (int i = 0; i < ids.Length; i++)
            {
                // Dictionary.Add throws if the same id appears twice.
                m_data.Add(ids[i], names[i]);
            }
        }

        foreach (var item in m_data)
        {
            // Enumeration order of the dictionary decides the order of the dropdown entries.
            list.Add(item.Value, item.Key);
        }

        return list;
    }

    /// <summary>
    /// Each tip helper forwards to the bottom tip panel only when it already exists; otherwise the
    /// call does nothing and the panel is not created.
    /// </summary>
    public static void AddActionTip(List<int> actions, bool insert = false)
    {
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
            PrefabSingleton<UIBottomTipPanel>.Instance.Open(actions, insert);
    }

    public static void AddActionTip(List<string> actions, bool insert = false)
    {
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
            PrefabSingleton<UIBottomTipPanel>.Instance.Open(actions, insert);
    }

    /// <summary>
    /// Removal takes either action names or action ids, matching the two AddActionTip overloads.
    /// </summary>
    public static void RemoveActionTip(List<string> actions)
    {
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
            PrefabSingleton<UIBottomTipPanel>.Instance.RemoveAction(actions);
    }
    
    public static void RemoveActionTip(List<int> actions)
    {
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
            PrefabSingleton<UIBottomTipPanel>.Instance.RemoveAction(actions);
    }

    /// <summary>
    /// Passes the names to SaveActionKey on the bottom tip panel, again only when that panel
    /// exists.
    /// </summary>
    public static void SaveActionTipKey(List<string> actions)
    {
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
            PrefabSingleton<UIBottomTipPanel>.Instance.SaveActionKey(actions);
    }

    /// <summary>
    /// Async void, so callers cannot await the clear or catch its exceptions; the work continues
    /// after this method has returned. Does nothing when no UIRoot exists.
    /// </summary>
    public static async void ClearCurObj(List<UISelectableLink> list)
    {
        if (PrefabSingleton<UIRoot>.HasInstance)
        {
            await PrefabSingleton<UIRoot>.Instance.SystemControl.ClearCurObj(list);
        }
    }

    /// <summary>
    /// Same forwarding as above for a single GameObject.
    /// </summary>
    public static async void ClearCurObj(GameObject gameObject)
    {
        if (PrefabSingleton<UIRoot>.HasInstance)
        {
            await PrefabSingleton<UIRoot>.Instance.SystemControl.ClearCurObj(gameObject);
        }
    }

    /// <summary>
    /// Parameterless form, forwarded the same way.
    /// </summary>
    public static async void ClearCurObj()
    {
        if (PrefabSingleton<UIRoot>.HasInstance)
        {
            await PrefabSingleton<UIRoot>.Instance.SystemControl.ClearCurObj();
        }
    }

    /// <summary>
    /// 获取按键的名称
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetKeyName(this KeyCode key)
    {
        // Gives printable symbols for keypad operators and punctuation keys; both KeyCode.Minus
        // and KeypadMinus map to "-", and both Period keys to ".".
        switch (key)
        {
            case KeyCode.KeypadMultiply:
                return "*";

            case KeyCode.KeypadPlus:
                return "+";

            case KeyCode.KeypadMinus:
                return "-";

            case KeyCode.KeypadPeriod:
                return ".";

            case KeyCode.KeypadDivide:
                return "/";

            case KeyCode.Comma:
                return ",";

            case KeyCode.Equals:
                return "=";

            case KeyCode.Minus:
                return "-";

            case KeyCode.Period:
                return ".";

            case KeyCode.Slash:
                return "/";

            case KeyCode.Backslash:
                return "\\";

            case KeyCode.Semicolon:
                return ";";

            case KeyCode.LeftBracket:
                return "[";

            case KeyCode.RightBracket:
                return "]";

            // 单引号
            case KeyCode.Quote:
                return "'";

            case KeyCode.BackQuote:
                return "~";

            default:
                // Every other key uses Rewired's Keyboard.GetKeyName.
                return Keyboard.GetKeyName(key);
        }
    }

    /// <summary>
    /// 获取手柄硬件权重键
    /// </summary>
    /// <returns></returns>
    public static string GetHardwareKey()
    {
        // Returns an empty string rather than null whenever Rewired is not initialized.
        if (!ReInput.isReady)
        {
            return "";
        }

        // The current player comes from KeyboardEventManager; a missing player, controller set or
        // joystick also yields the empty string.
        var curPlayer = KeyboardEventManager.Instance.CurPlayer;
        if (curPlayer == null || curPlayer.controllers == null || curPlayer.controllers.joystickCount == 0)
        {
            return "";
        }
        
        // Only the first assigned joystick is reported, even when the player has several.
        return curPlayer.controllers.Joysticks[0].hardwareName;
    }

    /// <summary>
    /// Finds the key or gamepad element bound to action for the current player. Searches only map
    /// categories 0 and 1, filters by controller type and axis side, and returns null when nothing
    /// matches.
    /// </summary>
    public static ActionElementMap GetActionElementMap(int action, ControllerType controllerType, AxisRange axisRange = AxisRange.Full,
        bool allDisplay = false)
    {
        // Assumes the UIRoot knows action; inputAction.type is read below for joystick lookups and
        // for every non-empty result.
        InputAction inputAction = GetAction(action);
        ActionElementMap rewiredActionElementMap = null;
        // 获取所有类型的map表
        var controlMapCategoryCount = 2;
        List<ControllerMap> allMaps = new List<ControllerMap>();
        // Category ids 0 and 1 are the only ones scanned; joystick and keyboard maps are gathered
        // from each.
        for (int i = 0; i < controlMapCategoryCount; i++)
        {
            List<ControllerMap> joystickMaps = new List<ControllerMap>();
            KeyboardEventManager.Instance.CurPlayer.controllers.maps.GetAllMapsInCategory(i, ControllerType.Joystick,
                joystickMaps);
            allMaps.AddRange(joystickMaps);

            List<ControllerMap> keyboardMaps = new List<ControllerMap>();
            KeyboardEventManager.Instance.CurPlayer.controllers.maps.GetAllMapsInCategory(i, ControllerType.Keyboard,
                keyboardMaps);
            allMaps.AddRange(keyboardMaps);
        }

        List<ActionElementMap> allRewiredActionElementMap = new List<ActionElementMap>();
        // Flattens every collected map into its individual element maps.
        for (int i = 0; i < allMaps.Count; i++)
        {
            ControllerMap controllerMap = allMaps[i];
            // Keyboard maps contribute all their element maps at once.
            if (controllerMap.controllerType != ControllerType.Joystick)
            {
                allRewiredActionElementMap.AddRange(controllerMap.AllMaps);
            }
            else
            {
                // Joystick maps contribute axis maps first and then button maps, and that order
                // matters for the first or last pick at the end.
                JoystickMap joystickMap = controllerMap as JoystickMap;
                if (joystickMap != null)
                {
                    allRewiredActionElementMap.AddRange(joystickMap.AxisMaps);
                    allRewiredActionElementMap.AddRange(joystickMap.ButtonMaps);
                }
            }
        }

        // 当前所有按键的集合
        Pole pole = axisRange == AxisRange.Negative ? Pole.Negative : Pole.Positive;
        // The pole above is Negative only for AxisRange.Negative; Full and Positive both select
        // the Positive side, so a Full keyboard lookup finds the key that pushes the action
        // positive.
        List<ActionElementMap> matchedMaps = new List<ActionElementMap>();

        switch (controllerType)
        {
            // Keyboard matches need the same action, a keyboard map and the chosen pole.
            case ControllerType.Keyboard:
                matchedMaps = allRewiredActionElementMap.FindAll(o =>
                    o.actionId == action && o.controllerMap != null && o.controllerMap.controllerType == controllerType &&
                    o.axisContribution == pole);
                break;
            case ControllerType.Joystick:
                // Non-button actions on a joystick are filtered by pole or by exact axis range
                // depending on allDisplay.
                if (inputAction.type != InputActionType.Button)
                {
                    // With allDisplay and a half range, any element contributing to that side
                    // matches, for example a button bound to the negative side.
                    if (allDisplay && axisRange != AxisRange.Full)
                    {
                        matchedMaps = allRewiredActionElementMap.FindAll(o =>
                            o.actionId == action && o.controllerMap != null &&
                            o.controllerMap.controllerType == controllerType && o.axisContribution == pole);
                    }
                    else
                    {
                        // Otherwise the element's own axisRange must equal the requested one, so a
                        // Full request only matches full-axis bindings.
                        matchedMaps = allRewiredActionElementMap.FindAll(o =>
                            o.actionId == action && o.controllerMap != null &&
                            o.controllerMap.controllerType == controllerType && o.axisRange == axisRange);
                    }
                }
                else
                {
                    // Button actions on a joystick match any element mapped to the action,
                    // whatever its pole or range.
                    matchedMaps = allRewiredActionElementMap.FindAll(o =>
                        o.actionId == action && o.controllerMap != null &&
                        o.controllerMap.controllerType == controllerType);
                }

                break;
        }

        // Any other controller type leaves the match list empty and the method returns null.
        if (matchedMaps.Count != 0)
        {
            // Axis actions take the first match and button actions the last; with the joystick
            // order above, a button action prefers a button map over an axis map.
            if (inputAction.type != InputActionType.Button)
            {
                rewiredActionElementMap = matchedMaps[0];
            }
            else
            {
                rewiredActionElementMap = matchedMaps[matchedMaps.Count - 1];
            }
        }

        return rewiredActionElementMap;
    }

    /// <summary>
    /// Creates four panels at once and waits for all of them before configuring anything. Each
    /// creation gets a null first argument and a callback that does nothing.
    /// </summary>
    public static async Task LoadAllUI()
    {
        List<Task> tasks = new List<Task>();
        UnityEngine.Events.UnityAction<UnityEngine.GameObject> action = (UnityEngine.GameObject o) => { };
        tasks.Add(PrefabSingleton<UIGameSetPanel>.CreateInstance(null, action));
        tasks.Add(PrefabSingleton<UIShopPanel>.CreateInstance(null, action));
        tasks.Add(PrefabSingleton<UITeammateInfoPanel>.CreateInstance(null, action));
        tasks.Add(PrefabSingleton<UIBackUpSelectPanel>.CreateInstance(null, action));
        // Both follow-up calls run only after every creation task has finished, since SetValue
        // uses the UIGameSetPanel instance created here.
        await Task.WhenAll(tasks);
        // Runs once after all four panels exist.
        PrefabSingleton<UIRoot>.Instance.AddOutBoundAdaptate();
        PrefabSingleton<UIGameSetPanel>.Instance.SetValue();
    }

    /// <summary>
    /// Closes or hides every panel that currently exists; each line checks HasInstance so absent
    /// panels are skipped and never created. The close method differs per panel, and some take
    /// arguments.
    /// </summary>
    public static void CloseAllUI(bool deathInBattle = false)
    {
        if (PrefabSingleton<UILoginPanel>.HasInstance)
            PrefabSingleton<UILoginPanel>.Instance.Close();
        if (PrefabSingleton<UIHallPanel>.HasInstance)
            PrefabSingleton<UIHallPanel>.Instance.Close();
        // The map panel is deactivated with SetActive(false) instead of closed.
        if (PrefabSingleton<UIMapPanel>.HasInstance)
            PrefabSingleton<UIMapPanel>.Instance.SetActive(false);
        if (PrefabSingleton<UIModuleMenuPanel>.HasInstance)
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
        if (PrefabSingleton<UIFollowTipPanel>.HasInstance)
            PrefabSingleton<UIFollowTipPanel>.Instance.Close();
        if (PrefabSingleton<UIRewardPanel>.HasInstance)
            PrefabSingleton<UIRewardPanel>.Instance.Close();
        if (PrefabSingleton<UIBattleOverPanel>.HasInstance)
            PrefabSingleton<UIBattleOverPanel>.Instance.Close();
        if (PrefabSingleton<UIMsgConfirmPanel>.HasInstance)
            PrefabSingleton<UIMsgConfirmPanel>.Instance.Close();
        if (PrefabSingleton<UIMsgHintPanel>.HasInstance)
            PrefabSingleton<UIMsgHintPanel>.Instance.Close();
        if (PrefabSingleton<UIInterludePanel>.HasInstance)
            PrefabSingleton<UIInterludePanel>.Instance.Close();
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
            PrefabSingleton<UIGameSetPanel>.Instance.Close();
        if (PrefabSingleton<UIDicePanel>.HasInstance)
            PrefabSingleton<UIDicePanel>.Instance.Close();
        if (PrefabSingleton<UIItemStoragePanel>.HasInstance)
            PrefabSingleton<UIItemStoragePanel>.Instance.Close();
        if (PrefabSingleton<UIMapViewPanel>.HasInstance)
            PrefabSingleton<UIMapViewPanel>.Instance.Close(false);
        if (Singleton<OptionOperationPresenter>.HasInstance)
            Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        if (PrefabSingleton<UIItemManagementNumDetailPanel>.HasInstance)
            PrefabSingleton<UIItemManagementNumDetailPanel>.Instance.Close();
        if (PrefabSingleton<UIDetailedTipPanel>.HasInstance)
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterNumDetailPanel>.HasInstance)
            PrefabSingleton<UICharacterNumDetailPanel>.Instance.Close();
        if (PrefabSingleton<UILibraryPanel>.HasInstance)
            PrefabSingleton<UILibraryPanel>.Instance.Close();
        if (PrefabSingleton<UILibrarySmallPanel>.HasInstance)
            PrefabSingleton<UILibrarySmallPanel>.Instance.Close();
        if (PrefabSingleton<UIRoleChangeInfoTipPanel>.HasInstance)
            PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Close();
        if (PrefabSingleton<UIClueDetailPanel>.HasInstance)
            PrefabSingleton<UIClueDetailPanel>.Instance.Close();
        if (PrefabSingleton<UICluePanel>.HasInstance)
            PrefabSingleton<UICluePanel>.Instance.Close();
        if (PrefabSingleton<UIRoleSelectPanel>.HasInstance)
            PrefabSingleton<UIRoleSelectPanel>.Instance.Close();
        if (PrefabSingleton<UISavePanel>.HasInstance)
            PrefabSingleton<UISavePanel>.Instance.Close();
        if (PrefabSingleton<UIModuleClearPanel>.HasInstance)
            PrefabSingleton<UIModuleClearPanel>.Instance.Close();
        if (PrefabSingleton<UIModuleEndingPanel>.HasInstance)
            PrefabSingleton<UIModuleEndingPanel>.Instance.Close();
        if (PrefabSingleton<UIChooseModulePanel>.HasInstance)
            PrefabSingleton<UIChooseModulePanel>.Instance.Close();
        if (PrefabSingleton<UICreateCharacterPanel>.HasInstance)
            PrefabSingleton<UICreateCharacterPanel>.Instance.Close();
        if (PrefabSingleton<UINarratorPanel>.HasInstance)
            PrefabSingleton<UINarratorPanel>.Instance.Close();
        if (PrefabSingleton<UIStoryTimePanel>.HasInstance)
            PrefabSingleton<UIStoryTimePanel>.Instance.Close(false);
        if (PrefabSingleton<UIStorySwitchPanel>.HasInstance)
            PrefabSingleton<UIStorySwitchPanel>.Instance.Close(true);
        if (PrefabSingleton<UIDevListPanel>.HasInstance)
            PrefabSingleton<UIDevListPanel>.Instance.Close();
        if (PrefabSingleton<UIFirstPersonPanel>.HasInstance)
            PrefabSingleton<UIFirstPersonPanel>.Instance.ClosePanel();
        if (PrefabSingleton<UIMapEventPanel>.HasInstance)
            PrefabSingleton<UIMapEventPanel>.Instance.Close();
        if (PrefabSingleton<UIScreenTipPanel>.HasInstance)
            PrefabSingleton<UIScreenTipPanel>.Instance.Close();
        if (PrefabSingleton<UIBurlEffectPanel>.HasInstance)
            PrefabSingleton<UIBurlEffectPanel>.Instance.Close();
        if (PrefabSingleton<UIDeathPanel>.HasInstance)
            PrefabSingleton<UIDeathPanel>.Instance.Close();
        if (PrefabSingleton<UIGameStartGetItemPanel>.HasInstance)
            PrefabSingleton<UIGameStartGetItemPanel>.Instance.Close();
        if (PrefabSingleton<UIPersonRoomPanel>.HasInstance)
            PrefabSingleton<UIPersonRoomPanel>.Instance.Close();
        if (PrefabSingleton<UIChangeEquipPanel>.HasInstance)
            PrefabSingleton<UIChangeEquipPanel>.Instance.Close();
        if (PrefabSingleton<UIItemUsagePanel>.HasInstance)
            PrefabSingleton<UIItemUsagePanel>.Instance.Close();
        if (PrefabSingleton<UINewCharacterInfoPanel>.HasInstance)
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
        if (PrefabSingleton<UIShopPanel>.HasInstance)
            PrefabSingleton<UIShopPanel>.Instance.Close();
        if (PrefabSingleton<UIItemProcessPanel3>.HasInstance)
            PrefabSingleton<UIItemProcessPanel3>.Instance.Close();
        if (PrefabSingleton<UIMythicalItemPanel>.HasInstance)
            PrefabSingleton<UIMythicalItemPanel>.Instance.Close();
        if (PrefabSingleton<UIMagicInfoPanel>.HasInstance)
            PrefabSingleton<UIMagicInfoPanel>.Instance.Close();
        if (PrefabSingleton<UITeamInfoPanel>.HasInstance)
            PrefabSingleton<UITeamInfoPanel>.Instance.Close();
        if (PrefabSingleton<UISceneBlindPanel>.HasInstance)
            PrefabSingleton<UISceneBlindPanel>.Instance.Close();
        if (PrefabSingleton<UIClueInfoPanel>.HasInstance)
            PrefabSingleton<UIClueInfoPanel>.Instance.Close();
        if (PrefabSingleton<UIItemManagementPanel>.HasInstance)
            PrefabSingleton<UIItemManagementPanel>.Instance.Close(false);
        if (PrefabSingleton<UISubMenuPanel>.HasInstance)
            PrefabSingleton<UISubMenuPanel>.Instance.Close();
        if (PrefabSingleton<UIItemProcessTypeMenuPanel>.HasInstance)
            PrefabSingleton<UIItemProcessTypeMenuPanel>.Instance.Close();
        if (PrefabSingleton<UICommonInputPanel>.HasInstance)
            PrefabSingleton<UICommonInputPanel>.Instance.Close();
        if (PrefabSingleton<UIDrawTypePanel>.HasInstance)
            PrefabSingleton<UIDrawTypePanel>.Instance.Close();
        // With deathInBattle true the switch panel stays open.
        if (!deathInBattle && PrefabSingleton<UISwitchPanel>.HasInstance)
            PrefabSingleton<UISwitchPanel>.Instance.Close(false);
        if (PrefabSingleton<UITeammateInfoPanel>.HasInstance)
            PrefabSingleton<UITeammateInfoPanel>.Instance.Close();
        if (PrefabSingleton<UIMultipleDicePanel>.HasInstance)
            PrefabSingleton<UIMultipleDicePanel>.Instance.Close();
        if (PrefabSingleton<UIInputNumPanel>.HasInstance)
            PrefabSingleton<UIInputNumPanel>.Instance.Close();
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
            PrefabSingleton<UIBottomTipPanel>.Instance.Close();
        if (PrefabSingleton<UIBattlePanel>.HasInstance)
            PrefabSingleton<UIBattlePanel>.Instance.Close();
        if (PrefabSingleton<UIInterludeTipPanel>.HasInstance)
            PrefabSingleton<UIInterludeTipPanel>.Instance.Close();
        if (PrefabSingleton<UIStarSkyPanel>.HasInstance)
            PrefabSingleton<UIStarSkyPanel>.Instance.Close();
        if (PrefabSingleton<UIMODManagerPanel>.HasInstance)
            PrefabSingleton<UIMODManagerPanel>.Instance.Close();
        if (PrefabSingleton<UIProgressBarPanel>.HasInstance)
            PrefabSingleton<UIProgressBarPanel>.Instance.Close();
        if (PrefabSingleton<UIAnnouncePanel>.HasInstance)
            PrefabSingleton<UIAnnouncePanel>.Instance.Close();
        if (PrefabSingleton<UIBulletinBoardPanel>.HasInstance)
            PrefabSingleton<UIBulletinBoardPanel>.Instance.Close();
        if (PrefabSingleton<UIRelationSelectPanel>.HasInstance)
            PrefabSingleton<UIRelationSelectPanel>.Instance.Close();
        if (PrefabSingleton<UITraitDeletePanel>.HasInstance)
            PrefabSingleton<UITraitDeletePanel>.Instance.Close();
        if (PrefabSingleton<UIVirtualKeyboardPanel>.HasInstance)
            PrefabSingleton<UIVirtualKeyboardPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterBaseExperienceInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterBaseExperienceInfoPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterBaseInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterBaseInfoPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterCareerInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterCareerInfoPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterMagicInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterMagicInfoPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterMythicalItemInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterMythicalItemInfoPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterSkillInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterSkillInfoPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterSpecailSkillInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterSpecailSkillInfoPanel>.Instance.Close();
        if (PrefabSingleton<UICharacterTraitInfoPanel>.HasInstance)
            PrefabSingleton<UICharacterTraitInfoPanel>.Instance.Close();
        if (PrefabSingleton<UIHallNpcDialogPanel>.HasInstance)
            PrefabSingleton<UIHallNpcDialogPanel>.Instance.Close();
        if (PrefabSingleton<UIAvgRecordPanel>.HasInstance)
            PrefabSingleton<UIAvgRecordPanel>.Instance.Close();
        if (PrefabSingleton<UICheckDetailPanel>.HasInstance)
            PrefabSingleton<UICheckDetailPanel>.Instance.Close();
        if (PrefabSingleton<UITutorialContentPanel>.HasInstance)
            PrefabSingleton<UITutorialContentPanel>.Instance.Close();
        if (PrefabSingleton<UITutorialRecordPanel>.HasInstance)
            PrefabSingleton<UITutorialRecordPanel>.Instance.Close();
        if (PrefabSingleton<UIRTEPlayerModActivityPanel>.HasInstance)
            PrefabSingleton<UIRTEPlayerModActivityPanel>.Instance.Close();
        if (PrefabSingleton<UIRTEPlayerModActivityListPanel>.HasInstance)
            PrefabSingleton<UIRTEPlayerModActivityListPanel>.Instance.Close();
        if (PrefabSingleton<UIPartnerPanel>.HasInstance)
            PrefabSingleton<UIPartnerPanel>.Instance.Close();
        if (PrefabSingleton<UICharGenPanel>.HasInstance)
            PrefabSingleton<UICharGenPanel>.Instance.Close();
        if (PrefabSingleton<UISetAndTimeCtrlPanel>.HasInstance)
            PrefabSingleton<UISetAndTimeCtrlPanel>.Instance.CloseButton();
        if (PrefabSingleton<UIBackUpSelectPanel>.HasInstance)
            PrefabSingleton<UIBackUpSelectPanel>.Instance.Close();
        // With deathInBattle true the AvgPresenter also stays installed.
        if (!deathInBattle && MonoSingleton<AvgPresenter>.HasInstance)
            MonoSingleton<AvgPresenter>.Instance.UnInstall();
        if (PrefabSingleton<UIPlotSwitchPanel>.HasInstance)
            PrefabSingleton<UIPlotSwitchPanel>.Instance.Close();
    }

    /// <summary>
    /// Destroys the panel singletons listed below, then empties the object pools. Unlike
    /// CloseAllUI, these calls carry no HasInstance checks.
    /// </summary>
    public static void ClearAllUI()
    {
        PrefabSingleton<UILoginPanel>.DestroyInstance();
        PrefabSingleton<UIHallPanel>.DestroyInstance();
        PrefabSingleton<UIMapPanel>.DestroyInstance();
        PrefabSingleton<UIMapEventPanel>.DestroyInstance();
        PrefabSingleton<UIModuleMenuPanel>.DestroyInstance();
        PrefabSingleton<UIFollowTipPanel>.DestroyInstance();
        PrefabSingleton<UIRewardPanel>.DestroyInstance();
        PrefabSingleton<UIBattleOverPanel>.DestroyInstance();
        PrefabSingleton<UIFirstPersonPanel>.DestroyInstance();
        PrefabSingleton<UIShopPanel>.DestroyInstance();
        PrefabSingleton<UIMsgConfirmPanel>.DestroyInstance();
        PrefabSingleton<UIMsgHintPanel>.DestroyInstance();
        // UILoadingPanel and UIGameStartSetPanel are destroyed here but have no entry in
        // CloseAllUI.
        PrefabSingleton<UILoadingPanel>.DestroyInstance();
        PrefabSingleton<UIScreenTipPanel>.DestroyInstance();
        PrefabSingleton<UIGameSetPanel>.DestroyInstance();
        PrefabSingleton<UISetAndTimeCtrlPanel>.DestroyInstance();
        PrefabSingleton<UIItemStoragePanel>.DestroyInstance();
        PrefabSingleton<UIMapViewPanel>.DestroyInstance();
        PrefabSingleton<UIItemManagementNumDetailPanel>.DestroyInstance();
        PrefabSingleton<UIDetailedTipPanel>.DestroyInstance();
        PrefabSingleton<UICharacterNumDetailPanel>.DestroyInstance();
        PrefabSingleton<UICluePanel>.DestroyInstance();
        PrefabSingleton<UIClueDetailPanel>.DestroyInstance();
        PrefabSingleton<UIRoleSelectPanel>.DestroyInstance();
        PrefabSingleton<UILibraryPanel>.DestroyInstance();
        PrefabSingleton<UILibrarySmallPanel>.DestroyInstance();
        PrefabSingleton<UIRoleChangeInfoTipPanel>.DestroyInstance();
        PrefabSingleton<UIInterludePanel>.DestroyInstance();
        PrefabSingleton<UISavePanel>.DestroyInstance();
        PrefabSingleton<UIModuleClearPanel>.DestroyInstance();
        PrefabSingleton<UIChooseModulePanel>.DestroyInstance();
        PrefabSingleton<UICreateCharacterPanel>.DestroyInstance();
        PrefabSingleton<UINarratorPanel>.DestroyInstance();
        PrefabSingleton<UIStoryTimePanel>.DestroyInstance();
        PrefabSingleton<UIStorySwitchPanel>.DestroyInstance();
        PrefabSingleton<UIDevListPanel>.DestroyInstance();
        PrefabSingleton<UIBattlePanel>.DestroyInstance();
        PrefabSingleton<UIBurlEffectPanel>.DestroyInstance();
        PrefabSingleton<UIDeathPanel>.DestroyInstance();
        PrefabSingleton<UIHallNpcDialogPanel>.DestroyInstance();
        PrefabSingleton<UIGameStartGetItemPanel>.DestroyInstance();
        PrefabSingleton<UIPersonRoomPanel>.DestroyInstance();
        PrefabSingleton<UIChangeEquipPanel>.DestroyInstance();
        PrefabSingleton<UIItemUsagePanel>.DestroyInstance();
        PrefabSingleton<UINewCharacterInfoPanel>.DestroyInstance();
        PrefabSingleton<UIItemProcessPanel3>.DestroyInstance();
        PrefabSingleton<UIMythicalItemPanel>.DestroyInstance();
        PrefabSingleton<UIMagicInfoPanel>.DestroyInstance();
        PrefabSingleton<UITeamInfoPanel>.DestroyInstance();
        PrefabSingleton<UISceneBlindPanel>.DestroyInstance();
        PrefabSingleton<UIClueInfoPanel>.DestroyInstance();
        PrefabSingleton<UIItemManagementPanel>.DestroyInstance();
        PrefabSingleton<UISubMenuPanel>.DestroyInstance();
        PrefabSingleton<UIItemProcessTypeMenuPanel>.DestroyInstance();
        PrefabSingleton<UICommonInputPanel>.DestroyInstance();
        PrefabSingleton<UIDrawTypePanel>.DestroyInstance();
        PrefabSingleton<UISwitchPanel>.DestroyInstance();
        PrefabSingleton<UIPlotSwitchPanel>.DestroyInstance();
        PrefabSingleton<UITeammateInfoPanel>.DestroyInstance();
        PrefabSingleton<UIModuleEndingPanel>.DestroyInstance();
        PrefabSingleton<UIMultipleDicePanel>.DestroyInstance();
        PrefabSingleton<UIInputNumPanel>.DestroyInstance();
        PrefabSingleton<UIBottomTipPanel>.DestroyInstance();
        PrefabSingleton<UIInterludeTipPanel>.DestroyInstance();
        PrefabSingleton<UIStarSkyPanel>.DestroyInstance();
        PrefabSingleton<UIMODManagerPanel>.DestroyInstance();
        PrefabSingleton<UIProgressBarPanel>.DestroyInstance();
        PrefabSingleton<UIAnnouncePanel>.DestroyInstance();
        PrefabSingleton<UIRelationSelectPanel>.DestroyInstance();
        PrefabSingleton<UITraitDeletePanel>.DestroyInstance();
        PrefabSingleton<UIVirtualKeyboardPanel>.DestroyInstance();
        PrefabSingleton<UICharacterBaseExperienceInfoPanel>.DestroyInstance();
        PrefabSingleton<UICharacterBaseInfoPanel>.DestroyInstance();
        PrefabSingleton<UICharacterMagicInfoPanel>.DestroyInstance();
        PrefabSingleton<UICharacterMythicalItemInfoPanel>.DestroyInstance();
        PrefabSingleton<UICharacterSkillInfoPanel>.DestroyInstance();
        PrefabSingleton<UICharacterSpecailSkillInfoPanel>.DestroyInstance();
        PrefabSingleton<UICharacterTraitInfoPanel>.DestroyInstance();
        PrefabSingleton<UICharacterCareerInfoPanel>.DestroyInstance();
        PrefabSingleton<UICheckDetailPanel>.DestroyInstance();
        PrefabSingleton<UITutorialContentPanel>.DestroyInstance();
        PrefabSingleton<UITutorialRecordPanel>.DestroyInstance();
        PrefabSingleton<UIRTEPlayerModActivityPanel>.DestroyInstance();
        PrefabSingleton<UIRTEPlayerModActivityListPanel>.DestroyInstance();
        PrefabSingleton<UIPartnerPanel>.DestroyInstance();
        PrefabSingleton<UICharGenPanel>.DestroyInstance();
        PrefabSingleton<UIGameStartSetPanel>.DestroyInstance();
        PrefabSingleton<UIBackUpSelectPanel>.DestroyInstance();

        // Pool caches are emptied last, after every panel above has been destroyed, and only when
        // each pool manager exists.
        if (Singleton<GamePoolManager>.HasInstance)
            Singleton<GamePoolManager>.Instance.ClearPoolCache();
        if (PrefabSingleton<PoolResManager>.HasInstance)
            PrefabSingleton<PoolResManager>.Instance.ClearPoolCache();
    }

    /// <summary>
    /// 把item尽可能调去scrollRect视野中
    /// </summary>
    /// <param name="item"></param>
    /// <param name="scrollRect"></param>
    /// <param name="offset">偏移量 负数才能让item完全看到 所以尽量给负数</param>
    public static void AdjustToScreenEdge(RectTransform item, ScrollRect scrollRect, float offset = 0)
    {
        // Scrolls scrollRect just far enough that item enters the viewport, vertically and
        // horizontally as enabled. offset is added in the top and right cases and subtracted in
        // the bottom and left cases.
        RectTransform m_viewport = scrollRect.viewport;
        RectTransform m_content = scrollRect.content;
        Vector3[] viewportCorners = new Vector3[4];

        // World corners come in the order bottom-left, top-left, top-right, bottom-right, so index
        // 0 and index 2 are the opposite corners used here.
        m_viewport.GetWorldCorners(viewportCorners);

        Vector3[] itemCorners = new Vector3[4];
        item.GetWorldCorners(itemCorners);

        // Both rects are converted into the content's local space so their edges can be compared
        // directly.
        Vector3 viewportBottomLeft = m_content.InverseTransformPoint(viewportCorners[0]);
        Vector3 viewportTopRight = m_content.InverseTransformPoint(viewportCorners[2]);
        Vector3 itemBottomLeft = m_content.InverseTransformPoint(itemCorners[0]);
        Vector3 itemTopRight = m_content.InverseTransformPoint(itemCorners[2]);
        float adjustment = 0;

        // Only one edge is corrected: an item above the top is handled first and the bottom check
        // runs only otherwise.
        if (scrollRect.vertical)
        {
            // Item above the viewport gives a positive adjustment, which raises the vertical
            // normalized position where 1 is the top.
            if (itemTopRight.y > viewportTopRight.y)
            {
                adjustment = itemTopRight.y - viewportTopRight.y + offset;
            }
            else if (itemBottomLeft.y < viewportBottomLeft.y)
            {
                // Item below the viewport gives a negative adjustment, lowering the normalized
                // position.
                adjustment = itemBottomLeft.y - viewportBottomLeft.y - offset;
            }

            if (adjustment != 0)
            {
                float contentHeight = m_content.rect.height;
                float viewportHeight = m_viewport.rect.height;
                // Converts the distance to the normalized scale of the scrollable range, for
                // example a 50-unit overshoot with content 1000 and viewport 400 gives 50 / 600,
                // about 0.083.
                float normalizedAdjustment = adjustment / (contentHeight - viewportHeight);
                Vector2 normalizedPosition = scrollRect.normalizedPosition;
                normalizedPosition.y += normalizedAdjustment;
                normalizedPosition.y = Mathf.Clamp01(normalizedPosition.y);
                // Clamp01 keeps the result inside the scroll range even when the item cannot be
                // brought fully into view.
                scrollRect.normalizedPosition = normalizedPosition;
            }
        }

        // Reads normalizedPosition again, so a vertical change made above is kept when the
        // horizontal part writes it back.
        if (scrollRect.horizontal)
        {
            // Reset so that a vertical adjustment does not carry into the horizontal check.
            adjustment = 0;
            if (itemTopRight.x > viewportTopRight.x)
            {
                adjustment = itemTopRight.x - viewportTopRight.x + offset;
            }
            else if (itemBottomLeft.x < viewportBottomLeft.x)
            {
                adjustment = itemBottomLeft.x - viewportBottomLeft.x - offset;
            }

            // Same conversion on the x axis, where 0 is the left end and a positive adjustment
            // moves right.
            if (adjustment != 0)
            {
                float contentWidth = m_content.rect.width;
                float viewportWidth = m_viewport.rect.width;
                float normalizedAdjustment = adjustment / (contentWidth - viewportWidth);
                Vector2 normalizedPosition = scrollRect.normalizedPosition;
                normalizedPosition.x += normalizedAdjustment;
                normalizedPosition.x = Mathf.Clamp01(normalizedPosition.x);
                scrollRect.normalizedPosition = normalizedPosition;
            }
        }
    }

    /// <summary>
    /// Returns the descendant of content whose pivot is nearest the viewport center, or null when
    /// content has no descendants.
    /// </summary>
    public static GameObject GetCenteredItem(ScrollRect scrollRect)
    {
        RectTransform content = scrollRect.content;
        RectTransform viewport = scrollRect.viewport;
        // Includes all active descendants at every depth, so nested children such as labels
        // compete with the items themselves.
        RectTransform[] items = content.GetComponentsInChildren<RectTransform>();

        Vector2 contentPosition = new Vector2(content.rect.width * scrollRect.horizontalNormalizedPosition,
            content.rect.height * scrollRect.verticalNormalizedPosition);
        Vector3[] viewportCorners = new Vector3[4];
        viewport.GetWorldCorners(viewportCorners);
        // Midpoint of the bottom-left and top-right world corners of the viewport.
        Vector2 viewportCenter = (viewportCorners[0] + viewportCorners[2]) / 2;
        Vector2 centerPoint;
        // A null camera treats the point as a screen position, which matches world position on a
        // Screen Space Overlay canvas.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(content, viewportCenter, null, out centerPoint);

        GameObject closestItem = null;
        float closestDistance = float.MaxValue;

        foreach (RectTransform item in items)
        {
            // Skipped because GetComponentsInChildren also returns content itself.
            if (item == content) continue; // Skip the content itself

            Vector2 itemPosition;
            // Each pivot is converted the same way as the center so both distances are measured in
            // content space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(content, item.position, null, out itemPosition);

            float distance = Vector2.Distance(centerPoint, itemPosition);
            // Strict less-than keeps the earlier transform in hierarchy order on a tie.
            if (distance < closestDistance)
            {
                closestDistance = distance;
                closestItem = item.gameObject;
            }
        }

        // Null when content has no descendants.
        return closestItem;
    }

    /// <summary>
    /// Returns the fully visible descendant of content whose top-left corner is closest to the
    /// viewport's top-left corner, or null when no descendant is fully visible.
    /// </summary>
    public static GameObject GetTopLeftVisibleItem(ScrollRect scrollRect)
    {
        RectTransform content = scrollRect.content;
        RectTransform viewport = scrollRect.viewport;
        RectTransform[] items = content.GetComponentsInChildren<RectTransform>();

        Vector3[] viewportCorners = new Vector3[4];
        viewport.GetWorldCorners(viewportCorners);

        GameObject topLeftItem = null;
        // Index 1 of the world corners is the top-left corner of the viewport.
        Vector2 topLeftViewportPoint = viewportCorners[1];
        float closestDistance = float.MaxValue;

        foreach (RectTransform item in items)
        {
            if (item == content) continue; // Skip the content itself

            Vector3[] itemCorners = new Vector3[4];
            item.GetWorldCorners(itemCorners);

            // An item counts only if all four of its corners lie inside the viewport; a partly
            // clipped item is never chosen.
            bool isFullyVisible = true;
            foreach (Vector3 corner in itemCorners)
            {
                // No camera is passed, so the world corner is tested as a screen point, which
                // holds on an overlay canvas.
                if (!RectTransformUtility.RectangleContainsScreenPoint(viewport, corner))
                {
                    isFullyVisible = false;
                    break;
                }
            }

            if (isFullyVisible)
            {
                // Distance is measured in world units between the two top-left corners.
                float distance = Vector2.Distance(topLeftViewportPoint, itemCorners[1]); // Distance to the top left corner
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    topLeftItem = item.gameObject;
                }
            }
        }

        // Nested children that are fully visible can be returned as well as direct items.
        return topLeftItem;
    }
}
