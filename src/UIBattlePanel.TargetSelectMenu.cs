/*
 * Sets up the target-selection step of a battle action on the battle panel, then resizes the
 * detail-switch buttons. ShowTargetSelectMenu shows the skill, magic or item info and works out
 * how many targets to take and whether they are drawn at random. Fixed, whole-side and random
 * modes then write straight into the acting hero's CurrentBehaviourData.Targets, while
 * single-target modes only fill _allNeedSelectRole and make those roles clickable. A click stores
 * the chosen HUD element in _selectHUDElement, and the next-phase button is refreshed at the end.
 * _UpdateSwitchSelectSkillShowButtonHeight rebuilds the detail layout and clamps both side buttons
 * to its height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DG.Tweening;
using Game;
using Game.SkillData;
using MOD;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
 
    public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
    {
        /// <summary>
        /// A non-zero randomCount forces random picking with that many targets. If filterRole is
        /// null or empty, no role is highlighted or targeted and no random tip is updated; only the
        /// info panel and the next-phase button change.
        /// </summary>
        public async Task ShowTargetSelectMenu(LocalizationKeyData nameKey, LocalizationKeyData desKey, EBattleActionType actionType, ETargetSelect targetType, List<BattleRole> filterRole, bool canSelectDeathRole, int randomCount, BattleSkillData skillData = null, MagicSkillData magicData = null, ItemInfoData itemInfo = null, object[] nameParams = null, object[] descParams = null)
        {
            // Clears the item targets left by an earlier menu before the new info is shown.
            _itemUsageTargets.Clear();
            _ShowSelectSkillInfo(nameKey, desKey, actionType, skillData, magicData, itemInfo, nameParams, descParams);

            // When an item is being used, neither the behaviour data's TargetSelectType nor
            // _curTargetSelectType is changed, so both keep their previous values.
            if (!_selectItem)
            {
                _heroRole.CurrentBehaviourData.TargetSelectType = targetType;
                _curTargetSelectType = targetType;
            }
            _ClearAllRoleTargetSelectShow();

            // 是否是随机选中
            var isCanRandomSelectTarget = targetType == ETargetSelect.All_Random || targetType == ETargetSelect.Self_Random ||
                                          targetType == ETargetSelect.Enemy_Random;

            //默认参数
            var randomSelectTarget = false;
            // Defaults used for items: one target, and the first clickable candidate is added
            // automatically.
            var targetCount = 1;
            var isSelectMaxNum = true;

            // 不是道具
            if (!_selectItem)
            {
                // Skill data takes precedence over magic data. If neither has a config,
                // randomSelectTarget stays false.
                if (_heroRole.CurrentBehaviourData.BattleSkillData != null && _heroRole.CurrentBehaviourData.BattleSkillData.Config != null)
                {
                    // Independent random draws happen only when the target type is a random type
                    // and the current target-select data enables it.
                    randomSelectTarget = isCanRandomSelectTarget && _heroRole.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.RandomSelectTarget;
                }
                else if (_heroRole.CurrentBehaviourData.MagicData != null && _heroRole.CurrentBehaviourData.MagicData.Config != null)
                {
                    randomSelectTarget = isCanRandomSelectTarget && _heroRole.CurrentBehaviourData.MagicData.CurValidTargetSelectData.RandomSelectTarget;
                }
                // isSelectMaxNum is true only for a one-target action. For example,
                // GetMaxSelectCount returning 3 leaves all picks to the player, and nothing is
                // auto-added.
                targetCount = _heroRole.CurrentBehaviourData.GetMaxSelectCount();
                isSelectMaxNum = targetCount == 1;
            }

            // A non-zero randomCount overrides the values above, including for items, and turns on
            // independent random draws.
            if(randomCount != 0)
            {
                randomSelectTarget = true;
                targetCount = randomCount;
                // This applies only when the main-hand weapon of the current skill is a gun. Each
                // link is null-checked, so a missing one skips the bullet cap.
                if (_heroRole.CurrentBehaviourData.BattleSkillData != null && _heroRole.CurrentBehaviourData.BattleSkillData.MasterHandWeapon != null && _heroRole.CurrentBehaviourData.BattleSkillData.MasterHandWeapon.Config != null
                    && _heroRole.CurrentBehaviourData.BattleSkillData.MasterHandWeapon.Config.Weapon != null && _heroRole.CurrentBehaviourData.BattleSkillData.MasterHandWeapon.Config.Weapon.IsGunWeapon)
                {
                    var bulletCount = _heroRole.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
                    // Caps the count at the bullet attribute. For example, randomCount 5 with 2
                    // bullets gives 2 targets. With 0 bullets, targetCount is 0 and the loops
                    // below add no targets.
                    if (bulletCount < randomCount)
                    {
                        targetCount = bulletCount;
                    }
                }
            }

            // Only the single-target cases below add to this list. The whole-side, random and
            // fixed cases use needShowSelectTargetRoles instead.
            _allNeedSelectRole.Clear();
            var needShowSelectTargetRoles = new List<BattleRole>();
            if (filterRole != null && filterRole.Count > 0)
            {
                // A hero with the BeCharmed tag has its sides swapped: "self" means the enemy side
                // and "enemy" means the allies.
                var isEnemy = _heroRole.HaveRoleTag(ERoleTag.BeCharmed);

                switch (targetType)
                {
                    // The hero is highlighted once but added to Targets targetCount times. For
                    // example, a count of 2 gives the hero twice.
                    case ETargetSelect.Self:
                    {
                        needShowSelectTargetRoles.Add(_heroRole);
                        for (var i = 0; i < targetCount; i++)
                        {
                            _heroRole.CurrentBehaviourData.Targets.Add(_heroRole);
                        }
                    }
                        break;
                    // The outer loop repeats the whole side, so with targetCount 2 every matching
                    // role enters Targets twice, in FightContent order rather than filterRole
                    // order. No IsDeath or canSelectDeathRole check is made here.
                    case ETargetSelect.Self_All:
                    {
                        if (isEnemy)
                        {
                            for (int i = 0; i < targetCount; i++)
                            {
                                for (var j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                {
                                    var role = BattleHelper.FightContent.CurWaveEnemies[j];
                                    if (filterRole.Contains(role))
                                    {
                                        needShowSelectTargetRoles.Add(role);
                                        _heroRole.CurrentBehaviourData.Targets.Add(role);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < targetCount; i++)
                            {
                                for (var j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                {
                                    var role = BattleHelper.FightContent.Allies[j];
                                    if (filterRole.Contains(role))
                                    {
                                        needShowSelectTargetRoles.Add(role);
                                        _heroRole.CurrentBehaviourData.Targets.Add(role);
                                    }
                                }   
                            }
                        }
                    }
                        break;
                    // Mirrors Self_All with the sides exchanged: allies when charmed, current-wave
                    // enemies otherwise.
                    case ETargetSelect.Enemy_All:
                    {
                        if (isEnemy)
                        {
                            for (int i = 0; i < targetCount; i++)
                            {
                                for (var j = 0; j < BattleHelper.FightContent.Allies.Count; j++)
                                {
                                    var role = BattleHelper.FightContent.Allies[j];
                                    if (filterRole.Contains(role))
                                    {
                                        needShowSelectTargetRoles.Add(role);
                                        _heroRole.CurrentBehaviourData.Targets.Add(role);
                                    }
                                }
                            }
                        }
                        else
                        {
                            for (int i = 0; i < targetCount; i++)
                            {
                                for (var j = 0; j < BattleHelper.FightContent.CurWaveEnemies.Count; j++)
                                {
                                    var role = BattleHelper.FightContent.CurWaveEnemies[j];
                                    if (filterRole.Contains(role))
                                    {
                                        needShowSelectTargetRoles.Add(role);
                                        _heroRole.CurrentBehaviourData.Targets.Add(role);
                                    }
                                }
                            }
                        }
                    }
                        break;
                    // The candidates are the hero's own side, or the opposite side when charmed.
                    // Dead roles are excluded unless canSelectDeathRole is set.
                    case ETargetSelect.Self_Random:
                    {
                        var filterTargets = new List<BattleRole>();
                        if(canSelectDeathRole)
                        {
                            if(isEnemy)
                            {
                                filterTargets = filterRole.Where(o => !o.IsAlly).ToList();
                            }
                            else
                            {
                                filterTargets = filterRole.Where(o => o.IsAlly).ToList();
                            }
                        }
                        else
                        {
                            if(isEnemy)
                            {
                                filterTargets = filterRole.Where(o => !o.IsDeath && !o.IsAlly).ToList();
                            }
                            else
                            {
                                filterTargets = filterRole.Where(o =>  !o.IsDeath && o.IsAlly).ToList();
                            }
                        }

                        // Every candidate is highlighted, but only the randomly drawn ones are
                        // added to Targets. An empty candidate list adds nothing.
                        if(filterTargets != null && filterTargets.Count > 0)
                        {
                            for(int i = 0; i < filterTargets.Count; i++)
                            {
                                var role = filterTargets[i];
                                needShowSelectTargetRoles.Add(role);
                            }

                            //随机完全一样的目标
                            if (randomSelectTarget)
                            {
                                // Draws a fresh index for each target, so repeats are possible.
                                // For example, candidates A, B, C and a count of 3 could give A,
                                // A, C.
                                for (int i = 0; i < targetCount; i++)
                                {
                                    var randomIndex = BattleHelper.RandomRange(0, filterTargets.Count);
                                    _heroRole.CurrentBehaviourData.Targets.Add(filterTargets[randomIndex]);
                                }
                            }
                            else
                            {
                                // Draws a single index and repeats it, so every target is the same
                                // role. For example, a count of 3 could give B, B, B.
                                var randomIndex = BattleHelper.RandomRange(0, filterTargets.Count);
                                for (int i = 0; i < targetCount; i++)
                                {
                                    _heroRole.CurrentBehaviourData.Targets.Add(filterTargets[randomIndex]);
                                }
                            } 
                        }
                    }
                        break;
                    // Same as Self_Random but drawn from the opposite side, or from the allies
                    // when the hero is charmed.
                    case ETargetSelect.Enemy_Random:
                    {
                        var filterTargets = new List<BattleRole>();
                        if(canSelectDeathRole)
                        {
                            if(isEnemy)
                            {
                                filterTargets = filterRole.Where(o => o.IsAlly).ToList();
                            }
                            else
                            {
                                filterTargets = filterRole.Where(o => !o.IsAlly).ToList();
                            }
                        }
                        else
                        {
                            if(isEnemy)
                            {
                                filterTargets = filterRole.Where(o => !o.IsDeath && o.IsAlly).ToList();
                            }
                            else
                            {
                                filterTargets = filterRole.Where(o => !o.IsDeath && !o.IsAlly).ToList();
                            }
                        }

                        if(filterTargets != null && filterTargets.Count > 0)
                        {
                            for(int i = 0; i < filterTargets.Count; i++)
                            {
                                var role = filterTargets[i];
                                needShowSelectTargetRoles.Add(role);
                            }

                            //随机完全一样的目标
                            if (randomSelectTarget)
                            {
                                for (int i = 0; i < targetCount; i++)
                                {
                                    var randomIndex = BattleHelper.RandomRange(0, filterTargets.Count);
                                    _heroRole.CurrentBehaviourData.Targets.Add(filterTargets[randomIndex]);
                                }
                            }
                            else
                            {
                                var randomIndex = BattleHelper.RandomRange(0, filterTargets.Count);
                                for (int i = 0; i < targetCount; i++)
                                {
                                    _heroRole.CurrentBehaviourData.Targets.Add(filterTargets[randomIndex]);
                                }
                            } 
                        }
                    }
                        break;
                    // Draws from both sides without side filtering. Only the death rule removes
                    // candidates.
                    case ETargetSelect.All_Random:
                    {
                        var filterTargets = new List<BattleRole>();
                        if(canSelectDeathRole)
                        {
                            filterTargets.AddRange(filterRole);
                        }
                        else
                        {
                            filterTargets = filterRole.Where(o => !o.IsDeath).ToList();
                        }

                        if(filterTargets != null && filterTargets.Count > 0)
                        {
                            for(int i = 0; i < filterTargets.Count; i++)
                            {
                                var role = filterTargets[i];
                                needShowSelectTargetRoles.Add(role);
                            }

                            //随机完全一样的目标
                            if (randomSelectTarget)
                            {
                                for (int i = 0; i < targetCount; i++)
                                {
                                    var randomIndex = BattleHelper.RandomRange(0, filterTargets.Count);
                                    _heroRole.CurrentBehaviourData.Targets.Add(filterTargets[randomIndex]);
                                }
                            }
                            else
                            {
                                var randomIndex = BattleHelper.RandomRange(0, filterTargets.Count);
                                for (int i = 0; i < targetCount; i++)
                                {
                                    _heroRole.CurrentBehaviourData.Targets.Add(filterTargets[randomIndex]);
                                }
                            } 
                        }                        
                    }
                        break;
                    // No target is added here. Each live candidate on the hero's own side (the
                    // other side when charmed) becomes clickable, and dead ones join only if
                    // canSelectDeathRole is set.
                    case ETargetSelect.Self_Single:
                    {
                        var filterRoles = new List<BattleRole>();
                        if (isEnemy)
                        {
                            filterRoles = filterRole.Where(o => !o.IsAlly).ToList();
                        }
                        else
                        {
                            filterRoles = filterRole.Where(o => o.IsAlly).ToList();
                        }
                        
                        for (var i = 0; i < filterRoles.Count; i++)
                        {
                            if (!filterRoles[i].IsDeath || canSelectDeathRole)
                            {
                                _allNeedSelectRole.Add(filterRoles[i]);
                            }
                        }
                    }
                        break;
                    // Same as Self_Single but the hero itself is left out.
                    case ETargetSelect.Ally_Single_ExceptSelf:
                    {
                        var filterRoles = new List<BattleRole>();
                        if (isEnemy)
                        {
                            filterRoles = filterRole.Where(o => !o.IsAlly && o != _heroRole).ToList();
                        }
                        else
                        {
                            filterRoles = filterRole.Where(o => o.IsAlly && o != _heroRole).ToList();
                        }

                        for (var i = 0; i < filterRoles.Count; i++)
                        {
                            if (!filterRoles[i].IsDeath || canSelectDeathRole)
                            {
                                _allNeedSelectRole.Add(filterRoles[i]);
                            }
                        }
                    }
                        break;
                    // A live role must also pass CheckCanBeSelectedAsTarget against the hero.
                    // canSelectDeathRole lets every role on that side through, skipping both
                    // checks.
                    case ETargetSelect.Enemy_Single:
                    {
                        var filterRoles = new List<BattleRole>();
                        if (isEnemy)
                        {
                            filterRoles = filterRole.Where(o => o.IsAlly).ToList();
                        }
                        else
                        {
                            filterRoles = filterRole.Where(o => !o.IsAlly).ToList();
                        }
                        
                        for (var i = 0; i < filterRoles.Count; i++)
                        {
                            if ((!filterRoles[i].IsDeath && filterRoles[i].CheckCanBeSelectedAsTarget(_heroRole)) || canSelectDeathRole)
                            {
                                _allNeedSelectRole.Add(filterRoles[i]);
                            }
                        }
                    }
                        break;
                    // Any role in filterRole, from either side, becomes clickable under the death
                    // rule.
                    case ETargetSelect.All_Single:
                    {
                        for (var i = 0; i < filterRole.Count; i++)
                        {
                            if (!filterRole[i].IsDeath || canSelectDeathRole)
                            {
                                _allNeedSelectRole.Add(filterRole[i]);
                            }
                        }
                    }
                    break;
                    // Same as All_Single without the hero.
                    case ETargetSelect.All_Single_ExceptSelf:
                    {
                        for (var i = 0; i < filterRole.Count; i++)
                        {
                            if ((!filterRole[i].IsDeath || canSelectDeathRole) && filterRole[i] != _heroRole)
                            {
                                _allNeedSelectRole.Add(filterRole[i]);
                            }
                        }
                    }
                    break;
                    // Allies come first, then current-wave enemies. Only roles that are also in
                    // filterRole and pass the death rule are kept, and each pass of targetCount
                    // adds them all again.
                    case ETargetSelect.All:
                    {
                        var list = new List<BattleRole>();
                        list.AddRange(BattleHelper.FightContent.Allies);
                        list.AddRange(BattleHelper.FightContent.CurWaveEnemies);

                        for (int i = 0; i < targetCount; i++)
                        {
                            for (var j = 0; j < list.Count; j++)
                            {
                                var role = list[j];
                                if (filterRole.Contains(role) && (!role.IsDeath || canSelectDeathRole))
                                {
                                    needShowSelectTargetRoles.Add(role);
                                    _heroRole.CurrentBehaviourData.Targets.Add(role);
                                }
                            }
                        }
                    }
                        break;
                    // With neither a skill config nor a magic config, targetId stays 0, so only a
                    // role whose ConfigId is 0 can match.
                    case ETargetSelect.Fixed:
                    {
                        int targetId = 0;
                        if (_heroRole.CurrentBehaviourData.BattleSkillData != null && _heroRole.CurrentBehaviourData.BattleSkillData.Config != null)
                        {
                            targetId = _heroRole.CurrentBehaviourData.BattleSkillData.CurValidTargetSelectData.TargetId;
                        }
                        else if (_heroRole.CurrentBehaviourData.MagicData != null && _heroRole.CurrentBehaviourData.MagicData.Config != null)
                        {
                            targetId = _heroRole.CurrentBehaviourData.MagicData.CurValidTargetSelectData.TargetId;

                        }
                        // The break stops at the first matching role in filterRole, so each pass
                        // adds that same role. For example, a count of 3 targets it three times.
                        for (int i = 0; i < targetCount; i++)
                        {
                            for (var j = 0; j < filterRole.Count; j++)
                            {
                                var role = filterRole[j];
                                if (role.Data.ConfigId == targetId && (!role.IsDeath || canSelectDeathRole))
                                {
                                    needShowSelectTargetRoles.Add(role);
                                    _heroRole.CurrentBehaviourData.Targets.Add(role);
                                    break;
                                }
                            }
                        }
                    }
                    break;
                }

                // The random tip is shown for random target types only when the count did not come
                // from randomCount.
                Text_RandomSelectTip.gameObject.SetActive(isCanRandomSelectTarget && randomCount == 0);
                //随机提示
                if (isCanRandomSelectTarget)
                {
                    // The localization text is chosen by the target type.
                    Text_RandomSelectTip.SetLocalization("随机目标提示", BattleHelper.GetLocalization(targetType));
                }


                //显示选择的Target
                if (needShowSelectTargetRoles.Count > 0)
                {
                    // Roles with no model or HUD are skipped silently. They stay in Targets but
                    // get no highlight.
                    for (int i = 0; i < needShowSelectTargetRoles.Count; i++)
                    {
                        var role = needShowSelectTargetRoles[i];
                        if (role.Model != null && role.Model.Hud != null)
                        {
                            role.Model.Hud.UpdateTargetSelectShow(targetType, false, 1);
                        }
                    }
                }

                //需要具体选择roles
                if (_allNeedSelectRole.Count > 0)
                {
                    // Each candidate with a HUD gets an active select button.
                    for(int i = 0; i < _allNeedSelectRole.Count; i++)
                    {
                        var role = _allNeedSelectRole[i];
                        if(role.Model != null && role.Model.Hud != null)
                        {
                            role.Model.Hud.ActiveTargetSelectButton(true); 
                            // The callback only records the clicked HUD element in
                            // _selectHUDElement. Adding the matching role is left to whatever
                            // reads that field.
                            role.Model.Hud.SetSelectCallback((HUDElement o) => 
                            {
                                _selectHUDElement = o;
                            });  
                        }
                    }      

                    // For one-target actions the first candidate is preselected through AddTarget,
                    // so the player already has a valid choice. For example, the first live ally
                    // for Self_Single.
                    if(isSelectMaxNum)
                    {
                        AddTarget(_allNeedSelectRole[0]);
                    }     
                }
            }

            // Runs on every path, including an empty filterRole, so the button reflects whatever
            // Targets now holds.
            UpdateNextPhaseButton(_heroRole);
            // The returned task finishes only after the end of the current frame, so awaiting
            // callers resume after this frame's UI updates.
            await new WaitForEndOfFrame();
        }

        /// <summary>
        /// The button rects are read before the null check, but only the detail rect being present
        /// decides whether any resizing happens.
        /// </summary>
        public async Task _UpdateSwitchSelectSkillShowButtonHeight()
        {
            var leftButtonRect = Button_SwitchSelectSkillShow_Left.GetComponent<RectTransform>();
            var rightButtonRect = Button_SwitchSelectSkillShow_Right.GetComponent<RectTransform>();
            var checkDetailRect = Trans_CheckDetailInfoRoot.GetComponent<RectTransform>();
            if(checkDetailRect != null)
            {
                // Forces the detail root to recalculate its size now and waits a frame, so
                // sizeDelta reflects the new content before it is read.
                LayoutRebuilder.ForceRebuildLayoutImmediate(checkDetailRect);
                await new WaitForEndOfFrame();

                // The height is capped at MAX_CHECK_DETAIL_SWITCH_BUTTON_HEIGHT. For example, a
                // detail height of 520 with a cap of 400 gives 400, while a height of 300 stays
                // 300.
                var buttonHeight = Mathf.Min(checkDetailRect.sizeDelta.y, MAX_CHECK_DETAIL_SWITCH_BUTTON_HEIGHT);
                if(leftButtonRect != null)
                {
                    // Only the height changes. Each button keeps its own width, and a missing rect
                    // is skipped.
                    leftButtonRect.sizeDelta = new Vector2(leftButtonRect.sizeDelta.x, buttonHeight);
                }
                if(rightButtonRect != null)
                {
                    rightButtonRect.sizeDelta = new Vector2(rightButtonRect.sizeDelta.x, buttonHeight);
                }
            }
        }
    }
