/*
 * Builds the battle-tip log, and runs the exit and confirm steps of the ally position-change mode.
 * _UpdateBattleTips has FightContent refresh its per-character tip lists, then fills one pooled
 * log element per character and scrolls to the end once layout has rebuilt. While IsChangeTeamPos
 * is set, OnConfirmChangeRolePosition is the click handler on ally HUD buttons and toggles a
 * selected role. _QuitChangeTeammatePositionState undoes that wiring and can move roles back to
 * the positions in _rolePosRecord. It spends one ChangePositionCount if any recorded role still
 * differs from its recorded position, then clears the record.
 */
using Battlehub.UIControls;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using static LocalizationHandler;
using Game;
using Random = UnityEngine.Random;
using System;
using System.Threading.Tasks;
using UnityEngine.Rendering;
using static UIBattlePanel;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
	#region 枚举
	public enum EShowType
	{
		None,           // 初始或结束
		ActionShow,     // 显示角色操作
		ActionSelect,   // 显示选择目标行动类型
		TargetSelect,   // 显示选择目标
		ActionPerform,  // 显示角色硬直
	}
	#endregion

	#region 更新战斗提示信息
	/// <summary>
	/// Elements from any earlier call are cleared first, so each call rebuilds the whole log; each
	/// AllEnemyTips key is a character id looked up through CharaFactory.
	/// </summary>
	async Task _UpdateBattleTips()
    {
        ClearLogElements();

        // 更新更新战斗提示信息
        BattleHelper.FightContent.UpdateAllEnemyTips();

        if (BattleHelper.FightContent.AllEnemyTips.Count > 0)
        {
            Trans_EmptyBattleLog.gameObject.SetActive(false);
            foreach (var item in BattleHelper.FightContent.AllEnemyTips)
            {
                var element = Pool_BattleLogElement.Alloc<BattleLogElement>();
                string logStr = "";
                if (item.Value != null && item.Value.Count > 0)
                {
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        string str = item.Value[i].GetValue();
                        if (!string.IsNullOrEmpty(str))
                        {
                            if (item.Value.Count == 1)
                            {
                                logStr += str;
                            }
                            else
                            {
                                logStr += "●\u00A0" + str;
                            }
                            if (i < item.Value.Count - 1)
                            {
                                logStr += "\n";
                            }
                        }
                    }
                }
                // If the character is not found or has no name, the element still appears, with an
                // empty name.
                var chara = ResManager.Instance.CharaFactory.Find(item.Key);
                string name = "";
                if (chara != null && chara.CharacterName != null)
                {
                    name = chara.CharacterName.GetValue();
                }
                element.SetElement(name, logStr);
                _logElements.Add(element);
            }

            // 布局重建需要等下一帧
            await new WaitForEndOfFrame();

            // A normalized vertical position of 0 is the bottom of a ScrollRect, so the last entry
            // is in view.
            Trans_BattleLogScroll.GetComponent<ScrollRect>().verticalNormalizedPosition = 0;
        }
        else
        {
            Trans_EmptyBattleLog.gameObject.SetActive(true);
            Text_EmptyText.text = Singleton<LocalizationHandler>.Instance.GetValue("暂无战斗提示");
        }
    }
    #endregion

    #region 队伍站位
    /// <summary>
    /// Calling this while not in position-change mode does nothing; revertToOriginPos chooses
    /// between undoing the moves and keeping them.
    /// </summary>
    public async Task _QuitChangeTeammatePositionState(bool revertToOriginPos = true)
    {
        if (!IsChangeTeamPos)
        {
            return;
        }

        // The next-phase button gets back its normal OnNextClick handler, replacing the
        // OnSaveRolePositionChange handler that OnConfirmChangeRolePosition installs.
        BattleHelper.EnableNavigation(Button_NextPhase, true);
        Button_NextPhase.onClick.RemoveAllListeners();
        Button_NextPhase.onClick.AddListener(OnNextClick);
        Trans_NextPhase.gameObject.SetActive(false);

        if (BattleHelper.FightContent != null)
        {
            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
            {
                var role = BattleHelper.FightContent.Allies[i];
                if (role != null && role.Model != null && role.Model.Hud != null)
                {
                    // Detaches the confirm handler from both HUD buttons, so later clicks on
                    // allies no longer toggle a selection.
                    role.Model.Hud.Button_TargetSelect.onClick.RemoveListener(OnConfirmChangeRolePosition);
                    role.Model.Hud.Button_LinkSelect.onClick.RemoveListener(OnConfirmChangeRolePosition);
                }
            }
        }

        ActiveSwitchToRole(true);
        ActiveHudNav(true);
        ActiveHudContent(false);

        if (revertToOriginPos)
        {
            // Only roles whose current position differs from the recorded one are moved back; the
            // 0.3 s wait runs only on this branch.
            foreach (var item in _rolePosRecord)
            {
                if (item.Key.PositionInBattle != item.Value)
                {
                    BattleHelper.FightContent.ChangeRolePositionInBattle(item.Key, item.Value);
                }
            }
            await new WaitForSeconds(0.3f);
        }

        Button_Back.gameObject.SetActive(false);
        Trans_ConfirmChangeRolePosButton.gameObject.SetActive(false);
        Trans_BottomButtonRoot.gameObject.SetActive(true);

        var anim = Trans_Content.GetComponent<Animator>();
        if (anim != null)
        {
            anim.Play("ShowSkillButtons", 0, 0);
        }
        _curClickChangePosRole = null;
        _curSelectChangePosRole = null;
        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
        {
            var role = BattleHelper.FightContent.Allies[i];
            if (role.Model != null && role.Model.Hud != null)
            {
                role.Model.Hud.ActiveTargetSelectButton(false);
                role.Model.Hud.ActiveTargetSelectShow(false);
                role.Model.Hud.ActiveArrowShow(false);
            }
        }

        // The record is still read here, so it must be cleared only after this check.
        bool cost = false;
        foreach (var item in _rolePosRecord)
        {
            if (item.Key.PositionInBattle != item.Value)
            {
                cost = true;
                break;
            }
        }
        if (cost)
        {
            // At most one change is charged per session, however many roles moved.
            BattleHelper.FightContent.ChangePositionCount--;
            Text_ChangeTeamPosCount.text = BattleHelper.FightContent.ChangePositionCount.ToString();
            _UpdateBottomButtonDisableState();
        }
        _rolePosRecord.Clear();

        BattleHelper.FightContent.UpdateCurrentRoundControlPosition();

        // The event is awaited while IsChangeTeamPos is still true, so its handlers still see the
        // mode as active.
        await GameEventManager.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.ChangePosClose, _heroRole);
        IsChangeTeamPos = false;
        await new WaitForSeconds(0.5f);
        // After a further 0.5 s, the last-skill button is marked as selected for input.
        var element = Button_UseLastSkill.GetComponent<InputResponseData>();
        if (element != null)
        {
            element.IsSelected = true;
        }
    }
    /// <summary>
    /// The first click on an ally, when no role is selected, selects it; a second click, when one
    /// is already selected, cancels that selection.
    /// </summary>
    public async void OnConfirmChangeRolePosition()
    {
        if (IsChangeTeamPos && _curClickChangePosRole != null)
        {
            // From here on, the next-phase button reads "完成选择" and saves the new positions.
            BattleHelper.EnableNavigation(Button_NextPhase, false);
            Trans_NextPhase.gameObject.SetActive(true);
            GameHelper.SetLocalization(Text_NextPhase, "完成选择");
            Button_NextPhase.onClick.RemoveAllListeners();
            Button_NextPhase.onClick.AddListener(OnSaveRolePositionChange);

            // The bottom buttons are shown only when a role was already selected before this
            // click, which is the cancel branch.
            Trans_BottomButtonRoot.gameObject.SetActive(_curSelectChangePosRole != null);

            // 保存角色
            if (_curSelectChangePosRole == null)
            {
                ActiveHudNav(false);
                _curSelectChangePosRole = _curClickChangePosRole;
                if (_curClickChangePosRole.Model != null && _curClickChangePosRole.Model.Hud != null)
                {
                    _curClickChangePosRole.Model.Hud.ActiveTargetSelectShow(false);
                }
                Trans_SwitchToLeftAndRightPosButton.gameObject.SetActive(true);
                // The save button is turned on one frame after the left/right switch button.
                await new WaitForEndOfFrame();
                Trans_SavePositionChangeButton.gameObject.SetActive(true);
            }
            // 取消保存角色
            else
            {
                ActiveHudNav(true);
                _curSelectChangePosRole = null;
                if (_curClickChangePosRole.Model != null && _curClickChangePosRole.Model.Hud != null)
                {
                    _curClickChangePosRole.Model.Hud.ActiveTargetSelectShow(true);
                    _curClickChangePosRole.Model.Hud.ActiveArrowShow(false);
                }
                Trans_SwitchToLeftAndRightPosButton.gameObject.SetActive(false);
                // On cancel, navigation is turned off on every current-wave enemy's link button.
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    var role = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        BattleHelper.EnableNavigation(role.Model.Hud.Button_LinkSelect, false);
                    }
                }
            }
            // After a cancel this receives null.
            _UpdateArrowShow(_curSelectChangePosRole);
        }
    }
    #endregion
}
