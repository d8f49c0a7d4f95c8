/*
 * Shows one short localized name on the tutorial canvas. The Text is found by child name in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导画布小元素
/// </summary>
public class UITutorialPointElement : MonoBehaviour
{
    public Text Text_Name;

    public void Fresh(LocalizationKeyData name)
    {
        GameHelper.SetLocalization(Text_Name, name);
    }

    public void Awake()
    {
        Text_Name = gameObject.transform.Find("Text_Name").GetComponent<Text>();
    }
}
