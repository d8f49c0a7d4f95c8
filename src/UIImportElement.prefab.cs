/*
 * Draws one selectable import-path entry. Fresh binds a path, label, background color and click
 * callback, and ActiveSelect shows or hides its selection highlight.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Rewired;

public class UIImportElement : MonoBehaviour
{
    public RTELayoutConfig.ImportPathData Path;
    public Image Image_Bg;
    public Image Image_Select;
    public Text Text_Folder;
    public Button Button_Click;

    public void Fresh(RTELayoutConfig.ImportPathData path, Action<UIImportElement> action, Color color, string name = "")
    {
        Path = path;

        // A non-empty name is treated as a localization key; otherwise the label comes from the
        // path's own name data.
        if (!string.IsNullOrEmpty(name))
        {
            GameHelper.SetLocalization(Text_Folder, name);
        }
        else
        {
            Text_Folder.text = Path.NameData.GetValue();    
        }
        
        // Clearing first keeps a reused element from firing callbacks left by earlier Fresh calls;
        // the callback receives this element.
        Button_Click.onClick.RemoveAllListeners();
        Image_Bg.color = color;
        Button_Click.onClick.AddListener(() =>
        {
            action?.Invoke(this);
        });
    }

    public void ActiveSelect(bool active)
    {
        Image_Select.gameObject.SetActive(active);
    }

    public void Awake()
    {
        Image_Bg = this.gameObject.transform.Find("Image_Bg").GetComponent<Image>();
        Image_Select = this.gameObject.transform.Find("Image_Select").GetComponent<Image>();
        Text_Folder = this.gameObject.transform.Find("Text_Folder").GetComponent<Text>();
        Button_Click = this.gameObject.transform.Find("Button_Click").GetComponent<Button>();
    }
}
