/*
 * Shows and edits a role's career unlock choices in one panel with four regions: a career item, a
 * special action that is either a battle skill or an explore skill, and two focus skill slots.
 * Open stores the role, resets the cached selection state, then awaits a refresh of each region.
 * Each refresh reads the role's CareerUnlockRecord and Career data, loads icons, and caches the
 * ids and check data that the tip views use later. In the hall, clicking a region opens a popup
 * holding either three indexed choice elements or four focus skill elements for one skill
 * category, and SetSelectIndex and SetSelectFocusSkill hold the pending pick. Confirm writes that
 * pick into the unlock record and refreshes the region, while cancel resets the slot's choice.
 * Both then close the popup and give navigation back to the regions.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MOD;
using Game;
using Game.SkillData;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

/// <summary>
/// Singleton panel loaded from this prefab path. Awake binds every UI reference by hierarchy path
/// and Initialize wires the button listeners, so the prefab layout and the paths used in Awake must
/// stay in step.
/// </summary>
[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterCareerInfoPanel/UICharacterCareerInfoPanel", false)]
[AsyncLoadEnable(false)]
public class UICharacterCareerInfoPanel : PrefabSingleton<UICharacterCareerInfoPanel>
{
    /// <summary>
    /// Canvas of this panel and its sortingOrder as read in Initialize. SetPanelTarSortOrder
    /// overrides the order and ResetPanelSortOrder restores this captured value.
    /// </summary>
    private Canvas _panelCanvas;
    private int _defaultSortOrder;

    /// <summary>
    /// Set to true in Open before any await, so a second Open that arrives while the first is still
    /// loading returns early. Close sets it back to false.
    /// </summary>
    public bool IsOpen;

    /// <summary>
    /// Role whose Data (Career and CareerUnlockRecord) every region refresh and popup reads. It is
    /// null outside an Open/Close pair, and then every refresh falls back to the locked look.
    /// </summary>
    private BattleRole _role;
    /// <summary>
    /// Library entry passed to Open. It is only used there, to refresh the hall unlock record, and
    /// Close drops it.
    /// </summary>
    private RoleLibraryData _libRole;

    /// <summary>
    /// Ids cached by the region refreshes so the tip views can be opened later without recomputing
    /// anything; 0 means there is nothing to show. The special skill refresh zeroes both skill ids
    /// and then sets at most one of them, because the unlocked entry is either a battle skill or an
    /// explore skill.
    /// </summary>
    private int _selectItemId;
    private int _selectBattleSkillId;
    private int _selectExploreSkillId;
    /// <summary>
    /// State per focus slot: the chosen skill (None when unset) plus the check and effect data
    /// resolved for it. Slot 1 takes its check data from the career by unlock index and its effect
    /// data from the common table by skill. Slot 2 does the opposite.
    /// </summary>
    private GamePlayEvent.EExploreSkill _focusSkill1;
    private FocusSkillCheckData _focusSkill1CheckData;
    private FocusSkillEffectData _focusSkill1EffectData;
    private GamePlayEvent.EExploreSkill _focusSkill2;
    private FocusSkillCheckData _focusSkill2CheckData;
    private FocusSkillEffectData _focusSkill2EffectData;

    /// <summary>
    /// Check summary computed by _SetBattleSkillShow for the selected battle skill and passed to
    /// ShowBattleSkillInfoTip when the special skill region gains selection. The success rate is 1
    /// for a skill that needs no dice.
    /// </summary>
    private bool _selectBattleSkillNeedDice;
    private LocalizationKeyData _selectBattleSkillCheckNameKey;
    private int _selectBattleSkillCheckValue;
    private float _selectBattleSkillSuccessRate;

    /// <summary>
    /// Colors for the inner success rate text, one per band: low up to 0.3, mid up to 0.6, high up
    /// to 1. They are set on the prefab and default to black.
    /// </summary>
    [SerializeField]
    private Color _successRateLowColor = Color.black;
    [SerializeField]
    private Color _successRateMidColor = Color.black;
    [SerializeField]
    private Color _successRateHighColor = Color.black;

    /// <summary>
    /// Pooled popup elements. Three indexed choices take positions 1 to 3, which match UnlockIndex
    /// values, and four focus skill entries show one skill each from a category list.
    /// InitSelectElements fills both lists and ClearSelectElements returns them to their pools.
    /// </summary>
    private List<UICareerSelectElement> _selectElements = new List<UICareerSelectElement>();
    private List<UICareerFocusSkillSelectElement> _focusSkillSelectElements = new List<UICareerFocusSkillSelectElement>();

    /// <summary>
    /// Skills listed under the battle category in the focus skill popup. Each category list holds
    /// exactly four skills, and _UpdateFocusSkillSelectElements fills the four elements only when
    /// it gets four.
    /// </summary>
    private List<GamePlayEvent.EExploreSkill> _battleTypeSkillList = new List<GamePlayEvent.EExploreSkill>
    {
        GamePlayEvent.EExploreSkill.Combat,
        GamePlayEvent.EExploreSkill.LongRange,
        GamePlayEvent.EExploreSkill.Motion,
        GamePlayEvent.EExploreSkill.Stealth,
    };

    /// <summary>
    /// Skills listed under the explore category, in the order they fill the four focus skill
    /// elements.
    /// </summary>
    private List<GamePlayEvent.EExploreSkill> _exploreTypeSkillList = new List<GamePlayEvent.EExploreSkill>
    {
        GamePlayEvent.EExploreSkill.Listen,
        GamePlayEvent.EExploreSkill.Scout,
        GamePlayEvent.EExploreSkill.Persuade,
        GamePlayEvent.EExploreSkill.Psychology,
    };

    /// <summary>
    /// Skills listed under the skill category, in the order they fill the four focus skill
    /// elements.
    /// </summary>
    private List<GamePlayEvent.EExploreSkill> _skillTypeSkillList = new List<GamePlayEvent.EExploreSkill>
    {
        GamePlayEvent.EExploreSkill.Erudite,
        GamePlayEvent.EExploreSkill.Occultism,
        GamePlayEvent.EExploreSkill.SleightOfHand,
        GamePlayEvent.EExploreSkill.Medicine,
    };

    /// <summary>
    /// UI references. Awake overwrites each of these with a lookup under this transform by path, so
    /// anything assigned in the inspector is replaced.
    /// </summary>
    public FastPrefabPool Pool_SelectElement;
    public FastPrefabPool Pool_FocusSkillSelectElement;
    public Animator Anim_Content;
    public Transform Trans_RegionRoot;
    public Text Text_CareerItemName;
    public Text Text_CareerItemEffect;
    public Image Image_SelectItemBG;
    public Image Image_CareerItemBG;
    public Image Image_ItemIcon;
    public Button Button_CareerItem;
    public Image Image_CareerItemChooseFrame;
    public Image Image_CareerItemLockBG;
    public Text Text_SpecialSkillEffect;
    public Image Image_HandBG;
    public Transform Trans_SpecialSkillInfoBG;
    public Image Image_MultiTarget;
    public Text Text_SkillName;
    public Text Text_SuccessRate;
    public Text Text_SuccessRate_In;
    public Image Image_Space;
    public Image Image_CheckSkill;
    public Image Image_CheckSkillIcon;
    public Image Image_CompareSkill;
    public Image Image_LeftSkill;
    public Image Image_RightSkill;
    public Image Image_SpecialSkillChooseFrame;
    public Image Image_SkillUnchooseBG;
    public Button Button_SpecialSkill;
    public Image Image_SpecialSkillEmpty;
    public Image Image_FocusSkill1Unselected;
    public Image Image_FocusSkill1Selected;
    public Text Text_FocusSkill1ValueChange;
    public Text Text_FocusSkill1Check;
    public Text Text_FocusSkill1Effect;
    public Image Image_Skill1_Empty;
    public Image Image_Skill1_NotEmpty;
    public Image Image_SkillIcon1;
    public Button Button_ChangeFocusSkill1;
    public Image Image_FocusSkill1ChooseFrame;
    public Button Button_ChangeFocusSkill1Effect;
    public Image Image_FocusSkill1EffectChooseFrame;
    public Image Image_FocusSkill1Empty;
    public Image Image_FocusSkill2Unselected;
    public Image Image_FocusSkill2Selected;
    public Text Text_FocusSkill2ValueChange;
    public Text Text_FocusSkill2Check;
    public Text Text_FocusSkill2Effect;
    public Image Image_Skill2_Empty;
    public Image Image_Skill2_NotEmpty;
    public Image Image_SkillIcon2;
    public Button Button_ChangeFocusSkill2;
    public Image Image_FocusSkill2ChooseFrame;
    public Button Button_ChangeFocusSkill2Effect;
    public Image Image_FocusSkill2EffectChooseFrame;
    public Image Image_FocusSkill2Empty;
    public Transform Trans_AdditionalPopup;
    public Text Text_PopupTitle;
    public Text Text_AdditionalTextUpper;
    public Text Text_AdditionalTextLower;
    public Transform Trans_SelectElementRoot;
    public Transform Trans_FocusSkillSelectRoot;
    public Button Button_Type_Battle;
    public Text Text_Type_Battle;
    public Button Button_Type_Explore;
    public Text Text_Type_Explore;
    public Button Button_Type_Skill;
    public Text Text_Type_Skill;
    public Transform Trans_BottomButton;
    public Button Button_PopupBack;
    public Text Text_PopupBackButton;
    public Button Button_PopupConfirm;
    public Text Text_PopupConfirmButton;
    public ScrollRect ScrollView_SkillInfo;
    public Transform Trans_CheckDetailContent;
    public Transform Trans_CheckDetailInfoRoot;
    public Transform Trans_CheckNameAndValueRoot;
    public Text Text_CheckName;
    public Transform Trans_CheckValueRoot;
    public Text Text_CheckValue_BG;
    public Text Text_CheckValue;
    public Transform Trans_FinalSuccessRateRoot;
    public Text Text_SuccessRateValue;
    public Text Text_SelectSkillInfo;
    public Transform Trans_ItemDetailPos;

    /// <summary>
    /// Order matters here. Elements are rebuilt and cached state is reset before the new role is
    /// stored, the popup is hidden, and all regions are forced to their locked look. Then each
    /// region is refreshed from the role's data, which turns off the overlays of unlocked regions.
    /// Navigation and the content root are only enabled after the awaited refresh ends.
    /// </summary>
    public async Task Open(BattleRole role, RoleLibraryData libRole = null)
    {
        if (IsOpen)
        {
            return;
        }
        InitSelectElements();
        _InitValues();
        _role = role;
        _libRole = libRole;
        // In the hall, with a library role given, HallWorld is asked to refresh that role's career
        // unlock record before the regions are drawn.
        if (BattleHelper.IsInHall&&libRole!=null)
        {
            Singleton<HallWorld>.Instance.FreshRoleCareerUnlockRecord(libRole);
        }

        IsOpen = true;
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(this.gameObject);
        Trans_AdditionalPopup.gameObject.SetActive(false);
        // Starts every region from its locked or empty overlay. The refresh below hides the
        // overlay of each region it finds unlocked.
        _SetEmptyShow(ECareerUnlockType.None);
        await UpdateUnlockRegionShow(ECareerUnlockType.None);
        
        ActiveRegionRootNavArea(true);
        Anim_Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// Undoes Open: drops the role references, hides the popup and the content, gives navigation
    /// back to the region root for the next opening, recycles the pooled elements and unregisters
    /// from UIRoot. Cached ids are left as they are; Open resets them.
    /// </summary>
    public void Close()
    {
        _role = null;
        _libRole = null;
        IsOpen = false;
        
        Trans_AdditionalPopup.gameObject.SetActive(false);
        Anim_Content.gameObject.SetActive(false);
        
        ActiveRegionRootNavArea(true);
        ClearSelectElements();
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(base.gameObject);
    }

    /// <summary>
    /// Escape closes an open popup first. Only when no popup is showing does it close this panel
    /// and the parent character info panel.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (Trans_AdditionalPopup.gameObject.activeSelf)
        {
            CloseSubPanel();
        }
        else
        {
            this.Close();
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
        }
    }

    /// <summary>
    /// Caches the canvas and its starting sort order, then binds each button to its handler.
    /// RemoveAllListeners runs before each AddListener so a repeated call leaves only one handler
    /// on the button.
    /// </summary>
    protected override void Initialize()
    {
        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;

        Button_CareerItem.onClick.RemoveAllListeners();
        Button_CareerItem.onClick.AddListener(OnClickCareerItemRegionButton);
        Button_SpecialSkill.onClick.RemoveAllListeners();
        Button_SpecialSkill.onClick.AddListener(OnClickSpecialSkillRegionButton);
        Button_ChangeFocusSkill1.onClick.RemoveAllListeners();
        Button_ChangeFocusSkill1.onClick.AddListener(OnClickFocusSkill1ChangeSkillButton);
        Button_ChangeFocusSkill1Effect.onClick.RemoveAllListeners();
        Button_ChangeFocusSkill1Effect.onClick.AddListener(OnClickFocusSkill1ChangeEffectButton);
        Button_ChangeFocusSkill2.onClick.RemoveAllListeners();
        Button_ChangeFocusSkill2.onClick.AddListener(OnClickFocusSkill2ChangeSkillButton);
        Button_ChangeFocusSkill2Effect.onClick.RemoveAllListeners();
        Button_ChangeFocusSkill2Effect.onClick.AddListener(OnClickFocusSkill2ChangeEffectButton);

        Button_Type_Battle.onClick.RemoveAllListeners();
        Button_Type_Battle.onClick.AddListener(OnClickFocusSkillBattleTypeButton);
        Button_Type_Explore.onClick.RemoveAllListeners();
        Button_Type_Explore.onClick.AddListener(OnClickFocusSkillExploreTypeButton);
        Button_Type_Skill.onClick.RemoveAllListeners();
        Button_Type_Skill.onClick.AddListener(OnClickFocusSkillSkillTypeButton);
        
        
        Button_PopupConfirm.onClick.RemoveAllListeners();
        Button_PopupConfirm.onClick.AddListener(OnClickConfirmElementButton);
        Button_PopupBack.onClick.RemoveAllListeners();
        Button_PopupBack.onClick.AddListener(OnClickCancelElementButton);
    }

    /// <summary>
    /// Overrides the canvas order, for example to draw above another panel, until
    /// ResetPanelSortOrder runs.
    /// </summary>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        _panelCanvas.sortingOrder = tarSortOrder;
    }

    public void ResetPanelSortOrder()
    {
        _panelCanvas.sortingOrder =_defaultSortOrder;
    }
    
    /// <summary>
    /// Returns every pooled element to its pool. Career choice elements get Clear() before they are
    /// recycled, and focus skill elements are recycled as they are. Both lists end up empty, ready
    /// for InitSelectElements.
    /// </summary>
    public void ClearSelectElements()
    {
        if (_selectElements != null)
        {
            _selectElements.ForEach(o =>
            {
                o.Clear();
                Pool_SelectElement.Recycle(o.transform);
            });
            _selectElements.Clear();
        }

        if (_focusSkillSelectElements != null)
        {
            _focusSkillSelectElements.ForEach(o =>
            {
                Pool_FocusSkillSelectElement.Recycle(o.transform);
            });
            _focusSkillSelectElements.Clear();
        }
    }

    /// <summary>
    /// Always starts from empty through ClearSelectElements, then allocates three career choice
    /// elements and four focus skill elements. The popups call this again when a list's count
    /// differs from these sizes, and that rebuilds both lists.
    /// </summary>
    public void InitSelectElements()
    {
        ClearSelectElements();
        for (int i = 0; i < 3; i++)
        {
            UICareerSelectElement element = this.Pool_SelectElement.Alloc<UICareerSelectElement>();
            _selectElements.Add(element);
        }

        for (int i = 0; i < 4; i++)
        {
            UICareerFocusSkillSelectElement element = this.Pool_FocusSkillSelectElement.Alloc<UICareerFocusSkillSelectElement>();
            _focusSkillSelectElements.Add(element);
        }
    }

    /// <summary>
    /// Resets every cached selection value, popup state included, to 0, None or null. Open calls
    /// this before storing the new role, so no value from the previous role is left over.
    /// </summary>
    private void _InitValues()
    {
        _selectItemId = 0;
        _selectBattleSkillId = 0;
        _selectExploreSkillId = 0;
        _focusSkill1 = GamePlayEvent.EExploreSkill.None;
        _focusSkill1CheckData = null;
        _focusSkill1EffectData = null;
        _focusSkill2 = GamePlayEvent.EExploreSkill.None;
        _focusSkill2CheckData = null;
        _focusSkill2EffectData = null;
        _selectBattleSkillNeedDice = false;
        _selectBattleSkillCheckNameKey = null;
        _selectBattleSkillCheckValue = 0;
        _selectBattleSkillSuccessRate = 0;
        _curUnlockType = ECareerUnlockType.None;
        _selectIndex = 0;
        _selectFocusSkill = GamePlayEvent.EExploreSkill.None;
    }

    /// <summary>
    /// None refreshes all four regions in turn, awaiting each one before the next. Any other value
    /// refreshes only its own region, and values outside these five do nothing.
    /// </summary>
    public async Task UpdateUnlockRegionShow(ECareerUnlockType type)
    {
        switch (type)
        {
            case ECareerUnlockType.None:
                await _UpdateCareerItemRegionShow();
                await _UpdateSpecialSkillRegionShow();
                await _UpdateFocusSkill1RegionShow();
                await _UpdateFocusSkill2RegionShow();
                break;
            case ECareerUnlockType.CareerItem:
                await _UpdateCareerItemRegionShow();
                break;
            case ECareerUnlockType.BattleSkill:
                await _UpdateSpecialSkillRegionShow();
                break;
            case ECareerUnlockType.FocusSkill1:
                await _UpdateFocusSkill1RegionShow();
                break;
            case ECareerUnlockType.FocusSkill2:
                await _UpdateFocusSkill2RegionShow();
                break;
        }
    }

    private async Task _UpdateCareerItemRegionShow()
    {
        // Reset first so that a locked or empty region has no item for OnCareerItemButtonSelected
        // to show.
        _selectItemId = 0;
        Button_CareerItem.gameObject.SetActive(false);
        // If any part of the role's data is missing, the lock overlay is shown and the button
        // stays hidden.
        if (_role==null||_role.Data==null||_role.Data.Career==null||_role.Data.CareerUnlockRecord==null)
        {
            _SetEmptyShow(ECareerUnlockType.CareerItem);
            return;
        }

        // A null item record leaves the button hidden and does not touch the lock overlay.
        if (_role.Data.CareerUnlockRecord.CareerItemUnlockRecord != null)
        {
            CareerUnlockData unlockData = _role.Data.CareerUnlockRecord.CareerItemUnlockRecord;
            if (unlockData.IsUnlock)
            {
                Button_CareerItem.gameObject.SetActive(true);
                Image_CareerItemLockBG.gameObject.SetActive(false);
                // Unlocked with UnlockIndex 0 means no item has been picked yet: the button shows,
                // but the name and the item background stay hidden.
                Text_CareerItemName.gameObject.SetActive(unlockData.UnlockIndex>0);
                Image_CareerItemBG.gameObject.SetActive(unlockData.UnlockIndex>0);
                if (unlockData.UnlockIndex>0)
                {
                    int itemId = 0;
                    // UnlockIndex chooses which of the career's three items is shown; for example,
                    // index 2 reads UnlockItem2. Any other index leaves itemId at 0, which is
                    // still cached and looked up.
                    switch (unlockData.UnlockIndex)
                    {
                        case 1:
                            itemId = _role.Data.Career.UnlockItem1;
                            break;
                        case 2:
                            itemId = _role.Data.Career.UnlockItem2;
                            break;
                        case 3:
                            itemId = _role.Data.Career.UnlockItem3;
                            break;
                        default:
                            break;
                    }

                    _selectItemId = itemId;

                    MOD.ItemData itemData = Singleton<ResManager>.Instance.ItemFactory.GetConfig(itemId);
                    if (itemData!=null)
                    {
                        GameHelper.SetLocalization(Text_CareerItemName, itemData.ItemName);
                        Sprite loadSpr = null;
                        if (itemData.IconPathReference!=null)
                        {
                            // The sprite arrives through the callback and is assigned after the
                            // await. Without an icon reference the image is set to null.
                            await ResourceLibraryHelper.GetResLoad(itemData.IconPathReference,(Sprite o)=>
                            {
                                loadSpr = o;
                            });
                        }
                        Image_ItemIcon.sprite = loadSpr;
                    }
                }
            }
            else
            {
                _SetEmptyShow(ECareerUnlockType.CareerItem);
            }
            // Sets button visibility from IsUnlock again after either branch.
            Button_CareerItem.gameObject.SetActive(unlockData.IsUnlock);
        }
    }

    private async Task _UpdateSpecialSkillRegionShow()
    {
        // Clears every cached special skill value and hides the button, so a locked or empty
        // region leaves nothing for the tip to show.
        _selectBattleSkillId = 0;
        _selectExploreSkillId = 0;
        _selectBattleSkillNeedDice = false;
        _selectBattleSkillCheckNameKey = null;
        _selectBattleSkillCheckValue = 0;
        _selectBattleSkillSuccessRate = 0;
        Button_SpecialSkill.gameObject.SetActive(false);
        
        // If any part of the role's data is missing, the empty overlay shows and the hand
        // background is hidden.
        if (_role==null||_role.Data==null||_role.Data.Career==null||_role.Data.CareerUnlockRecord==null)
        {
            _SetEmptyShow(ECareerUnlockType.BattleSkill);
            return;
        }

        if (_role.Data.CareerUnlockRecord.BattleSkillUnlockRecord != null)
        {
            CareerUnlockData unlockData = _role.Data.CareerUnlockRecord.BattleSkillUnlockRecord;
            if (unlockData.IsUnlock)
            {
                Button_SpecialSkill.gameObject.SetActive(true);
                Image_SpecialSkillEmpty.gameObject.SetActive(false);
                Image_HandBG.gameObject.SetActive(true);
                // Unlocked with index 0 shows the unchosen background in place of the skill info
                // background.
                Trans_SpecialSkillInfoBG.gameObject.SetActive(unlockData.UnlockIndex>0);
                Image_SkillUnchooseBG.gameObject.SetActive(unlockData.UnlockIndex==0);
                if (unlockData.UnlockIndex>0)
                {
                    SpecialSkillUnlockData specialSkillUnlockData = null;
                    // UnlockIndex 1 to 3 picks the career's matching special skill entry. Other
                    // values leave the entry null, so only the backgrounds show.
                    switch (unlockData.UnlockIndex)
                    {
                        case 1:
                            specialSkillUnlockData = _role.Data.Career.UnlockSpecialSkillData1;
                            break;
                        case 2:
                            specialSkillUnlockData = _role.Data.Career.UnlockSpecialSkillData2;
                            break;
                        case 3:
                            specialSkillUnlockData = _role.Data.Career.UnlockSpecialSkillData3;
                            break;
                    }

                    if (specialSkillUnlockData!=null)
                    {
                        // A battle skill is looked up by id in the character battle skill table
                        // and drawn with its check icons and success rate, and its id is cached
                        // only when the table row exists. An explore skill only gets its name; its
                        // check, compare, multi-target and rate views are hidden.
                        if (!specialSkillUnlockData.IsExploreSkill)
                        {
                            BattleSkillTableData battleSkillTableData = Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o => o.Id == specialSkillUnlockData.BattleSkillId);
                            if (battleSkillTableData!=null)
                            {
                                _selectBattleSkillId = specialSkillUnlockData.BattleSkillId;
                                await _SetBattleSkillShow(battleSkillTableData);   
                            }
                        }
                        else
                        {
                            Image_CheckSkill.gameObject.SetActive(false);
                            Image_CompareSkill.gameObject.SetActive(false);
                            Image_MultiTarget.gameObject.SetActive(false);
                            Text_SuccessRate.gameObject.SetActive(false);
                            ExploreInitiativeSkillData exploreInitiativeSkillData = Singleton<ResManager>.Instance.ExploreInitiativeSkillFactory.GetConfig(specialSkillUnlockData.ExploreSkillId);
                            if (exploreInitiativeSkillData!=null)
                            {
                                _selectExploreSkillId = specialSkillUnlockData.ExploreSkillId;
                                GameHelper.SetLocalization(Text_SkillName, exploreInitiativeSkillData.Name);
                            }
                        }
                    }
                }
                
                // After the frame ends, the button takes the width of whichever background is
                // visible and keeps its own height. This also runs for index 0, where the unchosen
                // background gives the width.
                await new WaitForEndOfFrame();
                RectTransform rectTransform = Button_SpecialSkill.GetComponent<RectTransform>();
                if (Trans_SpecialSkillInfoBG.gameObject.activeSelf)
                {
                    rectTransform.sizeDelta = new Vector2(Trans_SpecialSkillInfoBG.GetComponent<RectTransform>().sizeDelta.x, rectTransform.sizeDelta.y);
                }
                else if (Image_SkillUnchooseBG.gameObject.activeSelf)
                {
                    rectTransform.sizeDelta = new Vector2(Image_SkillUnchooseBG.rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
                }
            }
            else
            {
                _SetEmptyShow(ECareerUnlockType.BattleSkill);
            }
        }
    }

    /// <summary>
    /// Fills the special skill info from a battle skill row in two passes. The first pass picks the
    /// target indicator and loads the check icons. The second decides whether a dice check applies
    /// and with which value type and id, then computes the check name, check value and success rate
    /// that are cached for the tip. A CheckDetailAdditionalData built around a new BattleSkillData
    /// carries the extras (unite skill, ratio, override, check flags) into BattleHelper's
    /// calculations.
    /// </summary>
    private async Task _SetBattleSkillShow(BattleSkillTableData data)
    {
        if (data==null)
        {
            return;
        }
        // The icons start hidden, and only the branches below that have something to show turn
        // them back on.
        Image_CheckSkill.gameObject.SetActive(false);
        Image_CompareSkill.gameObject.SetActive(false);
        Image_MultiTarget.gameObject.SetActive(false);
        GameHelper.SetLocalization(Text_SkillName, data.GetNameKeyData(_role));
        
        // The first TargetSelectData whose check list is empty, or whose checks are all reached by
        // the role, decides the target type. For entries [A with one unmet check, B with no
        // checks], B wins. Without a role, entries that have checks are skipped, and if nothing
        // matches the type stays None.
        ETargetSelect targetSelect = ETargetSelect.None;
        if (data.TargetSelectDatas != null && data.TargetSelectDatas.Count > 0)
        {
            for (int i = 0; i < data.TargetSelectDatas.Count; i++)
            {
                TargetSelectData targetSelectData = data.TargetSelectDatas[i];
                if (targetSelectData.Checks==null||targetSelectData.Checks.Count==0)
                {
                    targetSelect = targetSelectData.TargetType;
                    break;
                }

                if (_role!=null)
                {
                    bool isReachAllCheck = true;
                    for (int k = 0; k < targetSelectData.Checks.Count; k++)
                    {
                        bool isReach = targetSelectData.Checks[k].IsReach(_role);
                        if (!isReach)
                        {
                            isReachAllCheck = false;
                            break;
                        }
                    }

                    if (isReachAllCheck)
                    {
                        targetSelect = targetSelectData.TargetType;
                        break;
                    }
                }
            }
        }

        // The multi-target mark appears only for the three all-target types.
        Image_MultiTarget.gameObject.SetActive(targetSelect == ETargetSelect.All ||
                                               targetSelect == ETargetSelect.Self_All ||
                                               targetSelect == ETargetSelect.Enemy_All
        );

        bool needDice = false;
        EDiceValueType valueType = EDiceValueType.None;
        int checkId = 0;
        
        // Installed from the row. It is used for weapon reloading and custom icons, and it reaches
        // the calculations through addData.
        BattleSkillData battleSkillData = new BattleSkillData();
        battleSkillData.Install(data);
        CheckDetailAdditionalData addData = new CheckDetailAdditionalData();
        addData.BattleSkillData = battleSkillData;
        
        // Icon pass. A custom element icon with a reference comes first. Otherwise a weapon-based
        // skill shows the main hand weapon's check skill icon, and a configured dice uses
        // SelfDiceData for a normal check, or both self and target dice for a compare check.
        if (data.NeedDice)
        {
            if (data.UseCustomSkillElementIcon && data.CustomSkillElementIconReference != null)
            {
                Image_CheckSkill.gameObject.SetActive(true);
                await ResourceLibraryHelper.GetResLoad(data.CustomSkillElementIconReference,(Sprite o)=>
                {
                    Image_CheckSkillIcon.sprite = o;
                });
            }
            else
            {
                if (data.UseWeaponAttackEffectType)
                {
                    //拿武器技能，需要NPC武器重新搞一份数据
                    if (!data.IgnoreSelfDice)
                    {
                        battleSkillData.UninstallWeapon();
                        battleSkillData.ReloadWeapon(_role);
                        if (battleSkillData.MasterHandWeapon != null)
                        {
                            MOD_Dynamic_Item weapon = battleSkillData.MasterHandWeapon;
                            // Only a weapon whose config names a check skill gets an icon. That
                            // weapon's unite skill, if any, is also recorded for the calculation.
                            if (weapon.Config!=null&&weapon.Config.Weapon.CheckSkill!=GamePlayEvent.EExploreSkill.None)
                            {
                                GamePlayEvent.EExploreSkill skill = weapon.Config.Weapon.CheckSkill;
                                Image_CheckSkill.gameObject.SetActive(true);
                                Image_Space.gameObject.SetActive(true);
                                
                                GlobalSkillData globalSkillData = BattleHelper.GetIcon(skill);
                                Sprite loadSpr = null;
                                await ResourceLibraryHelper.GetResLoad(globalSkillData.IconPathReference,(Sprite o)=>
                                {
                                    loadSpr = o;
                                });
                                Image_CheckSkillIcon.sprite = loadSpr;

                                if (weapon.Config.Weapon.UniteCheckSkill!=GamePlayEvent.EExploreSkill.None)
                                {
                                    addData.UniteSkill = weapon.Config.Weapon.UniteCheckSkill;
                                }
                            }
                        }
                    }
                }
                else if (data.DiceConfig!=null)
                {
                    if (data.DiceType == EDiceType.Normal)
                    {
                        if (data.DiceConfig.SelfDiceData!=null)
                        {
                            Image_CheckSkill.gameObject.SetActive(true);
                            Image_Space.gameObject.SetActive(true);
                            // Each check type loads its icon into the single check icon:
                            // attribute, extra attribute, skill (also used for Unite, which also
                            // records the unite skill), or the skill's own custom icon.
                            switch (data.DiceConfig.SelfDiceData.CheckType)
                            {
                                case EDiceValueType.Attr:{
                                    GlobalRoleAttrData attrData = BattleHelper.GetAttrIcon(data.DiceConfig.SelfDiceData.Attr);
                                    Sprite loadSpr = null;
                                    await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference,(Sprite o)=>
                                    {
                                        loadSpr = o;
                                    });
                                    Image_CheckSkillIcon.sprite = loadSpr;}
                                    break;
                                case EDiceValueType.ExtraAttr:
                                {
                                    GlobalRoleAttrData attrData = BattleHelper.GetExtraAttrIcon(data.DiceConfig.SelfDiceData.ExtraAttr);
                                    Sprite loadExtraSpr = null;
                                    await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, (Sprite o) =>
                                    {
                                        loadExtraSpr = o;
                                    });
                                    Image_CheckSkillIcon.sprite = loadExtraSpr;
                                }
                                    break;
                                case EDiceValueType.Skill:
                                case EDiceValueType.Unite:{
                                    GlobalSkillData skillData = BattleHelper.GetIcon(data.DiceConfig.SelfDiceData.Skill);
                                    Sprite loadSprSkill = null;
                                    await ResourceLibraryHelper.GetResLoad(skillData.IconPathReference,(Sprite o)=>
                                    {
                                        loadSprSkill = o;
                                    });
                                    Image_CheckSkillIcon.sprite = loadSprSkill;

                                    if (data.DiceConfig.SelfDiceData.CheckType==EDiceValueType.Unite)
                                    {
                                        addData.UniteSkill = data.DiceConfig.SelfDiceData.UniteSkill;
                                    }
                                }
                                    break;
                                case EDiceValueType.Custom:
                                    await battleSkillData.GetIcon(o =>
                                    {
                                        Image_CheckSkillIcon.sprite = o;
                                    });
                                    break;
                            }
                        }
                    }
                    else if (data.DiceType == EDiceType.CompareDice)
                    {
                        // A compare check shows two icons: the role's side from SelfDiceData on
                        // the left and the target's side from TargetDiceData on the right, each
                        // picked by its check type as in the normal case. Only the self side
                        // records a unite skill.
                        Image_CompareSkill.gameObject.SetActive(true);
                        Image_Space.gameObject.SetActive(true);
                        if (data.DiceConfig.SelfDiceData!=null)
                        {
                            switch (data.DiceConfig.SelfDiceData.CheckType)
                            {
                                case EDiceValueType.Attr:
                                {
                                    GlobalRoleAttrData attrData = BattleHelper.GetAttrIcon(data.DiceConfig.SelfDiceData.Attr);
                                    Sprite loadSpr = null;
                                    await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference,(Sprite o)=>
                                    {
                                        loadSpr = o;
                                    });
                                    Image_LeftSkill.sprite = loadSpr;}
                                    break;
                                case EDiceValueType.ExtraAttr:
                                {
                                    GlobalRoleAttrData attrData = BattleHelper.GetExtraAttrIcon(data.DiceConfig.SelfDiceData.ExtraAttr);
                                    Sprite loadExtraSpr = null;
                                    await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, (Sprite o) =>
                                    {
                                        loadExtraSpr = o;
                                    });
                                    Image_LeftSkill.sprite = loadExtraSpr;
                                }
                                    break;
                                case EDiceValueType.Skill:
                                case EDiceValueType.Unite:{
                                    GlobalSkillData skillData = BattleHelper.GetIcon(data.DiceConfig.SelfDiceData.Skill);
                                    Sprite loadSprSkill = null;
                                    await ResourceLibraryHelper.GetResLoad(skillData.IconPathReference,(Sprite o)=>
                                    {
                                        loadSprSkill = o;
                                    });
                                    Image_LeftSkill.sprite = loadSprSkill;
                                    if (data.DiceConfig.SelfDiceData.CheckType==EDiceValueType.Unite)
                                    {
                                        addData.UniteSkill = data.DiceConfig.SelfDiceData.UniteSkill;
                                    }
                                }
                                    break;
                                case EDiceValueType.Custom:
                                    await battleSkillData.GetIcon(o =>
                                    {
                                        Image_LeftSkill.sprite = o;
                                    });
                                    break;
                            }
                        }

                        if (data.DiceConfig.TargetDiceData!=null)
                        {
                            switch (data.DiceConfig.TargetDiceData.CheckType)
                            {
                                case EDiceValueType.Attr:{
                                    GlobalRoleAttrData attrData = BattleHelper.GetAttrIcon(data.DiceConfig.TargetDiceData.Attr);
                                    Sprite loadSpr = null;
                                    await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference,(Sprite o)=>
                                    {
                                        loadSpr = o;
                                    });
                                    Image_RightSkill.sprite = loadSpr;}
                                    break;
                                case EDiceValueType.ExtraAttr:
                                {
                                    GlobalRoleAttrData attrData = BattleHelper.GetExtraAttrIcon(data.DiceConfig.TargetDiceData.ExtraAttr);
                                    Sprite loadExtraSpr = null;
                                    await ResourceLibraryHelper.GetResLoad(attrData.IconPathReference, (Sprite o) =>
                                    {
                                        loadExtraSpr = o;
                                    });
                                    Image_RightSkill.sprite = loadExtraSpr;
                                }
                                    break;
                                case EDiceValueType.Skill:
                                case EDiceValueType.Unite:{
                                    GlobalSkillData skillData = BattleHelper.GetIcon(data.DiceConfig.TargetDiceData.Skill);
                                    Sprite loadSprSkill = null;
                                    await ResourceLibraryHelper.GetResLoad(skillData.IconPathReference,(Sprite o)=>
                                    {
                                        loadSprSkill = o;
                                    });
                                    Image_RightSkill.sprite = loadSprSkill;}
                                    break;
                                case EDiceValueType.Custom:
                                    await battleSkillData.GetIcon(o =>
                                    {
                                        Image_RightSkill.sprite = o;
                                    });
                                    break;
                            }
                            
                        }
                        
                        // Set to a compare check even when neither dice data is present.
                        addData.IsSkillCompareCheck = true;
                    }
                }
            }

            // Value pass. A weapon-based skill reloads the role's weapon again and, when the main
            // hand weapon names a check skill, becomes a Skill check on it. Otherwise SelfDiceData
            // gives the check type, ratio and optional override. With neither, needDice stays
            // false even though the row's NeedDice is true.
            if (data.UseWeaponAttackEffectType&&!data.IgnoreSelfDice)
            {
                //拿武器技能
                battleSkillData.UninstallWeapon();
                battleSkillData.ReloadWeapon(_role);
                if (battleSkillData.MasterHandWeapon!=null)
                {
                    MOD_Dynamic_Item weapon = battleSkillData.MasterHandWeapon;
                    if (weapon.Config!=null)
                    {
                        if (weapon.Config.Weapon.CheckSkill!=GamePlayEvent.EExploreSkill.None)
                        {
                            needDice = true;
                            valueType = EDiceValueType.Skill;
                            checkId = (int)weapon.Config.Weapon.CheckSkill;
                            if (weapon.Config.Weapon.UniteCheckSkill!=GamePlayEvent.EExploreSkill.None)
                            {
                                addData.UniteSkill = weapon.Config.Weapon.UniteCheckSkill;
                            }
                        }
                    }
                }
            }
            else if (data.DiceConfig!=null&&data.DiceConfig.SelfDiceData!=null)
            {
                needDice = true;
                addData.CheckRatio = data.DiceConfig.SelfDiceData.CheckValueRatio;
                // The override value is applied only when it is enabled and above zero. For
                // example, IsOverrideCheck true with a value of 0 keeps the normal check value.
                if (data.DiceConfig.SelfDiceData.IsOverrideCheck&&data.DiceConfig.SelfDiceData.OverrideCheckValue>0)
                {
                    addData.OverrideCheckValue = data.DiceConfig.SelfDiceData.OverrideCheckValue;
                }

                valueType = data.DiceConfig.SelfDiceData.CheckType;
                // checkId stores the checked attribute, extra attribute or skill as its enum's int
                // value and is cast back below. Custom leaves it at 0 and passes the row's
                // SkillValue in its place.
                switch (data.DiceConfig.SelfDiceData.CheckType)
                {
                    case EDiceValueType.Attr:
                        checkId = (int)data.DiceConfig.SelfDiceData.Attr;
                        break;
                    case EDiceValueType.ExtraAttr:
                        checkId = (int)data.DiceConfig.SelfDiceData.ExtraAttr;
                        break;
                    case EDiceValueType.Skill:
                    case EDiceValueType.Unite:
                        checkId = (int)data.DiceConfig.SelfDiceData.Skill;
                        addData.IsSkillCheck = true;
                        if (data.DiceConfig.SelfDiceData.CheckType==EDiceValueType.Unite)
                        {
                            addData.UniteSkill = data.DiceConfig.SelfDiceData.UniteSkill;
                        }
                        break;
                    case EDiceValueType.Custom:
                        addData.CustomCheckValue = data.SkillValue;
                        break;
                }

                if (data.DiceType == EDiceType.CompareDice)
                {
                    addData.IsSkillCompareCheck = true;
                }
            }
        }
        else if (data.UseCustomSkillElementIcon)
        {
            Image_CheckSkill.gameObject.SetActive(true);
            if (data.CustomSkillElementIconReference!=null)
            {
                await ResourceLibraryHelper.GetResLoad(data.CustomSkillElementIconReference,(Sprite o)=>
                {
                    Image_CheckSkillIcon.sprite = o;
                });
            }
        }

        // The check name key comes from the same type and id as the check value, so the tip's
        // label and number describe the same check. Custom uses a global key with fixed literal
        // text.
        _selectBattleSkillNeedDice = needDice;
        if (needDice)
        {
            switch (valueType)
            {
                case EDiceValueType.Attr:
                {
                    EHeroAttribute attr = (EHeroAttribute)checkId;
                    _selectBattleSkillCheckNameKey = BattleHelper.GetLocalizationKeyData(attr);
                }
                    break;
                case EDiceValueType.Skill:
                case EDiceValueType.Unite:
                {
                    GamePlayEvent.EExploreSkill skill = (GamePlayEvent.EExploreSkill)checkId;
                    _selectBattleSkillCheckNameKey = BattleHelper.GetLocalizationKeyData(skill);
                }
                    break;
                case EDiceValueType.ExtraAttr:
                {
                    ERoleExtraAttribute extraAttribute = (ERoleExtraAttribute)checkId;
                    _selectBattleSkillCheckNameKey = BattleHelper.GetLocalizationKeyData(extraAttribute);
                }
                    break;
                case EDiceValueType.Custom:
                    _selectBattleSkillCheckNameKey = new LocalizationGlobalKeyData
                    {
                        InputText = "自定义"
                    };
                    break;
            }
            // The check value and success rate come from BattleHelper for this role with these
            // extras. A negative rate is cached but not displayed, which leaves the rate text as
            // it was.
            _selectBattleSkillCheckValue = BattleHelper.GetFinalCheckValue(_role, valueType, checkId, addData);

            float sucRate = BattleHelper.CalculateSuccessRate(_role, valueType, checkId, addData);
            _selectBattleSkillSuccessRate = sucRate;
            if (sucRate >= 0)
            {
                SetDiceSuccesRate(sucRate);
            }
        }
        else
        {
            // A skill without a dice check counts as always succeeding: 1 is shown as a full
            // percentage in the high color.
            _selectBattleSkillSuccessRate = 1;
            SetDiceSuccesRate(1);
        }
    }

    /// <summary>
    /// Writes the rate in brackets into both the outer and the inner text, rounded to a whole
    /// percent by the P0 format in the current culture, so 0.456 shows as about 46 percent. After
    /// the frame ends, the inner text takes the outer text's size and then gets its band color.
    /// This method is async void, so callers do not wait for it.
    /// </summary>
    public async void SetDiceSuccesRate(float successRate)
    {
        Text_SuccessRate.gameObject.SetActive(true);
        Text_SuccessRate.text = "[" + String.Format("{0:P0}", successRate) + "]";
        Text_SuccessRate_In.text = "[" + String.Format("{0:P0}", successRate) + "]";
        await new WaitForEndOfFrame();
        Text_SuccessRate_In.rectTransform.sizeDelta = Text_SuccessRate.rectTransform.sizeDelta;
        _UpdateSuccessRateTextColor(successRate);
    }

    /// <summary>
    /// Bands: 0 to 0.3 is low, above 0.3 up to 0.6 is mid, above 0.6 up to 1 is high. For example,
    /// 0.3 is low and 0.31 is mid. Values below 0 or above 1 keep the current color.
    /// </summary>
    private void _UpdateSuccessRateTextColor(float successRate)
    {
        if (successRate>=0&&successRate<=0.3)
        {
            Text_SuccessRate_In.color = _successRateLowColor;
        }else if (successRate>0.3&&successRate<=0.6)
        {
            Text_SuccessRate_In.color = _successRateMidColor;
        }
        else if (successRate>0.6&&successRate<=1)
        {
            Text_SuccessRate_In.color = _successRateHighColor;
        }
             
    }

    private async Task _UpdateFocusSkill1RegionShow()
    {
        // Clears the slot's cached skill and data and hides both change buttons, so a locked
        // region keeps none of them.
        _focusSkill1 = GamePlayEvent.EExploreSkill.None;
        _focusSkill1CheckData = null;
        _focusSkill1EffectData = null;
        Button_ChangeFocusSkill1.gameObject.SetActive(false);
        Button_ChangeFocusSkill1Effect.gameObject.SetActive(false);

        // If any part of the role's data is missing, the slot's empty overlay shows.
        if (_role==null||_role.Data==null||_role.Data.Career==null||_role.Data.CareerUnlockRecord==null)
        {
            _SetEmptyShow(ECareerUnlockType.FocusSkill1);
            return;
        }

        if (_role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord!=null)
        {
            CareerUnlockData unlockData = _role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord;
            if (unlockData.IsUnlock)
            {
                Button_ChangeFocusSkill1.gameObject.SetActive(true);
                Button_ChangeFocusSkill1Effect.gameObject.SetActive(true);
                Image_FocusSkill1Empty.gameObject.SetActive(false);
                // Index 0 shows the unselected frame and any index above 0 shows the selected
                // frame. The skill itself is chosen separately, through the FocusSkill field.
                Image_FocusSkill1Unselected.gameObject.SetActive(unlockData.UnlockIndex == 0);
                Image_FocusSkill1Selected.gameObject.SetActive(unlockData.UnlockIndex>0);
                GamePlayEvent.EExploreSkill focusSkill = unlockData.FocusSkill;
                FocusSkillCheckData checkData = null;
                FocusSkillEffectData effectData = null;
                // For slot 1 the unlock index picks the career's check data; for example, index 3
                // reads FocusSkillCheckData3.
                if (unlockData.UnlockIndex>0)
                {
                    switch (unlockData.UnlockIndex)
                    {
                        case 1:
                            checkData = _role.Data.Career.FocusSkillCheckData1;
                            break;
                        case 2:
                            checkData = _role.Data.Career.FocusSkillCheckData2;
                            break;
                        case 3:
                            checkData = _role.Data.Career.FocusSkillCheckData3;
                            break;
                    }
                }

                // The effect data comes from the common career table entry whose Skill equals the
                // slot's skill. With no matching entry it stays null.
                if (Singleton<ResManager>.Instance.CareerCommonData != null && Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas != null)
                {
                    CareerFocusSkillData data = Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas.Find(
                        o => o.Skill == focusSkill
                    );
                    if (data!=null)
                    {
                        effectData = data.EffectData;
                    }
                }

                // With no skill chosen, the icon and value change are hidden. The check text still
                // shows the indexed check if there is one, and the effect text shows a prompt key,
                // with no effect data cached.
                if (focusSkill==GamePlayEvent.EExploreSkill.None)
                {
                    Text_FocusSkill1ValueChange.gameObject.SetActive(false);
                    Image_SkillIcon1.gameObject.SetActive(false);
                    Image_Skill1_Empty.gameObject.SetActive(true);
                    Image_Skill1_NotEmpty.gameObject.SetActive(false);
                    if (checkData!=null)
                    {
                        _focusSkill1CheckData = checkData;
                        GameHelper.SetLocalization(Text_FocusSkill1Check, checkData.CheckData.Loc);
                    }
                    GameHelper.SetLocalization(Text_FocusSkill1Effect, "未选择专注技能提示");
                }
                else
                {
                    Text_FocusSkill1ValueChange.gameObject.SetActive(true);
                    Image_SkillIcon1.gameObject.SetActive(true);
                    Image_Skill1_Empty.gameObject.SetActive(false);
                    Image_Skill1_NotEmpty.gameObject.SetActive(true);
                    // With a skill chosen, its icon is loaded, and the value change text reads the
                    // skill's localized name followed by +10.
                    _focusSkill1 = unlockData.FocusSkill;
                    GlobalSkillData skillData = BattleHelper.GetIcon(focusSkill);
                    if (skillData!=null)
                    {
                        await ResourceLibraryHelper.GetResLoad(skillData.IconPathReference,(Sprite o)=>
                        {
                            Image_SkillIcon1.sprite = o;
                        });
                    }
                    string s = BattleHelper.GetLocalizationKeyData(focusSkill).GetValue();
                    Text_FocusSkill1ValueChange.text = s + "+10";
                    // Check and effect are cached and shown only when both were found. The effect
                    // text uses AdvanceLoc when the role's data reports the skill as one it was
                    // originally good at, and Loc otherwise.
                    if (checkData != null&&effectData!=null)
                    {
                        _focusSkill1CheckData = checkData;
                        _focusSkill1EffectData = effectData;
                        GameHelper.SetLocalization(Text_FocusSkill1Check, checkData.CheckData.Loc);
                        if (_role.Data.IsOriginGoodAtSkill(focusSkill))
                        {
                            GameHelper.SetLocalization(Text_FocusSkill1Effect, effectData.AdvanceLoc);
                        }
                        else
                        {
                            GameHelper.SetLocalization(Text_FocusSkill1Effect, effectData.Loc);
                        }
                    }
                }
            }
            else
            {
                _SetEmptyShow(ECareerUnlockType.FocusSkill1);
            }
        }
    }

    private async Task _UpdateFocusSkill2RegionShow()
    {
        // Clears slot 2's cached skill and data and hides both change buttons before the record is
        // read.
        _focusSkill2 = GamePlayEvent.EExploreSkill.None;
        _focusSkill2CheckData = null;
        _focusSkill2EffectData = null;
        Button_ChangeFocusSkill2.gameObject.SetActive(false);
        Button_ChangeFocusSkill2Effect.gameObject.SetActive(false);

        if (_role==null||_role.Data==null||_role.Data.Career==null||_role.Data.CareerUnlockRecord==null)
        {
            _SetEmptyShow(ECareerUnlockType.FocusSkill2);
            return;
        }

        if (_role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord!=null)
        {
            CareerUnlockData unlockData = _role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord;
            if (unlockData.IsUnlock)
            {
                Button_ChangeFocusSkill2.gameObject.SetActive(true);
                Button_ChangeFocusSkill2Effect.gameObject.SetActive(true);
                Image_FocusSkill2Empty.gameObject.SetActive(false);
                Image_FocusSkill2Unselected.gameObject.SetActive(unlockData.UnlockIndex == 0);
                Image_FocusSkill2Selected.gameObject.SetActive(unlockData.UnlockIndex>0);
                GamePlayEvent.EExploreSkill focusSkill = unlockData.FocusSkill;
                FocusSkillCheckData checkData = null;
                FocusSkillEffectData effectData = null;
                // For slot 2 the unlock index picks the career's effect data; for example, index 1
                // reads FocusSkillEffectData1. This is the reverse of slot 1.
                if (unlockData.UnlockIndex>0)
                {
                    switch (unlockData.UnlockIndex)
                    {
                        case 1:
                            effectData = _role.Data.Career.FocusSkillEffectData1;
                            break;
                        case 2:
                            effectData = _role.Data.Career.FocusSkillEffectData2;
                            break;
                        case 3:
                            effectData = _role.Data.Career.FocusSkillEffectData3;
                            break;
                    }
                }

                //搜集当前关联的技能可能的条件
                if (Singleton<ResManager>.Instance.CareerCommonData != null && Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas != null)
                {
                    // The check data comes from the common table entry whose Skill equals the
                    // slot's skill, so it stays null while no skill is chosen.
                    CareerFocusSkillData data = Singleton<ResManager>.Instance.CareerCommonData.FocusSkillCheckAndEffectDatas.Find(
                        o => o.Skill == focusSkill
                    );
                    if (data!=null)
                    {
                        checkData = data.CheckData;
                    }
                }
                
                // With no skill chosen, the effect text shows the indexed effect if there is one,
                // and the check text shows the prompt key.
                if (focusSkill==GamePlayEvent.EExploreSkill.None)
                {
                    Text_FocusSkill2ValueChange.gameObject.SetActive(false);
                    Image_SkillIcon2.gameObject.SetActive(false);
                    Image_Skill2_Empty.gameObject.SetActive(true);
                    Image_Skill2_NotEmpty.gameObject.SetActive(false);
                    if (effectData!=null)
                    {
                        _focusSkill2EffectData = effectData;
                        GameHelper.SetLocalization(Text_FocusSkill2Effect, effectData.Loc);
                    }
                    GameHelper.SetLocalization(Text_FocusSkill2Check, "未选择专注技能提示");
                }
                else
                {
                    Text_FocusSkill2ValueChange.gameObject.SetActive(true);
                    Image_SkillIcon2.gameObject.SetActive(true);
                    Image_Skill2_Empty.gameObject.SetActive(false);
                    Image_Skill2_NotEmpty.gameObject.SetActive(true);
                    _focusSkill2 = unlockData.FocusSkill;
                    GlobalSkillData skillData = BattleHelper.GetIcon(focusSkill);
                    if (skillData!=null)
                    {
                        await ResourceLibraryHelper.GetResLoad(skillData.IconPathReference,(Sprite o)=>
                        {
                            Image_SkillIcon2.sprite = o;
                        });
                    }
                    string s = BattleHelper.GetLocalizationKeyData(focusSkill).GetValue();
                    Text_FocusSkill2ValueChange.text = s + "+10";
                    // With a skill chosen, both parts need to be found before they are cached and
                    // shown. The effect text picks AdvanceLoc or Loc in the same way as slot 1.
                    if (checkData != null&&effectData!=null)
                    {
                        _focusSkill2CheckData = checkData;
                        _focusSkill2EffectData = effectData;
                        GameHelper.SetLocalization(Text_FocusSkill2Check, checkData.CheckData.Loc);
                        if (_role.Data.IsOriginGoodAtSkill(focusSkill))
                        {
                            GameHelper.SetLocalization(Text_FocusSkill2Effect, effectData.AdvanceLoc);
                        }
                        else
                        {
                            GameHelper.SetLocalization(Text_FocusSkill2Effect, effectData.Loc);
                        }
                    }
                }
            }
            else
            {
                _SetEmptyShow(ECareerUnlockType.FocusSkill2);
            }
        }
    }

    /// <summary>
    /// Turns on the locked or empty look of one region, or of every region for None. It never turns
    /// overlays off; the region refreshes do that when they find a region unlocked. The battle
    /// skill case also hides the hand background.
    /// </summary>
    private void _SetEmptyShow(ECareerUnlockType type)
    {
        switch (type)
        {
            case ECareerUnlockType.None:
                Image_CareerItemLockBG.gameObject.SetActive(true);
                Image_HandBG.gameObject.SetActive(false);
                Image_SpecialSkillEmpty.gameObject.SetActive(true);
                Image_FocusSkill1Empty.gameObject.SetActive(true);
                Image_FocusSkill2Empty.gameObject.SetActive(true);
                break;
            case ECareerUnlockType.CareerItem:
                Image_CareerItemLockBG.gameObject.SetActive(true);
                break;
            case ECareerUnlockType.BattleSkill:
                Image_HandBG.gameObject.SetActive(false);
                Image_SpecialSkillEmpty.gameObject.SetActive(true);
                break;
            case ECareerUnlockType.FocusSkill1:
                Image_FocusSkill1Empty.gameObject.SetActive(true);
                break;
            case ECareerUnlockType.FocusSkill2:
                Image_FocusSkill2Empty.gameObject.SetActive(true);
                break;
        }
        
    }

    /// <summary>
    /// Builds a temporary dynamic item from the id, installs it, and opens the detailed tip
    /// centered at the item detail anchor.
    /// </summary>
    public void ShowItemInfoTip(int itemId)
    {
        MOD_Dynamic_Item item = new MOD_Dynamic_Item();
        item.Id = itemId;
        item.Install();
        
        PrefabSingleton<UIDetailedTipPanel>.Instance.Open(item,Trans_ItemDetailPos.position,Vector3.zero,ETipAlignmentType.Center,false);
    }

    /// <summary>
    /// Opens the detailed tip with the explore skill's description and name. An unknown id opens
    /// nothing.
    /// </summary>
    public void ShowExploreSkillInfoTip(int exploreSkillId)
    {
        ExploreInitiativeSkillData data = Singleton<ResManager>.Instance.ExploreInitiativeSkillFactory.GetConfig(exploreSkillId);
        if (data!=null)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Open(
                data.Des,
                Trans_ItemDetailPos.position, Vector3.zero,
                data.Name,
                ETipAlignmentType.Center,
                false);
        }
    }

    /// <summary>
    /// Fills the battle skill info scroll view. With dice, the check name line is a localization
    /// key formatted with the check's name key and the value row is shown. Without dice, a no-check
    /// key is shown and the value row is hidden, although the value texts are still written.
    /// </summary>
    public void ShowBattleSkillInfoTip(bool needDice, LocalizationKeyData checkNameKey, int checkValue, int battleSkillId ,float successRate)
    {
        if (needDice)
        {
            GameHelper.SetLocalization(Text_CheckName, "使用技能提示", checkNameKey);   
        }
        else
        {
            GameHelper.SetLocalization(Text_CheckName, "无需检定");
        }
        Trans_CheckValueRoot.gameObject.SetActive(needDice);
        Text_CheckValue_BG.text = checkValue.ToString();
        Text_CheckValue.text = checkValue.ToString();
        BattleSkillTableData battleSkillTableData = Singleton<ResManager>.Instance.CharacterBattleSkillData.Find(o => o.Id == battleSkillId);
        if (battleSkillTableData!=null)
        {
            GameHelper.SetLocalization(Text_SelectSkillInfo, battleSkillTableData.Description);
        }
        
        // Only a positive rate rewrites the text, so a rate of 0 or below leaves the value from
        // the previous call.
        if (successRate > 0)
        {
            Text_SuccessRateValue.text = "[" + String.Format("{0:P0}", successRate) + "]";
        }
        ScrollView_SkillInfo.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens the indexed choice popup for one slot; it only works in the hall and needs the role's
    /// unlock record. The three elements get positions 1 to 3, which match UnlockIndex, together
    /// with the record of the requested slot. The popup title reads _curUnlockType, so that value
    /// is set before the title is updated.
    /// </summary>
    public async Task OpenSelectElementSubPanel(ECareerUnlockType type)
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        if (_role==null||_role.Data==null||_role.Data.CareerUnlockRecord==null)
        {
            return;
        }
        Trans_SelectElementRoot.gameObject.SetActive(true);
        Trans_FocusSkillSelectRoot.gameObject.SetActive(false);
        // Rebuilding here also recycles and reallocates the focus skill elements.
        if (_selectElements == null || _selectElements.Count != 3)
        {
            InitSelectElements();
        }


        for (int i = 0; i < _selectElements.Count; i++)
        {
            UICareerSelectElement element = _selectElements[i];
            switch (type)
            {
                case ECareerUnlockType.CareerItem:
                    element.SetElement(i + 1, _role, _role.Data.Career, _role.Data.CareerUnlockRecord.CareerItemUnlockRecord);
                    break;
                case ECareerUnlockType.BattleSkill:
                    element.SetElement(i + 1, _role, _role.Data.Career, _role.Data.CareerUnlockRecord.BattleSkillUnlockRecord);
                    break;
                case ECareerUnlockType.FocusSkill1:
                    element.SetElement(i + 1, _role, _role.Data.Career, _role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord);
                    break;
                case ECareerUnlockType.FocusSkill2:
                    element.SetElement(i + 1, _role, _role.Data.Career, _role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord);
                    break;
                // Any type other than the four slots leaves the elements showing their previous
                // content.
                default:
                    break;
            }
            
        }
        _curUnlockType = type;
        // Navigation moves from the region root to the popup, and both bottom buttons start
        // unhighlighted.
        ActiveRegionRootNavArea(false);
        Trans_AdditionalPopup.gameObject.SetActive(true);
        UpdateConfirmButtonSelectShow(false);
        UpdateCancelButtonSelectShow(false);
        _UpdateSubPanelTitle(false);
        // After a short delay, the first element is selected again so the popup opens on position
        // 1.
        await new WaitForSeconds(0.1f);
        //重新设置下默认选中
        _selectElements[0].OnButtonSelected();
    }

    /// <summary>
    /// Opens the focus skill picker for a slot. It always starts on the battle category, with its
    /// button highlighted, and uses the same hall and record checks as the indexed popup. Being
    /// async void, callers do not wait for it.
    /// </summary>
    public async void OpenFocusSkillSelectSubPanel(ECareerUnlockType type)
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        if (_role==null||_role.Data==null||_role.Data.CareerUnlockRecord==null)
        {
            return;
        }
        Trans_SelectElementRoot.gameObject.SetActive(false);
        Trans_FocusSkillSelectRoot.gameObject.SetActive(true);

        _UpdateSkillTypeButtonShow(EExploreSkillType.Battle);
        _UpdateFocusSkillSelectElements(type,EExploreSkillType.Battle);
        _curUnlockType = type;
        ActiveRegionRootNavArea(false);
        Trans_AdditionalPopup.gameObject.SetActive(true);
        UpdateConfirmButtonSelectShow(false);
        UpdateCancelButtonSelectShow(false);
        _UpdateSubPanelTitle(true);
    }

    /// <summary>
    /// Copies the four skills of the requested category and gives element i the i-th skill, along
    /// with the role and slot. A category with no list, such as None, gives no skills and the
    /// elements keep what they showed before.
    /// </summary>
    private void _UpdateFocusSkillSelectElements(ECareerUnlockType type, EExploreSkillType skillType)
    {
        //需要设置3个List，对应每个类型
        if (_focusSkillSelectElements == null || _focusSkillSelectElements.Count != 4)
        {
            InitSelectElements();
        }


        List<GamePlayEvent.EExploreSkill> datas = new List<GamePlayEvent.EExploreSkill>();
        switch (skillType)
        {
            case EExploreSkillType.Battle:
                datas.AddRange(_battleTypeSkillList);
                break;
            case EExploreSkillType.Explore:
                datas.AddRange(_exploreTypeSkillList);
                break;
            case EExploreSkillType.Skill:
                datas.AddRange(_skillTypeSkillList);
                break;
        }

        if (datas.Count == 4)
        {
            for (int i = 0; i < _focusSkillSelectElements.Count; i++)
            {
                UICareerFocusSkillSelectElement element = _focusSkillSelectElements[i];
                element.SetElement(_role, datas[i], type);
            }
        }
    }

    /// <summary>
    /// Drops the pending pick and slot type, hides the popup and any tips, and gives navigation
    /// back to the region root. Confirm and cancel both end here.
    /// </summary>
    public void CloseSubPanel()
    {
        _curUnlockType = ECareerUnlockType.None;
        _selectIndex = 0;
        _selectFocusSkill = GamePlayEvent.EExploreSkill.None;
        Trans_AdditionalPopup.gameObject.SetActive(false);
        CloseAllPopup();
        ActiveRegionRootNavArea(true);
    }

    /// <summary>
    /// The upper and lower hint lines are visible only for focus slots, and the title key depends
    /// on the slot type.
    /// </summary>
    private void _UpdateSubPanelTitle(bool isFocusSkillSubPanel)
    {
        Text_AdditionalTextUpper.gameObject.SetActive(_curUnlockType == ECareerUnlockType.FocusSkill1 || _curUnlockType == ECareerUnlockType.FocusSkill2);
        Text_AdditionalTextLower.gameObject.SetActive(_curUnlockType == ECareerUnlockType.FocusSkill1 || _curUnlockType == ECareerUnlockType.FocusSkill2);
        switch (_curUnlockType)
        {
            case ECareerUnlockType.CareerItem:
                GameHelper.SetLocalization(Text_PopupTitle, "选择职业道具标题");
                break;
            case ECareerUnlockType.BattleSkill:
                GameHelper.SetLocalization(Text_PopupTitle, "选择特殊行动标题");
                break;
            case ECareerUnlockType.FocusSkill1:
            case ECareerUnlockType.FocusSkill2:
                GameHelper.SetLocalization(Text_PopupTitle, "自定义专注技能标题");
                break;
        }

        // In the skill picker the lower line is hidden and the upper line gets a prompt key that
        // depends on the slot.
        if (isFocusSkillSubPanel)
        {
            //选择增加的技能
            Text_AdditionalTextLower.gameObject.SetActive(false);
            if (_curUnlockType == ECareerUnlockType.FocusSkill1)
            {
                GameHelper.SetLocalization(Text_AdditionalTextUpper, "自定义专注技能效果选取提示");
            }else if (_curUnlockType == ECareerUnlockType.FocusSkill2)
            {
                GameHelper.SetLocalization(Text_AdditionalTextUpper, "自定义专注技能条件选取提示");
            }
        }
        else
        { //选择专注技能的效果
            // In the indexed picker for a focus slot, the lower line names the skill currently
            // linked to the slot and is hidden while the slot has no skill.
            if (_curUnlockType == ECareerUnlockType.FocusSkill1)
            {
                Text_AdditionalTextLower.gameObject.SetActive(_focusSkill1!=GamePlayEvent.EExploreSkill.None);
                GameHelper.SetLocalization(Text_AdditionalTextUpper, "自定义专注技能效果提示");
                if (_focusSkill1!=GamePlayEvent.EExploreSkill.None)
                {
                    GameHelper.SetLocalization(Text_AdditionalTextLower, "当前关联技能提示",BattleHelper.GetLocalizationKeyData(_focusSkill1));
                }
                
            }else if (_curUnlockType == ECareerUnlockType.FocusSkill2)
            {
                Text_AdditionalTextLower.gameObject.SetActive(_focusSkill2!=GamePlayEvent.EExploreSkill.None);
                GameHelper.SetLocalization(Text_AdditionalTextUpper, "自定义专注技能条件提示");
                if (_focusSkill2!=GamePlayEvent.EExploreSkill.None)
                {
                    GameHelper.SetLocalization(Text_AdditionalTextLower, "当前关联技能提示",BattleHelper.GetLocalizationKeyData(_focusSkill2));
                }
            }
        }
        
        
    }
    
    /// <summary>
    /// Pending popup state. The index (1 to 3) and the focus skill hold the pick until confirm,
    /// where 0 or None means nothing picked. The unlock type names the slot the popup edits, and
    /// None means no popup is active.
    /// </summary>
    private int _selectIndex;
    private GamePlayEvent.EExploreSkill _selectFocusSkill;
    private ECareerUnlockType _curUnlockType;

    /// <summary>
    /// Stores the pending index pick. Nothing is written to the role until confirm.
    /// </summary>
    public void SetSelectIndex(int index)
    {
        _selectIndex = index;
    }

    /// <summary>
    /// Stores the pending focus skill pick. Nothing is written to the role until confirm.
    /// </summary>
    public void SetSelectFocusSkill(GamePlayEvent.EExploreSkill skill)
    {
        _selectFocusSkill = skill;
    }

    public void ConfirmSelectData()
    {
        
    }

    public void ClearSelectData()
    {
        
    }

    /// <summary>
    /// Applies a pending index pick to the current slot's unlock record and refreshes that region.
    /// It does nothing when nothing was picked, no slot is active, or role data is missing, and it
    /// expects the slot's own record to exist. AddFocusSkillValueEffect is then called with the
    /// slot type for every slot, the career item included.
    /// </summary>
    private void _UpdateSelectIndexResult()
    {
        if (_selectIndex == 0 || _curUnlockType==ECareerUnlockType.None)
        {
            return;
        }
        if (_role==null||_role.Data==null||_role.Data.CareerUnlockRecord==null)
        {
            return;
        }
        switch (_curUnlockType)
        {
            case ECareerUnlockType.CareerItem:
                _role.Data.CareerUnlockRecord.CareerItemUnlockRecord.UnlockIndex = _selectIndex;
                _UpdateCareerItemRegionShow();
                break;
            case ECareerUnlockType.BattleSkill:
                _role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex = _selectIndex;
                _UpdateSpecialSkillRegionShow();
                break;
            case ECareerUnlockType.FocusSkill1:
                _role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord.UnlockIndex = _selectIndex;
                _UpdateFocusSkill1RegionShow();
                break;
            case ECareerUnlockType.FocusSkill2:
                _role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord.UnlockIndex = _selectIndex;
                _UpdateFocusSkill2RegionShow();
                break;
        }
        
        // The refresh above is started without being awaited, so this call runs once the refresh
        // reaches its first await.
        _role.Data.AddFocusSkillValueEffect(_curUnlockType);
    }

    /// <summary>
    /// Applies a pending skill pick to a focus slot's record and refreshes it; other slot types
    /// only reach the effect call below. Its guard conditions match the index case.
    /// </summary>
    private void _UpdateSelectFocusSkillResult()
    {
        if (_selectFocusSkill==GamePlayEvent.EExploreSkill.None || _curUnlockType==ECareerUnlockType.None)
        {
            return;
        }
        
        if (_role==null||_role.Data==null||_role.Data.CareerUnlockRecord==null)
        {
            return;
        }

        switch (_curUnlockType)
        {
            case ECareerUnlockType.FocusSkill1:
                _role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord.FocusSkill = _selectFocusSkill;
                _UpdateFocusSkill1RegionShow();
                break;
            case ECareerUnlockType.FocusSkill2:
                _role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord.FocusSkill = _selectFocusSkill;
                _UpdateFocusSkill2RegionShow();
                break;
        }
        
        _role.Data.AddFocusSkillValueEffect(_curUnlockType);
    }
    
    
    /// <summary>
    /// Selecting a region closes any open tip and shows only that region's frame, so exactly one of
    /// the six frames is visible. The career item region also opens its item tip when an item is
    /// cached.
    /// </summary>
    public void OnCareerItemButtonSelected()
    {
        CloseAllPopup();
        Image_CareerItemChooseFrame.gameObject.SetActive(true);
        Image_SpecialSkillChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1EffectChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2EffectChooseFrame.gameObject.SetActive(false);
        if (_selectItemId>0)
        {
            ShowItemInfoTip(_selectItemId);   
        }
    }

    /// <summary>
    /// Shows the battle skill tip with the check summary cached by the last refresh, or the explore
    /// skill tip. A battle id takes precedence, though a refresh sets only one of the two.
    /// </summary>
    public void OnSpecialSkillButtonSelected()
    {
        CloseAllPopup();
        Image_CareerItemChooseFrame.gameObject.SetActive(false);
        Image_SpecialSkillChooseFrame.gameObject.SetActive(true);
        Image_FocusSkill1ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1EffectChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2EffectChooseFrame.gameObject.SetActive(false);
        if (_selectBattleSkillId>0||_selectExploreSkillId>0)
        {
            if (_selectBattleSkillId>0)
            {
                ShowBattleSkillInfoTip(_selectBattleSkillNeedDice,_selectBattleSkillCheckNameKey,_selectBattleSkillCheckValue,_selectBattleSkillId,_selectBattleSkillSuccessRate);   
            }else if (_selectExploreSkillId>0)
            {
                ShowExploreSkillInfoTip(_selectExploreSkillId);
            }
        }
    }

    /// <summary>
    /// Highlights only the slot 1 skill change frame. No tip is opened for focus slots.
    /// </summary>
    public void OnFocusSkill1ButtonSelected()
    {
        CloseAllPopup();
        Image_CareerItemChooseFrame.gameObject.SetActive(false);
        Image_SpecialSkillChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1ChooseFrame.gameObject.SetActive(true);
        Image_FocusSkill1EffectChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2EffectChooseFrame.gameObject.SetActive(false);
        
    }

    /// <summary>
    /// Highlights only the slot 1 effect change frame and closes any open tip.
    /// </summary>
    public void OnFocusSkill1EffectButtonSelected()
    {
        CloseAllPopup();
        Image_CareerItemChooseFrame.gameObject.SetActive(false);
        Image_SpecialSkillChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1EffectChooseFrame.gameObject.SetActive(true);
        Image_FocusSkill2ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2EffectChooseFrame.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Highlights only the slot 2 skill change frame and closes any open tip.
    /// </summary>
    public void OnFocusSkill2ButtonSelected()
    {
        CloseAllPopup();
        Image_CareerItemChooseFrame.gameObject.SetActive(false);
        Image_SpecialSkillChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1EffectChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2ChooseFrame.gameObject.SetActive(true);
        Image_FocusSkill2EffectChooseFrame.gameObject.SetActive(false);
    }

    /// <summary>
    /// Highlights only the slot 2 effect change frame and closes any open tip.
    /// </summary>
    public void OnFocusSkill2EffectButtonSelected()
    {
        CloseAllPopup();
        Image_CareerItemChooseFrame.gameObject.SetActive(false);
        Image_SpecialSkillChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1EffectChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2EffectChooseFrame.gameObject.SetActive(true);
    }

    /// <summary>
    /// Leaving the regions hides all six frames and any open tip.
    /// </summary>
    public void OnRegionButtonDeselected()
    {
        CloseAllPopup();
        Image_CareerItemChooseFrame.gameObject.SetActive(false);
        Image_SpecialSkillChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill1EffectChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2ChooseFrame.gameObject.SetActive(false);
        Image_FocusSkill2EffectChooseFrame.gameObject.SetActive(false);
    }

    /// <summary>
    /// Outside the hall these region buttons do nothing, not even the click sound. The popup is
    /// opened without waiting for it.
    /// </summary>
    public void OnClickCareerItemRegionButton()
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OpenSelectElementSubPanel(ECareerUnlockType.CareerItem);
    }

    public void OnClickSpecialSkillRegionButton()
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OpenSelectElementSubPanel(ECareerUnlockType.BattleSkill);
    }

    /// <summary>
    /// A focus slot has two buttons. The change skill button opens the four-skill picker and the
    /// change effect button opens the indexed picker for the same slot.
    /// </summary>
    public void OnClickFocusSkill1ChangeSkillButton()
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OpenFocusSkillSelectSubPanel(ECareerUnlockType.FocusSkill1);
    }

    public void OnClickFocusSkill1ChangeEffectButton()
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OpenSelectElementSubPanel(ECareerUnlockType.FocusSkill1);
    }
    
    public void OnClickFocusSkill2ChangeSkillButton()
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OpenFocusSkillSelectSubPanel(ECareerUnlockType.FocusSkill2);
    }

    public void OnClickFocusSkill2ChangeEffectButton()
    {
        if (!BattleHelper.IsInHall)
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OpenSelectElementSubPanel(ECareerUnlockType.FocusSkill2);
    }
    
    /// <summary>
    /// Categories of the focus skill picker, each tied to one four-skill list. None has no list.
    /// </summary>
    public enum EExploreSkillType
    {
        None = 0,
        Battle = 1,
        Explore = 2,
        Skill = 3,
    }

    /// <summary>
    /// Switches the picker to a category by highlighting its button and refilling the four elements
    /// for the slot stored in _curUnlockType.
    /// </summary>
    public void OnClickFocusSkillBattleTypeButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _UpdateSkillTypeButtonShow(EExploreSkillType.Battle);
        _UpdateFocusSkillSelectElements(_curUnlockType,EExploreSkillType.Battle);
    }

    public void OnClickFocusSkillExploreTypeButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _UpdateSkillTypeButtonShow(EExploreSkillType.Explore);
        _UpdateFocusSkillSelectElements(_curUnlockType,EExploreSkillType.Explore);
    }

    public void OnClickFocusSkillSkillTypeButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _UpdateSkillTypeButtonShow(EExploreSkillType.Skill);
        _UpdateFocusSkillSelectElements(_curUnlockType,EExploreSkillType.Skill);
    }
    
    /// <summary>
    /// Applies whichever picker is showing, judged by which root is active, then closes the popup.
    /// With no active slot it only closes.
    /// </summary>
    public void OnClickConfirmElementButton()
    {
        if (_curUnlockType==ECareerUnlockType.None)
        {
            CloseSubPanel();
            return;
        }
        if (Trans_SelectElementRoot.gameObject.activeSelf)
        {
            _UpdateSelectIndexResult();
        }
        else if (Trans_FocusSkillSelectRoot.gameObject.activeSelf)
        {
            _UpdateSelectFocusSkillResult();
        }
        
        CloseSubPanel();
    }

    /// <summary>
    /// Cancel does more than close: it clears the slot's current choice in the record, setting the
    /// index back to 0 or the skill back to None, depending on which picker is showing. It
    /// refreshes the region and removes the slot's value effect. Without an active slot or role
    /// data it only closes.
    /// </summary>
    public void OnClickCancelElementButton()
    {
        if (_curUnlockType!=ECareerUnlockType.None&&_role!=null&&_role.Data!=null&&_role.Data.CareerUnlockRecord!=null)
        {
            if (Trans_SelectElementRoot.gameObject.activeSelf)
            {
                switch (_curUnlockType)
                {
                    case ECareerUnlockType.CareerItem:
                        _role.Data.CareerUnlockRecord.CareerItemUnlockRecord.UnlockIndex = 0;
                        _UpdateCareerItemRegionShow();
                        break;
                    case ECareerUnlockType.BattleSkill:
                        _role.Data.CareerUnlockRecord.BattleSkillUnlockRecord.UnlockIndex = 0;
                        _UpdateSpecialSkillRegionShow();
                        break;
                    case ECareerUnlockType.FocusSkill1:
                        _role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord.UnlockIndex = 0;
                        _UpdateFocusSkill1RegionShow();
                        break;
                    case ECareerUnlockType.FocusSkill2:
                        _role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord.UnlockIndex = 0;
                        _UpdateFocusSkill2RegionShow();
                        break;
                }
            }
            else if (Trans_FocusSkillSelectRoot.gameObject.activeSelf)
            {
                switch (_curUnlockType)
                {
                    case ECareerUnlockType.FocusSkill1:
                        _role.Data.CareerUnlockRecord.FocusSkill1UnlockRecord.FocusSkill = GamePlayEvent.EExploreSkill.None;
                        _UpdateFocusSkill1RegionShow();
                        break;
                    case ECareerUnlockType.FocusSkill2:
                        _role.Data.CareerUnlockRecord.FocusSkill2UnlockRecord.FocusSkill = GamePlayEvent.EExploreSkill.None;
                        _UpdateFocusSkill2RegionShow();
                        break;
                }
            }
            
            _role.Data.RemoveFocusSkillValueEffect(_curUnlockType);
        }
        
        CloseSubPanel();
    }

    /// <summary>
    /// Selection highlight for the popup's confirm and back buttons, switched on when selected and
    /// off when deselected.
    /// </summary>
    public void OnConfirmButtonSelected()
    {
        UpdateConfirmButtonSelectShow(true);
    }

    public void OnCancelButtonSelected()
    {
        UpdateCancelButtonSelectShow(true);
    }
    
    public void OnConfirmButtonDeselected()
    {
        UpdateConfirmButtonSelectShow(false);
    }

    public void OnCancelButtonDeselected()
    {
        UpdateCancelButtonSelectShow(false);
    }

    /// <summary>
    /// The selected category's button uses image 1 with black text; the other two use image 0 with
    /// white text. The text colors change even on a button without a UIImageSwitch.
    /// </summary>
    private void _UpdateSkillTypeButtonShow(EExploreSkillType type)
    {
        UIImageSwitch battleImageSwitch = Button_Type_Battle.GetComponent<UIImageSwitch>();
        if (battleImageSwitch!=null)
        {
            battleImageSwitch.SetImage(type==EExploreSkillType.Battle?1:0);
        }
        UIImageSwitch exploreImageSwitch = Button_Type_Explore.GetComponent<UIImageSwitch>();
        if (exploreImageSwitch!=null)
        {
            exploreImageSwitch.SetImage(type==EExploreSkillType.Explore?1:0);
        }
        UIImageSwitch skillImageSwitch = Button_Type_Skill.GetComponent<UIImageSwitch>();
        if (skillImageSwitch!=null)
        {
            skillImageSwitch.SetImage(type==EExploreSkillType.Skill?1:0);
        }
        
        Text_Type_Battle.color = type == EExploreSkillType.Battle ? Color.black : Color.white;
        Text_Type_Explore.color = type == EExploreSkillType.Explore ? Color.black : Color.white;
        Text_Type_Skill.color = type == EExploreSkillType.Skill ? Color.black : Color.white;
    }

    /// <summary>
    /// Hides the choose frame on every indexed choice element.
    /// </summary>
    public void ClearAllSelectElementChooseFrame()
    {
        if (_selectElements != null)
        {
            _selectElements.ForEach(o =>
            {
                o.ActiveChooseFrame(false);
            });
        }
    }

    /// <summary>
    /// Hides the choose frame on every focus skill element.
    /// </summary>
    public void CLearAllFocusSkillElementChooseFrame()
    {
        if (_focusSkillSelectElements != null)
        {
            _focusSkillSelectElements.ForEach(o =>
            {
                o.ActiveChooseFrame(false);
            });
        }
    }

    /// <summary>
    /// Closes the shared detailed tip panel and hides the battle skill info view. Every region
    /// selection change starts with this.
    /// </summary>
    public void CloseAllPopup()
    {
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        ScrollView_SkillInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Image index 1 with black text marks the button as selected, and 0 with white text as not. If
    /// the button has no UIImageSwitch, its text color is left unchanged too.
    /// </summary>
    public void UpdateConfirmButtonSelectShow(bool select)
    {
        UIImageSwitch imageSwitch = Button_PopupConfirm.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            imageSwitch.SetImage(select?1:0);
            Text_PopupConfirmButton.color = select ? Color.black : Color.white;
        }
    }

    public void UpdateCancelButtonSelectShow(bool select)
    {
        UIImageSwitch imageSwitch = Button_PopupBack.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            imageSwitch.SetImage(select?1:0);
            Text_PopupBackButton.color = select ? Color.black : Color.white;
        }
    }

    /// <summary>
    /// Keeps the region root and the popup in opposite navigation states: passing true makes the
    /// regions selected and the default, passing false hands both flags to the popup. Either one is
    /// skipped if it has no UINavArea.
    /// </summary>
    public void ActiveRegionRootNavArea(bool active)
    {
        UINavArea regionRootNavArea = Trans_RegionRoot.GetComponent<UINavArea>();
        if (regionRootNavArea != null)
        {
            regionRootNavArea._isSelected = active;
            regionRootNavArea.IsDefultSelect = active;
        }

        UINavArea popupNavArea = Trans_AdditionalPopup.GetComponent<UINavArea>();
        if (popupNavArea!=null)
        {
            popupNavArea._isSelected = !active;
            popupNavArea.IsDefultSelect = !active;
        }
    }

    /// <summary>
    /// Binds every UI reference by its path under this transform before the base Awake runs. A
    /// renamed or moved child makes Find return null, and the GetComponent call on it then throws a
    /// NullReferenceException.
    /// </summary>
    protected override void Awake()
    {
        Pool_SelectElement = transform.Find("Pool_SelectElement").GetComponent<FastPrefabPool>();
        Pool_FocusSkillSelectElement = transform.Find("Pool_FocusSkillSelectElement").GetComponent<FastPrefabPool>();
        Anim_Content = transform.Find("Anim_Content").GetComponent<Animator>();
        Trans_RegionRoot = transform.Find("Anim_Content/Trans_RegionRoot").GetComponent<Transform>();
        Text_CareerItemName = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Text_CareerItemName").GetComponent<Text>();
        Text_CareerItemEffect = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Text_CareerItemEffect").GetComponent<Text>();
        Image_SelectItemBG = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Image_SelectItemBG").GetComponent<Image>();
        Image_CareerItemBG = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Image_CareerItemBG").GetComponent<Image>();
        Image_ItemIcon = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Image_CareerItemBG/Image_ItemIcon").GetComponent<Image>();
        Button_CareerItem = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Button_CareerItem").GetComponent<Button>();
        Image_CareerItemChooseFrame = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Image_CareerItemChooseFrame").GetComponent<Image>();
        Image_CareerItemLockBG = transform.Find("Anim_Content/Trans_RegionRoot/CareerItemRegion/Image_CareerItemLockBG").GetComponent<Image>();
        Text_SpecialSkillEffect = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/Text_SpecialSkillEffect").GetComponent<Text>();
        Image_HandBG = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Image_HandBG").GetComponent<Image>();
        Trans_SpecialSkillInfoBG = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG").GetComponent<Transform>();
        Image_MultiTarget = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Image_MultiTarget").GetComponent<Image>();
        Text_SkillName = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Text_SkillName").GetComponent<Text>();
        Text_SuccessRate = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Text_SuccessRate").GetComponent<Text>();
        Text_SuccessRate_In = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Text_SuccessRate/Text_SuccessRate_In").GetComponent<Text>();
        Image_Space = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Image_Space").GetComponent<Image>();
        Image_CheckSkill = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Image_CheckSkill").GetComponent<Image>();
        Image_CheckSkillIcon = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Image_CheckSkill/Image_CheckSkillIcon").GetComponent<Image>();
        Image_CompareSkill = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Image_CompareSkill").GetComponent<Image>();
        Image_LeftSkill = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Image_CompareSkill/Image_LeftSkill").GetComponent<Image>();
        Image_RightSkill = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Trans_SpecialSkillInfoBG/Image_CompareSkill/Image_RightSkill").GetComponent<Image>();
        Image_SpecialSkillChooseFrame = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Button_SpecialSkill/Image_SpecialSkillChooseFrame").GetComponent<Image>();
        Image_SkillUnchooseBG = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Image_SkillUnchooseBG").GetComponent<Image>();
        Button_SpecialSkill = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/SpecialSkillInfo/Button_SpecialSkill").GetComponent<Button>();
        Image_SpecialSkillEmpty = transform.Find("Anim_Content/Trans_RegionRoot/SpecialSkillRegion/Image_SpecialSkillEmpty").GetComponent<Image>();
        Image_FocusSkill1Unselected = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_FocusSkill1Unselected").GetComponent<Image>();
        Image_FocusSkill1Selected = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_FocusSkill1Selected").GetComponent<Image>();
        Text_FocusSkill1ValueChange = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Text_FocusSkill1ValueChange").GetComponent<Text>();
        Text_FocusSkill1Check = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_FocusSkill1Selected/Text_FocusSkill1Check").GetComponent<Text>();
        Text_FocusSkill1Effect = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_FocusSkill1Selected/Text_FocusSkill1Effect").GetComponent<Text>();
        Image_Skill1_Empty = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_Skill1_Empty").GetComponent<Image>();
        Image_Skill1_NotEmpty = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_Skill1_NotEmpty").GetComponent<Image>();
        Image_SkillIcon1 = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_SkillIcon1").GetComponent<Image>();
        Button_ChangeFocusSkill1 = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Button_ChangeFocusSkill1").GetComponent<Button>();
        Image_FocusSkill1ChooseFrame = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_FocusSkill1ChooseFrame").GetComponent<Image>();
        Button_ChangeFocusSkill1Effect = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Button_ChangeFocusSkill1Effect").GetComponent<Button>();
        Image_FocusSkill1EffectChooseFrame = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/BattleSkillSelect/Image_FocusSkill1EffectChooseFrame").GetComponent<Image>();
        Image_FocusSkill1Empty = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion1/Image_FocusSkill1Empty").GetComponent<Image>();
        Image_FocusSkill2Unselected = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_FocusSkill2Unselected").GetComponent<Image>();
        Image_FocusSkill2Selected = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_FocusSkill2Selected").GetComponent<Image>();
        Text_FocusSkill2ValueChange = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Text_FocusSkill2ValueChange").GetComponent<Text>();
        Text_FocusSkill2Check = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_FocusSkill2Selected/Text_FocusSkill2Check").GetComponent<Text>();
        Text_FocusSkill2Effect = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_FocusSkill2Selected/Text_FocusSkill2Effect").GetComponent<Text>();
        Image_Skill2_Empty = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_Skill2_Empty").GetComponent<Image>();
        Image_Skill2_NotEmpty = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_Skill2_NotEmpty").GetComponent<Image>();
        Image_SkillIcon2 = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_SkillIcon2").GetComponent<Image>();
        Button_ChangeFocusSkill2 = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Button_ChangeFocusSkill2").GetComponent<Button>();
        Image_FocusSkill2ChooseFrame = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_FocusSkill2ChooseFrame").GetComponent<Image>();
        Button_ChangeFocusSkill2Effect = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Button_ChangeFocusSkill2Effect").GetComponent<Button>();
        Image_FocusSkill2EffectChooseFrame = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/BattleSkillSelect/Image_FocusSkill2EffectChooseFrame").GetComponent<Image>();
        Image_FocusSkill2Empty = transform.Find("Anim_Content/Trans_RegionRoot/FocusSkillRegion2/Image_FocusSkill2Empty").GetComponent<Image>();
        Trans_AdditionalPopup = transform.Find("Anim_Content/Trans_AdditionalPopup").GetComponent<Transform>();
        Text_PopupTitle = transform.Find("Anim_Content/Trans_AdditionalPopup/Title/Text_PopupTitle").GetComponent<Text>();
        Text_AdditionalTextUpper = transform.Find("Anim_Content/Trans_AdditionalPopup/Text_AdditionalTextUpper").GetComponent<Text>();
        Text_AdditionalTextLower = transform.Find("Anim_Content/Trans_AdditionalPopup/Text_AdditionalTextLower").GetComponent<Text>();
        Trans_SelectElementRoot = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_SelectElementRoot").GetComponent<Transform>();
        Trans_FocusSkillSelectRoot = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_FocusSkillSelectRoot").GetComponent<Transform>();
        Button_Type_Battle = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_FocusSkillSelectRoot/Button_Type_Battle").GetComponent<Button>();
        Text_Type_Battle = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_FocusSkillSelectRoot/Button_Type_Battle/Text_Type_Battle").GetComponent<Text>();
        Button_Type_Explore = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_FocusSkillSelectRoot/Button_Type_Explore").GetComponent<Button>();
        Text_Type_Explore = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_FocusSkillSelectRoot/Button_Type_Explore/Text_Type_Explore").GetComponent<Text>();
        Button_Type_Skill = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_FocusSkillSelectRoot/Button_Type_Skill").GetComponent<Button>();
        Text_Type_Skill = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_FocusSkillSelectRoot/Button_Type_Skill/Text_Type_Skill").GetComponent<Text>();
        Trans_BottomButton = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_BottomButton").GetComponent<Transform>();
        Button_PopupBack = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_BottomButton/Button_PopupBack").GetComponent<Button>();
        Text_PopupBackButton = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_BottomButton/Button_PopupBack/Text_PopupBackButton").GetComponent<Text>();
        Button_PopupConfirm = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_BottomButton/Button_PopupConfirm").GetComponent<Button>();
        Text_PopupConfirmButton = transform.Find("Anim_Content/Trans_AdditionalPopup/Trans_BottomButton/Button_PopupConfirm/Text_PopupConfirmButton").GetComponent<Text>();
        ScrollView_SkillInfo = transform.Find("Anim_Content/ScrollView_SkillInfo").GetComponent<ScrollRect>();
        Trans_CheckDetailContent = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent").GetComponent<Transform>();
        Trans_CheckDetailInfoRoot = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot").GetComponent<Transform>();
        Trans_CheckNameAndValueRoot = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot").GetComponent<Transform>();
        Text_CheckName = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Text_CheckName").GetComponent<Text>();
        Trans_CheckValueRoot = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_CheckValueRoot").GetComponent<Transform>();
        Text_CheckValue_BG = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_CheckValueRoot/Text_CheckValue_BG").GetComponent<Text>();
        Text_CheckValue = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_CheckNameAndValueRoot/Root/Trans_CheckValueRoot/Text_CheckValue_BG/Text_CheckValue").GetComponent<Text>();
        Trans_FinalSuccessRateRoot = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot").GetComponent<Transform>();
        Text_SuccessRateValue = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Trans_FinalSuccessRateRoot/Root/Text_SuccessRateValue").GetComponent<Text>();
        Text_SelectSkillInfo = transform.Find("Anim_Content/ScrollView_SkillInfo/Viewport/Trans_CheckDetailContent/Trans_CheckDetailInfoRoot/Text_SelectSkillInfo").GetComponent<Text>();
        Trans_ItemDetailPos = transform.Find("Anim_Content/Trans_ItemDetailPos").GetComponent<Transform>();
        base.Awake();
    }
}
