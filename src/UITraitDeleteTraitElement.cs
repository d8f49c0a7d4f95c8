/*
 * Shows one entry in a trait-deletion list: the trait's type icon and localized name in separate
 * unselected and selected layouts, an optional inheritance label, a lock overlay, a hover frame,
 * and selection highlighting that turns the text red in remove mode. FreshData binds the trait,
 * the ScrollRect and the callbacks. Until it runs, clicks and hovers reach nobody. Fresh swaps
 * only the trait and its names. The button's drag and scroll hooks pass their events to the
 * ScrollRect so the list keeps scrolling under the pointer. Clear drops the data references but
 * leaves the callbacks and the current visuals as they are.
 */
using MOD;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityWeld.Binding;

/// <summary>
/// 删除流派特性元素
/// </summary>
[Binding]
public class UITraitDeleteTraitElement : MonoBehaviour
{
    /// <summary>
    /// Read only by FreshData: a non-empty list switches the layout to the type-name text and type
    /// icon. Clear empties it.
    /// </summary>
    public List<TraitData> Traits = new List<TraitData>();
    public List<RoleInheritData> RoleInherits = new List<RoleInheritData>();
    public TraitData Trait;
    public RoleInheritData InheritData;
    /// <summary>
    /// Set through ActiveLock. While it is true, the click callback and ActiveFrame are skipped.
    /// </summary>
    private bool _isLock = false;
    /// <summary>
    /// Chooses between the Trans_Option and Trans_Single layouts in FreshData. It is false by
    /// default and after Clear, so the single layout is shown then.
    /// </summary>
    private bool _isOption = false;
    private UITraitDeleteTraitElement parentElement;
    private ScrollViewNevigation _curNavigation;
    private ScrollRect _scrollRect;
    private UnityEngine.Events.UnityAction<UITraitDeleteTraitElement> _onElementClick;
    private UnityEngine.Events.UnityAction<UITraitDeleteTraitElement> _OnPointEnter;

    public Color TextWhite;
    public Color TextRed;
    /// <summary>
    /// Remove mode, set by FreshData. Only in this mode does SetSelected show the delete icon and
    /// recolour the names.
    /// </summary>
    private bool _isSelectRemove = false;

    [Binding]
    public Transform Trans_UnSelected;
    [Binding]
    public UIImageSwitch ImageSwitch_UnSelect;
    [Binding]
    public Text Text_UnSelectedName;
    [Binding]
    public Text Text_UnSelectedTypeName;

    [Binding]
    public Transform Trans_Selected;
    [Binding]
    public UIImageSwitch ImageSwitch_Select;
    [Binding]
    public UIImageSwitch ImageSwitch_TypeSelect;
    [Binding]
    public UIImageSwitch ImageSwitch_DeleteSelect;

    [Binding]
    public Transform Trans_Option;
    [Binding]
    public Transform Trans_PointEnter;
    [Binding]
    public Text Text_SelectedOptionName;

    [Binding]
    public Transform Trans_Single;
    [Binding]
    public Text Text_SelectedSingleName;

    [Binding]
    public Button Button_Click;

    [Binding]
    public Transform Trans_Lock;

    [Binding]
    public Image Image_Frame;

    [Binding]
    public Transform Trans_InheritName;
    [Binding]
    public Text Text_Inherit;

    /// <summary>
    /// Clearing the listeners first keeps exactly one click handler on the button.
    /// </summary>
    public void Start()
    {
        Button_Click.onClick.RemoveAllListeners();
        Button_Click.onClick.AddListener(() => { OnButtonClick(); });
    }

