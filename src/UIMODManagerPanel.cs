/*
 * Drives a two-tab mod panel. One tab lists the Steam Workshop items held by SteamRuntimeManager
 * and shows details for the selected item. The other is an upload form that fills a
 * UGCUploaderData and sends it to the workshop. Awake binds every widget by its hierarchy path,
 * and Initialize then wires the controls and builds one selectable chip per tag in UGCManager.
 * Open fills the list from pools and Close returns the elements; the upload form and UpLoadItem
 * share CurrentUploadData, and Update shows the tab that CurrentTab names on each frame.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Steamworks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UIMODManagerPanel/UIMODManagerPanel", false)]
[AsyncLoadEnable(false)]
public class UIMODManagerPanel : PrefabSingleton<UIMODManagerPanel>
{
/// <summary>
/// Chooses which half of the panel Update shows; the tab toggles set it.
/// </summary>
public enum EType
{
    Module,
    Upload
}

public bool IsOpen;

/// <summary>
/// When set, the next close through OnKeyDownEscape first shows a prompt that offers to quit; it is
/// cleared before the prompt so the prompt appears once.
/// </summary>
public bool IsCloseTip;

/// <summary>
/// Item whose details fill the description area; null when the list is empty or the panel is
/// closed.
/// </summary>
public UIMODElement CurrentSelectModItemElement;

/// <summary>
/// Pooled list entries, one per workshop item, in the order of SteamUGC_AllItems.
/// </summary>
public List<UIMODElement> ModItems = new List<UIMODElement>();

/// <summary>
/// Read-only tag chips for the selected item; they are recycled and rebuilt on every selection
/// change.
/// </summary>
public List<UIModTypeElement> CacheModTypeItems = new List<UIModTypeElement>();

/// <summary>
/// Tag toggles of the upload form, created once in Initialize and released in Uninitialize.
/// </summary>
public List<UIModTypeElement> CacheModTypeSelectItems = new List<UIModTypeElement>();

public EType CurrentTab;

/// <summary>
/// Uploader data loaded from the chosen folder, or created on upload; a nonzero FileId makes
/// UpLoadItem update the item instead of creating it.
/// </summary>
public UGCUploaderData CurrentUploadData;

/// <summary>
/// Stays true while an upload is awaited, so further clicks on the upload button are ignored.
/// </summary>
private bool _isUploadItem;

public FastPrefabPool Pool_ModElement;

public FastPrefabPool Pool_ModTypeElement;

public FastPrefabPool Pool_ModTypeSelectElement;

public Animator Anim_Content;

public ToggleGroup ToggleGroup_Tab;

public Toggle Toggle_ManagementModule;

public Toggle Toggle_UploadModule;

public Button Button_Close;

public Button Button_OpenWorkshop;

public Transform Trans_ManagementModule;

public Transform Trans_ModuleDes;

public Image Image_ModuleIcon;

public Image Image_DownLoadTip;

public ScrollRect ScrollView_Title;

public Text Text_ModuleName;

public ScrollRect ScrollView_Des;

public Text Text_ModuleContent;

public Transform Trans_Empty;

public Transform Trans_Uploader;

public Transform Trans_UpLoadContent;

public InputField InputField_UpLoadContentPath;

public Text Text_UploadContentPath;

public Button Button_SelectUpLoadContentPath;

public Transform Trans_UpLoadPreview;

public InputField InputField_UpLoadPreview;

public Text Text_UpLoadPreview;

public Button Button_UpLoadPreview;

public Transform Trans_UpLoadTitle;

public InputField InputField_UpLoadTitle;

public Text Text_UpLoadTitle;

public Transform Trans_UpLoadDes;

public InputField InputField_UpLoadDes;

public Text Text_UpLoadDes;

public Transform Trans_UpLoadNode;

public InputField InputField_UpLoadNode;

public Text Text_UpLoadNodet;

public Transform Trans_Tags;

public Transform Trans_UpLoadVisibility;

public Dropdown Dropdown_UpLoadVisibility;

public Button Button_Upload;

protected override void Initialize()
{
    // Content stays hidden until Open.
    Anim_Content.gameObject.SetActive(false);
    // Clearing listeners first keeps handlers from stacking if Initialize runs more than once.
    Toggle_UploadModule.onValueChanged.RemoveAllListeners();
    Toggle_UploadModule.onValueChanged.AddListener(delegate(bool isOn)
    {
        if (isOn)
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            CurrentTab = EType.Upload;
        }
        // Runs for both on and off, so the tab being deselected also switches back to image 0.
        Toggle_UploadModule.GetComponent<UIImageSwitch>().SetImage(isOn ? 1 : 0);
    });
    // The default tab is set before its listener is attached, so no sound plays; the image and
    // CurrentTab are set by hand on the next two lines for the same reason.
    Toggle_ManagementModule.isOn = true;
    Toggle_ManagementModule.GetComponent<UIImageSwitch>().SetImage(1);
    CurrentTab = EType.Module;
    Toggle_ManagementModule.onValueChanged.RemoveAllListeners();
    Toggle_ManagementModule.onValueChanged.AddListener(delegate(bool isOn)
    {
        if (isOn)
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            CurrentTab = EType.Module;
        }
        Toggle_ManagementModule.GetComponent<UIImageSwitch>().SetImage(isOn ? 1 : 0);
    });
    Button_OpenWorkshop.onClick.RemoveAllListeners();
    Button_OpenWorkshop.onClick.AddListener(delegate
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Opens the Steam overlay browser on the game's workshop page.
        SteamFriends.ActivateGameOverlayToWebPage("https://steamcommunity.com/app/1477070/workshop/");
    });
    Button_Upload.onClick.RemoveAllListeners();
    Button_Upload.onClick.AddListener(delegate
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        UpLoadItem();
    });
    InputField_UpLoadContentPath.onEndEdit.RemoveAllListeners();
    // A path typed into the field is loaded once editing ends.
    InputField_UpLoadContentPath.onEndEdit.AddListener(delegate(string o)
    {
        SetUploadContent(o);
    });
    Button_SelectUpLoadContentPath.onClick.RemoveAllListeners();
    Button_SelectUpLoadContentPath.onClick.AddListener(delegate
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Shows a folder picker with a localized title and loads uploader data from the chosen
        // folder.
        string pathFromWindowsExplorer = FolderBrowserHelper.GetPathFromWindowsExplorer(Singleton<LocalizationHandler>.Instance.GetGlobalValue("选择MOD文件夹"));
        SetUploadContent(pathFromWindowsExplorer);
    });
    Button_UpLoadPreview.onClick.RemoveAllListeners();
    Button_UpLoadPreview.onClick.AddListener(delegate
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Writes the chosen image path into the preview field.
        FolderBrowserHelper.SelectFile(delegate(string o)
        {
            InputField_UpLoadPreview.text = o;
        }, "图片文件(*.jpg;*.png)\0*.jpg;*.png");
        // The size is checked against the field's current text; a file over 1048576 bytes only
        // raises a warning dialog, and the path stays in the field.
        if (File.Exists(InputField_UpLoadPreview.text) && new FileInfo(InputField_UpLoadPreview.text).Length > 1048576)
        {
            PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("预览图大小限制提示", "确定", "");
        }
    });
    Button_Close.onClick.RemoveAllListeners();
    // Closing by button takes the same path as the escape key, so the restart prompt applies here
    // too.
    Button_Close.onClick.AddListener(OnKeyDownEscape);
    // The chips are created with isActiveToggle true so the user can toggle them; UpLoadItem later
    // reads their Toggle_Select state.
    for (int i = 0; i < MonoSingleton<UGCManager>.Instance.AllModItemTags.Count; i++)
    {
        UIModTypeElement item = Pool_ModTypeSelectElement.Alloc<UIModTypeElement>();
        item.FreshView(MonoSingleton<UGCManager>.Instance.AllModItemTags[i], isActiveToggle: true);
        CacheModTypeSelectItems.Add(item);
    }
    // Fills the dropdown now and again on every language switch; Uninitialize removes the handler.
    OnRefreshLocalization();
    Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers += OnRefreshLocalization;
}

protected override void Uninitialize()
{
    // Returns the tag toggles to their pool so a later Initialize does not duplicate them.
    CacheModTypeSelectItems.ForEach(delegate(UIModTypeElement o)
    {
        Pool_ModTypeSelectElement.Recycle(o.transform);
    });
    CacheModTypeSelectItems.Clear();
    Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers -= OnRefreshLocalization;
}

public void OnRefreshLocalization()
{
    // UpLoadItem casts the dropdown index straight to ERemoteStoragePublishedFileVisibility, so
    // these three options must stay in the enum's value order.
    Dropdown_UpLoadVisibility.ClearOptions();
    List<Dropdown.OptionData> list = new List<Dropdown.OptionData>();
    list.Add(new Dropdown.OptionData
    {
        text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("所有人可见")
    });
    list.Add(new Dropdown.OptionData
    {
        text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("仅好友可见")
    });
    list.Add(new Dropdown.OptionData
    {
        text = Singleton<LocalizationHandler>.Instance.GetGlobalValue("仅自己可见")
    });
    Dropdown_UpLoadVisibility.AddOptions(list);
}

public async void OnKeyDownEscape()
{
    if (IsOpen)
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Close runs only after the awaited prompt completes; quitting happens only through the
        // prompt's confirm callback.
        if (IsCloseTip)
        {
            IsCloseTip = false;
            await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("MOD重启生效提示", "退出游戏_无空格", "再等等", delegate
            {
                Application.Quit();
            });
        }
        Close();
    }
}

public async void SetUploadContent(string path)
{
    // Clearing first means a folder with no valid uploader file leaves the data null, so the next
    // upload creates a new item.
    CurrentUploadData = null;
    await GetUploadFilePath(path, delegate(UGCUploaderData o)
    {
        CurrentUploadData = o;
        LoadUpLoadInfo(o);
    });
    // Set after loading because LoadUpLoadInfo also writes ContentPath. For example, choosing
    // C:/Mods/A whose saved data says D:/Old leaves the field at C:/Mods/A.
    InputField_UpLoadContentPath.text = path;
}

public async Task GetUploadFilePath(string path, UnityAction<UGCUploaderData> callback)
{
    // For example, "C:/Mods/A" becomes "C:/Mods/A/Uploader", which is read under the key
    // "Uploader"; if the check fails, the callback never runs.
    string uploaderPath = path + "/Uploader";
    if (GameHelper.ESCheckValid(uploaderPath, "Uploader"))
    {
        await GameHelper.ESLoad("Uploader", uploaderPath, delegate(UGCUploaderData o)
        {
            callback?.Invoke(o);
        });
    }
}

public void Open()
{
    if (!IsOpen)
    {
        IsOpen = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(base.gameObject);
        Anim_Content.gameObject.SetActive(true);
        // Clears any entries left from an earlier fill before building the list again.
        _ClearModItems();
        for (int i = 0; i < MonoSingleton<SteamRuntimeManager>.Instance.SteamUGC_AllItems.Count; i++)
        {
            UIMODElement item = Pool_ModElement.Alloc<UIMODElement>();
            ModItems.Add(item);
            item.FreshView(MonoSingleton<SteamRuntimeManager>.Instance.SteamUGC_AllItems[i]);
            // The first item is selected automatically so the detail area is never blank while
            // items exist.
            if (i == 0)
            {
                SetCurrentSelectModItem(item);
            }
        }
        if (ModItems.Count == 0)
        {
            // With no items, passing null clears the name, description and icon.
            SetCurrentSelectModItem(null);
        }
        // The flag is stored only by the confirm callback, so declining shows the prompt again on
        // the next Open.
        if (PlayerPrefs.GetInt("MOD存档提示") == 0)
        {
            PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt("MOD存档提示", "进行备份", "暂不需要", delegate
            {
                PlayerPrefs.SetInt("MOD存档提示", 1);
                // Opens the game's persistent data folder in the system file browser.
                System.Diagnostics.Process.Start(Application.persistentDataPath);
            }, delegate
            {
            });
        }
    }
}

public async void SetCurrentSelectModItem(UIMODElement element)
{
    // Reselecting the current item does nothing, while null always passes so the details can be
    // cleared.
    if (element != null && CurrentSelectModItemElement == element)
    {
        return;
    }
    CurrentSelectModItemElement = element;
    CacheModTypeItems.ForEach(delegate(UIModTypeElement o)
    {
        Pool_ModTypeElement.Recycle(o.transform);
    });
    CacheModTypeItems.Clear();
    if (CurrentSelectModItemElement != null)
    {
        Text_ModuleName.text = CurrentSelectModItemElement.Data.Name;
        for (int i = 0; i < CurrentSelectModItemElement.Data.Tags.Count; i++)
        {
            UIModTypeElement item = Pool_ModTypeElement.Alloc<UIModTypeElement>();
            item.FreshView(CurrentSelectModItemElement.Data.Tags[i], isActiveToggle: false);
            CacheModTypeItems.Add(item);
        }
        Text_ModuleContent.text = CurrentSelectModItemElement.Data.Des;
        // Captured before the await, because the selection may change while the sprite loads.
        string spritePath = CurrentSelectModItemElement.Data.SpriteUrl;
        // The download tip stays visible until the icon load finishes.
        Image_DownLoadTip.gameObject.SetActive(true);
        Image_ModuleIcon.enabled = true;
        await CurrentSelectModItemElement.Data.LoadSprite(Image_ModuleIcon);
        // Fits the loaded icon inside a 108 by 108 box.
        GameHelper.AdjustImage(Image_ModuleIcon, new Vector2(108f, 108f));
        // The tip is hidden only if the current selection still has the URL that was loaded; a
        // newer selection handles its own tip.
        if (CurrentSelectModItemElement != null && CurrentSelectModItemElement.Data.SpriteUrl == spritePath)
        {
            Image_DownLoadTip.gameObject.SetActive(false);
        }
    }
    else
    {
        Text_ModuleName.text = "";
        Text_ModuleContent.text = "";
        Image_DownLoadTip.gameObject.SetActive(false);
        Image_ModuleIcon.enabled = false;
    }
}

public void Close()
{
    IsOpen = false;
    PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(base.gameObject);
    Anim_Content.gameObject.SetActive(false);
    // IsCloseTip and the upload form's fields are kept across a close; only the selection, the
    // upload data and the pooled elements are reset.
    CurrentSelectModItemElement = null;
    CurrentUploadData = null;
    _ClearModItems();
    CacheModTypeItems.ForEach(delegate(UIModTypeElement o)
    {
        Pool_ModTypeElement.Recycle(o.transform);
    });
    CacheModTypeItems.Clear();
}

private void _ClearModItems()
{
    // Each element's own Clear runs before it goes back to the pool.
    for (int i = ModItems.Count - 1; i >= 0; i--)
    {
        ModItems[i].Clear();
        Pool_ModElement.Recycle(ModItems[i].transform);
    }
    ModItems.Clear();
}

public async void UpLoadItem()
{
    if (_isUploadItem)
    {
        return;
    }
    _isUploadItem = true;
    if (CurrentUploadData == null)
    {
        // With no folder loaded, the new data has FileId 0, so a new workshop item is created.
        CurrentUploadData = new UGCUploaderData();
    }
    CurrentUploadData.Title = InputField_UpLoadTitle.text;
    CurrentUploadData.PreviewPath = InputField_UpLoadPreview.text;
    CurrentUploadData.Description = InputField_UpLoadDes.text;
    CurrentUploadData.ChangeNote = InputField_UpLoadNode.text;
    CurrentUploadData.ContentPath = InputField_UpLoadContentPath.text;
    CurrentUploadData.Visibility = (ERemoteStoragePublishedFileVisibility)Dropdown_UpLoadVisibility.value;
    // Generates the config file inside the content folder before the upload reads that folder.
    ResourceLibraryHelper.SearchAndGenerateConfigFile(CurrentUploadData.ContentPath);
    // Tags are rebuilt from the toggles that are on, so a tag switched off since loading is
    // dropped.
    CurrentUploadData.Tags.Clear();
    for (int i = 0; i < CacheModTypeSelectItems.Count; i++)
    {
        if (CacheModTypeSelectItems[i].Toggle_Select.isOn)
        {
            CurrentUploadData.Tags.Add(CacheModTypeSelectItems[i].Tag);
        }
    }
    // A nonzero FileId means the item already exists, so it is updated in place.
    if (CurrentUploadData.FileId != 0uL)
    {
        await MonoSingleton<SteamRuntimeManager>.Instance.UpdateWinWorkshopItem(CurrentUploadData);
    }
    else
    {
        await MonoSingleton<SteamRuntimeManager>.Instance.CreateWinWorkshopItem(CurrentUploadData);
    }
    // The flag is cleared only after the create or update task has been awaited.
    _isUploadItem = false;
}

public void LoadUpLoadInfo(UGCUploaderData data)
{
    InputField_UpLoadTitle.text = data.Title;
    InputField_UpLoadPreview.text = data.PreviewPath;
    InputField_UpLoadNode.text = data.ChangeNote;
    InputField_UpLoadDes.text = data.Description;
    InputField_UpLoadContentPath.text = data.ContentPath;
    // This is the reverse of the cast in UpLoadItem and relies on the same option order.
    Dropdown_UpLoadVisibility.value = (int)data.Visibility;
    for (int i = 0; i < CacheModTypeSelectItems.Count; i++)
    {
        // Find returns null when the tag is missing, and that turns the toggle off.
        string text = data.Tags.Find((string o) => o == CacheModTypeSelectItems[i].Tag);
        CacheModTypeSelectItems[i].Toggle_Select.isOn = !string.IsNullOrEmpty(text);
    }
}

private void Update()
{
    // Runs every frame, so a tab change takes effect on the next frame without any refresh call.
    switch (CurrentTab)
    {
    case EType.Module:
        Trans_Uploader.gameObject.SetActive(false);
        Trans_ManagementModule.gameObject.SetActive(true);
        // The empty hint shows only on the management tab when no items are listed.
        Trans_Empty.gameObject.SetActive(ModItems.Count == 0);
        break;
    case EType.Upload:
        Trans_Empty.gameObject.SetActive(false);
        Trans_ManagementModule.gameObject.SetActive(false);
        Trans_Uploader.gameObject.SetActive(true);
        break;
    }
}

protected override void Awake()
{
    // Every path must match the prefab hierarchy; a renamed child makes Find return null and the
    // GetComponent call throws.
    Pool_ModElement = base.gameObject.transform.Find("Pool_ModElement").GetComponent<FastPrefabPool>();
    Pool_ModTypeElement = base.gameObject.transform.Find("Pool_ModTypeElement").GetComponent<FastPrefabPool>();
    Pool_ModTypeSelectElement = base.gameObject.transform.Find("Pool_ModTypeSelectElement").GetComponent<FastPrefabPool>();
    Anim_Content = base.gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
    ToggleGroup_Tab = base.gameObject.transform.Find("Anim_Content/ToggleGroup_Tab").GetComponent<ToggleGroup>();
    Toggle_ManagementModule = base.gameObject.transform.Find("Anim_Content/ToggleGroup_Tab/Toggle_ManagementModule").GetComponent<Toggle>();
    Toggle_UploadModule = base.gameObject.transform.Find("Anim_Content/ToggleGroup_Tab/Toggle_UploadModule").GetComponent<Toggle>();
    Button_Close = base.gameObject.transform.Find("Anim_Content/Button_Close").GetComponent<Button>();
    Button_OpenWorkshop = base.gameObject.transform.Find("Anim_Content/Button_OpenWorkshop").GetComponent<Button>();
    Trans_ManagementModule = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule").GetComponent<Transform>();
    Trans_ModuleDes = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_ModuleDes").GetComponent<Transform>();
    Image_ModuleIcon = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_ModuleDes/BG_HeadIcon/Image_ModuleIcon").GetComponent<Image>();
    Image_DownLoadTip = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_ModuleDes/BG_HeadIcon/Image_DownLoadTip").GetComponent<Image>();
    ScrollView_Title = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_ModuleDes/ScrollView_Title").GetComponent<ScrollRect>();
    Text_ModuleName = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_ModuleDes/ScrollView_Title/Viewport/Content/Content/Text_ModuleName").GetComponent<Text>();
    ScrollView_Des = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_ModuleDes/ScrollView_Des").GetComponent<ScrollRect>();
    Text_ModuleContent = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_ModuleDes/ScrollView_Des/Viewport/Content/Text_ModuleContent").GetComponent<Text>();
    Trans_Empty = base.gameObject.transform.Find("Anim_Content/Trans_ManagementModule/Trans_Empty").GetComponent<Transform>();
    Trans_Uploader = base.gameObject.transform.Find("Anim_Content/Trans_Uploader").GetComponent<Transform>();
    Trans_UpLoadContent = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadContent").GetComponent<Transform>();
    InputField_UpLoadContentPath = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadContent/InputField_UpLoadContentPath").GetComponent<InputField>();
    Text_UploadContentPath = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadContent/InputField_UpLoadContentPath/Text_UploadContentPath").GetComponent<Text>();
    Button_SelectUpLoadContentPath = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadContent/Button_SelectUpLoadContentPath").GetComponent<Button>();
    Trans_UpLoadPreview = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadPreview").GetComponent<Transform>();
    InputField_UpLoadPreview = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadPreview/InputField_UpLoadPreview").GetComponent<InputField>();
    Text_UpLoadPreview = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadPreview/InputField_UpLoadPreview/Text_UpLoadPreview").GetComponent<Text>();
    Button_UpLoadPreview = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadPreview/Button_UpLoadPreview").GetComponent<Button>();
    Trans_UpLoadTitle = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadTitle").GetComponent<Transform>();
    InputField_UpLoadTitle = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadTitle/InputField_UpLoadTitle").GetComponent<InputField>();
    Text_UpLoadTitle = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadTitle/InputField_UpLoadTitle/Text_UpLoadTitle").GetComponent<Text>();
    Trans_UpLoadDes = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadDes").GetComponent<Transform>();
    InputField_UpLoadDes = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadDes/InputField_UpLoadDes").GetComponent<InputField>();
    Text_UpLoadDes = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadDes/InputField_UpLoadDes/Text_UpLoadDes").GetComponent<Text>();
    Trans_UpLoadNode = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadNode").GetComponent<Transform>();
    InputField_UpLoadNode = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadNode/InputField_UpLoadNode").GetComponent<InputField>();
    Text_UpLoadNodet = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadNode/InputField_UpLoadNode/Text_UpLoadNodet").GetComponent<Text>();
    Trans_Tags = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_Tags").GetComponent<Transform>();
    Trans_UpLoadVisibility = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadVisibility").GetComponent<Transform>();
    Dropdown_UpLoadVisibility = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Content/Trans_UpLoadVisibility/Dropdown_UpLoadVisibility").GetComponent<Dropdown>();
    Button_Upload = base.gameObject.transform.Find("Anim_Content/Trans_Uploader/Button_Upload").GetComponent<Button>();
    // The fields are bound before base.Awake, which may lead on to Initialize, since Initialize
    // uses them.
    base.Awake();
}
}
