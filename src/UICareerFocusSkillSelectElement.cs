/*
 * Drives one entry in a focus-skill choice list. SetElement fills the entry from a role's skill
 * value, its maximum and its good-at skills, and from the matching focus-skill entry in the career
 * common data; it also wires the button. A click plays the normal button sound, asks the career
 * info panel to clear the choose frames, then shows this element's frame and passes ExploreSkill
 * to the panel. Awake looks up every widget by child path, which replaces any serialized
 * assignment. The select frame is a second highlight, switched only by OnElementSelected and
 * OnElementDeselected.
 */
using System;
using MOD;
using UnityEngine;
using UnityEngine.UI;

public class UICareerFocusSkillSelectElement : MonoBehaviour
{
    /// <summary>
    /// Colour for the value text when the role's GoodAtSkills contains this skill; otherwise the
    /// text is white.
    /// </summary>
    [SerializeField] private Color _goodAtSkillColor;

    /// <summary>
    /// Left as None when SetElement returns early, so a click handler kept from an earlier call
    /// then reports None.
    /// </summary>
    public GamePlayEvent.EExploreSkill ExploreSkill;
    public Image Image_ChooseFrame;
    public Text Text_SkillName;
    public Text Text_SkillValue_Base;
    public Text Text_SkillValue;
    public Text Text_Lower;
    public Button Button_Select;
    public Image Image_SelectFrame;

    public void SetElement(Game.BattleRole role, GamePlayEvent.EExploreSkill skillType, ECareerUnlockType type)
    {
        // The reset runs before the guard, so an element reused without a valid role or skill
        // shows no highlight.
        ActiveChooseFrame(false);
        Image_SelectFrame.gameObject.SetActive(false);
        ExploreSkill = GamePlayEvent.EExploreSkill.None;
        if (role == null || role.Data == null || skillType == GamePlayEvent.EExploreSkill.None)
        {
            return;
        }

        // Removing listeners first stops repeated SetElement calls on a reused element from
        // stacking click handlers.
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            OnClickElementButton();
        });

        ExploreSkill = skillType;
        GameHelper.SetLocalization(this.Text_SkillName, BattleHelper.GetLocalizationKeyData(skillType));

        var value = role.Data.GetSkillValue(skillType);
        var maxValue = role.Data.GetSkillMaxValue(skillType);
        Text_SkillValue.text = value + "/" + maxValue;
        // Both texts get the same string; per Awake's paths, the coloured text is a child of the
        // base text.
        Text_SkillValue_Base.text = value + "/" + maxValue;
        if (role.Data.GoodAtSkills.Contains((int)skillType))
        {
            Text_SkillValue.color = _goodAtSkillColor;
        }
        else
        {
            Text_SkillValue.color = Color.white;
        }

        if (Singleton<ResManager>.Instance.CareerCommonData != null)
        {
            if (Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas != null)
            {
                var data = Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas.Find(o => o.Skill == skillType);
                if (data != null)
                {
                    // FocusSkill1 shows the effect text, using its advanced variant when the skill
                    // is one of the role's original good-at skills. FocusSkill2 shows the trigger
                    // condition. Any other type leaves Text_Lower with its previous content.
                    if (type == ECareerUnlockType.FocusSkill1)
                    {
                        if (role.Data.IsOriginGoodAtSkill(skillType))
                        {
                            GameHelper.SetLocalization(this.Text_Lower, "专注技能触发效果提示", data.EffectData.AdvanceLoc);
                        }
                        else
                        {
                            GameHelper.SetLocalization(this.Text_Lower, "专注技能触发效果提示", data.EffectData.Loc);
                        }
                    }
                    else if (type == ECareerUnlockType.FocusSkill2)
                    {
                        GameHelper.SetLocalization(this.Text_Lower, "专注技能触发条件提示", data.CheckData.CheckData.Loc);
                    }
                }
            }
        }
    }


    public void ActiveChooseFrame(bool active)
    {
        Image_ChooseFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// Trigger the active state of the 'Image_ChooseFrame' image when this element is clicked.
    /// </summary>
    public void OnClickElementButton()
    {
        // The panel clears the frames first, so enabling this frame afterwards is not undone.
        PrefabSingleton<UICharacterCareerInfoPanel>.Instance.CLearAllFocusSkillElementChooseFrame();

        ActiveChooseFrame(true);
        PrefabSingleton<UICharacterCareerInfoPanel>.Instance.SetSelectFocusSkill(ExploreSkill);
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
        // Find returns null for a missing child path, and the chained GetComponent call then
        // throws.
        Image_ChooseFrame = this.gameObject.transform.Find("Image_ChooseFrame").GetComponent<Image>();
        Text_SkillName = this.gameObject.transform.Find("Upper/Text_SkillName").GetComponent<Text>();
        Text_SkillValue_Base = this.gameObject.transform.Find("Upper/Text_SkillValue_Base")
            .GetComponent<Text>();
        Text_SkillValue = this.gameObject.transform.Find("Upper/Text_SkillValue_Base/Text_SkillValue")
            .GetComponent<Text>();
        Text_Lower = this.gameObject.transform.Find("Text_Lower")
            .GetComponent<Text>();
        Button_Select = this.gameObject.transform.Find("Button_Select").GetComponent<Button>();
        Image_SelectFrame = this.gameObject.transform.Find("Image_SelectFrame").GetComponent<Image>();
    }
}
