/*
 * Shows a signed time change, coloured with the tip panel's add colour for positive values and its
 * reduce colour otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幕间
/// </summary>
public class UIInterludeTimeAttrElement : MonoBehaviour
{
    public Transform Trans_TimeIcon;
    public Text Text_GetTimeTxt;


    /// <summary>
    /// Zero counts as a reduction, and no plus sign is added, so 3 shows as "3".
    /// </summary>
    public void Fresh(int changeValue)
    {
        if (changeValue > 0)
        {
            Text_GetTimeTxt.color = UIInterludeTipPanel.Instance.AddColor;
        }
        else
        {
            Text_GetTimeTxt.color = UIInterludeTipPanel.Instance.ReduceColor;
        }

        Text_GetTimeTxt.text = changeValue.ToString();
    }

    public void Awake()
    {
        Trans_TimeIcon = transform.Find("Trans_TimeIcon").GetComponent<Transform>();
        Text_GetTimeTxt = transform.Find("Text_GetTimeTxt").GetComponent<Text>();
    }
}
