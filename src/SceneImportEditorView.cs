/*
 * Hosts the scene material table window, following the same flow as the role model window but with
 * a VE_SceneTempleTable and UISceneImportEditorElement rows. On Start the toggles pick the
 * built-in or external mode, and the choice is saved under its own PlayerPrefs key. The create
 * button adds an entry to the table that is showing. Every redraw goes through ShowTableContent,
 * which returns old rows to the pool, sorts the entries and allocates one row per entry. Awake
 * binds all components by hierarchy path and must run before the other methods.
 */
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[ResourceConfig("RTE/Views/SceneImportEditorView", false)]
public class SceneImportEditorView : View
{
    #region 静态接口

    /// <summary>
    /// Loads the view prefab from the key in this class's ResourceConfig attribute and registers it
    /// as the SceneImportEditor window.
    /// </summary>
    public static void Resgister()
    {
        var SceneImportEditorView =
            GameHelper.LoadRes<GameObject>(ResourceConfigAttribute.GetResouceKey<SceneImportEditorView>());
        IOC.Resolve<IWindowManager>().RegisterWindow("SceneImportEditor", "场景素材表", null,
            SceneImportEditorView, true, 1);
    }

    #endregion

    /// <summary>
    /// 当前正在显示是哪张表格
    /// </summary>
    public VE_BaseTable CurrentShowTable = null;

    private ECreatorMode _curMode;

    /// <summary>
    /// With no saved key, the first read writes Internal and yields BuiltIn. Setting External
    /// writes the enum name External, and the getter reads it back as External.
    /// </summary>
    public ECreatorMode CurMode
    {
        get
        {
            if (!PlayerPrefs.HasKey("SceneImportEditor"))
            {
                PlayerPrefs.SetString("SceneImportEditor", "Internal");
                _curMode = ECreatorMode.BuiltIn;
            }
            else
            {
                var res = PlayerPrefs.GetString("SceneImportEditor");
                // "None", "Internal" and "BuiltIn" read as BuiltIn. Any other stored string leaves
                // _curMode as it was.
                switch (res)
                {
                    case "None":
                    case "Internal":
                    case "BuiltIn":
                        _curMode = ECreatorMode.BuiltIn;
                        break;
                    case "External":
                        _curMode = ECreatorMode.External;
                        break;
                }
            }

            return _curMode;
        }
        set
        {
            _curMode = value;
            PlayerPrefs.SetString("SceneImportEditor", _curMode.ToString());
        }
    }

    #region 生命周期函数

    protected override void Start()
    {
        base.Start();
        FreshView();
    }

    public void FreshView()
    {
        Trans_Filter.gameObject.SetActive(true);

        //附属表切换
        Toggle_Local.onValueChanged.RemoveAllListeners();
        Toggle_Mod.onValueChanged.RemoveAllListeners();
        // Listeners are removed first so each FreshView call leaves one handler per toggle; a
        // toggle switching off does nothing.
        Toggle_Mod.onValueChanged.AddListener(delegate(bool o)
        {
            if (o) TabelFilter(ECreatorMode.External);
        });
        Toggle_Local.onValueChanged.AddListener(delegate(bool o)
        {
            if (o) TabelFilter(ECreatorMode.BuiltIn);
        });
        // The toggle event fires only if isOn actually changes. During the first Start
        // CurrentShowTable is null, so TabelFilter only stores the mode before the table is built.
        switch (CurMode)
        {
            case ECreatorMode.BuiltIn:
                Toggle_Local.isOn = true;
                break;
            case ECreatorMode.External:
                Toggle_Mod.isOn = true;
                break;
        }

        Button_CreateConfig.onClick.RemoveAllListeners();
        // The lambda reads CurrentShowTable when clicked, not when bound.
        Button_CreateConfig.onClick.AddListener(delegate { CurrentShowTable.CreateNew(); });
        CreateSceneTemplateTable();
    }

    public void CreateSceneTemplateTable()
    {
        CurrentShowTable = new VE_SceneTempleTable();
        CurrentShowTable.Fresh(CurMode);
        ShowTableContent(CurrentShowTable);
    }

    public void Clear()
    {
        _ClearTableElement();
    }

    private void _ClearTableElement()
    {
        // Every row handed out by the pool goes back to it, and the cache is emptied for the next
        // fill.
        _cacheSceneImportElements.ForEach(o => { Pool_SceneImport.Recycle(o.transform); });
        _cacheSceneImportElements.Clear();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Clear();
    }

