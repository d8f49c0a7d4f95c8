/*
 * Pooled combobox row. Clear empties the list view, removes the select listeners and recycles the
 * row into Pool_ComboboxEnum. Awake looks up only the name text and the delete controls, so
 * Combobox and BoxString are not assigned here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UIWidgets;

public class UI_VE_Combobox : MonoBehaviour,I_VEComponent
{
    public Text Text_Name;
    public Transform Trans_DelTrs;
    public Button Button_DelBtn;
    public ListViewString Combobox;
    public ComboboxString BoxString;
    
    
    
    private bool _addEmpty;
    private List<object> _dataVaules;
    private UnityAction<int> _onSelectFunc;
    
    public void Clear()
    {
        Combobox.Clear();
        BoxString.ListView.OnSelect.RemoveAllListeners();
        PrefabSingleton<UIVisualElementPool>.Instance.Pool_ComboboxEnum.Recycle(transform);
    }
    public Transform GetEleTrs() {return transform;}
    public void Awake()
    {
        Text_Name = transform.Find("Text_Name").GetComponent<Text>();
        Trans_DelTrs = transform.Find("Trans_DelTrs").GetComponent<Transform>();
        // The delete button sits under Trans_DelTrs, so its lookup uses the combined path.
        Button_DelBtn = transform.Find("Trans_DelTrs/Button_DelBtn").GetComponent<Button>();
        
    }
    
}
