/*
 * Fills a TMP dropdown with the language names from the LocalizationHandler singleton each time
 * the view is enabled, preselects the current language and routes each selection to
 * ChangeLanguege. Registration does nothing when no handler instance exists. Because registration
 * also calls SetLauguage once, enabling the view reapplies the current language.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

//编辑器设置界面
public class RTESettingView : MonoBehaviour
{
    [SerializeField] public TMP_Dropdown LanguageDrop;

    void OnEnable()
    {
        _Register();
    }

    private void _Register()
    {
        if (!Singleton<LocalizationHandler>.HasInstance)
        {
            return;
        }
        List<string> keys = new List<string>();
        int index = 0;
        // If the current language is not in the list, index stays 0 and the first language is
        // applied.
        for (int i = 0; i < LocalizationHandler.Instance.LanguageTypes.Count; i++)
        {
            keys.Add(LocalizationHandler.Instance.LanguageTypes[i]);
            if (LocalizationHandler.Instance.CurrentLanguage == LocalizationHandler.Instance.LanguageTypes[i])
            {
                index = i;
            }
        }
        _FreshDropValue(LanguageDrop, keys);
        // Clearing the listeners before adding one means repeated OnEnable calls still leave only
        // a single handler.
        LanguageDrop.onValueChanged.RemoveAllListeners();
        LanguageDrop.onValueChanged.AddListener((index) =>
        {
            SetLauguage(index);
        });
        SetLauguage(index);
    }

    private void _FreshDropValue(TMP_Dropdown dropDown, List<string> keys)
    {
        dropDown.ClearOptions();
        for (int i = 0; i < keys.Count; i++)
        {
            var option = new TMP_Dropdown.OptionData { text = keys[i] };
            dropDown.AddOptions(new List<TMP_Dropdown.OptionData> { option });
        }
    }

    private void _SetDropValue(TMP_Dropdown dropDown, string key)
    {
        var foundOption = dropDown.options.Find((o) => { return o.text == key; });
        if (foundOption != null)
        {
            // SetValueWithoutNotify changes the shown selection without raising onValueChanged, so
            // SetLauguage does not trigger itself again.
            dropDown.SetValueWithoutNotify(dropDown.options.IndexOf(foundOption));
        }
        else
        {
            dropDown.SetValueWithoutNotify(0);
        }
    }

    public void SetLauguage(int index)
    {
        var key = LanguageDrop.options[index].text;
        _SetDropValue(LanguageDrop, key);
        string tarlau = LocalizationHandler.Instance.LanguageTypes[index];
        _SetLanguege(tarlau);
    }

    private void _SetLanguege(string type)
    {
        LocalizationHandler.Instance.ChangeLanguege(type);
    }

}
