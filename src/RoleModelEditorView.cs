/*
 * Hosts the role model table window. On Start it binds the mode toggles and the create button,
 * builds a VE_RoleModelTable and fills a scroll view with pooled row elements, one per table
 * entry. The chosen mode, built-in or external, is kept in PlayerPrefs so it survives restarts.
 * Switching mode, deleting a row and the first build all redraw through ShowTableContent, which
 * recycles the old rows before allocating new ones. Awake must run first, since the other methods
 * use the components it looks up.
 */
using System;
using System.Collections.Generic;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[ResourceConfig("RTE/Views/RoleModelEditorView", false)]
public class RoleModelEditorView : View
{
    #region 静态接口

    /// <summary>
    /// Loads the view prefab from the key given by this class's ResourceConfig attribute and
    /// registers it with the window manager under the window id RoleModelEditor.
    /// </summary>
    public static void Resgister()
    {
        var roleModelView =
            GameHelper.LoadRes<GameObject>(ResourceConfigAttribute.GetResouceKey<RoleModelEditorView>());
        IOC.Resolve<IWindowManager>()
            .RegisterWindow("RoleModelEditor", "人物模型表", null, roleModelView, true, 1);
    }

    #endregion
    /// <summary>
    /// 当前正在显示是哪张表格
    /// </summary>
    public VE_BaseTable CurrentShowTable = null;

    private ECreatorMode _curMode;

    /// <summary>
    /// Backed by the RoleModelEditor PlayerPrefs key. On a first read with no key it writes
    /// Internal and returns BuiltIn. The setter stores the enum name, so setting External writes
    /// External, which the getter maps back to External.
    /// </summary>
    public ECreatorMode CurMode
    {
        get
        {
            if (!PlayerPrefs.HasKey("RoleModelEditor"))
            {
                PlayerPrefs.SetString("RoleModelEditor", "Internal");
                _curMode = ECreatorMode.BuiltIn;
            }
            else
            {
                var res = PlayerPrefs.GetString("RoleModelEditor");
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
            PlayerPrefs.SetString("RoleModelEditor", _curMode.ToString());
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
        // RemoveAllListeners above keeps repeated FreshView calls from stacking handlers. Only the
        // toggle that turns on acts, so the one turning off does not switch the mode back.
        Toggle_Mod.onValueChanged.AddListener(delegate(bool o)
        {
            if (o) TabelFilter(ECreatorMode.External);
        });
        Toggle_Local.onValueChanged.AddListener(delegate(bool o)
        {
            if (o) TabelFilter(ECreatorMode.BuiltIn);
        });
        // Setting isOn raises onValueChanged only when the value changes. On the first Start
        // CurrentShowTable is still null, so TabelFilter only stores the mode and the table is
        // built below.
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
        // CurrentShowTable is read at click time, so the button acts on whichever table is showing
        // then.
        Button_CreateConfig.onClick.AddListener(delegate { CurrentShowTable.CreateNew(); });

        CreateRoleModelTable();
    }

    public void Clear()
    {
        _ClearTableElement();
    }

    private void _ClearTableElement()
    {
        // Returns every cached row to the pool and empties the list, so the next fill starts from
        // no rows.
        _cacheRoleModelElements.ForEach(o => { Pool_RoleModel.Recycle(o.transform); });
        _cacheRoleModelElements.Clear();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Clear();
    }

    #endregion

    public void CreateRoleModelTable()
    {
        CurrentShowTable = new VE_RoleModelTable();
        CurrentShowTable.Fresh(CurMode);
        ShowTableContent(CurrentShowTable);
    }

    public FastPrefabPool Pool_RoleModel;
    public Animator Anim_Content;
    public Transform Trans_Right;
    public Transform Trans_Filter;
    public Button Button_CreateConfig;
    public Toggle Toggle_Mod;
    public Toggle Toggle_Local;
    public ScrollRect ScrollView_RoleModelTabel;

    /// <summary>
    /// 关闭左右表格
    /// </summary>
    private void CloseTabels()
    {
        ScrollView_RoleModelTabel.gameObject.SetActive(false);
    }

    private List<UIRoleModelEditorElement> _cacheRoleModelElements = new List<UIRoleModelEditorElement>();

    /// <summary>
    /// Callers do not await this and carry on at once. IsBusy stays true from the start until the
    /// frame after the rows are shown; a null table does nothing.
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
              // Entries are sorted by ascending Id before rows are allocated, so rows are created
              // in Id order.
              table.TableWrappers.Sort ((a, b) => a.Id.CompareTo(b.Id));

                //2. 重新生成
                for (var p = 0; p < table.TableWrappers.Count; p++)
                {
                    var bt = Pool_RoleModel.Alloc<UIRoleModelEditorElement>();
                    bt.Fresh(table.TableWrappers[p], cbDeleteItem, CurMode);
                    _cacheRoleModelElements.Add(bt);
                }
            ScrollView_RoleModelTabel.gameObject.SetActive(true);
            await new WaitForEndOfFrame();
            CreatorHelper.IsBusy = false;
        }
    }

    async public void DeleteItem()
    {
        await new WaitForEndOfFrame();
        // Reloads the table data in External mode, then redraws it, with ShowTableContent
        // reloading again using CurMode, and awaits the project module refresh.
        CurrentShowTable.Fresh(ECreatorMode.External);
        ShowTableContent(CurrentShowTable);
        await CreatorProjectManager.Instance.FreshModuleChange();
    }

    public void TabelFilter(ECreatorMode mod)
    {
        // The setter writes the mode to PlayerPrefs before the table is reloaded and redrawn.
        CurMode = mod;
        if (CurrentShowTable != null)
        {
            CurrentShowTable.Fresh(CurMode);
            ShowTableContent(CurrentShowTable);
        }
    }

    #region 绑定组件

    public void Awake()
    {
        // Each component is found by its path under this object; if a path does not match the
        // prefab, Find returns null and the GetComponent call throws.
        Pool_RoleModel = this.gameObject.transform.Find("View/Pool_RoleModel").GetComponent<FastPrefabPool>();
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
        ScrollView_RoleModelTabel = this.gameObject.transform
            .Find("View/Anim_Content/Trans_Right/ScrollView_RoleModelTabel").GetComponent<ScrollRect>();
    }

    #endregion
}
