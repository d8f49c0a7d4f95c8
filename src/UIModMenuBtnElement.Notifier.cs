/*
 * Caches the title Text of a menu button when Unity calls Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UIModMenuBtnElement
{
    public Text Text_Title;

    public void Awake()
    {
        Text_Title = gameObject.transform.Find("Text_Title").GetComponent<Text>();
    }
}
