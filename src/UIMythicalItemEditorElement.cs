/*
 * Displays one VE_MythicalItemWrapper as a list row: Awake finds the child widgets by fixed
 * hierarchy paths, and Fresh fills in the text and icon from the wrapper and rewires three buttons
 * to its Editor, Delete and Import calls. Fresh relies on the widget fields that Awake assigns, so
 * Awake must run first. The creator mode decides which buttons can be pressed: built-in entries
 * can only be imported, and other entries can only be edited or deleted.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIMythicalItemEditorElement : MonoBehaviour
{
    public VE_MythicalItemWrapper Wrapper;

    public Transform Trans_Info;
    public Image Image_Item;
    public Text Text_Name;
    public Text Text_Des;
    public Text Text_Index;
    public Text Text_Effect;
    public Transform Trans_Button;
    public Button Button_Editor;
    public Button Button_Del;
    public Button Button_Import;

    /// <summary>
    /// Wrapper is replaced before the await, so until LoadIcon finishes the row keeps its old text
    /// and icon. Meanwhile the old Editor and Import listeners already act on the new wrapper,
    /// because they read the field.
    /// </summary>
    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_MythicalItemWrapper;
        
        await Wrapper.LoadIcon();
        Text_Name.text = Wrapper.Name;
        Text_Des.text = Wrapper.Des;
        Text_Effect.text = Wrapper.EffectDes;
        Image_Item.sprite = Wrapper.Icon;
        Text_Index.text = Wrapper.Id.ToString();
        
        // Clearing listeners before adding one keeps a single handler per button when a reused row
        // is refreshed again. Without it, each Fresh would add another call.
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        
        Button_Del.onClick.RemoveAllListeners();
        // The caller's callback runs only after Wrapper.Delete returns, and a null callback is
        // skipped.
        Button_Del.onClick.AddListener(() =>
        {
            OnClickRemove();
            action?.Invoke();
        });

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => OnClickImport());

        // Example: with mode BuiltIn, Import is enabled and Editor and Del are disabled; any other
        // mode gives the reverse.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable =  mode == ECreatorMode.BuiltIn;
    }

    async void OnClickEditor()
    {
        Wrapper.Editor();
    }
    
    async void OnClickRemove()
    {
        Wrapper.Delete();
    }

    void OnClickImport()
    {
        Wrapper.Import();
    }

    #region 通知UI生成代码

    /// <summary>
    /// Each widget is looked up by its path under this object. If a child is renamed or moved, Find
    /// returns null and the GetComponent call throws.
    /// </summary>
    public void Awake()
    {
        this.Trans_Info = this.gameObject.transform.Find("Trans_Info").GetComponent<Transform>();
        this.Image_Item = this.gameObject.transform.Find("Trans_Info/Image_Item").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Info/Top/Text_Name").GetComponent<Text>();
        this.Text_Des = this.gameObject.transform.Find("Trans_Info/Top/Text_Des").GetComponent<Text>();
        this.Text_Index = this.gameObject.transform.Find("Trans_Info/Top/Text_Index").GetComponent<Text>();
        this.Text_Effect = this.gameObject.transform.Find("Trans_Info/Bottom/Text_Effect").GetComponent<Text>();
        this.Trans_Button = this.gameObject.transform.Find("Trans_Button").GetComponent<Transform>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Button/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Button/Button_Del").GetComponent<Button>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Button/Button_Import").GetComponent<Button>();
    }

    #endregion
}
