/*
 * One slot in a list of module experiences. Fresh shows the info block and looks the module up by
 * Data.ModuleKey to localize both name texts. It also routes clicks to the character detail panel
 * with this element. OnSelect and OnPointEnterExit drive the highlight, and SetEmpty hides the
 * info block for an unused slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIModuleExperienceElement : MonoBehaviour
{
    #region ComponentAutoGenerate

    public Image Image_Null;
    public Transform Trans_Info;
    public Image Image_bg;
    public Text Text_Name;
    public Transform Trans_Select;
    public Text Text_SelectName;
    public Animator Anim_Select;
    public Image Image_frame;
    public Button Button_Click;

    #endregion

    public ModuleExperienceData Data;

    private bool _isSelected;

    public void Fresh(ModuleExperienceData data)
    {
        Trans_Info.gameObject.SetActive(true);
        Data = data;
        // The result of GetModule is dereferenced without a check, so ModuleKey must name a known
        // module.
        StoryModuleData moduleData = Singleton<HallWorld>.Instance.GetModule(Data.ModuleKey);
        GameHelper.SetLocalization(Text_Name, moduleData.Config.IntroduceConfig.Localization_Name);
        GameHelper.SetLocalization(Text_SelectName, moduleData.Config.IntroduceConfig.Localization_Name);

        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() =>
        {
            PrefabSingleton<UICharacterDetailPanel>.Instance.OnModuleExpClick(this);
        });
    }

    public void OnSelect(bool select)
    {
        Trans_Select.gameObject.SetActive(select);
        Anim_Select.gameObject.SetActive(select);
        Image_frame.enabled = select;
        // _isSelected lets a pointer exit keep Anim_Select visible on a selected slot.
        _isSelected = select;
    }

    public void OnPointEnterExit(bool enter)
    {
        // The frame tracks hover on both enter and exit. Leaving a selected slot therefore turns
        // Image_frame off while Anim_Select stays active.
        Image_frame.enabled = enter;
        if (!enter && _isSelected)
        {
            return;
        }
        Anim_Select.gameObject.SetActive(enter);
    }

    public void SetEmpty()
    {
        // Only Trans_Info is hidden; Image_Null keeps its current state.
        Trans_Info.gameObject.SetActive(false);
    }

    #region AutoGenerate

    public void Awake()
    {
        Image_Null = this.gameObject.transform.Find("Image_Null").GetComponent<Image>();
        Trans_Info = this.gameObject.transform.Find("Trans_Info").GetComponent<Transform>();
        Image_bg = this.gameObject.transform.Find("Trans_Info/Image_bg").GetComponent<Image>();
        Text_Name = this.gameObject.transform.Find("Trans_Info/Text_Name").GetComponent<Text>();
        Trans_Select = this.gameObject.transform.Find("Trans_Info/Trans_Select").GetComponent<Transform>();
        Text_SelectName = this.gameObject.transform.Find("Trans_Info/Trans_Select/Text_SelectName").GetComponent<Text>();
        Anim_Select = this.gameObject.transform.Find("Trans_Info/Anim_Select").GetComponent<Animator>();
        Image_frame = this.gameObject.transform.Find("Trans_Info/Anim_Select/Image_frame").GetComponent<Image>();
        Button_Click = this.gameObject.transform.Find("Trans_Info/Button_Click").GetComponent<Button>();
    }

    #endregion
}