    /// <summary>
    /// A null trait returns at once and keeps the previous trait and callbacks. The order matters:
    /// ActiveLock(false) makes all four name texts visible, then _ActiveType hides one of the
    /// unselected pair. Reversing the two calls would leave both unselected names showing.
    /// </summary>
    public void FreshData(TraitData trait, ScrollRect scrollRect = null, ScrollViewNevigation scrollViewNevigation = null, UITraitDeleteTraitElement parent = null, RoleInheritData data = null, bool isSelectRemove = false, UnityEngine.Events.UnityAction<UITraitDeleteTraitElement> onElementClick = null, UnityEngine.Events.UnityAction<UITraitDeleteTraitElement> onPointEnter = null)
    {
        if (trait == null)
            return;

        _scrollRect = scrollRect;
        _isLock = false;
        ActiveLock(false);

        _curNavigation = scrollViewNevigation;

        Trait = trait;
        parentElement = parent;
        InheritData = data;

        Trans_InheritName.gameObject.SetActive(InheritData != null);
        if (InheritData != null)
        {
            Text_Inherit.text = InheritData.Name.ToString();
        }

        Trans_Option.gameObject.SetActive(_isOption);
        Trans_Single.gameObject.SetActive(!_isOption);

        // The three image switches share one index. For example, Concept sets index 2 on all of
        // them. A type outside these four keeps the previous icons.
        switch (Trait.Type)
        {
            case ETraitType.Encounter:
                _SetImage(0);
                break;
            case ETraitType.Personality:
                _SetImage(1);
                break;
            case ETraitType.Concept:
                _SetImage(2);
                break;
            case ETraitType.Experience:
                _SetImage(3);
                break;
        }

        GameHelper.SetLocalization(Text_SelectedOptionName, Trait.Localization_Name);
        GameHelper.SetLocalization(Text_SelectedSingleName, Trait.Localization_Name);

        GameHelper.SetLocalization(Text_UnSelectedName, Trait.Localization_Name);
        GameHelper.SetLocalization(Text_UnSelectedTypeName, Trait.Localization_Name);
        _ActiveType(Traits.Count > 0);

        // Only stored here. The red or white text colour is applied on the next SetSelected call.
        _isSelectRemove = isSelectRemove;

        _onElementClick = onElementClick;
        _OnPointEnter = onPointEnter;
    }

    /// <summary>
    /// Updates the trait and its localized names only. Icons, lock state, layout and callbacks stay
    /// as FreshData left them.
    /// </summary>
    public void Fresh(TraitData trait)
    {
        if (trait == null)
            return;

        Trait = trait;

        GameHelper.SetLocalization(Text_SelectedOptionName, Trait.Localization_Name);
        GameHelper.SetLocalization(Text_SelectedSingleName, Trait.Localization_Name);

        GameHelper.SetLocalization(Text_UnSelectedName, Trait.Localization_Name);
        GameHelper.SetLocalization(Text_UnSelectedTypeName, Trait.Localization_Name);
    }

    /// <summary>
    /// true shows the type-name text and type icon; false shows the plain name and plain select
    /// icon. Exactly one of each pair stays visible.
    /// </summary>
    private void _ActiveType(bool active)
    {
        Text_UnSelectedName.gameObject.SetActive(!active);
        Text_UnSelectedTypeName.gameObject.SetActive(active);

        ImageSwitch_Select.gameObject.SetActive(!active);
        ImageSwitch_TypeSelect.gameObject.SetActive(active);
    }

    private void _SetImage(int index)
    {
        ImageSwitch_Select.SetImage(index);
        ImageSwitch_TypeSelect.SetImage(index);
        ImageSwitch_UnSelect.SetImage(index);
    }

    /// <summary>
    /// Locking hides every name text and makes the button non-interactable. Unlocking shows all
    /// four texts, including both unselected ones, so _ActiveType must run afterwards to restore
    /// the pair.
    /// </summary>
    public void ActiveLock(bool active)
    {
        _isLock = active;
        Trans_Lock.gameObject.SetActive(active);

        Button_Click.interactable = !active;

        Text_SelectedOptionName.gameObject.SetActive(!active);
        Text_SelectedSingleName.gameObject.SetActive(!active);

        Text_UnSelectedName.gameObject.SetActive(!active);
        Text_UnSelectedTypeName.gameObject.SetActive(!active);
    }

    /// <summary>
    /// The text colour changes only in remove mode. Outside it, colours stay as they were and the
    /// delete icon stays hidden.
    /// </summary>
    public void SetSelected(bool selected)
    {
        Trans_Selected.gameObject.SetActive(selected);
        ImageSwitch_DeleteSelect.gameObject.SetActive(selected && _isSelectRemove);

        if (selected && _isSelectRemove)
        {
            Text_SelectedOptionName.color = TextRed;
            Text_SelectedSingleName.color = TextRed;

            Text_UnSelectedName.color = TextRed;
            Text_UnSelectedTypeName.color = TextRed;
        }
        else if (!selected && _isSelectRemove)
        {
            Text_SelectedOptionName.color = TextWhite;
            Text_SelectedSingleName.color = TextWhite;

            Text_UnSelectedName.color = TextWhite;
            Text_UnSelectedTypeName.color = TextWhite;
        }
    }

