/*
 * Handles the battle panel's pointer, button and scroll input. Hover handlers nudge and enlarge
 * one of the four action buttons and show its label. Select handlers reuse those hover visuals and
 * then record the chosen action type. Most bottom-row click handlers first close whichever of the
 * character info panel, item management panel, battle log or position-change mode is open, then
 * open their own view; the _isUsingItem flag blocks most of them outright. Position changing is a
 * mode flagged by IsChangeTeamPos: entering it rebinds ally HUD buttons and records each ally's
 * starting position, and arrow clicks swap neighbours through FightContent.
 * UpdatePanelOnPanelClose restores input, the title and the scroll arrows when sub-panels report
 * that they have closed.
 */
using System;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using Rewired;
using Sirenix.Utilities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// Only ids in [500, 600) are treated as EGameEvent_BattlePanelUIChange values; any other id
    /// does nothing. The method is async but contains no await, so it runs to completion
    /// synchronously.
    /// </summary>
    public async Task UpdatePanelOnPanelClose(int eventId = 0, params object[] parms)
    {
        if (eventId >= 500 && eventId < 600)
        {
            // The cast relies on the 500–599 range belonging to this enum; an id in range with no
            // named member still passes through but matches none of the checks below.
            EGameEvent_BattlePanelUIChange gameEvent = (EGameEvent_BattlePanelUIChange)eventId;
            //如果关闭的是物品界面或战斗日志
            if (gameEvent == EGameEvent_BattlePanelUIChange.ItemUsagePanelClose ||
                gameEvent == EGameEvent_BattlePanelUIChange.ItemManagementPanelClose ||
                gameEvent == EGameEvent_BattlePanelUIChange.ChangePosClose ||
                gameEvent == EGameEvent_BattlePanelUIChange.BattleLogClose)
            {
                // Restores the bottom-left nav area and button responses that
                // EnableBottomButtonInputResponse(false) turned off, for example on entering
                // position-change mode.
                EnableBottomButtonInputResponse(true);
            }

            //切换到角色选择界面
            if (gameEvent == EGameEvent_BattlePanelUIChange.CharacterDetailPanelClose && _checkRoleInfoState)
            {
                // Going back from the character detail view while in role-info selection re-enters
                // that state, and the message scroll arrows hidden by
                // OnShowRoleInfoDetailButtonClicked come back if the message view is still
                // showing.
                ActiveSwitchToRole(true);
                //重新获取战斗演出日志显示
                if (Trans_BattleMessage.gameObject.activeInHierarchy)
                {
                    Trans_BattleMessageScrollUp.gameObject.SetActive(true);
                    Trans_BattleMessageScrollDown.gameObject.SetActive(true);
                }
            }
            
            if (gameEvent == EGameEvent_BattlePanelUIChange.CharacterDetailPanelClose || gameEvent == EGameEvent_BattlePanelUIChange.ItemManagementPanelClose || gameEvent == EGameEvent_BattlePanelUIChange.BattleLogClose)
            {
                // The title is re-shown only in ActionShow; in other show types these closes leave
                // it as it is.
                if (ShowType == EShowType.ActionShow)
                {
                    Trans_Title.gameObject.SetActive(true);
                }
            }

            if (gameEvent == EGameEvent_BattlePanelUIChange.CharacterDetailPanelClose)
            {
                // Back stays visible only while choosing an action or a target, the two states it
                // can return from here.
                Button_Back.gameObject.SetActive(ShowType == EShowType.ActionSelect || ShowType == EShowType.TargetSelect);
            }
            
            // Runs for every event in range, including ones not matched by the checks above.
            UpdateTitleTextOnPanelClose();
        }
    }

    #region 按钮触发鼠标进入退出响应

    public void OnAttackButtonPointerEnter(BaseEventData data)
    {
        // Resetting all four buttons first keeps exactly one highlighted and stops the += offset
        // from piling up; with offset 5, repeated entries would otherwise drift the button to 10,
        // 15 and so on. The reset also sets _selectActionType to None.
        OnActionButtonPointerExit(data);
        // Each button slides diagonally its own way for a positive offset: attack (+x,+y), skill
        // (-x,+y), magic (+x,-y), escape (-x,-y).
        Image_AttackBtn.transform.localPosition += new Vector3(_actionButtonPosOffset, _actionButtonPosOffset, 0);
        Image_AttackBtn.transform.localScale = 1.1f * Vector3.one;
        Trans_AttackBtnName.gameObject.SetActive(true);
    }

    public void OnSkillButtonPointerEnter(BaseEventData data)
    {
        OnActionButtonPointerExit(data);
        Image_SkillBtn.transform.localPosition += new Vector3(-_actionButtonPosOffset, _actionButtonPosOffset, 0);
        Image_SkillBtn.transform.localScale = 1.1f * Vector3.one;
        Trans_SkillBtnName.gameObject.SetActive(true);
    }

    public void OnMagicButtonPointerEnter(BaseEventData data)
    {
        OnActionButtonPointerExit(data);
        Image_MagicBtn.transform.localPosition += new Vector3(_actionButtonPosOffset, -_actionButtonPosOffset, 0);
        Image_MagicBtn.transform.localScale = 1.1f * Vector3.one;
        Trans_MagicBtnName.gameObject.SetActive(true);
    }

    public void OnEscapeButtonPointerEnter(BaseEventData data)
    {
        // When escape is unusable the handler returns before resetting, so whatever highlight was
        // showing stays; from OnEscapeButtonSelect the reset has already run, so nothing ends up
        // highlighted.
        if (!_canUseEscapeSkill)
        {
            return;
        }
        OnActionButtonPointerExit(data);
        Image_EscapeBtn.transform.localPosition += new Vector3(-_actionButtonPosOffset, -_actionButtonPosOffset, 0);
        Image_EscapeBtn.transform.localScale = 1.1f * Vector3.one;
        Trans_EscapeBtnName.gameObject.SetActive(true);
    }

    public void OnActionButtonPointerExit(BaseEventData data)
    {
        // Rest state is local origin and unit scale; the enter handlers offset from here.
        Image_AttackBtn.transform.localPosition = Vector3.zero;
        Image_SkillBtn.transform.localPosition = Vector3.zero;
        Image_MagicBtn.transform.localPosition = Vector3.zero;
        Image_EscapeBtn.transform.localPosition = Vector3.zero;
        Image_AttackBtn.transform.localScale = Vector3.one;
        Image_SkillBtn.transform.localScale = Vector3.one;
        Image_MagicBtn.transform.localScale = Vector3.one;
        Image_EscapeBtn.transform.localScale = Vector3.one;
        Trans_AttackBtnName.gameObject.SetActive(false);
        Trans_SkillBtnName.gameObject.SetActive(false);
        Trans_MagicBtnName.gameObject.SetActive(false);
        Trans_EscapeBtnName.gameObject.SetActive(false);
        // Leaving a button with the pointer therefore also drops any selected action type.
        _selectActionType = EBattleActionType.None;
    }

    public void OnUseLastButtonPointerEnter(BaseEventData data)
    {
        // UIImageSwitch image 1 is shown on hover and image 0 on exit; without the component both
        // calls do nothing.
        var imageSwitch = Button_UseLastSkill.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            imageSwitch.SetImage(1);
        }
    }
    
    public void OnUseLastButtonPointerExit(BaseEventData data)
    {
        var imageSwitch = Button_UseLastSkill.GetComponent<UIImageSwitch>();
        if (imageSwitch != null)
        {
            imageSwitch.SetImage(0);
        }
    }

    public void OnChangeEquipButtonPointerEnter(BaseEventData data)
    {
        OnBottomButtonsPointerExit(data);
        Trans_ReorganizeEquipName.gameObject.SetActive(true);
    }

    public void OnUseItemButtonPointerEnter(BaseEventData data)
    {
        OnBottomButtonsPointerExit(data);
        // The item label is shown only when ReorganizeItemCount is above zero.
        if (_heroRole.ReorganizeItemCount > 0)
        {
            Trans_ReorganizeItemName.gameObject.SetActive(true);
        }
    }

    public void OnChangeTeamPosButtonPointerEnter(BaseEventData data)
    {
        OnBottomButtonsPointerExit(data);
        // Same conditions as OnChangeTeammatePostionButtonClicked uses, so the label appears only
        // when the button will act.
        if (BattleHelper.FightContent.ChangePositionCount > 0 && BattleHelper.FightContent.Allies.Count > 1)
        {
            Trans_ChangeTeamPosName.gameObject.SetActive(true);
        }
    }

    public void OnBattleLogButtonPointerEnter(BaseEventData data)
    {
        OnBottomButtonsPointerExit(data);
        Trans_BattleLogName.gameObject.SetActive(true);
    }

    public void OnBottomButtonsPointerExit(BaseEventData data)
    {
        // Hides all four bottom labels; each enter handler calls this first so only one label is
        // visible.
        Trans_ReorganizeEquipName.gameObject.SetActive(false);
        Trans_ReorganizeItemName.gameObject.SetActive(false);
        Trans_ChangeTeamPosName.gameObject.SetActive(false);
        Trans_BattleLogName.gameObject.SetActive(false);
    }
    
    #endregion
    
    #region 左下角选中战斗行动类型
    
    public void OnAttackButtonSelect()
    {
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Passing null is accepted because these handlers never read their event data.
        OnActionButtonPointerExit(null);
        // The enter handler calls the exit reset, which clears _selectActionType, so the
        // assignment has to come after it.
        OnAttackButtonPointerEnter(null);
        _selectActionType = EBattleActionType.Attack;
    }
    
    public void OnSkillButtonSelect()
    {
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OnActionButtonPointerExit(null);
        OnSkillButtonPointerEnter(null);
        _selectActionType = EBattleActionType.Skill;
    }
    
    public void OnMagicButtonSelect()
    {
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OnActionButtonPointerExit(null);
        OnMagicButtonPointerEnter(null);
        _selectActionType = EBattleActionType.Magic;
    }

    public void OnEscapeButtonSelect()
    {
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        OnActionButtonPointerExit(null);
        OnEscapeButtonPointerEnter(null);
        _selectActionType = EBattleActionType.Escape;
    }
    #endregion

    /// <summary>
    /// 沿用上一回合行动
    /// </summary>
    public void OnUseLastSkillButtonClicked()
    {
        // Repeating the last action is blocked while an item is in use or positions are being
        // changed.
        if (_isUsingItem)
        {
            return;
        }

        if (IsChangeTeamPos)
        {
            return;
        }
        OnActionButtonPointerExit(null);
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _OnClickUseLastSkillButton();
    }

    /// <summary>
    /// 打开穿装备的方法
    /// </summary>
    public void OnChangeEquipButtonClicked()
    {
        if (_isUsingItem)
        {
            return;
        }

        // Unlike the battle log button, which closes the item management panel, this click is
        // ignored while that panel is open.
        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            return;
        }
        OnActionButtonPointerExit(null);
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // Closes the character info panel, the battle log and position-change mode before opening
        // equipment, so only one overlay is active.
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }
        HideBattleLog();
        if (IsChangeTeamPos)
        {
            // Passes true, as the other handlers do when backing out; OnSaveRolePositionChange
            // passes false.
            _QuitChangeTeammatePositionState(true);
        }
        _OnClickReorganizeEquipButton();
    }

    /// <summary>
    /// 打开使用物品的方法
    /// </summary>
    public void OnUseItemButtonClicked()
    {
        if (_isUsingItem)
        {
            return;
        }
        
        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            return;
        }
        // No click sound is played in this handler, unlike the equip handler.
        OnActionButtonPointerExit(null);

        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }
        HideBattleLog();
        if (IsChangeTeamPos)
        {
            _QuitChangeTeammatePositionState(true);
        }
        _OnClickReorganizeItemButton();
    }

    /// <summary>
    /// 打开战斗日志界面
    /// </summary>
    public void OnBattleLogButtonClicked()
    {
        if (_isUsingItem)
        {
            return;
        }
        OnActionButtonPointerExit(null);
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }

        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            _CloseReorganizeItemMenu();
        }

        if (IsChangeTeamPos)
        {
            _QuitChangeTeammatePositionState(true);
        }
        
        // During the result stage of a performance, this button toggles pause: the first press
        // sets BattlePerformPause and shows the message panel, the next clears it and hides the
        // panel. In novel state it does nothing. Outside that stage it opens the full battle log
        // if the log isn't already active.
        if (ShowType == EShowType.ActionPerform && BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage)
        {
            if (!IsInNovelState)
            {
                //控制战斗演出的暂停和开启
                AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                
                //战斗演出暂停，显示战斗日志，并切换到当前战斗日志
                if (!BattleHelper.FightContent.BattlePerformPause)
                {
                    BattleHelper.FightContent.BattlePerformPause = true;
                    ShowBattleMessagePanel();
                }
                else
                {
                    BattleHelper.FightContent.BattlePerformPause = false;
                    HideBattleMessagePanel(false);
                }
                // Both toggle branches then enter role-info selection.
                _SwitchToRoleInfoSelectState();
            }
        }
        else
        {
            if (!Trans_BattleLog.gameObject.activeSelf)
            {
                ShowBattleLog();
            }
        }   
    }
    
    /// <summary>
    /// 打开按下转换战友位置的按钮
    /// </summary>
    public void OnChangeTeammatePostionButtonClicked()
    {
        if (_isUsingItem)
        {
            return;
        }
        // These guards match the ones _SwitchToChangeTeammatePositionState repeats, so no HUD
        // listeners are bound when the mode can't start.
        if (IsChangeTeamPos)
        {
            return;
        }
        
        if (BattleHelper.FightContent.Allies.Count == 1)
        {
            return;
        }

        if (BattleHelper.FightContent.ChangePositionCount <= 0)
        {
            return;
        }

        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
        {
            var role = BattleHelper.FightContent.Allies[i];
            // Unlike the loop in _SwitchToChangeTeammatePositionState, this loop also skips null
            // entries in Allies.
            if (role != null && role.Model != null && role.Model.Hud != null)
            {
                // Removing before adding keeps one listener per button; UnityEvent allows
                // duplicates, so a repeated entry into the mode would otherwise call
                // OnConfirmChangeRolePosition more than once per click.
                role.Model.Hud.Button_TargetSelect.onClick.RemoveListener(OnConfirmChangeRolePosition);
                role.Model.Hud.Button_TargetSelect.onClick.AddListener(OnConfirmChangeRolePosition);

                role.Model.Hud.Button_LinkSelect.onClick.RemoveListener(OnConfirmChangeRolePosition);
                role.Model.Hud.Button_LinkSelect.onClick.AddListener(OnConfirmChangeRolePosition);
            }
        }

        // The bottom row and the save button are hidden when the mode begins.
        Trans_BottomButtonRoot.gameObject.SetActive(false);
        OnActionButtonPointerExit(null);
        Trans_SavePositionChangeButton.gameObject.SetActive(false);
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }

        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            _CloseReorganizeItemMenu();
        }

        HideBattleLog();

        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The returned task is not awaited. The method runs synchronously up to its GameEvent
        // trigger, so the mode's flags and HUD setup are in place before the next line; any
        // exception after that point is not observed here.
        _SwitchToChangeTeammatePositionState();

        //立绘面板中，禁用BottomButton
        EnableBottomButtonInputResponse(false);
    }

    public void OnSwitchToRoleInfoSelectStateButtonClicked()
    {
        if (_isUsingItem)
        {
            return;
        }

        // Role-info selection can only start from ActionShow.
        if (ShowType != EShowType.ActionShow)
        {
            return;
        }

        OnActionButtonPointerExit(null);
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }

        if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
        {
            _CloseReorganizeItemMenu();
        }

        HideBattleLog();

        if (IsChangeTeamPos)
        {
            _QuitChangeTeammatePositionState(true);
        }

        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _SwitchToRoleInfoSelectState();
    }

    public void OnShowRoleInfoDetailButtonClicked()
    {
        if (_isUsingItem)
        {
            return;
        }
        // Needs role-info selection and a selected HUD element, and is refused while actions are
        // being performed.
        if (!_checkRoleInfoState || _selectHUDElement == null || ShowType == EShowType.ActionPerform)
        {
            return;
        }

        if (_selectHUDElement.Model.Role != null)
        {
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(_selectHUDElement.Model.Role);
        }

        //暂停时禁用日志滑动条
        if (Trans_BattleMessage.gameObject.activeInHierarchy)
        {
            // UpdatePanelOnPanelClose shows these arrows again when the character detail panel
            // closes.
            Trans_BattleMessageScrollUp.gameObject.SetActive(false);
            Trans_BattleMessageScrollDown.gameObject.SetActive(false);
        }
    }
    
    //只针对UI左下角选择按钮部分，类型包括行动按钮，返回按钮，选择角色按钮
    //仅在战棋UI面板占领，且未处于日志信息，人物面板，物品面板的时间段内，可以使用按钮交互功能
    public void EnableBottomButtonInputResponse(bool enable)
    {
        //继续启用下方的按钮交互功能
        var uiNavArea = Trans_SelectAction.GetComponent<UINavArea>();
        if (uiNavArea != null)
        {
            // Disabling the UINavArea stops navigation across the action, back and role-select
            // buttons.
            uiNavArea.enabled = enable;
        }

        if (enable == false)
        {
            // Disabling also clears any hover highlight and the selected action type; the event
            // data is built from the current EventSystem but is not read by the reset.
            var pointerData = new BaseEventData(EventSystem.current);
            OnActionButtonPointerExit(pointerData);
        }
        
        var buttonUseLast = Button_UseLastSkill.GetComponent<InputResponseData>();
        if (buttonUseLast != null)
        {
            // InputResponseData.IsSelected follows the enable flag on the use-last and role-switch
            // buttons; buttons without the component are skipped.
            buttonUseLast.IsSelected = enable;
        }

        var buttonSwitchChar = Trans_SwitchToRoleInfoState.GetComponent<InputResponseData>();
        if (buttonSwitchChar != null)
        {
            buttonSwitchChar.IsSelected = enable;
        }
    }

    //支持多次选取敌人的方法，在EShowType为TargetSelect下，可按下按钮启动
    public void OnAddSkillTarget()
    {
        // Each press adds the currently highlighted HUD's role as one more target, only in
        // TargetSelect and only when that element allows targeting.
        if (ShowType == EShowType.TargetSelect && _selectHUDElement != null && _selectHUDElement.Model != null && _selectHUDElement.CanSelectTarget)
        {
            AddTarget(_selectHUDElement.Model.Role);
        }
    }

    /// <summary>
    /// 点击下一阶段的方法
    /// </summary>
    public void OnClickNextPhaseButton()
    {
        AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        // The character info panel is closed before the phase advances.
        if (PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen)
        {
            _CloseCharacterInfoPanel();
        }
        _OnNextPhaseButtonClicked();
    }

    //战斗日志中的上下Scroll的滑动函数
    public void OnBattleLogScrollUp()
    {
        if (Trans_BattleLog.gameObject.activeInHierarchy)
        {
            var scrollRect = Trans_BattleLogScroll.GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                // Positive amounts scroll up and negative amounts scroll down; both directions use
                // a step of 10.
                UIHelper.OnScrollRectMove(scrollRect, 10);
            }
        }
    }

    public void OnBattleLogScrollDown()
    {
        if (Trans_BattleLog.gameObject.activeInHierarchy)
        {
            var scrollRect = Trans_BattleLogScroll.GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                UIHelper.OnScrollRectMove(scrollRect, -10);
            }
        }
    }

    //战斗演出日志的滑动函数
    //亲测分析，UGUI在ScrollRect的View上不会触发OnScroll事件，因此无法用原生上下翻滚能力替代
    public void OnBattleMessageScrollUp()
    {
        if (Trans_BattleMessage.gameObject.activeInHierarchy)
        {
            // ScrollView_BattleMessage is passed directly as the ScrollRect, with no component
            // lookup.
            UIHelper.OnScrollRectMove(ScrollView_BattleMessage, 10);
        }
    }

    public void OnBattleMessageScrollDown()
    {
        if (Trans_BattleMessage.gameObject.activeInHierarchy)
        {
            UIHelper.OnScrollRectMove(ScrollView_BattleMessage, -10);
        }
    }

    //暂停按钮点击相应
    public void OnPauseButtonClicked()
    {
        // Outside ActionPerform the pause button does nothing; inside it, it behaves as the log
        // button, which toggles pause only during the result stage.
        if (ShowType == EShowType.ActionPerform)
        {
            OnBattleLogButtonClicked();
        }
    }

    //切换到战斗日志界面
    public void OnSwitchToBattleLogPage()
    {
        // _showBattleLog picks the page, true for the log and false for tips. A switch happens
        // only while the panel is active and the page actually changes, so pressing the current
        // page's tab plays no sound and rebuilds nothing.
        if (Trans_BattleLog.gameObject.activeSelf == true)
        {
            if (_showBattleLog == false)
            {
                _showBattleLog = true;
                AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                _UpdateBattleLogButtonShow();

                _UpdateBattleLogMessage();
            }
        }
    }

    //切换到战斗信息界面
    public void OnSwitchToBattleTipPage()
    {
        if (Trans_BattleLog.gameObject.activeSelf == true)
        {
            if (_showBattleLog == true)
            {
                _showBattleLog = false;
                AudioManager.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                _UpdateBattleLogButtonShow();

                _UpdateBattleTips();
            }
        }
    }

    public void OnSelectSkillInfoScrollUp()
    {
        if (Trans_SelectSkillInfo.gameObject.activeInHierarchy)
        {
            var scrollRect = ScrollView_SkillInfo.GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                UIHelper.OnScrollRectMove(scrollRect, 10);
            }
        }
    }

    public void OnSelectSkillInfoScrollDown()
    {
        if (Trans_SelectSkillInfo.gameObject.activeInHierarchy)
        {
            var scrollRect = ScrollView_SkillInfo.GetComponent<ScrollRect>();
            if (scrollRect != null)
            {
                UIHelper.OnScrollRectMove(scrollRect, -10);
            }
        }
    }

    /// <summary>
    /// 切换到替换战友位置界面状态
    /// </summary>
    private async Task _SwitchToChangeTeammatePositionState()
    {
        // Repeats the caller's checks, so a direct call cannot enter the mode with no swaps left,
        // with a single ally, or while already in it.
        if (BattleHelper.FightContent.ChangePositionCount <= 0)
        {
            return;
        }

        if (BattleHelper.FightContent.Allies.Count == 1)
        {
            return;
        }

        if (IsChangeTeamPos)
        {
            return;
        }
        // The flag is set before the await at the end, so a second call during the event trigger
        // returns at the check above.
        IsChangeTeamPos = true;
        Button_Back.gameObject.SetActive(true);
        ActiveHudContent(true);
        
        Trans_ConfirmChangeRolePosButton.gameObject.SetActive(true);
        Trans_SwitchToLeftAndRightPosButton.gameObject.SetActive(false);

        //隐藏使用技能目标面板中，对应角色的按钮
        //隐藏技能面板，因为这些按钮都挂在技能面板上，但看起来这个操作带有淡出/淡入效果
        var animator = Trans_Content.GetComponent<Animator>();
        if (animator != null)
        {
            // Restarts the HideSkillButtons state on layer 0 from normalized time 0, even if it
            // was already playing.
            animator.Play("HideSkillButtons", 0, 0f);
        }

        // Cleared first so positions from an earlier session don't remain; each ally's
        // PositionInBattle is stored against the role as the mode begins.
        _rolePosRecord.Clear();
        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
        {
            var role = BattleHelper.FightContent.Allies[i];
            if (role.Model != null && role.Model.Hud != null)
            {
                role.Model.Hud.ActiveTargetSelectButton(true);
                // role is declared inside the loop, so each closure captures its own ally. The
                // second callback passes null, which OnClickRoleInChangeTeammatePosState ignores.
                role.Model.Hud.SetSelectCallback(
                    (o) =>
                    {
                        OnClickRoleInChangeTeammatePosState(role);
                    },
                    (o) =>
                    {
                        OnClickRoleInChangeTeammatePosState(null);
                    }
                );
            }

            _rolePosRecord.Add(role, role.PositionInBattle);
        }

        //模拟点击移
        if (BattleHelper.FightContent.Allies.Count >= 1)
        {
            // Simulates a click on the first ally so one is highlighted as the mode opens.
            var firstRole = BattleHelper.FightContent.Allies[0];
            if (firstRole.Model != null && firstRole.Model.Hud != null)
            {
                firstRole.Model.Hud.OnTargetSelected();
            }
        }

        //暂时关闭敌方的Navigation组件
        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
        {
            var role = BattleHelper.FightContent.CurWaveEnemies[i];
            if (role.Model != null && role.Model.Hud != null)
            {
                // Enemy link buttons lose navigation so controller movement stays among allies
                // during the mode.
                BattleHelper.EnableNavigation(role.Model.Hud.Button_LinkSelect, false);
            }
        }

        // Notifies ChangePosOpen listeners with the hero role once setup is done.
        await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ChangePosOpen, _heroRole);
    }

    public void OnClickRoleInChangeTeammatePosState(Game.BattleRole role)
    {
        if (role != null)
        {
            //点击目标时，SelectRole状态未重置，不进行状态检测时会改变SelectRole位置
            if (IsChangeTeamPos && _curSelectChangePosRole == null)
            {
                _curClickChangePosRole = role;

                // Clears every ally's target highlight before showing it on the clicked one, so
                // only one is marked.
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    var ally = BattleHelper.FightContent.Allies[i];
                    if (ally.Model != null && ally.Model.Hud != null)
                    {
                        ally.Model.Hud.ActiveTargetSelectShow(false);
                    }
                }

                if (role.Model != null && role.Model.Hud != null)
                {
                    role.Model.Hud.ActiveTargetSelectShow(true);
                }
            }
        }
    }

    public void OnSaveRolePositionChange()
    {
        // Passes false, unlike the back-out paths that pass true.
        _QuitChangeTeammatePositionState(false);
    }

    /// <summary>
    /// 将角色转移到左侧
    /// </summary>
    public void OnClickSwitchToLeftPosButton()
    {
        if (IsChangeTeamPos)
        {
            if (_curSelectChangePosRole != null)
            {
                // Looks up the role at position minus one; for a role at 2 it asks for position 1
                // and swaps with that role. If no role is there, nothing happens.
                var toRole = BattleHelper.FightContent.GetPositionRole(_curSelectChangePosRole.PositionInBattle - 1);
                if (toRole != null)
                {
                    _SwitchRolePosition(_curSelectChangePosRole, toRole);
                }
            }
        }
    }

    /// <summary>
    /// 将角色转移到右侧
    /// </summary>
    public void OnClickSwitchToRightPosButton()
    {
        if (IsChangeTeamPos)
        {
            if (_curSelectChangePosRole != null)
            {
                // Mirrors the left handler using position plus one.
                var toRole = BattleHelper.FightContent.GetPositionRole(_curSelectChangePosRole.PositionInBattle + 1);
                if (toRole != null)
                {
                    _SwitchRolePosition(_curSelectChangePosRole, toRole);
                }
            }
        }
    }

    /// <summary>
    /// Called without await by both arrow handlers. The arrow is shown on the source and hidden on
    /// the target before the swap; after FightContent finishes swapping, the arrows are rebuilt for
    /// the source at its new position.
    /// </summary>
    private async Task _SwitchRolePosition(Game.BattleRole sourceRole, Game.BattleRole targetRole)
    {
        if (sourceRole == null || targetRole == null)
        {
            return;
        }

        if (sourceRole.Model != null && sourceRole.Model.Hud != null)
        {
            sourceRole.Model.Hud.ActiveArrowShow(true);
        }

        if (targetRole.Model != null && targetRole.Model.Hud != null)
        {
            targetRole.Model.Hud.ActiveArrowShow(false);
        }

        await BattleHelper.FightContent.SwitchRolePosition(sourceRole, targetRole);

        _UpdateArrowShow(sourceRole);
    }
    
    private void _UpdateArrowShow(Game.BattleRole role)
    {
        // Skips the refresh outside the mode, or when no role is selected for moving.
        if (!IsChangeTeamPos || role == null || _curSelectChangePosRole == null)
        {
            return;
        }

        // canMoveLeft holds when any ally has a larger PositionInBattle and canMoveRight when any
        // has a smaller one. With allies at 0, 1 and 2 and the role at 0, canMoveLeft is true and
        // canMoveRight false. Note the argument order below: right first.
        bool canMoveLeft = BattleHelper.FightContent.Allies.Find(o => o.PositionInBattle > role.PositionInBattle) != null;
        bool canMoveRight = BattleHelper.FightContent.Allies.Find(o => o.PositionInBattle < role.PositionInBattle) != null;

        if (role.Model != null && role.Model.Hud != null)
        {
            role.Model.Hud.ActiveArrowShow(true);
            role.Model.Hud.ActiveSeperateArrowShow(canMoveRight, canMoveLeft);
            // The arrow clicks act on _curSelectChangePosRole rather than on the role argument.
            role.Model.Hud.SetArrowClickEvents(() => { OnClickSwitchToLeftPosButton(); },
                () => { OnClickSwitchToRightPosButton(); });
        }
    }

    #region 处理战场增益相关逻辑

    private void _InitBattleEnhanceSelectElements()
    {
        // Takes five elements from the pool and keeps them hidden; the count is fixed at five.
        for (int i = 0; i < 5; i++)
        {
            var element = Pool_BattleEnhanceSelectElement.Alloc<UIBattleEnhanceSelectElement>(null);
            element.gameObject.SetActive(false);
            _battleEnhanceSelectElements.Add(element);
        }
    }

    private void _ClearBattleEnhanceSelectElements()
    {
        if (_battleEnhanceSelectElements != null)
        {
            // Each element is reset before it goes back to the pool, and the list is emptied so a
            // later init starts from zero rather than adding to stale entries.
            _battleEnhanceSelectElements.ForEach(o =>
            {
                o.Reset();
                Pool_BattleEnhanceSelectElement.Recycle(o.transform);
            });
            _battleEnhanceSelectElements.Clear();
        }
    }

    #endregion
}
