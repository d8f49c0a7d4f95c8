/*
 * Drives one slot in a row of character experience entries, showing either a filled layout or an
 * empty placeholder. Awake binds the child widgets by hierarchy path. Fresh fills the slot from a
 * ModuleExperienceData and wires its button to the click callback. SetEmpty switches to the
 * placeholder and disables the button. Hover and selection hooks stored by SetPointerEventCallBack
 * are passed back with this element as the argument, so the owning panel can tell which slot
 * fired.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Action = System.Action;
public class UICharacterBaseExperienceElement : MonoBehaviour
{
    public ModuleExperienceData Data;
    public Image Image_Frame;
    public Transform Trans_Root;
    public Transform Trans_NoData;
    public Image Image_BG_NoData;
    public Transform Trans_Data;
    public Button Button_Select;
    public Image Image_BG;
    public Text Text_Name;
    public Text Text_Des;
    public Transform Trans_ModuleImage;
    public Image Image_ModuleAvatar;
    /// <summary>
    /// Set by Fresh and cleared by SetEmpty and Clear. The button listener reads it at click time,
    /// so replacing it later changes the target without adding listeners again.
    /// </summary>
    public UnityAction<UICharacterBaseExperienceElement> OnClick;
    
    private UnityAction<UICharacterBaseExperienceElement> _onPointerEnter;
    private UnityAction<UICharacterBaseExperienceElement> _onPointerExit;
    private UnityAction<UICharacterBaseExperienceElement> _onSelect;
    private UnityAction<UICharacterBaseExperienceElement> _deSelect;

    public void SetPointerEventCallBack(UnityAction<UICharacterBaseExperienceElement> enterCallback, UnityAction<UICharacterBaseExperienceElement> exitCallback, UnityAction<UICharacterBaseExperienceElement> selectCallback, UnityAction<UICharacterBaseExperienceElement> deSelectCallback)
    {
        _onPointerEnter = enterCallback;
        _onPointerExit = exitCallback;
        _onSelect = selectCallback;
        _deSelect = deSelectCallback;
    }
    /// <summary>
    /// This is async void, so the caller continues as soon as the first await starts, and the cover
    /// sprite can arrive after Fresh has returned. Data and OnClick are set before any await, so
    /// the slot is clickable at once.
    /// </summary>
    public async void Fresh(ModuleExperienceData moduleExperienceData, UnityAction<UICharacterBaseExperienceElement> action)
    {
        Trans_Data.gameObject.SetActive(true);
        Trans_NoData.gameObject.SetActive(false);
        Button_Select.enabled = true;
        Data = moduleExperienceData;
        OnClick = action;
        // Pooled slots are reused, so the old listeners must be removed first. Without this, each
        // refresh would add another listener and one click would fire the callback several times.
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(()=>
        {
            OnClick?.Invoke(this);
        });

        if (Data != null)
        {
            // The name and cover come from the module looked up by ModuleKey. If the module, its
            // config or its introduce config is missing, both keep whatever they showed before.
            StoryModuleData storyModuleData = Singleton<HallWorld>.Instance.GetModule(Data.ModuleKey);
            if (storyModuleData != null && storyModuleData.Config != null && storyModuleData.Config.IntroduceConfig != null)
            {
                GameHelper.SetLocalization(Text_Name, storyModuleData.Config.IntroduceConfig.Localization_Name);
                // The sprite is assigned inside the load callback, so Image_ModuleAvatar changes
                // only when loading finishes.
                await ResourceLibraryHelper.GetResLoad(storyModuleData.Config.IntroduceConfig.ModuleCoverReference, (Sprite o)=>
                {
                    Image_ModuleAvatar.sprite = o;
                });
            }

            if (Data.Data != null && Data.Data.NameKeyData != null)
            {
                GameHelper.SetLocalization(Text_Des, Data.Data.NameKeyData);
            }
        }

    }

    /// <summary>
    /// Turns the slot into a placeholder. The button is disabled and the callback dropped, so a
    /// click cannot reach the panel, and the hover frame is hidden.
    /// </summary>
    public void SetEmpty()
    {
        Button_Select.enabled = false;
        Data = null;
        OnClick = null;
        ActiveFrame(false);
        Trans_Data.gameObject.SetActive(false);
        Trans_NoData.gameObject.SetActive(true);
    }
    
    public void ActiveFrame(bool active)
    {
        Image_Frame.gameObject.SetActive(active);
    }
    
    #region 触发事件

    public void OnPointerEnter()
    {
        _onPointerEnter?.Invoke(this);
    }
    
    public void OnPointerExit()
    {
        _onPointerExit?.Invoke(this);
    }

    public void OnSelect()
    {
        _onSelect?.Invoke(this);
    }

    public void DeSelect()
    {
        _deSelect?.Invoke(this);
    }
    
    #endregion

    /// <summary>
    /// Drops the data and the click target but leaves the widgets and the active layout untouched.
    /// </summary>
    public void Clear()
    {
        Data = null;
        OnClick = null;
    }

    /// <summary>
    /// Each reference is fetched again by path, overwriting anything assigned in the inspector. If
    /// a child is renamed or moved, Find returns null and the GetComponent call throws.
    /// </summary>
    public void Awake()
    {
        Image_Frame = this.gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Trans_Root = this.gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
        Trans_NoData = this.gameObject.transform.Find("Trans_Root/Trans_NoData").GetComponent<Transform>();
        Image_BG_NoData = this.gameObject.transform.Find("Trans_Root/Trans_NoData/Image_BG_NoData").GetComponent<Image>();
        Trans_Data = this.gameObject.transform.Find("Trans_Root/Trans_Data").GetComponent<Transform>();
        Button_Select = this.gameObject.transform.Find("Trans_Root/Trans_Data/Button_Select").GetComponent<Button>();
        Image_BG = this.gameObject.transform.Find("Trans_Root/Trans_Data/Image_BG").GetComponent<Image>();
        Text_Name = this.gameObject.transform.Find("Trans_Root/Trans_Data/Text_Name").GetComponent<Text>();
        Text_Des = this.gameObject.transform.Find("Trans_Root/Trans_Data/Text_Des").GetComponent<Text>();
        Trans_ModuleImage = this.gameObject.transform.Find("Trans_Root/Trans_Data/Trans_ModuleImage").GetComponent<Transform>();
        Image_ModuleAvatar = this.gameObject.transform.Find("Trans_Root/Trans_Data/Trans_ModuleImage/Image_ModuleAvatar").GetComponent<Image>();
    }
}
