/*
 * Shows one extra attribute of a battle role as a name, a slider and a number, plus a state label
 * for HP and sanity. SetElement stores the role and the attribute and refreshes at once.
 * UpdateElementShow can be called again later to refresh after the values change. Nothing is drawn
 * unless the role, its Data and a real attribute are all present.
 */
using Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色状态管理界面-属性Element
/// </summary>
public class UIItemManagementRoleAttrElement : MonoBehaviour
{
    public BattleRole Role;
    public ERoleExtraAttribute ExtraAttr;

    public Slider Slider_AttrValue;
    public UIImageSwitch ImageSwitch_SliderBackground;
    public UIImageSwitch ImageSwitch_SliderFill;
    public Text Text_AttrNum;
    public Text Text_AttrName;
    public Text Text_StateInfo;

    public void Reset()
    {
        Role = null;
        ExtraAttr = ERoleExtraAttribute.None;
        Text_StateInfo.gameObject.SetActive(false);
    }

    public void SetElement(BattleRole role, ERoleExtraAttribute extraAttr)
    {
        Role = role;
        ExtraAttr = extraAttr;
        UpdateElementShow();
    }

    /// <summary>
    /// 刷新属性显示
    /// </summary>
    public void UpdateElementShow()
    {
        // When this check fails, the previous display stays as it was; Reset only hides the state
        // text.
        if (Role != null && Role.Data != null && ExtraAttr != ERoleExtraAttribute.None)
        {
            GameHelper.SetLocalization(Text_AttrName, BattleHelper.GetLocalizationKeyData(ExtraAttr));

            //获取当前属性值和最大值
            int curValue = Role.Data.GetRoleExtraAttrValue(ExtraAttr);
            int maxValue = Role.Data.GetRoleExtraAttrMaxValue(ExtraAttr);
            // A positive max gives a ratio and text in the form cur/max; for example, 30 of 120
            // gives 0.25 and "30/120". A max of zero or less skips the division, empties the
            // slider and shows only the current value.
            if (maxValue > 0)
            {
                float per = (float)curValue / maxValue;         //比例
                Slider_AttrValue.value = per;
                Text_AttrNum.text = curValue.ToString() + "/" + maxValue.ToString();
            }
            else
            {
                Slider_AttrValue.value = 0;
                Text_AttrNum.text = curValue.ToString();
            }

            //刷新状态显示
            if (ExtraAttr == ERoleExtraAttribute.CurrentHp)
            {
                // For HP, the state text shows the role's life state, and both the background and
                // the fill use image 0.
                Text_StateInfo.gameObject.SetActive(true);
                GameHelper.SetLocalization(Text_StateInfo, BattleHelper.GetName(Role.Data.LifeState));
                ImageSwitch_SliderBackground.SetImage(0);
                ImageSwitch_SliderFill.SetImage(0);
            }
            else if (ExtraAttr == ERoleExtraAttribute.CurrentSan)
            {
                Text_StateInfo.gameObject.SetActive(true);

                GameHelper.SetLocalization(Text_StateInfo, BattleHelper.GetName(Role.Data.SanState));
                ImageSwitch_SliderBackground.SetImage(1);
                // Sanity fill images 2 to 5 match Full, None, Weak and Collapse. Any other
                // SanState leaves the fill image unchanged.
                switch (Role.Data.SanState)
                {
                    case ESanState.Full:
                        ImageSwitch_SliderFill.SetImage(2);
                        break;

                    case ESanState.None:
                        ImageSwitch_SliderFill.SetImage(3);
                        break;

                    case ESanState.Weak:
                        ImageSwitch_SliderFill.SetImage(4);
                        break;

                    case ESanState.Collapse:
                        ImageSwitch_SliderFill.SetImage(5);
                        break;
                }
            }
            else if (ExtraAttr == ERoleExtraAttribute.CurrentMp)
            {
                // MP uses image 1 for both background and fill and has no state label. Any other
                // attribute only hides the label and keeps whatever slider images were set before.
                ImageSwitch_SliderBackground.SetImage(1);
                ImageSwitch_SliderFill.SetImage(1);
                Text_StateInfo.gameObject.SetActive(false);
            }
            else
                Text_StateInfo.gameObject.SetActive(false);
        }
    }

    public void Awake()
    {
        Slider_AttrValue = this.gameObject.transform.Find("Slider_AttrValue").GetComponent<Slider>();
        ImageSwitch_SliderBackground = this.gameObject.transform.Find("Slider_AttrValue/ImageSwitch_SliderBackground").GetComponent<UIImageSwitch>();
        ImageSwitch_SliderFill = this.gameObject.transform.Find("Slider_AttrValue/Fill Area/ImageSwitch_SliderFill").GetComponent<UIImageSwitch>();
        Text_AttrNum = this.gameObject.transform.Find("Slider_AttrValue/Text_AttrNum").GetComponent<Text>();
        Text_AttrName = this.gameObject.transform.Find("Text_AttrName").GetComponent<Text>();
        Text_StateInfo = this.gameObject.transform.Find("Text_StateInfo").GetComponent<Text>();
    }
}
