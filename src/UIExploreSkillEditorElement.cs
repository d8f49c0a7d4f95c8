/*
 * Shows one explore skill row with id and name and wires its delete, edit and import buttons to
 * the stored wrapper. Fresh sets everything synchronously.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIExploreSkillEditorElement : MonoBehaviour
{
    public VE_ExploreSkillWrapper Wrapper = null;

    public Transform Trans_Left;
    public Text Text_Id;
    public Text Text_Name;
    public Transform Trans_Right;
    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;

    public void Fresh(VE_BaseWrapper wrapper, UnityAction action,ECreatorMode mode)
    {
        // Cast with as. The id and name are then read from this field, so only a
        // VE_ExploreSkillWrapper fills the row.
        Wrapper = wrapper as VE_ExploreSkillWrapper;
        // RemoveAllListeners first, so a row refreshed many times still runs a single handler per
        // click.
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener
            (
                () =>
                {
                    // The callback runs after the delete call returns.
                    OnClickRemove();
                    action?.Invoke();
                }
            );

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => _OnClickImport());
        // BuiltIn mode enables only Import, and other modes enable only Delete and Editor.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
        Text_Id.text = Wrapper.Id.ToString();
        Text_Name.text = Wrapper.Name;
    }

    void OnClickEditor()
    {
        // Uses the Wrapper field as it is at click time.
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
        // Every child is found by a fixed path, and a missing one throws here.
        this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Left/Text_Name").GetComponent<Text>();
        this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();
    }
}