    /// <summary>
    /// Resets _isLock without touching the lock overlay or the button, and keeps the callbacks, the
    /// ScrollRect and remove mode. FreshData must run again before the element is reused.
    /// </summary>
    public void Clear()
    {
        Traits.Clear();
        Trait = null;
        parentElement = null;
        RoleInherits.Clear();
        InheritData = null;

        _isLock = false;
        _isOption = false;

        _curNavigation = null;
    }

    /// <summary>
    /// Selection and the click sound happen even when locked. A locked button is non-interactable,
    /// so the lock check here matters for direct calls to this method.
    /// </summary>
    public void OnButtonClick()
    {
        Button_Click.Select();

        _PlayClickSound();

        if (_isLock)
        {
            return;
        }

        if (_onElementClick != null)
        {
            _onElementClick(this);
        }
    }

    private void _PlayClickSound()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
    }

    /// <summary>
    /// Ignored while locked, so the frame keeps whatever state it had before locking.
    /// </summary>
    public void ActiveFrame(bool active)
    {
        if (_isLock)
            return;

        Image_Frame.gameObject.SetActive(active);
    }

    public void OnPointEnter()
    {
        _OnPointEnter?.Invoke(this);
    }

    /// <summary>
    /// Passes the button's drag to the list's ScrollRect. Nothing happens when FreshData gave no
    /// ScrollRect.
    /// </summary>
    public void OnButtonBeginDrag(BaseEventData eventData)
    {
        _scrollRect?.OnBeginDrag(eventData as PointerEventData);
    }

    public void OnButtonEndDrag(BaseEventData eventData)
    {
        _scrollRect?.OnEndDrag(eventData as PointerEventData);
    }

    public void OnButtonScroll(BaseEventData eventData)
    {
        _scrollRect?.OnScroll(eventData as PointerEventData);
    }

    public void OnButtonDrag(BaseEventData eventData)
    {
        _scrollRect?.OnDrag(eventData as PointerEventData);
    }

    /// <summary>
    /// Children are found by fixed paths. Trans_InheritName sits under Image_Frame, so hiding the
    /// frame also hides the inheritance label.
    /// </summary>
    public void Awake()
    {
        Trans_UnSelected = gameObject.transform.Find("Trans_UnSelected").GetComponent<Transform>();
        ImageSwitch_UnSelect = gameObject.transform.Find("Trans_UnSelected/ImageSwitch_UnSelect").GetComponent<UIImageSwitch>();
        Text_UnSelectedName = gameObject.transform.Find("Trans_UnSelected/Text_UnSelectedName").GetComponent<Text>();
        Text_UnSelectedTypeName = gameObject.transform.Find("Trans_UnSelected/Text_UnSelectedTypeName").GetComponent<Text>();
        Trans_Selected = gameObject.transform.Find("Trans_Selected").GetComponent<Transform>();
        ImageSwitch_Select = gameObject.transform.Find("Trans_Selected/ImageSwitch_Select").GetComponent<UIImageSwitch>();
        ImageSwitch_TypeSelect = gameObject.transform.Find("Trans_Selected/ImageSwitch_TypeSelect").GetComponent<UIImageSwitch>();
        ImageSwitch_DeleteSelect = gameObject.transform.Find("Trans_Selected/ImageSwitch_DeleteSelect").GetComponent<UIImageSwitch>();
        Trans_Option = gameObject.transform.Find("Trans_Selected/Trans_Option").GetComponent<Transform>();
        Trans_PointEnter = gameObject.transform.Find("Trans_Selected/Trans_Option/Trans_PointEnter").GetComponent<Transform>();
        Text_SelectedOptionName = gameObject.transform.Find("Trans_Selected/Trans_Option/Text_SelectedOptionName").GetComponent<Text>();
        Trans_Single = gameObject.transform.Find("Trans_Selected/Trans_Single").GetComponent<Transform>();
        Text_SelectedSingleName = gameObject.transform.Find("Trans_Selected/Trans_Single/Text_SelectedSingleName").GetComponent<Text>();
        Button_Click = gameObject.transform.Find("Button_Click").GetComponent<Button>();
        Trans_Lock = gameObject.transform.Find("Trans_Lock").GetComponent<Transform>();
        Image_Frame = gameObject.transform.Find("Image_Frame").GetComponent<Image>();
        Trans_InheritName = gameObject.transform.Find("Image_Frame/Trans_InheritName").GetComponent<Transform>();
        Text_Inherit = gameObject.transform.Find("Image_Frame/Trans_InheritName/Text_Inherit").GetComponent<Text>();
    }
}
