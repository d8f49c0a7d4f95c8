// Stand-in for Battlehub RTEditor (Battlehub.RTEditor.RuntimeEditor, WindowManager, editors map, importers): the editor shell; windows are instantiated from the prefabs registered for them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Battlehub.RTCommon;
using Battlehub.RTEditor.ViewModels;
using Battlehub.RTEditor.Views;
using Battlehub.RTHandles;
using Battlehub.RTSL.Interface;
using Battlehub.UIControls.DockPanels;
using Battlehub.UIControls.MenuControl;
using UnityEngine;
using UnityEngine.UI;

namespace Battlehub.RTEditor
{
    public interface IRuntimeEditor : IRTE
    {
        void CreateOrActivateWindow(string windowTypeName);
    }

    public enum FsImportObjectType { None, Texture, Audio, AudioClip, Prefab }

    /// <summary>The editor's main object. It registers itself (IRTE, IRuntimeEditor) and its window manager when it wakes.</summary>
    public class RuntimeEditor : MonoBehaviour, IRuntimeEditor
    {
        public static bool EnableExplore;

        public Button Button_VisualEditor;
        public Button Button_Test;
        public Button Button_SceneImport;
        public Button Button_Import;
        public Button Button_RoleModel;
        public Button Button_Build;
        public Button Button_ExtraAnim;
        public Button Button_Upload;
        public Button Button_Setting;
        public Button Button_Help;
        public Button Button_Exit;
        public Toggle Toggle_Play;
        public MainMenu Menu = new MainMenu();
        public Camera UICamera;

        public event Action StartRestLayout;
        public event RTEEvent PlaymodeStateChanged;
        public event RTEEvent<RuntimeWindow> ActiveWindowChanged;

        private bool m_isPlaying;

        public bool IsBusy { get; set; }
        public bool IsPlaying
        {
            get { return m_isPlaying; }
            set { if (m_isPlaying != value) { m_isPlaying = value; PlaymodeStateChanged?.Invoke(); } }
        }
        public IRuntimeSelection Selection { get; } = new RuntimeSelection();
        public RuntimeTools Tools { get; } = new RuntimeTools();
        public CameraLayerSettings CameraLayerSettings { get; } = new CameraLayerSettings();
        public RuntimeWindow ActiveWindow { get; private set; }

        /// <summary>Where the next file import reads from and what it makes.</summary>
        public string ImportPath { get; private set; }
        public FsImportObjectType ImportType { get; private set; }

        protected virtual void Awake()
        {
            IOC.Register<IRTE>(this);
            IOC.Register<IRuntimeEditor>(this);
            // The editor's UI is drawn on its own canvas.
            if (GetComponent<Canvas>() == null) gameObject.AddComponent<Canvas>();
            WindowManager wm = GetComponent<WindowManager>() ?? gameObject.AddComponent<WindowManager>();
            if (GetComponent<global::Battlehub.UIControls.Dialogs.DialogManager>() == null) gameObject.AddComponent<global::Battlehub.UIControls.Dialogs.DialogManager>();
            IOC.Register<IWindowManager>(wm);
            if (IOC.Resolve<IEditorsMap>() == null) IOC.Register<IEditorsMap>(new EditorsMap());
            if (IOC.Resolve<IResourcePreviewUtility>() == null) IOC.Register<IResourcePreviewUtility>(new ResourcePreviewUtility());
        }

        protected virtual void Start()
        {
            Menu.Build(transform);
        }

        protected virtual void OnDestroy()
        {
            IOC.Unregister<IRTE>(this);
            IOC.Unregister<IRuntimeEditor>(this);
            IOC.Unregister<IWindowManager>(GetComponent<WindowManager>());
        }

        public RuntimeWindow GetWindow(RuntimeWindowType type)
        {
            RuntimeWindow window = GetComponentsInChildren<RuntimeWindow>(true).FirstOrDefault(w => w.WindowType == type);
            if (window == null)
            {
                Transform t = GetComponent<WindowManager>()?.GetWindow(type.ToString());
                window = t != null ? t.GetComponent<RuntimeWindow>() ?? t.gameObject.AddComponent<RuntimeWindow>() : null;
                if (window != null) window.WindowType = type;
            }
            return window;
        }

        public void ActivateWindow(RuntimeWindow window)
        {
            if (ActiveWindow == window) return;
            RuntimeWindow deactivated = ActiveWindow;
            ActiveWindow = window;
            ActiveWindowChanged?.Invoke(deactivated);
        }

