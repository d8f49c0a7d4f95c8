/*
 * A caption entry that pairs a localized description with a sprite; Install sets both after Awake
 * has found the two children by path.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICaptionElement : MonoBehaviour
{
    public Text  Text_Des;
    public Image Image_Caption;

    public void Install(string des, Sprite sprite)
    {
        GameHelper.SetLocalization(Text_Des, des);
        Image_Caption.sprite = sprite;
    }
    
    public void Awake()
    {
        var tld = gameObject;
        Text_Des = tld.transform.Find("Des/Text_Des").GetComponent<Text>();
        Image_Caption = tld.transform.Find("Image_Caption").GetComponent<Image>();
    }
}
