/*
 * Shows one source row of a character number breakdown: either a signed value change or a dice
 * count change, with the two roots toggled so only one is visible. SetEmptyShow hides both roots
 * and writes a localized placeholder as the name, and Reset hides both without touching the name.
 * Awake binds the children by path before any setter runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacterNumDetailElement : MonoBehaviour
{
    /// <summary>
    /// Inspector colours: the value colours tint plain changes, and the dice colours tint dice
    /// counts, each chosen by sign.
    /// </summary>
    [SerializeField]
    private Color _valuePositiveColor;
    [SerializeField]
    private Color _valueNegativeColor;
    [SerializeField]
    private Color _diceRewardColor;
    [SerializeField]
    private Color _dicePunishColor;
    
    public Text      Text_SourceName;
    
    public Transform Trans_ValueChangeRoot;
    public Transform Trans_ValueAddMark;
    public Transform Trans_ValueReduceMark;
    public Transform Trans_ValueMultipleMark;
    public Text      Text_Max;
    public Text      Text_ChangeValue_Base;
    public Text      Text_ChangeValue;
    
    public Transform Trans_DiceChangeRoot;
    public UIImageSwitch ImageSwitch_MultiDice;
    public Text      Text_ChangeDiceValue_Base;
    
    public Text      Text_ChangeDiceValue;
    public Text      Text_DiceAddMark;
    public Text      Text_DiceReduceMark;
    
    
    public void Reset()
    {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// The number is written twice, to a base text and to an overlaid text; only the overlay is
    /// tinted.
    /// </summary>
    public void SetValueElement(string name, int changeValue, bool isMax = false)
    {
        Trans_ValueChangeRoot.gameObject.SetActive(true);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
        
        Text_SourceName.text = name;

        Text_ChangeValue_Base.text = changeValue.ToString();
        Text_ChangeValue.text = changeValue.ToString();
        
        // The add mark and the positive colour need a value above 0: 5 shows "5" with the mark, -3
        // shows "-3" without it, and 0 shows "0" in the negative colour.
        Trans_ValueAddMark.gameObject.SetActive(changeValue > 0);

        Text_ChangeValue.color = changeValue > 0 ? _valuePositiveColor:_valueNegativeColor;

        Text_Max.gameObject.SetActive(isMax);
    }

    /// <summary>
    /// Both texts show the absolute count, so only colour and sprite carry the sign: 2 gives "2",
    /// the reward colour and image 0, while -2 or 0 give "2" or "0", the punish colour and image 1.
    /// </summary>
    public void SetDiceElement(string name, int diceCount, bool isReduceDice)
    {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(true);
        
        Text_SourceName.text = name;

        Text_ChangeDiceValue_Base.text = Mathf.Abs(diceCount).ToString();
        Text_ChangeDiceValue.text = Mathf.Abs(diceCount).ToString();
        
        // isReduceDice alone decides whether the reduce mark shows, and the mark is recoloured by
        // the count's sign only when it is shown.
        Text_DiceReduceMark.gameObject.SetActive(isReduceDice);

        Text_ChangeDiceValue.color = diceCount > 0 ? _diceRewardColor :_dicePunishColor;
        ImageSwitch_MultiDice.SetImage(diceCount > 0 ? 0 : 1);
        
        if (isReduceDice)
        {
            Text_DiceReduceMark.color = diceCount > 0 ? _diceRewardColor :_dicePunishColor;
        }
    }

    public void SetEmptyShow()
    {
        Trans_ValueChangeRoot.gameObject.SetActive(false);
        Trans_DiceChangeRoot.gameObject.SetActive(false);
        
        // The placeholder text is looked up through the localization handler by this key.
        Text_SourceName.text = Singleton<LocalizationHandler>.Instance.GetValue("无相关数值变化");
    }

    /// <summary>
    /// Each lookup uses a fixed child path, and the overlay texts are nested under their base
    /// texts. A missing child makes Awake throw.
    /// </summary>
    public void Awake()
    {
        var tld = gameObject;
        Text_SourceName = tld.transform.Find("Text_SourceName").GetComponent<Text>();
        Trans_ValueChangeRoot = tld.transform.Find("Trans_ValueChangeRoot").GetComponent<Transform>();
        Trans_ValueAddMark = tld.transform.Find("Trans_ValueChangeRoot/AddRoot/Trans_ValueAddMark").GetComponent<Transform>();
        Trans_ValueReduceMark = tld.transform.Find("Trans_ValueChangeRoot/AddRoot/Trans_ValueReduceMark").GetComponent<Transform>();
        Trans_ValueMultipleMark = tld.transform.Find("Trans_ValueChangeRoot/AddRoot/Trans_ValueMultipleMark").GetComponent<Transform>();
        Text_Max = tld.transform.Find("Trans_ValueChangeRoot/AddRoot/Text_Max").GetComponent<Text>();
        Text_ChangeValue_Base = tld.transform.Find("Trans_ValueChangeRoot/Text_ChangeValue_Base").GetComponent<Text>();
        Text_ChangeValue = tld.transform.Find("Trans_ValueChangeRoot/Text_ChangeValue_Base/Text_ChangeValue").GetComponent<Text>();
        Trans_DiceChangeRoot = tld.transform.Find("Trans_DiceChangeRoot").GetComponent<Transform>();
        ImageSwitch_MultiDice = tld.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice").GetComponent<UIImageSwitch>();
        Text_ChangeDiceValue_Base = tld.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_ChangeDiceValue_Base").GetComponent<Text>();
        Text_ChangeDiceValue = tld.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_ChangeDiceValue_Base/Text_ChangeDiceValue").GetComponent<Text>();
        Text_DiceAddMark = tld.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_DiceAddMark").GetComponent<Text>();
        Text_DiceReduceMark = tld.transform.Find("Trans_DiceChangeRoot/ImageSwitch_MultiDice/Text_DiceReduceMark").GetComponent<Text>();
    }
}
