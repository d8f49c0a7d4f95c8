/*
 * Runs the runtime level editor as a singleton component. It starts the game's managers when no
 * launcher exists, builds the editor UI, opens the project folder and keeps a module dropdown and
 * a room dropdown in step with selections saved in PlayerPrefs. Install runs startup in a fixed
 * order (managers, editor prefab, tools panel, windows, event binding, project) and subscribes to
 * play-mode changes only at the end. Picking a module rebuilds the room list, and picking a room
 * creates a new scene and loads the saved room into it; _LoadingRoomKey lets only one room load at
 * a time. Entering play mode starts the module through the hall world with a test configuration,
 * and leaving it tears the game down and restores the remembered module and room.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Battlehub;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.ViewModels;
using Battlehub.RTEditor.Views;
using Battlehub.RTSL.Interface;
using Battlehub.UIControls.Binding;
using Battlehub.UIControls.Dialogs;
using Battlehub.UIControls.MenuControl;
using UnityEngine;
using UnityEngine.Events;
using Button = UnityEngine.UI.Button;
using Camera = UnityEngine.Camera;
using Stopwatch = System.Diagnostics.Stopwatch;

/// <summary>
/// Derives from a singleton base; the Initialize and Uninitialize overrides below do the setup and
/// teardown for the one instance.
/// </summary>
public class CreatorProjectManager : MonoSingleton<CreatorProjectManager>
{
    /// <summary>
    /// Set to External in Install. EnterRunningState uses it to look up the module config that is
    /// handed to the test run.
    /// </summary>
    public ECreatorMode CreatorMode;
    public RuntimeEditor Editor;
    /// <summary>
    /// Resolved from IOC only after the editor object has been active for a second. Uninitialize
    /// treats a non-null value as the sign that the editor got that far and must be destroyed.
    /// </summary>
    public IRTE EditorRTE;
    public DialogManager DialogMgr;

    public ToolsViewModel ToolsModel;
    /// <summary>
    /// True only while SaveRoomClickFunc runs a room's Save. KeyClickSave and KeyClickDelete both
    /// refuse to act while it is set.
    /// </summary>
    public bool IsSaveState = false;
    private KeyInputProvider _inputProvider;
    private MyCustomTypeEditor _curEditorRole;
    private MyCustomTypeEditor _curClickEditor;
    private MyCustomTypeEditor _curEditorExtraAnim;

    [ES3NonSerializable]
    public Stopwatch stopwatch = new Stopwatch();
    /// <summary>
    /// Order matters: index 0 is the localized no-module entry, index 1 is the battle-scene entry
    /// and module keys follow. OnModuleDropdownChanged reads meaning from these indexes.
    /// </summary>
    private List<string> _allModulesKey = new List<string>();

    /// <summary>
    /// Returns null when the hierarchy view model cannot be resolved, for example before the editor
    /// layout exists. FreshModuleChange stops early in that case.
    /// </summary>
    public TMPro.TMP_Dropdown ModuleDropdown
    {
        get
        {
            if (Hierarchy == null)
                return null;
            return Hierarchy.ModuleDropdown;
        }
    }

    /// <summary>
    /// PlayerPrefs key holding an int; any value above 0 means battle-scene mode. Because it is
    /// stored, the mode survives a restart of the editor.
    /// </summary>
    private string BattleSceneKey = "Editor_BattleScene";

    /// <summary>
    /// Options are rebuilt by FreshRoomChange or FreshBattleRoomChange each time the module or mode
    /// changes.
    /// </summary>
    public TMPro.TMP_Dropdown RoomDropdown
    {
        get { return Hierarchy.RoomDropdown; }
    }
    public Button Button_Module
    {
        get { return Hierarchy.Button_Module; }
    }
    public Button Button_Record
    {
        get { return Hierarchy.Button_Record; }
    }

    /// <summary>
    /// Index 0 is the localized no-room entry and room data keys follow. It is cleared and refilled
    /// on every module or battle-scene refresh.
    /// </summary>
    private List<string> _allRoomKey = new List<string>();

    //Contex
    public Battlehub.RTEditor.ViewModels.SelectObjectViewModel SelectObjectModel;
    private ToolsView _toolsView;
    /// <summary>
    /// Found by name in Install and hidden straight away. It is shown only while a play session
    /// runs, and hidden again by QuitGameWorld.
    /// </summary>
    [HideInInspector]
    public GameObject TestTool;

    //Preivew
    [HideInInspector]
    public UnityAction<bool, ProjectItem> PreviewCallBack;

    //事件
    [HideInInspector]
    public UnityEvent KeySaveCallBack;
    /// <summary>
    /// Created with no listeners in Install. KeyClickDelete invokes whatever listeners are attached
    /// at the time.
    /// </summary>
    [HideInInspector]
    public UnityEvent KeyDeleteCallBack;

    //状态
    public ERuntimeState RuntimeState = ERuntimeState.None;

    /// <summary>
    /// ContextMenu and AuxImpl only hold handlers. BindEvent subscribes their methods to view-model
    /// events and toolbar buttons, and UnBindEvent or Uninitialize remove them.
    /// </summary>
    public CreatorContextMenu ContextMenu = new CreatorContextMenu();
    public CreatorAuxImpl AuxImpl = new CreatorAuxImpl();

    /// <summary>
    /// Destroyed in Uninitialize if it is still set.
    /// </summary>
    public GameObject HierarchyCopyData;

    #region 地图定位

    public UIMapEditorViewPanel MapEditorPanel;

    #endregion

    /// <summary>
    /// 当前场景模板名称
    /// </summary>
    public string CurTemplateName;

    /// <summary>
    /// 当前预览场景
    /// </summary>
    public GameObject TemplateObj;

    /// <summary>
    /// 当前场景模板配置
    /// </summary>
    public RTESceneTemplateConfig SceneTemplateConfig;

    public bool IsStart = false;

    /// <summary>
    /// OpenProjectSetWindow polls this every frame and returns once it is false. ActiveProjectView
    /// and ActiveVisualView both write it.
    /// </summary>
    private bool _projectSetViewOpen;
    /// <summary>
    /// 行为
    /// </summary>
    public UnityAction ProjectSetAction;

    #region 缓存记录

    /// <summary>
    /// 当前加载中的房间
    /// </summary>
    private string _LoadingRoomKey;

    /// <summary>
    /// Holds the Time.time of the latest play-mode change. OnPlaymodeStateChanged compares against
    /// it to drop calls that a newer change has superseded.
    /// </summary>
    private float _playModeKey = 0;
    /// <summary>
    /// Editor_ModuleKey and Editor_RoomKey capture the selection when play mode starts.
    /// BackPlayerPrefsRoom restores them after the run ends.
    /// </summary>
    private string Editor_ModuleKey;
    private string Editor_RoomKey;

    #endregion

    /// <summary>
    /// None is idle, Run is entering play and Exit is leaving play. The running methods reset the
    /// value to None when they finish.
    /// </summary>
    public enum ERuntimeState
    {
        None = 0,
        Run = 1,
        Exit = 2,
    }

    #region property

    /// <summary>
    /// The component is added lazily on first read. Update reads it every frame, so it is created
    /// on the component's first update.
    /// </summary>
    public KeyInputProvider InputProvider
    {
        get
        {
            if (_inputProvider == null)
            {
                _inputProvider = gameObject.AddComponent<KeyInputProvider>();
            }
            return _inputProvider;
        }
    }

    //Model
    public IProjectFolderViewModel ResFoler => IOC.Resolve<IProjectFolderViewModel>();
    /// <summary>
    /// These properties resolve through IOC on every read and cache nothing. After a layout rebuild
    /// they return the new view models, which OnLaoutChanged relies on when it rebinds.
    /// </summary>
    public IProjectTreeModel ResProject => IOC.Resolve<IProjectTreeModel>();
    public HierarchyViewModel Hierarchy => IOC.Resolve<HierarchyViewModel>();
    public Battlehub.RTEditor.ViewModels.ProjectViewModel ProjectModel => IOC.Resolve<Battlehub.RTEditor.ViewModels.ProjectViewModel>();

    public MyCustomTypeEditor CurEditorRole
    {
        get { return _curEditorRole; }
        set { _curEditorRole = value; }
    }

    public MyCustomTypeEditor CurClickEditor
    {
        get { return _curClickEditor; }
        set { _curClickEditor = value; }
    }

    public MyCustomTypeEditor CurEditorExtraAnim
    {
        get { return _curEditorExtraAnim; }
        set { _curEditorExtraAnim = value; }
    }

    #endregion
    /// <summary>
    /// async void, so the singleton base does not wait. OnLaoutChanged is registered only after
    /// Install completes, so layout callbacks during startup do not rebind half-built events.
    /// </summary>
    protected override async void Initialize()
    {
        await Install();
        IOC.RegisterCallBack += OnLaoutChanged;
    }

    /// <summary>
    /// Teardown runs roughly in reverse of Install: the state is reset and view-model handlers are
    /// removed before the editor object is destroyed.
    /// </summary>
    protected override void Uninitialize()
    {
        RuntimeState = ERuntimeState.None;
        UnBindEvent();
        // The editor is deactivated and unsubscribed before DestroyImmediate, so no play-mode
        // callback reaches this component while the object is going away.
        if (null != EditorRTE)
        {
            Editor.gameObject.SetActive(false);
            EditorRTE.PlaymodeStateChanged -= OnPlaymodeStateChanged;
            DestroyImmediate(Editor.gameObject);
        }
        IOC.RegisterCallBack -= OnLaoutChanged;

        // Editor can be set even when EditorRTE is not, for example if Install stopped before
        // resolving IRTE, so its menu and layout handlers are removed separately.
        if (Editor != null)
        {
            Editor.Menu.OnCreatorCallBack -= AuxImpl.MenuIconSwitch;
            Editor.StartRestLayout -= OnRestDefaultLayou;
        }

        if (null != KeySaveCallBack)
        {
            KeySaveCallBack.RemoveAllListeners();
        }
        if (null != KeyDeleteCallBack)
        {
            KeyDeleteCallBack.RemoveAllListeners();
        }
        if (HierarchyCopyData != null)
        {
            DestroyImmediate(HierarchyCopyData);
        }

        //移除预览
        CreatorHelper.UnInstallPreviewMapRoomInfo();
        // The context-menu buffers are cleared so they hold no references to property editors or
        // data from the closed session.
        m_editorUI = null;
        m_cachType = null;
        m_cachData = null;
        m_copyData = null;
        m_copyType = null;
        if (null != TestTool)
        {
            Destroy(TestTool);
        }

        _LoadingRoomKey = "";
    }

    /// <summary>
    /// The awaits make each step wait for the previous one. The tools panel lookup needs the
    /// workspace built a frame earlier, BindEvent needs the Editor buttons and view models, and the
    /// project opens only after binding so the dropdowns receive its modules.
    /// </summary>
    public async Task Install()
    {
        CreatorMode = ECreatorMode.External;
        KeySaveCallBack = new UnityEvent();
        KeySaveCallBack.AddListener(SaveRoomClickFunc);
        KeyDeleteCallBack = new UnityEvent();
        stopwatch.Start();

        //首次进入编辑器设置默认缩放
        if (!PlayerPrefs.HasKey("FIRSTENTERRTE"))
        {
            PlayerPrefs.SetString("FIRSTENTERRTE", "True");
            PlayerPrefs.SetFloat("Battlehub.RTEditor.Settings.UIScale", 1.5f);
        }

        // A Launcher instance means the game managers already exist, so only sound is stopped.
        // Otherwise InstallMgr creates them from scratch.
        if (MonoSingleton<Launcher>.HasInstance)
        {
            PrefabSingleton<AudioManager>.Instance.StopAllSound(true);
        }
        else
        {
            await InstallMgr();
        }

        ResourceLibraryHelper.FreshResourceLibrary(true);
        await Test("FreshResourceLibrary");

        //创建编辑器
        Editor = GameHelper.Alloc<RuntimeEditor>("RTE/RuntimeEditor");
        GameHelper.RestTransform(Editor.transform, transform);
        Battlehub.RTEditor.WindowManager windowManager = Editor.GetComponent<Battlehub.RTEditor.WindowManager>();
        RTELayoutConfig.LayoutWidthData widthData = RTELayoutConfig.Instance.WidthData;
        // Builds the column widths (hierarchy, game and scene, project, inspector) from the layout
        // config. They are assigned only after InitWorkspace has created ActiveWorkspace.
        LayouData layoutData = new LayouData(widthData.HierarchyWidth, widthData.GameAndSceneWidth, widthData.ProjectWidth, widthData.InspectorWidth);
        windowManager.InitWorkspace();
        windowManager.ActiveWorkspace.LayoutData = layoutData;
        if (Editor != null)
        {
            Editor.Menu.OnCreatorCallBack += AuxImpl.MenuIconSwitch;
        }
        Editor.gameObject.SetActive(true);
        // Waits one frame after activation so the workspace builds its tools root before the Find
        // for "toolspanel" below.
        await new WaitForEndOfFrame();

        Transform toolsPanel = windowManager.ActiveWorkspace.ToolsRoot.Find("toolspanel");
        _toolsView = toolsPanel.GetComponent<ToolsView>();
        ToolsModel = toolsPanel.GetComponent<ToolsViewModel>();
        TestTool = GameObject.Find("TestDataView");
        _ActiveTestTool(false);
        RegisterWindows();
        DialogMgr = Editor.GetComponent<DialogManager>();
        Editor.StartRestLayout += OnRestDefaultLayou;
        DontDestroyOnLoad(gameObject);
        // A fixed one-second wait before IRTE is resolved from IOC.
        await new WaitForSeconds(1f);

        EditorRTE = IOC.Resolve<IRTE>();
        await Test("RuntimeEditor");
        await BindEvent();
        await new WaitForEndOfFrame();

        //打开项目
        if (CreatorHelper.IsNeedCreateProject)
        {
            await OpenProjectSetWindow();
        }
        await OpenProject(CreatorHelper.ProjectDirectory, false);
        await Test("LoadProject");

        // Subscribed last, so play-mode changes before the project is open never trigger
        // EnterRunningState.
        EditorRTE.PlaymodeStateChanged += OnPlaymodeStateChanged;
    }

    /// <summary>
    /// Creates the game managers in dependency order, mostly each in its own try block, so a
    /// failure is logged and the remaining managers still start. A temporary camera exists for the
    /// duration and is destroyed at the end.
    /// </summary>
    public async Task InstallMgr()
    {
        //临时创建一个主摄像头
        //预先准备Box2D
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AutoAddCameraStack>();
        gameObject.AddComponent<Pathfinding.RVO.RVOSimulator>();

        try
        {
            //预先准备RTE
            GameHelper.RestTransform(GameHelper.Alloc<GameObject>("RTE/RTSL").transform, transform);
            IOC.Resolve<IProjectAsync>();
        }
        catch (Exception e)
        {
            Debug.Log("编辑器加载管理器创建失败");
            Debug.LogError(e);
        }
        await Test("编辑器");

        //预先准备ES3Mgr
        GameObject es3Mgr = new GameObject("ES3Mgr");
        es3Mgr.transform.SetParent(transform);
        es3Mgr.AddComponent<ES3ReferenceMgr>();

        try
        {
            //预先创建资源信息
            Singleton<ResourceLibraryManager>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

        await Test("ResourceLibraryManager");

        try
        {
            //预先创建键盘输入管理器
            MonoSingleton<KeyboardEventManager>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("KeyboardEventManager");

        try
        {
            //预先创建游戏对象缓存管理器
            Singleton<GamePoolManager>.CreateInstance();
            // The pool managers and UIRoot come before the UI panels, and AddOutBoundAdaptate is
            // called on the UIRoot instance that was just created.
            await PrefabSingleton<PoolResManager>.CreateInstance();
            //预先创建UIRoot
            await PrefabSingleton<UIRoot>.CreateInstance();
            PrefabSingleton<UIRoot>.Instance.AddOutBoundAdaptate();

            //预先创建UI基础窗口
            await PrefabSingleton<UIMsgConfirmPanel>.CreateInstance();
            await PrefabSingleton<UIBottomTipPanel>.CreateInstance();

            //添加输入监听
            if (GetComponent<RoleInputControl>() == null)
                gameObject.AddComponent<RoleInputControl>();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("UIRoot");

        try
        {
            //创建国际化管理器
            Singleton<LocalizationHandler>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("LocalizationHandler");

        try
        {
            //预先创建声音管理器
            await PrefabSingleton<AudioManager>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("AudioManager");

        try
        {
            //预先创建存档管理器
            Singleton<SaveManager>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("存档管理器");

        try
        {
            //预先创建全局输入管理器
            MonoSingleton<InputListenerManager>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("InputListenerManager");

        try
        {
            //创建语音管理器
            Singleton<VoiceManager>.CreateInstance();
            // The voice manager is installed straight after creation inside the same try, so a
            // creation failure also skips Install.
            Singleton<VoiceManager>.Instance.Install();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("VoiceManager");

        //创建资源管理器
        try
        {
            Singleton<ResManager>.CreateInstance();
            await Singleton<ResManager>.Instance.Install();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("ResManager");

        //预先创建主界面
        Singleton<HallWorld>.CreateInstance();


        //创建UGC管理器
        try
        {
            // The UGC manager, extra resource references and extra localization share one try, so
            // a failure in any of them skips the rest of the block.
            MonoSingleton<UGCManager>.CreateInstance();
            await MonoSingleton<UGCManager>.Instance.Install();
            await Singleton<ResourceLibraryManager>.Instance.LoadAllExtraReference();
            await Singleton<LocalizationHandler>.Instance.LoadExtraExcel();
        }
        catch (Exception e)
        {
            Debug.Log("UGCManager管理器创建出错");
            Debug.LogError(e);
        }
        //创建模块管理器
        try
        {
            Singleton<ModuleManager>.CreateInstance();
            await Singleton<ModuleManager>.Instance.Install();
        }
        catch (Exception e)
        {
            Debug.Log("模组管理器创建出错");
            Debug.LogError(e);
        }
        await Test("模组管理器创建");

        try
        {
            //初始化加载常驻的弹窗
            await PrefabSingleton<UILoadingPanel>.CreateInstance();
            //预先创建一批UI
            await UIHelper.LoadAllUI();
            //创建ui操作项目呈现器
            Singleton<OptionOperationPresenter>.CreateInstance();
            Singleton<AvgRecordPresenter>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        await Test("UIHelper");

        try
        {
            //最后显示主界面
            await Singleton<HallWorld>.Instance.Init(false);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        await Test("HallWorld");

        WorkshopHelper.EndLoadConfigData();
        BattleConfig.Reload();

        //关掉临时Camera
        DestroyImmediate(camera);
    }

    private void Update()
    {
        // Polled every frame. Save and delete checks run independently, so both can fire in the
        // same frame.
        if (InputProvider.IsInputSave)
        {
            KeyClickSave();
        }

        if (InputProvider.IsDelete)
        {
            KeyClickDelete();
        }
    }

    public async Task SetUpProjectDirectory(string path)
    {
        // A slash is appended before the path is stored and set as the storage root; for example
        // "D:/Work" becomes "D:/Work/".
        string p = path + "/";
        CreatorHelper.ProjectDirectory = p;

        await IOC.Resolve<IStorageAsync<long>>().SetRootPathAsync(p);
    }

    public async void CreateNewProject(string path)
    {
        // Creates the project named "Project_Depersonal" under the new root. OpenProject is then
        // called with isCreate true so the same-path shortcut is skipped.
        IProjectAsync projectAsync = IOC.Resolve<IProjectAsync>();
        await SetUpProjectDirectory(path);
        await projectAsync.Safe.CreateProjectAsync("Project_Depersonal");
        await OpenProject(path, true);
    }

    public async Task OpenProject(string path, bool isCreate = false)
    {
        // Segments equal to the project name are removed first, so a path given to the project
        // folder itself is reduced to its parent before the slash is added.
        path = _CreatePath(path);
        if (!path.EndsWith("/"))
            path += "/";
        // RTE resource data is installed on every call, before the project checks.
        await Singleton<ResManager>.Instance.Data.Install(EResLoadType.RTE);

        IProject project = IOC.Resolve<IProject>();
        IStorageAsync<long> storage = IOC.Resolve<IStorageAsync<long>>();

        string currentPath = await storage.GetRootPathAsync();
        // When the same root is already open with project info and nothing is being created, only
        // the module list is refreshed.
        if (true != isCreate && null != project && null != project.ProjectInfo && path == currentPath)
        {
            await FreshModuleChange();
            return;
        }

        string testPath = path;
        // The project folder is expected under the root; for example, with root "D:/Work/" the
        // checked folder is "D:/Work/" plus the project name.
        if (false == path.Contains(CreatorHelper.ProjectName))
        {
            testPath = path + CreatorHelper.ProjectName;
        }

        // A missing project folder opens the settings window and waits for it to close instead of
        // opening anything.
        if (!Directory.Exists(testPath))
        {
            await OpenProjectSetWindow();
            await FreshModuleChange();
            return;
        }

        ProjectSetAction?.Invoke();
        ProjectSetAction = null;

        await storage.SetRootPathAsync(path);

        // ProjectDirectory is updated only when the open call returns a non-null result. The
        // module list is refreshed either way.
        if (null != await ((IProjectAsyncSafe)IOC.Resolve<IProjectAsync>()).OpenProjectAsync(CreatorHelper.ProjectName, OpenProjectFlags.Default))
        {
            CreatorHelper.ProjectDirectory = path;
        }
        await FreshModuleChange();
    }

    /// <summary>
    /// Splits on backslashes only and drops every segment equal to ProjectName. With ProjectName
    /// "Proj", "D:\Work\Proj" splits into ["D:","Work","Proj"]: "D:\" and "Work\" are kept and
    /// "Proj" is skipped, giving "D:\Work\". A path with no backslash is returned unchanged.
    /// </summary>
    private string _CreatePath(string path)
    {
        string str = path;
        if (!string.IsNullOrEmpty(str))
        {
            var txts = str.Split('\\');
            if (txts.Length > 1)
            {
                str = "";
                for (int i = 0; i < txts.Length; i++)
                {
                    string txt = txts[i];
                    if (txt == CreatorHelper.ProjectName)
                        continue;
                    str += txt;
                    if (i != txts.Length - 1)
                        str += "\\";
                }
            }
        }

        return str;
    }

    public void ActiveProjectView(bool active)
    {
        // Set true while the project settings view is open, which keeps OpenProjectSetWindow
        // looping.
        _projectSetViewOpen = active;
    }

    public void ActiveVisualView(bool active)
    {
        // Writes the same flag as ActiveProjectView, so either view closing releases
        // OpenProjectSetWindow.
        _projectSetViewOpen = active;
    }

    public async Task OpenProjectSetWindow()
    {
        // Waits one frame after creating the window, so the view can set the flag. If the flag is
        // never set true, the loop exits straight away.
        IOC.Resolve<IWindowManager>().CreateWindow("ProjectSettingEditor");
        await new WaitForEndOfFrame();
        while (_projectSetViewOpen)
        {
            await new WaitForEndOfFrame();
        }
    }

    #region Bind Event

    /// <summary>
    /// Button handlers are cleared before they are added, so repeated calls do not stack them. The
    /// view-model += subscriptions are not cleared here, so UnBindEvent must run before calling
    /// this again, as OnLaoutChanged does.
    /// </summary>
    public async Task BindEvent()
    {
        if (null != ResProject)
        {
            ResProject.ContextMenuOpened += ContextMenu.OnShowProjectTreeMenu;
        }
        if (null != ResFoler)
        {
            ResFoler.ContextMenuOpened += ContextMenu.OnShowProjectFolderContextMenu;
        }
        if (null != Hierarchy)
        {
            Hierarchy.ContextMenuOpened += ContextMenu.OnShowHierarchyContextMenu;
            Hierarchy.OnObjectAdded += AuxImpl.OnObjectAdded;
            Hierarchy.HierarchicalDataChanged += OnHierarchicalSelectChange;
        }
        if (null != ProjectModel)
        {
            ProjectModel.SelectionChanged += AuxImpl.OnProjectItemSelectionChanged;
        }

        //主界面事件按钮
        Editor.Button_VisualEditor.onClick.RemoveAllListeners();
        Editor.Button_VisualEditor.onClick.AddListener(delegate () { AuxImpl.OnVisualEditorButtonClick(); });
        Editor.Button_Test.onClick.RemoveAllListeners();
        Editor.Button_Test.onClick.AddListener(delegate () { AuxImpl.RunTestEditorModule(); });
        Editor.Button_SceneImport.onClick.RemoveAllListeners();
        Editor.Button_SceneImport.onClick.AddListener(delegate () { AuxImpl.OnSceneImportClick(); });
        Editor.Button_Import.onClick.RemoveAllListeners();
        Editor.Button_Import.onClick.AddListener(delegate () { AuxImpl.OnAssetImportClick(); });
        Editor.Button_RoleModel.onClick.RemoveAllListeners();
        Editor.Button_RoleModel.onClick.AddListener(delegate () { AuxImpl.OnRoleModelClick(); });
        Editor.Button_Build.onClick.RemoveAllListeners();
        Editor.Button_Build.onClick.AddListener(delegate () { AuxImpl.OnModuleBuildClick(); });
        Editor.Button_ExtraAnim.onClick.RemoveAllListeners();
        Editor.Button_ExtraAnim.onClick.AddListener(delegate () { AuxImpl.OnExtraAnimClick(); });
      
        //模式按钮
        Editor.Toggle_Play.onValueChanged.RemoveAllListeners();
        Editor.Toggle_Play.onValueChanged.AddListener((bool o) => { AuxImpl.OnPlayToggleChanged(o); });

        //基础栏按钮
        Editor.Button_Upload.onClick.RemoveAllListeners();
        Editor.Button_Upload.onClick.AddListener(delegate () { AuxImpl.OnUploadClick(); });
        Editor.Button_Setting.onClick.RemoveAllListeners();
        Editor.Button_Setting.onClick.AddListener(delegate () { AuxImpl.OnSettingClick(); });
        Editor.Button_Help.onClick.RemoveAllListeners();
        Editor.Button_Help.onClick.AddListener(delegate () { AuxImpl.OnHelpClick(); });
        Editor.Button_Exit.onClick.RemoveAllListeners();
        Editor.Button_Exit.onClick.AddListener(delegate () { AuxImpl.OnExitClick(); });

        // The module and record buttons do nothing in battle-scene mode; IsSetBattleScene is
        // checked on each click, not at bind time.
        if (Hierarchy != null)
        {
            Button_Module.onClick.RemoveAllListeners();
            Button_Module.onClick.AddListener(delegate ()
            {
                if (IsSetBattleScene())
                    return;
                AuxImpl.Open_Module();
            });

            Button_Record.onClick.RemoveAllListeners();
            Button_Record.onClick.AddListener(delegate ()
                {
                    if (IsSetBattleScene())
                        return;
                    AuxImpl.Open_ModuleRecord();
                }
            );

            // The dropdown listeners are rebuilt here too, which gives each one a fresh re-entry
            // flag.
            await ResgisterModuleDropdown();
        }
    }

    /// <summary>
    /// 关闭绑定事件
    /// </summary>
    public void UnBindEvent()
    {
        // Only view-model subscriptions are removed. Toolbar button listeners stay until BindEvent
        // replaces them with RemoveAllListeners.
        if (null != ResProject)
        {
            ResProject.ContextMenuOpened -= ContextMenu.OnShowProjectTreeMenu;
        }
        if (null != ResFoler)
        {
            ResFoler.ContextMenuOpened -= ContextMenu.OnShowProjectFolderContextMenu;
        }
        if (null != Hierarchy)
        {
            Hierarchy.ContextMenuOpened -= ContextMenu.OnShowHierarchyContextMenu;
            Hierarchy.OnObjectAdded -= AuxImpl.OnObjectAdded;
            Hierarchy.HierarchicalDataChanged -= OnHierarchicalSelectChange;
        }
        if (null != ProjectModel)
        {
            ProjectModel.SelectionChanged -= AuxImpl.OnProjectItemSelectionChanged;
        }
    }

    public async void OnLaoutChanged()
    {
        // Waits a frame so IOC returns the view models of the new layout, then removes the
        // handlers and binds them again.
        await new WaitForEndOfFrame();
        UnBindEvent();
        await BindEvent();
    }

    #endregion

    #region Window

    public void RegisterWindows()
    {
        // Registers the editor's custom windows. It runs in Install before any of them can be
        // opened, including the project settings window used by OpenProjectSetWindow.
        Creator.ModuleInfoView.Resgister();
        Creator.ConfigEditorView.Resgister();
        Creator.VisualEditorView.Resgister();
        Creator.ProjectSettingEditorView.Resgister();
        SceneImportEditorView.Resgister();
        RoleModelEditorView.Resgister();
        ExtraAnimEditorView.Resgister();
    }

    /// <summary>
    /// 加载耗时统计
    /// </summary>
    /// <param name="log"></param>
    /// <returns></returns>
    public async Task Test(string log)
    {
        // Stops the watch, logs the seconds since the last restart with the label, then resets and
        // restarts it. For example, 0.8 s after the previous checkpoint the log shows 0.8 for this
        // label.
        stopwatch.Stop();
        Debug.Log($"加载:" + log + ",时间：" + stopwatch.Elapsed.TotalSeconds.ToString());
        stopwatch.Reset();
        stopwatch.Start();
    }

    #endregion

    #region Package Config
    /// <summary>
    /// 刷新模组列表
    /// </summary>
    /// <returns></returns>
    public async Task FreshModuleChange()
    {
        // Package data is refreshed first, so the external module list below includes newly added
        // modules.
        Singleton<ModuleManager>.Instance.FreshRTEPackageData();

        var mods = MODHelper.GetModuleByMode(ECreatorMode.External);
        _allModulesKey.Clear();
        _allModulesKey.Add(Singleton<LocalizationHandler>.Instance.GetValue("无模组选择"));
        _allModulesKey.Add("战斗场景");
        // With external modules "A" and "B" the list is [no-module text, "战斗场景", "A", "B"], so
        // dropdown index 1 always means the battle scene.
        _allModulesKey.AddRange(mods.Select(o => o.ModuleKey));

        // The dropdown is filled before the null check because _FreshDropValue already ignores a
        // null dropdown.
        _FreshDropValue(ModuleDropdown, _allModulesKey);
        if(ModuleDropdown == null)
        {
            return;
        }
        try
        {
            // The stored key is checked against the option texts. A key found there is kept,
            // including the battle-scene text.
            string moduleKey = PlayerPrefs.GetString("Editor_ModuleKey", "");
            // A stored module key that no longer exists is replaced by an empty key, so no module
            // is selected and the dropdown falls back to index 0.
            if (!string.IsNullOrEmpty(moduleKey) && _allModulesKey.FindAll(o => o == moduleKey).Count == 0)
                moduleKey = "";

            // In battle-scene mode the stored key is kept and battle rooms are loaded. Otherwise
            // SetModuleKey runs with isStart true, which skips the test-config reset.
            if (IsSetBattleScene())
            {
                await SetBattleSceneModuleKey(moduleKey);
            }
            else
            {
                await SetModuleKey(moduleKey, true);
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// Replaces every option with one option per key, in list order. The current value index is not
    /// adjusted here; _SetDropValue does that afterwards.
    /// </summary>
    private void _FreshDropValue(TMPro.TMP_Dropdown dropDown, List<string> keys)
    {
        if(dropDown == null)
        {
            return;
        }
        dropDown.ClearOptions();
        dropDown.AddOptions(keys.Select(o =>
        {
            return new TMPro.TMP_Dropdown.OptionData()
            {
                text = o
            };
        }).ToList());
    }

    private void _SetDropValue(TMPro.TMP_Dropdown dropDown, string key)
    {
        // The first option whose text matches exactly wins, and index 0 is the fallback.
        // SetValueWithoutNotify keeps onValueChanged from firing and loading again.
        var find = dropDown.options.Find(o => o.text == key);
        if (find != null)
        {
            dropDown.SetValueWithoutNotify(dropDown.options.IndexOf(find));
            return;
        }
        dropDown.SetValueWithoutNotify(0);
    }

    public async Task ResgisterModuleDropdown()
    {
        // Each listener captures its own flag, so a change made while the previous handler is
        // still awaiting is ignored rather than run twice.
        bool isActionModule = false;
        ModuleDropdown.onValueChanged.RemoveAllListeners();
        ModuleDropdown.onValueChanged.AddListener(async (int r) =>
        {
            if (!isActionModule)
            {
                isActionModule = true;
                await OnModuleDropdownChanged(r);
                isActionModule = false;
            }
        });

        bool isAction = false;
        RoomDropdown.onValueChanged.RemoveAllListeners();
        RoomDropdown.onValueChanged.AddListener(async (int r) =>
        {
            if (!isAction)
            {
                isAction = true;
                await OnRoomDropdownChanged(r);
                isAction = false;
            }
        });
    }

    public async Task OnModuleDropdownChanged(int index)
    {
        // Switching is refused during play mode, and the dropdown keeps the index the user just
        // chose.
        if (EditorRTE.IsPlaying)
        {
            Debug.LogError($"正在运行,无法切换模组");
            return;
        }

        string key = "";
        // Index 0 maps to an empty key. Index 1 gives the battle-scene option text, which is then
        // passed as the module key to SetBattleSceneModuleKey.
        if (index != 0)
        {
            key = ModuleDropdown.options[index].text;
        }

        // Picking the module that is already current does nothing, so the room and template state
        // stay as they are.
        if (key == CreatorHelper.ModuleEditorInfo.ModuleKey)
            return;

        CurTemplateName = string.Empty;
        // The stored room is cleared before switching, so FreshRoomChange reselects nothing and
        // the previous module's room is not loaded into the new module.
        SetCurRoomKey(string.Empty);
        if(index == 1)
        {
            GameHelper.MyDebug("切换到战斗场景");
            await SetBattleSceneModuleKey(key);
        }
        else
        {
            await SetModuleKey(key);
        }
    }

    public async Task SetModuleKey(string key, bool isStart = false)
    {
        // Returns early only when the dropdown already shows the key and the editor info holds it,
        // so a refresh of the same module is skipped.
        if (ModuleDropdown.options.Count > 0 && ModuleDropdown.options[ModuleDropdown.value].text == key
            && CreatorHelper.ModuleEditorInfo.ModuleKey == key)
        {
            return;
        }

        // isStart is true only from FreshModuleChange, so the test config is reset on user
        // switches but not on startup or a project refresh.
        if (false == isStart)
        {
            //每次改变模组，测试数据一并提出来
            ResetTestConfig();
        }

        ClearTemplateInfo();

        // Choosing an ordinary module always leaves battle-scene mode.
        SetBattleSceneState(false);

        //保存当前模组
        PlayerPrefs.SetString("Editor_ModuleKey", key);

        //应用编辑器当前模组设置
        CreatorHelper.ModuleEditorInfo.ModuleKey = key;
        CreatorHelper.ModuleEditorInfo.ManualFresh();

        // For an empty key the module data may be null; FreshRoomChange then leaves only the
        // no-room entry.
        await FreshRoomChange(MODHelper.GetModuleDataByMode(key, ECreatorMode.External));


        // The option list is rebuilt when the key is missing from it, and the matching option is
        // then selected silently.
        if(!_allModulesKey.Contains(key))
            _FreshDropValue(ModuleDropdown, _allModulesKey);
        _SetDropValue(ModuleDropdown, key);
    }

    public bool IsSetBattleScene()
    {
        // Any stored value above 0 counts as battle-scene mode; a missing key reads as 0.
        int inte = PlayerPrefs.GetInt(BattleSceneKey, 0);
        if (inte > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void SetBattleSceneState(bool isSet)
    {
        if (isSet)
        {
            PlayerPrefs.SetInt(BattleSceneKey, 1);
        }
        else
        {
            PlayerPrefs.SetInt(BattleSceneKey, 0);
        }
    }

    public async Task SetBattleSceneModuleKey(string moduleKey)
    {
        // Unlike SetModuleKey there is no same-key check, no test-config reset and no ManualFresh.
        // The rooms come from the battle-scene keys instead of the module's stages.
        PlayerPrefs.SetString("Editor_ModuleKey", moduleKey);

        SetBattleSceneState(true);

        CreatorHelper.ModuleEditorInfo.ModuleKey = moduleKey;
        await FreshBattleRoomChange();
        if (!_allModulesKey.Contains(moduleKey))
            _FreshDropValue(ModuleDropdown, _allModulesKey);
        _SetDropValue(ModuleDropdown, moduleKey);
    }

    public async Task FreshBattleRoomChange()
    {
        // The list is cleared and the no-room entry added before the try block. The empty catch
        // means a failure leaves the dropdown with whatever options it had before.
        _allRoomKey.Clear();
        _allRoomKey.Add(Singleton<LocalizationHandler>.Instance.GetValue("无房间选择"));
        try
        {
            _allRoomKey.AddRange(MODHelper.GetBattleSceneKeys());

            _FreshDropValue(RoomDropdown, _allRoomKey);
            var key = PlayerPrefs.GetString("Editor_RoomKey", "");
            await SetRoomKey(key);
        }
        catch { }
    }

    public async Task FreshRoomChange(ModuleConfig module)
    {
        // Rooms are gathered stage by stage in order. A module with stages [R1, R2] and [R3] gives
        // [no-room, R1, R2, R3].
        _allRoomKey.Clear();
        _allRoomKey.Add(Singleton<LocalizationHandler>.Instance.GetValue("无房间选择"));
        try
        {
            if (null != module)
            {
                module.Stages.ForEach(o => {
                    o.Rooms.ForEach(r => {
                            _allRoomKey.Add(r.DataKey);
                        }
                    );
                });
            }
            ClearTemplateInfo();

            _FreshDropValue(RoomDropdown, _allRoomKey);
            // The stored room key is passed on as it is. After a dropdown module switch it is
            // empty, so SetRoomKey only clears the selection.
            var key = PlayerPrefs.GetString("Editor_RoomKey", "");
            await SetRoomKey(key);
        }
        catch { }
    }

    public async Task OnRoomDropdownChanged(int index)
    {

        // Like module switching, this is refused during play mode.
        if (EditorRTE.IsPlaying)
        {
            Debug.LogError($"正在运行,无法切换房间");
            return;
        }

        string key = "";
        if (index != 0)
        {
            key = RoomDropdown.options[index].text;
        }
        // The template references are dropped before the load, so the new room can load its
        // template even when the name matches.
        ClearTemplateInfo();
        await SetRoomKey(key);
    }

    public async Task SetRoomKey(string key)
    {
        // Only one room loads at a time. The key is recorded before anything else, and every exit
        // path resets it to empty.
        if (!String.IsNullOrEmpty(_LoadingRoomKey))
        {
            Debug.LogError($"{_LoadingRoomKey}房间正在加载中");
            return;
        }
        _LoadingRoomKey = key;

        // With no module or no room the stored room is cleared, the no-room option is shown and
        // nothing is loaded.
        if (string.IsNullOrEmpty(CreatorHelper.ModuleEditorInfo.ModuleKey)
            || string.IsNullOrEmpty(key))
        {
            SetCurRoomKey(string.Empty);
            _SetDropValue(RoomDropdown, Singleton<LocalizationHandler>.Instance.GetValue("无房间选择"));
            _LoadingRoomKey = "";
            return;
        }
        // IsBusy is set true here and set back to false, with the hierarchy content shown again,
        // when the load ends, including on an early return or an error.
        CreatorHelper.IsBusy = true;
        try
        {
        //模拟等特效动画结束
        await new WaitForSeconds(0.1f);
        // The hierarchy list is hidden while the scene is rebuilt. The finally block shows it
        // again however the load ends.
        Hierarchy.Content.gameObject.SetActive(false);

        var project = IOC.Resolve<IProject>();
        if (project == null)
        {
            _LoadingRoomKey = "";
            return;
        }

        // Starts from an empty scene, so objects from the previous room do not remain in the
        // hierarchy.
        project.CreateNewScene();

        await new WaitForSeconds(0.1f);

        string savePath = MODHelper.GetRoomSavePath(MODHelper.GetCurrentModeCreatorPath(), CreatorHelper.ModuleEditorInfo.ModuleKey, key);
        // In battle-scene mode, a room missing from the current creator path is loaded from the
        // built-in asset path instead.
        if(IsSetBattleScene() && !File.Exists(savePath))
        {
            savePath = MODHelper.GetRoomSavePath(MODHelper.GetCreateAssetPath(ECreatorMode.BuiltIn), CreatorHelper.ModuleEditorInfo.ModuleKey, key);
        }
        var roomEditor = await MODHelper.LoadRoom(CreatorHelper.ModuleEditorInfo.ModuleKey, key, savePath);

        // Battle scenes get their own component setup and first camera placement. Ordinary rooms
        // use the standard editor component setup.
        if (IsSetBattleScene())
        {
            roomEditor.BattleSceneCreateRTEComponent();
            roomEditor.EditorFirstSetBattleCamera();
        }
        else
        {
            roomEditor.CreateRTEComponent();
        }
        // In External mode the room's own Camera child is destroyed, and the room's first scene
        // template is loaded in its place.
        if (CreatorHelper.CreatorMode == ECreatorMode.External)
        {
            var camera = roomEditor.transform.Find("Camera");
            if (camera != null)
            {
                DestroyImmediate(camera.gameObject);
            }
            LoadSceneConfigTemplate(roomEditor);
        }
        // The room key is stored only after the load steps above succeed, so a failed load leaves
        // the previous stored key.
        SetCurRoomKey(key);

        // Battle scenes remove the story and map previews. Ordinary rooms build a preview from the
        // loaded room.
        if (IsSetBattleScene())
        {
            CreatorHelper.UnInstallPreviewRoomInfo();//移除剧情预览
            CreatorHelper.UnInstallPreviewMapRoomInfo();//移除地图预览
        }
        else
        {
            await CreatorHelper.PreviewRoomInfo(roomEditor);
        }

        CreatorHelper.IsBusy = false;
        Hierarchy.Content.gameObject.SetActive(true);
        if (!_allRoomKey.Contains(key))
            _FreshDropValue(RoomDropdown, _allRoomKey);
        _SetDropValue(RoomDropdown, key);
        _LoadingRoomKey = "";
        }
        finally
        {
            // Runs on every exit after IsBusy was set, including the early return for a null
            // project and any exception, so the editor is never left busy or hidden.
            CreatorHelper.IsBusy = false;
            Hierarchy.Content.gameObject.SetActive(true);
            _LoadingRoomKey = "";
        }
    }

    public void SetCurRoomKey(string roomKey)
    {
        // The selected room is only persisted in PlayerPrefs; FreshRoomChange,
        // FreshBattleRoomChange and EnterRunningState read it back.
        PlayerPrefs.SetString("Editor_RoomKey", roomKey);
    }
    #endregion

    #region Game Run

    /// <summary>
    /// PlayMode切换
    /// </summary>
    public async void OnPlaymodeStateChanged()
    {
        // Each change stamps Time.time, then waits until no transition is running. A later change
        // made during the wait stamps a newer time, so this call returns and only the latest
        // change acts.
        _playModeKey = Time.time;
        var key = _playModeKey;
        while (RuntimeState != ERuntimeState.None)
        {
            await new WaitForEndOfFrame();
        }

        if (_playModeKey != key)
        {
            return;
        }

        // The current playing flag is read after the wait, so the method follows the editor's
        // actual state at that moment, not the state when the change fired.
        if (EditorRTE.IsPlaying)
        {
            await EnterRunningState();
        }
        else
        {
            await ExitRunningState();
        }
    }

    #endregion

    #region 管理器

    #region 运行管理器

    /// <summary>
    /// 设置运行状态 (编辑状态进入运行状态)
    /// </summary>
    /// <returns></returns>
    public async Task EnterRunningState()
    {
        // Marked Run first so OnPlaymodeStateChanged calls wait. Every path, including the
        // missing-module return and exceptions, sets it back to None.
        RuntimeState = ERuntimeState.Run;
        try
        {
            // 设置参数
            string moduleKey = CreatorHelper.ModuleEditorInfo.ModuleKey;
            // A test run needs a selected module. With none, the method logs and returns before
            // the editor is marked busy.
            if (string.IsNullOrEmpty(moduleKey))
            {
                Debug.LogError("未设置启动测试的模组标识");
                RuntimeState = ERuntimeState.None;
                return;
            }

            IProject project = IOC.Resolve<IProject>();

            EditorRTE.IsBusy = true;

            ClearTemplateInfo();

            // A new scene replaces the edited room before the game starts. The room is reloaded on
            // exit through BackPlayerPrefsRoom.
            project.CreateNewScene();
            ModuleConfig config = MODHelper.GetModuleByMode(moduleKey, CreatorMode);
            StoryModuleData curTestModule = new StoryModuleData();
            curTestModule.Install(moduleKey);
            curTestModule.CustomConfig = config;

            // Localization, resource references, resource data, package data and voice data are
            // reloaded from RTE sources, so the run uses the current editor content.
            Singleton<LocalizationHandler>.Instance.FreshRTEExcel();
            await Singleton<ResourceLibraryManager>.Instance.Data.LoadRTEReference();
            await Singleton<ResManager>.Instance.Data.Install(EResLoadType.RTE);
            Singleton<ModuleManager>.Instance.FreshRTEPackageData();
            Singleton<VoiceManager>.Instance.InstallRTE();

            RTE_TestConfig cfg = await GetTestConfig();

            // Remembers the module and the stored room so ExitRunningState can restore the editing
            // view afterwards.
            Editor_ModuleKey = moduleKey;
            Editor_RoomKey = PlayerPrefs.GetString("Editor_RoomKey");

            //启动剧情
            await Singleton<HallWorld>.Instance.RunEditorGame(cfg, curTestModule);
            // The test tool is shown only when the game started without an exception.
            _ActiveTestTool(true);
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        EditorRTE.IsBusy = false;
        RuntimeState = ERuntimeState.None;
    }


    /// <summary>
    /// 退出运行状态
    /// </summary>
    /// <returns></returns>
    public async Task ExitRunningState()
    {
        // Marked Exit and busy for the teardown. Both flags are restored after the try, even when
        // an exception is logged.
        RuntimeState = ERuntimeState.Exit;
        EditorRTE.IsBusy = true;
        try
        {
            // Teardown order: UI and sound first, then the game world (awaited) and the hall
            // world, then both object pools, then the switch back to the editor project.
            UIHelper.CloseAllUI(false);
            PrefabSingleton<AudioManager>.Instance.StopAllSound(true);

            if (Singleton<GameWorld>.HasInstance)
            {
                await Singleton<GameWorld>.Instance.UnInstall(true);
            }
            if (Singleton<HallWorld>.HasInstance)
            {
                Singleton<HallWorld>.Instance.UnInstall();
            }

            Singleton<GamePoolManager>.Instance.ClearPoolCache();
            PrefabSingleton<PoolResManager>.Instance.ClearPoolCache();

            await CreatorHelper.SwitchEditorProject();
            BackPlayerPrefsRoom();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        EditorRTE.IsBusy = false;
        RuntimeState = ERuntimeState.None;
    }

    public async Task BackPlayerPrefsRoom()
    {
        // When nothing was remembered, only an empty scene is created.
        if (string.IsNullOrEmpty(Editor_ModuleKey) && string.IsNullOrEmpty(Editor_RoomKey))
        {
            IOC.Resolve<IProject>().CreateNewScene();
            return;
        }
        // The module is restored in the mode stored in PlayerPrefs, and the remembered room is
        // then loaded explicitly.
        if (IsSetBattleScene())
        {
            await SetBattleSceneModuleKey(Editor_ModuleKey);
        }
        else
        {
            await SetModuleKey(Editor_ModuleKey);
        }
        await SetRoomKey(Editor_RoomKey);
    }

    public async Task<RTE_TestConfig> GetTestConfig()
    {
        // The config is read from TestConfig.txt under ConfigPath. When it cannot be loaded, a new
        // one with the character found by id 99999 is created and saved, so later runs load that
        // file.
        string p = CreatorHelper.ConfigPath + "/TestConfig.txt";
        RTE_TestConfig cfg = GameHelper.ESLoad<RTE_TestConfig>("Data", p);
        if (null == cfg)
        {
            cfg = new RTE_TestConfig();
            cfg.Charators.Add(Singleton<ResManager>.Instance.CharaFactory.Find(99999));
            await cfg.Save();
        }
        return cfg;
    }

    public void ResetTestConfig()
    {
        // Resets the loaded config object's data. When the file cannot be loaded nothing happens.
        string p = CreatorHelper.ConfigPath + "/TestConfig.txt";
        RTE_TestConfig cfg = GameHelper.ESLoad<RTE_TestConfig>("Data", p);
        if (null != cfg)
        {
            cfg.ResetData();
        }
    }

    private void _ActiveTestTool(bool active)
    {
        if (active)
        {
            // Before showing the tool, its debug canvas is pointed at the UI camera, which exists
            // only after UIRoot has been created.
            TestTool.GetComponent<BattleDebugPanel>().DebugCanvas.worldCamera = PrefabSingleton<UIRoot>.Instance.UICamera;
        }
        TestTool.gameObject.SetActive(active);
    }

    public void QuitGameWorld()
    {
        // Hides the test tool and leaves play through the tools view.
        _ActiveTestTool(false);
        _toolsView.ExitGame();
    }

    #endregion

    #region 模板管理器

    public void OnHierarchicalSelectChange(object sender, HierarchicalDataChangedEventArgs args)
    {

    }

    #endregion

    #region 键盘监听管理器

    public void KeyClickSave()
    {
        // Save is refused while a room save is running, so one save never starts inside another.
        if (IsSaveState)
        {
            Debug.Log("正在保存中，无法继续保存");
            return;
        }
        KeySaveCallBack.Invoke();
    }

    public void KeyClickDelete()
    {
        if (IsSaveState)
        {
            Debug.Log("正在保存中，无法删除");
            return;
        }
        // Invokes the delete listeners; none are added in Install.
        KeyDeleteCallBack.Invoke();
    }

    #endregion

    #region 镜头布局管理器

    //备用回到布局
    public void OnRestDefaultLayou()
    {
        // Hides the UI panel only when both its presenter and the panel instance exist.
        if (MonoSingleton<AvgPresenter>.HasInstance && PrefabSingleton<UIAvgPanel>.HasInstance)
        {
            PrefabSingleton<UIAvgPanel>.Instance.transform.gameObject.SetActive(false);
        }
    }
    #endregion

    #region 房间管理器

    /// <summary>
    /// 保存编辑房间的所有数据
    /// </summary>
    public void SaveRoomClickFunc()
    {
        // Saving is refused while the VisualEditor or ConfigEditor window is open. Otherwise the
        // method walks the hierarchy items in order and saves only the first one that has a
        // MOD_Data_Room component.
        var mgr = IOC.Resolve<IWindowManager>();
        var visualEdit = mgr.GetWindow("VisualEditor");
        if (null != visualEdit)
        {
            Debug.Log("在配置表编辑窗口,无法保存房间");
            return;
        }

        var configEdit = mgr.GetWindow("ConfigEditor");
        if (null != configEdit)
        {
            Debug.Log("在数据编辑窗口,无法保存房间");
            return;
        }

        RuntimeWindow window = Editor.GetWindow(RuntimeWindowType.Hierarchy);
        if (null == window)
            return;

        HierarchyView v = window.transform.GetComponent<HierarchyView>();
        if (null != v && null != v.TreeView)
        {
            var items = v.TreeView.Items;
            if (null == items)
                return;
            foreach (var obj in items)
            {
                if (null != obj)
                {
                    ExposeToEditor objEdit = obj as ExposeToEditor;
                    if (null == objEdit)
                        continue;
                    MOD_Data_Room room = objEdit.transform.GetComponent<MOD_Data_Room>();
                    if (null == room)
                        continue;
                    // IsSaveState surrounds the Save call, so key saves and deletes are refused
                    // during that time.
                    IsSaveState = true;
                    room.Save();
                    IsSaveState = false;
                    break;
                }
            }
        }
    }

    #endregion

    #endregion

    #region 右键菜单

    /// <summary>
    /// Raised after the default Copy and Paste items are built, so subscribers can add to or change
    /// the list before it is converted for the menu view.
    /// </summary>
    public event EventHandler<ContextMenuEventArgs> ContextMenuOpened;

    #region 自定义窗口 右键复制粘贴

    /// <summary>
    /// m_cachData, m_cachType and m_editorUI hold the value, type and property editor of the menu
    /// that is currently open. Copy reads the first two, and Paste writes into m_editorUI.
    /// </summary>
    private object m_cachData;
    private Type m_cachType;
    private PropertyEditor m_editorUI;

    public object CopyData
    {
        get { return m_copyData; }
        set { m_copyData = value; }
    }

    public Type CopyType
    {
        get { return m_copyType; }
        set { m_copyType = value; }
    }

    /// <summary>
    /// The clipboard persists across menus and is replaced only by the next Copy; Uninitialize
    /// clears it.
    /// </summary>
    private object m_copyData;
    private Type m_copyType;

    public void OpenContextMenu(PropertyEditor editorUI, object data, Type editorType)
    {
        // Each opening replaces the cached target, so validation and actions always refer to the
        // editor the menu was opened on.
        m_cachData = data;
        m_cachType = editorType;
        m_editorUI = editorUI;
        var menuItems = new List<MenuItemViewModel>();
        OnContextMenu(menuItems);

        ContextMenuOpened?.Invoke(this, new ContextMenuEventArgs(menuItems));

        var itemsInfo = new List<MenuItemInfo>();
        for (int i = 0; i < menuItems.Count; ++i)
        {
            // A fresh local on each pass gives every closure below its own item instead of the
            // last one.
            MenuItemViewModel tmpItem = menuItems[i];

            MenuItemInfo itemInfo = new MenuItemInfo();
            itemInfo.Path = tmpItem.Path;
            itemInfo.Text = tmpItem.Text;
            itemInfo.Icon = tmpItem.Icon;
            itemInfo.PrefabIndex = tmpItem.TypeIndex;
            itemInfo.Command = tmpItem.Command;

            itemInfo.Action = new MenuItemEvent();
            itemInfo.Action.AddListener(arg => { tmpItem.Action(arg); });

            // One args object per item is reused on every validation. IsValid is reset to true
            // before each call, so an item without a validator is enabled.
            MenuItemViewModel.ValidationArgs sourceArgs = new MenuItemViewModel.ValidationArgs();
            itemInfo.Validate = new MenuItemValidationEvent();
            itemInfo.Validate.AddListener(targetArgs =>
            {
                sourceArgs.IsValid = true;
                tmpItem.Validate?.Invoke(sourceArgs);
                targetArgs.IsValid = sourceArgs.IsValid;
            });

            itemsInfo.Add(itemInfo);
        }

        IOC.Resolve<ContextMenuView>(nameof(ContextMenuView)).MenuItems = itemsInfo;
    }

    /// <summary>
    /// Adds Copy and Paste with localized paths; each one's validator controls whether it is
    /// enabled.
    /// </summary>
    protected virtual void OnContextMenu(List<MenuItemViewModel> menuItems)
    {
        Battlehub.ILocalization l = IOC.Resolve<Battlehub.ILocalization>();

        MenuItemViewModel copyCmd = new MenuItemViewModel
        {
            Path = l.GetString("复制", "复制")
        };

        copyCmd.Action = CopyContextMenuCmd;
        copyCmd.Validate = CopyValidateContextMenuCmd;
        menuItems.Add(copyCmd);

        MenuItemViewModel PasteCmd = new MenuItemViewModel
        {
            Path = l.GetString("粘贴", "粘贴")
        };

        PasteCmd.Action = PasteContextMenuCmd;
        PasteCmd.Validate = PasteValidateContextMenuCmd;
        menuItems.Add(PasteCmd);
    }

    private void CopyValidateContextMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        // Copy is enabled whenever the menu was opened on a non-null value.
        if (m_cachData == null)
        {
            args.IsValid = false;
        }
        else
        {
            args.IsValid = true;
        }
    }

    private void CopyContextMenuCmd(string arg)
    {
        // Stores a reference, not a copy; cloning happens only at paste time.
        CopyData = m_cachData;
        CopyType = m_cachType;
    }

    /// <summary>
    /// IsValid arrives as true. With an empty clipboard it is false. With no target type it stays
    /// true. A copied subclass of the target type, or two types sharing one of the listed bases, is
    /// valid. Otherwise only an exact type match stays true. For example, pasting a derived value
    /// onto a base-typed field is allowed, while pasting a base value onto a derived field fails
    /// unless both share a listed base.
    /// </summary>
    private void PasteValidateContextMenuCmd(MenuItemViewModel.ValidationArgs args)
    {
        if (CopyData == null)
        {
            args.IsValid = false;
            return;
        }
        if (m_cachType != null)
        {
            if (CopyType.IsSubclassOf(m_cachType))
            {
                args.IsValid = true;
                return;
            }
            if (CheckCustomFormBase(m_cachType, CopyType))
            {
                args.IsValid = true;
                return;
            }
            if (!m_cachType.Equals(CopyType))
            {
                args.IsValid = false;
            }
        }
    }

    private void PasteContextMenuCmd(string arg)
    {
        object copy = CopyData;
        try
        {
            // Pastes a clone, so later edits do not change the clipboard. When cloning throws, the
            // same instance is pasted, and the editor and clipboard then share it.
            copy = GameHelper.Clone<object>(CopyData);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
            copy = CopyData;
        }
        m_editorUI.OnPasteFunc(copy);
    }

    /// <summary>
    /// Returns true when both types can be assigned to the same one of eight event, item, trait and
    /// interlude base types, checked in order. This lets sibling option or check types paste onto
    /// each other.
    /// </summary>
    public bool CheckCustomFormBase(Type type1, Type type2)
    {
        //出口
        if (IsBothDerivedFromBase(type1, type2, typeof(GamePlayEvent.BaseOption)))
        {
            return true;
        }
        //分支
        if (IsBothDerivedFromBase(type1, type2, typeof(BaseBranchCheck)))
        {
            return true;
        }
        //物品效果
        if (IsBothDerivedFromBase(type1, type2, typeof(MOD.ItemBaseOption)))
        {
            return true;
        }
        //物品检查
        if (IsBothDerivedFromBase(type1, type2, typeof(ItemEvent.BaseItemCheck)))
        {
            return true;
        }
        //特性出口
        if (IsBothDerivedFromBase(type1, type2, typeof(MOD.TraitEvent.BaseTraitOption)))
        {
            return true;
        }
        //特性检查
        if (IsBothDerivedFromBase(type1, type2, typeof(MOD.TraitEvent.BaseTraitCheck)))
        {
            return true;
        }
        //间章出口
        if (IsBothDerivedFromBase(type1, type2, typeof(InterludeEvent.InterludeBaseOption)))
        {
            return true;
        }
        //间章检查
        if (IsBothDerivedFromBase(type1, type2, typeof(InterludeEvent.BaseCheck)))
        {
            return true;
        }
        return false;
    }

    private bool IsBothDerivedFromBase(Type type1, Type type2, Type baseType)
    {
        // IsAssignableFrom also accepts the base type itself, so an instance of the base type
        // counts as derived here.
        return baseType.IsAssignableFrom(type1) && baseType.IsAssignableFrom(type2);
    }

    #endregion

    #endregion

    #region 预览管理器
    //场景配置模板逻辑
    #region 场景模板
    public async void LoadSceneConfigTemplate(MOD_Data_Room room)
    {
        // async void, so SetRoomKey continues without waiting for the template to load. Rooms
        // without a config load no template.
        if (room.Config == null)
            return;

        //获取初始可用模板名称
        string initTemplateName = MODHelper.GetActiveBranchSceneName(room.Config, 0);
        if (null == initTemplateName || string.IsNullOrEmpty(initTemplateName))
            return;

        await EditorChangeTemplateName(initTemplateName);
    }

    public async Task EditorChangeTemplateName(string tarTemplate)
    {
        // An empty name or the current name returns at once, so reselecting a room only reloads
        // its template after ClearTemplateInfo has cleared the name.
        if (string.IsNullOrEmpty(tarTemplate) || tarTemplate == CurTemplateName)
            return;

        // The previous template object is destroyed before the file check.
        if (null != TemplateObj)
        {
            DestroyImmediate(TemplateObj);
        }

        string p = MODHelper.GetSceneTemplateavePath(tarTemplate);
        if (!File.Exists(p))
        {
            GameHelper.MyDebug("找不到目标场景模板文件\n" + p);
            return;
        }

        GameObject tempObj = await MODHelper.LoadSceneTemplate(p);
        if (tempObj == null)
            return;

        // A camera prefab is added under the template. The template is then expected to contain
        // "Camera/Main Camera" with URP camera data and a Cinemachine brain; post-processing is
        // turned on and the brain updates in LateUpdate.
        var tarCmr = GameHelper.Alloc<Transform>("GameModule/Common/Prefabs/Camera");
        tarCmr.gameObject.name = "Camera";
        GameHelper.RestTransform(tarCmr, tempObj.transform);
        Component sceneCmr = tempObj.transform.Find("Camera/Main Camera");
        sceneCmr.GetComponent<UnityEngine.Rendering.Universal.UniversalAdditionalCameraData>().renderPostProcessing = true;
        sceneCmr.GetComponent<Cinemachine.CinemachineBrain>().m_UpdateMethod = Cinemachine.CinemachineBrain.UpdateMethod.LateUpdate;
        // The template is placed at the origin with unit scale, whatever transform it was saved
        // with.
        tempObj.transform.position = Vector3.zero;
        tempObj.transform.localScale = Vector3.one;

        MODHelper.LoadRoomExtendComponents(tempObj);

        // The name, object and config component are recorded only after a successful load, so a
        // failed load does not mark the name as current.
        CurTemplateName = tarTemplate;
        TemplateObj = tempObj;
        SceneTemplateConfig = TemplateObj.GetComponent<RTESceneTemplateConfig>();
    }

    public void ClearTemplateInfo()
    {
        // Forgets the template without destroying its object. Clearing the name makes the next
        // EditorChangeTemplateName load even a name that was already current.
        CurTemplateName = string.Empty;
        TemplateObj = null;
        SceneTemplateConfig = null;
    }
    #endregion
    #endregion
}
