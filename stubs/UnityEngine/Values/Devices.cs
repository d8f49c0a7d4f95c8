// Stand-in for the Unity engine (UnityEngine.Input, KeyCode, Screen, Cursor, SystemInfo): no input device and no display; keys and mouse buttons are pressed only where the player (the start) holds them.
namespace UnityEngine
{
    // Unity's numbering, since key codes are kept in settings.
    public enum KeyCode
    {
        None = 0, Tab = 9, Escape = 27, Space = 32, Quote = 39, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Semicolon = 59, Equals = 61,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, BackQuote = 96,
        A = 97, D = 100, E = 101, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, P = 112, Q = 113, R = 114,
        S = 115, U = 117, W = 119, X = 120, Delete = 127,
        KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        RightCommand = 309, LeftCommand = 310,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333,
        JoystickButton4 = 334, JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    public static class Input
    {
        /// <summary>The keys (and mouse buttons, Mouse0...) held this frame, those that went down this frame and those released this frame: set by the player.</summary>
        public static readonly System.Collections.Generic.HashSet<KeyCode> Held = new System.Collections.Generic.HashSet<KeyCode>(),
            Down = new System.Collections.Generic.HashSet<KeyCode>(), Up = new System.Collections.Generic.HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => Up.Contains(key);
        public static bool GetMouseButton(int button) => Held.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => Down.Contains(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => Up.Contains(KeyCode.Mouse0 + button);
        /// <summary>The arrow keys (or A/D, W/S) held give -1, 0 or 1.</summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.D, KeyCode.LeftArrow, KeyCode.A)
            : axisName == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.W, KeyCode.DownArrow, KeyCode.S) : 0;
        static float Axis(KeyCode plus, KeyCode plus2, KeyCode minus, KeyCode minus2)
            => (GetKey(plus) || GetKey(plus2) ? 1 : 0) - (GetKey(minus) || GetKey(minus2) ? 1 : 0);
        public static bool anyKeyDown => Down.Count > 0;
        public static Vector3 mousePosition => Vector3.zero;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class SystemInfo
    {
        public static bool supportsGeometryShaders => false;
    }
}
