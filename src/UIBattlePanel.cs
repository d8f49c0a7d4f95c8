/*
 * Drives the battle-screen UI for the active hero role, which is re-read from
 * BattleHelper.BattleHeroInfo on each access. It holds the panel's selection state, the UI
 * references and pools it draws with, and read-only properties that locate the hero in the current
 * round's control-role list and look for other roles before or after it. Initialize wires every
 * button, game event, keyboard key and language callback to handlers in this class, then builds
 * the element lists. Uninitialize removes those same handlers and clears the lists, so the two
 * must stay in step whenever a registration is added or removed.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Game;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[ResourceConfig("UI/Prefabs/UIBattlePanel/UIBattlePanel", false)]
public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// Read through BattleHelper on every access rather than cached, so each check below sees
    /// whatever role is current at that moment; the neighbour-scan properties compare list entries
    /// to it with ==.
    /// </summary>
    private BattleRole _heroRole => BattleHelper.BattleHeroInfo;
    public bool IsOpen;
    public bool IsChangeTeamPos = false;
    /// <summary>
    /// Starts at None until other code sets a display mode; it is public so other code can read or
    /// change it.
    /// </summary>
    public EShowType ShowType = UIBattlePanel.EShowType.None;
    private BattleRole _curRole = null;
    /// <summary>
    /// These three lists stay null until _InitPanel creates them, so nothing may add to them before
    /// Initialize has run.
    /// </summary>
    private List<BattleSkillSelectElement> _skillSelectElement;
    private List<BattleLogElement> _logElements;
    private List<Transform> _messageElements;

    /// <summary>
    /// Exposed read-only through CurActionType, so outside code can see the chosen action type but
    /// cannot change it.
    /// </summary>
    private EBattleActionType _curActionType = EBattleActionType.None;
    private ETargetSelect _curTargetSelectType = ETargetSelect.None;
    private bool _showUnselectableSkills = false;
    private bool _selectItem;
    private MOD_Dynamic_Item _curSelectItem;
    private int _curItemIndex;
    private bool _normalThrowItem;
    private bool _weaponThrowItem;
    /// <summary>
    /// Public and separate from the private _isUsingItem declared further down; writing one leaves
    /// the other unchanged.
    /// </summary>
    public bool IsUsingItem;
    private bool _showBattleLog;
    private BattleRole _curClickChangePosRole = null;
    private BattleRole _curSelectChangePosRole = null;
    public bool IsInNovelState = false;
    private bool _isSkillCheckDetailShow = false;
    private bool _skillNeedDiceCheck = false;
    private const float MAX_CHECK_DETAIL_SWITCH_BUTTON_HEIGHT = 240;
    public int BattleEnhanceConfigId = 0;
    public bool IsBattleEnhanceAdvanceEffect = true;
    EBattleActionType _selectActionType;
    BattleSkillSelectElement _selectSkillElement;
    HUDElement _selectHUDElement;

    //------------------------拆分变量------------------------
    //movePart1
    bool _checkRoleInfoState = false;//查看人物信息状态，用于点击到界面按钮后不能切换
    bool _isSwitchingLuckAtk = false;//是否正在切换幸运/否则性攻击
   
    //movePart2
    bool _isSkillElementClicking = false;//点击技能标记，防止点击过快，导致选中的技能错误
    /// <summary>
    /// Kept apart from _selectSkillElement above; the two fields are never tied together in this
    /// code, so each holds its own value.
    /// </summary>
    BattleSkillSelectElement _curSelectSkillElement;
    bool _isUsingItem = false;

    /// <summary>
    /// True when some role earlier in the current round's control list than the hero can still be
    /// controlled, meaning it is neither unable to act nor grabbed.
    /// </summary>
    private bool _havePreviousControlRole
    {
        get
        {
            if (BattleHelper.FightContent.CurRoundControlRoleList.Count > 0)
            {
                for (int curRoleIndex = 0; curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count; curRoleIndex++)
                {
                    // The index > 0 test skips a hero standing first in the list, because no
                    // earlier role exists to step back to.
                    if (BattleHelper.FightContent.CurRoundControlRoleList[curRoleIndex] == _heroRole && curRoleIndex > 0)
                    {
                        // Walks backwards from the nearest predecessor and returns on the first
                        // eligible role; e.g. list [A, B, Hero] with B grabbed and A free reaches
                        // A at index 0 and returns true.
                        for (int previousRole = (curRoleIndex - 1); previousRole >= 0; previousRole--)
                        {
                            var tempRole = BattleHelper.FightContent.CurRoundControlRoleList[previousRole];
                            if (!tempRole.IsUnableAct && !tempRole.IsGrabbed)
                            {
                                //有前一个角色可控制
                                return true;
                            }
                        }
                    }
                }
            }
            // Reached when the list is empty, the hero is missing or first, or every role before
            // it is unable to act or grabbed.
            return false;
        }
    }
    /// <summary>
    /// Like _havePreviousControlRole, but the earlier role must also still lack a finished action
    /// choice; an earlier role that is free but already decided does not count.
    /// </summary>
    private bool _havePreviousActionNotFinishRole
    {
        get
        {
            if (BattleHelper.FightContent.CurRoundControlRoleList.Count > 0)
            {
                for (int curRoleIndex = 0; curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count; curRoleIndex++)
                {
                    //找到当前角色，且自己前面还有角色
                    if (BattleHelper.FightContent.CurRoundControlRoleList[curRoleIndex] == _heroRole && curRoleIndex > 0)
                    {
                        for (int previousRole = (curRoleIndex - 1); previousRole >= 0; previousRole--)
                        {
                            var tempRole = BattleHelper.FightContent.CurRoundControlRoleList[previousRole];
                            if (!tempRole.IsUnableAct && !tempRole.IsGrabbed && tempRole.IsActionSelectionFinish == false)
                            {
                                //有前一个角色可控制且未选择行动
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Forward counterpart of _havePreviousControlRole: true when a role after the hero in the
    /// control list is neither unable to act nor grabbed.
    /// </summary>
    private bool _haveNextControlRole
    {
        get
        {
            if (BattleHelper.FightContent.CurRoundControlRoleList.Count > 0)
            {
                for (int curRoleIndex = 0; curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count; curRoleIndex++)
                {
                    //找到当前角色，且自己后面还有角色
                    if (BattleHelper.FightContent.CurRoundControlRoleList[curRoleIndex] == _heroRole
                        && curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count - 1)
                    {
                        // Scans forward from the nearest successor and stops at the first eligible
                        // one; e.g. [Hero, C, D] with C unable to act and D free returns true on
                        // D.
                        for (int nextRole = (curRoleIndex + 1); nextRole < BattleHelper.FightContent.CurRoundControlRoleList.Count; nextRole++)
                        {
                            var tempRole = BattleHelper.FightContent.CurRoundControlRoleList[nextRole];
                            if (!tempRole.IsUnableAct && !tempRole.IsGrabbed)
                            {
                                //有下一个角色可控制
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Forward scan that also requires the later role to still lack a finished action choice.
    /// </summary>
    private bool _haveNextActionNotFinishRole
    {
        get
        {
            if (BattleHelper.FightContent.CurRoundControlRoleList.Count > 0)
            {
                for (int curRoleIndex = 0; curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count; curRoleIndex++)
                {
                    //找到当前角色，且自己后面还有角色
                    if (BattleHelper.FightContent.CurRoundControlRoleList[curRoleIndex] == _heroRole
                        && curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count - 1)
                    {
                        for (int nextRole = (curRoleIndex + 1); nextRole < BattleHelper.FightContent.CurRoundControlRoleList.Count; nextRole++)
                        {
                            var tempRole = BattleHelper.FightContent.CurRoundControlRoleList[nextRole];
                            // A role that is free but already finished is skipped here and the
                            // scan moves on, so only a later role still waiting for input makes
                            // this true.
                            if (!tempRole.IsUnableAct && !tempRole.IsGrabbed && tempRole.IsActionSelectionFinish == false)
                            {
                                //有下一个角色可控制且没有选择
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Same forward scan with the opposite filter: true only if some later controllable role has
    /// already finished choosing its action.
    /// </summary>
    private bool _haveNextActionFinishRole
    {
        get
        {
            if (BattleHelper.FightContent.CurRoundControlRoleList.Count > 0)
            {
                for (int curRoleIndex = 0; curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count; curRoleIndex++)
                {
                    //找到当前角色，且自己后面还有角色
                    if (BattleHelper.FightContent.CurRoundControlRoleList[curRoleIndex] == _heroRole
                        && curRoleIndex < BattleHelper.FightContent.CurRoundControlRoleList.Count - 1)
                    {
                        for (int nextRole = (curRoleIndex + 1); nextRole < BattleHelper.FightContent.CurRoundControlRoleList.Count; nextRole++)
                        {
                            var tempRole = BattleHelper.FightContent.CurRoundControlRoleList[nextRole];
                            if (!tempRole.IsUnableAct && !tempRole.IsGrabbed && tempRole.IsActionSelectionFinish)
                            {
                                //有下一个角色可控制且选择过
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
    }
    /// <summary>
    /// Escape is offered only when the battle's CreateInfo both exists and allows escape, and the
    /// hero owns the escape skill.
    /// </summary>
    private bool _canUseEscapeSkill
    {
        get
        {
            // A null CreateInfo counts as no escape, so battles created without that info never
            // allow it.
            bool canEscape = BattleHelper.FightContent.CreateInfo != null && BattleHelper.FightContent.CreateInfo.CanEscape;
            // Each link is null-checked in order, so a missing hero, hero data or skill list
            // yields false without throwing; monster skills sharing the escape id are ignored.
            bool hasEscapeSkill = _heroRole != null
                && _heroRole.Data != null
                && _heroRole.Data.BattleSkills != null
                && _heroRole.Data.BattleSkills.Find(o => !o.IsMonsterSkill && o.Id == GameConstants.ESCAPE_SKILL_ID) != null;
            return canEscape && hasEscapeSkill;
        }
    }

    /// <summary>
    /// These pools and the UI references below are public and never assigned in Initialize, so they
    /// must already be set when it runs.
    /// </summary>
    public FastPrefabPool Pool_ItemSelectElement;
    public FastPrefabPool Pool_BattleSkillSelectElement;
    public FastPrefabPool Pool_BattleLogElement;
    public FastPrefabPool Pool_BattleLogMessageElement;
    public FastPrefabPool Pool_BattleRandomEventElement;
    public FastPrefabPool Pool_CheckDetailElement;
    public FastPrefabPool Pool_CheckLineElement;
    public FastPrefabPool Pool_BattleEnhanceSelectElement;

    /// <summary>
    /// Initialize calls onClick directly on the button fields in this block, so an unset button
    /// here makes Initialize fail partway through its wiring.
    /// </summary>
    public Animator Anim_Content = null;
    public Transform Trans_Content = null;
    public Transform Trans_HudContent = null;
    public Transform Trans_Title = null;
    public Text Text_ActionTitle = null;
    public Text Text_AdditionalTitleText = null;
    public Button Button_ContinueLog = null;
    public Button Button_CloseSwitchSelect = null;
    public Transform Trans_SkillSelect = null;
    public Transform Trans_SkillSelectRoot = null;
    public Transform Trans_ItemSelectInfo = null;
    public Text Text_ItemSkillName = null;
    public Text Text_ItemSkillTip = null;
    public Transform Trans_SelectAction = null;
    public Transform Trans_SkillButtonRoot = null;
    public Button Button_Attack = null;
    public Image Image_AttackBtn = null;
    public Image Image_AttackTip = null;
    public Transform Trans_AttackBtnName = null;
    public Button Button_Skill = null;
    public Image Image_SkillBtn = null;
    public Image Image_SkillTip = null;
    public Transform Trans_SkillBtnName = null;
    public Button Button_Magic = null;
    public Image Image_MagicBtn = null;
    public Image Image_MagicTip = null;
    public Transform Trans_MagicBtnName = null;
    public Button Button_Escape = null;
    public Image Image_EscapeBtn = null;
    public Transform Trans_EscapeBtnName = null;
    public Transform Trans_EscapeBtn_Disable = null;
    public Button Button_UseLastSkill = null;
    public Transform Trans_BottomButtonRoot = null;
    public Button Button_ReorganizeEquip = null;
    public Transform Trans_ReorganizeEquipName = null;
    public Button Button_ReorganizeItem = null;
    public Transform Trans_DisableReorganizeItem = null;
    public Text Text_ReorganizeItemCount = null;
    public Transform Trans_ReorganizeItemName = null;
    public Button Button_ChangeTeamPos = null;
    public Transform Trans_DisableChangeTeamPos = null;
    public Text Text_ChangeTeamPosCount = null;
    public Transform Trans_ChangeTeamPosName = null;
    public Button Button_BattleLog = null;
    public Transform Trans_SpaceImage = null;
    public Transform Trans_BattleLogName = null;
    public Transform Trans_NextPhase = null;
    public Button Button_NextPhase = null;
    public Image Image_NextFrame = null;
    public Text Text_NextPhase = null;
    public Text Text_RandomSelectTip = null;
    public Transform Trans_TargetSelectButtons = null;
    public Transform Trans_TargetSelectButton = null;
    public Transform Trans_SwitchToRoleInfoState = null;
    public Transform Trans_ShowRoleInfoButton = null;
    public Transform Trans_ConfirmChangeRolePosButton = null;
    public Transform Trans_SwitchToLeftAndRightPosButton = null;
    public Transform Trans_SavePositionChangeButton = null;
    public Transform Trans_SelectSkillInfo = null;
    public Transform Trans_SelectSkillTitle = null;
    public Text Text_SelectSkillName = null;
    public ScrollRect ScrollView_SkillInfo = null;
    public Transform Trans_CheckDetailContent = null;
    public Transform Trans_CheckDetailInfoRoot = null;
    public Transform Trans_CheckNameAndValueRoot = null;
    public Text Text_CheckName = null;
    public Transform Trans_CheckValueRoot = null;
    public Text Text_CheckValue_BG = null;
    public Text Text_CheckValue = null;
    public Transform Trans_FinalSuccessRateRoot = null;
    public Text Text_SuccessRateValue = null;
    public Transform Trans_TokenInfo = null;
    public Text Text_TokenInfo = null;
    public Text Text_TokenValue_Base = null;
    public Text Text_TokenValue = null;
    public Text Text_SelectSkillInfo = null;
    public Button Button_SwitchSelectSkillShow_Left = null;
    public Button Button_SwitchSelectSkillShow_Right = null;
    public Button Button_Back = null;
    public Transform Trans_BattleMessage = null;
    public ScrollRect ScrollView_BattleMessage = null;
    public RectTransform Rect_Vertical = null;
    public Image Image_Continue = null;
    public Transform Trans_BattleMessageScrollUp = null;
    public Transform Trans_BattleMessageScrollDown = null;
    public Transform Trans_BattleLog = null;
    public Button Button_BattleLogPage = null;
    public Text Text_BattleLogPage = null;
    public Button Button_BattleTipPage = null;
    public Text Text_BattleTipPage = null;
    public Transform Trans_BattleLogScroll = null;
    public Transform Trans_EmptyBattleLog = null;
    public Text Text_EmptyText = null;
    public Transform Trans_BattleLogScrollUp = null;
    public Transform Trans_BattleLogScrollDown = null;
    public Transform Trans_RandomEvent = null;
    public Transform Trans_RandomEventElementRoot = null;
    public Transform Trans_Mask = null;
    public Transform Trans_BattleEnhance = null;
    public Text Text_BattleEnhanceTitle = null;
    public Transform Trans_BattleEnhanceSelectElementRoot = null;
    public Transform Trans_BattleEnhanceButton = null;
    public Button Button_BattleEnhanceLeft = null;
    public Text Text_BattleEnhanceLeft = null;
    public Button Button_BattleEnhanceRight = null;
    public Text Text_BattleEnhanceRight = null;
    public Animator Anim_RoundSwitch = null;
    public Text Text_RoundTip = null;

    /// <summary>
    /// Reads activeSelf, the object's own active flag, so it reports true even if a parent of the
    /// enhance-select root is hidden.
    /// </summary>
    public bool IsInBattleEnhanceSelect
    {
        get { return Trans_BattleEnhance.gameObject.activeSelf; }
    }
    public EBattleActionType CurActionType
    {
        get { return _curActionType; }
    }
    /// <summary>
    /// True only while the hero's current behaviour data exists and reports IsRunning; the click
    /// handlers wired in Initialize test this first and ignore input during a running action.
    /// </summary>
    public bool IsBattleActionRunning
    {
        get
        {
            if (_heroRole != null
                && _heroRole.CurrentBehaviourData != null
                && _heroRole.CurrentBehaviourData.IsRunning)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Each button's old runtime listeners are removed before the new one is added, so running
    /// Initialize again does not stack handlers that would fire twice per click.
    /// </summary>
    protected override void Initialize()
    {
        Button_BattleLog.onClick.RemoveAllListeners();
        Button_BattleLog.onClick.AddListener(() => { OnBattleLogButtonClicked(); });

        Button_CloseSwitchSelect.onClick.RemoveAllListeners();
        // This button only plays the normal button sound here; nothing else is attached in this
        // method.
        Button_CloseSwitchSelect.onClick.AddListener(() => { PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton); });

        Button_ReorganizeEquip.onClick.RemoveAllListeners();
        // The order is fixed: skip while an action is running, call ActiveSwitchToRole(false),
        // then open the equipment change handler. Item use, team position and last-skill below
        // follow the same order.
        Button_ReorganizeEquip.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }
            ActiveSwitchToRole(false);
            OnChangeEquipButtonClicked();
        });

        Button_ReorganizeItem.onClick.RemoveAllListeners();
        Button_ReorganizeItem.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }
            ActiveSwitchToRole(false);
            OnUseItemButtonClicked();
        });

        Button_ChangeTeamPos.onClick.RemoveAllListeners();
        Button_ChangeTeamPos.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }
            ActiveSwitchToRole(false);
            OnChangeTeammatePostionButtonClicked();
        });

        Button_ContinueLog.onClick.RemoveAllListeners();
        // Unlike the action buttons, continuing the log is not blocked by IsBattleActionRunning,
        // so it stays clickable while an action plays out.
        Button_ContinueLog.onClick.AddListener(() =>
        {
            _OnClickContinueLogButton();
        });

        Button_Attack.onClick.RemoveAllListeners();
        // Attack, Skill, Magic and Escape share one path: a running-action guard, the normal click
        // sound, then _OnClickActionTypeButton with the matching action type.
        Button_Attack.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }

            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickActionTypeButton(EBattleActionType.Attack);
        });

        Button_Skill.onClick.RemoveAllListeners();
        Button_Skill.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }

            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickActionTypeButton(EBattleActionType.Skill);
        });

        Button_Magic.onClick.RemoveAllListeners();
        Button_Magic.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }

            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickActionTypeButton(EBattleActionType.Magic);
        });

        Button_Escape.onClick.RemoveAllListeners();
        Button_Escape.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }

            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            _OnClickActionTypeButton(EBattleActionType.Escape);
        });

        Button_UseLastSkill.onClick.RemoveAllListeners();
        // Skipped while an action runs; otherwise it calls ActiveSwitchToRole(false) before
        // repeating the previous skill.
        Button_UseLastSkill.onClick.AddListener(() =>
        {
            if (IsBattleActionRunning)
            {
                return;
            }

            ActiveSwitchToRole(false);
            OnUseLastSkillButtonClicked();
        });

        Button_BattleLogPage.onClick.RemoveAllListeners();
        // The two log page tabs have no running-action guard, so the log can be browsed at any
        // time.
        Button_BattleLogPage.onClick.AddListener(() =>
        {
            OnSwitchToBattleLogPage();
        });

        Button_BattleTipPage.onClick.RemoveAllListeners();
        Button_BattleTipPage.onClick.AddListener(() =>
        {
            OnSwitchToBattleTipPage();
        });

        Button_SwitchSelectSkillShow_Left.onClick.RemoveAllListeners();
        // Both the left and right switch buttons call the same handler, so they do the same thing
        // whichever is clicked.
        Button_SwitchSelectSkillShow_Left.onClick.AddListener(OnClickSwitchSelectSkillShowButton);

        Button_SwitchSelectSkillShow_Right.onClick.RemoveAllListeners();
        Button_SwitchSelectSkillShow_Right.onClick.AddListener(OnClickSwitchSelectSkillShowButton);

        // Role attribute, weapon and buff changes each get their own refresh handler.
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.AttrChange, UpdatePanelOnAttrChange);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.WeaponChange, UpdatePanelOnWeaponChange);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Role>(EGameEvent_Role.BuffChange, UpdatePanelOnBuffChange);

        // All six panel-open events share one handler, and the six matching close events below
        // share another, so a new sub-panel needs both its open and close event added here and
        // removed in Uninitialize.
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemManagementPanelOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemUsagePanelOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.MagicInfoPanelOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.BattleLogOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ChangePosOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.CharacterDetailPanelOpen, UpdatePanelOnPanelOpen);

        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemManagementPanelClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemUsagePanelClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.MagicInfoPanelClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.BattleLogClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ChangePosClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.CharacterDetailPanelClose, UpdatePanelOnPanelClose);

        // Jump, exit, save-point and menu keys are bound to battle handlers; Uninitialize removes
        // the same four pairs.
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, OnSpaceKeyDonwInBattle);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleExitKeyCode, OnEscapeKeyDownInBattle);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleSavePointKeyCode, OnPauseKeyDownInBattle);
        MonoSingleton<KeyboardEventManager>.Instance.RegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleMenuKeyCode, OnMenuKeyDownInBattle);
        // The language callbacks are registered only if the settings panel already exists when
        // this runs.
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_FreshBattleLogPanelOnLocalizationChanged);
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_FreshBattleLogMessageOnLocalizationChanged);
            PrefabSingleton<UIGameSetPanel>.Instance.RegisterGameLanguageEven(_FreshSkillInfoDescriptionOnLocalizationChanged);
        }

        // _InitPanel runs last, after all handlers are attached, and creates the element lists.
        _InitBattleMessageScrollViewEvent();
        _InitPanel();
    }

    /// <summary>
    /// Removes the same handlers Initialize added, so each pair must stay matched; a listener added
    /// above and not removed here would stay attached after the panel is torn down.
    /// </summary>
    protected override void Uninitialize()
    {
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.AttrChange, UpdatePanelOnAttrChange);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.WeaponChange, UpdatePanelOnWeaponChange);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Role>(EGameEvent_Role.BuffChange, UpdatePanelOnBuffChange);

        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemManagementPanelOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemUsagePanelOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.MagicInfoPanelOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.BattleLogOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ChangePosOpen, UpdatePanelOnPanelOpen);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.CharacterDetailPanelOpen, UpdatePanelOnPanelOpen);

        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemManagementPanelClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ItemUsagePanelClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.MagicInfoPanelClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.BattleLogClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.ChangePosClose, UpdatePanelOnPanelClose);
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_BattlePanelUIChange>(EGameEvent_BattlePanelUIChange.CharacterDetailPanelClose, UpdatePanelOnPanelClose);

        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.JumpKeyCode, OnSpaceKeyDonwInBattle);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleExitKeyCode, OnEscapeKeyDownInBattle);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleSavePointKeyCode, OnPauseKeyDownInBattle);
        MonoSingleton<KeyboardEventManager>.Instance.UnRegisterKeyDownEvent(MonoSingleton<KeyboardEventManager>.Instance.HandleMenuKeyCode, OnMenuKeyDownInBattle);
        // Guarded the same way as in Initialize, so unregistering is skipped if the settings panel
        // is gone.
        if (PrefabSingleton<UIGameSetPanel>.HasInstance)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_FreshBattleLogPanelOnLocalizationChanged);
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_FreshBattleLogMessageOnLocalizationChanged);
            PrefabSingleton<UIGameSetPanel>.Instance.UnRegisterGameLanguageEven(_FreshSkillInfoDescriptionOnLocalizationChanged);
        }

        // The scroll view events are detached first, then the random event elements, then
        // _ClearPanel empties the lists and state.
        _ClearBattleMessageScrollViewEvent();
        _ClearBattleRandomEventElements();
        _ClearPanel();
    }

    /// <summary>
    /// Builds the random event and enhance-select elements, then creates the lists that _ClearPanel
    /// later empties.
    /// </summary>
    void _InitPanel()
    {
        _InitBattleRandomEventElement();
        _InitBattleEnhanceSelectElements();
        _skillSelectElement = new List<BattleSkillSelectElement>();
        _logElements = new List<BattleLogElement>();
        _messageElements = new List<Transform>();
        // _allNeedSelectRole is created here; _ClearPanel calls Clear on it without a null check,
        // so _ClearPanel depends on this having run first.
        _allNeedSelectRole = new List<BattleRole>();
    }

    /// <summary>
    /// Releases the skill, log, message, check-detail and enhance-select elements, then drops the
    /// current role reference.
    /// </summary>
    void _ClearPanel()
    {
        _ClearBattleSkillSelectElement();
        ClearLogElements();
        ClearMessageElements();
        _ClearCheckDetailElements();
        _ClearBattleEnhanceSelectElements();
        _curRole = null;
        // Clearing rather than nulling keeps the list usable if the panel is initialised again.
        _allNeedSelectRole.Clear();
    }
}
