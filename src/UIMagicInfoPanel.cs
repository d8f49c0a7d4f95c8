/*
 * Drives a Unity panel that lists one battle role's magic skills, shows the selected skill's card,
 * costs and usability, and either hands the choice to the battle panel or runs it at once outside
 * battle. Open resets the per-visit filters, fills the HP/San/MP and luck readout, optionally
 * shows team switching, then rebuilds the skill list through _OnClickMagicFilterButton before
 * showing the root. Picking a list entry calls _UpdateMagicInfoShow, which works out costs and
 * valid targets into _filterResult (battle) or _sceneUsageTargetFilter (outside battle). The
 * confirm button later reads those same lists. List and attribute rows come from prefab pools and
 * go back to them on Close, on refresh and on Uninitialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The attributes pass the prefab's resource path and loading flags to the PrefabSingleton base,
/// which creates and owns the single instance reached through
/// PrefabSingleton&lt;UIMagicInfoPanel&gt;.Instance.
/// </summary>
[ResourceConfig("UI/Prefabs/UIMagicInfoPanel/UIMagicInfoPanel", false)]
[AsyncLoadEnable(false)]
public class UIMagicInfoPanel : PrefabSingleton<UIMagicInfoPanel>
{
    /// <summary>
    /// Roles that are valid targets for the selected skill outside battle. _UpdateMagicInfoShow
    /// rebuilds it, and the non-battle branch of _OnClickConfirmUseButton picks targets from it.
    /// Open replaces it with a new empty list on every visit.
    /// </summary>
    private List<BattleRole> _sceneUsageTargetFilter = new List<BattleRole>();

    /// <summary>
    /// Set to true only after Open passes its early checks, and set back to false by Close. Open
    /// and Close both return at once when it already has the value they would set, so repeated
    /// calls do nothing.
    /// </summary>
    public bool IsOpen;
    /// <summary>
    /// The role whose skills are listed. Open sets it, and the switch buttons move it through the
    /// team. Close leaves it set, so the close event still receives the last role.
    /// </summary>
    public BattleRole Role;

    /// <summary>
    /// Colour for the MP cost text when the role's current value is below the cost's upper dice
    /// value; see _UpdateCostString.
    /// </summary>
    [SerializeField] private Color _notEnoughColor;

    #region Data

    /// <summary>
    /// When true, the list leaves out skills whose valid target type is Self and skills limited to
    /// Battle use, as worked out in _OnClickMagicFilterButton.
    /// </summary>
    private bool _roleUseMagic;

    /// <summary>
    /// The active type filter, where None means all types. _OnClickMagicFilterButton does nothing
    /// when asked for the type already stored here. Callers that need a forced rebuild therefore
    /// set it to Effect first and then ask for None.
    /// </summary>
    private MOD.EMagicType _curMagicShowType;
    /// <summary>
    /// The list entry whose details are shown. Confirm and the language-change handler read it. It
    /// is reset to null on every list rebuild and set again only when an entry is selected.
    /// </summary>
    private UIMagicInfoButtonElement _curSelectElement;
    /// <summary>
    /// Every list entry taken from Pool_MagicButtonElement, with learned skills before
    /// not-yet-learned ones. _ClearButtonElements recycles them all.
    /// </summary>
    private List<UIMagicInfoButtonElement> _buttonElements = new List<UIMagicInfoButtonElement>();
    private List<UIMagicAttrElement> _magicAttrElements = new List<UIMagicAttrElement>();

    /// <summary>
    /// Extra scene roles passed to Open. They feed skill target validation and FilterCheck
    /// conditions, and are handed to the behaviour run on confirm. Close clears this list.
    /// </summary>
    private List<BattleRole> _sceneAddFilter = new List<BattleRole>();
    /// <summary>
    /// Battle targets for the selected skill, rebuilt by _UpdateMagicInfoShow and sent to
    /// UIBattlePanel on confirm.
    /// </summary>
    private List<BattleRole> _filterResult;

    /// <summary>
    /// Copied from Open. The role info block and the switch arrows appear only when this is true
    /// and the game is in module explore.
    /// </summary>
    private bool _enableRoleSwitch = false;

    #endregion



    #region Ref

    /// <summary>
    /// Every Ref field below is reassigned in Awake by looking up its path under this object, so
    /// values set in the inspector are replaced.
    /// </summary>
    public FastPrefabPool Pool_MagicButtonElement;
    public FastPrefabPool Pool_MagicAttrElement;
    
    public Transform Trans_Root; // IsOpen
    public Transform Trans_Mask;
    public Transform Trans_Content;
    
    public Transform Trans_FilterButtons;
    public Button Button_All; // 0 Black
    public Image Image_All;
    public Button Button_Attack;
    public Button Button_Defence;
    public Button Button_Gain;
    public Button Button_Effect;
    
    public Transform Trans_Left;
    public Transform Trans_MagicInfo;
    
    public Button Button_ConfirmUse;
    public Image Image_ConfirmFrame;
    public Image Image_ButtonMask; // false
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
    
    public Transform Trans_Right;
    
    public Transform Trans_MagicScroll;
    public Transform Trans_MagicButtonElementRoot;
    
    public Transform Trans_Empty;
    public Text Text_EmptyTip;
    
    public Image Image_InfoFrame;
    public Transform Trans_AttrGroup;
    
    public Transform Trans_CurLuckValue;
    public UIImageSwitch ImageSwitch_CurLuckValueHundred;
    public UIImageSwitch ImageSwitch_CurLuckValueDecade;
    public UIImageSwitch ImageSwitch_CurLuckValueUnit;

    public Transform Trans_RoleInfo;
    public Image Image_Icon_Mask;
    public Image Image_Icon;
    public Image Image_Icon_Default;
    public Text Text_Role_Name;
    public Text Text_Role_Des;
    public Text Text_Role_Career;
        
    public Transform Trans_SwitchRole;
    public Image Image_LT;
    public Button Button_LT;
    public Image Image_RT;
    public Button Button_RT;
    
    public Button Button_Close;
    
    public Button Button_Menu;

    public Transform Trans_CharacterInfoPos;

    #endregion

    /// <summary>
    /// Resolves every child by a fixed path under this object, so the paths must match the prefab
    /// hierarchy. When a path is missing, Transform.Find returns null and the GetComponent call on
    /// that null result throws. base.Awake runs only after all references are assigned.
    /// </summary>
    protected override void Awake()
    {
        Pool_MagicButtonElement =
            gameObject.transform.Find("Pool_MagicButtonElement").GetComponent<FastPrefabPool>();
        Pool_MagicAttrElement =
            gameObject.transform.Find("Pool_MagicAttrElement").GetComponent<FastPrefabPool>();
        Trans_Root =
            gameObject.transform.Find("Trans_Root").GetComponent<Transform>();
        Trans_Mask =
            gameObject.transform.Find("Trans_Root/Trans_Mask").GetComponent<Transform>();
        Trans_Content =
            gameObject.transform.Find("Trans_Root/Trans_Content").GetComponent<Transform>();
        Trans_FilterButtons =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons").GetComponent<Transform>();
        Button_All =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_All").GetComponent<Button>();
        Image_All =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_All/Image_All").GetComponent<Image>();
        Button_Attack =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Attack").GetComponent<Button>();
        Button_Defence =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Defence").GetComponent<Button>();
        Button_Gain =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Gain").GetComponent<Button>();
        Button_Effect =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_FilterButtons/Button_Effect").GetComponent<Button>();
        Trans_Left =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left").GetComponent<Transform>();
        Trans_MagicInfo =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo").GetComponent<Transform>();
        Button_ConfirmUse =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Button_ConfirmUse").GetComponent<Button>();
        Image_ConfirmFrame =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Button_ConfirmUse/Image_ConfirmFrame").GetComponent<Image>();
        Image_ButtonMask =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Button_ConfirmUse/Image_ButtonMask").GetComponent<Image>();
        Trans_CardContent =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent").GetComponent<Transform>();
        Image_MagicType =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_MagicType").GetComponent<Image>();
        Text_MagicName =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Text_MagicName").GetComponent<Text>();
        Image_CardSprite =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_CardSprite").GetComponent<Image>();
        Image_NormalDesc =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_NormalDesc").GetComponent<Image>();
        Text_NormalDesc =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_NormalDesc/Text_NormalDesc").GetComponent<Text>();
        Image_EffectDesc =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_EffectDesc").GetComponent<Image>();
        Text_EffectDesc =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Image_EffectDesc/Text_EffectDesc").GetComponent<Text>();
        Trans_AttrCustomGroup =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup").GetComponent<Transform>();
        Trans_Round =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_Round").GetComponent<Transform>();
        Text_Round =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_Round/Text_Round").GetComponent<Text>();
        Trans_MPCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_MPCost").GetComponent<Transform>();
        Text_MPCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_MPCost/Text_MPCost").GetComponent<Text>();
        Trans_HPCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_HPCost").GetComponent<Transform>();
        Text_HPCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_HPCost/Text_HPCost").GetComponent<Text>();
        Trans_SanCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_SanCost").GetComponent<Transform>();
        Text_SanCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_AttrCustomGroup/Trans_SanCost/Text_SanCost").GetComponent<Text>();
        Trans_ExtraCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_ExtraCost").GetComponent<Transform>();
        Text_ExtraCost =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Left/Trans_MagicInfo/Trans_CardContent/Trans_ExtraCost/Text_ExtraCost").GetComponent<Text>();
        Trans_Right =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right").GetComponent<Transform>();
        Trans_MagicScroll =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_MagicScroll").GetComponent<Transform>();
        Trans_MagicButtonElementRoot =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_MagicScroll/Viewport/Trans_MagicButtonElementRoot").GetComponent<Transform>();
        Trans_Empty =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_Empty").GetComponent<Transform>();
        Text_EmptyTip =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_Right/Trans_Empty/Text_EmptyTip").GetComponent<Text>();
        Image_InfoFrame =
            gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame").GetComponent<Image>();
        Trans_AttrGroup =
            gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_AttrGroup").GetComponent<Transform>();
        Trans_CurLuckValue = 
            gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue").GetComponent<Transform>();
        ImageSwitch_CurLuckValueHundred = 
            gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue/ImageSwitch_CurLuckValueHundred").GetComponent<UIImageSwitch>();
        ImageSwitch_CurLuckValueDecade = 
            gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue/ImageSwitch_CurLuckValueDecade").GetComponent<UIImageSwitch>();
        ImageSwitch_CurLuckValueUnit = 
            gameObject.transform.Find("Trans_Root/Trans_Content/Image_InfoFrame/Trans_CurLuckValue/ImageSwitch_CurLuckValueUnit").GetComponent<UIImageSwitch>();
        Trans_RoleInfo =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_RoleInfo").GetComponent<Transform>();
        Image_Icon_Mask =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_RoleInfo/Image_Icon_Mask").GetComponent<Image>();
        Image_Icon =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_RoleInfo/Image_Icon_Mask/Offset/Image_Icon").GetComponent<Image>();
        Image_Icon_Default =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_RoleInfo/Image_Icon_Mask/Offset/Image_Icon_Default").GetComponent<Image>();
        Text_Role_Name =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_RoleInfo/Text_Role_Name").GetComponent<Text>();
        Text_Role_Des =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_RoleInfo/Text_Role_Des").GetComponent<Text>();
        Text_Role_Career =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_RoleInfo/Text_Role_Career").GetComponent<Text>();
        Trans_SwitchRole =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_SwitchRole").GetComponent<Transform>();
        Image_LT =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_SwitchRole/Image_LT").GetComponent<Image>();
        Button_LT =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_SwitchRole/Image_LT/Button_LT").GetComponent<Button>();
        Image_RT =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_SwitchRole/Image_RT").GetComponent<Image>();
        Button_RT =
            gameObject.transform.Find("Trans_Root/Trans_Content/Trans_SwitchRole/Image_RT/Button_RT").GetComponent<Button>();
        Button_Close =
            gameObject.transform.Find("Trans_Root/Button_Close").GetComponent<Button>();
        Button_Menu =
            gameObject.transform.Find("Trans_Root/Button_Menu").GetComponent<Button>();
        Trans_CharacterInfoPos =
            gameObject.transform.Find("Trans_Root/Trans_CharacterInfoPos").GetComponent<Transform>();
        // Called last, so the base class starts after every child reference is assigned.
        base.Awake();
    }

    /// <summary>
    /// Recreates the element and battle-target lists and wires every button. Each of the five
    /// filter buttons plays the click sound and then requests its type, with the All button
    /// requesting None.
    /// </summary>
    protected override void Initialize()
    {
        _buttonElements = new List<UIMagicInfoButtonElement>();
        _filterResult = new List<BattleRole>();

        // Each button clears its listeners before adding one, so a repeated Initialize leaves
        // exactly one handler per button rather than stacking duplicates.
        Button_All.onClick.RemoveAllListeners();
        Button_All.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(MOD.EMagicType.None);
        });
        
        Button_Attack.onClick.RemoveAllListeners();
        Button_Attack.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(MOD.EMagicType.Attack);
        });
        
        Button_Defence.onClick.RemoveAllListeners();
        Button_Defence.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(MOD.EMagicType.Defence);
        });
        
        Button_Gain.onClick.RemoveAllListeners();
        Button_Gain.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(MOD.EMagicType.Gain);
        });
        
        Button_Effect.onClick.RemoveAllListeners();
        Button_Effect.onClick.AddListener(() =>
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickMagicFilterButton(MOD.EMagicType.Effect);
        });

        Button_ConfirmUse.onClick.RemoveAllListeners();
        Button_ConfirmUse.onClick.AddListener(() => OnClickConfirmUseButton());

        Button_Close.onClick.RemoveAllListeners();
        Button_Close.onClick.AddListener(() => OnKeyDownEscape());
        
        Button_Menu.onClick.RemoveAllListeners();
        Button_Menu.onClick.AddListener(() => OpenMenuPanel());
        
        Button_LT.onClick.RemoveAllListeners();
        Button_LT.onClick.AddListener(OnClickSwitchToPreviousRoleButton);
        
        Button_RT.onClick.RemoveAllListeners();
        Button_RT.onClick.AddListener(OnClickSwitchToNextRoleButton);

        // The language callback is registered only if the settings panel already exists at this
        // point. If that panel is created later, this panel never gets the callback.
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_UpdateMagicInfoShowOnLanguageChange);
        }
    }

    /// <summary>
    /// Returns pooled list entries and removes the language callback, again only when the settings
    /// panel instance exists.
    /// </summary>
    protected override void Uninitialize()
    {
        _ClearButtonElements();

        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_UpdateMagicInfoShowOnLanguageChange);
        }
    }

    /// <summary>
    /// Outside battle the panel closes itself. In battle the key goes to UIBattlePanel, which
    /// decides what escape does there. The close button uses this same path.
    /// </summary>
    public void OnKeyDownEscape()
    {
        if (!BattleHelper.IsInBattle)
        {
            Close();
        }
        else
        {
            PrefabSingleton<UIBattlePanel>.Instance.OnKeyDownEscape();
        }
    }

    /// <summary>
    /// Shows the panel for a role. showMask toggles the backdrop, sceneAddFilter adds roles to
    /// target checks, roleUseMagic narrows the list, activeClose shows the close button, and
    /// enableRoleSwitch allows team switching in explore. A null role leaves the panel closed and
    /// IsOpen false.
    /// </summary>
    public async Task Open(BattleRole role, bool showMask = true, List<BattleRole> sceneAddFilter = null, 
        bool roleUseMagic = false,
        bool activeClose = true,
        bool enableRoleSwitch = false)
    {
        if (IsOpen)
        {
            return;
        }
        // The target and scene lists are replaced before the role check, so even an early return
        // leaves no roles from an earlier visit.
        _enableRoleSwitch = enableRoleSwitch;
        _sceneUsageTargetFilter = new List<BattleRole>();
        _sceneAddFilter = new List<BattleRole>();
        if (sceneAddFilter != null)
        {
            _sceneAddFilter.AddRange(sceneAddFilter);
        }
        if (role != null)
        {
            // A role with no learned skills still opens if it has unlock records, because those
            // records supply not-yet-learned entries. With neither, only a popup hint appears and
            // the panel stays closed.
            if (role.Data.MagicSkills is not { Count: > 0 })
            {
                if (role.Data.MagicUnlockRecord.Count == 0)
                {
                    PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("暂无法术");
                    return;
                }
            }
            ActiveConfirmFrame(false);
            IsOpen = true;
            _roleUseMagic = roleUseMagic;
            Role = role;
            // Set to Effect so that the None request below is not skipped by the same-type check
            // in _OnClickMagicFilterButton, which makes every Open rebuild the full list.
            _curMagicShowType = MOD.EMagicType.Effect;
            PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);
            Trans_Mask.gameObject.SetActive(showMask);
            Image_ButtonMask.gameObject.SetActive(false);
            Button_Close.gameObject.SetActive(activeClose);
            // When the module menu is already open, the content moves to the reserved
            // character-info anchor instead of the centre.
            if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
            {
                Trans_Content.localPosition = Trans_CharacterInfoPos.localPosition;
            }
            else
            {
                Trans_Content.localPosition = Vector3.zero;
            }
            // Builds the HP, San, MP and luck readout for the role before the list, because the
            // list code does not touch these rows.
            _UpdateRoleAttrShow(Role);

            await _UpdateRoleSwitchShow();

            // Listeners for the open event are awaited before the list is built, so they run
            // before any skill entry exists.
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.MagicInfoPanelOpen,
                Role);

            await _OnClickMagicFilterButton(MOD.EMagicType.None);

            // The root becomes visible only after the list is built and a frame has ended, so the
            // panel appears already filled.
            await new WaitForEndOfFrame();

            Trans_Root.gameObject.SetActive(true);

            // The menu button appears under the same two conditions OpenMenuPanel checks, so a
            // visible button always passes those checks.
            Button_Menu.gameObject.SetActive(PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel && 
                !PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen);
        }
    }

    /// <summary>
    /// Hides the root, returns list and attribute rows to their pools, and clears the scene roles.
    /// Because of that clear, confirm copies _sceneAddFilter before it calls Close. The close event
    /// is fired without waiting for it to finish.
    /// </summary>
    public void Close()
    {
        if (!IsOpen)
        {
            return;
        }
        Trans_Root.gameObject.SetActive(false);
        IsOpen = false;
        _ClearButtonElements();
        _ClearAttrElements();
        _sceneAddFilter.Clear();
        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);
        
        Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.MagicInfoPanelClose, 
            Role);
    }

    /// <summary>
    /// Returns every list entry to the pool and empties the list. _curSelectElement is not reset
    /// here; callers that rebuild the list reset it themselves.
    /// </summary>
    private void _ClearButtonElements()
    {
        if (_buttonElements != null)
        {
            _buttonElements.ForEach(o =>
            {
                Pool_MagicButtonElement.Recycle(o.transform);
            });
            _buttonElements.Clear();
        }
    }

    private void _ClearAttrElements()
    {
        if (_magicAttrElements != null)
        {
            _magicAttrElements.ForEach(o =>
            {
                Pool_MagicAttrElement.Recycle(o.transform);
            });
            _magicAttrElements.Clear();
        }
    }

    /// <summary>
    /// Moves the type filter one step through the cycle None, Attack, Defence, Gain, Effect and
    /// back to None. down moves forward, so Gain goes to Effect; otherwise it moves back, so None
    /// goes to Effect. Each step plays the click sound, even though the filter call is not awaited.
    /// </summary>
    public void SwitchMagicFilter(bool down)
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (!down)
        {
            switch (_curMagicShowType)
            {
                case MOD.EMagicType.None:
                    _OnClickMagicFilterButton(MOD.EMagicType.Effect);
                    break;
                case MOD.EMagicType.Attack:
                    _OnClickMagicFilterButton(MOD.EMagicType.None);
                    break;
                case MOD.EMagicType.Defence:
                    _OnClickMagicFilterButton(MOD.EMagicType.Attack);
                    break;
                case MOD.EMagicType.Gain:
                    _OnClickMagicFilterButton(MOD.EMagicType.Defence);
                    break;
                case MOD.EMagicType.Effect:
                    _OnClickMagicFilterButton(MOD.EMagicType.Gain);
                    break;
            }
        }
        else
        {
            switch (_curMagicShowType)
            {
                case MOD.EMagicType.None:
                    _OnClickMagicFilterButton(MOD.EMagicType.Attack);
                    break;
                case MOD.EMagicType.Attack:
                    _OnClickMagicFilterButton(MOD.EMagicType.Defence);
                    break;
                case MOD.EMagicType.Defence:
                    _OnClickMagicFilterButton(MOD.EMagicType.Gain);
                    break;
                case MOD.EMagicType.Gain:
                    _OnClickMagicFilterButton(MOD.EMagicType.Effect);
                    break;
                case MOD.EMagicType.Effect:
                    _OnClickMagicFilterButton(MOD.EMagicType.None);
                    break;
            }
        }
    }

    /// <summary>
    /// Rebuilds the right-hand list for one type. Learned skills go through visibility checks
    /// first, then skills from unlock pools that the role has not learned yet are appended. The
    /// first entry is selected automatically. Asking for the type already shown does nothing.
    /// </summary>
    private async Task _OnClickMagicFilterButton(MOD.EMagicType type)
    {
        if (_curMagicShowType == type)
        {
            return;
        }
        _ClearButtonElements();
        _curSelectElement = null;
        _curMagicShowType = type;
        // Index 1 marks the active filter button and 0 the others, so exactly one button is
        // highlighted. The All icon is also turned black while None is active.
        Button_All.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.None ? 1 : 0);
        Button_Attack.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Attack ? 1 : 0);
        Button_Defence.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Defence ? 1 : 0);
        Button_Gain.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Gain ? 1 : 0);
        Button_Effect.GetComponent<UIImageSwitch>().SetImage(type == MOD.EMagicType.Effect ? 1 : 0);

        if (type == MOD.EMagicType.None)
        {
            Image_All.color = Color.black;
        }
        else
        {
            Image_All.color = Color.white;
        }

        // None copies every learned skill. Any other type keeps only skills whose config type
        // matches.
        List<Game.SkillData.MagicSkillData> magicDatas = new List<Game.SkillData.MagicSkillData>();
        if (Role != null && Role.Data != null && Role.Data.MagicSkills != null)
        {
            if (type == MOD.EMagicType.None)
            {
                magicDatas.AddRange(Role.Data.MagicSkills);
            }
            else
            {
                magicDatas = Role.Data.MagicSkills.FindAll(o => o.Config.Type == type).ToList();
            }

            if (magicDatas != null)
            {
                List<Game.SkillData.MagicSkillData> cache = new List<Game.SkillData.MagicSkillData>();
                for (int i = 0; i < magicDatas.Count; i++)
                {
                    Game.SkillData.MagicSkillData data = magicDatas[i];
                    bool hitCheckReach = false;
                    // Valid targets are refreshed before any check, so both the Self test below
                    // and later reads of CurValidTargetSelectData use current data.
                    data.UpdateValidTargetSelectData(Role, _sceneAddFilter);
                    // When _roleUseMagic is set, a skill whose valid target type is Self is
                    // dropped before any show check is run. Without that flag, the target type is
                    // not looked at here.
                    if (!_roleUseMagic || (data.CurValidTargetSelectData == null 
                                      || data.CurValidTargetSelectData.TargetType != ETargetSelect.Self))
                    {
                        // With show checks present, by default all of them must pass. When
                        // AnyCheckReach is set, one passing check is enough, which is why
                        // hitCheckReach is tracked separately from allReached.
                        if (data.Config != null && data.Config.ShowCheckList is { Count: > 0 })
                        {
                            bool allReached = true;
                            for (int j = 0; j < data.Config.ShowCheckList.Count; j++)
                            {
                                if (!data.Config.ShowCheckList[j].IsReach(Role))
                                {
                                    allReached = false;
                                    if (!data.Config.AnyCheckReach)
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    hitCheckReach = true;
                                }
                                
                                // With _roleUseMagic set, a Battle-limited skill is rejected as
                                // soon as this point is reached, and both flags are cleared. As a
                                // result, Battle-limited skills are never listed in that mode,
                                // whatever their checks return.
                                if (_roleUseMagic)
                                {
                                    if (data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.Battle)
                                    {
                                        allReached = false;
                                        hitCheckReach = false;
                                        break;
                                    }
                                    if (data.CurValidTargetSelectData != null 
                                        && data.CurValidTargetSelectData.TargetType == ETargetSelect.Self)
                                    {
                                        allReached = false;
                                        break;
                                    }
                                }
                            }
                            // Example: three show checks returning fail, pass, fail with
                            // AnyCheckReach set. allReached ends false and hitCheckReach true, so
                            // the skill is kept. With AnyCheckReach unset, the first failure
                            // breaks the loop and the skill is dropped.
                            if (allReached || (data.Config.AnyCheckReach & hitCheckReach))
                            {
                                cache.Add(data);
                            }
                        }
                        else
                        {
                            // A skill with no show checks is kept unless _roleUseMagic is set and
                            // it is Battle-limited. A null config also keeps it, but the rendering
                            // loop below later skips entries with a null config.
                            if (!_roleUseMagic || data.Config == null || data.Config.UseLimit != MOD.ItemInfoData.EUseLimit.Battle)
                            {
                                cache.Add(data);
                            }
                        }
                    }
                }
                // The filtered skills replace the contents of magicDatas, so the counts below only
                // include skills that passed the filtering.
                magicDatas.Clear();
                magicDatas.AddRange(cache);
            }
        }

        // Gathers skills from unlock pools that the role has not learned. Each new MagicSkillData
        // is built from the global config by id and given the record's UnlockLevel. These entries
        // skip the show checks and the _roleUseMagic rules.
        List<Game.SkillData.MagicSkillData> newMagicDatas = new List<Game.SkillData.MagicSkillData>();
        if (Role != null && Role.Data != null && Role.Data.MagicUnlockRecord != null && Role.Data.MagicSkills != null)
        {
            for (int i = 0; i < Role.Data.MagicUnlockRecord.Count; i++)
            {
                if (Role.Data.MagicUnlockRecord[i].MagicPool.Count > 0)
                {
                    for (int j = 0; j < Role.Data.MagicUnlockRecord[i].MagicPool.Count; j++)
                    {
                        int magicId = Role.Data.MagicUnlockRecord[i].MagicPool[j];
                        // An id already among the learned skills is skipped, so a skill is never
                        // listed as both learned and unlearned.
                        if (Role.Data.MagicSkills.Find(o => o.Id == magicId) == null)
                        {
                            MOD.MagicData magicData = Singleton<ResManager>.Instance.MagicSkillData.Find(o => o.Id == magicId);
                            if (magicData != null)
                            {
                                Game.SkillData.MagicSkillData newData = new Game.SkillData.MagicSkillData();
                                newData.Install(magicData);
                                newData.UnlockLevel = Role.Data.MagicUnlockRecord[i].UnlockLevel;
                                newMagicDatas.Add(newData);
                            }
                        }
                    }
                }
            }
            // The type filter is applied here after building, and unlike learned skills, None
            // keeps every pooled entry.
            if (type != MOD.EMagicType.None)
            {
                newMagicDatas = newMagicDatas
                    .Where(o => o.Config.Type == type).ToList();
            }
        }

        // The list and details appear when either group has entries; otherwise only the empty tip
        // is shown.
        Trans_MagicScroll.gameObject.SetActive(magicDatas.Count > 0 || newMagicDatas.Count > 0);
        Trans_MagicInfo.gameObject.SetActive(magicDatas.Count > 0 || newMagicDatas.Count > 0);
        Trans_Empty.gameObject.SetActive(magicDatas.Count == 0 && newMagicDatas.Count == 0);

        // Learned entries are created first, with false as the last SetElement argument. Both the
        // element's own callback and the button click go to _OnClickMagicButtonElement, and the
        // frame callback goes to ActiveElementFrame.
        if (magicDatas != null && magicDatas.Count > 0)
        {
            for (int i = 0; i < magicDatas.Count; i++)
            {
                if (magicDatas[i].Config != null)
                {
                    UIMagicInfoButtonElement button =
                        Pool_MagicButtonElement.Alloc<UIMagicInfoButtonElement>();
                    button.SetElement(magicDatas[i],
                        o =>
                        {
                            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                            _OnClickMagicButtonElement(o);
                        },
                        o => { ActiveElementFrame(o); },
                        Trans_MagicScroll.GetComponent<ScrollRect>(),
                        false);
                    button.SetButtonClickEvent(o =>
                    {
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                        _OnClickMagicButtonElement(o);
                    });
                    _buttonElements.Add(button);
                }
            }

            // The first learned entry gets UI focus and is selected, which fills the details panel
            // at once.
            if (_buttonElements.Count > 0)
            {
                _buttonElements[0].LimitedButton_Click.Select();
                _OnClickMagicButtonElement(_buttonElements[0]);
            }
        }

        // Unlearned entries come after learned ones and are marked by true as the last SetElement
        // argument. Their Locked flag later hides the confirm button.
        if (newMagicDatas.Count > 0)
        {
            for (int i = 0; i < newMagicDatas.Count; i++)
            {
                if (newMagicDatas[i].Config != null)
                {
                    UIMagicInfoButtonElement button =
                        Pool_MagicButtonElement.Alloc<UIMagicInfoButtonElement>();
                    button.SetElement(newMagicDatas[i],
                        o =>
                        {
                            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                            _OnClickMagicButtonElement(o);
                        },
                        o => { ActiveElementFrame(o); },
                        Trans_MagicScroll.GetComponent<ScrollRect>(),
                        true);
                    button.SetButtonClickEvent(o =>
                    {
                        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                        _OnClickMagicButtonElement(o);
                    });
                    _buttonElements.Add(button);
                }
            }

            // An unlearned entry is auto-selected only when no learned entry exists. Otherwise the
            // first learned entry keeps the selection.
            if (magicDatas.Count == 0 && _buttonElements.Count > 0)
            {
                _buttonElements[0].LimitedButton_Click.Select();
                _OnClickMagicButtonElement(_buttonElements[0]);
            }
        }
    }

    /// <summary>
    /// Makes one entry the only selected one and redraws the details from its data and Locked flag.
    /// </summary>
    private void _OnClickMagicButtonElement(UIMagicInfoButtonElement element)
    {
        // Clicking the entry that is already selected does nothing, so the details are not
        // reloaded.
        if (element == null || element.Select)
        {
            return;
        }
        _curSelectElement = element;
        _buttonElements.ForEach(o => { o.SetSelect(false); });
        element.SetSelect(true);
        _UpdateMagicInfoShow(element.Data, element.Locked);
    }

    /// <summary>
    /// Recycles the old attribute rows and allocates three new ones in order: HP, San, MP. Each row
    /// is given its current and maximum value. The loop keeps that order fixed.
    /// </summary>
    private void _UpdateRoleAttrShow(BattleRole role)
    {
        _ClearAttrElements();
        UIMagicAttrElement element = null;
        ERoleExtraAttribute showAttr = ERoleExtraAttribute.None;
        for (int i = 1; i <= 3; i++)
        {
            switch (i)
            {
                case 1:
                    showAttr = ERoleExtraAttribute.CurrentHp;
                    element = Pool_MagicAttrElement.Alloc<UIMagicAttrElement>();
                    element.Fresh(showAttr, 
                        role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentHp), 
                        role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentHp));
                    _magicAttrElements.Add(element);
                    break;
                case 2:
                    showAttr = ERoleExtraAttribute.CurrentSan;
                    element = Pool_MagicAttrElement.Alloc<UIMagicAttrElement>();
                    element.Fresh(showAttr, role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan),
                        role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentSan));
                    _magicAttrElements.Add(element);
                    break;
                case 3:
                    showAttr = ERoleExtraAttribute.CurrentMp;
                    element = Pool_MagicAttrElement.Alloc<UIMagicAttrElement>();
                    element.Fresh(showAttr, role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentMp),
                        role.Data.GetRoleExtraAttrMaxValue(ERoleExtraAttribute.CurrentMp));
                    _magicAttrElements.Add(element);
                    break;
            }
        }
        
        // Luck is split into three digit images. Example: luck 57 gives hundred 0, decade 5, unit
        // 7, so the hundreds digit is hidden. Luck 105 gives 1, 0, 5. Because of the % 1000, a
        // luck of 1234 shows as 234.
        int luck = role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
        int hundred = luck % 1000 / 100;//百
        int decade = luck % 100 / 10;//十
        int unit = luck % 10;//个

        ImageSwitch_CurLuckValueHundred.gameObject.SetActive(hundred>0);
        ImageSwitch_CurLuckValueHundred.SetImage(hundred);           
        // A zero tens digit stays visible when a hundreds digit exists, so 105 reads as 105, not
        // 15. The units digit is always shown, so luck 0 shows 0.
        if(hundred>0)
            ImageSwitch_CurLuckValueDecade.gameObject.SetActive(true);
        else
            ImageSwitch_CurLuckValueDecade.gameObject.SetActive(decade>0);
            
        ImageSwitch_CurLuckValueDecade.SetImage(decade);
        ImageSwitch_CurLuckValueUnit.gameObject.SetActive(true);
        ImageSwitch_CurLuckValueUnit.SetImage(unit);
    }

    /// <summary>
    /// Fills the card for one skill: name, type icon, picture, descriptions, round count and costs.
    /// For a learned skill it then works out whether the skill can be used now and which roles it
    /// may target. It is async void, so callers go on before the icon finishes loading.
    /// </summary>
    private async void _UpdateMagicInfoShow(Game.SkillData.MagicSkillData data, bool locked)
    {
        if (data == null)
        {
            return;
        }
        
        GameHelper.SetLocalization(Text_MagicName, data.NameKey);
        UIImageSwitch uiImageSwitch = Image_MagicType.GetComponent<UIImageSwitch>();
        if (uiImageSwitch != null)
        {
            // Type icon indexes are Attack 0, Defence 1, Gain 2, Effect 3. Other types leave the
            // previous image.
            switch (data.Config.Type)
            {
                case MOD.EMagicType.Attack:
                    uiImageSwitch.SetImage(0);
                    break;
                case MOD.EMagicType.Defence:
                    uiImageSwitch.SetImage(1);
                    break;
                case MOD.EMagicType.Gain:
                    uiImageSwitch.SetImage(2);
                    break;
                case MOD.EMagicType.Effect:
                    uiImageSwitch.SetImage(3);
                    break;
            }
        }

        Sprite magicIcon = null;
        await data.GetIcon((o) =>
        {
            magicIcon = o;
        });

        // If the skill has no icon, a fixed placeholder card texture is loaded from resources
        // instead.
        if (magicIcon == null)
        {
            Sprite cover = GameHelper.LoadRes<Sprite>(
                "UI/Textures/Atlas/Map/MagicPanel/magicPanel_card_testCover");
            Image_CardSprite.sprite = cover;
        }
        else
        {
            Image_CardSprite.sprite = magicIcon;
        }

        // Each description block is shown only if the data's input text is non-empty, but its text
        // comes from the config's localization key.
        Image_NormalDesc.gameObject.SetActive(!string.IsNullOrEmpty(data.NormalDesc.InputText));
        GameHelper.SetLocalization(Text_NormalDesc, data.Config.MagicDesc);
        Image_EffectDesc.gameObject.SetActive(!string.IsNullOrEmpty(data.EffectDesc.InputText));
        GameHelper.SetLocalization(Text_EffectDesc, data.Config.EffectDesc);

        // Resets the cost rows to defaults before reading costs: MP shows 0 in white, and the HP
        // and San rows are hidden. A skill with no matching cost keeps these defaults.
        Text_MPCost.gameObject.SetActive(true);
        Text_MPCost.text = "0";
        Text_MPCost.color = Color.white;
        Trans_HPCost.gameObject.SetActive(false);
        Trans_SanCost.gameObject.SetActive(false);

        int rounds = data.Config.CostRound;
        string roundStr = rounds.ToString();
        Text_Round.text = roundStr;

        List<MOD.MagicCostData> costs = data.Config.Costs;
        if (costs != null)
        {
            for (int i = 0; i < costs.Count; i++)
            {
                MOD.MagicCostData cost = costs[i];
                if (cost.DataType == MOD.ERoleDataChangeType.Extra)
                {
                    DiceValueData costDice = new DiceValueData();
                    costDice.FreshDiceValue(cost.Count);
                    string count = costDice.GetShowValueString();

                    switch (cost.ExtraAttr)
                    {
                        case ERoleExtraAttribute.CurrentMp:
                            Text_MPCost.text = count;
                            break;
                        case ERoleExtraAttribute.CurrentHp:
                            // The HP and San rows appear only when the dice minimum is above zero,
                            // though their text is set either way.
                            if (costDice.GetMinValue() > 0)
                            {
                                Trans_HPCost.gameObject.SetActive(true);
                            }

                            Text_HPCost.text = count;
                            break;
                        case ERoleExtraAttribute.CurrentSan:
                            if (costDice.GetMinValue() > 0)
                            {
                                Trans_SanCost.gameObject.SetActive(true);
                            }

                            string countStr = count;
                            // With the swallow-fire trait present and Sleepy, the San cost shown
                            // is doubled. Example: dice 2 to 5 becomes "4-10", and a fixed 3
                            // becomes "6".
                            if (Role != null && TraitHelper.HaveTrait(Role, GameConstants.SWALLOW_FIRE_TRAIT_ID))
                            {
                                MOD_Dynamic_Trait trait =
                                    TraitHelper.GetTraitData(Role, GameConstants.SWALLOW_FIRE_TRAIT_ID);
                                if (trait is { CurrentState: ETraitState.Sleepy })
                                {
                                    int minValue = costDice.GetMinValue() * 2;
                                    int realValue = costDice.GetValue(true) * 2;
                                    if (minValue == realValue)
                                    {
                                        countStr = minValue.ToString();
                                    }
                                    else
                                    {
                                        countStr = minValue + "-" + realValue;
                                    }
                                }
                            }

                            Text_SanCost.text = countStr;
                            break;
                    }
                }
            }
        }

        // _GetExtraCostString runs after the cost loop, and _UpdateCostString also rewrites the MP
        // text and colour as a side effect. Because of this order, the MP row ends up as "min-max
        // MP" coloured by affordability, not the raw dice string set above.
        string costValue = _GetExtraCostString(data);
        // The string equals just the header when no cost produced text, and then the extra-cost
        // line is hidden. The header is converted with the same space replacement so the two
        // strings can be compared.
        if (costValue == "<color=#886540>EXTRA COST:</color> ".Replace(" ", "\u00A0"))
        {
            Text_ExtraCost.gameObject.SetActive(false);
        }
        else
        {
            Text_ExtraCost.gameObject.SetActive(true);
            Text_ExtraCost.text = _GetExtraCostString(data);
        }

        // Unlearned skills show full details but never a confirm button, and skip target and cost
        // evaluation.
        if (locked)
        {
            Button_ConfirmUse.gameObject.SetActive(false);
            return;
        }
        
        // Targets are refreshed again because Role or the scene roles may have changed since the
        // list was built. _CheckMagicDataSatisfy then checks costs and conditions and returns
        // candidate roles.
        data.UpdateValidTargetSelectData(Role, _sceneAddFilter);
        bool satisfy = _CheckMagicDataSatisfy(data, out var filterResult);

        if (BattleHelper.IsInBattle)
        {
            _filterResult.Clear();
            // With a target-select filter, only candidates also in TargetSelectCheckFilterRole are
            // kept, so an empty filter list leaves no targets and makes the skill unusable.
            // Without a filter, every candidate is kept.
            if (data.HaveTargetSelectFilter)
            {
                if (data.TargetSelectCheckFilterRole.Count > 0)
                {
                    for (int i = 0; i < filterResult.Count; i++)
                    {
                        BattleRole role = filterResult[i];
                        if (data.TargetSelectCheckFilterRole.Contains(role))
                        {
                            _filterResult.Add(role);
                        }
                    }
                }
            }
            else
            {
                _filterResult.AddRange(filterResult);
            }
            
            // In battle a skill is usable only if its limit is All or Battle and at least one
            // target remains.
            bool useLimitSatisfy = data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.All 
                                   || data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.Battle;
            satisfy &= useLimitSatisfy;
            satisfy &= _filterResult.Count > 0;
        }
        else
        {
            // Outside battle, the same target narrowing fills _sceneUsageTargetFilter, which
            // confirm later uses to pick targets.
            _sceneUsageTargetFilter.Clear();
            if (data.HaveTargetSelectFilter)
            {
                if (data.TargetSelectCheckFilterRole.Count > 0)
                {
                    for (int i = 0; i < filterResult.Count; i++)
                    {
                        BattleRole role = filterResult[i];
                        if (data.TargetSelectCheckFilterRole.Contains(role))
                        {
                            _sceneUsageTargetFilter.Add(role);
                        }
                    }
                }
            }
            else
            {
                _sceneUsageTargetFilter.AddRange(filterResult);
            }
            // Outside battle the limit must be All or Explore, and there must be at least one
            // target.
            bool useLimitSatisfy = data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.All 
                                   || data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.Explore;

            satisfy &= useLimitSatisfy;
            satisfy &= _sceneUsageTargetFilter.Count > 0;
        }

        // The button is first hidden, then reshown when the use limit fits the current context. So
        // a Battle-only skill shows no button while exploring, while a fitting but unaffordable
        // skill shows a masked, disabled one.
        Image_ButtonMask.gameObject.SetActive(!satisfy);
        Button_ConfirmUse.interactable = satisfy;
        ActiveConfirmFrame(false);
        Button_ConfirmUse.gameObject.SetActive(false);
        
        if (BattleHelper.IsInBattle)
        {
            if (data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.All 
                || data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.Battle)
            {
                Button_ConfirmUse.gameObject.SetActive(true);
            }
        }
        else
        {
            if (data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.All 
                || data.Config.UseLimit == MOD.ItemInfoData.EUseLimit.Explore)
            {
                Button_ConfirmUse.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Builds the rich-text "EXTRA COST:" line by appending each cost's coloured text. A comma
    /// follows every entry except the one at the last index, and entries that produce empty text
    /// are skipped.
    /// </summary>
    private string _GetExtraCostString(Game.SkillData.MagicSkillData data)
    {
        string extraCostStr = "<color=#886540>EXTRA COST:</color> ";
        
        if (data.Config.Costs != null)
        {
            for (int i = 0; i < data.Config.Costs.Count; i++)
            {
                MOD.MagicCostData cost = data.Config.Costs[i];
                _UpdateCostString(cost, out string costStr);
                if (!string.IsNullOrEmpty(costStr))
                {
                    if (i == (data.Config.Costs.Count - 1))
                    {
                        extraCostStr += costStr;
                    }
                    else
                    {
                        extraCostStr += costStr + ",";
                    }
                }
            }
        }

        // Spaces become non-breaking spaces so the text line does not wrap at them. The empty
        // check in _UpdateMagicInfoShow depends on this same conversion.
        extraCostStr = extraCostStr.Replace(" ", "\u00A0");
        return extraCostStr;
    }

    /// <summary>
    /// Turns one cost into display text and colours it by whether the role can pay the upper dice
    /// value. An MP cost writes the MP row directly and returns no text, so MP never appears in the
    /// extra-cost line. A null cost returns an empty string.
    /// </summary>
    private void _UpdateCostString(MOD.MagicCostData data, out string extraCostStr)
    {
        extraCostStr = "";
        if (data == null)
        {
            return;
        }

        string costStr = "";
        DiceValueData costDice = new DiceValueData();
        costDice.FreshDiceValue(data.Count);
        string count = costDice.GetShowValueString();
        // minValue and realValue are the lowest and the upper dice results. A range shows as
        // "min-max", and affordability is tested against the upper value only.
        int minValue = costDice.GetMinValue();
        int realValue = costDice.GetValue(true);
        bool satisfy = false;
        switch (data.DataType)
        {
            case MOD.ERoleDataChangeType.Extra:
                ERoleExtraAttribute extraAttr = data.ExtraAttr;
                satisfy = Role.Data.GetRoleExtraAttrValue(data.ExtraAttr) >= realValue;
                // MP text reads "3 MP" for a fixed cost or "2-6 MP" for a range. It uses
                // _notEnoughColor when current MP is below the upper value.
                if (extraAttr == ERoleExtraAttribute.CurrentMp)
                {
                    bool range = minValue != realValue;
                    
                    Text_MPCost.gameObject.SetActive(true);
                    Text_MPCost.text = string.Format(
                        range? $"{minValue}-{realValue} MP" : $"{realValue} MP");
                    Text_MPCost.color = satisfy ? Color.white : _notEnoughColor;
                }
                else
                {
                    // San uses the same swallow-fire doubling as the San row, so the two displays
                    // agree.
                    if (extraAttr == ERoleExtraAttribute.CurrentSan)
                    {
                        if (Role != null 
                            && TraitHelper.HaveTrait(Role, GameConstants.SWALLOW_FIRE_TRAIT_ID))
                        {
                            MOD_Dynamic_Trait trait = TraitHelper.GetTraitData(Role, GameConstants.SWALLOW_FIRE_TRAIT_ID);
                            if (trait is { CurrentState: ETraitState.Sleepy })
                            {
                                int doubledMinValue = costDice.GetMinValue() * 2;
                                int doubledMaxValue = costDice.GetValue(true) * 2;
                                if (doubledMinValue == doubledMaxValue)
                                {
                                    count = doubledMinValue.ToString();
                                }
                                else
                                {
                                    count = doubledMinValue + "-" + doubledMaxValue;
                                }
                            }
                        }
                    }
                    costStr = string.Format("{0} {1}", count, BattleHelper.GetLocalizationKeyData(data.ExtraAttr).GetValue());
                }
                
                break;
            // Attribute and skill costs compare the role's current attribute or skill value with
            // the upper dice value.
            case MOD.ERoleDataChangeType.Attr:
                costStr = string.Format("{0} {1}", count, BattleHelper.GetLocalizationKeyData(data.Attribute, false).GetValue());
                satisfy = Role.Data.GetAttributeValue(data.Attribute) >= realValue;
                break;
            case MOD.ERoleDataChangeType.Skill:
                costStr = string.Format("{0} {1}", count, BattleHelper.GetLocalizationKeyData(data.Skill).GetValue());
                satisfy = Role.Data.GetSkillValue(data.Skill) >= realValue;
                break;
            // Item costs either need a specific item id, shown with the item's name, or any item
            // carrying the given weapon damage attribute. An unknown item id or a null filter
            // produces no text.
            case MOD.ERoleDataChangeType.Item:
                if (data.ItemFilter != null)
                {
                    switch (data.ItemFilter.FilterType)
                    {
                        case BattleSkillEvent.BattleItemFilter.EItemFilterType.IdFilter:
                            MOD.ItemData item = Singleton<ResManager>.Instance.ItemFactory.Find(data.ItemFilter.ItemId);
                            if (item != null)
                            {
                                costStr = string.Format("{0} {1}", count, item.ItemName.GetValue());
                                satisfy = Role.HaveItem(data.ItemFilter.ItemId);
                            }
                            break;
                        case BattleSkillEvent.BattleItemFilter.EItemFilterType.DamageAttrFilter:
                            costStr = string.Format("{0} {1}", count, BattleHelper.GetLocalization(data.ItemFilter.DamageAttr).GetValue());
                            satisfy = Role.AllItem.Find(o => o.HaveWeaponDamageAttr(data.ItemFilter.DamageAttr)) != null;
                            break;
                    }
                }
                break;
        }

        // Per-round costs get a localized suffix in parentheses. Met costs are wrapped in white,
        // and unmet ones in a second colour.
        if (!string.IsNullOrEmpty(costStr))
        {
            if (data.CostType == MOD.EMagicCostType.PerRound && !string.IsNullOrEmpty(costStr))
            {
                costStr += string.Format("({0})", Singleton<LocalizationHandler>.Instance.GetGlobalValue("每轮"));
            }

            if (satisfy)
            {
                costStr = string.Format("<color=#ffffff>{0}</color>", costStr);
            }
            else
            {
                costStr = string.Format("<color=#b5112b>{0}</color>", costStr);
            }
        }

        extraCostStr = costStr;
    }

    /// <summary>
    /// Returns true only if every cost can be paid now, so a skill with no costs passes. A null
    /// skill fails.
    /// </summary>
    private bool _CheckCostSatisfy(Game.SkillData.MagicSkillData data)
    {
        if (data == null)
        {
            return false;
        }

        if (data.Config.Costs is { Count: > 0 })
        {
            for (int i = 0; i < data.Config.Costs.Count; i++)
            {
                // Attribute fields below are rewritten on the object returned by GameHelper.Clone,
                // not on the config entry itself.
                MOD.MagicCostData cost = GameHelper.Clone<MOD.MagicCostData>(data.Config.Costs[i]);
                DiceValueData costDice = new DiceValueData();
                costDice.FreshDiceValue(cost.Count);
                int minValue = costDice.GetMinValue();
                int realValue = costDice.GetValue(true);
                bool satisfy = false;

                // While a Magic cost-switch buff is active, a cost on the record's origin
                // attribute is moved to its target attribute. Its upper value is multiplied by the
                // record ratio and cast to int. Example: origin MP, target HP, ratio 2, cost 10
                // becomes 20 HP.
                if (BuffHelper.HaveSwitchCostType(Role, ESwitchCostType.Magic))
                {
                    SwitchCostTypesData.SwitchCostTypesRecord record =
                        Role.Data.SwitchCostData.Records.Find(o => o.Type == ESwitchCostType.Magic);
                    if (record != null && record.TargetAttr != null && record.OriginAttr != null)
                    {
                        if (cost.DataType == MOD.ERoleDataChangeType.Attr
                            && record.TargetAttr.Attr != EHeroAttribute.None)
                        {
                            if (cost.Attribute == record.OriginAttr.Attr)
                            {
                                realValue = (int)(realValue * record.Ratio);
                                cost.Attribute = record.TargetAttr.Attr;
                            }
                        }
                        else if (cost.DataType == MOD.ERoleDataChangeType.Extra
                                 && record.TargetAttr.ExtrAttr != ERoleExtraAttribute.None)
                        {
                            if (cost.ExtraAttr == record.OriginAttr.ExtrAttr)
                            {
                                realValue = (int)(realValue * record.Ratio);
                                cost.ExtraAttr = record.TargetAttr.ExtrAttr;
                            }
                        }
                    }
                }
                
                switch (cost.DataType)
                {
                    case MOD.ERoleDataChangeType.Extra:
                        ERoleExtraAttribute extraAttr = cost.ExtraAttr;
                        int curAttr = Role.Data.GetRoleExtraAttrValue(cost.ExtraAttr);
                        satisfy = curAttr >= realValue;
                        
                        // A shortfall in MP can be covered by San at three San per missing MP,
                        // unless San is fixed. Example: cost 10 with 6 MP leaves 4 missing, so the
                        // cost passes only if current San is at least 12.
                        if (extraAttr == ERoleExtraAttribute.CurrentMp && !satisfy)
                        {
                            if (Role.Data.San.IsFixedValue)
                            {
                                satisfy = false;
                            }
                            else
                            {
                                int sanCost = (realValue - curAttr) * 3;
                                satisfy = Role.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.CurrentSan) >= sanCost;
                            }
                        }
                        break;
                    case MOD.ERoleDataChangeType.Attr:
                        satisfy = Role.Data.GetAttributeValue(cost.Attribute) >= realValue;
                        break;
                    case MOD.ERoleDataChangeType.Skill:
                        satisfy = Role.Data.GetSkillValue(cost.Skill) >= realValue;
                        break;
                    case MOD.ERoleDataChangeType.Item:
                        if (cost.ItemFilter != null)
                        {
                            switch (cost.ItemFilter.FilterType)
                            {
                                case BattleSkillEvent.BattleItemFilter.EItemFilterType.IdFilter:
                                    MOD.ItemData item = Singleton<ResManager>.Instance.ItemFactory.Find(cost.ItemFilter.ItemId);
                                    if (item != null)
                                    {
                                        satisfy = Role.HaveItem(cost.ItemFilter.ItemId);
                                    }
                                    break;
                                case BattleSkillEvent.BattleItemFilter.EItemFilterType.DamageAttrFilter:
                                    satisfy = Role.AllItem.Find(
                                        o => o.HaveWeaponDamageAttr(cost.ItemFilter.DamageAttr)) != null;
                                    break;
                            }
                        }
                        break;
                }

                // The first unpayable cost ends the check with false.
                if (!satisfy)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Always fills filterResult with candidate roles, even when it returns false. In battle these
    /// are allies plus the current wave's enemies; outside battle they are the hero team, the
    /// backup team and the scene roles. Costs are checked first, then config conditions.
    /// </summary>
    private bool _CheckMagicDataSatisfy(Game.SkillData.MagicSkillData data, out List<BattleRole> filterResult)
    {
        filterResult = new List<BattleRole>();

        if (BattleHelper.IsInBattle)
        {
            filterResult.AddRange(BattleHelper.FightContent.Allies);
            filterResult.AddRange(BattleHelper.FightContent.CurWaveEnemies);
        }
        else
        {
            filterResult.AddRange(BattleHelper.GetHeroTeamRoleList());
            filterResult.AddRange(BattleHelper.GetHeroBackupTeamRoleList());
            if (_sceneAddFilter != null)
            {
                filterResult.AddRange(_sceneAddFilter);
            }
        }
        List<BattleRole> filterCache = new List<BattleRole>();

        if (data == null)
        {
            return false;
        }
        //验证消耗是否满足
        if (!_CheckCostSatisfy(data))
        {
            return false;
        }
        //验证条件是否满足
        bool hitReqCheck = false;
        // A null CheckList returns true with the full candidate list. An empty, non-null list
        // passes unless AnyLimitCheckReach is set, because then no check can hit.
        if (data.Config.CheckList != null)
        {
            for (int i = 0; i < data.Config.CheckList.Count; i++)
            {
                // Filter checks are given the panel's scene roles before they are evaluated, so
                // they can match roles that exist only in this scene.
                if (_sceneAddFilter != null && data.Config.CheckList[i] is BattleSkillEvent.FilterCheck filterCheck)
                {
                    filterCheck.SceneAddFilter.Clear();
                    filterCheck.SceneAddFilter.AddRange(_sceneAddFilter);
                }
                
                // A passing role filter adds its matches to filterCache. Matches from several
                // checks are appended one after another without removing duplicates.
                if (data.Config.CheckList[i].IsReach(Role))
                {
                    if (data.Config.CheckList[i] is BattleSkillEvent.FilterCheck check)
                    {
                        if (check.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter 
                            && check.RoleFilter != null)
                        {
                            filterCache.AddRange(check.RoleFilter.FilterResult);
                        }
                    }

                    hitReqCheck = true;
                }
                else
                {
                    // Without AnyLimitCheckReach every check must pass, so the first failure
                    // returns false. With it, failures are skipped, and the test after the loop
                    // requires at least one pass.
                    if (!data.Config.AnyLimitCheckReach)
                    {
                        return false;
                    }
                }
            }
        }
        else
        {
            return true;
        }

        if(data.Config.AnyLimitCheckReach && !hitReqCheck)
        {
            return false;
        }

        // When a role filter produced matches, they replace the broad candidate list. Otherwise
        // every candidate stays.
        if (filterCache.Count > 0)
        {
            filterResult.Clear();
            filterResult.AddRange(filterCache);
        }

        return true;
    }

    /// <summary>
    /// Button entry point: plays the click sound, then starts the async confirm without waiting for
    /// it.
    /// </summary>
    public void OnClickConfirmUseButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _OnClickConfirmUseButton();
    }

    /// <summary>
    /// Uses the selected skill. In battle it hands the skill and _filterResult to UIBattlePanel.
    /// Outside battle it equips the skill on the role's current behaviour, picks targets, closes
    /// the panel and runs the behaviour. Nothing happens without a selection or, outside battle,
    /// without behaviour data.
    /// </summary>
    private async Task _OnClickConfirmUseButton()
    {
        if (_curSelectElement == null)
        {
            return;
        }
        if (BattleHelper.IsInBattle)
        {
            if (_curSelectElement != null)
            {
                await PrefabSingleton<UIBattlePanel>.Instance.OnSelectMagicFinish(_curSelectElement.Data, _filterResult);
            }
        }
        else
        {
            BattleRole heroInfo = Role;
            if (heroInfo.CurrentBehaviourData != null)
            {
                await heroInfo.CurrentBehaviourData.EquipMagic(_curSelectElement.Data);
                
                if (_curSelectElement.Data.CurValidTargetSelectData != null)
                {
                    ETargetSelect type = _curSelectElement.Data.CurValidTargetSelectData.TargetType;
                    heroInfo.CurrentBehaviourData.TargetSelectType = type;
                    bool random = type == ETargetSelect.Enemy_All || type == ETargetSelect.Enemy_Random ||
                                  type == ETargetSelect.Enemy_Single;
                    // Targets come from _sceneUsageTargetFilter according to the valid target
                    // type. Self types target the caster, and single types take the first match.
                    // Random types use an index from BattleHelper.RandomRange(0, count), and "All"
                    // types take every match of the given side. Types not listed add no target.
                    switch (type)
                    {
                        case ETargetSelect.Self:
                        case ETargetSelect.Self_Single:
                        case ETargetSelect.All_Single:
                            heroInfo.CurrentBehaviourData.Targets.Add(heroInfo);
                            break;
                        // Takes the first ally other than the caster. If there is none, no target
                        // is added.
                        case ETargetSelect.Ally_Single_ExceptSelf:
                            List<BattleRole> otherAllies =
                                _sceneUsageTargetFilter.FindAll(o => { return o.IsAlly && o != heroInfo; });
                            if (otherAllies != null && otherAllies.Count > 0)
                            {
                                heroInfo.CurrentBehaviourData.Targets.Add(otherAllies[0]);
                            }
                            break;
                        case ETargetSelect.All_Single_ExceptSelf:
                            List<BattleRole> otherRoles =
                                _sceneUsageTargetFilter.FindAll(o =>
                                {
                                    return o != heroInfo;
                                });
                            if (otherRoles != null && otherRoles.Count > 0)
                            {
                                heroInfo.CurrentBehaviourData.Targets.Add(otherRoles[0]);
                            }
                            break;
                        // Adds every ally candidate, which can include the caster when it is in
                        // the list.
                        case ETargetSelect.Self_All:
                            List<BattleRole> allyTargets =
                                _sceneUsageTargetFilter.FindAll(o => o.IsAlly);
                            if (allyTargets != null)
                            {
                                heroInfo.CurrentBehaviourData.Targets.AddRange(allyTargets);
                            }
                            break;
                        case ETargetSelect.Self_Random:
                            List<BattleRole> allyCandidates =
                                _sceneUsageTargetFilter.FindAll(o => o.IsAlly);
                            if (allyCandidates != null && allyCandidates.Count > 0)
                            {
                                int randomIndex = BattleHelper.RandomRange(0, allyCandidates.Count);
                                heroInfo.CurrentBehaviourData.Targets.Add(allyCandidates[randomIndex]);
                            }
                            break;
                        case ETargetSelect.Enemy_All:
                            List<BattleRole> allEnemies =
                                _sceneUsageTargetFilter.FindAll(o => !o.IsAlly);
                            if (allEnemies != null)
                            {
                                heroInfo.CurrentBehaviourData.Targets.AddRange(allEnemies);
                            }
                            break;
                        case ETargetSelect.Enemy_Single:
                        case ETargetSelect.Enemy_Random:
                            List<BattleRole> enemyTargets =
                                _sceneUsageTargetFilter.FindAll(o => !o.IsAlly);
                            if (enemyTargets != null && enemyTargets.Count > 0)
                            {
                                if (type == ETargetSelect.Enemy_Single)
                                {
                                    heroInfo.CurrentBehaviourData.Targets.Add(enemyTargets[0]);
                                }
                                else if (type == ETargetSelect.Enemy_Random)
                                {
                                    int randomIndex = BattleHelper.RandomRange(0, enemyTargets.Count);
                                    heroInfo.CurrentBehaviourData.Targets.Add(enemyTargets[randomIndex]);
                                }
                            }
                            break;
                        case ETargetSelect.All_Random:
                            int randomRoleIndex = BattleHelper.RandomRange(0, _sceneUsageTargetFilter.Count);
                            heroInfo.CurrentBehaviourData.Targets.Add(_sceneUsageTargetFilter[randomRoleIndex]);
                            break;
                        // Fixed targeting picks the candidate whose ConfigId equals the target
                        // data's TargetId. If none matches, no target is added.
                        case ETargetSelect.Fixed:
                            BattleRole role = _sceneUsageTargetFilter.Find(o =>
                                {
                                    return o.Data.ConfigId == _curSelectElement.Data.CurValidTargetSelectData.TargetId;
                                });
                            if (role != null)
                            {
                                heroInfo.CurrentBehaviourData.Targets.Add(role);
                            }
                            break;
                    }
                }
                else
                {
                    // A skill with no valid target data defaults to targeting the caster.
                    heroInfo.CurrentBehaviourData.TargetSelectType = ETargetSelect.Self;
                    heroInfo.CurrentBehaviourData.Targets.Add(heroInfo);
                }
            
                // Copied before Close, because Close clears _sceneAddFilter.
                List<BattleRole> sceneRoles = new List<BattleRole>(_sceneAddFilter);
                Close();
                if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
                {
                    PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
                }

                // The behaviour's scene roles are replaced only when there are some, so an empty
                // copy leaves its current list. The behaviour is awaited and then cleared.
                if (sceneRoles.Count > 0)
                {
                    heroInfo.CurrentBehaviourData.SceneAddFilter.Clear();
                    heroInfo.CurrentBehaviourData.SceneAddFilter.AddRange(sceneRoles);
                }
                await heroInfo.CurrentBehaviourData.Run();
                await heroInfo.CurrentBehaviourData.Clear();
            }
        }
    }

    /// <summary>
    /// Shows the frame on the given entry only. Passing null clears all frames. A non-null entry
    /// also hides the confirm frame, so only one highlight shows at a time.
    /// </summary>
    public void ActiveElementFrame(UIMagicInfoButtonElement element)
    {
        if (element != null)
        {
            ActiveConfirmFrame(false);
        }
        for (int i = 0; i < _buttonElements.Count; i++)
        {
            _buttonElements[i].ActiveFrame(_buttonElements[i] == element);
        }
    }

    /// <summary>
    /// Moves the highlight from the list to the confirm button.
    /// </summary>
    public void OnConfirmSelect()
    {
        ActiveConfirmFrame(true);
        ActiveElementFrame(null);
    }

    public void ActiveConfirmFrame(bool active)
    {
        Image_ConfirmFrame.gameObject.SetActive(active);
    }

    /// <summary>
    /// On a language change, redraws the selected skill's card and the role text, neither of which
    /// is awaited.
    /// </summary>
    private void _UpdateMagicInfoShowOnLanguageChange()
    {
        if (_curSelectElement != null)
        {
            _UpdateMagicInfoShow(_curSelectElement.Data, _curSelectElement.Locked);
        }

        _UpdateRoleInfo();
    }

    /// <summary>
    /// Toggles the module menu, using the same guard as the menu button's visibility. It opens the
    /// menu for the scene hero with the magic page type, not for Role.
    /// </summary>
    public void OpenMenuPanel()
    {
        if (!PrefabSingleton<UIRoot>.Instance.CanKeyOpenPanel || 
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            return;
        }
        if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance.Close();
        }
        else
        {
            PrefabSingleton<UIModuleMenuPanel>.Instance
                .Open(BattleHelper.SceneHeroInfo, UIModuleMenuPanel.EInfoPanelType.Magic);
        }
    }

    /// <summary>
    /// The role block appears only in module explore with switching enabled. The arrows appear only
    /// when at least two team members have unlock records.
    /// </summary>
    private async Task _UpdateRoleSwitchShow()
    {
        if (BattleHelper.IsInModuleExplore && _enableRoleSwitch)
        {
            Trans_RoleInfo.gameObject.SetActive(true);
            List<BattleRole> roles = BattleHelper.GetHeroTeamRoleList()
                .Where(o => o.Data != null && o.Data.MagicUnlockRecord != null 
                                           && o.Data.MagicUnlockRecord.Count > 0).ToList();
            if (roles.Count > 1)
            {
                Trans_SwitchRole.gameObject.SetActive(true);
            }
            else
            {
                Trans_SwitchRole.gameObject.SetActive(false);
            }
            await _UpdateRoleInfo();
        }
        else
        {
            Trans_RoleInfo.gameObject.SetActive(false);
            Trans_SwitchRole.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Writes name, description and profession, using an empty string when there is no profession.
    /// It then loads the head icon and shows the default icon when no sprite comes back.
    /// </summary>
    private async Task _UpdateRoleInfo()
    {
        if (Role != null && Role.Data != null)
        {
            Text_Role_Name.text = Role.Data.Name;
            Text_Role_Des.text = Role.Data.Des;
            if (Role.Data.ProfessionName != null)
            {
                Text_Role_Career.text = Role.Data.ProfessionName.GetValue();
            }
            else
            {
                Text_Role_Career.text = "";
            }
        }

        Sprite avatar = null;
        if (Role != null && Role.Data != null && Role.Data.HeadIcon != null)
        {
            await ResourceLibraryHelper.GetResLoad(Role.Data.HeadIcon, o =>
            {
                avatar = o;
            });
        }
        Image_Icon.gameObject.SetActive(avatar != null);
        Image_Icon_Default.gameObject.SetActive(avatar == null);
        if (avatar != null)
        {
            Image_Icon.sprite = avatar;
            Image_Icon.SetNativeSize();
            // The loaded avatar is shown at native size and moved by the model's offset for that
            // icon key, or placed at zero when no offset data exists.
            HeadIconData iconData = Role.Model.GetHeadIconData(Role.Data.HeadIcon.Key);
            if (iconData != null)
            {
                Image_Icon.rectTransform.anchoredPosition = iconData.Offset;
            }
            else
            {
                Image_Icon.rectTransform.anchoredPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Steps to the next team member that has unlock records, wrapping around. Example: with three
    /// members at index 2, it goes to index 0. If Role is not among them, nothing happens.
    /// </summary>
    public void OnClickSwitchToNextRoleButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        List<BattleRole> roles = BattleHelper.GetHeroTeamRoleList()
            .Where(o => o.Data != null && o.Data.MagicUnlockRecord != null
                                       && o.Data.MagicUnlockRecord.Count > 0).ToList();
        if (Role != null && roles.Count > 0)
        {
            int index = roles.IndexOf(Role);
            if (index >= 0)
            {
                BattleRole nextRole = null;
                if (index == roles.Count - 1)
                {
                    nextRole = roles[0];
                }
                else
                {
                    nextRole = roles[index + 1];
                }

                if (nextRole != null)
                {
                    // The redraw reuses Open's pattern: frames cleared, role text and attributes
                    // redrawn, then Effect is stored so that requesting None always rebuilds the
                    // list for the new role.
                    ActiveElementFrame(null);
                    Role = nextRole;
                    _UpdateRoleInfo();
                    _UpdateRoleAttrShow(Role);
                    _curMagicShowType = MOD.EMagicType.Effect;
                    _OnClickMagicFilterButton(MOD.EMagicType.None);
                }
            }
        }
    }

    /// <summary>
    /// Mirror of the next-role handler. It steps backward, and from index 0 it goes to the last
    /// member.
    /// </summary>
    public void OnClickSwitchToPreviousRoleButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        List<BattleRole> roles = BattleHelper.GetHeroTeamRoleList()
            .Where(o => o.Data != null && o.Data.MagicUnlockRecord != null 
                                       && o.Data.MagicUnlockRecord.Count > 0).ToList();
        if (Role != null && roles.Count > 0)
        {
            int index = roles.IndexOf(Role);
            if (index >= 0)
            {
                BattleRole nextRole = null;
                if (index == 0)
                {
                    nextRole = roles[roles.Count - 1];
                }
                else
                {
                    nextRole = roles[index - 1];
                }

                if (nextRole != null)
                {
                    ActiveElementFrame(null);
                    Role = nextRole;
                    _UpdateRoleInfo();
                    _UpdateRoleAttrShow(Role);
                    _curMagicShowType = MOD.EMagicType.Effect;
                    _OnClickMagicFilterButton(MOD.EMagicType.None);
                }
            }
        }
    }
}