        public void ActivateWindow(RuntimeWindowType type) { ActivateWindow(GetWindow(type)); }

        public void CreateOrActivateWindow(string windowTypeName)
        {
            WindowManager wm = GetComponent<WindowManager>();
            if (wm != null && wm.GetWindow(windowTypeName) == null) wm.CreateWindow(windowTypeName);
            if (Enum.TryParse(windowTypeName, out RuntimeWindowType type)) ActivateWindow(GetWindow(type));
        }

        public void SetImportPathAndType(string path, FsImportObjectType type)
        {
            ImportPath = path;
            ImportType = type;
        }

    }

    /// <summary>The main menu: a MainMenuButton for each top-level menu of the [MenuCommand] paths of the [MenuDefinition] classes, and
    /// under it an object with a Button for each deeper part of a path; clicking an item's button runs its command. The creator is told
    /// about each menu button it builds.</summary>
    public class MainMenu
    {
        public event Action<MainMenuButton> OnCreatorCallBack;

        internal void Build(Transform root)
        {
            // Commands marked as validators are dropped here, so every menu item built by this
            // stub is always active and can always be clicked; Battlehub's main menu instead runs
            // the matching validate method to decide whether an item is enabled.
            var commands = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .Where(t => t.IsDefined(typeof(MenuDefinitionAttribute), false))
                .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .Select(m => (Method: m, Command: m.GetCustomAttribute<MenuCommandAttribute>()))
                .Where(c => c.Command != null && !c.Command.Validate)
                .OrderBy(c => c.Command.Priority);
            foreach (var (method, command) in commands)
            {
                Transform item = root;
                foreach (string part in command.Path.Split('/'))
                {
                    Transform next = item.Find(part);
                    if (next == null)
                    {
                        next = new GameObject(part).transform;
                        next.SetParent(item, false);
                        if (item != root) next.gameObject.AddComponent<Button>();
                        else
                        {
                            MainMenuButton menuButton = next.gameObject.AddComponent<MainMenuButton>();
                            menuButton.Text = part;
                            OnCreatorCallBack?.Invoke(menuButton);
                        }
                    }
                    item = next;
                }
                Button button = item.GetComponent<Button>();
                if (button != null) button.onClick.AddListener(() => method.Invoke(null, method.GetParameters().Select(p => p.DefaultValue).ToArray()));
            }
        }
    }

    public class LayouData
    {
        public float HierarchyWidth, GameAndSceneWidth, ProjectWidth, InspectorWidth;

        public LayouData(float hierarchyWidth, float gameAndSceneWidth, float projectWidth, float inspectorWidth)
        {
            HierarchyWidth = hierarchyWidth;
            GameAndSceneWidth = gameAndSceneWidth;
            ProjectWidth = projectWidth;
            InspectorWidth = inspectorWidth;
        }
    }

    public class Workspace
    {
        public Transform ToolsRoot;
        public LayouData LayoutData;
    }

    public interface IWindowManager
    {
        Workspace ActiveWorkspace { get; }
        void InitWorkspace();
        /// <summary>
        /// In this stub maxWindows is ignored, and CreateWindow never limits how many windows of
        /// one type exist; Battlehub's window manager keeps a maximum for each registered type and
        /// refuses to create a window beyond it.
        /// </summary>
        bool RegisterWindow(string typeName, string header, Sprite icon, GameObject prefab, bool isDialog, int maxWindows = 1);
        Transform CreateWindow(string windowTypeName, bool isFree = true, RegionSplitType splitType = RegionSplitType.None, float flexibleSize = 0.3f, Transform parentWindow = null);
        void CreateOrActivateWindow(string windowTypeName);
        Transform GetWindow(string windowTypeName);
        void DestroyDialogWindow();
    }

    /// <summary>Keeps the window prefabs by type name and the windows made from them (the last dialog on top), each with a close button.</summary>
    public class WindowManager : MonoBehaviour, IWindowManager
    {
        private class Registration { public string Header; public Sprite Icon; public GameObject Prefab; public bool IsDialog; }

        private readonly Dictionary<string, Registration> m_registered = new Dictionary<string, Registration>();
        private readonly List<KeyValuePair<string, Transform>> m_windows = new List<KeyValuePair<string, Transform>>();

        public Workspace ActiveWorkspace { get; private set; }

