/*
 * Displays one source of a stat change: either a start and end value with an up or down arrow, or
 * a change in dice count. FreshElementView picks a branch from the data type and shows only the
 * matching root. SetEmptyShow hides both roots and shows a localized no-change message, while
 * Reset only hides them. Awake finds every child by its hierarchy path, so those paths must match
 * the prefab. The four colours are set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 角色属性详情-数值变化 Element
/// </summary>
public class UIItemManagementNumDetailElement : MonoBehaviour
{
    public Text Text_SourceName;

    public Transform Trans_ValueChangeRoot;
    public Text Text_Max_BG;
    public Text Text_Max;
    public Text Text_ButtomLeftValue_BG;
    public Text Text_ButtomLeftValue;
    public Image Image_AddArrow;
    public Image Image_AddArrow_01;
    public Image Image_ReduceArrow;
    public Image Image_ReduceArrow_01;
    public Text Text_BottomRightValue_BG;
    public Text Text_BottomRightValue;

    public Transform Trans_DiceChangeRoot;
    public UIImageSwitch ImageSwitch_MultiDice;
    public Text Text_ChangeDiceValue_Base;
    public Text Text_ChangeDiceValue;
    public Text Text_DiceAddMark;
    public Text Text_DiceReduceMark;

    #region 刷新显示相关
    /// <summary>
    /// Colours are chosen in the inspector: positive and negative are used for value changes,
    /// reward and punish for dice changes.
    /// </summary>
    [SerializeField] private Color _valuePositiveColor;
    [SerializeField] private Color _valueNegativeColor;
    [SerializeField] private Color _diceRewardColor;
    [SerializeField] private Color _dicePunishColor;
    #endregion

    public void Reset()
    {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// If eElementDataType matches neither case, the roots keep their previous visibility and only
    /// the name is updated.
    /// </summary>
    public void FreshElementView(UIItemManagementNumDetailElementData data)
    {
        Text_SourceName.text = data.name;

        switch (data.eElementDataType)
        {
            case EUIItemManagementNumDetailElementDataType.Value:
                Trans_ValueChangeRoot.gameObject.SetActive(true);
                Trans_DiceChangeRoot.gameObject.SetActive(false);
                // The Max badge appears only when the data describes the maximum. That same flag
                // makes the numbers below use startMaxValue and endMaxValue instead of startValue
                // and endValue.
                Text_Max_BG.gameObject.SetActive(data.isMax);

                if (data.isMax)
                {
                    // Equal values count as an increase. For example, start 5 and end 5 show the
                    // add arrow and the positive colour, while start 5 and end 3 show the reduce
                    // arrow and the negative colour.
                    Image_AddArrow.gameObject.SetActive(data.endMaxValue >= data.startMaxValue);
                    Image_ReduceArrow.gameObject.SetActive(data.endMaxValue < data.startMaxValue);

                    // Each number is written to both the _BG text and its child text, so both
                    // layers always read the same value.
                    Text_ButtomLeftValue_BG.text = data.startMaxValue.ToString();
                    Text_ButtomLeftValue.text = data.startMaxValue.ToString();
                    Text_BottomRightValue_BG.text = data.endMaxValue.ToString();
                    Text_BottomRightValue.text = data.endMaxValue.ToString();

                    // Both numbers share one colour, chosen by the direction of the whole change
                    // and not by the sign of each value.
                    Text_ButtomLeftValue.color = data.endMaxValue >= data.startMaxValue ? _valuePositiveColor : _valueNegativeColor;
                    Text_BottomRightValue.color = data.endMaxValue >= data.startMaxValue ? _valuePositiveColor : _valueNegativeColor;
                }
                else
                {
                    Image_AddArrow.gameObject.SetActive(data.endValue >= data.startValue);
                    Image_ReduceArrow.gameObject.SetActive(data.endValue < data.startValue);

                    Text_ButtomLeftValue_BG.text = data.startValue.ToString();
                    Text_ButtomLeftValue.text = data.startValue.ToString();
                    Text_BottomRightValue_BG.text = data.endValue.ToString();
                    Text_BottomRightValue.text = data.endValue.ToString();


                    Text_ButtomLeftValue.color = data.endValue >= data.startValue ? _valuePositiveColor : _valueNegativeColor;
                    Text_BottomRightValue.color = data.endValue >= data.startValue ? _valuePositiveColor : _valueNegativeColor;
                }

                break;

            case EUIItemManagementNumDetailElementDataType.Dice:
                Trans_ValueChangeRoot.gameObject.SetActive(false);
                Trans_DiceChangeRoot.gameObject.SetActive(true);
                // The count is shown without its sign, and the sign picks the colour and image
                // instead. For example, diceCount -2 shows 2 with the punish colour and image 1,
                // and +2 shows 2 with the reward colour and image 0. A count of zero is treated as
                // punish.
                Text_ChangeDiceValue_Base.text = Mathf.Abs(data.diceCount).ToString();
                Text_ChangeDiceValue.text = Mathf.Abs(data.diceCount).ToString();
                // The reduce mark follows isReduceDice alone, not the sign of diceCount, and
                // Text_DiceAddMark is not changed here.
                Text_DiceReduceMark.gameObject.SetActive(data.isReduceDice);
                Text_ChangeDiceValue.color = data.diceCount > 0 ? _diceRewardColor : _dicePunishColor;
                ImageSwitch_MultiDice.SetImage(data.diceCount > 0 ? 0 : 1);
                break;
        }
    }

    public void SetEmptyShow()
    {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
        // The text is looked up through LocalizationHandler rather than written directly.
        Text_SourceName.text = Singleton<LocalizationHandler>.Instance.GetValue("无相关数值变化", "");
    }

    public void Awake()
    {
        Text_SourceName = this.gameObject.transform.Find("Text_SourceName").GetComponent<Text>();

        // Paths are relative to this object. If a child is missing, Find returns null and the
        // chained GetComponent call throws.
        Trans_ValueChangeRoot = this.gameObject.transform.Find("Trans_ValueChangeRoot").GetComponent<Transform>();
        Text_Max_BG = this.gameObject.transform.Find("Trans_ValueChangeRoot/Text_Max_BG").GetComponent<Text>();
        Text_Max = this.gameObject.transform.Find("Trans_ValueChangeRoot/Text_Max_BG/Text_Max").GetComponent<Text>();
        Text_ButtomLeftValue_BG = this.gameObject.transform.Find("Trans_ValueChangeRoot/Text_ButtomLeftValue_BG").GetComponent<Text>();
        Text_ButtomLeftValue = this.gameObject.transform.Find("Trans_ValueChangeRoot/Text_ButtomLeftValue_BG/Text_ButtomLeftValue").GetComponent<Text>();
        Image_AddArrow = this.gameObject.transform.Find("Trans_ValueChangeRoot/Image_AddArrow").GetComponent<Image>();
        Image_AddArrow_01 = this.gameObject.transform.Find("Trans_ValueChangeRoot/Image_AddArrow/Image_AddArrow_01").GetComponent<Image>();
        Image_ReduceArrow = this.gameObject.transform.Find("Trans_ValueChangeRoot/Image_ReduceArrow").GetComponent<Image>();
        Image_ReduceArrow_01 = this.gameObject.transform.Find("Trans_ValueChangeRoot/Image_ReduceArrow/Image_ReduceArrow_01").GetComponent<Image>();
        Text_BottomRightValue_BG = this.gameObject.transform.Find("Trans_ValueChangeRoot/Text_BottomRightValue_BG").GetComponent<Text>();
        Text_BottomRightValue = this.gameObject.transform.Find("Trans_ValueChangeRoot/Text_BottomRightValue_BG/Text_BottomRightValue").GetComponent<Text>();


        Trans_DiceChangeRoot = this.gameObject.transform.Find("Trans_DiceChangeRoot").GetComponent<Transform>();
        ImageSwitch_MultiDice = this.gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice").GetComponent<UIImageSwitch>();
        Text_ChangeDiceValue_Base = this.gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_ChangeDiceValue_Base").GetComponent<Text>();
        Text_ChangeDiceValue = this.gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_ChangeDiceValue_Base/Text_ChangeDiceValue").GetComponent<Text>();
        Text_DiceAddMark = this.gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_DiceAddMark").GetComponent<Text>();
        Text_DiceReduceMark = this.gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_DiceReduceMark").GetComponent<Text>();
    }
}
