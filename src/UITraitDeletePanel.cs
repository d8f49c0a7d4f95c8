/*
 * Shows a role's experience-type traits as pooled, clickable rows and lets the player pick which
 * to drop when the role holds more than RoleExperienceTraitLimit of them. Open builds the rows and
 * sets the surplus count. Each row reports clicks to OnTraitClick, which toggles the trait Id in
 * the pick list, and hovers to _OnPointEnter, which fills the shared detail view. Confirm awaits
 * TraitHelper.RemoveTrait for each picked Id, raises SwitchTeammateElement and closes. The
 * _isCanExit flag, set by each Open, decides whether Close, Escape and a short pick list are
 * allowed; Close recycles the rows into the pool the next Open draws from.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;
using UnityEngine.UI;

[ResourceConfig("UI/Prefabs/UITraitDeletePanel/UITraitDeletePanel", false)]
[AsyncLoadEnable(false)]
public class UITraitDeletePanel : PrefabSingleton<UITraitDeletePanel>
{
    public bool IsOpen;
    public FastPrefabPool Pool_Trait_List;
    public Animator Anim_Content;
    public Image Image_black;
    public Transform Trans_Library;
    public Text Text_TraitDeleteTitle;
    public Text Text_TraitDeleteHintTitle;
    public Button Button_RoleDetail;
    public Text Text_RoleDetail;
    public Button Button_Confirm;
    public Text Text_Confirml;
    public Transform Trans_ListFeild;
    public ScrollRect ScrollView_Trait;
    public Transform Trans_UISpecialityInfoElement;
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
    public Transform Trans_ContentScrollResponse;
    public Button Button_Close;
    public Image Image_Esc;
    public Image Image_BG_01;

    /// <summary>
    /// Rows taken from Pool_Trait_List by Open; _Clear hands each one back to that pool and empties
    /// the list.
    /// </summary>
    private List<UITraitDeleteTraitElement> _cacheList = new List<UITraitDeleteTraitElement>();
    /// <summary>
    /// Ids of the traits picked for removal, in click order; _OnSaveClick removes them in this
    /// order. Only Open clears it, not Close.
    /// </summary>
    private List<int> _idOfTraits = new List<int>();
    private ScrollViewNevigation _nevigation;
    /// <summary>
    /// Number of traits the player must pick: the experience-trait count minus
    /// RoleExperienceTraitLimit. Example: 7 traits with a limit of 5 gives 2. It is zero or
    /// negative when the role is within the limit.
    /// </summary>
    private int _numOfTraits = 0;
    /// <summary>
    /// Experience-type traits of _data only, rebuilt by each Open; both click rules in OnTraitClick
    /// look traits up here.
    /// </summary>
    private List<MOD_Dynamic_Trait> _allTrait = new List<MOD_Dynamic_Trait>();
    private RoleData _data;
    /// <summary>
    /// When false, the close button is hidden, Escape and the quit handler do nothing, and Confirm
    /// refuses to save until the full surplus is picked.
    /// </summary>
    private bool _isCanExit;
    private MOD_Dynamic_Trait _dynamicTraitData;//临时存的效果信息

    /// <summary>
    /// Binds every serialized field by its path under the prefab root before base.Awake runs; if a
    /// child is renamed or moved, Find returns null and the chained GetComponent call throws a
    /// NullReferenceException.
    /// </summary>
    protected override void Awake()
    {
        Pool_Trait_List = transform.Find("Pool_Trait_List").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Image_black = transform.Find("Anim_Content/BG/Image_black").GetComponent<Image>();
        Trans_Library = transform.Find("Anim_Content/BG/BG_Library/Trans_Library").GetComponent<Transform>();
        Text_TraitDeleteTitle = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Text_TraitDeleteTitle").GetComponent<Text>();
        Text_TraitDeleteHintTitle = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Text_TraitDeleteHintTitle").GetComponent<Text>();
        Button_RoleDetail = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Button_RoleDetail").GetComponent<Button>();
        Text_RoleDetail = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Button_RoleDetail/Text_RoleDetail").GetComponent<Text>();
        Button_Confirm = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Button_Confirm").GetComponent<Button>();
        Text_Confirml = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Button_Confirm/Text_Confirml").GetComponent<Text>();
        Trans_ListFeild = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_ListFeild").GetComponent<Transform>();
        ScrollView_Trait = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_ListFeild/ScrollView_Trait").GetComponent<ScrollRect>();
        Trans_UISpecialityInfoElement = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement").GetComponent<Transform>();
        Text_Name = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Text_Name").GetComponent<Text>();
        Trans_TypeName = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_TypeName").GetComponent<Transform>();
        Text_TypeName = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_TypeName/Text_TypeName").GetComponent<Text>();
        Trans_ContentScrollView = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView").GetComponent<Transform>();
        Trans_Root = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root").GetComponent<Transform>();
        Trans_NormalDesc = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_NormalDesc").GetComponent<Transform>();
        Text_Desc = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_NormalDesc/Text_Desc").GetComponent<Text>();
        Trans_EffectOnCreate = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate").GetComponent<Transform>();
        ImageSwitch_OnCreateEffect = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate/ImageSwitch_OnCreateEffect").GetComponent<UIImageSwitch>();
        Text_OnCreateEffect = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_EffectOnCreate/Text_OnCreateEffect").GetComponent<Text>();
        Trans_WithSwitchButton = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton").GetComponent<Transform>();
        ImageSwitch_WakeBG = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/SwitchButton/ImageSwitch_WakeBG").GetComponent<UIImageSwitch>();
        ImageSwitch_SleepBG = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/SwitchButton/ImageSwitch_SleepBG").GetComponent<UIImageSwitch>();
        CanvasGroup_EffectOnWake = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake").GetComponent<CanvasGroup>();
        ImageSwitch_OnWakeIcon = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake/ImageSwitch_OnWakeIcon").GetComponent<UIImageSwitch>();
        Text_WakeEffect = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnWake/Text_WakeEffect").GetComponent<Text>();
        CanvasGroup_EffectOnSleep = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep").GetComponent<CanvasGroup>();
        ImageSwitch_OnSleepIcon = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep/ImageSwitch_OnSleepIcon").GetComponent<UIImageSwitch>();
        Text_SleepEffect = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollView/Viewport/Trans_Root/Trans_WithSwitchButton/CanvasGroup_EffectOnSleep/Text_SleepEffect").GetComponent<Text>();
        Trans_ContentScrollResponse = transform.Find("Anim_Content/BG/BG_Library/Trans_Library/Trans_UISpecialityInfoElement/Trans_ContentScrollResponse").GetComponent<Transform>();
        Button_Close = transform.Find("Anim_Content/BG/Button_Close").GetComponent<Button>();
        Image_Esc = transform.Find("Anim_Content/BG/Button_Close/Image_Esc").GetComponent<Image>();
        Image_BG_01 = transform.Find("Image_BG_01").GetComponent<Image>();
        base.Awake();
    }

    /// <summary>
    /// Each button's listeners are removed before one is added, so running Initialize again leaves
    /// a single handler per button. The role-detail handler reads _data at click time, so it shows
    /// the role from the latest Open.
    /// </summary>
    protected override void Initialize()
    {
        _nevigation = ScrollView_Trait.GetComponent<ScrollViewNevigation>();
        _nevigation.Init();
        Button_RoleDetail.onClick.RemoveAllListeners();
        Button_RoleDetail.onClick.AddListener(() =>
        {
            // Guards clicks made before any Open, or for a RoleData that has no Role.
            if (_data != null && _data.Role != null)
            {
                PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(_data.Role, null, ENewCharacterInfoPanelShowType.None, true, ENewCharacterInfoSubPanelType.None);
            }
        });

        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() =>
        {
            OnQuitClick();
        });

        Button_Confirm.onClick.RemoveAllListeners();
        Button_Confirm.onClick.AddListener(() =>{ _OnSaveClick();});
    }

    protected override void Uninitialize()
    {
        
    }

    public void Open(RoleData data,bool isCanExit)
    {
        // A null role or a call while already open is ignored, so the rows are never built twice
        // for one session.
        if (data == null || IsOpen)
        {
            return;
        }
        _isCanExit = isCanExit;
        // The close button is shown only for exitable sessions, matching the checks in
        // OnKeyDownEscape and OnQuitClick.
        Button_Close.gameObject.SetActive(_isCanExit);
        IsOpen = true;
        _cacheList.Clear();
        _allTrait.Clear();
        _idOfTraits.Clear();
        _data = data;
        // Only Experience traits are listed, so traits of other types can neither be picked nor
        // counted toward the surplus.
        _allTrait = _data.Traits.FindAll(o => o.Config.Type == ETraitType.Experience);
        _numOfTraits = _allTrait.Count - _data.RoleExperienceTraitLimit;
        for (int i = 0; i < _allTrait.Count; i++)
        {
            var trait = _allTrait[i];
            var comp = Pool_Trait_List.Alloc<UITraitDeleteTraitElement>();
            // Every row gets the list's shared scroll view and navigation, plus OnTraitClick for
            // clicks and _OnPointEnter for hover.
            comp.FreshData(trait.Config,ScrollView_Trait, _nevigation,null,null,true,OnTraitClick,_OnPointEnter);
            _cacheList.Add(comp);
        }
        Anim_Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// Toggles a trait in the pick list after two checks, and refuses the click with a popup when
    /// either check fails.
    /// </summary>
    public void OnTraitClick(UITraitDeleteTraitElement element)
    { 
        // Once the pick count equals the surplus, every click is refused here, including a click
        // on a row that is already picked. With a surplus of zero, the first click already stops
        // here.
        if (_idOfTraits.Count == _numOfTraits)
        {
            PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("特质未超出无需删除提示");
            return;
        }

        List<MOD_Dynamic_Trait> badTraits = new List<MOD_Dynamic_Trait>();
        // When the clicked trait's IsGoodTrait is false, the click is refused if any trait not yet
        // picked has IsGoodTrait true. Example with a surplus of 2: with traits A (good) and B
        // (not good), clicking B first is refused; after A is picked, B can be picked.
        if (!_allTrait.Find(o => o.Id == element.Trait.Id).IsGoodTrait)
        {
            foreach (var trait in _allTrait)
            {
                if (!_idOfTraits.Contains(trait.Id))
                {
                    badTraits.Add(trait);
                }
            }

            bool haveBadTrait = false;
            for (int i = 0; i < badTraits.Count; i++)
            {
                if (badTraits[i].IsGoodTrait)
                {
                    haveBadTrait = true;
                    break;
                }
            }
            if (haveBadTrait)
            {
                PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("负面特质无法优先被移除");
                return;
            }
        } 

        // A second click on a picked row unpicks it and clears its selected look.
        if (_idOfTraits.Contains(element.Trait.Id))
        {
            element.SetSelected(false);
            _idOfTraits.Remove(element.Trait.Id);
        }
        else
        {
            element.SetSelected(true);
            _idOfTraits.Add(element.Trait.Id);
        }

        string str = Singleton<LocalizationHandler>.Instance.GetGlobalValue("特质限制数量01");
        if (_idOfTraits.Count == _numOfTraits)
        {
            _ = string.Format(str, "<color=#E7E5E0>" + (_allTrait.Count - _idOfTraits.Count) + "</color>", _data.RoleExperienceTraitLimit);
        }
        else
        {
            _ = string.Format(str, "<color=#B5112B>" + (_allTrait.Count - _idOfTraits.Count) + "</color>", _data.RoleExperienceTraitLimit);
        }
    }

    /// <summary>
    /// Closes without the button sound. Does nothing for a panel opened as non-exitable.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (_isCanExit)
        {
            Close();
        }
    }

    /// <summary>
    /// Close-button handler: plays the normal button sound and then closes, but only when exiting
    /// is allowed.
    /// </summary>
    public void OnQuitClick()
    {
        if (_isCanExit)
        {
            _PlaySound();
            Close();
        }
    }

    /// <summary>
    /// Recycles the rows, marks the panel closed so Open accepts the next call, unregisters it from
    /// UIRoot and hides the content. The picked Ids and _data are kept until the next Open.
    /// </summary>
    public void Close()
    {
        _Clear();
        IsOpen = false;
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        Anim_Content.gameObject.SetActive(false);
    }

    private void _Clear()
    {
        // Rows go back to the same pool Open takes them from, so repeated opens reuse them.
        _cacheList.ForEach(element =>
        {
            element.Clear();
            Pool_Trait_List.Recycle(element.transform);
        });
        _cacheList.Clear();
    }


    /// <summary>
    /// 展示选中时专精详情
    /// </summary>
    /// <param name="element"></param>
    private void _OnPointEnter(UITraitDeleteTraitElement element)
    {
        // Looks the trait up by Config.Id in all of _data.Traits, not only the experience list,
        // and keeps it in _dynamicTraitData. The detail view is filled only when the info
        // transform carries a UISpecialityInfoElement.
        _dynamicTraitData = _data.Traits.Find(o => o.Config.Id == element.Trait.Id);
        var infoComp = Trans_UISpecialityInfoElement.GetComponent<UISpecialityInfoElement>();
        if (infoComp != null)
        {
            infoComp.SetElement(_dynamicTraitData, false);
        }
    }

    /// <summary>
    /// async void, so the click handler does not block. Each removal is awaited in turn, in pick
    /// order, before the event fires and the panel closes. A panel that cannot be exited stays open
    /// until the whole surplus is picked.
    /// </summary>
    private async void _OnSaveClick()
    {
        _PlaySound();
        // An exitable panel saves whatever is picked, even nothing. In that case no trait is
        // removed, but the event still fires and the panel closes.
        if (!_isCanExit && _idOfTraits.Count < _numOfTraits)
        {
            return;
        }
        foreach (var id in _idOfTraits)
        {
            await TraitHelper.RemoveTrait(_data, id);
        }

        // Raised once, only after every awaited removal has finished.
        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.SwitchTeammateElement);
        
        Close();
    }
    
    /// <summary>
    /// Plays the shared normal-button sound from BattleConfig; both Confirm and the close button
    /// use it.
    /// </summary>
    private void _PlaySound()
    {
        var cfg = BattleConfig.Instance.SoundFxCfg;
        PrefabSingleton<AudioManager>.Instance.PlaySound(cfg.NormalButton);
    }
}
