/*
 * Binds one trait row in an editor list. Awake fetches the child texts and buttons by fixed
 * hierarchy paths. Fresh then fills the texts from a wrapper's Id, Name and Des, and routes the
 * three buttons to the wrapper's Editor, Delete and Import, with the mode deciding which buttons
 * can be pressed. Awake must have run before Fresh touches those references.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UITraitEditorElement : MonoBehaviour
{
    public VE_TraitDataWrapper Wrapper;
    public Transform Trans_Left;
    public Text Text_Id;
    public Text Text_Name;
    public Text Text_Type;
    public Transform Trans_Right;
    public Button Button_Del;
    public Button Button_Editor;
    public Button Button_Import;
    
    #region Internal    
    /// <summary>
    /// The cast yields null for any wrapper that is not a VE_TraitDataWrapper, and the text
    /// assignments below read from it, so callers must pass that type.
    /// </summary>
    public void Fresh(VE_BaseWrapper wrapper,UnityAction action,ECreatorMode mode)
    {
        this.Wrapper = wrapper as VE_TraitDataWrapper;
        
        // Fresh may run again on the same row. Removing each button's listeners first keeps a
        // single handler per button, so a click does not also fire handlers bound to an earlier
        // wrapper or callback.
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() =>
        {
            this.OnClickEditor();
        });
        
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener(() =>
        {
            this.OnClickRemove();
            // The caller's action runs only after the wrapper's Delete has returned.
            action?.Invoke();
        });
        
        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() =>
        {
            this._OnClickImport();
        });
        
        // BuiltIn rows can only be imported; every other mode allows edit and delete but not
        // import.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
        Text_Id.text = this.Wrapper.Id.ToString();
        Text_Name.text = this.Wrapper.Name;
        Text_Type.text = this.Wrapper.Des;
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
    #endregion

    #region Generate
    /// <summary>
    /// Each lookup uses a fixed child path, so a missing child makes Find return null and
    /// GetComponent then throws. These assignments also replace any references set in the
    /// inspector.
    /// </summary>
    public void Awake()
    {
        this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Left/Text_Name").GetComponent<Text>();
        this.Text_Type = this.gameObject.transform.Find("Trans_Left/Text_Type").GetComponent<Text>();
        this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();
    }
    #endregion
}
