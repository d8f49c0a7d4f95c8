/*
 * Shows one localized heading in a record view, set from either localization key data or a plain
 * key string. Awake finds the Text by child name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIAvgRecordTitleElement : MonoBehaviour
{
    public Text Text_Title;

    public void Fresh(LocalizationKeyData titleKey)
    {
        GameHelper.SetLocalization(Text_Title, titleKey);
    }

    public void Fresh(string titleKey)
    {
        GameHelper.SetLocalization(Text_Title, titleKey);
    }

    public void Awake()
    {
        Text_Title = gameObject.transform.Find("Text_Title").GetComponent<Text>();
    }
}
