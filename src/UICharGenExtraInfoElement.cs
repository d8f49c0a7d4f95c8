/*
 * Shows the name and description of one entry in an extra-attribute info panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localization keys for one info entry; Fresh reads only Name and Des.
/// </summary>
public class SecondDes
{
    public LocalizationKeyData Name;
    public LocalizationKeyData Des;

    public LocalizationKeyData OtherDes;
}

public class UICharGenExtraInfoElement : MonoBehaviour
{
    public Text Text_ExtraName;
    public Text Text_ExtraDes;
    public Text Text_ExtraOtherDes;

    /// <summary>
    /// Sets only the name and description texts; Text_ExtraOtherDes is left unchanged.
    /// </summary>
    public async void Fresh(SecondDes des)
    {
        GameHelper.SetLocalization(Text_ExtraName, des.Name);
        GameHelper.SetLocalization(Text_ExtraDes, des.Des);
    }

    public void OnPointEnter()
    {
    }

    public void OnSelect()
    {
    }

    public void OnDeselect()
    {
    }
    
    /// <summary>
    /// Binds the three texts by child path; the name text sits under a "title" child.
    /// </summary>
    public void Awake()
    {
        Text_ExtraName = gameObject.transform.Find("title/Text_ExtraName").GetComponent<Text>();
        Text_ExtraDes = gameObject.transform.Find("Text_ExtraDes").GetComponent<Text>();
        Text_ExtraOtherDes = gameObject.transform.Find("Text_ExtraOtherDes").GetComponent<Text>();
    }
}
