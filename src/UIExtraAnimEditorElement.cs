/*
 * Shows one extra animation card, with its name from the wrapper's config data and a preview
 * played on the idle image. It also binds delete, edit and import buttons to the wrapper. Fresh is
 * marked async but runs straight through.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIExtraAnimEditorElement : MonoBehaviour
{
    public VE_ExtraAnimWrapper Wrapper = null;

    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;
    public Image Image_Idel;
    public Text Text_Name;

    public async void Fresh(VE_BaseWrapper wrapper, UnityAction action, ECreatorMode mode)
    {
        Wrapper = wrapper as VE_ExtraAnimWrapper;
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
        Button_Import.onClick.AddListener(() => _OnClickImport());
        // BuiltIn mode enables only Import, and any other mode enables only Delete and Editor.
        Button_Del.interactable = mode != ECreatorMode.BuiltIn;
        Button_Editor.interactable = mode != ECreatorMode.BuiltIn;
        Button_Import.interactable = mode == ECreatorMode.BuiltIn;
        // The preview runs only when the image carries an RTECustomAnimConfig. Without one, only
        // the name is updated.
        var customAnim = Image_Idel.transform.GetComponent<RTECustomAnimConfig>();
        if (customAnim != null)
        {
            // ClearAllData is called before the new ConfigData is assigned, and PlayDefaultAnim
            // only after that, so playback starts with this wrapper's config in place.
            customAnim.ClearAllData();
            customAnim.ConfigData = Wrapper.ConfigData;
            customAnim.PlayDefaultAnim();
        }

        // The name comes from the config data's EffectName rather than from a Name on the wrapper.
        Text_Name.text = Wrapper.ConfigData.EffectName;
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

    public void Awake()
    {
        // The buttons are under Top, the image under Medium and the name under Bottom. Each path
        // must exist.
        this.Button_Import = this.gameObject.transform.Find("Top/Button_Import").GetComponent<Button>();
        this.Button_Editor = this.gameObject.transform.Find("Top/Button_Editor").GetComponent<Button>();
        this.Button_Del = this.gameObject.transform.Find("Top/Button_Del").GetComponent<Button>();
        this.Image_Idel = this.gameObject.transform.Find("Medium/Image_Idel").GetComponent<Image>();
        this.Text_Name = this.gameObject.transform.Find("Bottom/Text_Name").GetComponent<Text>();
    }
}
