/*
 * Builds an editor window that lists extra-animation table entries, one pooled UI element per
 * entry, filtered by built-in or mod mode. Awake finds child components by hierarchy path, and
 * Start calls FreshView, which wires the two mode toggles and the create button and then builds a
 * VE_ExtraAnimTable. ShowTableContent refreshes the table for CurMode, sorts its wrappers by Id
 * and fills the list. DeleteItem and TabelFilter refresh the table and redraw it. The chosen mode
 * is kept in PlayerPrefs under the "ExtraAnimEditor" key.
 */
using System;
using System.Collections.Generic;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ResourceConfig("RTE/Views/ExtraAnimEditorView", false)]
//额外动画编辑器
public class ExtraAnimEditorView : View
{
    
    public VE_BaseTable CurrentShowTable;
    /// <summary>
    /// Caches the last mode read or set; the getter falls back to it when the stored string is not
    /// one of the recognised values.
    /// </summary>
    private ECreatorMode _curMode;
    public FastPrefabPool Pool_ExtraAnimEle;
    public Animator Anim_Content;
    public Transform Trans_Right;
    public Transform Trans_Filter;
    public Button Button_CreateConfig;
    public Toggle Toggle_Mod;
    public Toggle Toggle_Local;
    public ScrollRect ScrollView_ExtraAnimTabel;
    private  List<UIExtraAnimEditorElement> _cacheExtraAnimElements = new List<UIExtraAnimEditorElement>();
    

    //模式切换【0：内置表，1模组表】
    public ECreatorMode CurMode {
        get
        {
            // On first access with no saved key, "Internal" is stored and BuiltIn is returned.
            if (!PlayerPrefs.HasKey("ExtraAnimEditor"))
            {
                PlayerPrefs.SetString("ExtraAnimEditor", "Internal");
                _curMode = ECreatorMode.BuiltIn;
            }
            else
            {
                // Only the four known strings are mapped. Any other stored value leaves the
                // cached _curMode unchanged.
                _curMode = PlayerPrefs.GetString("ExtraAnimEditor") switch
                {
                    "None" => ECreatorMode.BuiltIn,
                    "Internal" => ECreatorMode.BuiltIn,
                    "BuiltIn" => ECreatorMode.BuiltIn,
                    "External" => ECreatorMode.External,
                    _ => _curMode
                };
            }

            return _curMode;
        }
        set
        {
            _curMode = value;
            // Stores the enum name, so BuiltIn becomes "BuiltIn" and External becomes "External",
            // and the getter maps both back.
            PlayerPrefs.SetString("ExtraAnimEditor", _curMode.ToString());
        }
    }


    protected override void Start()
    {
        base.Start();
        FreshView();

    }

    /// <summary>
    /// Loads the prefab from this class's ResourceConfig key and registers it with the window
    /// manager under "ExtraAnimEditor".
    /// </summary>
    public static void Resgister()
    {
        var viewpath = ResourceConfigAttribute.GetResouceKey<ExtraAnimEditorView>();
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        GameObject prefab = GameHelper.LoadRes<GameObject>(viewpath);
        windowManager.RegisterWindow("ExtraAnimEditor", "额外动画表", null, prefab, true, 1);
    }


    public void FreshView()
    {
        Trans_Filter.gameObject.SetActive(true);
        // Removing listeners first stops repeated FreshView calls from stacking duplicate
        // handlers.
        Toggle_Local.onValueChanged.RemoveAllListeners();
        Toggle_Mod.onValueChanged.RemoveAllListeners();
        Toggle_Mod.onValueChanged.AddListener(o =>
        {
            if (o)
            {
                TabelFilter(ECreatorMode.External);
            }
        });
        Toggle_Local.onValueChanged.AddListener(o =>
        {
            if (o)
            {
                TabelFilter(ECreatorMode.BuiltIn);
            }
        });
        // Setting isOn fires the listener added just above, which calls TabelFilter, but only if
        // the toggle was off before.
        switch (CurMode)
        {
            case ECreatorMode.External:
                Toggle_Mod.isOn = true;
                break;
            case ECreatorMode.BuiltIn:
                Toggle_Local.isOn = true;
                break;
        }

        Button_CreateConfig.onClick.RemoveAllListeners();
        Button_CreateConfig.onClick.AddListener(() =>
        {
            CurrentShowTable.CreateNew();
        });
        // The table is rebuilt whether or not a toggle event fired above.
        CreateRoleModelTable();

    }

    public void Clear()
    {
        _ClearTableElement();
    }

