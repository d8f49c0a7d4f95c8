// Stand-in for the Unity engine (UnityEngine.Application, RuntimePlatform, SystemLanguage): folders under GAME_DATA_DIR (default: a folder in the temp dir), player facts of this machine.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }

    public enum SystemLanguage { Chinese = 6, English = 10, Unknown = 42, ChineseSimplified = 40, ChineseTraditional = 41 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        // The stack trace is only taken when someone listens.
        internal static void RaiseLog(string condition, Func<string> stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace(), type);

        static string root;
        // The data root: the GAME_DATA_DIR environment variable, else "UnityGameData" in the temp folder.
        static string Root => root ??= Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA_DIR") is { Length: > 0 } d
            ? d : Path.Combine(Path.GetTempPath(), "UnityGameData"));
        static string Dir(string path) { Directory.CreateDirectory(path); return path.Replace('\\', '/'); }

        public static string persistentDataPath => Dir(Path.Combine(Root, "Persistent"));
        public static string dataPath => Dir(Path.Combine(Root, "Data"));
        public static string streamingAssetsPath => streaming ??= Seed(Dir(Path.Combine(Root, "Data", "StreamingAssets")));
        static string streaming;
        // The build's StreamingAssets (copied beside the program) stand in the data folder, as in a Unity build.
        static string Seed(string dir)
        {
            string shipped = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            if (Directory.Exists(shipped))
                foreach (var file in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
                {
                    string to = Path.Combine(dir, Path.GetRelativePath(shipped, file));
                    if (File.Exists(to)) continue;
                    Directory.CreateDirectory(Path.GetDirectoryName(to));
                    File.Copy(file, to);
                }
            return dir;
        }

        public static bool isPlaying => true;
        public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString() ?? "0";
        public static RuntimePlatform platform =>
            RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? RuntimePlatform.WindowsPlayer :
            RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture.Name;
                if (c.StartsWith("zh", StringComparison.OrdinalIgnoreCase))
                    return c.Contains("Hant") || c.EndsWith("TW") || c.EndsWith("HK") || c.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                return c.StartsWith("en", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        public static event Action quitting;
        // Ends the play session: raises quitting; the player (the start) decides whether the process ends.
        public static void Quit() { PlayerPrefs.Save(); quitting?.Invoke(); }
        // No browser is opened: the address is logged.
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
    }
}
