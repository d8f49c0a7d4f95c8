/*
 * Drives the game's startup and its major scene transitions from one persistent singleton. Start
 * brings up subsystems one at a time, mostly inside separate try/catch blocks. It then loads the
 * "World" scene, loads UGC, modules and config, waits for all UI to finish loading, and opens the
 * login panel. BackToHall, BackToLogin, EnterRTE and StartGame tear down or switch the world later
 * on. Their re-entry flags (IsBacking, IsBackLogin, IsStart) are reset on both success and
 * exception. On quit, _ExitSave decides from the battle state whether to write an exit save before
 * saving the hall.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Process = System.Diagnostics.Process;
using Sirenix.OdinInspector;
using System.Threading.Tasks;
using BugsnagUnity;
/// <summary>
/// Persistent launcher singleton; Initialize marks it DontDestroyOnLoad, so its fields and flags
/// survive the World and RTE scene loads.
/// </summary>
public class Launcher : MonoSingleton<Launcher>
{
    /// <summary>
    /// Error canvas that several startup stages activate before appending the exception text to
    /// Text_Log.
    /// </summary>
    public Canvas DebugLog;
    public Text Text_Log;
    public Reporter Reporter;

    /// <summary>
    /// When assigned in the scene, Start replaces this object with a fresh child holding an
    /// ES3ReferenceMgr.
    /// </summary>
    public GameObject ES3Mgr;

    /// <summary>
    /// Shown one after another, in list order, by PlayFlashScreen.
    /// </summary>
    public List<UIFlashScreen> FlashScreens = new List<UIFlashScreen>();

    /// <summary>
    /// Starts as Application.version; Start may append the last four characters of the Steam ID.
    /// </summary>
    public Text Text_Version;

    [HideInInspector]
    public bool IsPlayFlash;

    [HideInInspector]
    public bool IsLoadOver;

    bool _enableDebug;
    private const string BUGLY_ID = "YOUR_BUGLY_APP_ID";
    public RoleInputControl InputCtrl;

    [LabelText("语言设置")]
    public string LanguagePreference;

    public GameObject SteamManagerObj;

    /// <summary>
    /// 正在返回开始界面中
    /// </summary>
    public bool IsBacking;

    /// <summary>
    /// 正在返回登录界面当中
    /// </summary>
    public bool IsBackLogin;

    /// <summary>
    /// Set only after CreatRTSL's editor switch completes, so a failed creation is retried on the
    /// next EnterRTE.
    /// </summary>
    bool _isCreatRTSL;

    public bool IsStart;
    /// <summary>
    /// 播放闪屏
    /// </summary>
    /// <returns></returns>
    public async Task PlayFlashScreen()
    {
        // The flag is raised before the first await, so other code sees it for the whole sequence.
        IsPlayFlash = true;
        for (int i = 0; i < FlashScreens.Count; i++)
        {
            // Each Show is awaited, so screens never overlap.
            await FlashScreens[i].Show();
        }

        //如果没有
        if (!PlayerPrefs.HasKey("IsCareTip"))
        {
            // The key is written before the panel is shown, so the care tip appears once even if
            // the panel never finishes.
            PlayerPrefs.SetInt("IsCareTip", 1);
            await PrefabSingleton<UICareTipPanel>.CreateInstance();
            // Run is awaited before the panel is destroyed, so the tip blocks the rest of startup
            // until it completes.
            await PrefabSingleton<UICareTipPanel>.Instance.Run();
            PrefabSingleton<UICareTipPanel>.DestroyInstance();
        }
        IsPlayFlash = false;

    }

    protected override void Initialize()
    {
        // Keeps the launcher alive across LoadSceneAsync calls to World and RTE.
        DontDestroyOnLoad(gameObject);
        // Faulted tasks that are never awaited are otherwise silent; this logs their exception and
        // stack trace.
        TaskScheduler.UnobservedTaskException += (sender, args) => { Debug.LogError(args.Exception + "\n" + args.Exception.StackTrace); };
        InputCtrl = GetComponent<RoleInputControl>();
        if (InputCtrl == null)
        {
            // Reuses an existing RoleInputControl when present; otherwise one is added, so
            // InputCtrl is non-null after initialisation.
            InputCtrl = transform.gameObject.AddComponent<RoleInputControl>();
        }
        // The Steam object stays inactive; Start initialises Steam through PCSteamManager and
        // SteamRuntimeManager instead.
        SteamManagerObj.gameObject.SetActive(false);
    }
    [Button("清除")]
    public void ClearPres()
    {
        // Deletes every PlayerPrefs key, so the IsCareTip and SpeakVoiceType first-run prompts
        // appear again on the next start.
        PlayerPrefs.DeleteAll();
    }
    async void Start() {
        // totalWatch covers the whole start-up; tarWatch is restarted by TestLogFunc after each
        // stage, so it times stages one by one.
        var totalWatch = new Stopwatch();
        totalWatch.Start();
        var tarWatch = new Stopwatch();
        tarWatch.Start();
        // Runs before any save-related singleton exists, so copied files are in place when
        // SaveManager is created.
        TransferSaveFile();

        Text_Version.text = Application.version;

        if (ES3Mgr != null)
        {
            // DestroyImmediate removes the scene copy at once, before the replacement object is
            // created under the launcher.
            DestroyImmediate(ES3Mgr);

            ES3Mgr = new GameObject("ES3Mgr");
            ES3Mgr.transform.SetParent(this.transform);
            ES3Mgr.AddComponent<ES3ReferenceMgr>();
        }

        TestLogFunc(tarWatch, "ES3Mgr");

        try
        {
            //资源库
            Singleton<ResourceLibrary>.CreateInstance();
            Singleton<ResourceLibraryManager>.CreateInstance();
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }

        TestLogFunc(tarWatch, "资源库数据初始化");
        Debug.Log("资源库数据初始化");

        try
        {
            MonoSingleton<KeyboardEventManager>.CreateInstance();
        }
        catch (Exception ex)
        {
            Debug.Log("按键管理器创建出错");
            Debug.LogError(ex);
        }
        TestLogFunc(tarWatch, "按键管理器");
        try
        {
            Singleton<GamePoolManager>.CreateInstance();
            // Pools and the UIRoot come before the message-box panels, which the access check
            // below relies on.
            await PrefabSingleton<PoolResManager>.CreateInstance();


            await PrefabSingleton<UIRoot>.CreateInstance();
            await PrefabSingleton<UIMsgConfirmPanel>.CreateInstance();
            await PrefabSingleton<UIBottomTipPanel>.CreateInstance();
        }
        catch (Exception e)
        {
            // Errors from this point up to the clear below reach the on-screen log, but the log is
            // emptied before the save manager stage.
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "UIRoot创建出错\n" + e.ToString();
            Debug.LogError(e);
        }
        Debug.Log("UIRoot创建");
        TestLogFunc(tarWatch, "UIRoot创建");


        //本地化
        try
        {
            // A fresh stopwatch times localization alone for MyDebug; TestLogFunc then keeps
            // reusing this new instance.
            tarWatch = new Stopwatch();
            tarWatch.Start();

            Singleton<LocalizationHandler>.CreateInstance();

            tarWatch.Stop();
            GameHelper.MyDebug("本地化创建用时: " + tarWatch.Elapsed.TotalMilliseconds.ToString(), DEBUG_TYPE.CHOPE_LOG);
        }
        catch (Exception e)
        {
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "本地化创建出错\n" + e.ToString();
            Debug.LogError(e);
        }

        Debug.Log("本地化创建");
        TestLogFunc(tarWatch, "本地化创建");

        //音频初始化
        try
        {
            await PrefabSingleton<AudioManager>.CreateInstance();
        }
        catch (Exception e)
        {
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "音频初始化错误\n" + e.ToString();
            Debug.LogError(e);
        }
        Debug.Log("音频初始化");
        TestLogFunc(tarWatch, "音频初始化");

        // Wipes whatever the earlier stages appended and hides the canvas; those errors remain
        // only in the Unity log.
        Text_Log.text = "";
        DebugLog.gameObject.SetActive(false);
        // Not inside a try; an exception other than UnauthorizedAccessException propagates out of
        // Start here.
        await UpdatePersistentDataPathAccessControl();

        //存档管理器
        try
        {
            Singleton<SaveManager>.CreateInstance();
        }
        catch (Exception ex)
        {
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "存档管理器初始化出错\n" + ex.ToString() + "";
            Debug.LogError(ex);
        }

        Debug.Log("存档管理器初始化");
        TestLogFunc(tarWatch, "存档管理器初始化");

        //输入监听
        try
        {
            MonoSingleton<InputListenerManager>.CreateInstance();
        }
        catch (Exception e)
        {
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "输入监听创建出错\n" + e.ToString();
            Debug.LogError(e);
        }
        Debug.Log("输入监听创建");
        TestLogFunc(tarWatch, "输入监听创建");

        //steam初始化
        try
        {
            //初始化STEAM
            await PCSteamManager.Instance.Install();
            MonoSingleton<SteamRuntimeManager>.CreateInstance();
            await MonoSingleton<SteamRuntimeManager>.Instance.UGC_UpdateWinAllItems();
            MonoSingleton<SteamRuntimeManager>.Instance.InitSteamAchievements();

            // The Bugsnag user is set only outside the Windows editor and only when a Steam ID was
            // obtained.
            if (Application.platform != RuntimePlatform.WindowsEditor && !string.IsNullOrEmpty(MonoSingleton<SteamRuntimeManager>.Instance.SteamID))
            {
                Bugsnag.SetUser(MonoSingleton<SteamRuntimeManager>.Instance.SteamID, "", "");
            }
            Debug.Log("Steam插件初始化完成");

        }
        catch (Exception ex)
        {
            Debug.Log("steam管理器创建出错");
            Debug.LogError(ex);
        }
        TestLogFunc(tarWatch, "steam管理器");

        // The check guards against the runtime manager never having been created because the Steam
        // block failed.
        if (MonoSingleton<SteamRuntimeManager>.HasInstance)
        {
            string steamId = MonoSingleton<SteamRuntimeManager>.Instance.SteamID;
            // Example: version 1.2 with a Steam ID ending in 5678 becomes "1.2[5678]"; IDs shorter
            // than four characters add nothing.
            if (!string.IsNullOrEmpty(steamId) && steamId.Length >= 4)
            {
                var str = steamId.Substring(steamId.Length - 4);
                Text_Version.text = Text_Version.text + $"[{str}]";
            }
        }



        // The World scene must finish loading before UGC, modules and resources are installed.
        var startOp = SceneManager.LoadSceneAsync("World");

        await startOp;


        try
        {
            // StartUgcLoad is paired with EndUgcLoad after the module manager; each call is
            // guarded on its own so a failure does not stop the other.
            WorkshopHelper.StartUgcLoad();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }
        //UGC管理器
        try
        {
            MonoSingleton<UGCManager>.CreateInstance();
            await MonoSingleton<UGCManager>.Instance.Install();
            // Extra UGC references and localization sheets load only after UGCManager.Install, and
            // they rely on the ResourceLibraryManager and LocalizationHandler created earlier.
            await Singleton<ResourceLibraryManager>.Instance.LoadExtraUGCReference();
            await Singleton<LocalizationHandler>.Instance.LoadExtraExcel();
        }
        catch (Exception ex)
        {
            Debug.Log("UGCManager管理器创建出错");
            Debug.LogError(ex);
        }

        TestLogFunc(tarWatch, "UGCManager管理器创建");

        try
        {
            Singleton<VoiceManager>.CreateInstance();
            Singleton<VoiceManager>.Instance.Install();
        }
        catch (Exception ex)
        {
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "语音加载出错\n" + ex.ToString();
            Debug.LogError(ex);
        }
        Debug.Log("语音加载");
        TestLogFunc(tarWatch, "语音加载");
        // First run only: the key is set before the panel opens, and Open is awaited before the
        // panel is destroyed.
        if (!PlayerPrefs.HasKey("SpeakVoiceType"))
        {
            PlayerPrefs.SetInt("SpeakVoiceType", 1);
            await PrefabSingleton<UIGameStartSetPanel>.CreateInstance();
            await PrefabSingleton<UIGameStartSetPanel>.Instance.Open();
            PrefabSingleton<UIGameStartSetPanel>.DestroyInstance();
        }
        TestLogFunc(tarWatch, "SpeakVoiceType");

        // Flash screens play after the World scene and UGC load, and before the loading panel
        // covers the remaining stages.
        await PlayFlashScreen();
        await PrefabSingleton<UILoadingPanel>.CreateInstance();
        await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();
        TestLogFunc(tarWatch, "UILoadingPanel");

        //模组管理器
        try
        {
            //先创建模组管理器
            Singleton<ModuleManager>.CreateInstance();
            await Singleton<ModuleManager>.Instance.Install();
        }
        catch (Exception ex)
        {
            Debug.Log("模组管理器创建出错");
            Debug.LogError(ex);
        }
        try
        {
            WorkshopHelper.EndUgcLoad();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }
        TestLogFunc(tarWatch, "模组管理器创建");
        try
        {
            // StartLoadConfigData is paired with EndLoadConfigData, which runs after ResManager
            // and the time manager are created.
            WorkshopHelper.StartLoadConfigData();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }

        //资源管理器创建
        try
        {
            Singleton<ResManager>.CreateInstance();
            await Singleton<ResManager>.Instance.Install();
        }
        catch (Exception e)
        {
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "资源管理器创建出错\n" + e.ToString();
            Debug.LogError(e);
        }

        Debug.Log("资源管理器创建");
        TestLogFunc(tarWatch, "资源管理器创建");

        //时间管理器
        try
        {
            MonoSingleton<MOD_TimeManager>.CreateInstance();
        }
        catch (Exception e)
        {
            DebugLog.gameObject.SetActive(true);
            Text_Log.text += "时间管理器创建出错\n" + e.ToString();
            Debug.LogError(e);
        }

        Debug.Log("时间管理器创建");
        TestLogFunc(tarWatch, "时间管理器创建");

        try
        {
            WorkshopHelper.EndLoadConfigData();
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + ex.StackTrace);
        }

        // The calls from here through LoadAllUI have no try/catch, so an exception in any of them
        // ends Start.
        BattleHelper.UpdateSteamSaveRecords();

        BattleConfig.Reload();
        TestLogFunc(tarWatch, "BattleConfig读取");

        //大厅初始化
        Singleton<HallWorld>.CreateInstance();
        TestLogFunc(tarWatch, "HallWorld初始化");

        //文字团
        Singleton<OptionOperationPresenter>.CreateInstance();
        MonoSingleton<AvgPresenter>.CreateInstance();
        Singleton<AvgRecordPresenter>.CreateInstance();

        TestLogFunc(tarWatch, "文字团内容创建");

        // LoadAllUI is async void and is not awaited; completion is observed only through
        // IsLoadOver below.
        LoadAllUI();
        TestLogFunc(tarWatch, "LoadAllUI");

        //等待界面加载完成
        while (!IsLoadOver)
        {
            Debug.Log("读取等待");
            await new WaitForEndOfFrame();
        }

        TestLogFunc(tarWatch, "读取等待完成");

        // HallWorld.Init runs only after every UI has loaded.
        await Singleton<HallWorld>.Instance.Init(true);
        TestLogFunc(tarWatch, "HallWorld初始化");

        //数据备份
        Singleton<SaveManager>.Instance.SaveBackupHallData();
        TestLogFunc(tarWatch, "保存备份");

        await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
        TestLogFunc(tarWatch, "关闭读取界面");
        await PrefabSingleton<UILoginPanel>.Instance.Open();
        TestLogFunc(tarWatch, "打开登录界面");

        TestLogFunc(tarWatch, "读取等待完成");

        totalWatch.Stop();
        GameHelper.MyDebug("加载进入游戏用时: " + totalWatch.Elapsed.TotalMilliseconds.ToString(), DEBUG_TYPE.CHOPE_LOG);
    }

    /// <summary>
    /// Restart resets the elapsed time and starts the watch again, so the next stage is timed from
    /// zero.
    /// </summary>
    public void TestLogFunc(Stopwatch tarWatch, string tmpKey)
    {
        tarWatch.Stop();
        tarWatch.Restart();
    }
    protected override void Uninitialize()
    {
        // Tears down the singletons this launcher created, then clears all UI through UIHelper.
        PrefabSingleton<UIRoot>.DestroyInstance();
        PrefabSingleton<AudioManager>.DestroyInstance();
        MonoSingleton<InputListenerManager>.DestroyInstance();
        PrefabSingleton<PoolResManager>.DestroyInstance();
        Singleton<ResManager>.DestroyInstance();
        ClearAllUI();
    }

    public async void LoadAllUI()
    {
        // Cleared first so a new call makes the wait loop in Start block again until the load
        // finishes.
        IsLoadOver = false;

        await UIHelper.LoadAllUI();

        IsLoadOver = true;
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    public void CloseAllUI(bool deathInBattle = false)
    {
        UIHelper.CloseAllUI(deathInBattle);
    }
    public void ClearAllUI()
    {
        UIHelper.ClearAllUI();
    }

    /// <summary>
    /// 返回大厅
    /// </summary>
    public async Task BackToHall(bool clearRoom=false)
    {
        // Re-entry guard: calls made while a return is already in progress are ignored.
        if (IsBacking)
        {
            return;
        }

        IsBacking = true;

        // While an editor project is active, control goes back to the editor instead; the flag is
        // released one frame later.
        if (MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            GameHelper.BackToEditor();

            await new WaitForEndOfFrame();
            IsBacking = false;
            return;
        }

        try
        {
            // Order matters: sound stops and UI closes before the game world and hall are
            // uninstalled, and only then is the hall reloaded from the save.
            if (PrefabSingleton<AudioManager>.HasInstance)
                PrefabSingleton<AudioManager>.Instance.StopAllSound(false);
            CloseAllUI(false);
            //世界管理器
            if (Singleton<GameWorld>.HasInstance)
            {
                await Singleton<GameWorld>.Instance.UnInstall(true);
            }
            //大厅管理器
            if (Singleton<HallWorld>.HasInstance)
            {
                Singleton<HallWorld>.Instance.UnInstall();
            }
            // Resets the text-presenter wait-list flags so the reloaded hall does not resume
            // queued entries.
            AvgPresenterHelper.IsClearWaitList = true;
            AvgPresenterHelper.EnterWaitList = false;
            Singleton<HallWorld>.Instance.BackToHall();
            // clearRoom is passed to LoadHallWorld when the hall is reloaded from the save.
            await Singleton<SaveManager>.Instance.LoadHallWorld(clearRoom);
            BattleHelper.MapHero.FreshDir(ERoleDir.Left);
            Singleton<GamePoolManager>.Instance.ClearPoolCache();
            PrefabSingleton<PoolResManager>.Instance.ClearPoolCache();


            IsBacking = false;
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            // The flag is released on failure as well, so a later BackToHall is not blocked
            // forever.
            IsBacking = false;
        }

    }
    /// <summary>
    /// 返回登录界面
    /// </summary>
    public async void BackToLogin()
    {
        // Re-entry guard, the same as in BackToHall, but with its own IsBackLogin flag.
        if (IsBackLogin)
        {
            return;
        }

        IsBackLogin = true;

        try
        {
            if (PrefabSingleton<AudioManager>.HasInstance)
                PrefabSingleton<AudioManager>.Instance.StopAllSound(false);
            // Saves the hall before anything is torn down, then waits a frame before closing UI
            // and uninstalling the worlds.
            Singleton<SaveManager>.Instance.SaveHallWorld();


            await new WaitForEndOfFrame();

            CloseAllUI(false);
            //世界管理器
            if (Singleton<GameWorld>.HasInstance)
            {
                // BackToLogin passes false to UnInstall, while BackToHall passes true.
                await Singleton<GameWorld>.Instance.UnInstall(false);
            }
            //大厅管理器
            if (Singleton<HallWorld>.HasInstance)
            {
                Singleton<HallWorld>.Instance.UnInstall();
            }

            Singleton<GamePoolManager>.Instance.ClearPoolCache();
            PrefabSingleton<PoolResManager>.Instance.ClearPoolCache();
            await PrefabSingleton<UILoginPanel>.Instance.Open();

            IsBackLogin = false;

        }
        catch (Exception e)
        {
            Debug.LogError(e);
            IsBackLogin = false;
        }
    }
    private void OnApplicationQuit()
    {
        // Exit saving runs from Unity's quit callback.
        _ExitSave();
    }

    void _ExitSave()
    {
        // Exit saving is skipped when the hall never loaded, or while the editor project is active.
        if (!Singleton<HallWorld>.HasInstance)
        {
            return;
        }
        var hallData = Singleton<HallWorld>.Instance.HallData;

        if (hallData == null || MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            return;
        }

        // Clears any earlier exit save first, so a session that does not qualify below leaves no
        // stale exit save behind.
        Singleton<SaveManager>.Instance.ClearExitSave();

        //大厅数据
        hallData.IsInModule = Singleton<GameWorld>.HasInstance;


        //当前活动房间没有意义
        if (BattleHelper.Record == null || string.IsNullOrEmpty(BattleHelper.Record.CurrentActiveRoomKey))
        {
            // With no record or no active room key, only hall data is written.
            Singleton<SaveManager>.Instance.SaveHallData();
            return;
        }

        //存档方式不合理 导致教学存档是有记录的 特殊处理
        if (BattleHelper.CurModule != null && BattleHelper.CurModule.IsTutorial)
        {
            // In a tutorial the session is not treated as in-module. The first story module with a
            // save becomes the current key; if none has one, the key is cleared.
            hallData.IsInModule = false;
            bool noSave = true;
            for (int i = 0; i < hallData.HallModule.StoryModules.Count; i++)
            {
                var storyData = hallData.HallModule.StoryModules[i];
                if (Singleton<SaveManager>.Instance.CheackMoudleSave(storyData.Key))
                {
                    Singleton<HallWorld>.Instance.SetModuleKey(storyData.Key, true);
                    noSave = false;
                    break;
                }
            }

            if (noSave)
            {
                Singleton<HallWorld>.Instance.SetModuleKey("", false);
            }

            Singleton<SaveManager>.Instance.SaveHallData();

            return;
        }

        //是否存档退出志得关卡
        bool isSaveExit = false;

        // An exit save needs a finished world with no fight and no plot playing, and none of the
        // clear, death, map or shop panels open.
        if (Singleton<GameWorld>.HasInstance && BattleHelper.World.IsInitOver
            && BattleHelper.FightContent == null
            && BattleHelper.World.PlotState != GameWorldInstance.EPlotState.Play
            && !PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen
            && !PrefabSingleton<UIDeathPanel>.Instance.IsOpen
            && !PrefabSingleton<UIMapViewPanel>.Instance.IsOpen
            && !PrefabSingleton<UIShopPanel>.Instance.IsOpen)
        {
            isSaveExit = true;
        }



        //转场空地没必要保存视角
        if (BattleHelper.MapHero != null && BattleHelper.MapHero.Room != null
            && BattleHelper.MapHero.Room.RoomEntity != null && BattleHelper.MapHero.Room.RoomEntity.Config is TransferMapConfig)
        {
            isSaveExit = false;
        }

        //视角处于不可控制状态时
        if (BattleHelper.MapHero != null && !BattleHelper.MapHero.IsEnableControl)
        {
            isSaveExit = false;
        }

        if (isSaveExit)
        {
            Singleton<SaveManager>.Instance.ExitSave();
        }

        // Outside a module, the map hero is reactivated before the final hall save.
        if (!Singleton<GameWorld>.HasInstance && BattleHelper.MapHero != null)
        {
            BattleHelper.MapHero.SetActive(true);
        }

        //大厅存档
        Singleton<SaveManager>.Instance.SaveHallWorld();
    }

    /// <summary>
    /// 进入编辑器
    /// </summary>
    /// <returns></returns>
    public async Task EnterRTE()
    {
        // The loading panel covers the whole switch and closes only after the RTE scene has loaded
        // and BGM has been cleared.
        await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();

        // The editor loader is created once per session; a failed attempt leaves the flag false so
        // the next call tries again.
        if (!_isCreatRTSL)
        {
            await CreatRTSL();
        }

        CloseAllUI(false);
        PrefabSingleton<UISetAndTimeCtrlPanel>.Instance.Close();

        // The hall is uninstalled before RTE loads; BackToHall later handles returning while an
        // editor project exists.
        if (Singleton<HallWorld>.HasInstance)
        {
            Singleton<HallWorld>.Instance.UnInstall();
        }

        var startOp = SceneManager.LoadSceneAsync("RTE");

        await startOp;
        PrefabSingleton<AudioManager>.Instance.SetBgm(null);


        await PrefabSingleton<UILoadingPanel>.Instance.CloseLoading();
    }
    /// <summary>
    /// 进入关卡编辑器
    /// </summary>
    /// <returns></returns>
    public async Task CreatRTSL()
    {
        try
        {
            // Allocates "RTE/RTSL" and passes its transform along with the launcher's transform to
            // GameHelper.RestTransform.
            GameHelper.RestTransform(GameHelper.Alloc<GameObject>("RTE/RTSL").transform, transform);
            await CreatorHelper.SwitchEditorProject();
            _isCreatRTSL = true;
            await new WaitForEndOfFrame();
        }
        catch (Exception ex)
        {
            Debug.Log("编辑器加载管理器创建失败");
            Debug.LogError(ex);
        }

    }

    public async void StartGame(string bornRoom = "")
    {
        // Ignores calls while a previous StartGame is still running; the flag is released on both
        // success and exception.
        if (IsStart)
        {
            return;
        }
        IsStart = true;
        try
        {
            await GameHelper.StartGame(bornRoom);
            IsStart = false;
        }
        catch (Exception e)
        {
            IsStart = false;
            Debug.LogError(e);
        }


    }

    public void ShowReporterGUI()
    {
        // Shown only when a Reporter is assigned and has finished initialising.
        if (Reporter != null && Reporter.Initialized)
        {
            Reporter.ShowGUIView();
        }
    }

    public void TransferSaveFile()
    {
        // The old location is two directory levels above persistentDataPath, under a fixed
        // relative path.
        string oldPath = Directory.GetParent(Directory.GetParent(GameHelper.ToUTF_8(Application.persistentDataPath)).ToString()).ToString() + @"/ExampleStudio/Depersonalization";
        string newPath = GameHelper.ToUTF_8(Application.persistentDataPath);
        if (Directory.Exists(oldPath))
        {
            GameHelper.CopyFolder(oldPath, newPath);

            // Deletes the parent of the old folder recursively, removing everything in it, not
            // only the folder that was copied.
            Directory.Delete(@Directory.GetParent(oldPath).ToString(), true);
        }
    }

    public async Task UpdatePersistentDataPathAccessControl()
    {
        string folderPath = GameHelper.ToUTF_8(Application.persistentDataPath);
        try
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            // Writes a small ES3 file to test write access; an UnauthorizedAccessException falls
            // into the dialog below.
            ES3.Save("DirectoryInfoAccessTest", "1", "AccessTest");

            if (File.Exists(folderPath + "/AccessTest"))
            {
                File.Delete(folderPath + "/AccessTest");
            }
        }
        catch (UnauthorizedAccessException)
        {
            Debug.LogError("----------------------catch UnauthorizedAccessException");
            await PrefabSingleton<UIMsgConfirmPanel>.CreateInstance();
            await PrefabSingleton<UIBottomTipPanel>.CreateInstance();
            // Yes opens the save folder in the system shell, and No quits the application.
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("存档路径无权限提示", "打开存档路径", "退出游戏_无空格", null, null, true, true);
            if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
            {
                // After the folder opens, a second dialog's Yes retries the whole check
                // recursively; any other answer just returns and startup continues.
                Process.Start(folderPath);
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("存档路径无权限提示", "继续", "", null, null, true, false);
                if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.Yes)
                {
                    await UpdatePersistentDataPathAccessControl();
                }
            }
            else if (PrefabSingleton<UIMsgConfirmPanel>.Instance.State == UIMsgConfirmPanel.EState.No)
            {
                Application.Quit();
            }
        }
    }
}