    void _ClearTableElement()
    {
        // Elements go back to the pool before the cache list is emptied, so the pool can reuse
        // them.
        _cacheExtraAnimElements.ForEach(o => { Pool_ExtraAnimEle.Recycle(o.transform); });
        _cacheExtraAnimElements.Clear();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        Clear();
    }


    #region 角色界面
    /// <summary>
    /// 角色界面
    /// </summary>
    public void CreateRoleModelTable()
    {
        // Each call replaces any previous table with a new one.
        CurrentShowTable = new VE_ExtraAnimTable();
        CurrentShowTable.Fresh(CurMode);
        ShowTableContent(CurrentShowTable);
    }
    #endregion
    
    private void CloseTabels()
    {
        ScrollView_ExtraAnimTabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示额外动画列表内容
    /// </summary>
    /// <param name="table"></param>
    public async void ShowTableContent(VE_BaseTable table)
    {
        if (table != null)
        {
            // IsBusy stays true until the end-of-frame wait finishes, and the old list stays
            // visible during the 0.1 second wait.
            CreatorHelper.IsBusy = true;
            await new WaitForSeconds(.1f);
            CloseTabels();
            _ClearTableElement();
            //当前选择的造型表
            CurrentShowTable = table;
            // Each element gets DeleteItem as its callback, so deleting a row rebuilds the whole
            // list.
            UnityEngine.Events.UnityAction deleteAction = DeleteItem;
            CurrentShowTable.Fresh(CurMode);
            string typeName = table.GetType().ToString();
            // Sorts in place by Id, so Ids 5, 2 and 9 are shown as 2, 5 and 9.
            table.TableWrappers.Sort((a, b) => a.Id.CompareTo(b.Id));
            for (int i = 0; i < table.TableWrappers.Count; i++)
            {
                UIExtraAnimEditorElement element =
                    Pool_ExtraAnimEle.Alloc<UIExtraAnimEditorElement>(null);
                element.Fresh(table.TableWrappers[i], deleteAction, CurMode);
                _cacheExtraAnimElements.Add(element);
            }

            ScrollView_ExtraAnimTabel.gameObject.SetActive(true);
            await new WaitForEndOfFrame();
            CreatorHelper.IsBusy = false;
        }
    }

    public async void DeleteItem()
    {
        await new WaitForEndOfFrame();

        // This refresh uses CreatorHelper.CreatorMode, and ShowTableContent then refreshes again
        // with CurMode.
        CurrentShowTable.Fresh(CreatorHelper.CreatorMode);
        ShowTableContent(CurrentShowTable);
        // ShowTableContent is not awaited, so this module refresh starts while the list is still
        // in its 0.1 second wait.
        await MonoSingleton<CreatorProjectManager>.Instance.FreshModuleChange();
    }

    public void TabelFilter(ECreatorMode mod)
    {
        // The mode is saved before the refresh, so both the table and the element Fresh calls read
        // the new value.
        CurMode = mod;
        if (CurrentShowTable != null)
        {
            CurrentShowTable.Fresh(CurMode);
            ShowTableContent(CurrentShowTable);
        }
    }

    public void Awake()
    {
        // These paths must match the prefab hierarchy. Find returns null for a missing path, and
        // calling GetComponent on that throws.
        Pool_ExtraAnimEle = gameObject.transform.Find("View/Pool_ExtraAnimEle").GetComponent<FastPrefabPool>();
        Anim_Content = gameObject.transform.Find("View/Anim_Content").GetComponent<Animator>();
        Trans_Right = gameObject.transform.Find("View/Anim_Content/Trans_Right").GetComponent<Transform>();
        Trans_Filter = gameObject.transform.Find("View/Anim_Content/Trans_Right/Trans_Filter").GetComponent<Transform>();
        Button_CreateConfig = gameObject.transform.Find("View/Anim_Content/Trans_Right/Trans_Filter/Content/Button_CreateConfig").GetComponent<Button>();
        Toggle_Mod = gameObject.transform.Find("View/Anim_Content/Trans_Right/Trans_Filter/Content/Toggle_Mod").GetComponent<Toggle>();
        Toggle_Local = gameObject.transform.Find("View/Anim_Content/Trans_Right/Trans_Filter/Content/Toggle_Local").GetComponent<Toggle>();
        ScrollView_ExtraAnimTabel = gameObject.transform.Find("View/Anim_Content/Trans_Right/ScrollView_ExtraAnimTabel").GetComponent<ScrollRect>();
    }
}
