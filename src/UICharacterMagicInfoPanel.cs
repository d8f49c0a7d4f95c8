/*
 * Shows a role's magic skills in a filterable list beside a detail card with cost readouts, above
 * a strip with the role's HP, San, MP and luck, and lets the selected magic be used. Open chooses
 * the role data, places the content relative to other open character panels, fills the attribute
 * strip and then builds the list through the filter handler. Picking a list element refreshes the
 * detail card, whose cost texts are built per cost entry and coloured by whether the role can pay.
 * List and attribute elements are allocated from two prefab pools and recycled on close or on a
 * filter change. Confirming either hands the selection to the battle panel or equips it on the
 * scene hero's current behaviour, fills that behaviour's targets, closes the panel and runs the
 * behaviour.
 */
using Game;
using Game.SkillData;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MOD;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Singleton panel that keeps one open state at a time. IsOpen, CurRole, CurLibraryData and
/// RoleData are set by Open and read by every refresh, so list and card methods assume Open has run
/// first.
/// </summary>
[ResourceConfig("UI/Prefabs/UINewCharacterInfoPanel/UICharacterMagicInfoPanel/UICharacterMagicInfoPanel")]
[AsyncLoadEnable(false)]
public class UICharacterMagicInfoPanel : PrefabSingleton<UICharacterMagicInfoPanel>
{
    #region ui

    /// <summary>
    /// Pool for list entries. Every entry it hands out is tracked in _buttonElements so it can be
    /// recycled when the list is rebuilt or the panel closes.
    /// </summary>
    public FastPrefabPool Pool_MagicButtonElement;
    /// <summary>
    /// Pool for the HP/San/MP attribute widgets. Close recycles them through _magicAttrElements.
    /// </summary>
    public FastPrefabPool Pool_MagicAttrElement;
    public Transform Trans_Root;
    public Transform Trans_Mask;
    public Transform Trans_Content;

    // 顶部筛选类型戴馁
    public Transform Trans_FilterButtons;

    public Button Button_All;
    public Image Image_all_frame;
    public Image Image_All;
    public Button Button_Attack;
    public Image Image_attack_frame;
    public Button Button_Defence;
    public Image Image_defence_frame;
    public Button Button_Gain;
    public Image Image_gain_frame;
    public Button Button_Effect;
    public Image Image_effect_frame;

    // 法术效果界面Group
    public Transform Trans_Left;

    public Transform Trans_MagicInfo;
    public Button Button_ConfirmUse;
    public Image Image_ConfirmFrame;
    public Image Image_ButtonMask;
    public Transform Trans_CardContent;
    public Image Image_MagicType;
    public Text Text_MagicName;
    public Image Image_CardSprite;
    public Image Image_NormalDesc;
    public Text Text_NormalDesc;
    public Image Image_EffectDesc;
    public Text Text_EffectDesc;
    public Transform Trans_AttrCustomGroup;
    public Transform Trans_Round;
    public Text Text_Round;
    public Transform Trans_MPCost;
    public Text Text_MPCost;
    public Transform Trans_HPCost;
    public Text Text_HPCost;
    public Transform Trans_SanCost;
    public Text Text_SanCost;
    public Transform Trans_ExtraCost;
    public Text Text_ExtraCost;

    // 魔法列表Group
    public Transform Trans_Right;

    public Transform Trans_MagicScroll;
    public Transform Trans_MagicButtonElementRoot;
    public Transform Trans_Empty;
    public Text Text_EmptyTip;

    // 下方角色属性界面
    public Image Image_InfoFrame;

    public Transform Trans_AttrGroup;

    /// <summary>
    /// Parent of the three digit images that show luck. _UpdateRoleAttrShow picks the digit images
    /// and their visibility.
    /// </summary>
    public Transform Trans_CurLuckValue;
    public UIImageSwitch ImageSwitch_CurLuckValueHundred;
    public UIImageSwitch ImageSwitch_CurLuckValueDecade;
    public UIImageSwitch ImageSwitch_CurLuckValueUnit;

    public Button Button_Close;

    /// <summary>
    /// Anchor copied into Trans_Content's local position when the new character info panel is open.
    /// </summary>
    public Transform Trans_NewCharacterInfoPos;
    /// <summary>
    /// Anchor used when only the module menu panel is open. With neither panel open, the content
    /// sits at local zero.
    /// </summary>
    public Transform Trans_CharacterInfoPos;
    #endregion end of UI

    /// <summary>
    /// Guards Open against re-entry and makes Close a no-op when already closed. Other panels can
    /// read it to learn whether this one is showing.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// Role data that every list, attribute and cost check reads. Open takes it from the library
    /// entry outside a game world, or from the battle role otherwise.
    /// </summary>
    public RoleData RoleData;
    /// <summary>
    /// Colour given to the MP cost text when the role's current MP is below the cost's maximum
    /// roll.
    /// </summary>
    [SerializeField]
    private Color _notEnoughColor;
    /// <summary>
    /// Candidate roles for scene targeting. The confirm path filters it by IsAlly, identity or
    /// ConfigId. Open replaces it with an empty list on each opening.
    /// </summary>
    private List<BattleRole> _sceneUsageTargetFilter = new List<BattleRole>();
    /// <summary>
    /// Reset to false by Open.
    /// </summary>
    private bool _roleUseMagic = false;
    /// <summary>
    /// Active filter. _OnClickMagicFilterButton skips its rebuild when asked for this same value,
    /// and SwitchMagicFilter steps from it.
    /// </summary>
    private MOD.EMagicType _curMagicShowType;
    /// <summary>
    /// List entries currently shown, owned magics first and then locked previews, in that display
    /// order. Index 0 is the default selection.
    /// </summary>
    private List<UIMagicInfoButtonElement> _buttonElements = new List<UIMagicInfoButtonElement>();
    /// <summary>
    /// Attribute widgets allocated by _UpdateRoleAttrShow, kept so Close can return them to their
    /// pool.
    /// </summary>
    private List<UIMagicAttrElement> _magicAttrElements = new List<UIMagicAttrElement>();
    /// <summary>
    /// Entry whose data the detail card shows. It is cleared on every filter change, read by the
    /// confirm path and by the language-change refresh.
    /// </summary>
    private UIMagicInfoButtonElement _curSelectElement;
    /// <summary>
    /// Target list passed with the selected magic to the battle panel when confirming in battle.
    /// Initialize creates it empty.
    /// </summary>
    private List<BattleRole> _filterResult;
    /// <summary>
    /// Role the panel was opened for. The Sleepy-trait cost doubling checks its traits first.
    /// </summary>
    public BattleRole CurRole;
    /// <summary>
    /// Optional library entry given to Open. Outside a game world its BaseData replaces the role's
    /// data, and its traits are the fallback for the trait check.
    /// </summary>
    public RoleLibraryData CurLibraryData;

    // for ui bp
    private Canvas _panelCanvas;
    /// <summary>
    /// Sorting order read from the panel canvas at Initialize. ResetPanelSortOrder restores it.
    /// </summary>
    private int _defaultSortOrder;
    /// <summary>
    /// Extra scene filter roles copied onto the hero's behaviour at confirm time when non-empty. It
    /// is emptied on Close and replaced on Open.
    /// </summary>
    private List<BattleRole> _sceneAddFilter = new List<BattleRole>();

    #region Life