    #endregion

    /// <summary>
    /// 关闭左右表格
    /// </summary>
    private void CloseTabels()
    {
        ScrollView_SceneImportTabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs without being awaited by its callers. CreatorHelper.IsBusy is set for the whole redraw
    /// and cleared one frame after the scroll view is shown. The scroll view is hidden while rows
    /// are rebuilt.
    /// </summary>
    async public void ShowTableContent(VE_BaseTable table)
    {
        if (table != null)
        {
            CreatorHelper.IsBusy = true;
            await new WaitForSeconds(0.1f);
            CloseTabels();
            _ClearTableElement();
            CurrentShowTable = table;
            var cbDeleteItem = new UnityEngine.Events.UnityAction(DeleteItem);
            CurrentShowTable.Fresh(CurMode);
            var typeTableName = CurrentShowTable.GetType().ToString();
            // Sorting by ascending Id means, for example, entries with Ids 5, 2, 9 get rows
            // allocated in the order 2, 5, 9.
            table.TableWrappers.Sort((a, b) => a.Id.CompareTo(b.Id));
            for (int p = 0; p < table.TableWrappers.Count; p++)
            {
                var bt = Pool_SceneImport.Alloc<UISceneImportEditorElement>();
                // DeleteItem is passed as each row's delete callback along with the current mode.
                bt.Fresh(table.TableWrappers[p], cbDeleteItem, CurMode);
                _cacheSceneImportElements.Add(bt);
            }

            ScrollView_SceneImportTabel.gameObject.SetActive(true);
            await new WaitForEndOfFrame();
            CreatorHelper.IsBusy = false;
        }
    }

    async public void DeleteItem()
    {
        await new WaitForEndOfFrame();
        // The data is first reloaded in External mode; ShowTableContent then reloads it with
        // CurMode and rebuilds the rows before the module refresh is awaited.
        CurrentShowTable.Fresh(ECreatorMode.External);
        ShowTableContent(CurrentShowTable);
        await CreatorProjectManager.Instance.FreshModuleChange();
    }

    public void TabelFilter(ECreatorMode mod)
    {
        // Assigning CurMode saves it to PlayerPrefs; the table is reloaded only when one is
        // already showing.
        CurMode = mod;
        if (CurrentShowTable != null)
        {
            CurrentShowTable.Fresh(CurMode);
            ShowTableContent(CurrentShowTable);
        }
    }

    #region 绑定组件

    protected override void Awake()
    {
        base.Awake();
        // These paths must match the prefab hierarchy; a missing path makes Find return null and
        // GetComponent throw.
        Pool_SceneImport = this.gameObject.transform.Find("View/Pool_SceneImport").GetComponent<FastPrefabPool>();
        Anim_Content = this.gameObject.transform.Find("View/Anim_Content").GetComponent<Animator>();
        Trans_Right = this.gameObject.transform.Find("View/Anim_Content/Trans_Right").GetComponent<Transform>();
        Trans_Filter = this.gameObject.transform.Find("View/Anim_Content/Trans_Right/Trans_Filter")
            .GetComponent<Transform>();
        Button_CreateConfig = this.gameObject.transform
            .Find("View/Anim_Content/Trans_Right/Trans_Filter/Content/Button_CreateConfig").GetComponent<Button>();
        Toggle_Mod = this.gameObject.transform.Find("View/Anim_Content/Trans_Right/Trans_Filter/Content/Toggle_Mod")
            .GetComponent<Toggle>();
        Toggle_Local = this.gameObject.transform.Find("View/Anim_Content/Trans_Right/Trans_Filter/Content/Toggle_Local")
            .GetComponent<Toggle>();
        ScrollView_SceneImportTabel = this.gameObject.transform
            .Find("View/Anim_Content/Trans_Right/ScrollView_SceneImportTabel").GetComponent<ScrollRect>();
    }

    #endregion

    #region 导表接口

    /// <summary>
    /// 场景素材编辑器
    /// </summary>
    public FastPrefabPool Pool_SceneImport;

    public Animator Anim_Content;
    public Transform Trans_Right;
    public Transform Trans_Filter;
    public Button Button_CreateConfig;
    public Toggle Toggle_Mod;
    public Toggle Toggle_Local;
    public ScrollRect ScrollView_SceneImportTabel;

    private List<UISceneImportEditorElement> _cacheSceneImportElements = new List<UISceneImportEditorElement>();

    #endregion
}
