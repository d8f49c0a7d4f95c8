/*
 * Extends the TextMeshPro dropdown with two optional callbacks: one runs just before the option
 * list is built, and one receives text passed to OnInputValueChange. The most recently created
 * list object is kept in DropDownListObj.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class CustomTMP_Dropdown : TMP_Dropdown
{
    protected override void Awake()
    {
        base.Awake();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Listeners added to onValueChanged are removed when the dropdown is destroyed.
        this.onValueChanged.RemoveAllListeners();
    }

    protected override GameObject CreateDropdownList(GameObject template)
    {
        // The hook runs before the base builds the list, so it can still change options first.
        BeforeDropdownListFunc();
        DropDownListObj = base.CreateDropdownList(template);
        return DropDownListObj;
    }

    public UnityAction BeforeCreatListFunc;
    public GameObject DropDownListObj;
    public void BeforeDropdownListFunc()
    {
        if (BeforeCreatListFunc != null)
        {
            this.BeforeCreatListFunc();
        }
    }

    public UnityAction<string> OnSearchValueChange;
    public void OnInputValueChange(string text)
    {
        if (OnSearchValueChange != null)
        {
            this.OnSearchValueChange(text);
        }
    }
}
