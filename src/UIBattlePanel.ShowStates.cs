/*
 * Runs the battle panel's display-state machine. SwitchToShow sets ShowType to ActionShow,
 * ActionSelect, TargetSelect or ActionPerform, moves the room camera, shows or hides the back
 * button, title, role HUDs and target widgets, then runs that state's UI routine. The Escape key
 * and the back button each step back one level per press: first an open item, item-management or
 * magic sub-panel closes, then TargetSelect goes back to ActionSelect or ActionShow, and in
 * ActionShow control moves back to an earlier role. Role HUDs taken from
 * BattleHelper.FightContent's current-wave enemies and allies are reparented under
 * Trans_HudContent while targets are picked, and go back under UIRoot's child element when hidden
 * or closed. Open resets per-battle flags and may show the battle-enhance picker before the main
 * content. Skill icons and action-order numbers are rebuilt from FightContent.SequenceList.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Game;
using Game.SkillData;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    #region 战场飘字

    /// <summary>
    /// Fills a fresh list with pooled event elements and resets each one before use. The list
    /// replaces whatever list was there before, and _ClearBattleRandomEventElements is what gives
    /// these elements back to the pool.
    /// </summary>
    private void _InitBattleRandomEventElement()
    {
        _battleRandomEventElements = new List<UIBattleRandomEventElement>();
        // The element count is fixed at three, and all three are allocated at once with a null
        // parent.
        for (int i = 0; i < 3; i++)
        {
            UIBattleRandomEventElement battleRandomEventElement = Pool_BattleRandomEventElement.Alloc<UIBattleRandomEventElement>(null);
            battleRandomEventElement.Reset();
            _battleRandomEventElements.Add(battleRandomEventElement);
        }
    }

    /// <summary>
    /// Resets each element before recycling its transform, then empties the list. When the list was
    /// never created this does nothing, so it is harmless to call before initialisation.
    /// </summary>
    private void _ClearBattleRandomEventElements()
    {
        if(_battleRandomEventElements != null)
        {
            _battleRandomEventElements.ForEach(o =>
            {
                o.Reset();
                Pool_BattleRandomEventElement.Recycle(o.transform);
            });
            _battleRandomEventElements.Clear();
        }
    }

    #endregion


    #region 战斗界面按钮回调管理

    /// <summary>
    /// Esc键处理
    /// </summary>
    public void OnKeyDownEscape()
    {
        // Escape does nothing at all while the battle-enhance picker is active.
        if (Trans_BattleEnhance.gameObject.activeSelf) return;

        // Leaving role-info selection returns at once, so the same key press does not go on to close
        // whatever panel is checked next. Where the switch is refused (outside the action view or
        // while an item is used), the key goes on as before.
        if (_checkRoleInfoState)//选择角色状态
        {
            OnSwitchToRoleInfoSelectStateButtonClicked();
            if (!_checkRoleInfoState)
            {
                return;
            }
        }

        // The order of the checks below sets the priority: battle log, then message panel, then
        // sub-panels, then the per-ShowType steps. Each case that is handled uses up the key
        // press.
        if (Trans_BattleLog.gameObject.activeSelf)
        {
            HideBattleLog();
            return;
        }
        // Uses activeInHierarchy, so the message panel counts as open only when its parents are
        // active as well.
        if(Trans_BattleMessage.gameObject.activeInHierarchy)
        {
            HideBattleMessagePanel(false);
            return;
        }

        if (PrefabSingleton<UIItemUsagePanel>.Instance.IsOpen)//道具面板
        {
            PrefabSingleton<UIItemUsagePanel>.Instance.Close();
            // For a throw action, closing the item panel also drops the hero's pending behaviour
            // and goes back to ActionShow. For any other action only _selectItem is cleared and
            // the show type stays as it is.
            if(_curActionType == EBattleActionType.Throw)
            {
                _heroRole.CurrentBehaviourData.Clear();
                SwitchToShow(EShowType.ActionShow);
                return;
            }
            if(_selectItem)
            {
                _selectItem = false;
            }
        }
        else if(PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)//道具整理面板
        {
            PrefabSingleton<UIItemManagementPanel>.Instance.Close(false);
            // Clears all three item-choice flags, so a later Escape in TargetSelect will not take
            // the item or throw branch.
            if(_selectItem)
            {
                _selectItem = false;
            }
            if (_normalThrowItem)
            {
                _normalThrowItem = false;
            }
            if (_weaponThrowItem)
            {
                _weaponThrowItem = false;
            }
        }
        else if(PrefabSingleton<UIMagicInfoPanel>.Instance.IsOpen)//法术面板
        {
            PrefabSingleton<UIMagicInfoPanel>.Instance.Close();
            SwitchToShow(EShowType.ActionShow);

        }
        else if(IsChangeTeamPos)
        {
            _QuitChangeTeammatePositionState();
        }
        else if (ShowType == EShowType.ActionSelect)//技能选择界面
        {
            SwitchToShow(EShowType.ActionShow);
        }
        else if (ShowType == EShowType.TargetSelect)//目标选择界面
        {
            // TargetSelect first undoes picked targets one per press and leaves the view only when
            // none can be removed. For example, with two targets chosen, two presses remove them
            // and the third press leaves.
            if (CanRemoveLastSelectTarget())
            {
                RemoveLastSelectTarget();
            }
            else if(_selectItem)
            {
                SwitchToShow(EShowType.ActionShow);
                _ShowReorganizeItemPanel();
                _selectItem = false;
            }
            else if(_normalThrowItem || _weaponThrowItem)
            {
                // Throws differ from the item branch in that the hero's pending behaviour is
                // cleared before leaving. Both throw flags are reset together.
                _heroRole.CurrentBehaviourData.Clear();
                SwitchToShow(EShowType.ActionShow);
                _ShowReorganizeItemPanel();
                _normalThrowItem = false;
                _weaponThrowItem = false;
            }
            else if(_curActionType == EBattleActionType.Escape)
            {
                // Escape actions skip the skill menu: the pending behaviour is dropped and the
                // view goes straight back to ActionShow.
                _heroRole.CurrentBehaviourData.Clear();
                SwitchToShow(EShowType.ActionShow);
            }
            else
            {
                // Any other action returns to the skill menu for the same _curActionType, which
                // ActionShow would have reset to None.
                SwitchToShow(EShowType.ActionSelect);
                _ShowSkillSelectMenu(_curActionType);
            }
        }
        else if (ShowType == EShowType.ActionShow)//行动面板
        {
            // In ActionShow, a role ahead whose action has already finished takes priority.
            // Otherwise, when there is an earlier controllable role, FightContent moves control
            // back to it, the selection is cleared, and icons and order are rebuilt before
            // ActionShow is redrawn.
            if (_haveNextActionFinishRole)
            {
                _BackToLastActionFinishRole();
            }
            else if (_havePreviousControlRole)
            {
                BattleHelper.FightContent.UpdatePreviousControlRole();
                ClearActionBehaviorSelect();
                UpdateSkillIconAndActionOrder();
                SwitchToShow(EShowType.ActionShow);
            }
        }
    }

    /// <summary>
    /// 空格键处理
    /// </summary>
    public async Task OnSpaceKeyDonwInBattle(KeyCode key)
    {
        // Space toggles playback pause only while the action is performing in ResultStage and no
        // novel sequence is active. Pausing shows the message panel and resuming hides it, so the
        // panel mirrors the pause flag.
        if (ShowType == EShowType.ActionPerform && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage && !IsInNovelState)
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            if (BattleHelper.FightContent.BattlePerformPause)
            {
                BattleHelper.FightContent.BattlePerformPause = false;
                HideBattleMessagePanel(false);
            }
            else
            {
                BattleHelper.FightContent.BattlePerformPause = true;
                ShowBattleMessagePanel();
            }
        }
    }

    /// <summary>
    /// ESC键按下
    /// </summary>
    public async Task OnEscapeKeyDownInBattle(KeyCode key)
    {
        // Escape from the battle key handler goes through the same path as OnKeyDownEscape.
        OnKeyDownEscape();
    }

    /// <summary>
    /// 暂停按键处理
    /// </summary>
    public async Task OnPauseKeyDownInBattle(KeyCode key)
    {
        if (ShowType == EShowType.ActionPerform)
        {
            switch (BattleHelper.FightContent.CurrentPhase)
            {
                case EFightPhase.EnemyAttackStage:
                case EFightPhase.ActionStage:
                case EFightPhase.ResultStage:
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 菜单按键处理
    /// </summary>
    public async Task OnMenuKeyDownInBattle(KeyCode key)
    {
        if (ShowType != EShowType.ActionPerform)
        {
            switch (BattleHelper.FightContent.CurrentPhase)
            {
                case EFightPhase.UserActionStage:
                case EFightPhase.EnemyAttackStage:
                case EFightPhase.ActionStage:
                    break;
                default:
                    break;
            }
        }
    }

    #endregion

    #region 方法

    /// <summary>
    /// 打开战斗界面
    /// </summary>
    public async Task Open(bool enableBattleEnhance)
    {
        // Per-open state is reset before any UI changes, so the selection, log, novel and enhance
        // flags of an earlier battle do not carry over.
        IsOpen = true;
        _selectActionType = EBattleActionType.None;
        _isUsingItem = false;
        _showBattleLog = false;
        IsInNovelState = false;
        BattleEnhanceConfigId = 0;
        IsBattleEnhanceAdvanceEffect = false;

        // Closes the option panel and detailed tip panel, which could otherwise stay over the
        // battle view.
        Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
        PrefabSingleton<UIDetailedTipPanel>.Instance.Close();

        // Registers the panel with UIRoot; Close removes it again with RemoveClosePanel.
        PrefabSingleton<UIRoot>.Instance.AddOpenPanel(gameObject);

        // The main content stays hidden while the enhance picker is open. The picker shows only
        // while the world's enhance selection count is below BattleConfig's limit. For example,
        // with a limit of 3 and a count of 3, the main panel opens directly.
        if(enableBattleEnhance)
        {
            Trans_Content.gameObject.SetActive(false);
            if (Singleton<GameWorld>.Instance.BattleEnhanceSelectCount < BattleConfig.Instance.BattleEnhanceLimit)
            {
                Trans_BattleEnhance.gameObject.SetActive(true);
                await _ShowBattleEnhanceToSelectElements();
            }
            else
            {
                await _OpenBattlePanel();
            }
        }
        else
        {
            await _OpenBattlePanel();
        }      
    }

    /// <summary>
    /// 打开战斗主界面: the enhance picker closes and the battle content shows.
    /// </summary>
    private async Task _OpenBattlePanel()
    {
        // The common end point of both Open paths: the picker is hidden and the content shown.
        // There is no await inside, so it completes synchronously.
        Trans_BattleEnhance.gameObject.SetActive(false);
        Trans_Content.gameObject.SetActive(true);
    }

    /// <summary>
    /// 清除角色身上的Hud
    /// </summary>
    private void _ClearRoleHud()
    {
        // Puts every enemy and ally HUD back under UIRoot.Trans_ChildElement and turns off its
        // target-select highlight. Roles, models or HUDs that are null are skipped, and nothing
        // happens when FightContent is null.
        if (BattleHelper.FightContent != null)
        {
            //清理敌人身上的Hud
            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
            {
                BattleNpcRole npcRole = BattleHelper.FightContent.CurWaveEnemies[i];
                if (npcRole != null && npcRole.Model != null && npcRole.Model.Hud != null)
                {
                    npcRole.Model.Hud.transform.SetParent(PrefabSingleton<UIRoot>.Instance.Trans_ChildElement);
                    npcRole.Model.Hud.ActiveTargetSelectShow(false);
                }
            }

            //清理自方角色身上的Hud
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                BattleRole role = BattleHelper.FightContent.Allies[i];
                if (role != null && role.Model != null && role.Model.Hud != null)
                {
                    role.Model.Hud.transform.SetParent(PrefabSingleton<UIRoot>.Instance.Trans_ChildElement);
                    role.Model.Hud.ActiveTargetSelectShow(false);
                }
            }
        }
    }

    /// <summary>
    /// 关闭战斗界面
    /// </summary>
    public void Close()
    {
        // HUD button navigation is switched back on first. Then the content is hidden and the
        // panel unregistered from UIRoot before the panel and HUDs are cleared.
        ActiveHudNav(true);
        Trans_Content.gameObject.SetActive(false);

        PrefabSingleton<UIRoot>.Instance.RemoveClosePanel(gameObject);

        _ClearPanel();
        _ClearRoleHud();

        // Resets the unselectable-skills flag and closes any tip, item-management or settings
        // panel left open. IsOpen is cleared last.
        _showUnselectableSkills = false;
        if (PrefabSingleton<UIDetailedTipPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIDetailedTipPanel>.Instance.Close();
        }
        if(PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIItemManagementPanel>.Instance.Close();
        }
        if(PrefabSingleton<UIGameSetPanel>.Instance.IsOpen)
        {
            PrefabSingleton<UIGameSetPanel>.Instance.Close();
        }
        IsOpen = false;
    }

    /// <summary>
    /// 点击Next的处理逻辑
    /// </summary>
    public void OnNextClick()
    {
        // While the magic panel is open, Next does nothing, not even the button sound.
        if (PrefabSingleton<UIMagicInfoPanel>.Instance.IsOpen)
        {
            return;
        }
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // An open character-info panel takes the click; only when it is closed does the click
        // advance the phase.
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }
        else
        {
            _OnNextPhaseButtonClicked();
        }
    }

    /// <summary>
    /// 点击继续战斗记录
    /// </summary>
    void _OnClickContinueLogButton()
    {
        // The character-info panel is closed first; only when it is not open does the click hide
        // the continue image.
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }
        else if (Image_Continue.gameObject.activeSelf)
        {
            Image_Continue.gameObject.SetActive(false);
        }
    }

    

    /// <summary>
    /// 激活和关闭HUD显示（指示标、角色目标选择、角色目标选择黑色遮罩）
    /// </summary>
    /// <param name="active"></param>
    public void ActiveHudContent(bool active)
    {
        // Hiding sends the HUDs back to UIRoot. Showing clears the nav area's elements and
        // reparents every HUD under Trans_HudContent. Without a UINavArea component, showing only
        // activates the container and moves no HUD.
        UINavArea navArea = Trans_HudContent.GetComponent<UINavArea>();
        if (!active)
        {
            _ClearRoleHud();
        }
        else if (navArea != null)
        {
            navArea.ClearElements();
            if (BattleHelper.FightContent != null)
            {
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    BattleNpcRole npcRole = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (npcRole != null && npcRole.Model != null && npcRole.Model.Hud != null)
                    {
                        npcRole.Model.Hud.transform.SetParent(Trans_HudContent);
                    }
                }
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    BattleRole role = BattleHelper.FightContent.Allies[i];
                    if (role != null && role.Model != null && role.Model.Hud != null)
                    {
                        role.Model.Hud.transform.SetParent(Trans_HudContent);
                    }
                }
            }
        }
        // The container's active state follows the argument in every case.
        Trans_HudContent.gameObject.SetActive(active);
    }

    /// <summary>
    /// Turns navigation on or off for each enemy and ally HUD's link-select button through
    /// BattleHelper.EnableNavigation. Unlike ActiveHudContent, it does not reparent anything.
    /// </summary>
    public void ActiveHudNav(bool active)
    {
        if (BattleHelper.FightContent != null)
        {
            //关于敌人身上的Hud
            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
            {
                BattleNpcRole npcRole = BattleHelper.FightContent.CurWaveEnemies[i];
                if (npcRole != null && npcRole.Model != null && npcRole.Model.Hud != null)
                {
                    BattleHelper.EnableNavigation(npcRole.Model.Hud.Button_LinkSelect, active);
                }
            }

            //关于自方角色身上的Hud
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                BattleRole role = BattleHelper.FightContent.Allies[i];
                if (role != null && role.Model != null && role.Model.Hud != null)
                {
                    BattleHelper.EnableNavigation(role.Model.Hud.Button_LinkSelect, active);
                }
            }
        }
    }


    /// <summary>
    /// 切换显示状态
    /// </summary>
    /// <param name="type">模式</param>
    /// <returns></returns>
    public async Task SwitchToShow(EShowType type)
    {

        // ShowType is set first because the Escape handler branches on it. The back button appears
        // only in ActionSelect and TargetSelect, and the target widgets and next-phase root only
        // in TargetSelect.
        ShowType = type;
        Button_Back.gameObject.SetActive(type == EShowType.ActionSelect || type == EShowType.TargetSelect);
        _RegisterBackButtonCallBack(type);
        _UpdateTitleText(type);

        // Because of this, every switch away from TargetSelect sends the role HUDs back to UIRoot
        // through ActiveHudContent(false).
        ActiveHudContent(type == EShowType.TargetSelect);
        Trans_NextPhase.gameObject.SetActive(type == EShowType.TargetSelect);
        ActiveNextFrame(false);
        Trans_TargetSelectButtons.gameObject.SetActive(type == EShowType.TargetSelect);

        // Forgets the HUD element selected in the previous state.
        _selectHUDElement = null;

        //镜头切换
        if (BattleHelper.FightContent != null && BattleHelper.FightContent.Room != null && BattleHelper.FightContent.Room.RoomEntity != null)
        {
            BattleHelper.FightContent.Room.RoomEntity.SwitchCamera(type);
        }
        switch (type)
        {
            case EShowType.ActionShow:
                // ActionShow resets the current action type to None, clears target highlights and
                // the hero's luck-attack state, rebuilds the base UI, and hides the battle log.
                _curActionType = EBattleActionType.None;
                _ClearAllRoleTargetSelectShow();
                _heroRole?.InitLuckAtkState();
                await ShowBattleBaseUI();
                Trans_BattleLog.gameObject.SetActive(false);
                break;
            case EShowType.ActionSelect:
                _isSkillCheckDetailShow = false;
                // Entering ActionSelect waits for the hero's pending behaviour to be cleared, so a
                // skill or target picked earlier is dropped when coming back to the menu.
                ActiveSwitchToRole(false);
                _curTargetSelectType = ETargetSelect.None;
                if (_heroRole != null && _heroRole.CurrentBehaviourData != null)
                    await _heroRole.CurrentBehaviourData.Clear();
                _ClearAllRoleTargetSelectShow();
                await ShowBattleActionSelectUI();
                break;
            case EShowType.TargetSelect:
                // TargetSelect keeps the pending behaviour and its targets, so
                // RemoveLastSelectTarget can undo them one at a time.
                _isSkillCheckDetailShow = false;
                await ShowTargetSelectUI();
                break;
            case EShowType.ActionPerform:
                _ClearAllRoleTargetSelectShow();
                await ShowActionPerformUI();
                break;
        }
    }

    public void SetBackButtonLayer(int layer)
    {
    }

    void _RegisterBackButtonCallBack(EShowType type)
    {
        // Removing every listener first leaves at most one state's handler attached. ActionPerform
        // adds none.
        Button_Back.onClick.RemoveAllListeners();
        switch (type)
        {
            case EShowType.ActionShow:
                // In ActionShow the back button leaves position-change mode first and otherwise
                // hides an open battle log.
                Button_Back.onClick.AddListener(() =>
                {
                    if(IsChangeTeamPos)
                    {
                        _QuitChangeTeammatePositionState();
                    }
                    else if (Trans_BattleLog.gameObject.activeSelf)
                    {
                        HideBattleLog();
                    }
                });
                break;
            case EShowType.ActionSelect:
                // Handles sub-panels the same way Escape does. Closing the magic panel, or
                // clicking with no sub-panel open, returns to ActionShow.
                Button_Back.onClick.AddListener(() =>
                {
                    if (PrefabSingleton<UIItemUsagePanel>.Instance.IsOpen)//道具面板
                    {
                        PrefabSingleton<UIItemUsagePanel>.Instance.Close();
                        if(_curActionType == EBattleActionType.Throw)
                        {
                            _heroRole.CurrentBehaviourData.Clear();
                            SwitchToShow(EShowType.ActionShow);
                            return;
                        }
                        if (_selectItem)
                        {
                            _selectItem = false;
                        }
                    }
                    else if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)//道具整理面板
                    {
                        PrefabSingleton<UIItemManagementPanel>.Instance.Close(false);
                        if (_selectItem)
                        {
                            _selectItem = false;
                        }
                        if (_normalThrowItem)
                        {
                            _normalThrowItem = false;
                        }
                        if (_weaponThrowItem)
                        {
                            _weaponThrowItem = false;
                        }
                    }
                    else if (PrefabSingleton<UIMagicInfoPanel>.Instance.IsOpen)//法术面板
                    {
                        PrefabSingleton<UIMagicInfoPanel>.Instance.Close();
                        SwitchToShow(EShowType.ActionShow);
                    }
                    else
                    {
                        SwitchToShow(EShowType.ActionShow);
                    }
                });
                break;
            case EShowType.TargetSelect:
                // Same choices as Escape in TargetSelect, but picked targets are not removed one
                // by one; a click leaves the view at once.
                Button_Back.onClick.AddListener(() =>
                {
                    if(_selectItem)
                    {
                        SwitchToShow(EShowType.ActionShow);
                        _ShowReorganizeItemPanel();
                        _selectItem = false;
                    }
                    else if(_normalThrowItem || _weaponThrowItem)
                    {
                        _heroRole.CurrentBehaviourData.Clear();
                        SwitchToShow(EShowType.ActionShow);
                        _ShowReorganizeItemPanel();
                        _normalThrowItem = false;
                        _weaponThrowItem = false;
                    }
                    else if (_curActionType == EBattleActionType.Escape)
                    {
                        _heroRole.CurrentBehaviourData.Clear();
                        SwitchToShow(EShowType.ActionShow);
                    }
                    else
                    {
                        SwitchToShow(EShowType.ActionSelect);
                        _ShowSkillSelectMenu(_curActionType);
                    }
                });
                break;
        }
    }

    /// <summary>
    /// 根据打开切换子界面的类型打开标题文本
    /// </summary>
    public void UpdateTitleTextOnPanelOpen(EGameEvent_BattlePanelUIChange type,bool isSelectItem = false)
    {
        // The extra title line is hidden unless ChangePosOpen is the event, which fills the
        // localized format's placeholder with FightContent.ChangePositionCount.
        Text_AdditionalTitleText.gameObject.SetActive(false);
        switch(type)
        {
            case EGameEvent_BattlePanelUIChange.ChangeEquipPanelOpen:
                GameHelper.SetLocalization(Text_ActionTitle, "装备调整");
                break;
            case EGameEvent_BattlePanelUIChange.ItemUsagePanelOpen:
                // For item usage, the title depends on isSelectItem and, when it is true, on
                // whether the current action is a throw.
                if (isSelectItem)
                {
                    if (_curActionType == EBattleActionType.Throw)
                    {
                        GameHelper.SetLocalization(Text_ActionTitle, "选择道具投掷");
                    }
                    else
                    {
                        GameHelper.SetLocalization(Text_ActionTitle, "选择使用道具");
                    }
                }
                else
                {
                    GameHelper.SetLocalization(Text_ActionTitle, "道具调整");
                }
                break;
            case EGameEvent_BattlePanelUIChange.MagicInfoPanelOpen:
                GameHelper.SetLocalization(Text_ActionTitle, "选择法术");
                break;
            case EGameEvent_BattlePanelUIChange.BattleLogOpen:
                GameHelper.SetLocalization(Text_ActionTitle, "战斗提示");
                break;
            case EGameEvent_BattlePanelUIChange.ChangePosOpen:
                GameHelper.SetLocalization(Text_ActionTitle, "站位调整");
                Text_AdditionalTitleText.gameObject.SetActive(true);
                Text_AdditionalTitleText.text = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("战斗中调整站位提示"), BattleHelper.FightContent.ChangePositionCount);
                break;
            // Close events leave the title unchanged; UpdateTitleTextOnPanelClose rebuilds it from
            // ShowType.
            case EGameEvent_BattlePanelUIChange.ChangeEquipPanelClose:
            case EGameEvent_BattlePanelUIChange.ItemUsagePanelClose:
    
                break;
        }
    }

    /// <summary>
    /// 根据当前的界面类型刷新界面的标题内容
    /// </summary>
    public void UpdateTitleTextOnPanelClose()
    {
        _UpdateTitleText(ShowType);
    }

    private void _UpdateTitleText(EShowType type)
    {
        // The title root is hidden during ActionPerform. ActionShow and ActionSelect share one
        // key, and ActionPerform sets no text.
        Trans_Title.gameObject.SetActive(type != EShowType.ActionPerform);
        Text_AdditionalTitleText.gameObject.SetActive(false);
        switch (type)
        {
            case EShowType.ActionShow:
            case EShowType.ActionSelect:
                GameHelper.SetLocalization(Text_ActionTitle, "选择技能");
                break;
            case EShowType.TargetSelect:
                GameHelper.SetLocalization(Text_ActionTitle, "选择行动目标");
                break;
        }
    }

    public async Task ShowBattleBaseUI()
    {
        // Hides target HUDs, skill info, the skill menu, character info and the luck-attack button
        // before the bottom action buttons are shown.
        ActiveHudContent(false);
        Trans_SelectSkillInfo.gameObject.SetActive(false);
        _CloseSkillSelectMenu();
        _CloseCharacterInfoPanel();
        _ActiveLuckAtkButton(false);

        ActiveSwitchToRole(true);

        Trans_BottomButtonRoot.gameObject.SetActive(true);
        Trans_SelectAction.gameObject.SetActive(true);
        Trans_SkillButtonRoot.gameObject.SetActive(true);
        Button_ReorganizeEquip.gameObject.SetActive(true);
        Button_ReorganizeItem.gameObject.SetActive(true);
        Button_ChangeTeamPos.gameObject.SetActive(true);
        Trans_SpaceImage.gameObject.SetActive(false);


        // The escape overlay and the LimitedButton's enabled state both follow _canUseEscapeSkill;
        // a button without a LimitedButton only gets the overlay.
        Trans_EscapeBtn_Disable.gameObject.SetActive(!_canUseEscapeSkill);
        LimitedButton escapeLimitedButton = Button_Escape.GetComponent<LimitedButton>();
        if (escapeLimitedButton != null)
        {
            escapeLimitedButton.enabled = _canUseEscapeSkill;
        }

        // Reads _heroRole and FightContent without a null check, so both must be set before
        // ActionShow is entered.
        Text_ReorganizeItemCount.text = _heroRole.ReorganizeItemCount.ToString();
        Text_ChangeTeamPosCount.text = BattleHelper.FightContent.ChangePositionCount.ToString();

        _UpdateBottomButtonDisableState();
        UpdateSkillButtonElements();


        // The hero's own HUD skill icon is closed before every role's icon and order are rebuilt
        // below.
        if (_heroRole.Model != null && _heroRole.Model.Hud != null)
        {
            await _heroRole.Model.Hud.CloseSkillIcon(true);
        }

        //更新技能行动指示标
        await UpdateSkillIconAndActionOrder();

        UpdateAllCharacterElements();

        // Selecting Attack last sets the EventSystem selection, so navigation starts on that
        // button.
        Button_Attack.Select();
    }

    public void UpdateSkillButtonElements()
    {
        //更新变法提示
        UpdateMagicChangeTips();
        //更新新技能提示
        UpdateNewSkillTips();
    }

    /// <summary>
    /// Only Attack and Skill are checked. For each, it gathers the hero's battle skills of that
    /// action type whose bound-character rule is absent or satisfied, then tests the machining
    /// skills among them.
    /// </summary>
    public async Task UpdateNewSkillTips()
    {
        //更新新技能提示
        List<EBattleActionType> actionTypeList = new List<EBattleActionType>() {
            EBattleActionType.Attack,
            EBattleActionType.Skill
        };
        for (int i = 0; i < actionTypeList.Count; i++)
        {
            EBattleActionType actionType = actionTypeList[i];
            switch (actionType)
            {
                case EBattleActionType.Magic:
                case EBattleActionType.Throw:
                case EBattleActionType.Escape:
                    break;
                default:
                    List<BattleSkillData> skillDatas = _heroRole.Data.BattleSkills.FindAll(o => o.Config != null && o.Config.ActionType == actionType && (!o.Config.BindingCharacter || (o.Config.BindingCharacter && _IsBindingCharacterSatisfy(_heroRole, o.Config))));
                    if(skillDatas != null)
                    {
                        bool showTip = false;
                        for (int j = 0; j < skillDatas.Count; j++)
                        {
                            BattleSkillData skillData = skillDatas[j];
                            if (skillData.Config != null && skillData.Config.IsMachiningSkill)
                            {
                                //检测是否触发开窍提示
                                bool isSatisfy = true;
                                // Tracks whether any condition passed. With AnyCheckReach, a
                                // failed condition moves on to the next one; without it, the first
                                // failure stops the loop. For example, checks [fail, pass] give
                                // isSatisfy false and isCheckReach true, so only AnyCheckReach
                                // lets the skill qualify. A null or empty ShowCheck qualifies the
                                // skill.
                                bool isCheckReach = false;
                                if (skillData.Config.ShowCheck != null)
                                {
                                    for (int k = 0; k < skillData.Config.ShowCheck.Count; k++)
                                    {
                                        if (!skillData.Config.ShowCheck[k].IsReach(_heroRole))
                                        {
                                            isSatisfy = false;
                                            if (skillData.Config.AnyCheckReach) continue;
                                            break;
                                        }
                                        else
                                        {
                                            isCheckReach = true;
                                        }
                                    }
                                }
                                if (isSatisfy || (skillData.Config.AnyCheckReach && isCheckReach))
                                {
                                    // A qualifying skill not yet in CheckedNewSkillRecords lights
                                    // the tip and is added to NewSkillRecords once; the Contains
                                    // check keeps duplicates out.
                                    if (!BattleHelper.FightContent.CheckedNewSkillRecords.Contains(skillData.Id))
                                    {
                                        showTip = true;
                                        if (!BattleHelper.FightContent.NewSkillRecords.Contains(skillData.Id))
                                        {
                                            BattleHelper.FightContent.NewSkillRecords.Add(skillData.Id);
                                        }
                                    }
                                }
                            }
                        }
                        // Set after every skill has been tested, so one qualifying skill is enough
                        // to show the tip for that action type.
                        switch (actionType)
                        {
                            case EBattleActionType.Attack:
                                Image_AttackTip.gameObject.SetActive(showTip);
                                break;
                            case EBattleActionType.Skill:
                                Image_SkillTip.gameObject.SetActive(showTip);
                                break;
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 更新变法Tips
    /// </summary>
    public void UpdateMagicChangeTips()
    {
        //变法提示
        if (_heroRole != null)
        {
            // The magic tip shows when the hero's magic changed during this battle, and is off
            // when there is no hero.
            Image_MagicTip.gameObject.SetActive(_heroRole.MagicChangedInBattle);
        }
        else
        {
            Image_MagicTip.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新技能图标和行动次序显示
    /// </summary>
    public async Task UpdateSkillIconAndActionOrder()
    {
        // All icons are cleared first. The sequence is recomputed only outside ResultStage and
        // ActionPerform; otherwise the existing SequenceList is used as it stands.
        await _ClearAllRoleSkillIconShow();
        if (BattleHelper.FightContent.CurrentPhase != EFightPhase.ResultStage && ShowType != EShowType.ActionPerform)
        {
            await BattleHelper.FightContent.CheckActionSequence();
        }
        // Keeps only roles with a skill or magic behaviour. Order numbers are 1-based positions in
        // this filtered list, and roles that cannot act still take a position. For example, A
        // without behaviour, B unable to act and C give C the number 2.
        List<BattleRole> roles = BattleHelper.FightContent.SequenceList.Where(o => o.CurrentBehaviourData != null && (o.CurrentBehaviourData.BattleSkillData != null || o.CurrentBehaviourData.MagicData != null)).ToList();

        if (roles != null)
        {
            for (int i = 0; i < roles.Count; i++)
            {
                BattleRole role = roles[i];
                if (role.Model != null && role.Model.Hud != null)//判断是否正确初始化,没有正确初始化的角色都是扮演其他物件的非战斗角色
                {
                    if (role.IsUnableAct)
                    {
                        await roles[i].Model.Hud.CloseSkillIcon();
                    }
                    else
                    {
                        int battleActionOrder = i + 1;
                        role.BattleActionOrder = battleActionOrder;
                        await UpdateRoleHUDSkillAndOrderShow(role, true);
                    }
                }
            }
        }
    }

    public async Task UpdateRoleHUDSkillAndOrderShow(BattleRole role, bool activeShow)
    {
        // Returns quietly for a role without a HUD, and for a finished action, leaving whatever
        // the HUD showed before.
        if (role == null || role.Model == null || role.Model.Hud == null)
        {
            return;
        }
        BattleActiveBehaviorData behaviorData = role.CurrentBehaviourData;
        if (behaviorData.ActionFinish)
        {
            return;
        }
        if (behaviorData.BattleSkillData != null)
        {
            // The effect description falls back to the normal description when its InputText is
            // null or empty.
            LocalizationKeyData des = behaviorData.BattleSkillData.EffectDesc;
            if (string.IsNullOrEmpty(des.InputText))
            {
                des = behaviorData.BattleSkillData.NormalDesc;
            }
            // An item skill shows its icon only when exactly one item is selected, using that
            // item's name and description. With zero items or several, no icon is shown but the
            // order number still is.
            if (behaviorData.BattleSkillData.IsItemSkill)
            {
                if (behaviorData.BattleSkillData.SelectItems != null && behaviorData.BattleSkillData.SelectItems.Count == 1)
                {
                    MOD_Dynamic_Item item = behaviorData.BattleSkillData.SelectItems[0];
                    Sprite skillIcon = null;
                    // The awaited call fills skillIcon through its callback before ShowSkillIcon
                    // reads it.
                    await behaviorData.BattleSkillData.GetIcon(o => skillIcon = o);
                    role.Model.Hud.ShowSkillIcon(skillIcon, item.NameKey, item.Config.ItemDes,true, activeShow);
                }
            }
            else
            {
                Sprite skillIcon = null;
                await behaviorData.BattleSkillData.GetIcon(o => skillIcon = o);
                role.Model.Hud.ShowSkillIcon(skillIcon, behaviorData.BattleSkillData.NameKey, des,true, activeShow);
            }

        }
        else if (behaviorData.MagicData != null)
        {
            Sprite magicIcon = null;
            // Magic uses one shared icon from BattleConfig's BattleSkillIcon keyed by Magic, and
            // stays null when that key is missing.
            if (BattleConfig.Instance.BattleSkillIcon != null && BattleConfig.Instance.BattleSkillIcon.ContainsKey(EBattleActionType.Magic))
            {
                magicIcon = BattleConfig.Instance.BattleSkillIcon[EBattleActionType.Magic];
            }
            LocalizationKeyData des = behaviorData.MagicData.EffectDesc;
            if (string.IsNullOrEmpty(des.InputText))
            {
                des = behaviorData.MagicData.NormalDesc;
            }
            role.Model.Hud.ShowSkillIcon(magicIcon, behaviorData.MagicData.NameKey, des,true, activeShow);
        }

        // Every role that gets this far shows its BattleActionOrder, even one with neither skill
        // nor magic data.
        role.Model.Hud.ShowActionOrder(role.BattleActionOrder);
    }
    #endregion
}