        /// <summary>Builds the default layout: the tools panel and the scene, hierarchy, project and inspector windows with their view models.</summary>
        public void InitWorkspace()
        {
            ActiveWorkspace = new Workspace { ToolsRoot = transform };
            Part("toolspanel").AddComponent<ToolsView>().gameObject.AddComponent<ToolsViewModel>();
            GameObject scene = Window("Scene", RuntimeWindowType.Scene);
            RuntimeSceneComponent sceneComponent = scene.AddComponent<RuntimeSceneComponent>();
            scene.AddComponent<RuntimeSceneInput>();
            scene.GetComponent<RuntimeWindow>().IOCContainer.Register<IRuntimeSceneComponent>(sceneComponent);
            // The hierarchy window's prefab carries the creator's module and room dropdowns and buttons.
            GameObject hierarchy = Instantiate(Resources.Load<HierarchyViewModel>("RTE/Hierarchy").gameObject, transform);
            hierarchy.name = "Hierarchy";
            hierarchy.AddComponent<RuntimeWindow>().WindowType = RuntimeWindowType.Hierarchy;
            hierarchy.AddComponent<HierarchyView>();
            Window("Project", RuntimeWindowType.Project).AddComponent<ProjectViewModel>();
            Window("Inspector", RuntimeWindowType.Inspector).AddComponent<InspectorViewModel>();
            Part("ContextMenu").AddComponent<ContextMenuView>();
        }

        private GameObject Part(string name)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(transform, false);
            return go;
        }

        private GameObject Window(string name, RuntimeWindowType type)
        {
            GameObject go = Part(name);
            go.AddComponent<RuntimeWindow>().WindowType = type;
            return go;
        }

        public bool RegisterWindow(string typeName, string header, Sprite icon, GameObject prefab, bool isDialog, int maxWindows = 1)
        {
            if (m_registered.ContainsKey(typeName)) return false;
            m_registered[typeName] = new Registration { Header = header, Icon = icon, Prefab = prefab, IsDialog = isDialog };
            return true;
        }

        /// <summary>
        /// This stub ignores isFree, splitType, flexibleSize and parentWindow and only parents the
        /// new window under the manager, while Battlehub's window manager uses them to place the
        /// window in its dock panel layout. An unregistered type name here still yields an empty
        /// object named after it, where Battlehub's logs that the window was not registered and
        /// returns null.
        /// </summary>
        public Transform CreateWindow(string windowTypeName, bool isFree = true, RegionSplitType splitType = RegionSplitType.None, float flexibleSize = 0.3f, Transform parentWindow = null)
        {
            GameObject go;
            if (m_registered.TryGetValue(windowTypeName, out Registration r) && r.Prefab != null)
            {
                go = Instantiate(r.Prefab, transform);
            }
            else
            {
                go = new GameObject(windowTypeName);
                go.transform.SetParent(transform, false);
            }
            go.name = windowTypeName;
            m_windows.Add(new KeyValuePair<string, Transform>(windowTypeName, go.transform));
            // The window's header holds its close button.
            GameObject close = new GameObject("Button_Close");
            close.transform.SetParent(go.transform, false);
            close.AddComponent<Button>().onClick.AddListener(() => Destroy(go));
            return go.transform;
        }

        public void CreateOrActivateWindow(string windowTypeName)
        {
            if (GetWindow(windowTypeName) == null) CreateWindow(windowTypeName);
        }

        public Transform GetWindow(string windowTypeName)
        {
            m_windows.RemoveAll(w => w.Value == null);
            return m_windows.LastOrDefault(w => w.Key == windowTypeName).Value;
        }

        public void DestroyDialogWindow()
        {
            m_windows.RemoveAll(w => w.Value == null);
            int i = m_windows.FindLastIndex(w => m_registered.TryGetValue(w.Key, out Registration r) && r.IsDialog);
            if (i < 0) return;
            Destroy(m_windows[i].Value.gameObject);
            m_windows.RemoveAt(i);
        }
    }

    /// <summary>Reads a file of the disk into the project.</summary>
    public abstract class ProjectFileImporterAsync
    {
        public abstract string FileExt { get; }
        public abstract string IconPath { get; }
        public virtual int Priority { get { return 0; } }
        public abstract Type TargetType { get; }
        public abstract Task ImportAsync(string filePath, string targetPath, IProjectAsync project, CancellationToken cancelToken, string extraPath);
    }

    public class FileImporterException : Exception
    {
        public FileImporterException(string message, Exception inner) : base(message, inner) { }
    }

}

namespace Battlehub.RTEditor.Models
{
    public static class ImporterModel
    {
        public static string CustomFileNamePrefix = string.Empty;
    }
}
