/*
 * Shows one selectable scene filter entry. Fresh stores the filter name, shows it localized, tints
 * the background and wires the button to pass this element back to the given action. ActiveSelect
 * toggles the highlight, and Awake binds the child components Fresh uses.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIAssetSceneFilterElement : MonoBehaviour
{
    public string SceneFilterName;

    public void Fresh(string filterName, Action<UIAssetSceneFilterElement> action, Color color)
    {
        SceneFilterName = filterName;
        GameHelper.SetLocalization(Text_Folder, SceneFilterName);
        // Removing old listeners first means a reused element calls only the latest action, and a
        // null action makes clicks do nothing.
        Button_Click.onClick.RemoveAllListeners();
        Image_Bg.color = color;
        Button_Click.onClick.AddListener(() => { action?.Invoke(this); });
    }

    public void ActiveSelect(bool active)
    {
        Image_Select.gameObject.SetActive(active);
    }

    #region Editor Auto Binding

    [NonSerialized] public Image Image_Bg;
    [NonSerialized] public Image Image_Select;
    [NonSerialized] public Text Text_Folder;
    [NonSerialized] public Button Button_Click;

    public void Awake()
    {
        Image_Bg = gameObject.transform.Find("Image_Bg").GetComponent<Image>();
        Image_Select = gameObject.transform.Find("Image_Select").GetComponent<Image>();
        Text_Folder = gameObject.transform.Find("Text_Folder").GetComponent<Text>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
    }

    #endregion Editor Auto Binding
}
