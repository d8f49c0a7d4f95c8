/*
 * Fills this row's UI fields when Unity calls Awake, by finding fixed child paths under this
 * GameObject; Fresh in the other half of the class relies on these fields being set first.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIInterludeVacatEditorElement
{
    public Transform Trans_Left;
    public Text Text_Id;
    public Text Text_Name;
    public Transform Trans_Right;
    public Button Button_Import;
    public Button Button_Editor;
    public Button Button_Del;

    public void Awake()
    {
        // Each path must match the prefab's hierarchy; if a child is renamed or moved, Find
        // returns null and GetComponent throws.
        Trans_Left = gameObject.transform.Find("Trans_Left").GetComponent<Transform>();
        Text_Id = gameObject.transform.Find("Trans_Left/Text_Id").GetComponent<Text>();
        Text_Name = gameObject.transform.Find("Trans_Left/Text_Name").GetComponent<Text>();
        Trans_Right = gameObject.transform.Find("Trans_Right").GetComponent<Transform>();
        Button_Import = gameObject.transform.Find("Trans_Right/Button_Import").GetComponent<Button>();
        Button_Editor = gameObject.transform.Find("Trans_Right/Button_Editor").GetComponent<Button>();
        Button_Del = gameObject.transform.Find("Trans_Right/Button_Del").GetComponent<Button>();
    }
}
