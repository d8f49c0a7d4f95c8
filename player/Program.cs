// The start: does the Unity player's part. It builds the first scene's Launcher object with the scene's
// references, then pumps the stand-in engine's frame loop until Launcher.Start() has finished or failed, then takes
// the user's typed commands (Commands) until the input ends or the game quits.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args) => Run(args, Console.In);

    public static int Run(string[] args, TextReader input)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : 100000;
        EngineLoop.Install();
        SceneManager.sceneLoaded -= RTEScene.Build;
        SceneManager.sceneLoaded += RTEScene.Build;

        // No assets ship: the login panel's prefab data lists its two menu scenes (after and before the guide); each is a plain room here.
        Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UILoginPanel>()).GetComponent<UILoginPanel>().ScenePaths.AddRange(new[] { "MOD_Data_Room", "MOD_Data_Room" });
        SettingsPrefab();
        // The UI root's prefab carries the scene's EventSystem, which reports what the pointer is over (InputListenerManager).
        var uiRoot = Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIRoot>());
        if (uiRoot.GetComponentInChildren<UnityEngine.EventSystems.EventSystem>(true) == null) Child<UnityEngine.EventSystems.EventSystem>(uiRoot, "EventSystem");
        CluePrefab();
        // The map view's node element is hidden until used and refers to a room's node only once the view binds one: its prefab holds none.
        var chooseElement = Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIMapViewPanel>()).GetComponent<UIMapViewPanel>().Pool_Choose.Element.GetComponent<UIMapChooseElement>();
        chooseElement.gameObject.SetActive(false);
        if (chooseElement.EntityNode != null) UnityEngine.Object.DestroyImmediate(chooseElement.EntityNode.gameObject);
        // The module clear panel's paper effect flies along a curve of some points at some speed, as its prefab holds them.
        var paper = Resources.Load<GameObject>("UI/Prefabs/UIModuleClearPanel/PaperFX").GetComponent<BezierMovePartic>();
        paper.PointCount = 10;
        paper.MoveSpeed = 100;
        BattlePrefabs();
        // The option panel's row prefab: its button's select and deselect events call the row (SelectToOptionRow).
        var optionButton = Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIOptionOperationPanel>()).GetComponent<UIOptionOperationPanel>().Pool_Select.Element.GetComponent<UIOptionOperationElement>().LimitedButton_Click;
        if (optionButton.GetComponent<SelectToOptionRow>() == null) optionButton.gameObject.AddComponent<SelectToOptionRow>();
        // The rooms' camera prefab: its Main Camera is tagged MainCamera (Camera.main), as in its asset.
        Resources.Load<GameObject>("GameModule/Common/Prefabs/Camera").transform.Find("Main Camera").gameObject.tag = "MainCamera";
        // The star sky panel's prefab holds its number of pages, those the shipped backers' list (MoDian.xlsx) fills.
        Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIStarSkyPanel>()).GetComponent<UIStarSkyPanel>().MaxInsideIndex = 2;
        // The star sky's page switch clip calls its animation events' StarSkySwitchAnim at its switch frame.
        Animator.ShipClipEvent("starSkyPanel_Switch", "StarSkySwitchAnim");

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

        // The sub menu's prefab lays its options out in its element root, which the pointer is over when it is over an option.
        var subMenu = Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UISubMenuPanel>()).transform;
        subMenu.Find("Pool_SelectionElement").GetComponent<FastPrefabPool>().Content = subMenu.Find("Anim_Content/Trans_Content/Trans_ElementRoot");
        // The bag panel's prefab preloads the three bars of the role's health, sanity and magic.
        Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIItemManagementPanel>()).transform.Find("Pool_RoleAttrElement").GetComponent<FastPrefabPool>().PreloadAmount = 3;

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

    // The settings panel's prefab data: the rebind prompt and the pools' row and help entry are hidden until used, each pool fills its part of
    // the panel (menu, page tabs, settings, help, keys), the help page's arrows sit in its page dots; in the row, the option
    // switch's arrows are Button_Left and Button_Right, the slider and its value sit under Trans_Slider, and the slider's value
    // changes go to the row (SliderToRow); a help entry's button click goes to the entry (TeachClickToElement).
    static void SettingsPrefab()
    {
        var settings = Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIGameSetPanel>()).GetComponent<UIGameSetPanel>();
        var row = settings.Pool_Buttons.Element.GetComponent<UIGameSetButtonElement>();
        if (row.GetComponents<SliderToRow>().Length > 0) return;
        settings.Trans_Replace.gameObject.SetActive(false);
        settings.Trans_SetContent.SetParent(settings.Trans_Info, false);
        settings.Trans_HelpSystem.SetParent(settings.Trans_Info, false);
        settings.Button_Left.transform.SetParent(settings.Trans_Point, false);
        settings.Button_Right.transform.SetParent(settings.Trans_Point, false);
        settings.Pool_Menu.Content.SetParent(settings.Trans_Menu, false);
        settings.Pool_Page.Content.SetParent(settings.Trans_Info, false);
        settings.Pool_Buttons.Content.SetParent(settings.Trans_SetContent, false);
        settings.Pool_HelpButton.Content.SetParent(settings.Trans_HelpButton, false);
        settings.Pool_Input.Content.SetParent(settings.Trans_InputSet, false);
        row.gameObject.SetActive(false);
        var option = row.OptionSwitch_Set;
        UnityEngine.Object.DestroyImmediate(option.Button_MoveBackward.gameObject);
        UnityEngine.Object.DestroyImmediate(option.Button_MoveForward.gameObject);
        (option.Button_MoveBackward, option.Button_MoveForward) = (row.Button_Left, row.Button_Right);
        row.Button_Left.transform.SetParent(option.transform, false);
        row.Button_Right.transform.SetParent(option.transform, false);
        row.Slider_Set.transform.SetParent(row.Trans_Slider, false);
        row.Text_SliderValue.transform.SetParent(row.Trans_Slider, false);
        row.gameObject.AddComponent<SliderToRow>();
        var teach = settings.Pool_HelpButton.Element.GetComponent<UIGameSetTeachElement>();
        teach.gameObject.SetActive(false);
        teach.gameObject.AddComponent<TeachClickToElement>();
    }

    // The battle's prefab data: each of the battle camera's two target groups holds an ally slot and an enemy slot; the
    // battle panel's next-phase button calls the panel (NextPhaseToPanel).
    static void BattlePrefabs()
    {
        var battleCamera = Resources.Load<GameObject>("GameModule/Common/Prefabs/BattleCamera").GetComponent<BattleCameraNodeData>();
        battleCamera.TargetGroup_LookAll.m_Targets = new Cinemachine.CinemachineTargetGroup.Target[2];
        battleCamera.TargetGroup_LookControl.m_Targets = new Cinemachine.CinemachineTargetGroup.Target[2];
        var battlePanel = Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UIBattlePanel>());
        if (battlePanel.GetComponent<NextPhaseToPanel>() == null) battlePanel.AddComponent<NextPhaseToPanel>();
    }

    // The clue panel's prefab data: the clue and task chain tabs hold their parts, each pool fills its part (the clue groups,
    // the task chains, a chain's steps), and the configuration asset holds a clue tip icon (blank: no art ships).
    static void CluePrefab()
    {
        var clue = Resources.Load<GameObject>(ResourceConfigAttribute.GetResouceKey<UICluePanel>()).GetComponent<UICluePanel>();
        foreach (var part in new Component[] { clue.Trans_Content, clue.Trans_Arrows }) part.transform.SetParent(clue.Trans_Clue, false);
        foreach (var part in new Component[] { clue.ScrollView_TaskChain, clue.Toggle_Filter, clue.Text_TaskTitle, clue.ScrollView_TaskDes })
            part.transform.SetParent(clue.Trans_TaskChain, false);
        clue.Pool_HorizontalPool.Content.SetParent(clue.Trans_Content, false);
        clue.Pool_Task.Content.SetParent(clue.ScrollView_TaskChain.transform, false);
        clue.Pool_TaskDes.Content.SetParent(clue.ScrollView_TaskDes.transform, false);
        var icons = Resources.Load<ConfigureFactory>("Config/ConfigureFactory").ClueTipIcons;
        if (icons.Count == 0) icons.Add(Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero));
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

