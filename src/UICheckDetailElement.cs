/*
 * Shows one line of a check breakdown: a source name with either a numeric change or a change in
 * dice count. SetValueElement and SetDiceElement each show their own root and hide the other.
 * Reset hides both roots. SetEmptyShow hides both and puts a localized fixed message in the name
 * text. Each value has a base text and a child text that get the same string, and only the child
 * is recolored. The colors are set in the inspector.
 */
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UICheckDetailElement : MonoBehaviour {

    public Text Text_SourceName;

    public Transform Trans_ValueChangeRoot;
    public Transform Trans_ValueAddMark;
    public Transform Trans_ValueReduceMark;
    public Transform Trans_ValueMultipleMark;
    public Text Text_ChangeValue_Base;
    public Text Text_ChangeValue;
    
    public Transform Trans_DiceChangeRoot;
    public UIImageSwitch ImageSwitch_MultiDice;
    public Text Text_ChangeDiceValue_Base;
    public Text Text_ChangeDiceValue;
    public Text Text_DiceAddMark;
    public Text Text_DiceReduceMark;

    [SerializeField] private Color _valuePositiveColor;
    [SerializeField] private Color _valueNegativeColor;
    [SerializeField] private Color _diceRewardColor;
    [SerializeField] private Color _dicePunishColor;


    public void Reset() {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Example: 3 shows "3" with the add mark and the positive color. -3 shows "-3", because
    /// ToString keeps the sign, with the negative color. 0 hides the mark and uses the negative
    /// color.
    /// </summary>
    public void SetValueElement(string name, int changeValue) {
        Trans_ValueChangeRoot.gameObject.SetActive(true);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
        
        Text_SourceName.text = name;
        Text_ChangeValue_Base.text = changeValue.ToString();
        Text_ChangeValue.text = changeValue.ToString();
        
        
        // Only the add mark is switched here. The reduce and multiple marks keep whatever state
        // they already had.
        Trans_ValueAddMark.gameObject.SetActive(changeValue > 0);
        Text_ChangeValue.color = changeValue > 0 ? _valuePositiveColor : _valueNegativeColor;
    }

    public void SetDiceElement(string name, int diceCount, bool isReduceDice) {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(true);

        Text_SourceName.text = name;
        // Shows the count without its sign. The sign shows only as color and image: -2 gives "2",
        // the punish color and image 1. A count of 0 is treated as negative.
        Text_ChangeDiceValue_Base.text = Mathf.Abs(diceCount).ToString();
        Text_ChangeDiceValue.text = Mathf.Abs(diceCount).ToString();

        // The reduce mark depends only on isReduceDice, not on the sign of diceCount.
        // Text_DiceAddMark is never changed here.
        Text_DiceReduceMark.gameObject.SetActive(isReduceDice);
        Text_ChangeDiceValue.color = diceCount > 0 ? _diceRewardColor : _dicePunishColor;
        
        ImageSwitch_MultiDice.SetImage(diceCount > 0 ? 0 : 1);
        

        // The mark's color is updated only while the mark is shown, so a hidden mark keeps its
        // last color.
        if (isReduceDice) {
            Text_DiceReduceMark.color = diceCount > 0 ? _diceRewardColor : _dicePunishColor;
        }
    }

    public void SetEmptyShow() {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
        // The message comes from a fixed localization key looked up in LocalizationHandler.
        Text_SourceName.text = LocalizationHandler.Instance.GetValue("无相关数值变化");
    }

    /// <summary>
    /// Several children sit deep in the hierarchy, so they are found by slash-separated paths from
    /// this object.
    /// </summary>
    public void Awake() {
        Transform tempV;
        tempV = gameObject.transform.Find("Text_SourceName");
        Text_SourceName = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Trans_ValueChangeRoot");
        Trans_ValueChangeRoot = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Trans_ValueChangeRoot/AddRoot/Trans_ValueAddMark");
        Trans_ValueAddMark = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Trans_ValueChangeRoot/AddRoot/Trans_ValueReduceMark");
        Trans_ValueReduceMark = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Trans_ValueChangeRoot/AddRoot/Trans_ValueMultipleMark");
        Trans_ValueMultipleMark = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Trans_ValueChangeRoot/Text_ChangeValue_Base");
        Text_ChangeValue_Base = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Trans_ValueChangeRoot/Text_ChangeValue_Base/Text_ChangeValue");
        Text_ChangeValue = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Trans_DiceChangeRoot");
        Trans_DiceChangeRoot = tempV.GetComponent<Transform>();
        tempV = gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice");
        ImageSwitch_MultiDice = tempV.GetComponent<UIImageSwitch>();
        tempV = gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_ChangeDiceValue_Base");
        Text_ChangeDiceValue_Base = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_ChangeDiceValue_Base/Text_ChangeDiceValue");
        Text_ChangeDiceValue = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_DiceAddMark");
        Text_DiceAddMark = tempV.GetComponent<Text>();
        tempV = gameObject.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_DiceReduceMark");
        Text_DiceReduceMark = tempV.GetComponent<Text>();
    }
}
