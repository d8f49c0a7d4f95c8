/*
 * Holds one description line; Fresh replaces its text, and Awake finds the label by child name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 幕间
/// </summary>
public class UIInterludeTipElement : MonoBehaviour
{
    public Text Text_Des;

    public void Fresh(string Des)
    {
        Text_Des.text = Des;
    }

    public void Awake()
    {
        Text_Des = transform.Find("Text_Des").GetComponent<Text>();
    }
}
