/*
 * Central per-frame input hub. Each Update polls Rewired to track the active controller, which
 * drives cursor visibility and the bottom tip panel. It then derives a movement direction and
 * toggles the current room's exploration tip. Unless a registered input field has focus, it runs
 * the response data newest-first and the list switches, then dispatches either the any-key
 * callbacks or the per-key down, up and held delegates. LateUpdate afterwards lets each navigation
 * area react to direction keys. The three key dictionaries share one polled key list, and the
 * navigation list works as a stack whose last entry decides selection.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rewired;
using Rewired.Data;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using MOD;

[AutoCreateSingleton]
public class KeyboardEventManager : MonoSingleton<KeyboardEventManager>
{
    /// <summary>
    /// Handlers return a Task, but the dispatchers invoke them without awaiting; a combined
    /// delegate runs every handler in order and hands back only the last one's Task, which is
    /// discarded.
    /// </summary>
    public delegate Task KeyEvent(KeyCode key);

    /// <summary>
    /// While at least one callback is registered here, Update checks only Input.anyKeyDown and
    /// skips the per-key dictionaries entirely.
    /// </summary>
    private UnityEngine.Events.UnityAction AnyKeyDownEvent;

    /// <summary>
    /// Keys polled every frame. A key is added when any of the three dictionaries first gets an
    /// entry for it, and RemoveKey drops it from all four collections at once.
    /// </summary>
    private List<KeyCode> keys = new List<KeyCode>();
    /// <summary>
    /// Fired on the frame Input.GetKeyDown reports the key; entries can remain with a null delegate
    /// after their last handler is removed, hence the null checks elsewhere.
    /// </summary>
    private Dictionary<KeyCode, KeyEvent> keyDownEvents = new Dictionary<KeyCode, KeyEvent>();
    private Dictionary<KeyCode, KeyEvent> keyUpEvents = new Dictionary<KeyCode, KeyEvent>();
    /// <summary>
    /// Held-key handlers, fired every frame the key is down. Initialize and CleanAllData leave this
    /// dictionary intact, and CleanAllData re-adds its keys to the polled list.
    /// </summary>
    private Dictionary<KeyCode, KeyEvent> keyEvents = new Dictionary<KeyCode, KeyEvent>();

    /// <summary>
    /// Rewritten by _UpdateRoleMoveDir each frame; each axis is -1, 0 or 1 and the vector is not
    /// normalized, so a diagonal reads as (1, 1).
    /// </summary>
    public Vector2 RoleMoveKeyDir = Vector2.zero;
    /// <summary>
    /// Treated as a stack: the last entry is the topmost area, and AddNavArea and RemoveNavArea
    /// decide which areas are selected from it.
    /// </summary>
    private List<UINavArea> NavAreaList = new List<UINavArea>();
    public EInputCtrlMode CtrlMode = EInputCtrlMode.KeyBoard;

    public KeyCode JumpKeyCode = KeyCode.Space;
    public KeyCode ExitKeyCode = KeyCode.Escape;
    public KeyCode RoleInfoKeyCode = KeyCode.I;
    public KeyCode MenuKeyCode = KeyCode.Tab;
    public KeyCode TeamInfoKeyCode = KeyCode.P;
    public KeyCode SavePointKeyCode = KeyCode.L;

    public KeyCode EnterKeyCode = KeyCode.Space;
    public KeyCode UpCode = KeyCode.W;
    public KeyCode UpArrowCode = KeyCode.UpArrow;
    public KeyCode DownCode = KeyCode.S;
    public KeyCode DownArrowCode = KeyCode.DownArrow;
    public KeyCode LeftCode = KeyCode.A;
    public KeyCode LeftArrowCode = KeyCode.LeftArrow;
    public KeyCode RightCode = KeyCode.D;
    public KeyCode RightArrowCode = KeyCode.RightArrow;

    public KeyCode YogEnter = KeyCode.Alpha1;
    public KeyCode CreatRoleEnter = KeyCode.Alpha2;
    public KeyCode ModuleChooseEnter = KeyCode.Alpha3;
    public KeyCode InterludeEnter = KeyCode.Alpha4;
    public KeyCode GateEnter = KeyCode.Alpha5;
    public KeyCode PartnerEnter = KeyCode.Alpha6;
    public KeyCode ActiveUnitInformation = KeyCode.LeftAlt;
    public KeyCode SwitchCode = KeyCode.X;
    public KeyCode RepeatCode = KeyCode.R;
    public KeyCode CancelCode = KeyCode.U;
    public KeyCode PutItemCode = KeyCode.E;
    public KeyCode GetItemCode = KeyCode.Q;


    public KeyCode HandleEnterKeyCode = KeyCode.JoystickButton0;
    public KeyCode HandleExitKeyCode = KeyCode.JoystickButton1;
    public KeyCode HandleMenuKeyCode = KeyCode.JoystickButton2;
    public KeyCode HandleTeamInfoKeyCode = KeyCode.JoystickButton3;
    public KeyCode HandleSavePointKeyCode = KeyCode.JoystickButton6;
    public KeyCode HandleSpeedTimeCode = KeyCode.JoystickButton4;
    public KeyCode HandleSwicthMoveKeyCode = KeyCode.JoystickButton5;

    /// <summary>
    /// While false, CheckCanHandle blocks JoystickButton0 through JoystickButton7, so handlers
    /// registered on those codes, including every Handle* default above, do not fire.
    /// </summary>
    public bool HandleEnable;


    /// <summary>
    /// True only when player 0 exists, its controller set is present and it has at least one
    /// joystick assigned; OnControllerChanged uses this to choose joystick or keyboard prompts.
    /// </summary>
    public bool IsJoyStickAccess
    {
        get
        {
            if (CurPlayer != null)
            {
                if (CurPlayer.controllers != null)
                {
                    if (CurPlayer.controllers.joystickCount != 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }


    private Player _player;
    private List<InputField> _inputFields = new List<InputField>();

    /// <summary>
    /// True while any registered field has focus; destroyed or null entries compare equal to null
    /// and are skipped. Key dispatch, response data, list switches and navigation all pause while
    /// this holds.
    /// </summary>
    public bool IsEntryInput
    {
        get
        {
            for (int i = 0; i < _inputFields.Count; i++)
            {
                InputField inputField = _inputFields[i];
                if (inputField != null && inputField.isFocused)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Fetches Rewired player 0 lazily and caches it; before ReInput is ready this returns null,
    /// and callers check for that.
    /// </summary>
    public Player CurPlayer
    {
        get
        {
            if (_player == null)
            {
                if (ReInput.isReady)
                {
                    _player = ReInput.players.GetPlayer(0);
                }
            }

            return _player;
        }
    }

    public List<InputResponseData> ResponseList = new List<InputResponseData>(); //处于激活状态的输入响应数据
    /// <summary>
    /// Replaces the key list and the down and up dictionaries but keeps the held-key dictionary,
    /// then subscribes to controller connect and disconnect so the tip panel follows hardware
    /// changes.
    /// </summary>
    protected override void Initialize()
    {
        base.Initialize();
        keys = new List<KeyCode>();
        keyDownEvents = new Dictionary<KeyCode, KeyEvent>();
        keyUpEvents = new Dictionary<KeyCode, KeyEvent>();
        ReInput.ControllerConnectedEvent += OnControllerChanged;
        ReInput.ControllerDisconnectedEvent += OnControllerChanged;
    }

    protected override void Uninitialize()
    {
        base.Uninitialize();
        // Registrations are cleared before the Rewired events are unsubscribed, mirroring
        // Initialize in reverse.
        CleanAllData();
        ReInput.ControllerConnectedEvent -= OnControllerChanged;
        ReInput.ControllerDisconnectedEvent -= OnControllerChanged;
    }

    /// <summary>
    /// Drops all down and up registrations, then rebuilds the polled list from the held-key
    /// dictionary; for example, with Space registered for key-down and E for held, only E is polled
    /// afterwards.
    /// </summary>
    public void CleanAllData()
    {
        keys.Clear();
        keyDownEvents.Clear();
        keyUpEvents.Clear();
        keys.AddRange(keyEvents.Keys);
    }

    public Vector2 GetKeyMoveDir()
    {
        return RoleMoveKeyDir;
    }

    /// <summary>
    /// Shows the current room's tip on the frame the "Exploration Tip" action is pressed and hides
    /// it on release; with no world or map hero, CurRoom is null and nothing changes.
    /// </summary>
    void _UpdateTip()
    {
        if (CurPlayer != null)
        {
            if (CurPlayer.GetButtonDown("Exploration Tip"))
            {
                if (CurRoom != null)
                {
                    CurRoom.ActiveTip(true);
                }
            }

            if (CurPlayer.GetButtonUp("Exploration Tip"))
            {
                if (CurRoom != null)
                {
                    CurRoom.ActiveTip(false);
                }
            }
        }
    }

    void _UpdateRoleMoveDir()
    {
        // Returning here leaves RoleMoveKeyDir at its last value, so a direction held when a field
        // gains focus keeps reporting that direction until typing ends.
        if (IsEntryInput)
        {
            return;
        }

        if (CurPlayer != null)
        {
            // Right is checked before left and up before down, so holding both of a pair favours
            // the first; holding MoveLeft and MoveUp yields (-1, 1).
            if (CurPlayer.GetButton("MoveRight"))
            {
                RoleMoveKeyDir.x = 1;
            }
            else if (CurPlayer.GetButton("MoveLeft"))
            {
                RoleMoveKeyDir.x = -1;
            }
            else
            {
                RoleMoveKeyDir.x = 0;
            }

            if (CurPlayer.GetButton("MoveUp"))
            {
                RoleMoveKeyDir.y = 1;
            }
            else if (CurPlayer.GetButton("MoveDown"))
            {
                RoleMoveKeyDir.y = -1;
            }
            else
            {
                RoleMoveKeyDir.y = 0;
            }
        }
    }

    /// <summary>
    /// Adds the handler to any existing multicast for the key, or creates the entry and starts
    /// polling the key. Registering the same handler twice makes it run twice per press.
    /// </summary>
    public void RegisterKeyDownEvent(KeyCode key, KeyEvent eventFunc)
    {
        if (keyDownEvents.ContainsKey(key))
        {
            keyDownEvents[key] += eventFunc;
        }
        else
        {
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }

            keyDownEvents.Add(key, eventFunc);
        }
    }

    /// <summary>
    /// The key stays polled unless the down delegate is now empty, held handlers are absent or
    /// empty, and key-up handlers are absent or empty. Only then does RemoveKey clear it from every
    /// collection.
    /// </summary>
    public void UnRegisterKeyDownEvent(KeyCode key, KeyEvent eventFunc)
    {
        if (!keyDownEvents.ContainsKey(key))
        {
            return;
        }

        if (keyDownEvents[key] != null)
        {
            keyDownEvents[key] -= eventFunc;
        }

        if (keyDownEvents[key] == null && (!keyEvents.ContainsKey(key) || keyEvents[key] == null))
        {
            if (keyUpEvents.ContainsKey(key))
            {
                if (keyUpEvents[key] == null)
                {
                    RemoveKey(key);
                }
            }
            else
            {
                RemoveKey(key);
            }
        }
    }

    /// <summary>
    /// Same pattern as key-down registration, but these handlers fire on every frame the key is
    /// held, not once per press.
    /// </summary>
    public void RegisterKeyEvent(KeyCode key, KeyEvent eventFunc)
    {
        if (keyEvents.ContainsKey(key))
        {
            keyEvents[key] += eventFunc;
        }
        else
        {
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }

            keyEvents.Add(key, eventFunc);
        }
    }

    /// <summary>
    /// Unlike the other two unregister methods, the key is removed only when no down or up entry
    /// exists at all; an entry left with a null delegate still keeps the key polled.
    /// </summary>
    public void UnRegisterKeyEvent(KeyCode key, KeyEvent eventFunc)
    {
        if (!keyEvents.ContainsKey(key))
        {
            return;
        }

        if (keyEvents[key] != null)
        {
            keyEvents[key] -= eventFunc;
        }

        if (keyEvents[key] == null && !keyUpEvents.ContainsKey(key) && !keyDownEvents.ContainsKey(key))
        {
            RemoveKey(key);
        }
    }

    public void RegisterKeyUpEvent(KeyCode key, KeyEvent eventFunc)
    {
        if (keyUpEvents.ContainsKey(key))
        {
            keyUpEvents[key] += eventFunc;
        }
        else
        {
            if (!keys.Contains(key))
            {
                keys.Add(key);
            }

            keyUpEvents.Add(key, eventFunc);
        }
    }

    /// <summary>
    /// The held-key dictionary is not consulted here, so removing the last up handler of a key with
    /// no non-empty down entry also discards that key's held handlers through RemoveKey.
    /// </summary>
    public void UnRegisterKeyUpEvent(KeyCode key, KeyEvent eventFunc)
    {
        if (!keyUpEvents.ContainsKey(key))
        {
            return;
        }

        if (keyUpEvents[key] != null)
        {
            keyUpEvents[key] -= eventFunc;
        }

        if (keyUpEvents[key] == null)
        {
            if (keyDownEvents.ContainsKey(key))
            {
                if (keyDownEvents[key] == null)
                {
                    RemoveKey(key);
                }
            }
            else
            {
                RemoveKey(key);
            }
        }
    }

    /// <summary>
    /// Removes every kind of handler registered for the key and stops polling it.
    /// </summary>
    public void RemoveKey(KeyCode key)
    {
        if (keyDownEvents.ContainsKey(key))
        {
            keyDownEvents.Remove(key);
        }

        if (keyUpEvents.ContainsKey(key))
        {
            keyUpEvents.Remove(key);
        }

        if (keyEvents.ContainsKey(key))
        {
            keyEvents.Remove(key);
        }

        if (keys.Contains(key))
        {
            keys.Remove(key);
        }
    }

    /// <summary>
    /// Registering here suspends per-key dispatch in Update until every any-key callback is
    /// unregistered.
    /// </summary>
    public void RegisterAnyKeyDownEvent(UnityEngine.Events.UnityAction eventFunc)
    {
        AnyKeyDownEvent += eventFunc;
    }

    public void UnRegisterAnyKeyDownEvent(UnityEngine.Events.UnityAction eventFunc)
    {
        if (AnyKeyDownEvent != null)
        {
            AnyKeyDownEvent -= eventFunc;
        }
    }

    /// <summary>
    /// Only the generic joystick button range 0–7 can be blocked. For example, with HandleEnable
    /// false, JoystickButton3 is rejected, while JoystickButton8 and all keyboard keys pass.
    /// </summary>
    public bool CheckCanHandle(KeyCode key)
    {
        if (!HandleEnable)
        {
            if (key >= KeyCode.JoystickButton0 && key <= KeyCode.JoystickButton7)
            {
                return false;
            }
        }

        return true;
    }

    // Update is called once per frame
    void Update()
    {
        if (ReInput.isReady)
        {
            var posNow = ReInput.controllers.Mouse.screenPosition;
            // Any change in mouse screen position since the last frame counts as mouse use. The
            // first check compares against the zero vector, so a non-zero start position also
            // counts.
            if (_lastPostion != posNow)
            {
                _lastPostion = posNow;
                if (!Cursor.visible)
                {
                    Cursor.visible = true;
                }

                if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
                {
                    PrefabSingleton<UIBottomTipPanel>.Instance.ControllerChanged(ControllerType.Keyboard);
                }
            }
            if (CurPlayer != null)
            {
                // On any button or negative-axis press, the last active controller decides the
                // prompts. Keyboard and mouse both select keyboard prompts, with the mouse also
                // showing the cursor, while a joystick hides the cursor and selects joystick
                // prompts.
                if (CurPlayer.GetAnyButton() || CurPlayer.GetAnyNegativeButton())
                {
                    var controller = ReInput.controllers.GetLastActiveController();
                    if (controller != null)
                    {
                        switch (controller.type)
                        {
                            case ControllerType.Keyboard:
                                if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
                                {
                                    PrefabSingleton<UIBottomTipPanel>.Instance.ControllerChanged(ControllerType.Keyboard);
                                }

                                break;
                            case ControllerType.Mouse:
                                if (!Cursor.visible)
                                {
                                    Cursor.visible = true;
                                }

                                if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
                                {
                                    PrefabSingleton<UIBottomTipPanel>.Instance.ControllerChanged(ControllerType.Keyboard);
                                }

                                break;
                            case ControllerType.Joystick:
                                if (Cursor.visible)
                                {
                                    Cursor.visible = false;
                                }

                                if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
                                {
                                    PrefabSingleton<UIBottomTipPanel>.Instance.ControllerChanged(ControllerType.Joystick);
                                }

                                break;
                        }
                    }
                }
            }
        }

        _UpdateRoleMoveDir();
        _UpdateTip();
        if (!IsEntryInput)
        {
            // Runs from newest to oldest and stops at the first response that reports success,
            // resetting it. With [A, B, C], if C fails and B succeeds, A does not run this frame.
            for (int i = ResponseList.Count - 1; i >= 0; i--)
            {
                var response = ResponseList[i];
                response.Run();
                if (response.IsTriggerSuccess)
                {
                    response.ResetInputDataState();
                    break;
                }
            }

            // Every list switch runs once per frame, in the order added.
            for (int i = 0; i < listSwitchs.Count; i++)
            {
                listSwitchs[i].Run();
            }

            // Any-key and per-key dispatch never happen in the same frame; per-key handlers only
            // run while no any-key callback is registered.
            if (AnyKeyDownEvent != null && AnyKeyDownEvent.GetInvocationList().Length > 0)
            {
                if (Input.anyKeyDown)
                {
                    OnAnyKeyDown();
                }
            }
            else
            {
                // Down, up and held are checked independently for each key, so on the frame a key
                // is pressed both its down and its held handlers fire, down first.
                for (int i = 0; i < keys.Count; i++)
                {
                    KeyCode temp = keys[i];
                    if (Input.GetKeyDown(temp))
                    {
                        OnKeyDown(temp);
                    }

                    if (Input.GetKeyUp(temp))
                    {
                        OnKeyUp(temp);
                    }

                    if (Input.GetKey(temp))
                    {
                        OnKey(temp);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs after Update, so navigation areas see this frame's input only after key handlers and
    /// response data have acted.
    /// </summary>
    public void LateUpdate()
    {
        if (!IsEntryInput)
        {
            for (int i = 0; i < NavAreaList.Count; i++)
            {
                NavAreaList[i].OnDirectionKeyDown();
            }
        }
    }

    /// <summary>
    /// Repeats the focus and joystick-button checks so direct callers get the same filtering;
    /// TryGetValue plus the null check skips entries whose handlers were all removed.
    /// </summary>
    void OnKeyDown(KeyCode key)
    {
        if (IsEntryInput)
        {
            return;
        }

        if (!CheckCanHandle(key))
        {
            return;
        }

        KeyEvent temp = null;
        if (keyDownEvents.TryGetValue(key, out temp) && temp != null)
        {
            temp(key);
        }
    }

    void OnKeyUp(KeyCode key)
    {
        if (IsEntryInput)
        {
            return;
        }

        if (!CheckCanHandle(key))
        {
            return;
        }

        KeyEvent temp = null;
        if (keyUpEvents.TryGetValue(key, out temp) && temp != null)
        {
            temp(key);
        }
    }

    void OnKey(KeyCode key)
    {
        if (IsEntryInput)
        {
            return;
        }

        if (!CheckCanHandle(key))
        {
            return;
        }

        KeyEvent temp = null;
        if (keyEvents.TryGetValue(key, out temp) && temp != null)
        {
            temp(key);
        }
    }

    void OnAnyKeyDown()
    {
        // Update checks for a null delegate before calling this, which is why no check is repeated
        // here.
        AnyKeyDownEvent();
    }

    /// <summary>
    /// True only when the topmost area exists and is of Single type; an empty list or a null top
    /// entry gives false.
    /// </summary>
    public bool SingleAreaCheck()
    {
        if (NavAreaList.Count != 0)
        {
            UINavArea navArea = NavAreaList[NavAreaList.Count - 1];
            if (navArea != null && navArea.AreaType == ENavAreaType.Single)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }

    public void AddNavArea(UINavArea area)
    {
        // An Unchanged area added while a Single area is on top goes just below it, so the Single
        // area stays topmost; for example, [M, S] plus U becomes [M, U, S].
        bool insert = false;
        if (area.AreaType == ENavAreaType.Unchanged && SingleAreaCheck())
        {
            insert = true;
        }

        if (!NavAreaList.Contains(area))
        {
            if (!insert)
            {
                NavAreaList.Add(area);
            }
            else
            {
                NavAreaList.Insert(NavAreaList.Count - 1, area);
            }
        }
        else
        {
            // A duplicate add returns before any selection change, so re-adding an area leaves its
            // position and selection as they were.
            return;
        }

        // A Single area takes selection from every other non-switch area, while a Multiple area
        // only deselects Single non-switch areas; Unchanged areas alter no selection.
        if (area.AreaType == ENavAreaType.Single)
        {
            area.ActiveSelect(true);
            for (int i = 0; i < NavAreaList.Count; i++)
            {
                if (NavAreaList[i] != area)
                {
                    if (NavAreaList[i].IsSwitch != true)
                    {
                        NavAreaList[i].ActiveSelect(false);
                    }
                }
            }
        }
        else if (area.AreaType == ENavAreaType.Multiple)
        {
            for (int i = 0; i < NavAreaList.Count; i++)
            {
                if (NavAreaList[i] != area)
                {
                    if (NavAreaList[i].AreaType == ENavAreaType.Single && NavAreaList[i].IsSwitch != true)
                    {
                        NavAreaList[i].ActiveSelect(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deselects the removed area unless it is Multiple, even when it was not in the list. It then
    /// reselects from the new top: if the top is Multiple, every Multiple area is selected;
    /// otherwise the highest non-Multiple area is. For example, removing U from [M, S1, U] selects
    /// S1.
    /// </summary>
    public void RemoveNavArea(UINavArea area)
    {
        if (NavAreaList.Contains(area))
        {
            NavAreaList.Remove(area);
        }

        if (area.AreaType != ENavAreaType.Multiple)
        {
            area.ActiveSelect(false);
        }

        if (NavAreaList.Count != 0)
        {
            if (NavAreaList[NavAreaList.Count - 1].AreaType == ENavAreaType.Multiple)
            {
                NavAreaList.FindAll(o => o.AreaType == ENavAreaType.Multiple).ForEach(o => { o.ActiveSelect(true); });
            }
            else
            {
                for (int i = NavAreaList.Count - 1; i >= 0; i--)
                {
                    UINavArea temp = NavAreaList[i];
                    if (temp.AreaType != ENavAreaType.Multiple)
                    {
                        temp.ActiveSelect(true);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fields added here are scanned by IsEntryInput; duplicates are ignored.
    /// </summary>
    public void AddFiled(InputField field)
    {
        if (!_inputFields.Contains(field))
        {
            _inputFields.Add(field);
        }
    }

    public void RemoveFiled(InputField field)
    {
        if (_inputFields.Contains(field))
        {
            _inputFields.Remove(field);
        }
    }

    //addData
    public void AddResponseData(InputResponseData data)
    {
        // New data is appended, and because Update scans from the end, the most recently added
        // response gets the first chance to trigger.
        if (!ResponseList.Contains(data))
        {
            ResponseList.Add(data);
        }
    }

    //removeData
    public void RemoveResponseData(InputResponseData data)
    {
        if (ResponseList.Contains(data))
        {
            ResponseList.Remove(data);
        }
    }

    /// <summary>
    /// Unlike the other lists, duplicates are allowed here; a switch added twice runs twice per
    /// frame, and each removal drops only one occurrence.
    /// </summary>
    private List<BaseListSwitch> listSwitchs = new List<BaseListSwitch>();

    public void AddListSwitch(BaseListSwitch listSwitch)
    {
        listSwitchs.Add(listSwitch);
    }

    public void RemoveListSwitch(BaseListSwitch listSwitch)
    {
        listSwitchs.Remove(listSwitch);
    }

    /// <summary>
    /// Forwards the tip target to every active response, in list order.
    /// </summary>
    public void SetCurrentInputTip(GameObject gameObject)
    {
        for (int i = 0; i < ResponseList.Count; i++)
        {
            ResponseList[i].ActiveTip(gameObject);
        }
    }

    public void ActiveInputTip(bool active)
    {
        for (int i = 0; i < ResponseList.Count; i++)
        {
            ResponseList[i].ActiveTip(active);
        }
    }

    /// <summary>
    /// The bottom tip panel stays hidden while any block is registered and is shown again only when
    /// the last one is removed.
    /// </summary>
    private List<TipPanelControl> _tipBlocks = new List<TipPanelControl>();

    public void AddTipBlock(TipPanelControl block)
    {
        if (!_tipBlocks.Contains(block))
        {
            _tipBlocks.Add(block);
        }

        PrefabSingleton<UIBottomTipPanel>.Instance.ActivePanel(false);
    }

    public void RemoveTipBlock(TipPanelControl block)
    {
        if (_tipBlocks.Contains(block))
        {
            _tipBlocks.Remove(block);
        }

        if (_tipBlocks.Count == 0)
        {
            PrefabSingleton<UIBottomTipPanel>.Instance.ActivePanel(true);
        }
    }

    /// <summary>
    /// Null whenever no battle world or map hero exists; otherwise it is the map hero's current
    /// room.
    /// </summary>
    public BattleRoom CurRoom
    {
        get
        {
            if (BattleHelper.World == null || BattleHelper.MapHero == null)
            {
                return null;
            }
            else
            {
                return BattleHelper.MapHero.Room;
            }
        }
    }

    /// <summary>
    /// After any connect or disconnect, prompts switch to joystick if player 0 still has a joystick
    /// and to keyboard otherwise; the cursor is shown in both cases.
    /// </summary>
    public void OnControllerChanged(ControllerStatusChangedEventArgs args)
    {
        if (PrefabSingleton<UIBottomTipPanel>.HasInstance)
        {
            var type = IsJoyStickAccess ? ControllerType.Joystick : ControllerType.Keyboard;
            PrefabSingleton<UIBottomTipPanel>.Instance.ControllerChanged(type);
        }

        Cursor.visible = true;
    }
    /// <summary>
    /// Mouse screen position from the previous check, compared each Update to detect mouse
    /// movement.
    /// </summary>
    private Vector2 _lastPostion;
}
