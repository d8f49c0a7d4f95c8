/*
 * Displays one VE_ItemProcessWrapper as a row with id, name, icon, an open-state toggle and label,
 * plus Delete, Editor and Import buttons that call the wrapper. Awake binds the widgets by path.
 * Fresh first awaits the wrapper's icon load, then wires the buttons, applies the creator mode and
 * fills in the display. Because all of that follows the await, nothing on the row changes until
 * LoadIcon finishes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIProcessItemElement : MonoBehaviour
{
    public VE_ItemProcessWrapper Wrapper;

    public Transform Trans_Left;
    public Text Text_Id;
    public Transform Trans_Icon;
    public Image Image_Item;
    public Text Text_Name;
    public Text Text_Module;
    public Transform Trans_Right;
    public Button Button_Del;
    public Button Button_Editor;
    public Button Button_Import;
    public Toggle Toggle_Module;
    /// <summary>
    /// Wrapper is set before the await, so while the icon loads the row's previous Editor and
    /// Import listeners already act on the new wrapper.
    /// </summary>
    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_ItemProcessWrapper;
        await Wrapper.LoadIcon();
        
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        
        Button_Del.onClick.RemoveAllListeners();
        // The caller's callback runs after Wrapper.Delete returns, and a null callback is skipped.
        Button_Del.onClick.AddListener(() =>
        {
            OnClickRemove();
            action?.Invoke();
        });

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => _OnClickImport());
      
        // BuiltIn mode enables only Import; any other mode enables only Editor and Del.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable =  mode == ECreatorMode.BuiltIn;

        Text_Id.text = Wrapper.Id.ToString();
        Text_Name.text = Wrapper.Name;
        Image_Item.sprite = Wrapper.Icon;
        // The toggle mirrors IsOpen, and the same flag picks which of two fixed strings goes
        // through GameHelper.SetLocalization into Text_Module. If isOn changes value here, the
        // toggle raises its onValueChanged event.
        Toggle_Module.isOn = Wrapper.IsOpen;
        var des = Wrapper.IsOpen ? "所有模组可用" : "特定模组开放";
        GameHelper.SetLocalization(Text_Module, des);

    }

    void OnClickEditor()
    {
        Wrapper.Editor();
    }
    
    void OnClickRemove()
    {
        Wrapper.Delete();
    }
    
    void _OnClickImport()
    {
        Wrapper.Import();
    }

    #region 通知UI生成代码

    
    /// <summary>
    /// Toggle_Module is found at the root of this object, not under Trans_Right. All paths must
    /// match the hierarchy, or GetComponent throws.
    /// </summary>
    public void Awake()
    {
        this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>();
        this.Trans_Icon = this.gameObject.transform.Find("Trans_Left/Trans_Icon").GetComponent<Transform>();
        this.Image_Item = this.gameObject.transform.Find("Trans_Left/Trans_Icon/Image_Item").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Left/Text_Name").GetComponent<Text>();
        this.Text_Module = this.gameObject.transform.Find("Trans_Left/Text_Module").GetComponent<Text>();
        this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();
        this.Toggle_Module = this.gameObject.transform.Find("Toggle_Module").GetComponent<Toggle>();
    }

    #endregion
}
