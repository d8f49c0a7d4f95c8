/*
 * A selectable bulletin list entry that shows a localized title and description and restyles its
 * background and text colours by selection state. Awake binds its children by path.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBulletinElement : MonoBehaviour
{
    public Color ColorUnSelect;
    public Color ColorSelect;

    public UIImageSwitch ImageSwitch_BG;
    
    public Text          Text_TItle;
    public Text          Text_Des;
    public Button        Button_Select;

    public void Fresh(LocalizationKeyData titleData, LocalizationKeyData desData)
    {
        GameHelper.SetLocalization(Text_TItle, titleData);
        GameHelper.SetLocalization(Text_Des, desData);
    }

    /// <summary>
    /// true picks background index 1 and the ColorUnSelect colour, and false picks index 0 and
    /// ColorSelect, for both texts.
    /// </summary>
    public void ActiveSelected(bool active)
    {
        ImageSwitch_BG.SetImage(active ? 1 : 0);

        Color color = active ? ColorUnSelect : ColorSelect;
        Text_TItle.color = color;
        Text_Des.color = color;
    }

    public void Awake()
    {
        var tld = gameObject;
        ImageSwitch_BG = tld.transform.Find("ImageSwitch_BG").GetComponent<UIImageSwitch>();
        Text_TItle = tld.transform.Find("Text_TItle").GetComponent<Text>();
        Text_Des = tld.transform.Find("Text_Des").GetComponent<Text>();
        Button_Select = tld.transform.Find("Button_Select").GetComponent<Button>();
    }
}
