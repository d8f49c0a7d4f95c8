// The user's hands at the player: runs typed commands (one a line) against the running game, as the mouse and
// keyboard would: panels, show, click, rclick, type, pick, key, wait, browse, quit. See README.md.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    const float Settle = 5f;
    static bool s_Quit;

    /// <summary>Runs each line of the input until it ends or the game quits.</summary>
    public static void RunAll(TextReader input)
    {
        s_Quit = false;
        Application.quitting += Quitting;
        try
        {
            for (string line; !s_Quit && (line = input.ReadLine()) != null;)
                if (line.Trim().Length > 0) Run(line.Trim());
        }
        finally { Application.quitting -= Quitting; }
    }

    static void Quitting() => s_Quit = true;

    /// <summary>Runs one command, lets the game settle, then prints the open panels.</summary>
    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string error = words[0] switch
        {
            "panels" => null,
            "show" => Show(words),
            "click" => Click(words, PointerEventData.InputButton.Left, KeyCode.Mouse0),
            "rclick" => Click(words, PointerEventData.InputButton.Right, KeyCode.Mouse1),
            "type" => Type(words, line),
            "pick" => Pick(words),
            "key" => Key(words),
            "wait" => Wait(words),
            "browse" => Browse(line),
            "quit" => Quit(),
            _ => "unknown command: " + words[0],
        };
        if (error != null) { Console.WriteLine(error); return; }
        if (words[0] != "wait") RunFrames(Settle, true);
        Console.WriteLine("panels: " + string.Join(", ", OpenPanels().Select(p => p.GetType().Name)));
    }

    /// <summary>The UI panels open now: active panel objects that, where they have IsOpen, are open.</summary>
    public static List<Component> OpenPanels()
    {
        var open = new List<Component>();
        foreach (var root in Roots())
            foreach (var c in root.GetComponentsInChildren<MonoBehaviour>())
                if (IsPanel(c) && !open.Exists(o => o.GetType() == c.GetType())
                    && !(c.GetType().GetField("IsOpen")?.GetValue(c) is false)) open.Add(c);
        return open;
    }

    static bool IsPanel(Component c)
    {
        for (var t = c.GetType(); t != null; t = t.BaseType)
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(PrefabSingleton<>)) return c.GetType().Name.Contains("Panel");
        return false;
    }

    static IEnumerable<GameObject> Roots() => SceneRoots().Where(r => r != null && r.activeInHierarchy);

    static GameObject[] SceneRoots()
        => (GameObject[])typeof(EngineLoop).GetMethod("Roots", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);

    /// <summary>The open panel of that type name, or else the active object of that name (a panel's root or a world object).</summary>
    static GameObject Target(string name)
    {
        var panel = OpenPanels().Find(p => p.GetType().Name == name);
        if (panel != null) return panel.gameObject;
        foreach (var root in Roots())
            foreach (var t in root.GetComponentsInChildren<Transform>())
                if (t.name == name) return t.gameObject;
        return null;
    }

    /// <summary>The object at that path under the target: the exact path, or else the active descendant named like its last part.</summary>
    static GameObject Find(string[] words, int at, out string error)
    {
        error = null;
        var target = words.Length > at ? Target(words[at]) : null;
        if (target == null) { error = words.Length > at ? "no open panel or object: " + words[at] : "missing panel or object"; return null; }
        if (words.Length <= at + 1) return target;
        string path = words[at + 1];
        var found = Walk(target.transform, path);
        if (found == null)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            found = target.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == last);
        }
        if (found == null || !found.gameObject.activeInHierarchy) { error = $"no active object {path} in {words[at]}"; return null; }
        return found.gameObject;
    }

    /// <summary>Follows a path whose parts are names, "name#n" being the n-th active child of that name (from 1).</summary>
    static Transform Walk(Transform t, string path)
    {
        foreach (var part in path.Split('/'))
        {
            int cut = part.LastIndexOf('#'), n = 1;
            string name = cut > 0 && int.TryParse(part.Substring(cut + 1), out n) ? part.Substring(0, cut) : part;
            if (cut <= 0 || name == part) n = 1;
            t = Children(t).Where(c => c.name == name).Skip(n - 1).FirstOrDefault();
            if (t == null) return null;
        }
        return t;
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeInHierarchy) yield return t.GetChild(i);
    }

    /// <summary>The path that Walk follows back to the object: a part is numbered where active siblings share its name.</summary>
    static string PathUnder(Transform root, Transform t)
    {
        var parts = new List<string>();
        for (; t != null && t != root; t = t.parent)
        {
            var same = Children(t.parent).Where(c => c.name == t.name).ToList();
            parts.Insert(0, same.Count > 1 ? t.name + "#" + (same.IndexOf(t) + 1) : t.name);
        }
        return string.Join("/", parts);
    }

    static string Show(string[] words)
    {
        var panel = Find(words, 1, out var error);
        if (panel == null) return error;
        Console.WriteLine(panel.name + ":");
        foreach (var t in panel.GetComponentsInChildren<Transform>())
        {
            if (t == panel.transform) continue;
            var parts = new List<string>();
            foreach (var c in t.GetComponents<Component>())
                switch (c)
                {
                    case Toggle g: parts.Add("toggle " + (g.isOn ? "on" : "off")); break;
                    case Button b: parts.Add(b.interactable ? "button" : "button (not interactable)"); break;
                    case InputField f: parts.Add($"input \"{f.text.Replace("\n", "\\n")}\""); break;
                    case TMP_InputField f: parts.Add($"input \"{f.text.Replace("\n", "\\n")}\""); break;
                    case Dropdown d: parts.Add($"dropdown {d.value} of [{string.Join(", ", d.options.Select(o => o.text))}]"); break;
                    case TMP_Dropdown d: parts.Add($"dropdown {d.value} of [{string.Join(", ", d.options.Select(o => o.text))}]"); break;
                    case Slider s: parts.Add("slider " + s.value); break;
                    case Text x when !string.IsNullOrEmpty(x.text): parts.Add($"text \"{x.text}\""); break;
                    case TMP_Text x when !string.IsNullOrEmpty(x.text): parts.Add($"text \"{x.text}\""); break;
                }
            parts = parts.Distinct().ToList();
            if (parts.Count > 0) Console.WriteLine("  " + PathUnder(panel.transform, t) + ": " + string.Join("; ", parts));
        }
        return null;
    }

    /// <summary>A mouse press and release (left, or right for rclick) on the object: the pointer handlers (down, up, click) of it or its nearest
    /// parent that has them, and the pointer over it for a frame with the button down, then up, for the game's own pointer listeners.</summary>
    static string Click(string[] words, PointerEventData.InputButton button, KeyCode key)
    {
        var go = Find(words, 1, out var error);
        if (go == null) return error;
        var data = new PointerEventData(EventSystem.current) { button = button, clickCount = 1, pointerPress = go, pointerEnter = go };
        Action release = () => { Send<IPointerUpHandler>(go, h => h.OnPointerUp(data)); Send<IPointerClickHandler>(go, h => h.OnPointerClick(data)); };
        EventSystem.PointerOver.Clear();
        EventSystem.PointerOver.Add(go);
        // A UI object lies on the parts that hold it, up to its canvas: the pointer is over them too.
        var under = new List<GameObject>();
        for (var t = go.transform; t.GetComponents<Canvas>().Length == 0 && t.parent != null; t = t.parent) under.Add(t.parent.gameObject);
        if (under.Count > 0 && under.Last().GetComponents<Canvas>().Length > 0) EventSystem.PointerOver.AddRange(under);
        // As in the player, the press comes a frame before the release that clicks.
        Send<IPointerDownHandler>(go, h => h.OnPointerDown(data));
        Press(Input.Held, Input.Down, Input.Up, key, 1, release);
        EventSystem.PointerOver.Clear();
        return null;
    }

    static void Send<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
    {
        for (var t = go.transform; t != null; t = t.parent)
        {
            var handlers = t.GetComponents<Component>().OfType<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToList();
            if (handlers.Count == 0) continue;
            // As the engine's event system does, a handler's exception is logged and the others go on.
            foreach (var h in handlers)
                try { call(h); } catch (Exception e) { Debug.LogException(e); }
            return;
        }
    }

    static string Type(string[] words, string line)
    {
        if (words.Length < 4) return "usage: type <Panel> <path> <text>";
        var go = Find(words, 1, out var error);
        if (go == null) return error;
        string text = line.Substring(line.IndexOf(words[2], line.IndexOf(words[1]) + words[1].Length) + words[2].Length).Trim().Replace("\\n", "\n");
        if (go.GetComponents<Component>().OfType<InputField>().FirstOrDefault() is InputField f) { f.text = text; if (f.isFocused) f.DeactivateInputField(); else f.onEndEdit.Invoke(f.text); }
        else if (go.GetComponents<Component>().OfType<TMP_InputField>().FirstOrDefault() is TMP_InputField t) { t.text = text; t.onEndEdit.Invoke(t.text); }
        else return "not an input field: " + words[2];
        return null;
    }

    static string Pick(string[] words)
    {
        if (words.Length < 4 || !int.TryParse(words[3], out int n)) return "usage: pick <Panel> <path> <n>";
        var go = Find(words, 1, out var error);
        if (go == null) return error;
        if (go.GetComponents<Component>().OfType<Dropdown>().FirstOrDefault() is Dropdown d) d.value = n;
        else if (go.GetComponents<Component>().OfType<TMP_Dropdown>().FirstOrDefault() is TMP_Dropdown t) t.value = n;
        else if (go.GetComponents<Component>().OfType<Slider>().FirstOrDefault() is Slider s) s.value = n;
        else return "not a dropdown or slider: " + words[2];
        return null;
    }

    /// <summary>A Rewired action by name or id ("-name" for its negative pole), or an Input key, held for some frames.</summary>
    static string Key(string[] words)
    {
        if (words.Length < 2) return "usage: key <action or KeyCode> [frames]";
        int frames = 1, end = words.Length;
        if (end > 2 && int.TryParse(words[end - 1], out int f) && f > 0) { frames = f; end--; }
        string action = string.Join(" ", words, 1, end - 1);
        if (Enum.TryParse(action, out KeyCode key) && !int.TryParse(action, out _)) Press(Input.Held, Input.Down, Input.Up, key, frames);
        else
        {
            var player = Rewired.ReInput.players.GetPlayer(0);
            if (player == null) return "Rewired is not ready";
            Press(player.Held, player.Down, player.Up, action, frames);
        }
        return null;
    }

    static void Press<T>(HashSet<T> held, HashSet<T> down, HashSet<T> up, T key, int frames, Action released = null)
    {
        held.Add(key);
        down.Add(key);
        for (int i = 0; i < frames; i++)
        {
            EngineLoop.Frame();
            down.Remove(key);
        }
        held.Remove(key);
        released?.Invoke();
        up.Add(key);
        EngineLoop.Frame();
        up.Remove(key);
    }

    /// <summary>The path the user picks in the next browse dialog (folder or file) the game opens.</summary>
    static string Browse(string line)
    {
        if (line.Length <= "browse ".Length) return "usage: browse <path>";
        FolderBrowserHelper.Picked.Enqueue(line.Substring("browse ".Length).Trim());
        return null;
    }

    /// <summary>The window closed: the application quits, as Unity's player does when its window is closed.</summary>
    static string Quit()
    {
        Application.Quit();
        return null;
    }

    static string Wait(string[] words)
    {
        if (words.Length < 2 || !float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
            return "usage: wait <seconds>";
        RunFrames(seconds, false);
        return null;
    }

    /// <summary>Runs the frame loop for that much game time, or, when settling, until no async work has been pending for half a second.</summary>
    static void RunFrames(float seconds, bool untilIdle)
    {
        int frames = (int)(seconds * 60), idle = 0;
        for (int i = 0; i < frames && !s_Quit; i++)
        {
            EngineLoop.Frame();
            idle = EngineLoop.Idle ? idle + 1 : 0;
            if (untilIdle && idle >= 30) break;
        }
    }
}
