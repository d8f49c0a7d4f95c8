/*
 * Builds the hero's battle skill list for a chosen action type and handles the luck-enhancement
 * toggle that changes its preview. _ShowSkillSelectMenu first sets the luck preview for every type
 * except Magic. Magic opens the magic panel, and Throw builds no list. Every other type is sorted
 * into three buckets: usable, red-tip and unselectable. _SetSkillSelectButtonElement then turns
 * each bucket into pooled elements in that order. _skillSelectElement, _curSelectSkillElement and
 * _showUnselectableSkills are shared with the toggle and refresh methods, which read the list
 * built here to refresh dice display, hover state and the visibility of masked entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using Game.SkillData;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    #region   选择角色技能面板
    /// <summary>
    /// 选择角色技能
    /// </summary>
    /// <returns></returns>
    public async Task _ShowSkillSelectMenu(EBattleActionType type)
    {
        // None shows nothing and leaves earlier selection state and elements untouched.
        if (type == EBattleActionType.None)
        {
            return;
        }

        // Both selection references and the old elements are dropped before rebuilding, so nothing
        // from a previous menu stays selected.
        _curSelectSkillElement = null;
        _selectSkillElement    = null;

        _ClearBattleSkillSelectElement();

        // Only Skill and Attack show the list container. For other types that are neither Magic
        // nor Throw, elements are still built but their container stays hidden.
        Trans_SkillSelect.gameObject.SetActive(type == EBattleActionType.Skill 
                                               || type == EBattleActionType.Attack);

        bool useLuckAtk = false;
        if (type != EBattleActionType.Magic)
        {
            // Luck enhancement is previewed as on only if the role's flag is set and current luck
            // covers the configured cost.
            useLuckAtk = _heroRole.UseLuckAtk &
                         _heroRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck) >= BattleConfig.Instance.LuckAtkCost;

            int curLuck = _heroRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
            bool isZlhpSpRole = false;

            // 该角色不因幸运消耗不足而无法施展技能或强化
            if (TraitHelper.HaveTrait(_heroRole, GameConstants.HATE_THEOLOGY_TRAIT_ID))
            {
                MOD_Dynamic_Trait traitState = TraitHelper.GetTraitData(_heroRole, GameConstants.HATE_THEOLOGY_TRAIT_ID);
                if (traitState!=null && traitState.CurrentState == ETraitState.Wake
                    && _heroRole.Data != null && _heroRole.Data.SanState == ESanState.Collapse)
                    isZlhpSpRole = true;
            }

            // Worked example: with luck 7 and cost 3, usedCost is 4; with luck 2 it is Max(-1, 0)
            // = 0. With LuckAtkNoCost, or when the hate-theology trait is awake while sanity is in
            // Collapse, nothing is deducted and usedCost is 7.
            int usedCost = _heroRole.LuckAtkNoCost || isZlhpSpRole ? curLuck : Mathf.Max(curLuck - BattleConfig.Instance.LuckAtkCost, 0);

            await _SetLuckAtkState(useLuckAtk, curLuck, usedCost);
        }

        //魔法
        if (type == EBattleActionType.Magic)
        {
            SetBackButtonLayer(99);
            // The panel is awaited, so MagicChangedInBattle is reset only after Open completes.
            await UIMagicInfoPanel.Instance.Open(_heroRole, true, null, false, false, false);
            
            if (_heroRole != null)
            {
                _heroRole.MagicChangedInBattle = false;
            }
        }
        //符咒不走当前流程
        else if (type != EBattleActionType.Throw)
        {
            //技能
            var skills = _heroRole.Data.BattleSkills.FindAll(a => a.Config.ActionType == type);
            // Lower ShowPriority values sort first, and the three buckets built below keep this
            // order within each.
            skills.Sort((a, b) => { return a.ShowPriority.CompareTo(b.ShowPriority); });

            if (skills != null)
            {
                List<SkillInfoElementData> canUseSkill    = new List<SkillInfoElementData>();
                List<SkillInfoElementData> redTipSkill    = new List<SkillInfoElementData>();
                List<SkillInfoElementData> noneOptionSkill = new List<SkillInfoElementData>();

                foreach (var skill in skills)
                {
                    SkillInfoElementData skillInfoElementData = new SkillInfoElementData();
                    List<BattleRole> allTargets = new List<BattleRole>();
                    // By default a skill targets every ally plus every enemy of the current wave.
                    // This is replaced below if a passing role filter supplied targets.
                    allTargets.AddRange(BattleHelper.FightContent.Allies);
                    allTargets.AddRange(BattleHelper.FightContent.CurWaveEnemies);

                    List<BattleRole> targets = new List<BattleRole>();


                    //特殊目标过滤
                    bool isShowReach = true;
                    // isShowReach stays true only if every show check passes, while anyReach turns
                    // true if at least one passes. A skill with no checks keeps isShowReach true
                    // and anyReach false.
                    bool anyReach    = false;

                    if (skill.Config.ShowCheck != null)
                    {
                        for (int i = 0; i < skill.Config.ShowCheck.Count; i++)
                        {
                            bool checkResult = false;
                            if (skill.Config.ShowCheck[i].IsReach(_heroRole))
                            {
                                //角色选择界面可能会修改选择方式并添加最终筛选结果
                                if (skill.Config.ShowCheck[i] is BattleSkillEvent.FilterCheck)
                                {
                                    BattleSkillEvent.FilterCheck filterCheck =
                                        skill.Config.ShowCheck[i] as BattleSkillEvent.FilterCheck;
                                    if (filterCheck.FilterType == BattleSkillEvent.FilterCheck.EFilterType.RoleFilter &&
                                        filterCheck.RoleFilter != null)
                                    {
                                        // Results from every passing role filter are appended in
                                        // order, so several filters can contribute targets to one
                                        // skill.
                                        targets.AddRange(filterCheck.RoleFilter.FilterResult);
                                    }
                                }

                                checkResult = true;
                                anyReach    = true;
                            }
                            else
                            {
                                isShowReach = false;
                            }

                            List<BattleSkillEvent.BattleSkillConditionData> conditionTypes = skill.Config.ShowCheck[i].GetConditionType();
                            if (conditionTypes.Count > 0)
                            {
                                for (int j = 0; j < conditionTypes.Count; j++)
                                {
                                    // Each condition type reported by this check is recorded with
                                    // this check's pass result, so the element can show which
                                    // conditions hold.
                                    skillInfoElementData.ConditionTable.Add(conditionTypes[j], checkResult);
                                }
                            }
                        }
                    }

                    // A skill that is not a machining skill always passes this gate, whatever its
                    // checks gave. A machining skill passes only if its checks pass, using
                    // any-pass or all-pass as AnyCheckReach selects.
                    if ((skill.Config.AnyCheckReach ? anyReach : isShowReach) ||
                        !skill.Config.IsMachiningSkill)
                    {
                        if (targets.Count > 0)
                        {
                            // Filter results replace the default target set rather than adding to
                            // it.
                            allTargets.Clear();
                            allTargets.AddRange(targets);
                        }

                        skillInfoElementData.Skill = skill;
                        skillInfoElementData.Targets.AddRange(allTargets);

                        var reachDependence = true;
                        if (skill.Config.BindingCharacter)
                        {
                            // A skill bound to a character whose binding is not satisfied skips
                            // the selectable buckets and can only land in the unselectable list.
                            reachDependence = _IsBindingCharacterSatisfy(_heroRole, skill.Config);
                        }

                        if (reachDependence)
                        {
                            //主要目标可选
                            if (isShowReach || (skill.Config.AnyCheckReach && anyReach))
                            {
                                // Machining skills whose checks pass go to canUseSkill. All other
                                // passing skills go to redTipSkill.
                                if (skill.Config.IsMachiningSkill)
                                {
                                    canUseSkill.Add(skillInfoElementData);
                                }
                                else
                                {
                                    redTipSkill.Add(skillInfoElementData);
                                }

                                // continue keeps a skill that was placed in a selectable bucket
                                // from also being added as unselectable.
                                continue;
                            }
                        }

                        //显示且不是机关技能
                        if (skill.Config.CanShowInUnselectSkillList && !skill.Config.IsMachiningSkill)
                        {
                            noneOptionSkill.Add(skillInfoElementData);
                        }
                    }
                }

                // hasSkillValid tells the unselectable pass whether any selectable skill exists.
                // If none does, masked entries stay visible so the list is not empty.
                var hasSkillValid = false;

                if (canUseSkill.Count > 0)
                {
                    hasSkillValid = true;
                    await _SetSkillSelectButtonElement(canUseSkill, type, false, true);
                }

                if (redTipSkill.Count > 0)
                {
                    hasSkillValid = true;
                    await _SetSkillSelectButtonElement(redTipSkill, type, false, true);
                }

                if (noneOptionSkill.Count > 0)
                {
                    await _SetSkillSelectButtonElement(noneOptionSkill, type, true, hasSkillValid);
                }

                redTipSkill     = null;
                noneOptionSkill = null;
            }
        }

        // The method completes only after the end of the current frame.
        await new WaitForEndOfFrame();
    }

    private async Task _SetSkillSelectButtonElement(List<SkillInfoElementData> skills,
                                                    EBattleActionType          type,
                                                    bool                       masked,
                                                    bool                       haveValidSkill)
    {
        if (skills == null)
        {
            return;
        }

        for (int i = 0; i < skills.Count; i++)
        {
            // Elements come from a pool, and each one is added to _skillSelectElement so later
            // refreshes and the toggle can reach it.
            var element = Pool_BattleSkillSelectElement.Alloc<BattleSkillSelectElement>(null);
            await element.SetSkillElement(type,
                                          skills[i],
                                          o =>
                                          {
                                              // Each click plays the normal button sound before
                                              // the selection handler runs.
                                              PrefabSingleton<AudioManager>.Instance
                                                 .PlaySound(BattleConfig.Instance.SoundFxCfg
                                                               .NormalButton);
                                              _OnClickBattleSkillSelectElement(o);
                                          },
                                          Trans_SkillSelect.GetComponent<ScrollRect>());

            // Pointer exit and deselect share one handler, so leaving an element by mouse or by
            // navigation clears it the same way.
            element.SetPointerEvent(o => { _OnSkillSelectPointerEnter(o); },
                                    o =>  { _OnSkillSelectPointerExit(o); });

            element.SetSelectEvent(o => { _OnSkillSelectSelected(o); },
                                   o => { _OnSkillSelectPointerExit(o); });

            element.SetMasked(masked);
            // A masked element is hidden only when the user has not chosen to show unselectable
            // skills and at least one selectable skill exists.
            if (masked && !_showUnselectableSkills && haveValidSkill)
            {
                element.gameObject.SetActive(false);
            }

            _skillSelectElement.Add(element);

            // Waiting one frame per element spreads creation over frames, so a long list takes as
            // many frames as it has entries.
            await new WaitForEndOfFrame();

            // 只有唯一的候选技能时自动选中该技能
            if (_skillSelectElement.Count == 1)
            {
                // The count is checked after each addition, so it equals 1 only right after the
                // first element enters the list. That element is selected if it is not masked.
                var skillSelectElement = _skillSelectElement[0];

                if (!skillSelectElement.Masked)
                {
                    _OnSkillSelectSelected(skillSelectElement);
                }
            }
        }
    }

    private async Task _UpdateUnselectableSkillShowOnStateChanged()
    {
        // 刷新选项信息
        if (!Trans_SkillSelect.gameObject.activeSelf || _skillSelectElement == null)
        {
            return;
        }

        // Masked elements are toggled only if at least one unmasked element exists. Otherwise
        // every element is shown, so the list never ends up fully hidden.
        var availableElements = _skillSelectElement.FindAll(o => !o.Masked);

        if (availableElements != null && availableElements.Count > 0)
        {
            for (int i = 0; i < _skillSelectElement.Count; i++)
            {
                var element = _skillSelectElement[i];
                if (!element.Masked)
                {
                    continue;
                }

                // Each masked element is deselected before its visibility changes, so a hidden
                // element is never left selected.
                element.SetSelectState(false);
                element.SetAnimatorEnable(_showUnselectableSkills);
                element.gameObject.SetActive(_showUnselectableSkills);

                if (!_showUnselectableSkills)
                {
                    continue;
                }

                element.AnimatorProcess();
                // Revealed elements animate one after another, 0.05 seconds apart; hiding happens
                // without delay.
                await new WaitForSeconds(0.05f);
            }
        }
        else
        {
            for (int i = 0; i < _skillSelectElement.Count; i++)
            {
                // With no unmasked element, the show flag is ignored and every element is
                // deselected and made visible.
                _skillSelectElement[i].SetSelectState(false);
                _skillSelectElement[i].gameObject.SetActive(true);
            }
        }
    }
    #endregion


        /// <summary>
        /// 点击切换幸运强化
        /// </summary>
        public async void _OnClickLuckAtkButton()
        {
            if (_heroRole == null || _heroRole.Data == null)
                return;

            // _isSwitchingLuckAtk blocks re-entry while a toggle is still awaiting. Every return
            // after it is set clears it again.
            if (_isSwitchingLuckAtk)
                return;

            _isSwitchingLuckAtk = true;

            PrefabSingleton<AudioManager>.Instance.PlaySound(BattleConfig.Instance.SoundFxCfg.NormalButton);

            // The cost check uses only current luck and does not look at the no-cost or trait
            // exemptions used for the preview.
            if (_heroRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck) < BattleConfig.Instance.LuckAtkCost)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup("无法使用幸运强化提示");
                _isSwitchingLuckAtk = false;
                return;
            }

            // For a role with the blessed trait, luck below BlessedTraitLuckValue blocks the
            // toggle. The popup needs the trait's config and name, but the toggle is refused even
            // without them.
            if (TraitHelper.HaveTrait(_heroRole, GameConstants.BLESSDE_TRAIT_ID) &&
                _heroRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck) <
                BattleConfig.Instance.BlessedTraitLuckValue)
            {
                var traitState = TraitHelper.GetTraitData(_heroRole, GameConstants.BLESSDE_TRAIT_ID);

                if (traitState != null && traitState.Config != null && traitState.Config.Localization_Name != null)
                {
                    string str = string.Format(
                        Singleton<LocalizationHandler>.Instance.GetValue("特质限制幸运强化提示", "")
                      , traitState.Config.Localization_Name.GetValue());
                    await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(str);
                }

                _isSwitchingLuckAtk = false;
                return;
            }

            var oldUseLuckAtk = _heroRole.UseLuckAtk;
            // The flag is flipped before the preview, and the same new value (!oldUseLuckAtk) is passed
            // on so the panel and role agree.
            _heroRole.UseLuckAtk               = !oldUseLuckAtk;

            int curLuck = _heroRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Luck);
            bool isZlhpSpRole = false;

            // 该角色不因幸运消耗不足而无法施展技能或强化
            if (TraitHelper.HaveTrait(_heroRole, GameConstants.HATE_THEOLOGY_TRAIT_ID))
            {
                MOD_Dynamic_Trait traitState = TraitHelper.GetTraitData(_heroRole, GameConstants.HATE_THEOLOGY_TRAIT_ID);
                if (traitState!=null && traitState.CurrentState == ETraitState.Wake
                    && _heroRole.Data != null && _heroRole.Data.SanState == ESanState.Collapse)
                    isZlhpSpRole = true;
            }

            // This uses the same no-cost rule as _ShowSkillSelectMenu. Both copies must stay in
            // step, or the preview differs between opening the list and toggling.
            int usedCost = _heroRole.LuckAtkNoCost || isZlhpSpRole ? curLuck : Mathf.Max(curLuck - BattleConfig.Instance.LuckAtkCost, 0);

            // The preview gets the new value, the role was already flipped, and the luck numbers
            // use the same rule as the list, so panel and role agree.
            await _SetLuckAtkState(!oldUseLuckAtk, curLuck, usedCost);
            await new WaitForSeconds(0.1f);

            if (_skillSelectElement != null)
            {
                // Each element refreshes its dice display against the new luck state.
                _skillSelectElement.ForEach(o => o.SetDiceCheckShow());
            }

            //光标执行上次选中节点进出逻辑
            if (_curSelectSkillElement != null)
            {
                // Running the pointer-enter logic again on the last hovered element refreshes its
                // detail view for the new luck state.
                _OnSkillSelectPointerEnter(_curSelectSkillElement);
            }

            _isSwitchingLuckAtk = false;
        }
}
