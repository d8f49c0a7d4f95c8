/*
 * Lists import sources from RTELayoutConfig.ImportPathList plus one extra prefab row, lets the
 * user pick one, then imports built-in resources into the project through
 * CreatorHelper.ImportAsset or the project's import API. Selecting a row stores _curImportData and
 * passes its path and type to the editor, and the builtin button then branches on that type:
 * Resources textures or audio, library prefabs, or scene textures. The scene texture case switches
 * to a filter panel whose buttons come from MODHelper.GetFilterData grouped by filter name, and a
 * second button imports the chosen group. CreatorHelper.IsBusy is raised during imports and
 * cleared after the reference configuration is regenerated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using Battlehub.RTEditor.ViewModels;
using Battlehub.RTSL.Interface;
using System.Linq;
using System;
using UnityEngine.Networking;
using Battlehub.RTSL;

public class AssetImportView : View
{
    /// <summary>
    /// Pooled import rows, ending with the prefab row that Fresh appends, so the count is one more
    /// than ImportPathList.
    /// </summary>
    [HideInInspector] public List<UIImportElement> Elements = new List<UIImportElement>();
    [HideInInspector] public List<UIAssetSceneFilterElement> FilterEles = new List<UIAssetSceneFilterElement>();
    /// <summary>
    /// Needs at least two entries: index 0 colours odd rows, index 1 even rows.
    /// </summary>
    public List<Color> Colors = new List<Color>();

    /// <summary>
    /// Decides which pair of panels SetDisplayFilterMode shows.
    /// </summary>
    public bool EnterChooseFilterMode;
    /// <summary>
    /// Set only in OnElementSelect; its Type and Key drive both import handlers.
    /// </summary>
    private RTELayoutConfig.ImportPathData _curImportData;
    private UIAssetSceneFilterElement _curSelectFilter;
    /// <summary>
    /// Filter name mapped to every SceneFilterData carrying that name; rebuilt in
    /// OpenChooseFilterMode and cleared on disable.
    /// </summary>
    private Dictionary<string, List<SceneFilterData>> _filterDictData = new Dictionary<string, List<SceneFilterData>>();
    /// <summary>
    /// Holds the preview coroutine while it runs; the completion callback clears it.
    /// </summary>
    private IEnumerator m_coCreatePreviews;

    public FastPrefabPool Pool_Buttons;
    public FastPrefabPool Pool_FilterBtn;
    public ScrollRect ScrollView_ImportView;
    public ScrollRect ScrollView_SceneTexture;
    public Transform Trans_Buttons;
    public Button Button_Builtin;
    public Button Button_External;
    public Transform Trans_ChooseFilterBtns;
    public Button Button_BuiltinScene;
    public Button Button_Cance;

    protected override void OnEnable()
    {
        base.OnEnable();

        // Listeners are removed before adding, so enabling the view again does not stack handlers
        // and fire an import twice per click.
        Button_Builtin.onClick.RemoveAllListeners();
        Button_Builtin.onClick.AddListener(() => OnBtnBuiltinClick());
        Button_External.onClick.RemoveAllListeners();
        Button_External.onClick.AddListener(() => OnBtnExternalClick());
        // Both stay disabled until a row is selected, because the handlers read _curImportData.
        Button_External.interactable = false;
        Button_Builtin.interactable = false;
        Button_BuiltinScene.onClick.RemoveAllListeners();
        Button_BuiltinScene.onClick.AddListener(OnClickBuiltnFilter);
        Button_Cance.onClick.RemoveAllListeners();
        Button_Cance.onClick.AddListener(OnClickCanceChooseMode);
        // Resets the editor's import path and type, so a selection from an earlier opening is not
        // kept.
        _SetPath("", FsImportObjectType.None);

        Fresh();
    }

    protected override void OnDisable()
    {
        // Rows are only deselected here; Fresh recycles them on the next enable.
        for (int i = 0; i < Elements.Count; i++)
        {
            Elements[i].ActiveSelect(false);
        }

        // Filter buttons go back to their pool and the grouping is cleared, so the next filter
        // mode rebuilds from current data.
        for (int i = 0; i < FilterEles.Count; i++)
        {
            var ele = FilterEles[i];
            Pool_FilterBtn.Recycle(ele.transform);
        }
        FilterEles.Clear();
        _filterDictData.Clear();

        EnterChooseFilterMode = false;
        SetDisplayFilterMode();
        _curSelectFilter = null;
    }

    public void Fresh()
    {
        // Previous rows are recycled first, so calling Fresh again does not duplicate them.
        Elements.ForEach(o => Pool_Buttons.Recycle(o.transform));
        Elements.Clear();
        var elements = RTELayoutConfig.Instance.ImportPathList;
        for (int i = 0; i < elements.Count; i++)
        {
            var data = elements[i];
            UIImportElement element = Pool_Buttons.Alloc<UIImportElement>();
            // Alternating colours: row 0 gets Colors[1], row 1 gets Colors[0], row 2 Colors[1].
            Color c = i % 2 == 1 ? Colors[0] : Colors[1];
            element.Fresh(data, OnElementSelect, c);
            Elements.Add(element);
        }

        // The prefab row continues the alternation: with 3 config rows the count is 3, odd, so it
        // gets Colors[0], as index 3 would.
        Color prefabColor = Elements.Count % 2 == 1 ? Colors[0] : Colors[1];
        UIImportElement prefabEle = Pool_Buttons.Alloc<UIImportElement>();
        // Only Type is set on this row's data; its Path and Key stay at their defaults.
        RTELayoutConfig.ImportPathData pd = new RTELayoutConfig.ImportPathData();
        pd.Type = FsImportObjectType.Prefab;
        prefabEle.Fresh(pd, OnElementSelect, prefabColor, "预制体");
        Elements.Add(prefabEle);
    }

    public void OnElementSelect(UIImportElement target)
    {
        // Exactly the clicked row ends up highlighted.
        for (int i = 0; i < Elements.Count; i++)
        {
            UIImportElement element = Elements[i];
            element.ActiveSelect(element == target);
        }
        _curImportData = target.Path;
        _SetPath(target.Path.Path, target.Path.Type);
        // Folder selection is unavailable for the prefab row; the builtin import is enabled for
        // any selected row.
        Button_External.interactable = _curImportData.Type == FsImportObjectType.Prefab ? false : true;
        Button_Builtin.interactable = true;
    }

    private void _SetPath(string path, FsImportObjectType type)
    {
        CreatorProjectManager.Instance.Editor.SetImportPathAndType(path, type);
    }

    public void OnBtnExternalClick()
    {
        var rtEditor = IOC.Resolve<IRuntimeEditor>();
        rtEditor.CreateOrActivateWindow(RuntimeWindowType.FolderSelection.ToString());
    }

    public async void OnBtnBuiltinClick()
    {
        // Busy is raised before the short wait; the branches below clear it, the prefab branch
        // only after ImportPrefab finishes.
        CreatorHelper.IsBusy = true;
        await new WaitForSeconds(0.2f);

        if (_curImportData.Type == FsImportObjectType.Prefab)
        {
            OnImoportPrefabClick();
            return;
        }
        // The config entry is found by matching its TarFolderName to the row's Key; without a
        // match nothing is imported.
        var configData = ResourceLibraryConfig.Instance.ConfigData.Find(o => o.TarFolderName == _curImportData.Key);
        if (configData == null)
        {
            CreatorHelper.IsBusy = false;
            return;
        }
        //场景导入
        if (_curImportData.Key == "SceneTexture")
        {
            // Busy is cleared because the real import waits for a filter choice; the scene key
            // still needs a config entry, which OnClickBuiltnFilter looks up again.
            CreatorHelper.IsBusy = false;
            EnterChooseFilterMode = true;
            OpenChooseFilterMode();
            return;
        }

        string resFolderName = configData.TarFolderName; //项目里的文件夹名字
        switch (_curImportData.Type)
        {
            case FsImportObjectType.Texture:
                for (int i = 0; i < configData.FolderPaths.Count; i++)
                {
                    //先遍历所有路径
                    string resPath = configData.FolderPaths[i]; //resPath是真正读取的目录
                    // Each configured folder is loaded in turn. Example: folder name Icons and
                    // texture a give AssetsPath + \Resources\Texture\Icons\a.png.
                    Texture2D[] result = Resources.LoadAll<Texture2D>(resPath);
                    await new WaitForEndOfFrame();
                    for (int j = 0; j < result.Length; j++)
                    {
                        var exportPath = CreatorHelper.AssetsPath + "\\Resources\\Texture\\" + resFolderName + "\\" + result[j].name + ".png";
                        byte[] data = GetTextureByte(result[j]);
                        var directory = $"{resPath}\\{result[j].name}";
                        // Imports are awaited one at a time, so assets are added sequentially.
                        await CreatorHelper.ImportAsset(exportPath, "", data, configData.ContentTypeId, result[j].name);
                    }
                }

                break;
            case FsImportObjectType.Audio:
                for (int i = 0; i < configData.FolderPaths.Count; i++)
                {
                    //先遍历所有路径
                    string resPath = configData.FolderPaths[i]; //resPath是真正读取的目录
                    AudioClip[] result = Resources.LoadAll<AudioClip>(resPath);
                    await new WaitForEndOfFrame();
                    for (int j = 0; j < result.Length; j++)
                    {
                        string exportPath = CreatorHelper.AssetsPath + "\\Resources\\Audio\\" + resFolderName + "\\" + result[j].name + ".mp3";
                        // Audio passes null data; ImportAsset gets only the path, content type and
                        // name.
                        await CreatorHelper.ImportAsset(exportPath, "", null, configData.ContentTypeId, result[j].name);
                    }
                }

                break;
        }

        // The reference configuration is regenerated once, after all imports of this click.
        CreatorMenu.GenerateReferenceConfigure();
        await new WaitForEndOfFrame();
        CreatorHelper.IsBusy = false;
    }

    /// <summary>
    /// The bytes come from the preview utility's CreatePreviewData, not from the texture's own
    /// encoding.
    /// </summary>
    public byte[] GetTextureByte(Texture2D data)
    {
        var _resourcePreview = IOC.Resolve<IResourcePreviewUtility>();
        var d = _resourcePreview.CreatePreviewData(data, true);
        return d;
    }

    public async void OnImoportPrefabClick()
    {
        IProjectAsync m_project = IOC.Resolve<IProjectAsync>();

        // Loads the importable items under the prefab library path as one root item.
        ProjectItem importRoot = await m_project.Safe.LoadImportItemsAsync("RTE/Library/PrefabLibrary", true);

        var allItems = importRoot.Flatten(true);

        IResourcePreviewUtility m_resourcePreview = IOC.Resolve<IResourcePreviewUtility>();
        // Previews are built first; the callback then imports the flattened items, so
        // StartCoroutine needs this component active until it finishes.
        m_coCreatePreviews = m_resourcePreview.CoCreatePreviews(allItems, () =>
        {
            Editor.IsBusy = false;
            m_coCreatePreviews = null;
            ImportPrefab(m_project, allItems);
        });
        StartCoroutine(m_coCreatePreviews);
    }

    private async void ImportPrefab(IProjectAsync project, ProjectItem[] array)
    {
        // Reference configuration is regenerated only after the whole import completes.
        await project.Safe.ImportAsync(array);
        CreatorMenu.GenerateReferenceConfigure();
        await new WaitForEndOfFrame();
        CreatorHelper.IsBusy = false;
    }

    public void OpenChooseFilterMode()
    {
        // Shows the filter panel before its buttons are rebuilt.
        SetDisplayFilterMode();
        for (int i = 0; i < FilterEles.Count; i++)
        {
            Pool_FilterBtn.Recycle(FilterEles[i].transform);
        }
        FilterEles.Clear();
        _curSelectFilter = null;
        _filterDictData.Clear();
        List<SceneFilterData> datas = MODHelper.GetFilterData();
        List<string> allFilterNames = new List<string>();

        // The list keeps first-seen order and the dictionary groups entries. Example: entries
        // named A, B, A give buttons A then B, with A holding two entries.
        for (int i = 0; i < datas.Count; i++)
        {
            var data = datas[i];
            if (!allFilterNames.Contains(data.FilterName))
                allFilterNames.Add(data.FilterName);
            if (_filterDictData.ContainsKey(data.FilterName))
                _filterDictData[data.FilterName].Add(data);
            else
            {
                List<SceneFilterData> filters = new List<SceneFilterData>();
                filters.Add(data);
                _filterDictData.Add(data.FilterName, filters);
            }
        }

        for (int i = 0; i < allFilterNames.Count; i++)
        {
            var filterName = allFilterNames[i];
            var element = Pool_FilterBtn.Alloc<UIAssetSceneFilterElement>();
            Color c = i % 2 == 1 ? Colors[0] : Colors[1];
            // A click on a filter button only selects it; importing waits for Button_BuiltinScene.
            element.Fresh(filterName, OnClickExportSceneTexture, c);
            FilterEles.Add(element);
        }
    }

    public void OnClickExportSceneTexture(UIAssetSceneFilterElement filterEle)
    {
        _curSelectFilter = filterEle;
        for (int i = 0; i < FilterEles.Count; i++)
        {
            UIAssetSceneFilterElement element = FilterEles[i];
            element.ActiveSelect(element == _curSelectFilter);
        }
    }

    public async void OnClickBuiltnFilter()
    {
        // Nothing happens unless a filter with a non-empty name is selected.
        if (_curSelectFilter != null && !string.IsNullOrEmpty(_curSelectFilter.SceneFilterName))
        {
            string targetFilterName = _curSelectFilter.SceneFilterName;
            if (!string.IsNullOrEmpty(targetFilterName))
            {
                var configData = ResourceLibraryConfig.Instance.ConfigData.Find(o => o.TarFolderName == _curImportData.Key);
                if (configData == null) return;
                CreatorHelper.IsBusy = true;
                await new WaitForSeconds(0.2f);
                string resFolderName = configData.TarFolderName;
                List<SceneFilterData> needExportSceneTexture = _filterDictData[targetFilterName];
                for (int i = 0; i < needExportSceneTexture.Count; i++)
                {
                    var fd = needExportSceneTexture[i];
                    // Entries without a sprite key are skipped, as are sprites that fail to load.
                    if (fd.SceneSprtie != null && !string.IsNullOrEmpty(fd.SceneSprtie.Key))
                    {
                        Sprite loadSpr = null;
                        // The callback assigns loadSpr; it is checked after the await completes.
                        await ResourceLibraryHelper.GetResLoad(new TextureResourceReference()
                        {
                            Key = fd.SceneSprtie.Key,
                            ReferenceType = ETextureReferenceType.SceneTexture
                        }, (o) => loadSpr = o);

                        if (loadSpr == null) continue;
                        await new WaitForEndOfFrame();
                        // The file is named after the sprite's texture, so sprites sharing one
                        // texture write to the same path.
                        var exportPath = CreatorHelper.AssetsPath + "\\Resources\\Texture\\" + resFolderName + "\\" + loadSpr.texture.name + ".png";
                        byte[] data = GetTextureByte(loadSpr.texture);
                        await CreatorHelper.ImportAsset(exportPath, "", data, configData.ContentTypeId, loadSpr.texture.name);
                        await new WaitForEndOfFrame();
                    }
                }

                CreatorMenu.GenerateReferenceConfigure();
                await new WaitForEndOfFrame();
                CreatorHelper.IsBusy = false;
            }
        }
    }

    public void OnClickCanceChooseMode()
    {
        // Cancelling only switches panels; filter buttons and selection remain until reopened or
        // disabled.
        EnterChooseFilterMode = false;
        SetDisplayFilterMode();
    }

    /// <summary>
    /// The two panel pairs are always toggled opposite to each other.
    /// </summary>
    private void SetDisplayFilterMode()
    {
        if (EnterChooseFilterMode)
        {
            ScrollView_ImportView.gameObject.SetActive(false);
            ScrollView_SceneTexture.gameObject.SetActive(true);
            Trans_Buttons.gameObject.SetActive(false);
            Trans_ChooseFilterBtns.gameObject.SetActive(true);
        }
        else
        {
            ScrollView_ImportView.gameObject.SetActive(true);
            ScrollView_SceneTexture.gameObject.SetActive(false);
            Trans_Buttons.gameObject.SetActive(true);
            Trans_ChooseFilterBtns.gameObject.SetActive(false);
        }
    }

    #region 组件自动生成的GetComponent部分

    /// <summary>
    /// References are resolved by child path; renaming or moving one of these children makes Find
    /// return null and GetComponent throw.
    /// </summary>
    public void Awake()
    {
        Pool_Buttons = gameObject.transform.Find("Pool_Buttons").GetComponent<FastPrefabPool>();
        Pool_FilterBtn = gameObject.transform.Find("Pool_FilterBtn").GetComponent<FastPrefabPool>();
        ScrollView_ImportView = gameObject.transform.Find("Medium/ScrollView_ImportView").GetComponent<ScrollRect>();
        ScrollView_SceneTexture = gameObject.transform.Find("Medium/ScrollView_SceneTexture").GetComponent<ScrollRect>();
        Trans_Buttons = gameObject.transform.Find("Trans_Buttons").GetComponent<UnityEngine.Transform>();
        Button_Builtin = gameObject.transform.Find("Trans_Buttons/Button_Builtin").GetComponent<Button>();
        Button_External = gameObject.transform.Find("Trans_Buttons/Button_External").GetComponent<Button>();
        Trans_ChooseFilterBtns = gameObject.transform.Find("Trans_ChooseFilterBtns").GetComponent<UnityEngine.Transform>();
        Button_BuiltinScene = gameObject.transform.Find("Trans_ChooseFilterBtns/Button_BuiltinScene").GetComponent<Button>();
        Button_Cance = gameObject.transform.Find("Trans_ChooseFilterBtns/Button_Cance").GetComponent<Button>();
    }

    #endregion 组件自动生成的GetComponent部分
}
