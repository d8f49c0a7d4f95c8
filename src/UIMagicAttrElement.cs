/*
 * Draws a current and a maximum value as image-based digits, such as 45 / 120. Fresh splits each
 * number into hundreds, tens and units, shows each digit through a UIImageSwitch, and hides
 * leading zero digits. Awake must run before Fresh, because it fills every digit reference by its
 * child path under Trans_ExtraAttrValue.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMagicAttrElement : MonoBehaviour
{
    public ERoleExtraAttribute CurEleType;

    public Transform Trans_ExtraAttrValue;
    public Transform Trans_Base;

    public Transform Trans_CurValue;   //带动画效果的值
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
        // None returns before any digit is touched, so the numbers already on screen stay as they
        // are.
        if (extraAttrType == ERoleExtraAttribute.None)
        {
            return;
        }

        switch (extraAttrType)
        {
            case ERoleExtraAttribute.CurrentHp:
                break;
            case ERoleExtraAttribute.CurrentSan:
                break;
            case ERoleExtraAttribute.CurrentMp:
                break;
        }

        // Only the last three digits are drawn. For 125 the digits are 1, 2, 5, and 1234 draws as
        // 2, 3, 4.
        int hundredValue = curValue % 1000 / 100; //百位
        int decadeValue = curValue % 100 / 10;    //十位
        int unitValue = curValue % 10;    //个位
        // A zero hundreds digit is hidden rather than drawn as a leading 0.
        ImageSwitch_CurValueHundred.gameObject.SetActive(hundredValue > 0);
        ImageSwitch_CurValueHundred.SetImage(hundredValue);
        // Tens must stay visible under a nonzero hundreds digit, so 105 reads 105 and not 15.
        // Without hundreds, a zero tens digit is hidden, so 7 shows only its unit.
        if (hundredValue > 0)
        {
            ImageSwitch_CurValueDecade.gameObject.SetActive(true);
        }
        else
        {
            ImageSwitch_CurValueDecade.gameObject.SetActive(decadeValue > 0);
        }
        ImageSwitch_CurValueDecade.SetImage(decadeValue);
        // The unit digit is always visible, so a value of 0 still draws a single 0.
        ImageSwitch_CurValueUnit.gameObject.SetActive(true);
        ImageSwitch_CurValueUnit.SetImage(unitValue);

        // The maximum follows the same three-digit rules, e.g. 120 gives 1, 2, 0 with all three
        // shown.
        int maxHundredValue = maxValue % 1000 / 100; //百位
        int maxDecadeValue = maxValue % 100 / 10;    //十位
        int maxUnitValue = maxValue % 10;            //个位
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

    public void Awake()
    {
        // Each reference is found by a fixed child path. If a child is renamed, Find returns null
        // and GetComponent throws, so the paths must match the prefab hierarchy exactly.
        this.Trans_ExtraAttrValue = this.gameObject.transform.Find("Trans_ExtraAttrValue").GetComponent<Transform>();
        this.Trans_Base = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_Base").GetComponent<Transform>();
        this.Trans_CurValue = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue").GetComponent<Transform>();
        this.ImageSwitch_CurValueHundred = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue/ImageSwitch_CurValueHundred").GetComponent<UIImageSwitch>();
        this.ImageSwitch_CurValueDecade = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue/ImageSwitch_CurValueDecade").GetComponent<UIImageSwitch>();
        this.ImageSwitch_CurValueUnit = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_CurValue/ImageSwitch_CurValueUnit").GetComponent<UIImageSwitch>();
        this.Image_Slash = this.gameObject.transform.Find("Trans_ExtraAttrValue/Image_Slash").GetComponent<Image>();
        this.Trans_MaxValue = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue").GetComponent<Transform>();
        this.ImageSwitch_MaxValueHundred = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue/ImageSwitch_MaxValueHundred").GetComponent<UIImageSwitch>();
        this.ImageSwitch_MaxValueDecade = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue/ImageSwitch_MaxValueDecade").GetComponent<UIImageSwitch>();
        this.ImageSwitch_MaxValueUnit = this.gameObject.transform.Find("Trans_ExtraAttrValue/Trans_MaxValue/ImageSwitch_MaxValueUnit").GetComponent<UIImageSwitch>();
    }
}
