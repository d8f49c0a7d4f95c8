/*
 * Drives one selectable title tab in the character info panel. FreshView stores the sub-panel data
 * and rewires the button, so a click plays the button sound and passes this element to the
 * supplied callback. Selection is kept in IsSelect and pushed to the two background images every
 * frame by Update.
 */
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UINewCharacterInfoTitleElement : MonoBehaviour
{
    public UINewCharacterInfoSubPanelData Data;
    public UnityAction<UINewCharacterInfoTitleElement> OnClick;
    
    public bool IsSelect;
    public Animator Anim_Content;
    public Image Image_BG_Selected;
    public Image Image_BG_UnSelected;
    public Button Button_Select;

    public void FreshView(UINewCharacterInfoSubPanelData data, UnityAction<UINewCharacterInfoTitleElement> onClick)
    {
        Data = data;
        OnClick = onClick;

        // Listeners are cleared first so a reused element does not also fire earlier handlers.
        Button_Select.onClick.RemoveAllListeners();
        Button_Select.onClick.AddListener(() =>
        {
            OnClickElement();
        });
    }

    public void OnClickElement()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
         
        OnClick?.Invoke(this);
    }

    public void SetSelected(bool selected)
    {
        // Only sets the flag; the backgrounds switch on the next Update.
        IsSelect = selected;
    }

    public void Update()
    {
        Image_BG_Selected.gameObject.SetActive(IsSelect);
        Image_BG_UnSelected.gameObject.SetActive(!IsSelect);
    }

    public void Reset()
    {
        Data = null;
    }

    /// <summary>
    /// The child lookups depend on these exact hierarchy paths.
    /// </summary>
    public void Awake()
    {
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Image_BG_Selected = transform.Find("Anim_Content/Image_BG_Selected").GetComponent<Image>();
        Image_BG_UnSelected = transform.Find("Anim_Content/Image_BG_UnSelected").GetComponent<Image>();
        Button_Select = transform.Find("Anim_Content/Button_Select").GetComponent<Button>();
    }
}
