/*
 * Fills the item row's icon, name, id text and button fields from fixed child paths when Unity
 * calls Awake, ahead of any Fresh call.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIItemEditorElement
{
    public Image Image_Item;
    public Text Text_ItemName;
    public Button Button_Editor;
    public Button Button_Del;
    public Button Button_Import;
    public Text Text_ItemIDInfo;

    public void Awake()
    {
        // The paths split the row into Left and Right halves; a path that no longer matches the
        // prefab makes Find return null, and the call then throws.
        Image_Item = gameObject.transform.Find("Left/Image_Item").GetComponent<Image>();
        Text_ItemName = gameObject.transform.Find("Right/Top/Text_ItemName").GetComponent<Text>();
        Button_Editor = gameObject.transform.Find("Right/Bottom/Button_Editor").GetComponent<Button>();
        Button_Del = gameObject.transform.Find("Right/Bottom/Button_Del").GetComponent<Button>();
        Button_Import = gameObject.transform.Find("Right/Bottom/Button_Import").GetComponent<Button>();
        Text_ItemIDInfo = gameObject.transform.Find("Right/Text_ItemIDInfo").GetComponent<Text>();
    }
}
