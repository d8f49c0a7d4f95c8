/*
 * A window that lets the user choose which built-in module the creator edits. Awake finds its
 * dropdown under the View child. Start fills the dropdown with the keys of the built-in module
 * configs and selects the key held in CreatorHelper.ModuleEditorInfo. Picking an entry writes that
 * key back to the shared info and refreshes it.
 */
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using Battlehub.RTCommon;
using UnityEngine;
using UnityEngine.UI;

namespace Creator;

[ResourceConfig("RTE/Views/ModuleInfoView", false)]
public class ModuleInfoView : View
{
    private string _curModuleKey;
    public  string CurrentModuleKey
    {
        get => _curModuleKey;
        set => _curModuleKey = value;
    }
    public Dropdown Dropdown_ModuleSelect;
    public List<string> AllModuleKey = new();

    public static void Resgister()
    {
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        GameObject res = GameHelper.LoadRes<GameObject>(ResourceConfigAttribute.GetResouceKey<ModuleInfoView>());
        windowManager.RegisterWindow("ModuleInfo", "设置配置的模组", (Sprite)null, res, true, 1);
    }
    
    protected override async void Start()
    {
        base.Start();
        List<ModuleConfig> moduleConfigs = MODHelper.GetModuleByMode(ECreatorMode.BuiltIn);
        AllModuleKey = moduleConfigs.Select(o => o.ModuleKey).ToList();
        Dropdown_ModuleSelect.ClearOptions();
        Dropdown_ModuleSelect.AddOptions(AllModuleKey.Select((o) => new Dropdown.OptionData()
        {
            text = o,
        }).ToList());
        // If the current key is not among the built-in keys, IndexOf gives -1 and that value is
        // assigned as is.
        Dropdown_ModuleSelect.value = AllModuleKey.IndexOf(CreatorHelper.ModuleEditorInfo.ModuleKey);
        // Old listeners are cleared so that a repeated Start does not add a second handler, and
        // the listener is added only after the initial value is set.
        Dropdown_ModuleSelect.onValueChanged.RemoveAllListeners();
        Dropdown_ModuleSelect.onValueChanged.AddListener(OnPropertyChanged);
    }

    /// <summary>
    /// The index maps straight into AllModuleKey because the options were built from that list in
    /// the same order.
    /// </summary>
    public void OnPropertyChanged(int index)
    {
        CreatorHelper.ModuleEditorInfo.ModuleKey = AllModuleKey[index];
        CreatorHelper.ModuleEditorInfo.ManualFresh();
    }
    
    protected override void Awake()
    {
        base.Awake();
        // Awake runs before Start, so the dropdown is found before Start fills it.
        Dropdown_ModuleSelect = gameObject.transform.Find("View/Dropdown_ModuleSelect").GetComponent<Dropdown>();
    }
}
