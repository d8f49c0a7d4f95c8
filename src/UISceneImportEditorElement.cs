/*
 * Displays one VE_SceneTempleWrapper as a card with a name and a preview image, and Import, Editor
 * and Delete buttons that call the wrapper. Awake binds the widgets by path. Fresh wires the
 * buttons and applies the mode first, then fills in the name and preview only when the wrapper has
 * TemplateData. With null TemplateData, the name and preview keep whatever the row showed before.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UISceneImportEditorElement : MonoBehaviour
{
    public VE_SceneTempleWrapper Wrapper;

    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;
    public Image Image_ScenePreview;
    public Text Text_Name;


    
    
    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_SceneTempleWrapper;
       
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
        
        if (Wrapper.TemplateData != null)
        {
            // The SceneTemName value is used when it exists with a non-empty TarKey; otherwise the
            // plain TemplateName is shown.
            if (Wrapper.TemplateData.SceneTemName != null && !string.IsNullOrEmpty(Wrapper.TemplateData.SceneTemName.TarKey))
            {
                Text_Name.text = Wrapper.TemplateData.SceneTemName.GetValue();
            }
            else
            {
                Text_Name.text = Wrapper.TemplateData.TemplateName;
            }
            
            // previewSpr stays null unless ScenePreviewImg has a non-empty Key and the load
            // callback supplies a sprite. A null result clears the image and writes a debug
            // message with the template name, passing 4 as the second argument.
            Sprite previewSpr = null;
            if (Wrapper.TemplateData.ScenePreviewImg != null && !string.IsNullOrEmpty(Wrapper.TemplateData.ScenePreviewImg.Key))
            {
                await ResourceLibraryHelper.GetResLoad(Wrapper.TemplateData.ScenePreviewImg, o=>{previewSpr=o;});
            }
            
            Image_ScenePreview.sprite = previewSpr;
            if (previewSpr == null)
            {
                GameHelper.MyDebug("未获取到场景缩略图:"+Wrapper.TemplateData.TemplateName, 4);
            }
        }

        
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
    /// Each widget is looked up by its path under this object, so a renamed or moved child makes
    /// GetComponent throw.
    /// </summary>
    public void Awake()
    {
        this.Button_Import = this.gameObject.transform.Find("Top/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Top/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Top/Button_Del").GetComponent<Button>();
        this.Image_ScenePreview = this.gameObject.transform.Find("Preview/Image_ScenePreview").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Bottom/Text_Name").GetComponent<Text>();
    }

    #endregion
}
