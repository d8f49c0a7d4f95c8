/*
 * A tag chip with one toggle and two labels that both show the tag. FreshView sets the tag and
 * whether the toggle responds; only active chips play a sound and switch images when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIModTypeElement : MonoBehaviour
{
public string Tag;

public bool IsActiveToggle;

public Toggle Toggle_Select;

public Text Text_Name_UnActive;

public Text Text_Name_Active;

/// <summary>
/// The listener is added in Start, after Awake has bound Toggle_Select.
/// </summary>
private void Start()
{
    Toggle_Select.onValueChanged.RemoveAllListeners();
    Toggle_Select.onValueChanged.AddListener(OnClick);
}

public void FreshView(string tag, bool isActiveToggle)
{
    // A disabled Toggle ignores clicks, which keeps the chips in the mod detail view read-only.
    Toggle_Select.enabled = isActiveToggle;
    Tag = tag;
    Text_Name_Active.text = tag;
    Text_Name_UnActive.text = tag;
    IsActiveToggle = isActiveToggle;
}

public void OnClick(bool isOn)
{
    // Read-only chips skip the sound and the image switch.
    if (IsActiveToggle)
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        Toggle_Select.GetComponent<UIImageSwitch>().SetImage(isOn ? 1 : 0);
    }
}

public void Awake()
{
    Toggle_Select = base.gameObject.transform.Find("Toggle_Select").GetComponent<Toggle>();
    Text_Name_UnActive = base.gameObject.transform.Find("Toggle_Select/UnActive/Text_Name_UnActive").GetComponent<Text>();
    Text_Name_Active = base.gameObject.transform.Find("Toggle_Select/Active/Text_Name_Active").GetComponent<Text>();
}
}
