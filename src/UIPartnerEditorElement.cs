/*
 * Displays one VE_PartnerWrapper as a card with its name, source module key, id and icon, and
 * routes the Import, Editor and Delete buttons to the wrapper. Awake binds the widgets by path.
 * Fresh fills them and sets which buttons are pressable from the creator mode. Update watches for
 * an icon that arrives after Fresh. Fresh and Update share the Wrapper field and the enabled state
 * of Image_Model, which marks whether the icon has been shown yet.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIPartnerEditorElement : MonoBehaviour
{
    public VE_PartnerWrapper Wrapper;

    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;
    public Transform Trans_Model;
    public Image Image_Model;
    public Text Text_Id;
    public Text Text_Name;
    public Text Text_OrignModule;
    
    public void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_PartnerWrapper;
        Text_Name.text = Wrapper.Name;
        Text_OrignModule.text = Wrapper.SourceModuleKey;
        // A null icon leaves the image disabled, and that disabled state is what Update later
        // checks so it can fill in the icon once the wrapper has one.
        Image_Model.enabled = Wrapper.Icon != null;
        Image_Model.sprite = Wrapper.Icon;
        // AdjustImage gets the same 65 by 68 target here and in Update, each time the sprite is
        // set.
        GameHelper.AdjustImage(Image_Model, new Vector2(65, 68));
        
        Text_Id.text = Wrapper.Id.ToString();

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
        Button_Import.onClick.AddListener(() => OnClickImport());

        // BuiltIn mode enables only Import; any other mode enables only Editor and Del.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable =  mode == ECreatorMode.BuiltIn;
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
    /// Runs every frame. Once the wrapper's Icon becomes non-null while the image is still
    /// disabled, it enables the image, sets the sprite and resizes it. After that the enabled check
    /// stops any further work until Fresh disables the image again.
    /// </summary>
    private void Update()
    {
        if (Wrapper != null && !Image_Model.enabled && Wrapper.Icon != null)
        {
            Image_Model.enabled = Wrapper.Icon != null;
            Image_Model.sprite = Wrapper.Icon;
            GameHelper.AdjustImage(Image_Model, new Vector2(65, 68));
        }
    }

    #region 通知UI生成代码

    /// <summary>
    /// Each widget is looked up by its path under this object, so a renamed or moved child makes
    /// GetComponent throw.
    /// </summary>
    public void Awake()
    {
        this.Button_Import = this.gameObject.transform.Find("Top/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Top/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Top/Button_Del").GetComponent<Button>();
        this.Trans_Model = this.gameObject.transform.Find("Trans_Model").GetComponent<Transform>();
        this.Image_Model = this.gameObject.transform.Find("Trans_Model/Image_Model").GetComponent<Image>();
        this.Text_Id = this.gameObject.transform.Find("Trans_Model/Text_Id").GetComponent<Text>();
        this.Text_Name = this.gameObject.transform.Find("Bottom/Text_Name").GetComponent<Text>();
        this.Text_OrignModule = this.gameObject.transform.Find("Bottom/Text_OrignModule").GetComponent<Text>();
    }

    #endregion
}
