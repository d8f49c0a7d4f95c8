/*
 * Shows one character creation row with id and name and binds its delete, edit and import buttons
 * to the stored wrapper. All of its work happens synchronously inside Fresh.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharacterCreationEditorElement : MonoBehaviour
{
    public VE_CharacterCreatioWrapper Wrapper = null;

    public Transform Trans_Left;
    public Text Text_Id;
    public Text Text_Name;
    public Transform Trans_Right;
    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;

    public void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        // Cast with as. The id and name below come from this field, so the wrapper must be a
        // VE_CharacterCreatioWrapper.
        Wrapper = wrapper as VE_CharacterCreatioWrapper;
        // Each button is cleared before a listener is added, so calling Fresh again on the same
        // element never doubles a click.
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener
            (
                () =>
                {
                    // The delete call comes first, and the caller's callback runs after it
                    // returns.
                    OnClickRemove();
                    action?.Invoke();
                }
            );

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => _OnClickImport());
        // BuiltIn mode enables only Import, and all other modes enable only Delete and Editor.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
        Text_Id.text = Wrapper.Id.ToString();
        Text_Name.text = Wrapper.Name;
    }

    void OnClickEditor()
    {
        // The handlers read the Wrapper field when clicked rather than a captured wrapper.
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

    public void Awake()
    {
        // Each path must exist under this object, or GetComponent is called on a null result and
        // throws.
        this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Left/Text_Name").GetComponent<Text>();
        this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();
    }
}
