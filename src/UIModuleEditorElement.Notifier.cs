/*
 * Caches the module row's cover image, empty-cover placeholder, title, scrolling description and
 * action buttons by fixed child paths when Unity calls Awake, so Fresh can use them. The row has a
 * left cover area, a right text area and a button strip, and each path must match the prefab or
 * its lookup throws.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIModuleEditorElement
{
    public Transform Trans_Left;
    public Image Image_ModuleCover;
    public Transform Trans_EmptyCover;
    public Text Text_01;
    public Transform Trans_Right;
    public Text Text_Title;
    public ScrollRect ScrollView_Des;
    public Text Text_Des;
    public Transform Trans_Button;
    public Button Button_Import;
    public Button Button_Edit;
    public Button Button_Del;

    public void Awake()
    {
        Trans_Left = gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        Image_ModuleCover = gameObject.transform.Find("Trans_Left/Image_ModuleCover").GetComponent<Image>();
        // The placeholder shown instead of the cover image when a module has no icon.
        Trans_EmptyCover = gameObject.transform.Find("Trans_Left/Trans_EmptyCover").GetComponent<Transform>();
        Text_01 = gameObject.transform.Find("Trans_Left/Trans_EmptyCover/Text_01").GetComponent<Text>();
        Trans_Right = gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        Text_Title = gameObject.transform.Find("Trans_Right/Text_Title").GetComponent<Text>();
        ScrollView_Des = gameObject.transform.Find("Trans_Right/ScrollView_Des").GetComponent<ScrollRect>();
        // The description Text sits inside the ScrollRect's Viewport/Content, so long text scrolls
        // rather than overflowing.
        Text_Des = gameObject.transform.Find("Trans_Right/ScrollView_Des/Viewport/Content/Text_Des").GetComponent<Text>();
        Trans_Button = gameObject.transform.Find("Trans_Button").GetComponent<Transform>();
        // The Import, Edit and Delete buttons all sit under Trans_Button.
        Button_Import = gameObject.transform.Find("Trans_Button/Button_Import").GetComponent<Button>();
        Button_Edit = gameObject.transform.Find("Trans_Button/Button_Edit").GetComponent<Button>();
        Button_Del = gameObject.transform.Find("Trans_Button/Button_Del").GetComponent<Button>();
    }
}
