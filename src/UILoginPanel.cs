/*
 * Drives a menu panel whose buttons start the game, open other panels or outside links, quit, or
 * open the data folder. Awake looks up every child widget by its hierarchy path before base.Awake
 * runs, and Initialize then binds each button to play the click sound and run its action. Open
 * loads a scene object from the path HallWorld supplies and keeps it in _cacheObj, starts that
 * object's default music, and shows the content. Close hides the content and recycles that object.
 * Enter chains a loading screen, Close and the hall's EnterGame in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

[AsyncLoadEnable(false)]
[ResourceConfig("UI/Prefabs/UILoginPanel/UILoginPanel")]
public class UILoginPanel : PrefabSingleton<UILoginPanel>
{
    [ResourcePath(typeof(GameObject))]
    public List<string> ScenePaths;
    /// <summary>
    /// Set to true at the start of Open, before any await, and back to false in Close.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Scene object loaded by Open and recycled by Close; null means there is nothing to hand back.
    /// </summary>
    private GameObject _cacheObj;
    public bool IsEnter;
    public Animator Anim_Content;
    public Image Image_Title;
    public LimitedButton LimitedButton_StartGame;
    public UIImageSwitch ImageSwitch_StartGame;
    public LimitedButton LimitedButton_Set;
    public UIImageSwitch ImageSwitch_Set;
    public LimitedButton LimitedButton_UGC;
    public UIImageSwitch ImageSwitch_UGC;
    public LimitedButton LimitedButton_RTE;
    public UIImageSwitch ImageSwitch_RTE;
    public LimitedButton LimitedButton_Quit;
    public UIImageSwitch ImageSwitch_Quit;
    public LimitedButton LimitedButton_SavePath;
    public UIImageSwitch ImageSwitch_SavePath;
    public LimitedButton LimitedButton_Notice;
    public UIImageSwitch ImageSwitch_Notice;
    public LimitedButton LimitedButton_Dev;
    public UIImageSwitch ImageSwitch_Dev;
    public LimitedButton LimitedButton_QQ;
    public UIImageSwitch ImageSwitch_QQ;
    public LimitedButton LimitedButton_Discord;
    public UIImageSwitch ImageSwitch_Discord;
    public LimitedButton LimitedButton_Bug;
    public UIImageSwitch ImageSwitch_Bug;

    protected override void Initialize()
    {
        // Clearing the listeners first means that if Initialize runs again, each click still fires
        // its handler once rather than once per run.
        LimitedButton_StartGame.onClick.RemoveAllListeners();
        LimitedButton_StartGame.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Enter();
        });

        LimitedButton_Set.onClick.RemoveAllListeners();
        LimitedButton_Set.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            UIGameSetPanel.Instance.Open();
        });
        LimitedButton_UGC.onClick.RemoveAllListeners();
        LimitedButton_UGC.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            UIMODManagerPanel.Instance.Open();
        });
        LimitedButton_RTE.onClick.RemoveAllListeners();
        // Being an async lambda, the handler returns to the button at this await, so the click
        // dispatch does not wait for EnterRTE to finish.
        LimitedButton_RTE.onClick.AddListener(async delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            await MonoSingleton<Launcher>.Instance.EnterRTE();
        });
        LimitedButton_Quit.onClick.RemoveAllListeners();
        LimitedButton_Quit.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Application.Quit();
        });
        LimitedButton_SavePath.onClick.RemoveAllListeners();
        LimitedButton_SavePath.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // With UseShellExecute on, the OS shell opens the directory path with its default
            // handler instead of trying to run it as a program.
            Process.Start(new ProcessStartInfo(Application.persistentDataPath) { UseShellExecute = true });
        });
        LimitedButton_Notice.onClick.RemoveAllListeners();
        LimitedButton_Notice.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            UIBulletinBoardPanel.Instance.Open();
        });
        LimitedButton_Dev.onClick.RemoveAllListeners();
        LimitedButton_Dev.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            UIDevListPanel.Instance.Open(true);
        });
        LimitedButton_QQ.onClick.RemoveAllListeners();
        LimitedButton_QQ.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            // The link text comes from GameHelpConfig; OpenURL passes it to the system to open.
            Application.OpenURL(GameHelpConfig.Instance.QQLink);
        });
        LimitedButton_Discord.onClick.RemoveAllListeners();
        LimitedButton_Discord.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Application.OpenURL(GameHelpConfig.Instance.DiscordLink);
        });
        LimitedButton_Bug.onClick.RemoveAllListeners();
        LimitedButton_Bug.onClick.AddListener(delegate
        {
            AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            Application.OpenURL(GameHelpConfig.Instance.BugLink);
        });
    }

    protected override void Uninitialize()
    {
    }

    /// <summary>
    /// The method is async void, so callers cannot await it or catch its exceptions. The loading
    /// screen is awaited first so it is up before this panel closes. Close then recycles the cached
    /// scene object, FristEner is awaited, and HallWorld.EnterGame(false) runs last.
    /// </summary>
    public async void Enter()
    {
        await UILoadingPanel.Instance.OpenLoading();
        UISetAndTimeCtrlPanel.Instance.Open();
        Close();
        await FristEner();
        await HallWorld.Instance.EnterGame(false);
    }

    public async Task FristEner()
    {

    }

    /// <summary>
    /// 转移存档
    /// </summary>
    private void _TransferSaveFile(string tarFile)
    {
        if (!Directory.Exists(tarFile))
        {
            Directory.CreateDirectory(tarFile);
        }

        try
        {
            GameHelper.CopyFolder(Application.persistentDataPath, tarFile);
        }
        catch (Exception)
        {
        }

        try
        {
            Directory.Delete(Application.persistentDataPath, true);
        }
        catch (Exception)
        {
        }

        try
        {
            Directory.CreateDirectory(Application.persistentDataPath);
        }
        catch (Exception)
        {
        }
    }

    public async Task Open()
    {
        IsOpen = true;
        // HallWorld decides which scene object is loaded, and so which music starts below.
        string loadPath = HallWorld.Instance.GetLoadScenePath();
        bool openBoard = false;
        // Only the key's presence is tested, so the stored value does not matter. The key is
        // written at once, so the board opens on the first Open only and never again while the key
        // exists.
        if (!PlayerPrefs.HasKey("FirstActiveIBulletinBoardPanel_2"))
        {
            openBoard = true;
            PlayerPrefs.SetString("FirstActiveIBulletinBoardPanel_2", "True");
        }

        // The callback stores the loaded object. The next line reads _cacheObj right after this
        // await, so it relies on the callback having run by the time Alloc completes, and on the
        // prefab carrying a MOD_Data_Room component.
        await GameHelper.Alloc<GameObject>(loadPath, delegate(GameObject o) { _cacheObj = o; });
        // The 1f argument is passed to SetBgmFadeInOut together with the room's default audio.
        AudioManager.Instance.SetBgmFadeInOut(_cacheObj.GetComponent<MOD_Data_Room>().Config.Auido.DefaultAudio, 1f);
        // Index 0 is written to the switch images of seven buttons here; RTE, QQ, Discord and Bug
        // are left as they are.
        ImageSwitch_StartGame.SetImage(0);
        ImageSwitch_Set.SetImage(0);
        ImageSwitch_UGC.SetImage(0);
        ImageSwitch_Quit.SetImage(0);
        ImageSwitch_SavePath.SetImage(0);
        ImageSwitch_Notice.SetImage(0);
        ImageSwitch_Dev.SetImage(0);
        Anim_Content.gameObject.SetActive(true);
        // The title image shows only while the guide completion check returns false.
        Image_Title.enabled = !HallWorld.Instance.GuideModuleCompleteCheck();
        // The board opens after the panel is fully set up, so it appears over the finished menu.
        if (openBoard)
        {
            UIBulletinBoardPanel.Instance.Open();
        }
    }

    public void Close()
    {
        IsOpen = false;
        Anim_Content.gameObject.SetActive(false);
        // The null check means Close before Open, or a second Close, skips recycling. Nulling the
        // field afterward stops the same object from being recycled twice.
        if (_cacheObj != null)
        {
            GameHelper.Recycle(_cacheObj.transform, false);
            _cacheObj = null;
        }
    }

    /// <summary>
    /// Awake
    /// </summary>
    protected override void Awake()
    {
        // Every lookup uses a fixed child path. If a child is renamed or moved in the prefab, Find
        // returns null and the GetComponent call throws, so these strings must match the
        // hierarchy.
        Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
        Image_Title = gameObject.transform.Find("Anim_Content/Image_Title").GetComponent<Image>();
        LimitedButton_StartGame = gameObject.transform.Find("Anim_Content/Button/LimitedButton_StartGame")
            .GetComponent<LimitedButton>();

        ImageSwitch_StartGame = gameObject.transform.Find("Anim_Content/Button/LimitedButton_StartGame/ImageSwitch_StartGame")
            .GetComponent<UIImageSwitch>();

        LimitedButton_Set = gameObject.transform.Find("Anim_Content/Button/LimitedButton_Set")
            .GetComponent<LimitedButton>();
        ImageSwitch_Set = gameObject.transform.Find("Anim_Content/Button/LimitedButton_Set/ImageSwitch_Set")
            .GetComponent<UIImageSwitch>();
        LimitedButton_UGC = gameObject.transform.Find("Anim_Content/Button/LimitedButton_UGC")
            .GetComponent<LimitedButton>();
        ImageSwitch_UGC = gameObject.transform.Find("Anim_Content/Button/LimitedButton_UGC/ImageSwitch_UGC")
            .GetComponent<UIImageSwitch>();
        LimitedButton_RTE = gameObject.transform.Find("Anim_Content/Button/LimitedButton_RTE")
            .GetComponent<LimitedButton>();
        ImageSwitch_RTE = gameObject.transform.Find("Anim_Content/Button/LimitedButton_RTE/ImageSwitch_RTE")
            .GetComponent<UIImageSwitch>();
        LimitedButton_Quit = gameObject.transform.Find("Anim_Content/Button/LimitedButton_Quit")
            .GetComponent<LimitedButton>();
        ImageSwitch_Quit = gameObject.transform.Find("Anim_Content/Button/LimitedButton_Quit/ImageSwitch_Quit")
            .GetComponent<UIImageSwitch>();

        // Secondary buttons sit under OtherButtons, while the main ones sit under Button, so the
        // two groups use different path prefixes.
        LimitedButton_SavePath = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_SavePath")
            .GetComponent<LimitedButton>();
        ImageSwitch_SavePath = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_SavePath/ImageSwitch_SavePath")
            .GetComponent<UIImageSwitch>();

        LimitedButton_Notice = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Notice")
            .GetComponent<LimitedButton>();
        ImageSwitch_Notice = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Notice/ImageSwitch_Notice")
            .GetComponent<UIImageSwitch>();
        LimitedButton_Dev = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Dev")
            .GetComponent<LimitedButton>();
        ImageSwitch_Dev = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Dev/ImageSwitch_Dev")
            .GetComponent<UIImageSwitch>();

        LimitedButton_QQ = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_QQ")
            .GetComponent<LimitedButton>();
        ImageSwitch_QQ = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_QQ/ImageSwitch_QQ")
            .GetComponent<UIImageSwitch>();
        LimitedButton_Discord = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Discord")
            .GetComponent<LimitedButton>();
        ImageSwitch_Discord =
            gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Discord/ImageSwitch_Discord")
                .GetComponent<UIImageSwitch>();
        LimitedButton_Bug = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Bug")
            .GetComponent<LimitedButton>();
        ImageSwitch_Bug = gameObject.transform.Find("Anim_Content/OtherButtons/LimitedButton_Bug/ImageSwitch_Bug")
            .GetComponent<UIImageSwitch>();
        // base.Awake is called last, so any base-class setup it triggers sees these fields already
        // assigned.
        base.Awake();
    }
}
