// The start: does the Unity player's part. It builds the first scene's Launcher object with the scene's
// references, then pumps the stand-in engine's frame loop until Launcher.Start() has finished or failed, then takes
// the user's typed commands (Commands) until the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args) => Run(args, Console.In);

    public static int Run(string[] args, TextReader input)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 100000;
        EngineLoop.Install();

        // No assets ship: the login panel's prefab data lists its two menu scenes (after and before the guide); each is a plain room here.
        Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UILoginPanel>()).GetComponent<UILoginPanel>().ScenePaths.AddRange(new[] { "MOD_Data_Room", "MOD_Data_Room" });
        // The module clear panel's paper effect flies along a curve of some points at some speed, as its prefab holds them.
        var paper = Resources.Load<GameObject>("UI/Prefabs/UIModuleClearPanel/PaperFX").GetComponent<BezierMovePartic>();
        paper.PointCount = 10;
        paper.MoveSpeed = 100;

        // The scene's Launcher object, inactive until its references are set, as a loaded scene is.
        var root = new GameObject("Launcher");
        root.SetActive(false);
        var launcher = root.AddComponent<Launcher>();
        launcher.DebugLog = Child<Canvas>(root, "DebugLog");
        launcher.Text_Log = Child<Text>(launcher.DebugLog.gameObject, "Text_Log");
        launcher.Text_Version = Child<Text>(root, "Text_Version");
        launcher.ES3Mgr = Child<Transform>(root, "ES3Mgr").gameObject;
        launcher.SteamManagerObj = Child<Transform>(root, "SteamManager").gameObject;
        var flash = Child<UIFlashScreen>(root, "FlashScreen");
        flash.gameObject.SetActive(false);
        flash.Duartion = 1f;
        launcher.FlashScreens.Add(flash);
        root.SetActive(true);

        // Start() is async void: it has ended, or failed, once no async void work is left on the loop.
        bool started = false, failed = false;
        int firstFrame = Time.frameCount;
        Application.logMessageReceived += (message, stack, type) => failed |= type == LogType.Exception && stack.Contains("Launcher.Start()");
        bool ended = EngineLoop.RunUntil(() => { AnswerFirstRun(); return (started |= Time.frameCount > firstFrame) && EngineLoop.PendingAsyncVoid == 0; }, maxFrames);
        bool opened = !failed && PrefabSingleton<UILoginPanel>.HasInstance && PrefabSingleton<UILoginPanel>.Instance.gameObject.activeInHierarchy;
        Debug.Log(ended ? (opened ? "Launcher.Start() ended: UILoginPanel is open" : "Launcher.Start() failed or ended before UILoginPanel opened")
                        : $"Launcher.Start() still running after {maxFrames} frames");
        if (!ended || !opened) return 1;
        Commands.RunAll(input);
        return 0;
    }

    // A first run waits for the user to confirm its settings panel and care tip: the player presses their buttons.
    static void AnswerFirstRun()
    {
        if (PrefabSingleton<UIGameStartSetPanel>.HasInstance && PrefabSingleton<UIGameStartSetPanel>.Instance.IsOpen)
            PrefabSingleton<UIGameStartSetPanel>.Instance.Button_Continue.onClick.Invoke();
        if (PrefabSingleton<UICareTipPanel>.HasInstance)
            PrefabSingleton<UICareTipPanel>.Instance.Button_Close.onClick.Invoke();
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }
}
