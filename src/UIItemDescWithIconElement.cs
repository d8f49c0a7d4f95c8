/*
 * Fills a row with a name text, an extra description and an icon chosen by index through the image
 * switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemDescWithIconElement : MonoBehaviour
{
    public Text Text_Name;
    public Transform Trans_Icon;
    public UIImageSwitch ImageSwitch_SkillIcon;
    public Text Text_AddDesc;

    public void SetElement(string desc, string addDesc, int index)
    {
        // When a text ends with a newline, its last two characters are cut, so "Burn\r\n" becomes
        // "Burn". Null or empty text is passed through unchanged.
        if (string.IsNullOrEmpty(desc) == false && desc.EndsWith("\n"))
        {
            desc = desc.Remove(desc.Length - 1);
            desc = desc.Remove(desc.Length - 1);
        }
        if (string.IsNullOrEmpty(addDesc) == false && addDesc.EndsWith("\n"))
        {
            addDesc = addDesc.Remove(addDesc.Length - 1);
             addDesc = addDesc.Remove(addDesc.Length - 1);
        }
        Text_Name.text = desc;
        Text_AddDesc.text = addDesc;
        ImageSwitch_SkillIcon.SetImage(index);
    }

    /// <summary>
    /// Binds the child widgets by path, overwriting anything assigned in the inspector.
    /// </summary>
    public void Awake()
    {
        Text_Name = this.gameObject.transform.Find("Text_Name").GetComponent<Text>();
        Trans_Icon = this.gameObject.transform.Find("Trans_Icon").GetComponent<Transform>();
        ImageSwitch_SkillIcon = this.gameObject.transform.Find("Trans_Icon/ImageSwitch_SkillIcon").GetComponent<UIImageSwitch>();
        Text_AddDesc = this.gameObject.transform.Find("Text_AddDesc").GetComponent<Text>();
    }
}
