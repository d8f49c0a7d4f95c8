/*
 * Writes a localized string into whichever Text, TextMesh or TextMeshProUGUI components sit on
 * this object, and rewrites it whenever LocalizationHandler signals a language switch. The string
 * comes from GetValue, which prefers KeyData with InputText, then a Key known to the handler, then
 * KeyData's TargetKey, and falls back to the raw Key. FreshValue fills the string's format slots
 * and localizes each argument through GetArgsValue when there are one or two. The FreshKey
 * overloads clear all state through Reset before setting new input, then refresh.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UILocalization : MOD_MonoBehaviour
{
    public string Key;
    
    [HideInInspector]
    [ES3NonSerializable]
    public LocalizationKeyData KeyData;
    /// <summary>
    /// 此字段废弃，现在只在用key的时候才会用得到
    /// </summary>
    public string CharacteristicKey;//给key加特征值，以便有多个不同的值，例如{0}/{1}这样子，可以减少一个文件一个对照表
    /// <summary>
    /// Filled lazily in SetText; every one of these components that is found receives the same
    /// string.
    /// </summary>
    private Text _Text;
    private TextMesh _textMesh;
    private TextMeshProUGUI _textMeshProUGUI;

    [ES3NonSerializable]
    public EditorGlobalLocalizationData EditorGlobalData = new EditorGlobalLocalizationData(); //编辑器全局文本数据

    [HideInInspector]
    [ES3NonSerializable]
    public object[] CurrentValue;
    private TextAddSpace _textAddSpace;
    public void Awake()
    {
        _textAddSpace = GetComponent<TextAddSpace>();
        // Subscribes before the first refresh so that later language switches reach this
        // component; OnDestroy removes the subscription.
        Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers += OnRefresh;

        OnRefresh();
    }


    public void OnDestroy()
    {
        // Checks HasInstance so that unsubscribing during teardown goes through Instance only when
        // a handler exists.
        if (Singleton<LocalizationHandler>.HasInstance)
        {
            Singleton<LocalizationHandler>.Instance.SwitchlanguageModifiers -= OnRefresh;
        }
    }



    public void SetText(string str)
    {
        if (_Text == null)
        {
            _Text = gameObject.GetComponent<Text>();
        }
        if (_textMesh == null)
        {
            _textMesh = gameObject.GetComponent<TextMesh>();
        }
        if (_textMeshProUGUI == null)
        {
            _textMeshProUGUI = gameObject.GetComponent<TextMeshProUGUI>();
        }
        if (_Text != null)
        {
            _Text.text = str;
        }
        if (_textMesh != null)
        {
            _textMesh.text = str;
        }
        if (_textMeshProUGUI != null)
        {
            _textMeshProUGUI.text = str;
        }
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void Reset()
    {
        Key = "";
        KeyData = null;
        CurrentValue = null;
        CharacteristicKey = string.Empty;
    }
    /// <summary>
    /// 设置KeyData(不是key了)，KeyData是本来想取代key的动态本地化key
    /// </summary>
    /// <param name="keyData"></param>
    /// <param name="paramValue"></param>
    public void FreshKey(LocalizationKeyData keyData, object[] paramValue)
    {
        // Clearing first matters: in GetValue, a stale Key would otherwise win over a KeyData that
        // has only TargetKey.
        Reset();

        KeyData = keyData;
        CurrentValue = paramValue;
        OnRefresh();
    }

    public void FreshKey(string key, object[] paramValue)
    {
        Reset();

        Key = key;
        CurrentValue = paramValue;
        OnRefresh();
    }

    public void FreshKey(string key, string characteristicKey, object[] paramValue)
    {
        Reset();

        Key = key;
        CurrentValue = paramValue;
        CharacteristicKey = characteristicKey;
        OnRefresh();
    }
    public string GetValue()
    {
        if (KeyData != null && !string.IsNullOrEmpty(KeyData.InputText))
        {
            return KeyData.GetValue();
        }

        // A Key that the handler does not know falls through and is shown as written.
        if (!string.IsNullOrEmpty(Key))
        {
            if (Singleton<LocalizationHandler>.Instance.HasKey(Key))
            {
                return Singleton<LocalizationHandler>.Instance.GetValue(Key, CharacteristicKey);
            }
        }
        else if (KeyData != null && !string.IsNullOrEmpty(KeyData.TargetKey))
        {
            //keyData没inputtext，视为动态传进来的key
            return KeyData.TargetKey;
        }

        return Key;
    }
    public void FreshValue(params object[] args)
    {
        CurrentValue = args;
        if (CurrentValue == null ||
            CurrentValue.Length == 0)
        {
            SetText(GetValue());
            return;
        }
        if (CurrentValue.Length == 1)
        {
            SetText(string.Format(GetValue(), GetArgsValue(args[0])));
            return;
        }

        if (CurrentValue.Length == 2)
        {
            SetText(string.Format(GetValue(), GetArgsValue(args[0]), GetArgsValue(args[1])));
            return;
        }

        // Three or more arguments are passed to string.Format as given, without going through
        // GetArgsValue.
        SetText(string.Format(GetValue(), args));
    }

    /// <summary>
    /// 语言切换刷新
    /// </summary>
    public void OnRefresh()
    {
        // Reapplies the stored arguments so the text is rebuilt in the new language.
        FreshValue(CurrentValue);
        if (_textAddSpace != null)
        {
            _textAddSpace.AddSpace(_Text);
        }
    }


    public object GetArgsValue(object value)
    {
        try
        {
            if (value == null)
            {
                return "";
            }

            // A KeyData whose value is empty falls through to ToString.
            if (value is LocalizationKeyData keyData)
            {
                var t = keyData.GetValue();
                if (!string.IsNullOrEmpty(t))
                {
                    return t;
                }
            }

            if (value is string key)
            {
                // A string that is a known key is localized with no characteristic key; any other
                // string passes through unchanged.
                if (!string.IsNullOrEmpty(key) && Singleton<LocalizationHandler>.Instance.HasKey(key))
                {
                    return Singleton<LocalizationHandler>.Instance.GetValue(key, "");
                }
            }

            return value.ToString();
        }
        catch
        {
            return "";
        }
    }
}
