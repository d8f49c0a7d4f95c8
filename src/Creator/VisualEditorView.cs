using System.Collections.Generic;
using Battlehub.RTCommon;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Views;
using UnityEngine;

namespace Creator;

/// <summary>
/// The editor's "VisualEditor" window (the config table editor): a tab for every config table type
/// (CreatorHelper.GetAllSheetTypes), the rows of the chosen table drawn by the visual element
/// pool, and a button that starts a new row of that table.
/// </summary>
[ResourceConfig("RTE/Views/VisualEditorView", false)]
public class VisualEditorView : View
{
    public FastPrefabPool Pool_TableName;
    public Transform Trans_TableContent;
    public UnityEngine.UI.Button Button_CreateConfig;

    /// <summary>
    /// 当前正在显示是哪张表格
    /// </summary>
    public VE_BaseTable CurrentShowTable;

    private readonly List<UITableNameElement> _tableNames = new List<UITableNameElement>();
    private readonly List<I_VEComponent> _contentEles = new List<I_VEComponent>();

    public static void Resgister()
    {
        IWindowManager windowManager = IOC.Resolve<IWindowManager>();
        GameObject res = GameHelper.LoadRes<GameObject>(ResourceConfigAttribute.GetResouceKey<VisualEditorView>());
        windowManager.RegisterWindow("VisualEditor", "配置表", (Sprite)null, res, true, 1);
    }

    protected override void Start()
    {
        base.Start();
        if (Pool_TableName == null)
        {
            return;
        }
        foreach (var type in CreatorHelper.GetAllSheetTypes())
        {
            var element = Pool_TableName.Alloc<UITableNameElement>();
            element.Fresh(type, this, CreatorHelper.CreatorMode, o => _tableNames.ForEach(t => t.ActiveSelect(t == o)));
            _tableNames.Add(element);
        }
        // A new row goes to the table shown now.
        Button_CreateConfig.onClick.RemoveAllListeners();
        Button_CreateConfig.onClick.AddListener(() => CurrentShowTable.CreateNew());
    }

    /// <summary>
    /// Shows the rows of the table, each drawn as the fields of its config data.
    /// </summary>
    public void ShowTableContent(VE_BaseTable table)
    {
        if (table == null)
        {
            return;
        }
        _contentEles.ForEach(o => o.Clear());
        _contentEles.Clear();
        CurrentShowTable = table;
        table.Fresh(CreatorHelper.CreatorMode);
        for (int i = 0; i < table.TableWrappers.Count; i++)
        {
            var data = table.TableWrappers[i].Data;
            if (data != null)
            {
                _contentEles.AddRange(PrefabSingleton<UIVisualElementPool>.Instance.DrawTypeUI(data, Trans_TableContent));
            }
        }
    }
}
