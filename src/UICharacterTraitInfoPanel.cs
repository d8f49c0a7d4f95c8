/*
 * Shows a role's traits as a pooled, scrollable list split into three groups, plus a detail view
 * for the trait the user picks. Open copies role.Data.Traits, allocates one
 * UICharacterTraitInfoElement per trait that has a Config under the init, crazy or other root, and
 * hands each element OnTraitClick and OnPointEnter as callbacks. A click reaches OnTraitClick,
 * which moves the highlight to that element and fills the detail view through _FreshTraitDetail;
 * elements also call ActiveElementFrame directly on pointer enter. Close unregisters the panel and
 * calls Clear, which resets and recycles every element so the next Open finds no live elements.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

//资料库中用监查角色的特质
[ResourceConfigAttribute("UI/Prefabs/UINewCharacterInfoPanel/UICharacterTraitInfoPanel/UICharacterTraitInfoPanel")]
[AsyncLoadEnable(false)]
public class UICharacterTraitInfoPanel : PrefabSingleton<UICharacterTraitInfoPanel>
{
  /// <summary>
  /// Live elements for the current role in allocation order; ActiveElementFrame, OnTraitClick and
  /// Clear walk it, and Clear returns each one to Pool_Traits.
  /// </summary>
  private List<UICharacterTraitInfoElement> _cacheList = new List<UICharacterTraitInfoElement>();
    private int _numOfTraits;
    private RoleData _data;
    private MOD_Dynamic_Trait _dynamicTraitData;
    /// <summary>
    /// Copy of the role's traits, including ones with a null Config, searched by OnTraitClick to
    /// find the trait to show in detail.
    /// </summary>
    private List<MOD_Dynamic_Trait> _allTrait = new List<MOD_Dynamic_Trait>();
    public Game.BattleRole CurRole;
    public RoleLibraryData CurLibraryData;
    /// <summary>
    /// Set by Open and cleared by Close; while it is true, further Open calls return at once.
    /// </summary>
    public bool IsOpen = false;
    private UnityEngine.Canvas _panelCanvas;
    /// <summary>
    /// Canvas sortingOrder read in Initialize, which ResetPanelSortOrder restores.
    /// </summary>
    private int _defaultSortOrder;

    public UnityEngine.Transform Trans_ContentScrollResponse;
    
    public FastPrefabPool Pool_Traits;
    public Animator Anim_Content;
    public Transform Trans_List;
    public ScrollRect ScrollView_TraitDetail;
    public Transform Trans_InitTraitRoot;
    public Transform Trans_CrazyTraitRoot;
    public Transform Trans_OtherTraitRoot;
    public Image Image_DownArrow;
    public Button Button_Buff_DownArrow;
    public Image Image_UpArrow;
    public Button Button_Buff_UpArrow;
    public Transform Trans_TraitInfoElement;
    public Text Text_Name;
    public Transform Trans_TypeName;
    public Text Text_TypeName;
    public Transform Trans_ContentScrollView;
    public Transform Trans_Root;
    public Transform Trans_NormalDesc;
    public Text Text_Desc;
    public Transform Trans_EffectOnCreate;
    public UIImageSwitch ImageSwitch_OnCreateEffect;
    public Text Text_OnCreateEffect;
    public Transform Trans_WithSwitchButton;
    public UIImageSwitch ImageSwitch_WakeBG;
    public UIImageSwitch ImageSwitch_SleepBG;
    public CanvasGroup CanvasGroup_EffectOnWake;
    public UIImageSwitch ImageSwitch_OnWakeIcon;
    public Text Text_WakeEffect;
    public CanvasGroup CanvasGroup_EffectOnSleep;
    public UIImageSwitch ImageSwitch_OnSleepIcon;
    public Text Text_SleepEffect;

    public void OnKeyDownEscape()
    {
    }

    public void Open(Game.BattleRole role, RoleLibraryData libRole = null)
    {
        // A second Open while already open is ignored, so showing another role needs Close first.
        if (role == null || IsOpen)
        {
            return;
        }

        IsOpen = true;
        CurRole = role;
        CurLibraryData = libRole;

        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        Anim_Content.gameObject.SetActive(true);

        // Emptied without recycling; elements from a previous role are recycled in Clear, which
        // Close calls.
        _cacheList.Clear();
        _allTrait.Clear();
        _data = role.Data;

        // Adds and removals made to the role's list after Open do not change what the panel lists.
        _allTrait.AddRange(_data.Traits);
        _numOfTraits = _allTrait.Count;
        
        bool hasInitTrait = false;
        bool hasCrazyTrait = false;
        bool hasOtherTrait = false;
        for (int i = 0; i < _allTrait.Count; ++i)
        {
            MOD_Dynamic_Trait dynamicTraitData = _allTrait[i];
            // Traits without Config are logged and skipped, so they get no element, though they
            // stay in _allTrait.
            if (dynamicTraitData.Config == null)
            {
                Debug.LogError("出现空的特质： " + dynamicTraitData.Id);
                continue;
            }

            UICharacterTraitInfoElement element = null;
            // Grouping follows this order: an init trait goes under the init root even if it is
            // also crazy, and only traits that are neither land under the other root.
            if (dynamicTraitData.IsInitGet)
            {
                hasInitTrait = true;
                element = Pool_Traits.Alloc<UICharacterTraitInfoElement>(Trans_InitTraitRoot);
            }
            else if (dynamicTraitData.IsCrazyTrait)
            {
                hasCrazyTrait = true;
                element = Pool_Traits.Alloc<UICharacterTraitInfoElement>(Trans_CrazyTraitRoot);
            }
            else
            {
                hasOtherTrait = true;
                element = Pool_Traits.Alloc<UICharacterTraitInfoElement>(Trans_OtherTraitRoot);
            }

            if (element != null)
            {
                element.FreshData(dynamicTraitData ,OnTraitClick, OnPointEnter);
                _cacheList.Add(element);
            }
        }

        // A group root is shown only if at least one trait was routed to it, e.g. a role with two
        // crazy traits and nothing else shows only the crazy root.
        Trans_InitTraitRoot.gameObject.SetActive(hasInitTrait);
        Trans_CrazyTraitRoot.gameObject.SetActive(hasCrazyTrait);
        Trans_OtherTraitRoot.gameObject.SetActive(hasOtherTrait);
        
        // Gives the first element UI selection for navigation; Select does not invoke the button's
        // onClick, so this step shows no detail.
        if(_cacheList.Count > 0)
            _cacheList[0].Button_Select.Select();
        
        // Called last, once every element has been allocated under the scroll content.
        ScrollView_TraitDetail.GetComponent<ScrollViewNevigation>().Init();
    }

    /// <summary>
    /// Clears every frame, then highlights the clicked element through SetSelected(true), which
    /// ends in ActiveElementFrame.
    /// </summary>
    public void OnTraitClick(UICharacterTraitInfoElement element)
    {
        foreach (UICharacterTraitInfoElement e in _cacheList)
        {
            e.SetSelected(false);
        }
        
        element.SetSelected(true);
        
        // Takes the first trait whose Config.Id equals the element's Trait.Id; with duplicate ids
        // the first one wins, and no match yields null, which _FreshTraitDetail treats as nothing
        // to show.
        _dynamicTraitData = _allTrait.Find(o =>
        {
            if (o.Config != null && o.Config.Id == element.Trait.Id)
            {
                return true;
            }

            return false;
        });
        
        _FreshTraitDetail(_dynamicTraitData);
    }

    /// <summary>
    /// When element is in the list, exactly one element keeps its frame; an element that is not
    /// listed leaves every frame off.
    /// </summary>
    public void ActiveElementFrame(UICharacterTraitInfoElement element)
    {
        for (int i = 0; i < _cacheList.Count; ++i)
        {
            _cacheList[i].ActiveFrame(_cacheList[i] == element);
        }
    }

    public void OnPointEnter(UICharacterTraitInfoElement element)
    {
    }

    /// <summary>
    /// Both extra sections are hidden on each refresh, and the main content comes from the
    /// UISpecialityInfoElement on Trans_TraitInfoElement; if that component is missing, nothing
    /// else is updated.
    /// </summary>
    private void _FreshTraitDetail(MOD_Dynamic_Trait data)
    {
        _dynamicTraitData = data;
        // A null trait is stored and the method returns, leaving the detail widgets as they were.
        if (_dynamicTraitData == null)
        {
            return;
        }

        Trans_EffectOnCreate.gameObject.SetActive(false);
        Trans_WithSwitchButton.gameObject.SetActive(false);

        if (_dynamicTraitData.Config != null)
        {
            UISpecialityInfoElement ele = Trans_TraitInfoElement.GetComponent<UISpecialityInfoElement>();
            if (ele != null)
            {
                ele.SetElement(_dynamicTraitData);
            }
        }else
        {
            Debug.LogError("出现空的特质： " + _dynamicTraitData.Id);
        }
    }

    /// <summary>
    /// Fields are reset and the panel is unregistered from UIRoot before Clear recycles the
    /// elements.
    /// </summary>
    public void Close()
    {
        CurRole = null;
        CurLibraryData = null;
        IsOpen = false;
        
        Anim_Content.gameObject.SetActive(false);
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);

        Clear();
    }

    /// <summary>
    /// Reset runs before Recycle, so a pooled element carries no trait or callbacks into its next
    /// use, and its drag handlers stay inert until FreshData binds it again.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < _cacheList.Count; ++i)
        {
            _cacheList[i].Reset();
            Pool_Traits.Recycle(_cacheList[i].transform);
        }
        _cacheList.Clear();
        
        _numOfTraits = 0;
        _dynamicTraitData = null;
        _allTrait.Clear();
    }

    /// <summary>
    /// Must run before SetPanelTarSortOrder or ResetPanelSortOrder, which both use _panelCanvas.
    /// </summary>
    protected override void Initialize()
    {
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;
    }

    /// <summary>
    /// Overrides the order until ResetPanelSortOrder, e.g. a canvas that starts at 10 goes to 50
    /// with SetPanelTarSortOrder(50) and returns to 10 on reset.
    /// </summary>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        _panelCanvas.sortingOrder = tarSortOrder;
    }

    public void ResetPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortOrder;
    }

    /// <summary>
    /// Binds every field by its fixed path under this object, then calls base.Awake so the base
    /// runs with the fields already set; a renamed or moved child makes Find return null and the
    /// following GetComponent throw.
    /// </summary>
    protected override void Awake()
{
    Pool_Traits = gameObject.transform.Find("Pool_Traits").GetComponent<FastPrefabPool>();
    Anim_Content = gameObject.transform.Find("Anim_Content").GetComponent<Animator>();
    Trans_List = gameObject.transform.Find("Anim_Content/Trans_List").GetComponent<Transform>();
    ScrollView_TraitDetail = gameObject.transform.Find("Anim_Content/Trans_List/ScrollView_TraitDetail").GetComponent<ScrollRect>();
    Trans_InitTraitRoot = gameObject.transform.Find("Anim_Content/Trans_List/ScrollView_TraitDetail/Viewport/Content/Trans_InitTraitRoot").GetComponent<Transform>();
    Trans_CrazyTraitRoot = gameObject.transform.Find("Anim_Content/Trans_List/ScrollView_TraitDetail/Viewport/Content/Trans_CrazyTraitRoot").GetComponent<Transform>();
    Trans_OtherTraitRoot = gameObject.transform.Find("Anim_Content/Trans_List/ScrollView_TraitDetail/Viewport/Content/Trans_OtherTraitRoot").GetComponent<Transform>();
    Image_DownArrow = gameObject.transform.Find("Anim_Content/Trans_List/Image_DownArrow").GetComponent<Image>();
    Button_Buff_DownArrow = gameObject.transform.Find("Anim_Content/Trans_List/Image_DownArrow/Button_Buff_DownArrow").GetComponent<Button>();
    Image_UpArrow = gameObject.transform.Find("Anim_Content/Trans_List/Image_UpArrow").GetComponent<Image>();
    Button_Buff_UpArrow = gameObject.transform.Find("Anim_Content/Trans_List/Image_UpArrow/Button_Buff_UpArrow").GetComponent<Button>();
    Trans_TraitInfoElement = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement").GetComponent<Transform>();
    Text_Name = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Text_Name").GetComponent<Text>();
    Trans_TypeName = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_TypeName").GetComponent<Transform>();
    Text_TypeName = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_TypeName/Text_TypeName").GetComponent<Text>();
    Trans_ContentScrollView = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView").GetComponent<Transform>();
    Trans_Root = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root").GetComponent<Transform>();
    Trans_NormalDesc = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_NormalDesc").GetComponent<Transform>();
    Text_Desc = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_NormalDesc/Text_Desc").GetComponent<Text>();
    Trans_EffectOnCreate = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate").GetComponent<Transform>();
    ImageSwitch_OnCreateEffect = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate/ImageSwitch_OnCreateEffect").GetComponent<UIImageSwitch>();
    Text_OnCreateEffect = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate/Text_OnCreateEffect").GetComponent<Text>();
    Trans_WithSwitchButton = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton").GetComponent<Transform>();
    ImageSwitch_WakeBG = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/SwitchButton/ImageSwitch_WakeBG").GetComponent<UIImageSwitch>();
    ImageSwitch_SleepBG = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/SwitchButton/ImageSwitch_SleepBG").GetComponent<UIImageSwitch>();
    CanvasGroup_EffectOnWake = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake").GetComponent<CanvasGroup>();
    ImageSwitch_OnWakeIcon = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake/ImageSwitch_OnWakeIcon").GetComponent<UIImageSwitch>();
    Text_WakeEffect = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake/Text_WakeEffect").GetComponent<Text>();
    CanvasGroup_EffectOnSleep = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep").GetComponent<CanvasGroup>();
    ImageSwitch_OnSleepIcon = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep/ImageSwitch_OnSleepIcon").GetComponent<UIImageSwitch>();
    Text_SleepEffect = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep/Text_SleepEffect").GetComponent<Text>();
    Trans_ContentScrollResponse = gameObject.transform.Find("Anim_Content/Trans_TraitInfoElement/Trans_ContentScrollResponse").GetComponent<Transform>();
    base.Awake();
}
}
