/*
 * Shows one attribute name with its signed change in the tip panel's colours; the two Fresh
 * overloads differ only in where the name comes from.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 幕间
/// </summary>
public class UIInterludeTipAttrElement : MonoBehaviour
{

    public Text Text_AttrNames;
    public Text Text_ChangeNum;


    /// <summary>
    /// The name comes from the attribute's localized text. Positive values get a plus sign and the
    /// add colour, so 5 shows as "+5"; 0 and -2 show as "0" and "-2" in the reduce colour.
    /// </summary>
    public void Fresh(ERoleExtraAttribute extraType,int changeValue)
    {
        Text_AttrNames.text = BattleHelper.GetLocalization(extraType).GetValue();
        if (changeValue > 0)
        {
            Text_ChangeNum.text = "+"+changeValue.ToString();
            Text_ChangeNum.color = UIInterludeTipPanel.Instance.AddColor;
        }
        else
        {
            Text_ChangeNum.text = changeValue.ToString();
            Text_ChangeNum.color = UIInterludeTipPanel.Instance.ReduceColor;
        }
    }

    /// <summary>
    /// Uses the same sign and colour formatting, with a name given by the caller.
    /// </summary>
    public void Fresh(string name,int changeValue)
    {
        Text_AttrNames.text = name;
        if (changeValue > 0)
        {
            Text_ChangeNum.text = "+" + changeValue.ToString();
            Text_ChangeNum.color = UIInterludeTipPanel.Instance.AddColor;
        }
        else
        {
            Text_ChangeNum.text = changeValue.ToString();
            Text_ChangeNum.color = UIInterludeTipPanel.Instance.ReduceColor;
        }
    }

    public void Awake()
    {
        Text_AttrNames = transform.Find("Text_AttrNames").GetComponent<Text>();
        Text_ChangeNum = transform.Find("Text_ChangeNum").GetComponent<Text>();
    }
}
