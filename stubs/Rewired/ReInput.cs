// Stand-in for Rewired (Rewired.ReInput, Player, controllers and maps): ready once an InputManager wakes; an action is pressed only where the player (the start) holds it; no joystick is connected.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom = 20 }
    public enum AxisRange { Full, Positive, Negative }
    public enum Pole { Positive, Negative }
    public enum InputActionType { Axis, Button }
    public enum ControllerElementType { Axis, Button, CompoundElement }
    public enum ElementAssignmentType { KeyboardKey, MouseButton, MouseAxis, JoystickButton, JoystickAxis, SplitAxis, FullAxis }
    [Flags] public enum ModifierKeyFlags { None = 0, Control = 1, Alt = 2, Shift = 4, Command = 8 }

    public static class ReInput
    {
        static InputManager s_manager;
        static readonly Player s_player = new Player(0);

        public static bool isReady => s_manager != null;
        /// <summary>
        /// These are never raised here, unlike Rewired, which raises them when a controller
        /// connects or disconnects.
        /// </summary>
        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        public static PlayerHelper players { get; } = new PlayerHelper();
        public static ControllerHelper controllers { get; } = new ControllerHelper();
        public static Data.UserDataStore userDataStore { get; internal set; }

        internal static InputManager manager => s_manager;
        internal static void Register(InputManager m) { if (s_manager == null) s_manager = m; }
        internal static void Unregister(InputManager m) { if (s_manager == m) s_manager = null; }

        public sealed class PlayerHelper
        {
            public Player GetPlayer(int playerId) => playerId == 0 && isReady ? s_player : null;
        }

        public sealed class ControllerHelper
        {
            public Keyboard Keyboard { get; } = new Keyboard();
            public Mouse Mouse { get; } = new Mouse();
            public int joystickCount => 0;
            public PollingHelper polling { get; } = new PollingHelper();
            /// <summary>The controller last used (none: no device presses anything).</summary>
            public Controller GetLastActiveController() => null;
            public bool GetAnyButtonUp() => false;
        }

        public sealed class PollingHelper
        {
            public ControllerPollingInfo PollControllerForFirstElementDown(ControllerType controllerType, int controllerId) => default;
        }
    }

    public sealed class ControllerStatusChangedEventArgs : EventArgs { }

    /// <summary>Polled input; success stays false as no key or button goes down.</summary>
    public struct ControllerPollingInfo
    {
        public bool success;
        public ControllerElementType elementType;
        public int elementIdentifierId;
        public KeyCode keyboardKey;
    }

    /// <summary>The scene's Rewired input manager: its data (actions, maps) comes from an asset, none here.</summary>
    public class InputManager : MonoBehaviour
    {
        public Data.UserData userData = new Data.UserData();
        void Awake() => ReInput.Register(this);
        void OnDestroy() => ReInput.Unregister(this);
    }

    public class InputAction
    {
        public int id;
        public string name;
        public string descriptiveName;
        public string positiveDescriptiveName;
        public string negativeDescriptiveName;
        public InputActionType type;
        public int categoryId;
    }

    public class Player
    {
        internal Player(int id) { this.id = id; }
        public int id { get; }
        public ControllerHelper controllers { get; } = new ControllerHelper();

        /// <summary>The actions held this frame, gone down this frame and released this frame, by name or id (as text); "-name" is the action's negative pole. Set by the player.</summary>
        public readonly HashSet<string> Held = new HashSet<string>(), Down = new HashSet<string>(), Up = new HashSet<string>();
        // How long each action has been held, for long presses.
        readonly Dictionary<string, float> _since = new Dictionary<string, float>();
        const float LongPressTime = 1f;

        public bool GetButton(string actionName) => Held.Contains(actionName);
        public bool GetButton(int actionId) => Held.Contains(actionId.ToString());
        public bool GetButtonDown(string actionName) => Down.Contains(actionName);
        public bool GetButtonDown(int actionId) => Down.Contains(actionId.ToString());
        public bool GetButtonUp(string actionName) => Up.Contains(actionName);
        public bool GetButtonUp(int actionId) => Up.Contains(actionId.ToString());
        public bool GetButtonLongPress(int actionId) => LongPress(actionId.ToString());
        public bool GetNegativeButton(int actionId) => Held.Contains("-" + actionId);
        public bool GetNegativeButtonDown(int actionId) => Down.Contains("-" + actionId);
        public bool GetNegativeButtonDown(string actionName) => Down.Contains("-" + actionName);
        public bool GetNegativeButtonUp(int actionId) => Up.Contains("-" + actionId);
        public bool GetNegativeButtonLongPress(int actionId) => LongPress("-" + actionId);
        public bool GetAnyButton() => Held.Count > 0;
        public bool GetAnyNegativeButton() => Held.Any(a => a.StartsWith("-"));

        bool LongPress(string action)
        {
            // Timing starts at the first call that sees the action held, not when it went down,
            // unlike Rewired, which times the press whether or not it is polled.
            if (!Held.Contains(action)) { _since.Remove(action); return false; }
            if (!_since.ContainsKey(action)) _since[action] = Time.time;
            return Time.time - _since[action] >= LongPressTime;
        }

        public sealed class ControllerHelper
        {
            public int joystickCount => 0;
            public IList<Joystick> Joysticks { get; } = Array.Empty<Joystick>();
            public MapHelper maps { get; } = new MapHelper();
        }

        /// <summary>The player's controller maps: those the game creates stay as set; the defaults (from the asset) are none.</summary>
        public sealed class MapHelper
        {
            readonly List<ControllerMap> _maps = new List<ControllerMap>();

            public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, int categoryId)
                => _maps.Find(m => m.controllerType == controllerType && m.controller?.id == controllerId && m.categoryId == categoryId);

            public void GetAllMapsInCategory(int categoryId, ControllerType controllerType, List<ControllerMap> results)
            {
                foreach (var m in _maps)
                    if (m.categoryId == categoryId && m.controllerType == controllerType) results.Add(m);
            }

            public void LoadDefaultMaps(ControllerType controllerType) => _maps.RemoveAll(m => m.controllerType == controllerType);
        }
    }

    public abstract class Controller
    {
        public int id { get; protected set; }
        public abstract ControllerType type { get; }
        public bool isConnected { get; protected set; }
        public string hardwareName { get; protected set; } = string.Empty;
        public bool enabled { get; set; } = true;
        /// <summary>The controller's template (a gamepad's layout); none is known here.</summary>
        public T GetTemplate<T>() where T : class, IControllerTemplate => null;
    }

    public sealed class Keyboard : Controller
    {
        public override ControllerType type => ControllerType.Keyboard;

        public static string GetKeyName(KeyCode keyCode) => keyCode.ToString();

        /// <summary>The modifier flag of a left or right Control, Alt, Shift or Command key; None for other keys.</summary>
        public static ModifierKeyFlags KeyCodeToModifierKeyFlags(KeyCode keyCode)
        {
            string n = keyCode.ToString();
            if (!n.StartsWith("Left") && !n.StartsWith("Right")) return ModifierKeyFlags.None;
            return n.EndsWith("Control") ? ModifierKeyFlags.Control : n.EndsWith("Alt") ? ModifierKeyFlags.Alt
                : n.EndsWith("Shift") ? ModifierKeyFlags.Shift : n.EndsWith("Command") ? ModifierKeyFlags.Command : ModifierKeyFlags.None;
        }
    }

    public sealed class Mouse : Controller
    {
        public override ControllerType type => ControllerType.Mouse;
        /// <summary>
        /// Always the origin here, unlike Rewired, which gives the cursor's screen position.
        /// </summary>
        public Vector2 screenPosition => Vector2.zero;
        /// <summary>
        /// These are always false here, unlike Rewired, which reports the mouse's real buttons.
        /// </summary>
        public bool GetAnyButton() => false;
        public bool GetAnyButtonDown() => false;
        public bool GetAnyButtonUp() => false;
    }

    public sealed class Joystick : Controller
    {
        public override ControllerType type => ControllerType.Joystick;
    }

    public interface IControllerTemplate { }
    public interface IControllerTemplateElement { int id { get; } }

    public interface IGamepadTemplate : IControllerTemplate
    {
        int GetElementTargets(ActionElementMap actionElementMap, IList<ControllerTemplateElementTarget> results);
    }

    public struct ControllerTemplateElementTarget
    {
        public IControllerTemplateElement element;
    }
}