    /// <summary>
    /// Escape dismisses this panel and the new character info panel in one step. This panel's Close
    /// returns at once if it is already closed.
    /// </summary>
    public void OnKeyDownEscape()
    {
        Close();
        PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
    }
    
    /// <summary>
    /// Opens the panel for a role and awaits the first list build before making the root visible,
    /// so the panel never appears with an empty, unbuilt list. A null role or an already-open panel
    /// makes the call return without changes.
    /// </summary>
    public async Task Open(BattleRole role, RoleLibraryData libRole = null)
    {
        // A second Open while showing is ignored. The caller must Close before reopening for
        // another role.
        if (role == null || IsOpen == true)
        {
            return;
        }

        CurRole = role;
        CurLibraryData = libRole;

        // Fresh lists so targets or scene filters from an earlier opening cannot leak into this
        // one.
        _sceneUsageTargetFilter = new List<BattleRole>();
        _sceneAddFilter = new List<BattleRole>();
        IsOpen = true;
        _roleUseMagic = false;

        // Library data wins only when no GameWorld instance exists and the library entry has
        // BaseData. In every other case, including a library entry without BaseData, the battle
        // role's Data is used.
        if (Singleton<GameWorld>.HasInstance == false && CurLibraryData != null && CurLibraryData.BaseData != null)
        {
            RoleData = libRole.BaseData;
        }
        else
        {
            RoleData = role.Data;
        }

        // Set to Effect on purpose. The call below asks for None, and because the filter handler
        // returns early when the requested type equals the current one, starting from a different
        // value is what makes the first list actually build.
        _curMagicShowType = MOD.EMagicType.Effect;
        // Registers the panel with UIRoot. Close removes it again with RemoveClosePanel.
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
        // The mask layers start hidden on every opening.
        Trans_Mask.gameObject.SetActive(false);
        Image_ButtonMask.gameObject.SetActive(false);

        // Placement priority: the new character info panel anchor first, then the module menu
        // anchor, else the origin.
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            Trans_Content.localPosition = Trans_NewCharacterInfoPos.localPosition;
        }
        else if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            Trans_Content.localPosition = Trans_CharacterInfoPos.localPosition;
        }
        else
        {
            Trans_Content.localPosition = Vector3.zero;
        }
        
        // Same condition as the RoleData choice above, so the attribute strip and the list always
        // describe the same data source.
        if (Singleton<GameWorld>.HasInstance == false && CurLibraryData != null && CurLibraryData.BaseData != null)
        {
            _UpdateRoleAttrShow(CurLibraryData.BaseData);
        }
        else
        {
            _UpdateRoleAttrShow(RoleData);
        }

        // Builds the list with the All filter and selects its first entry, which also fills the
        // detail card.
        await _OnClickMagicFilterButton(MOD.EMagicType.None);
        
        Trans_Root.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the role references, hides the root, returns all pooled elements and unregisters from
    /// UIRoot. Calling it while closed does nothing.
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
            return;

        CurRole = null;
        CurLibraryData = null;
        Trans_Root.gameObject.SetActive(false);
        IsOpen = false;
        // List entries go back to their pool before the attribute widgets, so a later Open starts
        // with both pools' elements released.
        _ClearButtonElements();

        if (_magicAttrElements != null)
        {
            _magicAttrElements.ForEach(o =>
            {
                Pool_MagicAttrElement.Recycle(o.transform);
            });
            _magicAttrElements.Clear();
        }

        // Only the scene-add filter is emptied here. The usage target filter is replaced by the
        // next Open instead.
        _sceneAddFilter.Clear();

        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(base.gameObject);
    }

    /// <summary>
    /// Recycles every list entry to its pool and empties the tracking list. The filter change,
    /// Close and Uninitialize share this step.
    /// </summary>
    private void _ClearButtonElements()
    {
        if (_buttonElements != null)
        {
            _buttonElements.ForEach(o => { Pool_MagicButtonElement.Recycle(o.transform); });
            _buttonElements.Clear();
        }
    }

    #endregion end of Life

    #region OnClickEvent

    /// <summary>
    /// Steps the filter along the cycle None → Attack → Defence → Gain → Effect → None when down is
    /// true, and the reverse when false. Example: on Gain, down moves to Effect and up moves to
    /// Defence. The rebuild task is started but not awaited.
    /// </summary>
    public void SwitchMagicFilter(bool down)
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        if (down == false)
        {
            switch (_curMagicShowType)
            {
                case EMagicType.None:
                    _OnClickMagicFilterButton(EMagicType.Effect);
                    break;
                case EMagicType.Attack:
                    _OnClickMagicFilterButton(EMagicType.None);
                    break;
                case EMagicType.Defence:
                    _OnClickMagicFilterButton(EMagicType.Attack);
                    break;
                case EMagicType.Gain:
                    _OnClickMagicFilterButton(EMagicType.Defence);
                    break;
                case EMagicType.Effect:
                    _OnClickMagicFilterButton(EMagicType.Gain);
                    break;
            }
        }
        else
        {
            switch (_curMagicShowType)
            {
                case EMagicType.None:
                    _OnClickMagicFilterButton(EMagicType.Attack);
                    break;
                case EMagicType.Attack:
                    _OnClickMagicFilterButton(EMagicType.Defence);
                    break;
                case EMagicType.Defence:
                    _OnClickMagicFilterButton(EMagicType.Gain);
                    break;
                case EMagicType.Gain:
                    _OnClickMagicFilterButton(EMagicType.Effect);
                    break;
                case EMagicType.Effect:
                    _OnClickMagicFilterButton(EMagicType.None);
                    break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the list for a filter. It clears old entries and the selection, updates the five
    /// filter buttons, gathers owned magics and locked previews that match the type, shows the list
    /// or the empty tip, creates one pooled entry per item and selects a default entry.
    /// </summary>
    private async Task _OnClickMagicFilterButton(EMagicType type)
    {
        // Re-selecting the active filter keeps the current list and selection untouched.
        if (_curMagicShowType == type)
            return;
        _ClearButtonElements();
        _curSelectElement = null ;
        _curMagicShowType = type;
        // Each filter button shows image 1 when it matches the active type and image 0 otherwise,
        // so exactly one of the five is highlighted.
        Button_All.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.None ? 1 : 0);
        Button_Attack.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Attack ? 1 : 0);
        Button_Defence.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Defence ? 1 : 0);
        Button_Gain.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Gain ? 1 : 0);
        Button_Effect.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Effect ? 1 : 0);
        
        // The All icon turns black while the All filter is active and white otherwise.
        if (type == MOD.EMagicType.None)
        {
            Image_All.color = Color.black;
        }
        else
        {
            Image_All.color = Color.white;
        }

        List<MagicSkillData> datas = new List<MagicSkillData>();

        // Owned magics: None copies the whole MagicSkills list, and any other type keeps only
        // entries whose Config.Type equals it. A null RoleData or MagicSkills leaves the list
        // empty.
        if (RoleData != null)
        {
            if (RoleData.MagicSkills != null)
            {
                if (type == MOD.EMagicType.None)
                {
                    datas.AddRange(RoleData.MagicSkills);
                }
                else
                {
                    datas = RoleData.MagicSkills.FindAll(o => o.Config.Type == type).ToList();
                }
            }
        }

        // Locked previews come from every unlock record's MagicPool. They are built only when both
        // MagicUnlockRecord and MagicSkills exist.
        List<MagicSkillData> showUnlockDatas = new List<MagicSkillData>();

        if (RoleData != null)
        {
            if (RoleData.MagicUnlockRecord != null)
            {
                if (RoleData.MagicSkills != null)
                {
                    for (int i = 0; i < RoleData.MagicUnlockRecord.Count; i++)
                    {
                        if (RoleData.MagicUnlockRecord[i].MagicPool.Count > 0)
                        {
                            for (int j = 0; j < RoleData.MagicUnlockRecord[i].MagicPool.Count; j++)
                            {
                                int magicId = RoleData.MagicUnlockRecord[i].MagicPool[j];

                                // Ids the role already owns are skipped, so a magic never appears
                                // as both owned and locked.
                                if (RoleData.MagicSkills.Find(o => o.Id == magicId) == null)
                                {
                                    // The preview's config comes from the resource manager's
                                    // MagicSkillData list. Ids without a config entry are dropped.
                                    var mData = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == magicId);

                                    if (mData != null)
                                    {
                                        // A new MagicSkillData is installed from the config and
                                        // stamped with the record's UnlockLevel, which the entry
                                        // can show for a locked magic.
                                        MagicSkillData showUnlockData = new MagicSkillData();
                                        showUnlockData.Install(mData);
                                        showUnlockData.UnlockLevel = RoleData.MagicUnlockRecord[i].UnlockLevel;
                                        showUnlockDatas.Add(showUnlockData);
                                    }
                                }
                            }
                        }
                    }

                    // The type filter is applied after all previews are collected. None keeps them
                    // all.
                    if (type != MOD.EMagicType.None)
                    {
                        showUnlockDatas = showUnlockDatas.Where(o => o.Config.Type == type).ToList();
                    }
                }
            }
        }

        // The list and the detail card show when either source has items, and the empty tip shows
        // only when both are empty. The three flags always agree.
        Trans_MagicScroll.gameObject.SetActive(datas.Count > 0 || showUnlockDatas.Count > 0);
        Trans_MagicInfo.gameObject.SetActive(datas.Count > 0 || showUnlockDatas.Count > 0);
        Trans_Empty.gameObject.SetActive(datas.Count == 0 && showUnlockDatas.Count == 0);

        // Owned entries are created first and entries whose Config is null are skipped, so
        // _buttonElements can be shorter than datas.
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].Config != null)
                {
                    var element = Pool_MagicButtonElement.Alloc<UIMagicInfoButtonElement>();
                    // SetElement gets the data, a click callback that plays the button sound and
                    // selects the entry, a callback that highlights the entry's frame, and the
                    // list's ScrollRect.
                    element.SetElement(datas[i], (o) =>
                    {
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                        _OnClickMagicButtonElement(o);
                    }, (o) => { ActiveElementFrame(o); }, Trans_MagicScroll.GetComponent<ScrollRect>());
                    // The same select handler is also attached through SetButtonClickEvent.
                    element.SetButtonClickEvent((o) =>
                    {
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                        _OnClickMagicButtonElement(o);
                    });
                    _buttonElements.Add(element);
                }
            }

            // With at least one owned entry, the first one becomes the selection and fills the
            // card.
            if (_buttonElements.Count > 0)
            {
                _OnClickMagicButtonElement(_buttonElements[0]);
            }
        }

        // Previews are appended after the owned entries and flagged with true in SetElement, which
        // marks them apart from owned magics.
        if (showUnlockDatas.Count > 0)
        {
            for (int i = 0; i < showUnlockDatas.Count; i++)
            {
                if (showUnlockDatas[i].Config != null)
                {
                    var element = Pool_MagicButtonElement.Alloc<UIMagicInfoButtonElement>();
                    element.SetElement(showUnlockDatas[i], (o) =>
                    {
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                        _OnClickMagicButtonElement(o);
                    }, (o) => { ActiveElementFrame(o); },
                        Trans_MagicScroll.GetComponent<ScrollRect>(), true);
                    element.SetButtonClickEvent((o) =>
                    {
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                       _OnClickMagicButtonElement(o);
                    });
                    _buttonElements.Add(element);
                }
            }

            // A preview is auto-selected only when nothing is owned. Its LimitedButton_Click also
            // receives UI selection focus, which the owned path does not do.
            if (datas.Count == 0 && _buttonElements.Count > 0)
            {
                _buttonElements[0].LimitedButton_Click.Select();
                _OnClickMagicButtonElement(_buttonElements[0]);
            }
        }
    }

    /// <summary>
    /// Makes one entry the selection and refreshes the card. Null input is ignored.
    /// </summary>
    private void _OnClickMagicButtonElement(UIMagicInfoButtonElement element)
    {
        if (element == null)
            return;
        // Clicking the entry that is already selected does nothing, so the card is not reloaded.
        if (element.Select)
            return;
        _curSelectElement = element;
        // Every entry is deselected before the new one is marked, which keeps at most one entry
        // selected.
        _buttonElements.ForEach(o => { o.SetSelect(false); });
        element.SetSelect(true);
        _UpdateMagicInfoShow(element.Data);
    }

    #endregion end of OnClickEvent

    #region UpdateShow

    /// <summary>
    /// Allocates three attribute widgets, for current HP, San and MP in that order, each with value
    /// and maximum, and draws the luck value as up to three digit images. Every call adds new
    /// widgets, and only Close recycles them.
    /// </summary>
    private void _UpdateRoleAttrShow(RoleData roleData)
    {
        UIMagicAttrElement element = null;
        var extraAttr = ERoleExtraAttribute.None;

        // The loop index fixes display order: 1 is HP, 2 is San and 3 is MP. Each case allocates,
        // fills and records its own widget.
        for (int i = 1; i <= 3; i++)
        {
            switch (i)
            {
                case 1:
                    extraAttr = ERoleExtraAttribute.CurrentHp;
                    element = Pool_MagicAttrElement.Alloc<UIMagicAttrElement>();
                    element.Fresh(extraAttr,roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp),roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp));
                    _magicAttrElements.Add(element);
                    break;
                case 2:
                    extraAttr = ERoleExtraAttribute.CurrentSan;
                    element = Pool_MagicAttrElement.Alloc<UIMagicAttrElement>();
                    element.Fresh(extraAttr, roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan), roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan));
                    _magicAttrElements.Add(element);
                    break;
                case 3:
                    extraAttr = ERoleExtraAttribute.CurrentMp;
                    element = Pool_MagicAttrElement.Alloc<UIMagicAttrElement>();
                    element.Fresh(extraAttr, roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp), roleData.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp));
                    _magicAttrElements.Add(element);
                    break;
            }
        }

        // Luck is split into digits below 1000. Example: 123 gives 1, 2, 3; 1234 gives 2, 3, 4,
        // since the thousands are cut off by the modulo.
        int luck = roleData.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
        int hundredsDigit = (luck % 1000) / 100;
        int tensDigit = (luck % 100) / 10;
        int unitsDigit = luck % 10;
        
        // Leading zeros are hidden. Luck 105 shows hundreds 1, tens 0 (kept because a hundreds
        // digit exists) and units 5. Luck 7 hides both upper digits and shows only 7.
        ImageSwitch_CurLuckValueHundred.gameObject.SetActive(hundredsDigit > 0);
        ImageSwitch_CurLuckValueHundred.SetImage(hundredsDigit);
        
        if (hundredsDigit > 0)
            ImageSwitch_CurLuckValueDecade.gameObject.SetActive(true);
        else
            ImageSwitch_CurLuckValueDecade.gameObject.SetActive(tensDigit > 0);
        ImageSwitch_CurLuckValueDecade.SetImage(tensDigit);

        // The units digit is always shown, so a luck of 0 reads as a single 0.
        ImageSwitch_CurLuckValueUnit.gameObject.SetActive(true);
        ImageSwitch_CurLuckValueUnit.SetImage(unitsDigit);
    }

    /// <summary>
    /// Refreshes the detail card for one magic: name, type icon, card art, descriptions, round cost
    /// and the MP, HP, San and extra-cost texts, then hides the confirm button. It is async void,
    /// so callers do not wait for the icon load to finish.
    /// </summary>
    private async void _UpdateMagicInfoShow(MagicSkillData data)
    {
        if (data == null)
            return;
        // Localised name of the magic, taken from its config.
        GameHelper.SetLocalization(Text_MagicName,data.Config.Name);

        var imageSwitch = Image_MagicType.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            // Type icon index: Attack 0, Defence 1, Gain 2, Effect 3. Any other type leaves the
            // previous icon in place.
            switch (data.Config.Type)
            {
                case EMagicType.Attack:
                    imageSwitch.SetImage(0);
                    break;
                case EMagicType.Defence:
                    imageSwitch.SetImage(1);
                    break;
                case EMagicType.Gain:
                    imageSwitch.SetImage(2);
                    break;
                case EMagicType.Effect:
                    imageSwitch.SetImage(3);
                    break;
            }
        }
        
        Sprite magicIcon = null;
        // The icon is delivered through a callback. The card sprite is set only after this await
        // completes.
        await data.GetIcon((o) => { magicIcon = o; });

        // Without an icon, a fixed fallback card sprite is loaded from resources so the card never
        // shows an empty image.
        if (magicIcon == null)
        {
            Sprite testImg = GameHelper.LoadRes<Sprite>("UI/Textures/Atlas/Map/MagicPanel/magicPanel_card_testCover");
            Image_CardSprite.sprite = testImg;
        }
        else
        {
            Image_CardSprite.sprite = magicIcon;
        }

        // Each description panel is hidden when its key's InputText is null or empty, while the
        // text is still localised.
        Image_NormalDesc.gameObject.SetActive(!string.IsNullOrEmpty(data.NormalDescKey.InputText));
        GameHelper.SetLocalization(Text_NormalDesc ,data.NormalDescKey);


        Image_EffectDesc.gameObject.SetActive(!string.IsNullOrEmpty(data.EffectDescKey.InputText));
        GameHelper.SetLocalization(Text_EffectDesc ,data.EffectDescKey);
        // Defaults before costs are applied: MP reads 0 in white, and the HP and San groups are
        // hidden until a cost with a positive minimum shows them.
        Text_MPCost.gameObject.SetActive(true);
        Text_MPCost.text = "0";
        Text_MPCost.color = Color.white;
        Trans_HPCost.gameObject.SetActive(false);
        Trans_SanCost.gameObject.SetActive(false);
        // Round cost is shown as a plain integer from the config.
        int round = data.Config.CostRound;
        string costRound = round.ToString();
        Text_Round.text = costRound;
            
        // Only Extra-type costs fill the fixed MP, HP and San slots. Attribute, skill and item
        // costs appear only in the extra cost line.
        List<MagicCostData> costs = data.Config.Costs;
        for (int i = 0; i < costs.Count; i++)
        {
            MagicCostData costData = costs[i];
            if (costData.DataType == ERoleDataChangeType.Extra)
            {
                // Each cost count is turned into a dice value. Its display string may be one
                // number or a range.
                DiceValueData roundCost = new DiceValueData();
                roundCost.FreshDiceValue(costData.Count);
                string costString = roundCost.GetShowValueString();
                switch (costData.ExtraAttr)
                {
                    case ERoleExtraAttribute.CurrentMp:
                        Text_MPCost.text = costString;
                        break;
                    case ERoleExtraAttribute.CurrentHp:
                        // The HP group becomes visible only if the smallest possible roll is above
                        // 0. Its text is written either way.
                        if (roundCost.GetMinValue() > 0)
                            Trans_HPCost.gameObject.SetActive(true);

                        Text_HPCost.text = costString;
                        break;
                    case ERoleExtraAttribute.CurrentSan:
                        if (roundCost.GetMinValue() > 0)
                            Trans_SanCost.gameObject.SetActive(true);
                        string sanCostString = costString;
                        MOD_Dynamic_Trait swallowFireTrait = null;
                        // The trait is looked up on the live role first and falls back to the
                        // library entry's trait list only when the live role is null or lacks the
                        // trait.
                        if (CurRole != null && TraitHelper.HaveTrait(CurRole, GameConstants.SWALLOW_FIRE_TRAIT_ID))
                            swallowFireTrait = TraitHelper.GetTraitData(CurRole, GameConstants.SWALLOW_FIRE_TRAIT_ID);
                        else if (CurLibraryData != null)
                        {
                            if (CurLibraryData.BaseData != null)
                            {
                                if (CurLibraryData.BaseData.Traits != null)
                                    swallowFireTrait = CurLibraryData.BaseData.Traits.Find(o => o.Id == GameConstants.SWALLOW_FIRE_TRAIT_ID);
                            }
                        }
                        
                        // While that trait is Sleepy, the San cost shows doubled bounds. Example:
                        // a 1–3 roll reads "2-6", and a fixed 2 reads "4".
                        if (swallowFireTrait != null && swallowFireTrait.CurrentState == ETraitState.Sleepy)
                        {
                            int doubledMinValue = roundCost.GetMinValue() * 2;
                            int doubledMaxValue = roundCost.GetValue(true) * 2;
                            sanCostString = doubledMinValue == doubledMaxValue ? $"{doubledMinValue}" : $"{doubledMinValue}-{doubledMaxValue}";
                        }
                        
                        Text_SanCost.text = sanCostString;
                        break;
                }
            }
        }

        // The built string equals the bare header, with spaces turned into non-breaking ones, only
        // when no cost piece was added. In that case the extra cost text is hidden.
        if (_GetExtraCostString(data) == "<color=#886540>EXTRA COST:</color> ".Replace(" ", "\u00A0"))
        {
            Text_ExtraCost.gameObject.SetActive(false);
        }
        else
        {
            Text_ExtraCost.gameObject.SetActive(true);
            // The string is built a second time for display. Each build also rewrites the MP text
            // and colour through _UpdateCostString.
            Text_ExtraCost.text = _GetExtraCostString(data);
        }

        // After every refresh the confirm button is non-interactable and inactive, and the button
        // mask is hidden.
        Image_ButtonMask.gameObject.SetActive(false);
        Button_ConfirmUse.interactable = false;
        Button_ConfirmUse.gameObject.SetActive(false);
        
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            Button_ConfirmUse.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Starts from the coloured header and appends one coloured piece per cost that yields text. A
    /// comma goes after every piece except one from the final cost entry.
    /// </summary>
    private string _GetExtraCostString(MagicSkillData data)
    {
        string str = "<color=#886540>EXTRA COST:</color> ";

        if (data.Config.Costs != null)
        {
            for (int i = 0; i < data.Config.Costs.Count; i++)
            {
                MagicCostData costData = data.Config.Costs[i];
                string result;
                // Besides returning the piece, this call updates the MP cost text for MP entries.
                _UpdateCostString(costData, out result);

                if (string.IsNullOrEmpty(result) == false)
                {
                    if (i == data.Config.Costs.Count - 1)
                    {
                        str += result;
                    }
                    else
                    {
                        str += result + ",";
                    }
                }
            }
        }

        // Every normal space, including those in the rich-text tags and localised names, becomes
        // U+00A0, so Text layout cannot break lines inside the cost line.
        str = str.Replace(" ", "\u00A0");
        return str;
    }

    /// <summary>
    /// Builds one cost's display piece and decides its colour by whether RoleData can pay the
    /// maximum roll. The result is empty for a null cost, for MP costs, for data types not handled
    /// below and for item costs whose item or filter is missing.
    /// </summary>
    private void _UpdateCostString(MagicCostData data, out string extraCostStr)
    {
        extraCostStr = "";

        if (data == null)
            return;
        
        string costSubString = "";
        // Dice bounds: minValue is the smallest roll and maxValue is GetValue(true). A fixed cost
        // of 3 gives 3 for both.
        DiceValueData costDice = new DiceValueData();
        costDice.FreshDiceValue(data.Count);
        string showValueString = costDice.GetShowValueString();
        int minValue = costDice.GetMinValue();
        int maxValue = costDice.GetValue(true);
        bool isSatisfyCost = false;

        switch (data.DataType)
        {
            case ERoleDataChangeType.Extra:
                ERoleExtraAttribute roleExAttr = data.ExtraAttr;
                // Affordability is checked against the maximum roll, so a 2–5 cost with 4 in the
                // attribute counts as not affordable.
                isSatisfyCost = RoleData.GetRoleExtraAttrValue(data.ExtraAttr) >= maxValue;

                // MP goes straight into the MP slot as "max" or "min-max", coloured white or
                // _notEnoughColor. costSubString stays empty, so MP never appears in the extra
                // cost line.
                if (roleExAttr == ERoleExtraAttribute.CurrentMp)
                {
                    bool isFixedValue = minValue == maxValue;
                    Text_MPCost.gameObject.SetActive(true);
                    Text_MPCost.text = string.Format(isFixedValue ? $"{maxValue}" : $"{minValue}-{maxValue}");
                    Text_MPCost.color = isSatisfyCost ? Color.white : _notEnoughColor;
                }
                else
                {
                    // San uses the same Sleepy-trait doubling as the San slot, so both texts show
                    // matching numbers.
                    if (roleExAttr == ERoleExtraAttribute.CurrentSan)
                    {
                        MOD_Dynamic_Trait swallowFireTrait = null;
                        if (CurRole != null && TraitHelper.HaveTrait(CurRole, GameConstants.SWALLOW_FIRE_TRAIT_ID))
                            swallowFireTrait = TraitHelper.GetTraitData(CurRole, GameConstants.SWALLOW_FIRE_TRAIT_ID);
                        else if (CurLibraryData != null)
                        {
                            if (CurLibraryData.BaseData != null)
                            {
                                if (CurLibraryData.BaseData.Traits != null)
                                    swallowFireTrait = CurLibraryData.BaseData.Traits.Find(o => o.Id == GameConstants.SWALLOW_FIRE_TRAIT_ID);
                            }
                        }
                        
                        if (swallowFireTrait != null && swallowFireTrait.CurrentState == ETraitState.Sleepy)
                        {
                            int doubledMinValue = costDice.GetMinValue() * 2;
                            int doubledMaxValue = costDice.GetValue(true) * 2;
                            showValueString = doubledMinValue == doubledMaxValue ? $"{doubledMinValue}" : $"{doubledMinValue}-{doubledMaxValue}";
                        }
                    }
                    
                    // Format: value string, a space, then the localised attribute name.
                    costSubString = $"{showValueString} {BattleHelper.GetLocalization(data.ExtraAttr).GetValue()}";
                }
                break;
            // Hero attribute costs compare the attribute's value with the maximum roll.
            case ERoleDataChangeType.Attr:
                costSubString =
                    $"{showValueString} {BattleHelper.GetLocalizationKeyData(data.Attribute, false).GetValue()}";
                isSatisfyCost = RoleData.GetAttributeValue(data.Attribute) >= maxValue;
                break;
            // Skill costs compare the skill's value with the maximum roll.
            case ERoleDataChangeType.Skill:
                costSubString = $"{showValueString} {BattleHelper.GetLocalizationKeyData(data.Skill).GetValue()}";
                isSatisfyCost = RoleData.GetSkillValue(data.Skill) >= maxValue;
                break;
            // Item costs support two filters. An id filter needs that item among weapons, bag and
            // equipment; a damage attribute filter needs any such item with that weapon damage
            // attribute. The amount is not compared in either case.
            case ERoleDataChangeType.Item:
                if (data.ItemFilter != null)
                {
                    switch (data.ItemFilter.FilterType)
                    {
                        case BattleSkillEvent.BattleItemFilter.EItemFilterType.IdFilter:
                            var item = Singleton<ResManager>.Instance.ItemFactory.Find(data.ItemFilter.ItemId);
                            if (item != null)
                            {
                                costSubString = $"{showValueString} {item.ItemName.GetValue()}";
                                isSatisfyCost = HaveItem(RoleData, data.ItemFilter.ItemId);
                            }

                            break;
                        case BattleSkillEvent.BattleItemFilter.EItemFilterType.DamageAttrFilter:
                            costSubString =
                                $"{showValueString} {BattleHelper.GetLocalization(data.ItemFilter.DamageAttr).GetValue()}";

                            isSatisfyCost =
                                AllItem(RoleData).Find(o => o.HaveWeaponDamageAttr(data.ItemFilter.DamageAttr)) !=
                                null;

                            break;
                    }
                }

                break;
        }

        // Per-round costs get a localised suffix from a global key. The piece is then wrapped in
        // one colour tag for affordable and another for unaffordable.
        if (string.IsNullOrEmpty(costSubString) == false)
        {
            if (data.CostType == EMagicCostType.PerRound && string.IsNullOrEmpty(costSubString) == false)
            {
                costSubString += $"({Singleton<LocalizationHandler>.Instance.GetGlobalValue("每轮")})";
            }
            if (isSatisfyCost == true)
            {
                costSubString = $"<color=#ffffff>{costSubString}</color>";
            }
            else
            {
                costSubString = $"<color=#b5112b>{costSubString}</color>";
            }
        }

        extraCostStr = costSubString;
    }
    
    /// <summary>
    /// Reports whether RoleData can pay every cost of a magic at its maximum roll, after applying
    /// the role's magic cost switch record. It stops at the first cost that fails. A null magic
    /// returns false, and a magic without costs returns true.
    /// </summary>
    private bool _CheckCostSatisfy(MagicSkillData data)
    {
        if (data == null)
            return false;

        if (data.Config.Costs != null && data.Config.Costs.Count > 0)
        {
            for (int i = 0; i < data.Config.Costs.Count; i++)
            {
                // The switch logic rewrites Attribute and ExtraAttr on this clone, not on the
                // config entry in data.Config.Costs.
                var cost = GameHelper.Clone(data.Config.Costs[i]);
                bool isSatisfy = false;
                DiceValueData costDice = new DiceValueData();
                costDice.FreshDiceValue(cost.Count);
                costDice.GetMinValue();

                // The need is the maximum roll. A 2–5 cost needs 5.
                int needValue = costDice.GetValue(true);

                // A Magic switch record can move a cost from its origin attribute to a target
                // attribute and scale it by Ratio. It applies only when both ends exist and the
                // cost's type matches the origin.
                if (RoleData.SwitchCostData.SwitchTypes.Contains(ESwitchCostType.Magic))
                {
                    var record = RoleData.SwitchCostData.Records.Find(o => o.Type == ESwitchCostType.Magic);
                    if (record != null)
                    {
                        if (record.TargetAttr != null && record.OriginAttr != null)
                        {
                            if (cost.DataType == ERoleDataChangeType.Attr && record.TargetAttr.Attr != EHeroAttribute.None)
                            {
                                if (cost.Attribute == record.OriginAttr.Attr)
                                {
                                    // Scaling truncates toward zero. Example: a need of 5 with
                                    // Ratio 1.5 becomes 7 and is then checked on the target
                                    // attribute.
                                    needValue = (int) (needValue * record.Ratio);
                                    cost.Attribute = record.TargetAttr.Attr;
                                }
                            }
                            else if (cost.DataType == ERoleDataChangeType.Extra && record.TargetAttr.ExtrAttr != ERoleExtraAttribute.None)
                            {
                                if (cost.ExtraAttr == record.OriginAttr.ExtrAttr)
                                {
                                    needValue = (int) (needValue * record.Ratio);
                                    cost.ExtraAttr = record.TargetAttr.ExtrAttr;
                                }
                            }
                        }
                    }
                }

                switch (cost.DataType)
                {
                    case ERoleDataChangeType.Extra:
                        ERoleExtraAttribute changeType = cost.ExtraAttr;
                    
                        int curValue = RoleData.GetRoleExtraAttrValue(cost.ExtraAttr);
                        isSatisfy = curValue >= needValue;
                        
                        // Missing MP can be covered by San at three San per MP when San is not
                        // fixed. Example: need 5 with 2 MP leaves 3 short, so at least 9 San makes
                        // the cost payable.
                        if (changeType == ERoleExtraAttribute.CurrentMp && isSatisfy == false)
                        {
                            if (RoleData.San.IsFixedValue == false)
                            {
                                int offsetVal = (needValue - curValue) * 3;
                                isSatisfy = RoleData.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) >= offsetVal;
                            }
                        }

                        break;
                    case ERoleDataChangeType.Attr:
                        isSatisfy = RoleData.GetAttributeValue(cost.Attribute) >= needValue;
                        break;
                    case ERoleDataChangeType.Skill:
                        isSatisfy = RoleData.GetSkillValue(cost.Skill) >= needValue;
                        break;
                    case ERoleDataChangeType.Item:
                        // Without an item filter, or with a filter type other than the two
                        // handled, isSatisfy stays false and the magic is reported as not payable.
                        if (cost.ItemFilter != null)
                        {
                            switch (cost.ItemFilter.FilterType)
                            {
                                case BattleSkillEvent.BattleItemFilter.EItemFilterType.IdFilter:
                                    var item = Singleton<ResManager>.Instance.ItemFactory.Find(cost.ItemFilter.ItemId);
                                    if (item != null)
                                    {
                                        isSatisfy = HaveItem(RoleData, cost.ItemFilter.ItemId);
                                    }

                                    break;
                                case BattleSkillEvent.BattleItemFilter.EItemFilterType.DamageAttrFilter:
                                    isSatisfy = AllItem(RoleData).Find(o =>
                                                    o.HaveWeaponDamageAttr(cost.ItemFilter.DamageAttr)) !=
                                                null;

                                    break;
                            }
                        }

                        break;
                }

                // Any unpaid cost ends the check with false.
                if (isSatisfy == false)
                {
                    return false;
                }
            }
        }

        return true;
    }

    #endregion end of UpdateShow
    
    /// <summary>
    /// Button entry point: plays the click sound and starts the use flow without awaiting it.
    /// </summary>
    public void OnClickConfirmUseButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _OnClickConfirmUseButton();
    }

    /// <summary>
    /// Uses the selected magic. In battle it forwards the selection and _filterResult to the battle
    /// panel. Outside battle it equips the magic on the scene hero's current behaviour, assigns
    /// targets, copies the scene-add filter, closes this panel and the module menu, then runs and
    /// clears the behaviour. Without a selection nothing happens.
    /// </summary>
    private async Task _OnClickConfirmUseButton()
    {
        if (_curSelectElement == null)
            return;
        
        if (BattleHelper.IsInBattle)// 战斗状态使用
        {
            if (_curSelectElement != null)
            {
                // Awaits the battle panel's handling, and this panel stays open on this path.
                await PrefabSingleton<UIBattlePanel>.Instance.OnSelectMagicFinish(_curSelectElement.Data, _filterResult);
            }
        }
        else// 主地图状态使用
        {
            // This branch runs only outside battle, so the scene hero is the role chosen here.
            BattleRole heroInfo = BattleHelper.IsInBattle ? BattleHelper.BattleHeroInfo : BattleHelper.SceneHeroInfo;

            // Without a current behaviour the click has no effect and the panel stays open.
            if (heroInfo.CurrentBehaviourData != null)
            {
                // The magic must be equipped before targets are set, because targets are added to
                // that same behaviour.
                await heroInfo.CurrentBehaviourData.EquipMagic(_curSelectElement.Data);
                
                // check and give target
                if (_curSelectElement.Data.CurValidTargetSelectData != null)
                {
                    // The selection type is stored on the behaviour and decides how targets are
                    // taken from _sceneUsageTargetFilter.
                    var selectType = _curSelectElement.Data.CurValidTargetSelectData.TargetType;
                    heroInfo.CurrentBehaviourData.TargetSelectType = selectType;

                    var targetSelect = selectType == ETargetSelect.Enemy_All ||
                                       selectType == ETargetSelect.Enemy_Random ||
                                       selectType == ETargetSelect.Enemy_Single;

                    // Each case only adds to the behaviour's Targets. An empty candidate list
                    // leaves Targets as it was, and an unlisted type adds nothing.
                    switch (selectType)
                    {
                        // Self-style and All_Single selections target the hero itself.
                        case ETargetSelect.Self:
                        case ETargetSelect.Self_Single:
                        case ETargetSelect.All_Single:
                            // update role target
                            heroInfo.CurrentBehaviourData.Targets.Add(heroInfo);
                            break;
                        // First candidate that is an ally and is not the scene hero.
                        case ETargetSelect.Ally_Single_ExceptSelf:
                            // update role target
                            var otherAllies = _sceneUsageTargetFilter.FindAll(o => o.IsAlly == true && o != BattleHelper.SceneHeroInfo);

                            if (otherAllies != null)
                            {
                                if (otherAllies.Count > 0)
                                    heroInfo.CurrentBehaviourData.Targets.Add(otherAllies[0]);
                            }

                            break;
                        // First candidate that is not the scene hero, whether ally or not.
                        case ETargetSelect.All_Single_ExceptSelf:
                            // update role target
                            var otherRoles = _sceneUsageTargetFilter.FindAll(o => o != BattleHelper.SceneHeroInfo);

                            if (otherRoles != null)
                            {
                                if (otherRoles.Count > 0)
                                    heroInfo.CurrentBehaviourData.Targets.Add(otherRoles[0]);
                            }

                            break;
                        // Every ally candidate, with the hero added only if it is itself in the
                        // candidate list.
                        case ETargetSelect.Self_All:
                            // update role target
                            var allyTargets = _sceneUsageTargetFilter.FindAll(o => o.IsAlly == true);

                            if (allyTargets != null)
                            {
                                heroInfo.CurrentBehaviourData.Targets.AddRange(allyTargets);
                            }

                            break;
                        // One ally candidate picked at random. RandomRange gets the candidate
                        // count as its upper bound.
                        case ETargetSelect.Self_Random:
                            // update role target
                            var allyCandidates = _sceneUsageTargetFilter.FindAll(o => o.IsAlly == true);

                            if (allyCandidates != null && allyCandidates.Count > 0)
                            {
                                int randomIndex = BattleHelper.RandomRange(0, allyCandidates.Count);
                                heroInfo.CurrentBehaviourData.Targets.Add(allyCandidates[randomIndex]);
                            }

                            break;
                        // Every non-ally candidate is added at once.
                        case ETargetSelect.Enemy_All:
                            // update role target
                            var allEnemies = _sceneUsageTargetFilter.FindAll(o => o.IsAlly == false);

                            if (allEnemies != null)
                            {
                                heroInfo.CurrentBehaviourData.Targets.AddRange(allEnemies);
                            }

                            break;
                        case ETargetSelect.Enemy_Single:
                        case ETargetSelect.Enemy_Random:
                            // update role target
                            var enemyTargets = _sceneUsageTargetFilter.FindAll(o => o.IsAlly == false);

                            if (enemyTargets != null && enemyTargets.Count > 0)
                            {
                                if (selectType == ETargetSelect.Enemy_Single)
                                {
                                    // Enemy_Single takes the first enemy; an empty enemy list adds
                                    // no target.
                                    heroInfo.CurrentBehaviourData.Targets.Add(enemyTargets[0]);
                                }
                                else if (selectType == ETargetSelect.Enemy_Random)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, enemyTargets.Count);
                                    heroInfo.CurrentBehaviourData.Targets.Add(enemyTargets[randomIndex]);
                                }
                            }

                            break;

                        // Any candidate, picked at random from the whole list.
                        case ETargetSelect.All_Random:
                            if (_sceneUsageTargetFilter.Count > 0)
                            {
                                int randomIndex = BattleHelper.RandomRange(0, _sceneUsageTargetFilter.Count);
                                heroInfo.CurrentBehaviourData.Targets.Add(_sceneUsageTargetFilter[randomIndex]);
                            }
                            break;
                        // The candidate whose data ConfigId equals the target id from the
                        // selection data. No match adds nothing.
                        case ETargetSelect.Fixed:
                            var target = _sceneUsageTargetFilter.Find(o =>
                                o.Data.ConfigId == _curSelectElement.Data.CurValidTargetSelectData.TargetId);

                            if (target != null)
                            {
                                heroInfo.CurrentBehaviourData.Targets.Add(target);
                            }

                            break;
                    }
                }
                else
                {
                    // With no target selection data, the magic defaults to self-targeting.
                    heroInfo.CurrentBehaviourData.TargetSelectType = ETargetSelect.Self;
                    heroInfo.CurrentBehaviourData.Targets.Add(heroInfo);
                }

                // The behaviour's SceneAddFilter is replaced only when this panel collected roles.
                // Otherwise the behaviour keeps the filter it already had.
                if (_sceneAddFilter.Count > 0)
                {
                    heroInfo.CurrentBehaviourData.SceneAddFilter.Clear();
                    heroInfo.CurrentBehaviourData.SceneAddFilter.AddRange(_sceneAddFilter);
                }

                // update others while if needed
                Close();

                // The module menu is closed too, so the scene is clear before the behaviour runs.
                if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
                {
                    PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
                }

                // The behaviour runs to completion and is then cleared, after this panel has
                // already closed.
                await heroInfo.CurrentBehaviourData.Run();

                await heroInfo.CurrentBehaviourData.Clear();
            }
        }
    }

    /// <summary>
    /// Language-change callback. It re-renders the card for the current selection so localised
    /// texts follow the new language, and does nothing without a selection.
    /// </summary>
    private void _UpdateMagicInfoShowOnLanguageChange()
    {
        if (_curSelectElement != null)
        {
            _UpdateMagicInfoShow(_curSelectElement.Data);
        }
    }

    /// <summary>
    /// Wires the five filter buttons and the confirm button, subscribes to language changes and
    /// caches the panel canvas with its default sort order. It must run before the sort-order
    /// methods, which use the cached canvas.
    /// </summary>
    protected override void Initialize()
    {
        _buttonElements = new List<UIMagicInfoButtonElement>();
        _filterResult = new List<BattleRole>();

        // Listeners are removed before adding so repeated initialisation does not stack handlers
        // that would fire twice.
        Button_All.onClick.RemoveAllListeners();
        Button_All.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(EMagicType.None);
        });
        Button_Attack.onClick.RemoveAllListeners();
        Button_Attack.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(EMagicType.Attack);
        });
        Button_Defence.onClick.RemoveAllListeners();
        Button_Defence.onClick.AddListener(() =>
        {

            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(EMagicType.Defence);
        });
        Button_Gain.onClick.RemoveAllListeners();
        Button_Gain.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(EMagicType.Gain);
        });
        Button_Effect.onClick.RemoveAllListeners();
        Button_Effect.onClick.AddListener(() =>
        {

            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(EMagicType.Effect);
        });

        Button_ConfirmUse.onClick.RemoveAllListeners();
        Button_ConfirmUse.onClick.AddListener(() => { OnClickConfirmUseButton(); });

        // The language subscription is made only when the settings panel singleton already exists.
        // Uninitialize unsubscribes under the same check.
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_UpdateMagicInfoShowOnLanguageChange);
        }

        _panelCanvas = transform.GetComponent<Canvas>();
        _defaultSortOrder = _panelCanvas.sortingOrder;
    }

    /// <summary>
    /// Returns list entries to their pool and drops the language subscription. Attribute widgets
    /// are returned only by Close.
    /// </summary>
    protected override void Uninitialize()
    {
        _ClearButtonElements();

        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_UpdateMagicInfoShowOnLanguageChange);
        }
    }

    #region for ui bp

    /// <summary>
    /// Puts the panel canvas at a given order and the filter frame canvases one above it.
    /// </summary>
    public void SetPanelTarSortOrder(int tarSortOrder)
    {
        _panelCanvas.sortingOrder = tarSortOrder;
        SetFramesSortOrder(tarSortOrder);
    }

    /// <summary>
    /// Returns the panel and its filter frames to the order cached at Initialize.
    /// </summary>
    public void ResetPanelSortOrder()
    {
        _panelCanvas.sortingOrder = _defaultSortOrder;
        SetFramesSortOrder(_defaultSortOrder);
    }

    /// <summary>
    /// Each filter frame's own Canvas gets base + 1, so the frames draw above the panel. Example:
    /// base 10 puts the frames at 11.
    /// </summary>
    public void SetFramesSortOrder(int baseSortOrder)
    {
        int tarOtherCanvasSortorder = baseSortOrder + 1;
        Image_all_frame.GetComponent<Canvas>().sortingOrder = tarOtherCanvasSortorder;
        Image_attack_frame.GetComponent<Canvas>().sortingOrder = tarOtherCanvasSortorder;
        Image_defence_frame.GetComponent<Canvas>().sortingOrder = tarOtherCanvasSortorder;
        Image_gain_frame.GetComponent<Canvas>().sortingOrder = tarOtherCanvasSortorder;
        Image_effect_frame.GetComponent<Canvas>().sortingOrder = tarOtherCanvasSortorder;
    }

    /// <summary>
    /// 激活列表element的frame
    /// </summary>
    public void ActiveElementFrame(UIMagicInfoButtonElement element)
    {
        // Turns on the frame of the given entry only and turns all other frames off. An element
        // not in the list turns off every frame.
        for (int i = 0; i < _buttonElements.Count; i++)
        {
            _buttonElements[i].ActiveFrame(_buttonElements[i] == element);
        }
    }

    #endregion
    
    /// <summary>
    /// True when the role carries an item with this id among weapons, bag items or equipment. Null
    /// data gives false.
    /// </summary>
    public bool HaveItem(RoleData data, int id)
    {
        if (data == null)
            return false;

        return AllItem(data).Find(o => o.Id == id) != null;
    }

    /// <summary>
    /// Joins weapons, bag items and equipment in that order and drops null slots. The list is new
    /// on each call, so callers may filter it freely.
    /// </summary>
    public List<MOD_Dynamic_Item> AllItem(RoleData data)
    {
        List<MOD_Dynamic_Item> result = new List<MOD_Dynamic_Item>();
        result.AddRange(data.Weapons);
        result.AddRange(data.BagItems);
        result.AddRange(data.Equips);
        return result.Where(o=>o != null).ToList();
    }

        #region AutoGen

        /// <summary>
        /// Fills every UI field by its path in the prefab hierarchy before the base Awake runs. A
        /// renamed or moved child makes Find return null, and the GetComponent call on it then
        /// throws NullReferenceException.
        /// </summary>
        protected override void Awake()
        {
            Pool_MagicButtonElement = base.gameObject.transform.Find("Pool_MagicButtonElement").GetComponent<FastPrefabPool>();
            Pool_MagicAttrElement = base.gameObject.transform.Find("Pool_MagicAttrElement").GetComponent<FastPrefabPool>();
            Trans_Root = base.gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
            Trans_Mask = base.gameObject.transform.Find("Trans_Root/Trans_Mask").GetComponent<Transform>();
            Trans_Content = base.gameObject.transform.Find("Trans_Root/Trans_Content").GetComponent<Transform>();
            Trans_FilterButtons = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons").GetComponent<Transform>();
            Button_All = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_All").GetComponent<Button>();
            Image_all_frame = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_All/Image_all_frame").GetComponent<Image>();
            Image_All = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_All/Image_All").GetComponent<Image>();
            Button_Attack = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Attack").GetComponent<Button>();
            Image_attack_frame = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Attack/Image_attack_frame").GetComponent<Image>();
            Button_Defence = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Defence").GetComponent<Button>();
            Image_defence_frame = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Defence/Image_defence_frame").GetComponent<Image>();
            Button_Gain = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Gain").GetComponent<Button>();
            Image_gain_frame = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Gain/Image_gain_frame").GetComponent<Image>();
            Button_Effect = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Effect").GetComponent<Button>();
            Image_effect_frame = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Effect/Image_effect_frame").GetComponent<Image>();
            Trans_Left = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left").GetComponent<Transform>();
            Trans_MagicInfo = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo").GetComponent<Transform>();
            Button_ConfirmUse = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Button_ConfirmUse").GetComponent<Button>();
            Image_ConfirmFrame = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Button_ConfirmUse/Image_ConfirmFrame").GetComponent<Image>();
            Image_ButtonMask = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Button_ConfirmUse/Image_ButtonMask").GetComponent<Image>();
            Trans_CardContent = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent").GetComponent<Transform>();
            Image_MagicType = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_MagicType").GetComponent<Image>();
            Text_MagicName = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Text_MagicName").GetComponent<Text>();
            Image_CardSprite = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_CardSprite").GetComponent<Image>();
            Image_NormalDesc = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_NormalDesc").GetComponent<Image>();
            Text_NormalDesc = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_NormalDesc/Text_NormalDesc").GetComponent<Text>();
            Image_EffectDesc = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_EffectDesc").GetComponent<Image>();
            Text_EffectDesc = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_EffectDesc/Text_EffectDesc").GetComponent<Text>();
            Trans_AttrCustomGroup = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup").GetComponent<Transform>();
            Trans_Round = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_Round").GetComponent<Transform>();
            Text_Round = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_Round/Text_Round").GetComponent<Text>();
            Trans_MPCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_MPCost").GetComponent<Transform>();
            Text_MPCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_MPCost/Text_MPCost").GetComponent<Text>();
            Trans_HPCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_HPCost").GetComponent<Transform>();
            Text_HPCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_HPCost/Text_HPCost").GetComponent<Text>();
            Trans_SanCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_SanCost").GetComponent<Transform>();
            Text_SanCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_SanCost/Text_SanCost").GetComponent<Text>();
            Trans_ExtraCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_ExtraCost").GetComponent<Transform>();
            Text_ExtraCost = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_ExtraCost/Text_ExtraCost").GetComponent<Text>();
            Trans_Right = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right").GetComponent<Transform>();
            Trans_MagicScroll = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_MagicScroll").GetComponent<Transform>();
            Trans_MagicButtonElementRoot = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_MagicScroll/Viewport/Trans_MagicButtonElementRoot").GetComponent<Transform>();
            Trans_Empty = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_Empty").GetComponent<Transform>();
            Text_EmptyTip = base.gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_Empty/Text_EmptyTip").GetComponent<Text>();
            Image_InfoFrame = base.gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame").GetComponent<Image>();
            Trans_AttrGroup = base.gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_AttrGroup").GetComponent<Transform>();
            Trans_CurLuckValue = base.gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue").GetComponent<Transform>();
            ImageSwitch_CurLuckValueHundred = base.gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue/ImageSwitch_CurLuckValueHundred").GetComponent<UIImageSwitch>();
            ImageSwitch_CurLuckValueDecade = base.gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue/ImageSwitch_CurLuckValueDecade").GetComponent<UIImageSwitch>();
            ImageSwitch_CurLuckValueUnit = base.gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue/ImageSwitch_CurLuckValueUnit").GetComponent<UIImageSwitch>();
            Button_Close = base.gameObject.transform.Find("Trans_Root/Button_Close").GetComponent<Button>();
            Trans_NewCharacterInfoPos = base.gameObject.transform.Find("Trans_Root/Trans_NewCharacterInfoPos").GetComponent<Transform>();
            Trans_CharacterInfoPos = base.gameObject.transform.Find("Trans_Root/Trans_CharacterInfoPos").GetComponent<Transform>();
            // The base Awake runs after all references are assigned, so the fields are already set
            // when the base class's own Awake logic runs.
            base.Awake();
        }

        #endregion
}
