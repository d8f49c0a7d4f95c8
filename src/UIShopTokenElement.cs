/*
 * Shows one resource count of a role as an icon and a number. Fresh picks the icon index and the
 * role attribute for the given token type. SetTxtDisplay then clamps the number and resizes the
 * text background so its width grows by FirstWidth for each digit.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// token资源显示元素
/// </summary>
public class UIShopTokenElement : MonoBehaviour
{
    /// <summary>
    /// Width added per shown digit; the background is FirstWidth times the digit count, e.g. 4 * 3
    /// = 12 for "250".
    /// </summary>
    public float FirstWidth = 4;
    /// <summary>
    /// Stored even when null, in which case Fresh returns after the width reset and leaves the icon
    /// and text as they were.
    /// </summary>
    public RoleData CurRole;
    
    private RectTransform _txtBgRect;
    public Image Image_SmallBg;
    public UIImageSwitch ImageSwitch_Token;
    public Image Image_TextBg;
    public Text Text_NumTxt;
    
    public void Fresh(ETokenType tokenType, RoleData tarRole)
    {
        // Resets the background to one digit wide before the early return.
        SetTxtBgWidth();
        CurRole = tarRole;
        if (CurRole == null)
        {
            return;
        }
        // Each case pairs an icon index 0 to 3 with one extra attribute; Origin shows the Parts
        // attribute. Any other token type leaves icon and text unchanged.
        switch (tokenType)
        {
            case ETokenType.Gold:
                ImageSwitch_Token.SetImage(0);
                int gold = CurRole.GetRoleExtraAttrValue(ERoleExtraAttribute.Gold);
                SetTxtDisplay(gold);
                break;
            case ETokenType.Bullet:
                ImageSwitch_Token.SetImage(1);
                int bullet = CurRole.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
                SetTxtDisplay(bullet);
                break;
            case ETokenType.Origin:
                ImageSwitch_Token.SetImage(2);
                int parts = CurRole.GetRoleExtraAttrValue(ERoleExtraAttribute.Parts);
                SetTxtDisplay(parts);
                break;
            case ETokenType.Luck:
                ImageSwitch_Token.SetImage(3);
                int luck = CurRole.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
                SetTxtDisplay(luck);
                break;
        }
    }
    
    public void SetTxtBgWidth(int txtNum = 1)
    {
        // The RectTransform is cached on first use, so Image_TextBg must already be set by Awake.
        if (_txtBgRect == null)
        {
            _txtBgRect = Image_TextBg.transform as RectTransform;
        }
        // sizeDelta is a struct, so it is copied, its width changed and the copy written back.
        Vector2 sizeVector = _txtBgRect.sizeDelta;
        sizeVector.x = FirstWidth * txtNum;
        _txtBgRect.sizeDelta = sizeVector;
    }

    public void SetTxtDisplay(int num)
    {
        // Clamps to 0..99999 so at most five digits show: 123456 shows 99999, -5 shows 0, and 42
        // shows 42 on a two-digit-wide background.
        int finalNum = 0;
        if (num >= 100000)
        {
            finalNum = 99999;
        }
        else if (num < 0)
        {
            finalNum = 0;
        }
        else
        {
            finalNum = num;
        }
        Text_NumTxt.text = finalNum.ToString();
        SetTxtBgWidth(finalNum.ToString().Length);
    }

    public void Awake()
    {
        this.Image_SmallBg = ((Component) this.gameObject.transform.Find("Image_SmallBg")).GetComponent<Image>();
        this.ImageSwitch_Token = ((Component) this.gameObject.transform.Find("Image_SmallBg/ImageSwitch_Token")).GetComponent<UIImageSwitch>();
        this.Image_TextBg = ((Component) this.gameObject.transform.Find("Image_SmallBg/Image_TextBg")).GetComponent<Image>();
        this.Text_NumTxt = ((Component) this.gameObject.transform.Find("Image_SmallBg/Text_NumTxt")).GetComponent<Text>();
    }
}
