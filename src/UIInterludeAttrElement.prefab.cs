/*
 * Shows a role's current and maximum value for one extra attribute (HP, MP or San, chosen by its
 * icon) as sprite digits split into hundreds, tens and units. Fresh resets the colors, picks the
 * icon, then hides leading zero digits of each number. SetBgAndNumColor recolors the digit and
 * slash images and the background images under Trans_Base. RestAllColor applies white digits on
 * DefaultBaseColor.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIInterludeAttrElement : MonoBehaviour
{
    /// <summary>
    /// Background color used by RestAllColor, and so by every Fresh that gets past the None check.
    /// </summary>
    private Color32 DefaultBaseColor = new Color32(52, 50, 62, 255);

    public UIImageSwitch ImageSwitch_ExtraAttrIcon;
    public Transform Trans_ExtraAttrValue;
    public Transform Trans_Base;
    public Transform Trans_CurValue;
    public UIImageSwitch ImageSwitch_CurValueHundred;
    public UIImageSwitch ImageSwitch_CurValueDecade;
    public UIImageSwitch ImageSwitch_CurValueUnit;
    public Image Image_Slash;
    public Transform Trans_MaxValue;
    public UIImageSwitch ImageSwitch_MaxValueHundred;
    public UIImageSwitch ImageSwitch_MaxValueDecade;
    public UIImageSwitch ImageSwitch_MaxValueUnit;

    public void Fresh(ERoleExtraAttribute extraAttrType, int curValue, int maxValue)
    {
        // None returns before anything is touched, leaving the previous icon, digits and colors in
        // place.
        if (extraAttrType == ERoleExtraAttribute.None)
        {
            return;
        }

        // Colors are reset on each Fresh, so custom colors must be applied with SetBgAndNumColor
        // after Fresh, not before.
        RestAllColor();
            
        // Other attribute types leave the icon on whatever image it showed before.
        if (extraAttrType == ERoleExtraAttribute.CurrentHp)
        {
            ImageSwitch_ExtraAttrIcon.SetImage(0);
        }
        else if (extraAttrType == ERoleExtraAttribute.CurrentMp)
        {
            ImageSwitch_ExtraAttrIcon.SetImage(1);
        }
        else if (extraAttrType == ERoleExtraAttribute.CurrentSan)
        {
            ImageSwitch_ExtraAttrIcon.SetImage(2);
        }

        // Digits are taken modulo 1000, so only 0 to 999 display as given: 1234 shows 234, and a
        // negative value yields negative digits because C# % keeps the dividend's sign.
        int curHundredValue = (curValue % 1000) / 100;
        int curDecadeValue = (curValue % 100) / 10;
        int curUnitValue = curValue % 10;

        ImageSwitch_CurValueHundred.gameObject.SetActive(curHundredValue > 0);
        ImageSwitch_CurValueHundred.SetImage(curHundredValue);
        // The tens digit is forced visible when there is a hundreds digit, so inner zeros show.
        // 205 gives hundreds 2, tens 0 and units 5 and displays all three, while 7 hides both
        // leading digits and shows only 7.
        if (curHundredValue > 0)
        {
            ImageSwitch_CurValueDecade.gameObject.SetActive(true);
        }
        else
        {
            ImageSwitch_CurValueDecade.gameObject.SetActive(curDecadeValue > 0);
        }

        ImageSwitch_CurValueDecade.SetImage(curDecadeValue);
        // Units are always shown, so a value of 0 displays as a single 0.
        ImageSwitch_CurValueUnit.gameObject.SetActive(true);
        ImageSwitch_CurValueUnit.SetImage(curUnitValue);

        // Same digit split and zero hiding as for the current value.
        int maxHundredValue = (maxValue % 1000) / 100;
        int maxDecadeValue = (maxValue % 100) / 10;
        int maxUnitValue = maxValue % 10;
        ImageSwitch_MaxValueHundred.gameObject.SetActive(maxHundredValue > 0);
        ImageSwitch_MaxValueHundred.SetImage(maxHundredValue);
        if (maxHundredValue > 0)
        {
            ImageSwitch_MaxValueDecade.gameObject.SetActive(true);
        }
        else
        {
            ImageSwitch_MaxValueDecade.gameObject.SetActive(maxDecadeValue > 0);
        }

        ImageSwitch_MaxValueDecade.SetImage(maxDecadeValue);
        ImageSwitch_MaxValueUnit.gameObject.SetActive(true);
        ImageSwitch_MaxValueUnit.SetImage(maxUnitValue);
    }

    public void SetBgAndNumColor(Color numColor, Color bgColor)
    {
        // Digit images include inactive ones, so currently hidden digits already carry the color
        // when a later Fresh shows them.
        List<Image> whiteNumImage = _GetAllFontImg();
        // Without includeInactive, only active images under Trans_Base are recolored.
        Image[] baseBgImage = Trans_Base.GetComponentsInChildren<Image>();
        for (int i = 0; i < whiteNumImage.Count; i++)
        {
            whiteNumImage[i].color = numColor;
        }

        for (int i = 0; i < baseBgImage.Length; i++)
        {
            baseBgImage[i].color = bgColor;
        }
    }

    public void RestAllColor()
    {
        SetBgAndNumColor(Color.white, DefaultBaseColor);
    }
    
    private List<Image> _GetAllFontImg()
    {
        List<Image> allImage = new List<Image>(); 
        Image[] tCurImage = Trans_CurValue.GetComponentsInChildren<Image>(true);
        allImage.AddRange(tCurImage);
        
        Image[] tMaxImage = Trans_MaxValue.GetComponentsInChildren<Image>(true);
        allImage.AddRange(tMaxImage);
        
        allImage.Add(Image_Slash);
        return allImage;
    }

    public void Awake()
    {
        ImageSwitch_ExtraAttrIcon = this.gameObject.transform.Find("ImageSwitch_ExtraAttrIcon").GetComponent<UIImageSwitch>();
        Trans_ExtraAttrValue = this.gameObject.transform.Find("Trans_ExtraAttrValue").GetComponent<Transform>();
        Trans_Base = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_Base").GetComponent<Transform>();
        Trans_CurValue = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue").GetComponent<Transform>();
        ImageSwitch_CurValueHundred = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue/ImageSwitch_CurValueHundred").GetComponent<UIImageSwitch>();
        ImageSwitch_CurValueDecade = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue/ImageSwitch_CurValueDecade").GetComponent<UIImageSwitch>();
        ImageSwitch_CurValueUnit = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue/ImageSwitch_CurValueUnit").GetComponent<UIImageSwitch>();
        Image_Slash = this.gameObject.transform.Find("Trans_ExtraAttrValue/Image_Slash").GetComponent<Image>();
        Trans_MaxValue = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue").GetComponent<Transform>();
        ImageSwitch_MaxValueHundred = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue/ImageSwitch_MaxValueHundred").GetComponent<UIImageSwitch>();
        ImageSwitch_MaxValueDecade = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue/ImageSwitch_MaxValueDecade").GetComponent<UIImageSwitch>();
        ImageSwitch_MaxValueUnit = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue/ImageSwitch_MaxValueUnit").GetComponent<UIImageSwitch>();
    }
}
