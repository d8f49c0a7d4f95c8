/*
 * Shows one character card with model icon, id, name and career, binds its buttons, and watches
 * for an icon that arrives after Fresh. Fresh draws whatever icon the wrapper holds at that
 * moment. Update fills it in later if the image is still hidden and the wrapper's icon has since
 * appeared.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UICharacterEditorElement : MonoBehaviour
{
    public VE_CharacterWrapper Wrapper = null;


    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;
    public Transform Trans_Model;
    public Image Image_Model;
    public Text Text_Id;
    public Text Text_Name;
    public Text Text_Career;

    public void Fresh(VE_BaseWrapper wrapper, UnityAction action,ECreatorMode mode)
    {
        Wrapper = wrapper as VE_CharacterWrapper;
        Text_Name.text = Wrapper.Name;
        Text_Career.text = Wrapper.CareerName;
        // With no icon yet, the image is disabled. Update uses that disabled state as its cue to
        // try again.
        Image_Model.enabled = Wrapper.Icon!=null;
        Image_Model.sprite = Wrapper.Icon;
        // Passes a 65 by 68 target to GameHelper.AdjustImage, the same size Update uses.
        GameHelper.AdjustImage(Image_Model, new Vector2(65, 68));
        Text_Id.text = Wrapper.Id.ToString();
        Button_Editor.onClick.RemoveAllListeners();
        Button_Editor.onClick.AddListener(() => OnClickEditor());
        Button_Del.onClick.RemoveAllListeners();
        Button_Del.onClick.AddListener
            (
                () =>
                {
                    // Delete runs before the caller's callback.
                    OnClickRemove();
                    action?.Invoke();
                }
            );

        Button_Import.onClick.RemoveAllListeners();
        Button_Import.onClick.AddListener(() => OnClickImport());
        // BuiltIn mode enables only Import, and any other mode enables only Delete and Editor.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
    }
    void OnClickEditor()
    {
        Wrapper.Editor();
    }

    void OnClickRemove()
    {
        Wrapper.Delete();
    }

    void OnClickImport()
    {
        Wrapper.Import();
    }

    /// <summary>
    /// Polls every frame. Once the image is enabled, the condition fails and the body stops
    /// running. For example, Fresh with a null Icon disables the image. On the first frame where
    /// Icon is non-null, Update sets the sprite, shows the image and resizes it.
    /// </summary>
    private void Update()
    {
        if (Wrapper!=null &&!Image_Model.enabled && Wrapper.Icon!=null)
        {
            Image_Model.enabled = Wrapper.Icon != null;
            Image_Model.sprite = Wrapper.Icon;
            GameHelper.AdjustImage(Image_Model, new Vector2(65, 68));
        }
    }

    public void Awake()
    {
        // The buttons sit under Top, the model under Trans_Model and the labels under Bottom. Each
        // path must exist.
        this.Button_Import = this.gameObject.transform.Find("Top/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Top/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Top/Button_Del").GetComponent<Button>();
        this.Trans_Model = this.gameObject.transform.Find("Trans_Model").GetComponent<Transform>();
        this.Image_Model = this.gameObject.transform.Find("Trans_Model/Image_Model").GetComponent<Image>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Model/Text_Id").GetComponent<Text>();
        this.Text_Name = this.gameObject.transform.Find("Bottom/Text_Name").GetComponent<Text>();
        this.Text_Career = this.gameObject.transform.Find("Bottom/Text_Career").GetComponent<Text>();
    }
}
