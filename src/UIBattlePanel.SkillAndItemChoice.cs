/*
 * Routes the hero's battle choice of a skill, an item, a throw, magic or a repeat of the last
 * action into target selection. Each path equips the choice on _heroRole.CurrentBehaviourData,
 * unequipping the other kind first. It then switches the panel to EShowType.TargetSelect, narrows
 * the candidate roles with show checks and the skill's target filter, and calls
 * ShowTargetSelectMenu. The shared state is the _isSkillElementClicking guard, the hovered and
 * selected element fields, and the throw flags. Both throw methods add the item to the skill first
 * and then reuse OnSelectItemFinish with a single TargetSelect filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cinemachine;
using Game.SkillData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Image = UnityEngine.UI.Image;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    /// <summary>
    /// Recycles every listed element back into Pool_BattleSkillSelectElement and then empties the
    /// list. A null list is left untouched.
    /// </summary>
    private void _ClearBattleSkillSelectElement()
    {
        if (null != _skillSelectElement)
        {
            _skillSelectElement.ForEach((o) =>
                {
                    Pool_BattleSkillSelectElement.Recycle(o.transform);
                }
            );
            // Clearing after recycling stops the list from still holding transforms that the pool
            // may hand out again.
            _skillSelectElement.Clear();

        }
    }

    /// <summary>
    /// Rebuilds the skill menu for the current action type. It does this only while a battle is
    /// running and an action type other than None is chosen; otherwise it does nothing.
    /// </summary>
    public async Task UpdateSkillSelectShow()
    {
        if (BattleHelper.IsInBattle && _curActionType != EBattleActionType.None)
        {
            await _ShowSkillSelectMenu(_curActionType);
        }
    }

    /// <summary>
    /// Forwards the flag to the hero's HUD. It silently does nothing if the hero, its model or its
    /// HUD is missing.
    /// </summary>
    void _ActiveLuckAtkButton(bool active)
    {
        if (_heroRole != null && _heroRole.Model != null && _heroRole.Model.Hud != null)
        {
            _heroRole.Model.Hud.ActiveLuckAtk(active);
        }
    }

    /// <summary>
    /// Sets the before and after cost text first, then awaits the HUD's state change, so the cost
    /// is already shown while the switch plays.
    /// </summary>
    async Task _SetLuckAtkState(bool active, int beforeValue, int afterValue)
    {
        if (_heroRole != null && _heroRole.Model != null && _heroRole.Model.Hud != null)
        {
            _heroRole.Model.Hud.ShowLuckAtkAttrCost(beforeValue, afterValue);
            await _heroRole.Model.Hud.SetLuckAtkState(active);
        }
    }

    /// <summary>
    /// Confirms a skill element. It ignores the click while luck attack is switching, while an
    /// earlier click is still awaiting, or when the element, hero or behaviour data is missing.
    /// </summary>
    async Task _OnClickBattleSkillSelectElement(BattleSkillSelectElement element)
    {
        if (_isSwitchingLuckAtk)
        {
            return;
        }
        if (_isSkillElementClicking)
        {
            return;
        }
        if (element == null || _heroRole == null || _heroRole.CurrentBehaviourData == null)
        {
            return;
        }

        try
        {
            // The flag is raised inside the try so that both the normal end and the catch lower it
            // again. Any click that arrives during the awaits below returns at the guard above.
            _isSkillElementClicking = true;
            
            //选中状态
            element.SetSelectState(true);

            // Magic elements and elements without skill data skip straight to the flag reset.
            // Magic reaches target selection through OnSelectMagicFinish instead.
            if (element.ActionType != EBattleActionType.Magic && element.SkillData != null)
            {
                // Magic is unequipped before the skill is equipped, and ActionType is set before
                // EquipSkill runs.
                await _heroRole.CurrentBehaviourData.UnEquipMagic();
                _heroRole.CurrentBehaviourData.ActionType = element.ActionType;
                await _heroRole.CurrentBehaviourData.EquipSkill(element.SkillData);

                bool needShowTargetPanel = true;
                // An item-using skill with no items picked yet does not open target selection. For
                // example, an empty SelectItems sets needShowTargetPanel to false.
                if (element.SkillData.IsUseItem)
                {
                    if (element.SkillData.SelectItems == null || element.SkillData.SelectItems.Count == 0)
                    {
                        needShowTargetPanel = false;
                    }
                }

                // Throw actions never open target selection here. NormalThrowItemProcess and
                // WeaponThrowItemProcess reach it through OnSelectItemFinish.
                if (needShowTargetPanel && element.ActionType != EBattleActionType.Throw)
                {
                    await SwitchToShow(EShowType.TargetSelect);

                    // UpdateValidTargetSelectData has to run before CurValidTargetSelectData is
                    // read, or the read would return stale data.
                    element.SkillData.UpdateValidTargetSelectData(_heroRole);
                    MOD.TargetSelectData selectData = element.SkillData.CurValidTargetSelectData;

                    var filterRole = new List<Game.BattleRole>();
                    // With a filter, this keeps only the FilterRole entries that also appear in
                    // TargetSelectCheckFilterRole, in FilterRole's order. For example, FilterRole
                    // [A,B,C] with check list [C,A] gives [A,C]. If the check list is null or
                    // empty, the candidate list stays empty. Without a filter, every FilterRole
                    // entry is copied.
                    if (element.SkillData.HaveTargetSelectFilter)
                    {
                        if (element.SkillData.TargetSelectCheckFilterRole != null &&
                            element.SkillData.TargetSelectCheckFilterRole.Count > 0)
                        {
                            for (int i = 0; i < element.FilterRole.Count; i++)
                            {
                                var role = element.FilterRole[i];
                                if (element.SkillData.TargetSelectCheckFilterRole.Contains(role))
                                {
                                    filterRole.Add(role);
                                }
                            }
                        }
                    }
                    else
                    {
                        filterRole.AddRange(element.FilterRole);
                    }

                    // The target type stays None when there is no select data.
                    ETargetSelect targetSelect = ETargetSelect.None;
                    if (selectData != null)
                    {
                        targetSelect = selectData.TargetType;
                    }

                    // count stays 0 unless the weapon rolls random targets. When
                    // UseWeaponTargetType is set and the main-hand weapon config exists, the
                    // weapon's TargetSelect overrides the skill's type. RandomCount is passed on
                    // only when DifferentRondom is set.
                    int count = 0;
                    if (selectData.UseWeaponTargetType)
                    {
                        if (element.SkillData.MasterHandWeapon != null && element.SkillData.MasterHandWeapon.Config != null && element.SkillData.MasterHandWeapon.Config.Weapon != null)
                        {
                            targetSelect = element.SkillData.MasterHandWeapon.Config.Weapon.TargetSelect;
                            if (element.SkillData.MasterHandWeapon.Config.Weapon.DifferentRondom)
                            {
                                count = element.SkillData.MasterHandWeapon.Config.Weapon.RandomCount;
                            }
                        }
                    }
                    
                    // The description prefers NormalDescKey when its text is non-empty, then
                    // EffectDesc, and is otherwise null. The same choice is repeated in the
                    // methods below.
                    LocalizationKeyData desc = null;

                    if (element.SkillData.NormalDescKey != null && !string.IsNullOrEmpty(element.SkillData.NormalDescKey.InputText))
                    {
                        desc = element.SkillData.NormalDescKey;
                    }

                    else if (element.SkillData.EffectDesc != null && !string.IsNullOrEmpty(element.SkillData.EffectDesc.InputText))
                    {
                        desc = element.SkillData.EffectDesc;
                    }


                    await ShowTargetSelectMenu(element.SkillData.NameKey, desc, element.ActionType, targetSelect,
                        filterRole, selectData.CanChooseDeathRole, count, element.SkillData);
                }

            }
            
            // Clearing the hovered element after confirming stops the info panel state from
            // pointing at an element that has already been used.
            _curSelectSkillElement = null;
            _isSkillElementClicking = false;
        }
        catch(Exception e)
        {
            // On failure only the click guard is reset and the message is logged. The element's
            // selected state and _curSelectSkillElement stay as they were.
            _isSkillElementClicking = false;
            Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// On hover, records the element, shows the info root, and deselects every element before
    /// selecting this one, so only one stays highlighted.
    /// </summary>
    void _OnSkillSelectPointerEnter(BattleSkillSelectElement element)
    {
        _curSelectSkillElement = element;
        Trans_SelectSkillInfo.gameObject.SetActive(true);
        _skillSelectElement.ForEach((o) =>
        {
            o.SetSelectState(false);
        });
        element.SetSelectState(true);

        if (element.SkillData != null)
        {
            LocalizationKeyData desc = null;
            if (element.SkillData.NormalDescKey != null && !string.IsNullOrEmpty(element.SkillData.NormalDescKey.InputText))
            {
                desc = element.SkillData.NormalDescKey;
            }
            else if (element.SkillData.EffectDesc != null && !string.IsNullOrEmpty(element.SkillData.EffectDesc.InputText))
            {
                desc = element.SkillData.EffectDesc;
            }
            
            // The four trailing arguments are null because a plain skill hover has no extra info
            // to pass.
            _ShowSelectSkillInfo(element.SkillData.NameKey, desc, element.ActionType, element.SkillData, null, null, null, null);
        }
    }

    /// <summary>
    /// Removes only the highlight; the info panel and _curSelectSkillElement are left unchanged.
    /// </summary>
    void _OnSkillSelectPointerExit(BattleSkillSelectElement element)
    {
        element.SetSelectState(false);
    }

    /// <summary>
    /// Behaves like a hover and also remembers the element, which OnConfirmSkillSelect later uses.
    /// </summary>
    void _OnSkillSelectSelected(BattleSkillSelectElement element)
    {
        _OnSkillSelectPointerEnter(element);
        _selectSkillElement = element;
    }
    
    /// <summary>
    /// Confirms the remembered element unless it is masked. It does nothing if no element has been
    /// selected through _OnSkillSelectSelected.
    /// </summary>
    public void OnConfirmSkillSelect()
    {
        if (_selectSkillElement != null)
        {
            if (!_selectSkillElement.Masked)
            {
                _OnClickBattleSkillSelectElement(_selectSkillElement);
            }
        }
    }

    /// <summary>
    /// Toggles the display of unusable skills, but only while the action menu is showing. The
    /// display is refreshed after the flag flips.
    /// </summary>
    public void OnShowCannotUseSkillElement()
    {
        if (ShowType == EShowType.ActionSelect)
        {
            _showUnselectableSkills = (!_showUnselectableSkills);
            _UpdateUnselectableSkillShowOnStateChanged();
        }
    }

    /// <summary>
    /// Closes the item panel, then looks for the hero's non-monster skill with THROW_SKILL_ID. If
    /// there is no such skill, nothing further happens, although the panel is already closed.
    /// </summary>
    public async Task NormalThrowItemProcess(MOD_Dynamic_Item item)
    {
        if (item == null)
        {
            return;
        }
        
        PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        var throwSkill = _heroRole.Data.BattleSkills.Find(o => !o.IsMonsterSkill && o.Id == GameConstants.THROW_SKILL_ID);
        if (throwSkill != null)
        {
            // The flag is set before any await, so it is already in place while equipping and
            // target selection run.
            _normalThrowItem = true;
            
            await _heroRole.CurrentBehaviourData.UnEquipMagic();
            _heroRole.CurrentBehaviourData.ActionType = EBattleActionType.Throw;
            await _heroRole.CurrentBehaviourData.EquipSkill(throwSkill);
            // The item is added before OnSelectItemFinish runs. That method reads SelectItems[0]
            // only when exactly one item and one filter are present.
            _heroRole.CurrentBehaviourData.BattleSkillData.AddSelectItem(new List<MOD_Dynamic_Item>(){item});
            BattleSkillEvent.OpenItemSelectOption.ItemFilterData filter = new BattleSkillEvent.OpenItemSelectOption.ItemFilterData();
            filter.FilterType = BattleSkillEvent.OpenItemSelectOption.EItemFilterType.TargetSelect;
            
            // Effect index 0 and isThrowItem true send OnSelectItemFinish into its throw-config
            // branch.
            await OnSelectItemFinish(new List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>() { filter }, 0, true, false);
        }

    }
    
    /// <summary>
    /// Mirrors the normal throw but uses WEAPON_THROW_SKILL_ID, sets _weaponThrowItem, and passes
    /// isWeaponThrow so the item's weapon config drives targeting.
    /// </summary>
    public async Task WeaponThrowItemProcess(MOD_Dynamic_Item item)
    {
        if (item == null)
        {
            return;
        }
        
        PrefabSingleton<UIItemManagementPanel>.Instance.Close(true);
        var throwSkill = _heroRole.Data.BattleSkills.Find(o => !o.IsMonsterSkill && o.Id == GameConstants.WEAPON_THROW_SKILL_ID);
        if (throwSkill != null)
        {
            _weaponThrowItem = true;
            
            await _heroRole.CurrentBehaviourData.UnEquipMagic();
            _heroRole.CurrentBehaviourData.ActionType = EBattleActionType.Throw;
            await _heroRole.CurrentBehaviourData.EquipSkill(throwSkill);
            _heroRole.CurrentBehaviourData.BattleSkillData.AddSelectItem(new List<MOD_Dynamic_Item>(){item});
            BattleSkillEvent.OpenItemSelectOption.ItemFilterData filter = new BattleSkillEvent.OpenItemSelectOption.ItemFilterData();
            filter.FilterType = BattleSkillEvent.OpenItemSelectOption.EItemFilterType.TargetSelect;
            
            await OnSelectItemFinish(new List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>() { filter }, 0, false, true);
        }
    }

    /// <summary>
    /// Goes on only when the usage panel's selection count equals needSelectCount exactly. For
    /// example, with 2 needed and 1 picked, nothing happens and no sound plays.
    /// </summary>
    void _OnFinishThrowItemSelect(int needSelectCount, int seletEffectIndex)
    {
        if (PrefabSingleton<UIItemUsagePanel>.Instance.SelectElements.Count == needSelectCount)
        {
            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
            List<MOD_Dynamic_Item> itemList = new List<MOD_Dynamic_Item>();
            for (int i = 0; i < PrefabSingleton<UIItemUsagePanel>.Instance.SelectElements.Count; i++)
            {
                itemList.Add(PrefabSingleton<UIItemUsagePanel>.Instance.SelectElements[i].ItemData);
            }

            var skillData = _heroRole.CurrentBehaviourData.BattleSkillData;
            // Picked items are added only when the equipped skill is an item skill.
            if (skillData != null && skillData.IsItemSkill)
            {
                skillData.AddSelectItem(itemList);
            }

            BattleSkillEvent.OpenItemSelectOption.ItemFilterData filter = new BattleSkillEvent.OpenItemSelectOption.ItemFilterData();
            filter.FilterType = BattleSkillEvent.OpenItemSelectOption.EItemFilterType.TargetSelect;
            // Passes the chosen effect index with isThrowItem true, so OnSelectItemFinish takes
            // the throw branch if the single item can be thrown.
            OnSelectItemFinish(new List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData>() { filter }, seletEffectIndex, true, false);
        }
    }

    /// <summary>
    /// Repeats the hero's last recorded action. A missing record or an action type of None shows
    /// the unavailable popup instead.
    /// </summary>
    private async void _OnClickUseLastSkillButton()
    {
        var lastRecord = _heroRole.LastSkillRecord;
        if (lastRecord == null || lastRecord.ActionType == EBattleActionType.None)
        {
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("行动不可用提示");
            return;
        }

        // While escape is allowed and the force-escape buff is on, any last action other than
        // Escape is refused with a popup that names the escape trait.
        if (_canUseEscapeSkill && BuffHelper.HaveBuff(_heroRole, GameConstants.FORCE_ESCAPE_BUFF_ID) &&
            lastRecord.ActionType != EBattleActionType.Escape)
        {
            MOD_Dynamic_Trait escapeTrait = TraitHelper.GetTraitData(_heroRole, GameConstants.ESCAPE_TRAIT_ID);
            string desc = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("战斗技能选取限制提示", ""),
                escapeTrait.Name);
            await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(desc);
            return;
        }
            
        // Magic, Throw and Escape reopen their action-type menu rather than repeating the exact
        // earlier choice.
        if (lastRecord.ActionType == EBattleActionType.Magic)
        {
            await _OnClickActionTypeButton(EBattleActionType.Magic);
        }
        else if (lastRecord.ActionType == EBattleActionType.Throw)
        {
            await _OnClickActionTypeButton(EBattleActionType.Throw);
        }else if (lastRecord.ActionType == EBattleActionType.Escape)
        {
            await _OnClickActionTypeButton(EBattleActionType.Escape);
        }
        else if (lastRecord.BattleSkillData != null)
        {
            // Other action types with skill data repeat the skill directly, with the same equip
            // and target flow as a click.
            _curActionType = lastRecord.ActionType;
            
            //执行对象
            var resultRole = new List<Game.BattleRole>();
            // Candidates start as every ally followed by the current wave's enemies.
            resultRole.AddRange(BattleHelper.FightContent.Allies);
            resultRole.AddRange(BattleHelper.FightContent.CurWaveEnemies);
            
            //过滤Check
            List<Game.BattleRole> showCheckFilterRole = new List<Game.BattleRole>();
            var skill = lastRecord.BattleSkillData;

            //技能执行条件
            bool actionPass = true;
            
            //技能显示条件
            bool showPass = false;
            // Each reached check sets showPass, and a reached role-filter check also adds its
            // FilterResult. Each unreached check clears actionPass unless AnyCheckReach is set.
            // For example, with 3 checks where the second fails, an all-must-pass skill is refused
            // but an AnyCheckReach skill goes on. A null ShowCheck leaves showPass false, so
            // AnyCheckReach skills are then refused.
            if (skill.Config.ShowCheck != null)
            {
                for (int i = 0; i < skill.Config.ShowCheck.Count; i++)
                {
                    if (skill.Config.ShowCheck[i].IsReach(_heroRole))
                    {
                        if (skill.Config.ShowCheck[i] is BattleSkillEvent.FilterCheck)
                        {
                            BattleSkillEvent.FilterCheck filterCheck = skill.Config.ShowCheck[i] as BattleSkillEvent.FilterCheck;
                            
                            //找目标
                            if (filterCheck.FilterType ==
                                BattleSkillEvent.FilterCheck.EFilterType.RoleFilter)
                            {
                                if (filterCheck.RoleFilter != null)
                                {
                                    showCheckFilterRole.AddRange(filterCheck.RoleFilter.FilterResult);
                                }
                            }
                        }
                        
                        showPass = true;
                    }
                    else
                    {
                        if (!skill.Config.AnyCheckReach)
                        {
                            actionPass = false;
                        }
                    }
                }
            }

            if ((!skill.Config.AnyCheckReach && !actionPass) || skill.Config.AnyCheckReach && !showPass)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("行动不可用提示");
                return;
            }

            // Roles from reached filter checks replace the ally and enemy pool entirely.
            if (showCheckFilterRole.Count > 0)
            {
                //满足显示条件时，改变执行对象
                resultRole.Clear();
                resultRole.AddRange(showCheckFilterRole);
            }
            
            // The unequip, ActionType and equip order matches the click path.
            await _heroRole.CurrentBehaviourData.UnEquipMagic();
            _heroRole.CurrentBehaviourData.ActionType = lastRecord.ActionType;
            await _heroRole.CurrentBehaviourData.EquipSkill(skill);

            await SwitchToShow(EShowType.TargetSelect);

            skill.UpdateValidTargetSelectData(_heroRole);
            MOD.TargetSelectData selectData = skill.CurValidTargetSelectData;

            var filterRole = new List<Game.BattleRole>();
            // Narrows the candidates by the skill's check list. When a filter exists but its list
            // is empty, no candidates remain.
            if (skill.HaveTargetSelectFilter)
            {
                if (skill.TargetSelectCheckFilterRole.Count > 0)
                {
                    for (int i = 0; i < resultRole.Count; i++)
                    {
                        var role = resultRole[i];
                        if (skill.TargetSelectCheckFilterRole.Contains(role))
                        {
                            filterRole.Add(role);
                        }
                    }
                }
            }
            else
            {
                filterRole.AddRange(resultRole);
            }

            int count = 0;
            // Here TargetType is read from selectData without the null fallback used in the click
            // path.
            ETargetSelect targetSelect = selectData.TargetType;
            if (selectData.UseWeaponTargetType)
            {
                if (skill.MasterHandWeapon != null && skill.MasterHandWeapon.Config != null && skill.MasterHandWeapon.Config.Weapon != null)
                {
                    targetSelect = skill.MasterHandWeapon.Config.Weapon.TargetSelect;
                    if (skill.MasterHandWeapon.Config.Weapon.DifferentRondom)
                    {
                        count = skill.MasterHandWeapon.Config.Weapon.RandomCount;
                    }
                }
            }


            LocalizationKeyData desc = null;
            
            if (skill.NormalDescKey != null && !string.IsNullOrEmpty(skill.NormalDescKey.InputText))
            {
                desc = skill.NormalDescKey;
            }
            else if (skill.EffectDesc != null && !string.IsNullOrEmpty(skill.EffectDesc.InputText))
            {
                desc = skill.EffectDesc;
            }


            await ShowTargetSelectMenu(skill.NameKey, desc, lastRecord.ActionType, targetSelect, filterRole, selectData.CanChooseDeathRole, count, skill);




        }

        // Clears the last-button hover state on every path that reaches the end. The early-return
        // popups skip it.
        OnUseLastButtonPointerExit(null);
    }

    public void OnClickLuckAtkButton()
    {
        _OnClickLuckAtkButton();
    }

    /// <summary>
    /// Works out the target pool and target type for an item-based skill, then opens target
    /// selection. It returns early unless the equipped skill is an item skill or uses items.
    /// </summary>
    public async Task OnSelectItemFinish(List<BattleSkillEvent.OpenItemSelectOption.ItemFilterData> filterList, int selectEffectIndex, bool isThrowItem, bool isWeaponThrow)
    {
        var skillData = _heroRole.CurrentBehaviourData.BattleSkillData;
        if (filterList == null || skillData == null || !(skillData.IsItemSkill || skillData.IsUseItem))
        {
            return;
        }

        var nameKey = skillData.NameKey;
        // descKey starts as NormalDescKey, so when both keys are empty it stays that key rather
        // than null.
        var descKey = skillData.NormalDescKey;
         
        if (skillData.NormalDescKey != null && !string.IsNullOrEmpty(skillData.NormalDescKey.InputText))
        {
            descKey = skillData.NormalDescKey;
        }
        else if (skillData.EffectDesc != null && !string.IsNullOrEmpty(skillData.EffectDesc.InputText))
        {
            descKey = skillData.EffectDesc;
        }

        // Each array has one slot. Only the throw branches fill nameParams[0], and descParams is
        // passed with its slot unset.
        var nameParams = new object[1];
        var descParams = new object[1];
        var resultRole = new List<Game.BattleRole>();
        resultRole.AddRange(BattleHelper.FightContent.Allies);
        resultRole.AddRange(BattleHelper.FightContent.CurWaveEnemies);
        
        //过滤Check
        List<Game.BattleRole> showCheckFilterRole = new List<Game.BattleRole>();

        // Unlike the last-skill path, checks here only gather roles and never refuse the action.
        if (skillData.Config.ShowCheck != null)
        {
            for (int i = 0; i < skillData.Config.ShowCheck.Count; i++)
            {
                //技能显示条件
                if (skillData.Config.ShowCheck[i].IsReach(_heroRole))
                {
                    if (skillData.Config.ShowCheck[i] is BattleSkillEvent.FilterCheck)
                    {
                        BattleSkillEvent.FilterCheck filterCheck = skillData.Config.ShowCheck[i] as BattleSkillEvent.FilterCheck;
                            
                        //找目标
                        if (filterCheck.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter)
                        {
                            if (filterCheck.RoleFilter != null)
                            {
                                showCheckFilterRole.AddRange(filterCheck.RoleFilter.FilterResult);
                            }
                        }
                    }
                }
            }
        }

        if (showCheckFilterRole.Count > 0)
        {
            //满足显示条件时，改变执行对象
            resultRole.Clear();
            resultRole.AddRange(showCheckFilterRole);
        }

        ETargetSelect targetType = ETargetSelect.None;
        // With UseItemTargetType set, the item picks the target type only when exactly one item
        // and one TargetSelect filter are present. For example, two selected items leave
        // targetType as None.
        if (skillData.Config.UseItemTargetType)
        {
            if (skillData.SelectItems.Count == 1 && filterList.Count == 1)
            {
                var item = skillData.SelectItems[0];
                if (filterList[0].FilterType == BattleSkillEvent.OpenItemSelectOption.EItemFilterType.TargetSelect)
                {
                    if (isThrowItem)
                    {
                        // Requires the CanThrow attribute and a throw config. The throw config
                        // becomes EffectItemInfo, and a throw target filter with role filters
                        // replaces the pool with its FilterResult.
                        if (item.HaveAttr(EItemAttr.CanThrow) && item.Config.ThrowConfigData != null)
                        {
                            targetType = item.Config.ThrowConfigData.TargetSelect;
                            skillData.EffectItemInfo = item.Config.ThrowConfigData;
                            if (item.Config.ThrowConfigData.TargetFilter != null && item.Config.ThrowConfigData.TargetFilter.RoleFilter.Count > 0)
                            {
                                item.Config.ThrowConfigData.TargetFilter.Filter(_heroRole, resultRole);
                                resultRole = item.Config.ThrowConfigData.TargetFilter.FilterResult;
                            }
                            
                            // The title becomes the throw title key with the item's name as its
                            // parameter, and the description is built from the item's throw text.
                            nameKey = new LocalizationGlobalKeyData()
                            {
                                InputText = "投掷技能标题"
                            };
                            nameParams[0] = item.NameKey;

                            descKey = new LocalizationGlobalKeyData()
                            {
                                InputText = item.GetThrowDescription()
                            };
                        }
                    }
                    else if(isWeaponThrow)
                    {
                        if (item.Config.Weapon != null)
                        {
                            // Any all-target weapon type (All, Enemy_All, Self_All) maps to
                            // Enemy_All and every other type maps to Enemy_Single, so weapon
                            // throws aim only at enemies. For example, Self_All becomes Enemy_All.
                            // EffectItemInfo is not changed in this branch.
                            if (item.Config.Weapon.TargetSelect == ETargetSelect.All || item.Config.Weapon.TargetSelect == ETargetSelect.Enemy_All || item.Config.Weapon.TargetSelect == ETargetSelect.Self_All)
                            {
                                targetType = ETargetSelect.Enemy_All;
                            }
                            else
                            {
                                targetType = ETargetSelect.Enemy_Single;
                            }
                            
                            nameKey = new LocalizationGlobalKeyData()
                            {
                                InputText = "投掷技能标题"
                            };
                            nameParams[0] = item.NameKey;

                            descKey = new LocalizationGlobalKeyData()
                            {
                                InputText = item.GetWeaponThrowDescription()
                            };
                        }
                    }
                    else
                    {
                        // Picks the config entry at selectEffectIndex. An index past the end, such
                        // as 2 with two entries, matches nothing and leaves targetType as None.
                        for (int i = 0; i < item.Config.ConfigData.Count; i++)
                        {
                            var data = item.Config.ConfigData[i];
                            if (i == selectEffectIndex)
                            {
                                targetType = data.TargetSelect;
                                skillData.EffectItemInfo = data;
                                if (data.TargetFilter != null && data.TargetFilter.RoleFilter.Count > 0)
                                {
                                    data.TargetFilter.Filter(_heroRole, resultRole);
                                    resultRole = data.TargetFilter.FilterResult;
                                }
                                break;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Without an item target type, the skill's own target data applies. Its filter narrows
            // the pool only when at least one role matches; otherwise the full pool is kept,
            // unlike the other paths, where no match leaves the list empty.
            skillData.UpdateValidTargetSelectData(_heroRole);
            MOD.TargetSelectData selectData = skillData.CurValidTargetSelectData;

            if (skillData.HaveTargetSelectFilter)
            {
                if (skillData.TargetSelectCheckFilterRole.Count > 0)
                {
                    var filterRole = new List<Game.BattleRole>();
                    for (int i = 0; i < resultRole.Count; i++)
                    {
                        var role = resultRole[i];
                        if (skillData.TargetSelectCheckFilterRole.Contains(role))
                        {
                            filterRole.Add(role);
                        }
                    }

                    if (filterRole.Count > 0)
                    {
                        resultRole.Clear();
                        resultRole.AddRange(filterRole);
                    }
                }
            }

            targetType = selectData.TargetType;
        }

        // The item info and usage panel are hidden before the switch, so they don't stay open over
        // target selection.
        Trans_ItemSelectInfo.gameObject.SetActive(false);
        PrefabSingleton<UIItemUsagePanel>.Instance.Close();

        await SwitchToShow(EShowType.TargetSelect);

        // Item targeting never allows dead roles and uses no random count. The effect info and
        // both parameter arrays are passed through.
        await ShowTargetSelectMenu(nameKey, descKey, _heroRole.CurrentBehaviourData.ActionType, targetType, resultRole, false, 0, skillData, null, skillData.EffectItemInfo, nameParams, descParams);
    }

    /// <summary>
    /// Closes the magic panel, unequips any skill and equips the magic, the mirror of the skill
    /// paths. filterResult must be non-null because both branches read it.
    /// </summary>
    public async Task OnSelectMagicFinish(MagicSkillData data, List<Game.BattleRole> filterResult)
    {
        if (data == null)
        {
            return;
        }
        
        PrefabSingleton<UIMagicInfoPanel>.Instance.Close();
        
        await _heroRole.CurrentBehaviourData.UnEquipSkill();
        await _heroRole.CurrentBehaviourData.EquipMagic(data);

        await SwitchToShow(EShowType.TargetSelect);

        data.UpdateValidTargetSelectData(_heroRole, null);
        MOD.TargetSelectData selectData = data.CurValidTargetSelectData;

        var filterRole = new List<Game.BattleRole>();
        // Narrows with the same rule as skills: with a filter, only roles also in the check list
        // are kept, and none are kept if that list is empty.
        if (data.HaveTargetSelectFilter)
        {
            if (data.TargetSelectCheckFilterRole.Count > 0)
            {
                for (int i = 0; i < filterResult.Count; i++)
                {
                    var role = filterResult[i];
                    if (data.TargetSelectCheckFilterRole.Contains(role))
                    {
                        filterRole.Add(role);
                    }
                }
            }
        }
        else
        {
            filterRole.AddRange(filterResult);
        }
        
        LocalizationKeyData desc = null;
        
        if (data.NormalDescKey != null && !string.IsNullOrEmpty(data.NormalDescKey.InputText))
        {
            desc = data.NormalDescKey;
        }
        else if (data.EffectDesc != null && !string.IsNullOrEmpty(data.EffectDesc.InputText))
        {
            desc = data.EffectDesc;
        }


        // The skill-data argument is null and the magic data goes in the last slot, so the menu
        // treats this choice as magic.
        await ShowTargetSelectMenu(data.NameKey, desc, EBattleActionType.Magic, selectData.TargetType, filterRole,
            selectData.CanChooseDeathRole, 0, null, data);
    }

    /// <summary>
    /// Toggles between the plain description text and the check details. The check value root
    /// appears only when details are shown and the skill needs a dice check. The button height is
    /// recomputed after every visibility change.
    /// </summary>
    public void OnClickSwitchSelectSkillShowButton()
    {
        PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);
        _isSkillCheckDetailShow = !_isSkillCheckDetailShow;
        Text_SelectSkillInfo.gameObject.SetActive(!_isSkillCheckDetailShow);
        Trans_CheckValueRoot.gameObject.SetActive(_isSkillCheckDetailShow && _skillNeedDiceCheck);
        _checkDetailElements.ForEach((o) =>
        {
            o.gameObject.SetActive(_isSkillCheckDetailShow);
        });
        _checkLineElements.ForEach((o) =>
        {
            o.gameObject.SetActive(_isSkillCheckDetailShow);
        });

        _UpdateSwitchSelectSkillShowButtonHeight();
        
    }
}
