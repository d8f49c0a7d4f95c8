/*
 * Drives the hero's turn in the battle panel: it switches between the action choice, target choice
 * and action playback views, lets the player inspect any fighter's info, and keeps the bottom
 * button row's enabled state and gamepad navigation in step. An action button click goes through
 * _OnClickActionTypeButton, which checks buffs, escape rules and whether any usable skill exists
 * before it opens the skill menu. An item use starts from the item management panel's callback and
 * goes to UseItemProcess, which either hands single-target items to the target select menu or
 * collects targets itself and calls TriggerReorganizeItemEffect. State shared by these paths lives
 * in panel fields such as _curActionType, _selectItem, _curSelectItem, _curItemIndex and
 * _isUsingItem, and the last one blocks new item effects and action choices while an item is being
 * used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = System.Random;
using LitJson;
using Object = UnityEngine.Object;
using Game;
using MOD;
using System.Threading.Tasks;


public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// Shows the action choice view for the current _curActionType, so _curActionType must be set
    /// before this is called. It puts the action's configured icon on the hero's HUD with action
    /// order 0, but only when BattleSkillIcon has an entry for that type and the hero has a model
    /// with a HUD.
    /// </summary>
    public async Task ShowBattleActionSelectUI()
    {
        _CloseCharacterInfoPanel();

        // The luck attack button is offered only for Attack, Skill and Throw actions, and is
        // hidden for every other type.
        _ActiveLuckAtkButton(_curActionType == EBattleActionType.Attack || _curActionType == EBattleActionType.Skill || _curActionType == EBattleActionType.Throw);

        Trans_SelectSkillInfo.gameObject.SetActive(false);
        Trans_SelectAction.gameObject.SetActive(false);

        // ContainsKey is checked first so that action types with no configured icon skip the HUD
        // update instead of failing on the indexer.
        if (BattleConfig.Instance.BattleSkillIcon.ContainsKey(_curActionType))
        {
            var icon = BattleConfig.Instance.BattleSkillIcon[_curActionType];
            if (_heroRole.Model != null && _heroRole.Model.Hud != null)
            {
                _heroRole.Model.Hud.ShowSkillIcon(icon);

                _heroRole.Model.Hud.ShowActionOrder(0);
            }
        }
    }

    /// <summary>
    /// Moves from skill choice to target choice: the skill menu and luck button are hidden and the
    /// selected skill info is shown. It finishes only once the HUD skill icon and action order have
    /// been refreshed.
    /// </summary>
    public async Task ShowTargetSelectUI()
    {
        _CloseCharacterInfoPanel();

        _CloseSkillSelectMenu();

        _ActiveLuckAtkButton(false);

        Trans_SelectSkillInfo.gameObject.SetActive(true);
        Trans_SelectAction.gameObject.SetActive(false);
        await UpdateSkillIconAndActionOrder();
    }

    /// <summary>
    /// Hides every input control (skill buttons, the equip, item and team-position buttons, skill
    /// and item info) and shows only the action view and the space image while the chosen action
    /// plays out.
    /// </summary>
    public async Task ShowActionPerformUI()
    {
        _CloseCharacterInfoPanel();

        _CloseReorganizeEquipMenu();

        Trans_SelectAction.gameObject.SetActive(true);
        _ActiveLuckAtkButton(false);
        Trans_SkillButtonRoot.gameObject.SetActive(false);
        Button_ReorganizeEquip.gameObject.SetActive(false);
        Button_ReorganizeItem.gameObject.SetActive(false);
        Button_ChangeTeamPos.gameObject.SetActive(false);
        Trans_SpaceImage.gameObject.SetActive(true);
        Trans_SelectSkillInfo.gameObject.SetActive(false);
        Trans_ItemSelectInfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs each follow-up effect of a random battle event on the hero, one at a time. Each Run is
    /// awaited before the next starts, so effects apply in list order. A null data or a null effect
    /// list does nothing.
    /// </summary>
    private async Task _TriggerRandomEventEffects(BattleRandomEventData data)
    {
        if (data == null) return;
        // 完成战斗随机后续效果
        if (data.EventEffects != null)
        {
            for (int i = 0; i < data.EventEffects.Count; i++)
            {
                await data.EventEffects[i].Run(_heroRole);
            }
        }
    }

    /// <summary>
    /// Toggles the role info inspection mode, and only in the ActionShow or ActionPerform views; in
    /// any other view it only turns the HUD content on. _checkRoleInfoState records which side of
    /// the toggle is active. Calling this again from the Back button therefore leaves the mode.
    /// </summary>
    private void _SwitchToRoleInfoSelectState()
    {
        ActiveHudContent(true);
        if (ShowType == EShowType.ActionShow || ShowType == EShowType.ActionPerform)
        {
            // The selection list and the focused HUD element are reset on both entering and
            // leaving, so no stale role from an earlier pass keeps focus.
            _allNeedSelectRole.Clear();
            _selectHUDElement = null;

            // Leaving the mode: the Back button is cleared and hidden, target highlights are
            // removed, and the action menu comes back only in ActionShow, because ActionPerform
            // never showed it.
            if (_checkRoleInfoState)
            {
                Button_Back.onClick.RemoveAllListeners();
                Button_Back.gameObject.SetActive(false);

                _ClearAllRoleTargetSelectShow();

                if (ShowType == EShowType.ActionShow)
                {
                    Trans_SelectAction.gameObject.SetActive(true);
                }
                Trans_ShowRoleInfoButton.gameObject.SetActive(false);

                ActiveHudContent(false);
                _checkRoleInfoState = false;
            }
            else
            {
                // Entering the mode: Back closes the character info panel and calls this method
                // again. Since _checkRoleInfoState is true by then, that second call takes the
                // leaving branch.
                Button_Back.onClick.RemoveAllListeners();
                Button_Back.onClick.AddListener(() =>
                {
                    PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
                    _SwitchToRoleInfoSelectState();
                });

                Button_Back.gameObject.SetActive(true);
                _checkRoleInfoState = true;
                _CloseCharacterInfoPanel();
                // The item panel, character info panel and battle log would overlap the role
                // selection, so each is closed before the HUD target buttons are turned on.
                if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
                {
                    PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
                }

                if (Trans_BattleLog.gameObject.activeInHierarchy)
                {
                    HideBattleLog();
                }

                if (ShowType == EShowType.ActionShow)
                {
                    Trans_SelectAction.gameObject.SetActive(false);
                }
                ActiveHudContent(true);
                Trans_ShowRoleInfoButton.gameObject.SetActive(true);

                // Allies are added before current-wave enemies, and only roles that have a model
                // and a HUD. Each HUD's select callback stores the element as _selectHUDElement
                // and simulates pointer enter, and its second callback simulates pointer exit.
                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    var role = BattleHelper.FightContent.Allies[i];
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        role.Model.Hud.ActiveTargetSelectButton(true);

                        role.Model.Hud.SetSelectCallback((o) =>
                        {
                            _selectHUDElement = o;
                            o.OnPointerEnter(null);
                        }, (o) =>
                        {
                            o.OnPointerExit(null);
                        });

                        _allNeedSelectRole.Add(role);
                    }
                }

                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    var role = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (role.Model != null && role.Model.Hud != null)
                    {
                        role.Model.Hud.ActiveTargetSelectButton(true);

                        role.Model.Hud.SetSelectCallback((o) =>
                        {
                            _selectHUDElement = o;
                            o.OnPointerEnter(null);
                        }, (o) =>
                        {
                            o.OnPointerExit(null);
                        });
                        _allNeedSelectRole.Add(role);
                    }
                }

                // Initial focus goes to the role with the lowest PositionInBattle. OrderBy is a
                // stable sort, so on a tie the ally added first wins over an enemy in the same
                // position. With no eligible role, nothing is focused.
                if (_allNeedSelectRole.Count > 0)
                {
                    var role = _allNeedSelectRole.OrderBy(o => o.PositionInBattle).First();
                    role.Model.Hud.OnTargetSelected();
                }
            }
        }
    }

    /// <summary>
    /// Greys out the item and team-position buttons and rebuilds explicit left/right navigation
    /// along the row Equip → Item → ChangeTeamPos → BattleLog, skipping any disabled button. The
    /// item button is disabled when the hero has no item uses left. Team position is disabled when
    /// no changes are left or only one ally remains.
    /// </summary>
    private void _UpdateBottomButtonDisableState()
    {
        bool reorganizeItemDisable = _heroRole.ReorganizeItemCount == 0;
        bool changePosDisable = BattleHelper.FightContent.ChangePositionCount == 0 || BattleHelper.FightContent.Allies.Count == 1;

        Trans_DisableReorganizeItem.gameObject.SetActive(reorganizeItemDisable);
        Trans_DisableChangeTeamPos.gameObject.SetActive(changePosDisable);
        Button_ReorganizeItem.interactable = !reorganizeItemDisable;
        Button_ChangeTeamPos.interactable = !changePosDisable;

        // Unity's Navigation is a struct, so each button's navigation is copied, edited, and
        // assigned back. Editing the copy alone would have no effect.
        var equipNavigation = Button_ReorganizeEquip.navigation;
        // Example: items at 0 uses, two allies and one position change left. Equip's right then
        // goes to ChangeTeamPos, ChangeTeamPos's left goes back to Equip, and BattleLog's left
        // goes to ChangeTeamPos.
        if (reorganizeItemDisable)
        {
            //物品栏关掉了，如果换位也关了就跳转到战斗日志，否则换位
            if (changePosDisable)
            {
                equipNavigation.selectOnRight = Button_BattleLog;
            }
            else
            {
                equipNavigation.selectOnRight = Button_ChangeTeamPos;
            }
        }
        else
        {
            //改为物品栏
            equipNavigation.selectOnRight = Button_ReorganizeItem;
        }
        Button_ReorganizeEquip.navigation = equipNavigation;

        var itemNavigation = Button_ReorganizeItem.navigation;
        if (reorganizeItemDisable)
        {
            // A disabled button gets navigation mode None so the gamepad cursor cannot land on it.
            // Its neighbours already skip over it.
            itemNavigation.mode = Navigation.Mode.None;
        }
        else
        {
            itemNavigation.mode = Navigation.Mode.Explicit;
            itemNavigation.selectOnLeft = Button_ReorganizeEquip;
            if (changePosDisable)
            {
                itemNavigation.selectOnRight = Button_BattleLog;
            }
            else
            {
                itemNavigation.selectOnRight = Button_ChangeTeamPos;
            }
        }
        Button_ReorganizeItem.navigation = itemNavigation;

        var changePosNavigation = Button_ChangeTeamPos.navigation;
        if (changePosDisable)
        {
            changePosNavigation.mode = Navigation.Mode.None;
        }
        else
        {
            changePosNavigation.mode = Navigation.Mode.Explicit;
            changePosNavigation.selectOnRight = Button_BattleLog;
            if (reorganizeItemDisable)
            {
                changePosNavigation.selectOnLeft = Button_ReorganizeEquip;
            }
            else
            {
                changePosNavigation.selectOnLeft = Button_ReorganizeItem;
            }
        }
        Button_ChangeTeamPos.navigation = changePosNavigation;

        // BattleLog's left neighbour is the nearest enabled button on its left: ChangeTeamPos if
        // enabled, otherwise Item, and Equip when both are disabled.
        var battleLogNavigation = Button_BattleLog.navigation;
        if (changePosDisable)
        {
            if (reorganizeItemDisable)
            {
                battleLogNavigation.selectOnLeft = Button_ReorganizeEquip;
            }
            else
            {
                battleLogNavigation.selectOnLeft = Button_ReorganizeItem;
            }
        }
        else
        {
            battleLogNavigation.selectOnLeft = Button_ChangeTeamPos;
        }
        Button_BattleLog.navigation = battleLogNavigation;
    }

    /// <summary>
    /// Equip and item management share one UIItemManagementPanel instance, so this closes that
    /// shared panel whatever mode it was opened in.
    /// </summary>
    private void _CloseReorganizeEquipMenu()
    {
        PrefabSingleton<UIItemManagementPanel>.Instance.Close();
    }

    /// <summary>
    /// Opens the shared item panel in battle equip-change mode for the hero. The bottom row stops
    /// taking input only after the panel has finished opening.
    /// </summary>
    private async Task _OnClickReorganizeEquipButton()
    {
        _CloseReorganizeItemMenu();

        SetBackButtonLayer(5);
        await PrefabSingleton<UIItemManagementPanel>.Instance.Open(_heroRole, EItemManagementPanelMode.ChangeEquipInBattle);

        EnableBottomButtonInputResponse(false);
    }

    /// <summary>
    /// Closes the same shared panel as _CloseReorganizeEquipMenu.
    /// </summary>
    private void _CloseReorganizeItemMenu()
    {
        PrefabSingleton<UIItemManagementPanel>.Instance.Close();
    }

    /// <summary>
    /// Plays the button sound, then opens the item panel only while the hero has item uses left. At
    /// zero uses, a hint popup is shown instead and the bottom row stays usable.
    /// </summary>
    private async Task _OnClickReorganizeItemButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

        if (_heroRole.ReorganizeItemCount > 0)
        {
            _CloseReorganizeEquipMenu();
            await _ShowReorganizeItemPanel();

            EnableBottomButtonInputResponse(false);
        }
        else
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("道具使用次数耗尽提示");
        }
    }

    // 物品使用界面
    private async Task _ShowReorganizeItemPanel()
    {
        // The panel calls back with the chosen ConfigData entry index and two throw flags. The
        // selected item is read from the panel only while it is still open, and nothing happens if
        // no item is selected.
        UnityAction<int, bool, bool> callback = new UnityAction<int, bool, bool>((int configIndex, bool isNormalThrow, bool isWeaponThrow) =>
        {
            if (PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen)
            {
                PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
                var item = PrefabSingleton<UIItemManagementPanel>.Instance.SelectUsageItem;
                if (item != null)
                {
                    UseItemProcess(item, configIndex, isNormalThrow, isWeaponThrow);
                }
            }
        });

        SetBackButtonLayer(5);
        await PrefabSingleton<UIItemManagementPanel>.Instance.OpenOnItemUsageInBattle(_heroRole, callback);
    }

    /// <summary>
    /// 使用非消耗道具
    /// </summary>
    public async Task UseItemProcess(MOD_Dynamic_Item item, int index, bool isNormalThrow, bool isWeaponThrow)
    {
        if (item == null || item.Config == null) return;

        if (isNormalThrow)
        {
            await NormalThrowItemProcess(item);
        }
        else if (isWeaponThrow)
        {
            await WeaponThrowItemProcess(item);
        }
        else
        {
            // With no ConfigData entries the call returns before any selection state is set, so
            // the panel stays as it was.
            if (item.Config.ConfigData.Count <= 0)
            {
                return;
            }

            // The chosen item and entry index are stored on the panel before target choice, so the
            // later target confirmation knows which item and entry to apply.
            _selectItem = true;
            _curSelectItem = item;
            _curItemIndex = index;
            var itemData = item.Config.ConfigData[index];
            var targetSelect = itemData.TargetSelect;
            bool isEatItem = itemData.UseTag == EItemUseTag.Eat; // 吃食物的道具，选择其他角色的字段需要特殊判断
            // Despite the variable name, this is true for the five single-target kinds that need
            // the player to pick one role, not only the hero.
            bool needSelectMyself = targetSelect == ETargetSelect.All_Single || targetSelect == ETargetSelect.Self_Single || targetSelect == ETargetSelect.Enemy_Single || targetSelect == ETargetSelect.Ally_Single_ExceptSelf || targetSelect == ETargetSelect.All_Single_ExceptSelf;
            bool canSelectDeathRole = itemData.CanSelectDeathRole;
            if (needSelectMyself) //选择单人的情况，需要选取后才能继续
            {
                // Every case uses the same eligibility test: the role is alive or the entry allows
                // dead targets, it is not grabbed, and for Eat items its IsCanFood must be true.
                // For example, with one ally dead, Self_Single and canSelectDeathRole false, the
                // dead ally is left out.
                var filterRole = new List<BattleRole>();
                switch (targetSelect)
                {
                    case ETargetSelect.Self_Single:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                        }
                        break;

                    case ETargetSelect.Ally_Single_ExceptSelf:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && _heroRole != role && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                        }
                        break;
                    case ETargetSelect.Enemy_Single:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                        }
                        break;
                    case ETargetSelect.All_Single:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                        }
                        break;
                    case ETargetSelect.All_Single_ExceptSelf:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && _heroRole != role && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && _heroRole != role && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                        }
                        break;
                }

                // An extra role filter runs only when the entry has one with at least one rule.
                // Its FilterResult then replaces the candidate list entirely.
                if (itemData.TargetFilter != null && itemData.TargetFilter.RoleFilter.Count > 0)
                {
                    itemData.TargetFilter.Filter(_heroRole, filterRole);
                    filterRole = itemData.TargetFilter.FilterResult;
                }

                // The prompt text is a localized format filled with the item name, followed by a
                // line break and the item's full description.
                string text = string.Format(Singleton<LocalizationHandler>.Instance.GetGlobalValue("道具调整描述"), item.Name);
                text += "\n";
                text += item.GetFullDescribe();

                // The item menu is closed and the view switched to TargetSelect before the menu is
                // filled, so the target menu is built in the target select view. None is passed as
                // the action type because this is an item, not a skill.
                _CloseReorganizeItemMenu();
                await SwitchToShow(EShowType.TargetSelect);
                await ShowTargetSelectMenu(new LocalizationGlobalKeyData() { InputText = "道具调整" },
                                           new LocalizationGlobalKeyData() { InputText = text }, EBattleActionType.None, targetSelect,
                                           filterRole, canSelectDeathRole, 0, null, null, itemData, null, null);
            }
            else
            {
                var targets = new List<BattleRole>();
                // Target kinds that need no player choice are resolved here. Kinds not listed in
                // this switch leave targets empty, yet the effect below still runs and uses up an
                // item use.
                switch (targetSelect) //小范围的情况，可以直接获取效果目标
                {
                    case ETargetSelect.Self:
                        {
                            targets.Add(_heroRole);
                        }
                        break;

                    case ETargetSelect.Self_All:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    targets.Add(role);
                                }
                            }
                        }
                        break;

                    // Random kinds first build the eligible list, then add one role at a random
                    // index. If no role is eligible, targets stay empty.
                    case ETargetSelect.Self_Random:
                        {
                            var filterRole = new List<BattleRole>();
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                            if (filterRole.Count > 0)
                            {
                                var randomIndex = BattleHelper.RandomRange(0, filterRole.Count);
                                targets.Add(filterRole[randomIndex]);
                            }
                        }
                        break;

                    case ETargetSelect.Enemy_All:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    targets.Add(role);
                                }
                            }
                        }
                        break;

                    case ETargetSelect.Enemy_Random:
                        {
                            var filterRole = new List<BattleRole>();
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                            if (filterRole.Count > 0)
                            {
                                var randomIndex = BattleHelper.RandomRange(0, filterRole.Count);
                                targets.Add(filterRole[randomIndex]);
                            }
                        }
                        break;

                    case ETargetSelect.All:
                        {
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    targets.Add(role);
                                }
                            }
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    targets.Add(role);
                                }
                            }
                        }
                        break;

                    case ETargetSelect.All_Random:
                        {
                            var filterRole = new List<BattleRole>();
                            for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.Allies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                            for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                            {
                                var role = BattleHelper.FightContent.CurWaveEnemies[i];
                                var select = true;
                                var food = role.Data.SystemAttribute.IsCanFood.Value;
                                if (isEatItem) select = food;
                                if ((!role.IsDeath || canSelectDeathRole) && !role.IsGrabbed && select)
                                {
                                    filterRole.Add(role);
                                }
                            }
                            if (filterRole.Count > 0)
                            {
                                var randomIndex = BattleHelper.RandomRange(0, filterRole.Count);
                                targets.Add(filterRole[randomIndex]);
                            }
                        }
                        break;
                }

                // Same optional role filter as the single-target path, applied to the targets
                // collected here.
                if (itemData.TargetFilter != null && itemData.TargetFilter.RoleFilter.Count > 0)
                {
                    itemData.TargetFilter.Filter(_heroRole, targets);
                    targets = itemData.TargetFilter.FilterResult;
                }

                await TriggerReorganizeItemEffect(item, index, targets);
            }
        }
    }

    /// <summary>
    /// Applies one ConfigData entry of an item to the given targets and then updates the battle.
    /// _isUsingItem stops a second call, for example from a repeated click, while the first is
    /// still awaiting. The item use count is reduced before the effect runs.
    /// </summary>
    public async Task TriggerReorganizeItemEffect(MOD_Dynamic_Item item, int index, List<BattleRole> targets)
    {
        if (item == null) return;

        if (_isUsingItem) return;
        try
        {
            _isUsingItem = true;
            _heroRole.ReorganizeItemCount--;
            _CloseReorganizeItemMenu();
            await ShowBattleBaseUI();

            // The loop runs only the entry whose position equals index. An index outside the list
            // runs no entry, though the use count has already gone down.
            for (int i = 0; i < item.Config.ConfigData.Count; i++)
            {
                if (i == index)
                {
                    await item.Config.ConfigData[i].Use(item, _heroRole, targets, false);
                    break;
                }
            }

            // Career focus skills that trigger on item use fire after the item's own effect, with
            // the same targets and the item id.
            await CareerHelper.TriggerCareerFocusSkillEffect(_heroRole, ECareerEffectTrigger.UseItem,
                                                             targets, item.Id);

            // Item selection state is cleared here so a later action choice does not reuse this
            // item.
            _selectItem = false;
            _curItemIndex = 0;
            _curSelectItem = null;
            _itemUsageTargets.Clear();

            // Enemy lists are refreshed before CheckFightOver, so enemies killed or changed by the
            // item count when the fight end is checked.
            BattleHelper.FightContent.UpdateNextWaveEnemyState();
            await BattleHelper.FightContent.UpdateCurrentWaveEnemies(true);
            await BattleHelper.FightContent.CheckFightOver(true, true);
            _isUsingItem = false;
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            _isUsingItem = false;
        }
    }

    // 战斗行动界面点击
    private async Task _OnClickActionTypeButton(EBattleActionType type)
    {
        if (type == EBattleActionType.None) return;

        if (_isUsingItem) return; // 正在等待使用道具的时候不能选技能
        if (_heroRole.OffActionTypes.Contains(type)) return;

        // While the hero has the forced-escape buff and escape skills are allowed, every action
        // other than Escape is refused with a popup naming the escape trait.
        if (_canUseEscapeSkill && BuffHelper.HaveBuff(_heroRole, GameConstants.FORCE_ESCAPE_BUFF_ID) && type != EBattleActionType.Escape)
        {
            var trait = TraitHelper.GetTraitData(_heroRole, GameConstants.ESCAPE_TRAIT_ID);
            var text = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("战斗技能选取限制提示"),trait.Name);
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(text);
            return;
        }

        //逃跑
        if (type == EBattleActionType.Escape)
        {
            // Only a non-monster battle skill with the escape skill id can be used. The hero's
            // magic is unequipped and the escape skill equipped before the target data is read,
            // because the valid target data is computed from the hero's current state.
            var escapeSkill =
                _heroRole.Data.BattleSkills.Find(o => !o.IsMonsterSkill && o.Id == GameConstants.ESCAPE_SKILL_ID);
            if (escapeSkill != null)
            {
                _curActionType = type;

                await _heroRole.CurrentBehaviourData.UnEquipMagic();
                _heroRole.CurrentBehaviourData.ActionType = EBattleActionType.Escape;
                await _heroRole.CurrentBehaviourData.EquipSkill(escapeSkill);

                escapeSkill.UpdateValidTargetSelectData(_heroRole);
                var targetSelect = escapeSkill.CurValidTargetSelectData;
                var targetType = ETargetSelect.None;
                if (targetSelect != null)
                {
                    targetType = targetSelect.TargetType;
                }

                await SwitchToShow(EShowType.TargetSelect);

                // The escape target menu is given only the hero as a candidate, so escaping always
                // targets oneself.
                await ShowTargetSelectMenu(escapeSkill.NameKey, escapeSkill.NormalDesc, EBattleActionType.Escape,
                                           targetType, new List<BattleRole>() { _heroRole }, false, 0, escapeSkill, null, null, null, null);
            }
            else
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("暂无可用技能");
            }

            return;
        }

        //检查是否有法术
        bool hasAvailableSkill = false;
        if (type == EBattleActionType.Magic)
        {
            // Magic counts as available when the hero has any magic skills or any magic unlock
            // record. && binds tighter than ||, so the unlock record is checked even when
            // MagicSkills is null.
            hasAvailableSkill = _heroRole.Data.MagicSkills != null && _heroRole.Data.MagicSkills.Count > 0
                            || _heroRole.Data.MagicUnlockRecord.Count > 0;
        }
        else if (_heroRole.Data.BattleSkills != null &&
                 _heroRole.Data.BattleSkills.Find(o => o.Config != null && o.Config.ActionType == type) != null)
        {
            var availableSkillCount = 0;
            // Only skills whose configured action type matches are counted. Skills bound to
            // characters count only when _IsBindingCharacterSatisfy accepts the hero.
            var battleSkillDatas = _heroRole.Data.BattleSkills.FindAll(o =>
            {
                var con = o.Config != null && o.Config.ActionType == type;
                if (o.Config?.BindingCharacter == true)
                {
                    con &= _IsBindingCharacterSatisfy(_heroRole, o.Config);
                }

                return con;
            });
            if (battleSkillDatas != null)
            {
                foreach (var battleSkillData in battleSkillDatas)
                {
                    var reach = true;
                    var anyReach = false;
                    // With no ShowCheck list, reach stays true. With checks, reach is true only
                    // when every check passes, and anyReach when at least one does.
                    if (battleSkillData.Config.ShowCheck != null)
                    {
                        for (int j = 0; j < battleSkillData.Config.ShowCheck.Count; j++)
                        {
                            var checkLogic = battleSkillData.Config.ShowCheck[j];
                            if (!checkLogic.IsReach(_heroRole))
                            {
                                reach = false;
                            }
                            else
                            {
                                anyReach = true;
                            }
                        }
                    }

                    // && binds tighter than ||, so the skill counts when all checks pass, or when
                    // some pass and the config allows any-pass. Failing that, the else branch
                    // still counts any skill that is not a machining skill. Example: a
                    // non-machining skill with one of two checks failing still counts, but a
                    // machining skill in the same case does not.
                    if (reach || anyReach && battleSkillData.Config.AnyCheckReach)
                    {
                        availableSkillCount++;
                    }
                    else if (battleSkillData.Config != null && !battleSkillData.Config.IsMachiningSkill)
                    {
                        availableSkillCount++;
                    }
                }
            }

            hasAvailableSkill = availableSkillCount > 0;
        }

        // With nothing available, Magic and most types show a hint. Throw returns without any
        // popup.
        if (!hasAvailableSkill)
        {
            if (type == EBattleActionType.Magic)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("暂无法术");
            }
            else if (type != EBattleActionType.Throw)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("暂无可用技能");
            }

            return;
        }

        // The action type is stored before the menus change, because the skill select menu and
        // later UI read _curActionType.
        _curActionType = type;
        _CloseReorganizeEquipMenu();
        _CloseReorganizeItemMenu();
        HideBattleLog();
        await SwitchToShow(EShowType.ActionSelect);
        await _ShowSkillSelectMenu(type);

        // Called with null to clear the hover state left on the clicked action button once the
        // skill menu is up.
        OnActionButtonPointerExit(null);
    }

    /// <summary>
    /// Decides whether a role may use a skill bound to characters. In list mode, a partner entry
    /// with a positive PartnerId matches only partner roles with that config id, and other entries
    /// match only non-partner roles with that CharacterId. Otherwise the single BindingCharacterId
    /// must match. As a last check, a skill bound to the hero accepts the fight's Hero role.
    /// </summary>
    private bool _IsBindingCharacterSatisfy(BattleRole role, BattleSkillTableData config)
    {
        if (config == null || role == null || role.Data == null) return false;
        if (config.BindingCharacters && config.BindingDataList != null) // 指定列表
        {
            bool isPartner = role.Data.RoleType == ERoleType.Partner;
            for (int i = 0; i < config.BindingDataList.Count; i++)
            {
                var data = config.BindingDataList[i];
                // Example: an entry with IsPartner true and PartnerId 5 matches a partner whose
                // ConfigId is 5, but not a non-partner character that also has ConfigId 5.
                if (data.IsPartner && data.PartnerId > 0)
                {
                    if (isPartner && data.PartnerId == role.Data.ConfigId)
                    {
                        return true;
                    }
                }
                else
                {
                    if (data.CharacterId > 0 && !isPartner && data.CharacterId == role.Data.ConfigId)
                    {
                        return true;
                    }
                }
            }
        }
        else // 技能表的绑定
        {
            if (config.BindingCharacterId > 0 && config.BindingCharacterId == role.Data.ConfigId)
            {
                return true;
            }
        }

        // This check runs even when the list or id check failed, so a hero-bound skill is always
        // accepted for the hero.
        if (config.BindingHero && role == BattleHelper.FightContent.Hero)
        {
            return true;
        }

        return false;
    }

    //关闭选取界面
    private void _CloseSkillSelectMenu()
    {
        _selectSkillElement = null;
        _showUnselectableSkills = false;
        Trans_SkillSelect.gameObject.SetActive(false);
        _ClearBattleSkillSelectElement();
    }
}