// The settings row prefab's listener: Slider_Set's On Value Changed calls the row's UpdateSliderValue.
public class SliderToRow : MonoBehaviour
{
    void Awake()
    {
        var row = GetComponent<UIGameSetButtonElement>();
        row.Slider_Set.onValueChanged.AddListener(row.UpdateSliderValue);
    }
}

// The help entry prefab's listener: LimitedButton_Click's On Click calls the entry's OnButtonClick.
public class TeachClickToElement : MonoBehaviour
{
    void Awake()
    {
        var entry = GetComponent<UIGameSetTeachElement>();
        entry.LimitedButton_Click.onClick.AddListener(entry.OnButtonClick);
    }
}

// The battle panel prefab's listener: Button_NextPhase's On Click calls the panel's OnNextClick.
public class NextPhaseToPanel : MonoBehaviour
{
    void Awake()
    {
        var panel = GetComponent<UIBattlePanel>();
        panel.Button_NextPhase.onClick.AddListener(panel.OnNextClick);
    }
}

// The option row prefab's listeners: LimitedButton_Click's Select and Deselect call the row's OnSelected and OnDeselected.
public class SelectToOptionRow : MonoBehaviour, UnityEngine.EventSystems.ISelectHandler, UnityEngine.EventSystems.IDeselectHandler
{
    public void OnSelect(UnityEngine.EventSystems.BaseEventData eventData) => GetComponentInParent<UIOptionOperationElement>().OnSelected();
    public void OnDeselect(UnityEngine.EventSystems.BaseEventData eventData) => GetComponentInParent<UIOptionOperationElement>().OnDeselected();
}
