/*
 * Shows one buff row with id, name and icon, and binds its delete, edit and import buttons. Unlike
 * the skill row, Fresh awaits the icon load before doing anything else, then fills the texts, sets
 * the icon and binds the buttons in one pass.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBuffElement : MonoBehaviour
{
    public VE_BuffWrapper Wrapper = null;

    public Transform Trans_Left;
    public Text Text_Id;
    public Transform Trans_Icon;
    public Image Image_Buff;
    public Text Text_Name;
    public Transform Trans_Right;
    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;

    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action,  ECreatorMode mode)
    {
        // The as cast gives null for any other wrapper type. The field is set before the await so
        // that a later call can be detected.
        Wrapper = wrapper as VE_BuffWrapper;
        await Wrapper.LoadIcon();
        // If another Fresh replaced Wrapper during the load, this call returns and leaves the
        // texts, icon and buttons to the newer call.
        if (Wrapper != wrapper) return;
        Text_Id.text = Wrapper.Id.ToString();
        Text_Name.text = Wrapper.Name;
        Image_Buff.sprite = wrapper.Icon;
        // Hides the image when the wrapper has no icon.
        Image_Buff.enabled = wrapper.Icon!=null;
        // Until this point, listeners from an earlier call stay bound. Their handlers read the
        // Wrapper field, which already holds the new wrapper.
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => { _OnClickEditor(); });
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener(() =>
        {
            _OnClickRemove();
            action?.Invoke();
        });

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => _OnClickImport());
        // BuiltIn mode enables only Import, and every other mode enables only Delete and Editor.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
    }

    private async void _OnClickEditor()
    {
        Wrapper.Editor();
    }


    private async void _OnClickRemove()
    {
        Wrapper.Delete();
    }

    private void _OnClickImport()
    {
        Wrapper.Import();
    }
    public void Awake()
    {
        // Each lookup throws if the named child path is missing from the prefab.
        this.Trans_Left = this.gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>();
        this.Trans_Icon = this.gameObject.transform.Find("Trans_Left/Trans_Icon").GetComponent<Transform>();
        this.Image_Buff = this.gameObject.transform.Find("Trans_Left/Trans_Icon/Image_Buff").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Trans_Left/Text_Name").GetComponent<Text>();
        this.Trans_Right = this.gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        this.Button_Import = this.gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();

    }
}
