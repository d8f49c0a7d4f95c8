/*
 * One option in a battle-enhancement choice. SetElement loads the base or advanced description for
 * an id from ResManager's BattleEnhanceData, and SetEmptyElement makes an empty option whose Id
 * stays 0. A click on a selectable option clears the chosen state on all options through
 * UIBattlePanel, shows this option's choose frame and writes its Id and IsAdvanceEffect to the
 * panel. ChooseFrame marks the current pick through SetElementSelected, while SelectFrame is
 * toggled separately by OnElementSelected and OnElementDeselected.
 */
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UIBattleEnhanceSelectElement : MonoBehaviour
{
    public int Id;
    public bool IsAdvanceEffect;
    public bool EnableSelect;

    public Image Image_ChooseFrame;
    public Text Text_BattleEnhanceEffect;
    public Button Button_Select;
    public Image Image_SelectFrame;

    public void SetElement(int id, bool isAdvanceEffect, bool enableSelect)
    {
        // Reset runs first so a reused option drops its old frames and text before the new values
        // are set.
        Reset();
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(OnElementButtonClicked);

        Id = id;
        IsAdvanceEffect = isAdvanceEffect;
        EnableSelect = enableSelect;

        // An id with no config shows an error text but stays clickable when enableSelect is true,
        // so a click still reports that id.
        BattleEnhanceData data = Singleton<ResManager>.Instance.BattleEnhanceData.Find(o => o.Id == id);
        if (data != null)
        {
            if (isAdvanceEffect)
            {
                GameHelper.SetLocalization(Text_BattleEnhanceEffect, data.AdvanceDesc);
            }
            else
            {
                GameHelper.SetLocalization(Text_BattleEnhanceEffect, data.BaseDesc);
            }
        }
        else
        {
            Text_BattleEnhanceEffect.text = "[Error]No config found, id:" + id;
        }
    }

    public void SetEmptyElement()
    {
        Reset();
        EnableSelect = true;
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(OnElementButtonClicked);
        // Id remains 0 from Reset, so picking this option sets the panel's BattleEnhanceConfigId
        // to 0 and IsAdvanceEffect to false.
        GameHelper.SetLocalization(Text_BattleEnhanceEffect, "放弃强化");
    }

    public void Reset()
    {
        Id = 0;
        IsAdvanceEffect = false;
        EnableSelect = true;
        SetElementSelected(false);
        Image_SelectFrame.gameObject.SetActive(false);
        Text_BattleEnhanceEffect.text = "";
    }

    public void OnElementButtonClicked()
    {
        // A disabled option ignores the click silently, with no sound.
        if (!EnableSelect) return;
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Clearing every option first leaves this one as the only shown choose frame.
        PrefabSingleton<UIBattlePanel>.Instance.ClearAllBattleEnhanceElementSelectState();
        Image_ChooseFrame.gameObject.SetActive(true);
        PrefabSingleton<UIBattlePanel>.Instance.BattleEnhanceConfigId = Id;
        PrefabSingleton<UIBattlePanel>.Instance.IsBattleEnhanceAdvanceEffect = IsAdvanceEffect;
    }

    public void SetElementSelected(bool select)
    {
        Image_ChooseFrame.gameObject.SetActive(select);
    }

    public void OnElementSelected()
    {
        Image_SelectFrame.gameObject.SetActive(true);
    }

    public void OnElementDeselected()
    {
        Image_SelectFrame.gameObject.SetActive(false);
    }

    public void Awake()
    {
        Image_ChooseFrame = gameObject.transform.Find("Image_ChooseFrame").GetComponent<Image>();
        Text_BattleEnhanceEffect = gameObject.transform.Find("Text_BattleEnhanceEffect").GetComponent<Text>();
        Button_Select = gameObject.transform.Find("Button_Select").GetComponent<Button>();
        Image_SelectFrame = gameObject.transform.Find("Image_SelectFrame").GetComponent<Image>();
    }
}
