/*
 * Displays one table type as a tab button with a selected and an unselected look. Fresh makes a
 * new instance of the given type, shows its table name on both labels, and sets the button to open
 * that table in the view and then pass this tab to the callback. The callback can use ActiveSelect
 * to mark the tab. Awake must run first so the widgets are bound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UITableNameElement : MonoBehaviour
{
    public VE_BaseTable TableData;
    public Button Button_TableName;
    public Transform Trans_Select;
    public Text Text_ActiveName;
    public Transform Trans_UnSelect;
    public Text Text_UnActiveName;
    /// <summary>
    /// type needs a public parameterless constructor for CreateInstance. If it does not derive from
    /// VE_BaseTable, the cast gives null and the next line throws.
    /// </summary>
    public void Fresh(System.Type type, Creator.VisualEditorView view, ECreatorMode mode = ECreatorMode.BuiltIn,UnityAction<UITableNameElement> action = null)
    {
        // Every refresh starts the tab unselected; selecting it is left to the caller through
        // ActiveSelect.
        ActiveSelect(false);
        TableData =  System.Activator.CreateInstance(type) as VE_BaseTable;
        Text_ActiveName.text = Text_UnActiveName.text = TableData.GetTableName().GetValue();
        Button_TableName.onClick.RemoveAllListeners();
        // view.ShowTableContent runs before the callback, and a null callback is skipped.
        Button_TableName.onClick.AddListener(() => {
            view.ShowTableContent(TableData);
            action?.Invoke(this);
        });
    }

    /// <summary>
    /// Exactly one of the two groups is active: true shows Trans_Select, and false shows
    /// Trans_UnSelect.
    /// </summary>
    public void ActiveSelect(bool active)
    {
        Trans_Select.gameObject.SetActive(active);
        Trans_UnSelect.gameObject.SetActive(!active);
    }
    #region 通知UI生成代码
    
    public void Awake()
    {
        this.Button_TableName = this.gameObject.transform.Find("Button_TableName").GetComponent<Button>();
        this.Trans_Select = this.gameObject.transform.Find("Button_TableName/Trans_Select").GetComponent<Transform>();
        this.Text_ActiveName = this.gameObject.transform.Find("Button_TableName/Trans_Select/Text_ActiveName").GetComponent<Text>();
        this.Trans_UnSelect = this.gameObject.transform.Find("Button_TableName/Trans_UnSelect").GetComponent<Transform>();
        this.Text_UnActiveName = this.gameObject.transform.Find("Button_TableName/Trans_UnSelect/Text_UnActiveName").GetComponent<Text>();
    }

    #endregion
}
