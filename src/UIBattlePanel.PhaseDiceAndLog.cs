using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using Rewired;
using Game;
using GamePlayEvent;
using Cysharp.Threading.Tasks;
using DG.Tweening.Core;

public partial class UIBattlePanel : PrefabSingleton<UIBattlePanel>
{
    async Task _OnNextPhaseButtonClicked()
    {
        // A click is ignored while an item action is still running, so two clicks cannot use one
        // item twice.
        if(_isUsingItem)
            return;
        
        // There are three paths: a selected item is applied, a thrown item is performed at once,
        // or the normal action is confirmed. Only the last path requires the action stage.
        if (_selectItem)
        {
            try
            {
                IsUsingItem = true;

                await SwitchToShow(EShowType.ActionShow);

                await TriggerReorganizeItemEffect(_curSelectItem, _curItemIndex, _itemUsageTargets);

                IsUsingItem = false;
            }
            catch (Exception)
            {
                IsUsingItem = false;
            }
        }
        else if (_normalThrowItem || _weaponThrowItem)
        {
            try
            {
                IsUsingItem = true;
            
                // The throw uses up one item count before any await, so the count has already gone
                // down even if a later step throws.
                _heroRole.ReorganizeItemCount--;
                
                await SwitchToShow(EShowType.ActionPerform);
            
                _heroRole.Model.Hud.CloseSkillIcon(false);
                
                // The order is buff start, run the behaviour, clear it, then buff finish. Finish
                // buffs see the state after the throw has been fully resolved.
                await _heroRole.TriggerBuffs(EBuffTriggerType.ThrowItemStart);
                
                await _heroRole.CurrentBehaviourData.Run();
                
                await _heroRole.CurrentBehaviourData.Clear();
                
                await _heroRole.TriggerBuffs(EBuffTriggerType.ThrowItemFinish);

                await SwitchToShow(EShowType.ActionShow);

                await UpdateSkillIconAndActionOrder();
                
                // The throw flags are cleared here after success, and in the catch below after an
                // exception, so a failed throw is not repeated by the next click.
                _normalThrowItem = false;
                _weaponThrowItem = false;
            
                // After a throw, waves and fight-over are checked here, because the throw resolves
                // outside the normal perform phase.
                BattleHelper.FightContent.UpdateNextWaveEnemyState();
            
                await BattleHelper.FightContent.UpdateCurrentWaveEnemies(true);
                
                await BattleHelper.FightContent.CheckFightOver(true, true);
                
                IsUsingItem = false;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                _normalThrowItem = false;
                _weaponThrowItem = false;
                IsUsingItem = false;
            }
        }
        else
        {
            if(BattleHelper.FightContent.CurrentPhase != EFightPhase.ActionStage)
                return;

            // The action is not confirmed without a target. Instead a localized hint pops up.
            if (_heroRole.CurrentBehaviourData.TargetCount == 0)
            {
                await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(Singleton<LocalizationHandler>.Instance.GetGlobalValue("未选择行动目标", ""), false);
                return;
            }
            
            // The current action is closed first. Control then moves to the next unfinished role,
            // or if there is none, back to an earlier one. Only when no ally is left does play go
            // to the perform view.
            BattleHelper.FightContent.OnActionOver();

            if (_haveNextActionNotFinishRole)
            {
                BattleHelper.FightContent.UpdateNextControlRole(false);
                
                await SwitchToShow(EShowType.ActionShow);
            }
            else if (_havePreviousActionNotFinishRole)
            {
                BattleHelper.FightContent.UpdatePreviousControlRole(false);
                
                await SwitchToShow(EShowType.ActionShow);
            }
            else
            {
                await SwitchToShow(EShowType.ActionPerform);
                Button_CloseSwitchSelect.gameObject.SetActive(false);
                
                BattleHelper.FightContent.CheckAllAllyActionFinish();
            }
        }
    }

    public async Task UpdateRoleActionOnComaEffect(BattleRole role)
    {
        if (BattleHelper.FightContent.CurrentPhase == EFightPhase.ActionStage)
        {
            // This only applies when the role that fell unconscious is the one currently being
            // controlled. Otherwise the selection does not change.
            if (role != null && role == _heroRole)
            {
                if (_haveNextActionNotFinishRole)
                {
                    BattleHelper.FightContent.UpdateNextControlRole(false);
                
                    await SwitchToShow(EShowType.ActionShow);
                }
                else if (_havePreviousActionNotFinishRole)
                {
                    BattleHelper.FightContent.UpdatePreviousControlRole(false);
                
                    await SwitchToShow(EShowType.ActionShow);
                }
                else
                {
                    await SwitchToShow(EShowType.ActionPerform);
                    Button_CloseSwitchSelect.gameObject.SetActive(false);
                
                    BattleHelper.FightContent.CheckAllAllyActionFinish();
                }
            }
        }
    }

    async Task _BackToLastActionFinishRole()
    {
        BattleRole finishRole = null;
        
        if (BattleHelper.FightContent.CurRoundControlRoleList.Count > 0)
        {
            // This finds the last role after the current hero, in list order, that can act, is not
            // grabbed and has already finished its selection. If none exists, nothing changes.
            for (int i = 0; i < BattleHelper.FightContent.CurRoundControlRoleList.Count; i++)
            {
                if (BattleHelper.FightContent.CurRoundControlRoleList[i] == _heroRole)
                {
                    if (i < BattleHelper.FightContent.CurRoundControlRoleList.Count - 1)
                    {
                        for (int j = i + 1; j < BattleHelper.FightContent.CurRoundControlRoleList.Count; j++)
                        {
                            var role = BattleHelper.FightContent.CurRoundControlRoleList[j];
                            if(role.IsUnableAct || role.IsGrabbed)
                                continue;
                            
                            if (role.IsActionSelectionFinish)
                            {
                                finishRole = role;
                            }
                        }
                    }
                }
            }
        }

        if (finishRole != null)
        {
            // The hero flag is moved from the old controlled role to the new one, so exactly one
            // role holds it.
            BattleHelper.FightContent.CurControlRole.IsHero = false;
            
            BattleHelper.FightContent.SetCurrentControlRole(finishRole);
            
            BattleHelper.FightContent.CurControlRole.IsHero = true;
            
            ClearActionBehaviorSelect();
            
            await UpdateSkillIconAndActionOrder();
            
            await SwitchToShow(EShowType.ActionShow);
        }
    }

#if OTHER_VERSION // dice shown through HUD members (RandomDiceAnim, DiceValueBox, CreateBattleDiceElement) and EDiceResult.Greater/Less, which this version lacks; this version's copy is in UIBattlePanel.DiceAndLog.cs
    public async Task CreateDiceElement(List<BattleDiceData> list, bool isCompare = false)
    {
        if(list == null || list.Count == 0)
            return;

        var curRole = BattleHelper.FightContent.CurControlRole;
        if(curRole == null)
            return;

        // When the role is dead, each die is still resolved through Check so that its result
        // exists, but nothing is drawn.
        if (curRole.IsDeath)
        {
            foreach (var t in list)
            {
                t.Check();
            }

            return;
        }

        if(curRole.Model == null)
            return;

        if(curRole.Model.Hud == null)
            return;

        // Old dice are removed first so that a second roll in the same action does not stack
        // elements on the HUD.
        curRole.Model.Hud.RemoveBattleDiceElment();
        curRole.Model.Hud.CreateBattleDiceElement(list);

        if (!isCompare)
        {
            // Only the last entry in the list is treated as the check result for the after-check
            // buffs. Compare rolls skip this, because their buffs are raised once the comparison
            // has settled.
            var result = list[list.Count - 1];
            await _TriggerAfterDiceCheckBuffEffect(curRole, result, false, result.CheckType == EDiceValueType.Custom, EDiceResult.None);
        }
        
        await curRole.Model.Hud.RandomDiceAnim();
    }
#endif

    async Task _TriggerAfterDiceCheckBuffEffect(BattleRole role, DiceResultData dice, bool isCompare, bool isCustomSkill, EDiceResult compareResult)
    {
        if(role == null || dice == null)
            return;
        
        EHeroAttribute attribute = EHeroAttribute.None;
        EExploreSkill skill = EExploreSkill.None;
        ERoleExtraAttribute extraAttr = ERoleExtraAttribute.None;
        switch (dice.CheckType)
        {
            // Only the field that matches the check type is filled, and the others stay None.
            // Custom checks leave all three as None and are marked only through
            // IncludeCustomSkill.
            case EDiceValueType.Attr:
                attribute = (EHeroAttribute) dice.CheckId;
                break;
            case EDiceValueType.Skill:
            case EDiceValueType.Unite:
                skill = (EExploreSkill) dice.CheckId;
                break;
            case EDiceValueType.ExtraAttr:
                extraAttr = (ERoleExtraAttribute)dice.CheckId;
                break;
        }
        
        var checkElement = new MOD.BuffEventData.DiceCheckElement()
        {
            Attr = attribute,
            CheckSkill = skill,
            ExtraAttr = extraAttr,
            CheckResult = dice.Result,
            IncludeCustomSkill = isCustomSkill,
        };
        
        await role.TriggerBuffs(EBuffTriggerType.AfterDiceCheck, checkElement, isCompare, compareResult);
        await CareerHelper.TriggerCareerFocusSkillEffect(role, MOD.ECareerEffectTrigger.AfterDiceCheck, checkElement, isCompare, compareResult);
    }
    
    public void RemoveDiceElement(BattleRole self, BattleRole target)
    {
        if (self != null && self.Model != null && self.Model.Hud != null)
        {
            self.Model.Hud.RemoveBattleDiceElment();
        }

        if (target != null && target.Model != null && target.Model.Hud != null)
        {
            target.Model.Hud.RemoveBattleDiceElment();
        }
    }

#if OTHER_VERSION // dice shown through HUD members (RandomDiceAnim, DiceValueBox, CreateBattleDiceElement) and EDiceResult.Greater/Less, which this version lacks; this version's copy is in UIBattlePanel.DiceAndLog.cs
    public async Task PlayDiceAnim(DiceResultData target, bool ignoreDeath = false)
    {
        if (target == null)
            return;

        // A dead role, or one without a HUD, has its dice count cleared so that nothing stale
        // shows later. A missing Model returns without clearing it.
        if (target.Role == null || (target.Role.IsDeath && !ignoreDeath))
        {
            target.ClearDiceCount();
            return;
        }

        if (target.Role.Model == null)
        {
            return;
        }

        if (target.Role.Model.Hud == null)
        {
            target.ClearDiceCount();
            return;
        }

        target.Role.Model.Hud.RemoveBattleDiceElment();

        target.Role.Model.Hud.ShowNormalDice(target);
        await target.Role.Model.Hud.RandomDiceAnim();
    }

    public async Task PlayDiceAnim(List<DiceResultData> targets, bool ignoreDeath = false)
    {
        if(targets == null || targets.Count == 0)
            return;

        List<UniTask> playTasks = new List<UniTask>();
        foreach (var dice in targets)
        {
            // All dice spin at the same time, and the call returns only when the slowest one is
            // done.
            playTasks.Add(UniTask.Create(async () =>
            {
                await PlayDiceAnim(dice, ignoreDeath);
            }));
        }

        await UniTask.WhenAll(playTasks);
    }

    public async Task PlayDiceAnim(DiceResultData source, List<DiceResultData> targets, bool ignoreDeath = false)
    {
        if(source == null || targets == null || targets.Count == 0)
            return;

        List<UniTask> playTasks = new List<UniTask>();
        playTasks.Add(UniTask.Create(async () =>
        {
            await PlayDiceAnim(source, ignoreDeath);
        }));

        playTasks.Add(UniTask.Create(async () =>
        {
            await PlayDiceAnim(targets, ignoreDeath);
        }));

        await UniTask.WhenAll(playTasks);
    }

    public async Task PlayCompareDiceAnim(DiceResultData sourceData, DiceResultData targetData, bool selfCompare)
    {
        if(sourceData == null || sourceData.Role == null)
            return;
        
        if(targetData == null || targetData.Role == null)
            return;

        BattleRole actionRole = sourceData.Role;
        BattleRole targetRole = targetData.Role;
        // The swap count comes from the acting role's career effects and is reused for both swap
        // passes below, before and after the result is shown. With zero, no swap runs.
        var exchangeTime = (actionRole.CareerEffects as CareerEffectSet).GetSelfPinHuasExchangeTime();
        // Both branches play the same opposed-roll sequence. This branch checks Model and Hud for
        // null and returns early, while the other branch uses them directly.
        if (actionRole.LastCompareDiceResult != null)
        {
            if(targetRole.Model == null)
                return;

            if(targetRole.Model.Hud == null)
                return;
            
            targetRole.Model.Hud.RemoveBattleDiceElment();
            targetRole.Model.Hud.ShowNormalDice(targetData);
            
            if (!actionRole.IsDeath)
            {
                if(actionRole.Model == null)
                    return;

                if(actionRole.Model.Hud == null)
                    return;
                
                actionRole.Model.Hud.RemoveBattleDiceElment();
                actionRole.Model.Hud.ShowNormalDice(sourceData);
                
                var type1 = ActionOverrideHandler.Instance.CheckRoleCompareDice(actionRole, targetRole, true);
                var type2 = ActionOverrideHandler.Instance.CheckRoleCompareDice(targetRole, actionRole, false);
                
                await UniTask.WhenAll(new List<UniTask>
                {
                    UniTask.Create(async () =>
                    {
                        var animTasks = new List<UniTask>();
                            
                        for (int i = 0; i < exchangeTime; i++)
                        {
                            animTasks.Add(UniTask.Create(async () =>
                            {
                                // Each queued swap waits a further 100 ms, so with three swaps
                                // they start at 0, 100 and 200 ms and overlap instead of running
                                // back to back.
                                await UniTask.Delay(i * 100);
                                await actionRole.Model.MoveController.ExchangePosition();
                            }));
                        }

                        await UniTask.WhenAll(animTasks);
                    }),
                
                    UniTask.Create(async () =>
                    {
                        if (actionRole.IsDeath)
                            return;
                        
                        await actionRole.Model.Hud.RandomDiceAnim();
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        await targetRole.Model.Hud.RandomDiceAnim();
                    })
                });
                
                // The compare has to finish before the override check and the masks, because both
                // read the Result that it writes into the two dice.
                await BattleDice<DiceResultData>.Compare(sourceData, targetData, selfCompare);

                // The override check gets its arguments in opposite order depending on
                // selfCompare. When selfCompare is true the target's data goes first, otherwise
                // the source's data goes first, and the override types are swapped to match.
                if (selfCompare)
                {
                    await _CheckOverrideCompareResult(type1, type2, targetData, sourceData);
                }
                else
                {
                    await _CheckOverrideCompareResult(type2, type1, sourceData, targetData);
                }

                // Showing the final dice also raises SkillCheckOver and the after-check buff
                // triggers through ActiveHUDNormalDice. So this step runs only once, after any
                // override has changed the result.
                ActiveHUDNormalDice(true, sourceData);
                ActiveHUDNormalDice(true, targetData);

                var actionRoleBox = actionRole.Model.Hud.DiceValueBox;
                var targetRoleBox = targetRole.Model.Hud.DiceValueBox;
                
                await UniTask.WhenAll(new List<UniTask>
                {
                    UniTask.Create(async () =>
                    {
                        // A winning die gets a success mask that is switched off again 500 ms
                        // later. A losing die keeps its fail mask. An equal or unset result shows
                        // neither mask.
                        if (sourceData.Result == EDiceResult.Greater)
                        {
                            await UniTask.WhenAll(new List<UniTask>
                            {
                                UniTask.Create(async () =>
                                {
                                    await actionRoleBox.ActiveSuccessMask(true);
                                }),
                                
                                UniTask.Create(async () =>
                                {
                                    await UniTask.Delay(500);
                                    await actionRoleBox.ActiveSuccessMask(false);
                                })
                            });
                        }
                        else if (sourceData.Result == EDiceResult.Less)
                        {
                            await actionRoleBox.ActiveFailMask(true);
                        }
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        if (targetData.Result == EDiceResult.Greater)
                        {
                            await UniTask.WhenAll(new List<UniTask>
                            {
                                UniTask.Create(async () =>
                                {
                                    await targetRoleBox.ActiveSuccessMask(true);
                                }),
                                
                                UniTask.Create(async () =>
                                {
                                    await UniTask.Delay(500);
                                    await targetRoleBox.ActiveSuccessMask(false);
                                })
                            });
                        }
                        else if (targetData.Result == EDiceResult.Less)
                        {
                            await targetRoleBox.ActiveFailMask(true);
                        }
                    })
                });

                await UniTask.WhenAll(new List<UniTask>
                {
                    UniTask.Create(async () =>
                    {
                        var animTasks = new List<UniTask>();
                            
                        for (int i = 0; i < exchangeTime; i++)
                        {
                            animTasks.Add(UniTask.Create(async () =>
                            {
                                await UniTask.Delay(i * 100);
                                await actionRole.Model.MoveController.ExchangePosition();
                            }));
                        }

                        await UniTask.WhenAll(animTasks);
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        // A winner's die bounces up to 1.15 times its size, and other dice go back
                        // to 1. The target's die starts 500 ms after the source's die, so the two
                        // land one after the other.
                        var value = sourceData.Result == EDiceResult.Greater ? 1.15f : 1;
                        await actionRoleBox.DiceNormal1.DOScale(value, 0.5f).From(0).SetEase(Ease.OutBounce).Play().AsyncWaitForCompletion();
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        await UniTask.Delay(500);
                        var value = targetData.Result == EDiceResult.Greater ? 1.15f : 1;
                        await targetRoleBox.DiceNormal1.DOScale(value, 0.5f).From(0).SetEase(Ease.OutBounce).Play().AsyncWaitForCompletion();
                    })
                });
            }
            else
            {
                // When the acting role is dead, only the target's dice spin and no comparison is
                // made here.
                await UniTask.Create(async () =>
                {
                    await targetRole.Model.Hud.RandomDiceAnim();
                });
            }
        }
        else
        {
            targetRole.Model.Hud.RemoveBattleDiceElment();
            targetRole.Model.Hud.ShowNormalDice(targetData);
            
            if (!actionRole.IsDeath)
            {
                actionRole.Model.Hud.RemoveBattleDiceElment();
                actionRole.Model.Hud.ShowNormalDice(sourceData);

                var type1 = ActionOverrideHandler.Instance.CheckRoleCompareDice(actionRole, targetRole, true);
                var type2 = ActionOverrideHandler.Instance.CheckRoleCompareDice(targetRole, actionRole, false);
                
                await UniTask.WhenAll(new List<UniTask>
                {
                    UniTask.Create(async () =>
                    {
                        var animTasks = new List<UniTask>();
                            
                        for (int i = 0; i < exchangeTime; i++)
                        {
                            animTasks.Add(UniTask.Create(async () =>
                            {
                                await UniTask.Delay(i * 100);
                                await actionRole.Model.MoveController.ExchangePosition();
                            }));
                        }

                        await UniTask.WhenAll(animTasks);
                    }),
                
                    UniTask.Create(async () =>
                    {
                        await actionRole.Model.Hud.RandomDiceAnim();
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        await targetRole.Model.Hud.RandomDiceAnim();
                    })
                });
                
                await BattleDice<DiceResultData>.Compare(sourceData, targetData, selfCompare);

                if (selfCompare)
                {
                    await _CheckOverrideCompareResult(type1, type2, targetData, sourceData);
                }
                else
                {
                    await _CheckOverrideCompareResult(type2, type1, sourceData, targetData);
                }
                
                ActiveHUDNormalDice(true, sourceData);
                ActiveHUDNormalDice(true, targetData);

                var actionRoleHUD = actionRole.Model.Hud;
                var targetRoleHUD = targetRole.Model.Hud;
                
                await UniTask.WhenAll(new List<UniTask>
                {
                    UniTask.Create(async () =>
                    {
                        if (sourceData.Result == EDiceResult.Greater)
                        {
                            await UniTask.WhenAll(new List<UniTask>
                            {
                                UniTask.Create(async () =>
                                {
                                    await actionRoleHUD.DiceValueBox.ActiveSuccessMask(true);
                                }),
                                
                                UniTask.Create(async () =>
                                {
                                    await UniTask.Delay(500);
                                    await actionRoleHUD.DiceValueBox.ActiveSuccessMask(false);
                                })
                            });
                        }
                        else if (sourceData.Result == EDiceResult.Less)
                        {
                            await actionRoleHUD.DiceValueBox.ActiveFailMask(true);
                        }
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        if (targetData.Result == EDiceResult.Greater)
                        {
                            await UniTask.WhenAll(new List<UniTask>
                            {
                                UniTask.Create(async () =>
                                {
                                    await targetRoleHUD.DiceValueBox.ActiveSuccessMask(true);
                                }),
                                
                                UniTask.Create(async () =>
                                {
                                    await UniTask.Delay(500);
                                    await targetRoleHUD.DiceValueBox.ActiveSuccessMask(false);
                                })
                            });
                        }
                        else if (targetData.Result == EDiceResult.Less)
                        {
                            await targetRoleHUD.DiceValueBox.ActiveFailMask(true);
                        }
                    })
                });

                await UniTask.WhenAll(new List<UniTask>
                {
                    UniTask.Create(async () =>
                    {
                        var animTasks = new List<UniTask>();
                        
                        for (int i = 0; i < exchangeTime; i++)
                        {
                            animTasks.Add(UniTask.Create(async () =>
                            {
                                await UniTask.Delay(i * 100);
                                await actionRole.Model.MoveController.ExchangePosition();
                            }));
                        }

                        await UniTask.WhenAll(animTasks);
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        var value = sourceData.Result == EDiceResult.Greater ? 1.15f : 1;
                        await actionRoleHUD.DiceValueBox.DiceNormal1.DOScale(value, 0.5f).From(0).SetEase(Ease.OutBounce).Play().AsyncWaitForCompletion();
                    }),
                    
                    UniTask.Create(async () =>
                    {
                        await UniTask.Delay(500);
                        var value = targetData.Result == EDiceResult.Greater ? 1.15f : 1;
                        await targetRoleHUD.DiceValueBox.DiceNormal1.DOScale(value, 0.5f).From(0).SetEase(Ease.OutBounce).Play().AsyncWaitForCompletion();
                    })
                });
            }
            else
            {
                await UniTask.Create(async () =>
                {
                    await targetRole.Model.Hud.RandomDiceAnim();
                });
            }
        }
    }
#endif
    
    /// <summary>
    /// 设置投骰数值的显示隐藏
    /// </summary>
    /// <param name="isActive">显示还是隐藏</param>
    /// <param name="dice">投骰数据</param>
    /// <param name="ignoreDeath">是否忽略死亡</param>
    public void ActiveHUDNormalDice(bool isActive, DiceResultData dice, bool ignoreDeath = false)
    {
        if(dice == null)
            return;

        if (dice.Role == null || (dice.Role.IsDeath && !ignoreDeath))
            return;
        
        if(dice.Role.Model == null)
            return;

        if (dice.Role.Model.Hud == null)
        {
            return;
        }
        
        if (isActive)
        {
            // Dice with CheckType None are shown nowhere and raise no events. They are only
            // cleared when isActive is false.
            if (dice.CheckType != EDiceValueType.None)
            {
                dice.Role.Model.Hud.ShowNormalDice(dice);

                Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.SkillCheckOver,
                    dice.Role, (int)dice.CheckType, dice.CheckId, (int)dice.Result);

                // Equipment effects of type UseSkill fire only for skill checks, not for
                // attribute, unite or custom checks.
                if (dice.CheckType == EDiceValueType.Skill)
                {
                    dice.Role.TriggerEquipItemsEffect(Game.FixedSkill.ESkillTriggerType.UseSkill);
                }
                
                // This call is not awaited, so the buff and career triggers finish after this
                // method has returned.
                _TriggerAfterDiceCheckBuffEffect(dice.Role, dice, false, dice.CheckType == EDiceValueType.Custom,  EDiceResult.None);
            }
        }
        else
        {
            dice.Role.Model.Hud.ClearDiceShow();
            dice.ClearDiceCount();
        }
    }

    /// <summary>
    /// 设置投骰数值的显示隐藏
    /// </summary>
    /// <param name="isActive">显示还是隐藏</param>
    /// <param name="diceList">所有投骰数据</param>
    /// <param name="ignoreDeath">是否忽略死亡</param>
    public void ActiveHUDNormalDice(bool isActive, List<DiceResultData> diceList, bool ignoreDeath = false)
    {
        if (diceList == null)
            return;

        for (int i = 0; i < diceList.Count; i++)
        {
            ActiveHUDNormalDice(isActive, diceList[i], ignoreDeath);
        }
    }

    /// <summary>
    /// 设置骰后技能槽位的显隐
    /// </summary>
    public void UpdateSkillIconShowOnDiceAnimFinish(List<DiceResultData> dices)
    {
        if (dices != null)
        {
            for (int i = 0; i < dices.Count; i++)
            {
                // The skill icon shows again only for roles whose behaviour is not running and
                // that do not close the icon themselves.
                if (dices[i].Role != null && 
                    !dices[i].Role.CheckCloseSkillIcon(true) &&
                    dices[i].Role.CurrentBehaviourData != null &&
                    !dices[i].Role.CurrentBehaviourData.IsRunning)
                {
                    dices[i].Role.Model.Hud.ActiveSkillIcon();
                }
            }
        }
    }

    /// <summary>
    /// 展示角色信息面板
    /// </summary>
    public async Task ShowCharacterDetailInfo(BattleRole role)
    {
        if(ShowType == EShowType.ActionPerform)
            return;
        
        // Clicking the role whose details are already open closes the panel instead, so the call
        // works as a toggle.
        if (_curRole == role)
        {
            _CloseCharacterInfoPanel();
            return;
        }

        _curRole = role;
        Button_CloseSwitchSelect.gameObject.SetActive(false);
        Button_Back.gameObject.SetActive(false);

        await PrefabSingleton<UINewCharacterInfoPanel>.Instance.Open(_curRole);
        
        // This is checked again after the await, because the view may have moved to perform while
        // the panel was opening.
        if(ShowType == EShowType.ActionPerform)
            HideBattleMessagePanel(false);
    }

    /// <summary>
    /// 刷新所有角色状态元素
    /// </summary>
    public void UpdateAllCharacterElements()
    {
        for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
        {
            var ally = BattleHelper.FightContent.Allies[i];
            
            if (ally.Model == null)
                continue;

            if (ally.Model.Hud == null)
                continue;
            
            UpdateRoleBuffShow(ally);
        }

        _UpdateEnemyElements();
    }

    void _UpdateEnemyElements()
    {
        for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
        {
            var enemy = BattleHelper.FightContent.CurWaveEnemies[i];
            
            if (enemy.Model == null)
                continue;

            if (enemy.Model.Hud == null)
                continue;
            
            UpdateRoleBuffShow(enemy);
        }
    }


    void _CloseCharacterInfoPanel()
    {
        if (PrefabSingleton<UINewCharacterInfoPanel>.HasInstance)
            PrefabSingleton<UINewCharacterInfoPanel>.Instance.Close();
        _curRole = null;
        // The back button is visible again only in the action-select and target-select views.
        Button_Back.gameObject.SetActive(ShowType == EShowType.ActionSelect || ShowType == EShowType.TargetSelect);
    }

    /// <summary>
    /// 更新角色状态显示
    /// </summary>
    /// <param name="role">角色</param>
    public void UpdateRoleBuffShow(BattleRole role)
    {
        if(role == null)
            return;
        
        if (role.Model != null && role.Model.Hud != null)
        {
            // An empty or null buff list hides the buff row instead of drawing an empty one.
            if (role.Data.BuffList != null && role.Data.BuffList.Count > 0)
            {
                role.Model.Hud.ShowRoleBuff(role);

                return;
            }

            role.Model.Hud.CloseBuffShow();
        }
    }
    
    /// <summary>
    /// 增加状态图标显示
    /// </summary>
    /// <param name="role">角色</param>
    /// <param name="buffs">buff列表</param>
    public void AddBuff(BattleRole role, List<int> buffs)
    {
        if(role == null)
            return;
        
        if (role.Model != null && role.Model.Hud != null)
            role.Model.Hud.AddBuff(buffs);
    }

    /// <summary>
    /// 移除状态显示
    /// </summary>
    /// <param name="role">角色</param>
    /// <param name="buffs">buff列表</param>
    public void RemoveBuff(BattleRole role, List<int> buffs)
    {
        if(role == null)
            return;

        if (role.Model != null && role.Model.Hud != null)
            role.Model.Hud.RemoveBuff(buffs);
    }
    
    /// <summary>
    /// 清除所有战报元素
    /// </summary>
    public void ClearLogElements()
    {
        if (_logElements != null)
        {
            _logElements.ForEach(o => { Pool_BattleLogElement.Recycle(o.transform); });
            _logElements.Clear();
        }
    }

    /// <summary>
    /// 展现战报面板
    /// </summary>
    public async Task ShowBattleLog()
    {
        if (!Trans_BattleLog.gameObject.activeSelf)
        {
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.BattleLogOpen, _heroRole);
            
            Button_Back.gameObject.SetActive(true);
            // The old listeners are removed first so that the back button closes only the log and
            // does not also run an earlier handler.
            Button_Back.onClick.RemoveAllListeners();
            Button_Back.onClick.AddListener(() => { HideBattleLog(); });

            Trans_BattleLog.gameObject.SetActive(true);

            Trans_SwitchToRoleInfoState.gameObject.SetActive(false);

            OnSwitchToBattleLogPage();
        }
    }

    public void HideBattleLog()
    {
        if (Trans_BattleLog.gameObject.activeSelf)
        {
            Button_Back.onClick.RemoveAllListeners();
            Button_Back.gameObject.SetActive(false);
            
            Trans_BattleLog.gameObject.SetActive(false);
            
            Trans_SwitchToRoleInfoState.gameObject.SetActive(true);

            var logPageResponse = Button_BattleLogPage.GetComponent<InputResponseData>();
            if (logPageResponse != null)
                logPageResponse.IsSelected = false;
            
            var tipPageResponse = Button_BattleTipPage.GetComponent<InputResponseData>();
            if (tipPageResponse != null)
                tipPageResponse.IsSelected = false;
            
            _showBattleLog = false;

            Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_BattlePanelUIChange.BattleLogClose,
                _heroRole);
        }
    }

    /// <summary>
    /// 刷新提示面板的语言本地化
    /// </summary>
    void _FreshBattleLogPanelOnLocalizationChanged()
    {
        if (Trans_BattleLog.gameObject.activeSelf)
        {
            // Only the page that is currently open is rebuilt.
            if(_showBattleLog)
                _UpdateBattleLogMessage();
            else
                _UpdateBattleTips();
        }
    }

#if OTHER_VERSION // uses BattleLogRecorder.SetContentText and FightContent.StaticTipRecord, which this version lacks; this version's copies are in UIBattlePanel.DiceAndLog.cs and UIBattlePanel.TipsAndTeamPosition.cs
    /// <summary>
    /// 展示战报日志
    /// </summary>
    async Task _UpdateBattleLogMessage()
    {
        var recorder = BattleHelper.FightContent.LogRecorder;
        
        if(recorder == null)
            return;
        
        recorder.SetContentText(ScrollView_BattleMessage.content.gameObject, Pool_BattleLogElement);
    }

    /// <summary>
    /// 展示战斗提示
    /// </summary>
    async Task _UpdateBattleTips()
    {
        var recorder = BattleHelper.FightContent.StaticTipRecord;
        
        // This fills the shared message scroll view from the same element pool as the log page.
        recorder.SetTipData(ScrollView_BattleMessage.content.gameObject, Pool_BattleLogElement);

        await recorder.Show();
    }
#endif

    void _UpdateBattleLogButtonShow()
    {
        var logSwitch = Button_BattleLogPage.GetComponent<UIImageSwitch>();
        var tipSwitch = Button_BattleTipPage.GetComponent<UIImageSwitch>();
        if (logSwitch != null && tipSwitch != null)
        {
            logSwitch.SetImage(_showBattleLog ? 1 : 0);
            tipSwitch.SetImage(_showBattleLog ? 0 : 1);
            
            Text_BattleLogPage.color = _showBattleLog ? Color.black : Color.white;
            Text_BattleTipPage.color = !_showBattleLog ? Color.black : Color.white;
        }
    }
    void _InitBattleMessageScrollViewEvent()
    {
        if(ScrollView_BattleMessage == null)
            return;
        
        var eventControl = ScrollView_BattleMessage.GetComponent<ScrollViewEventControl>();
        // These subscriptions must be matched one-for-one by the clear method below, or handlers
        // will stack up on each open.
        eventControl.BeginDragEvent += _OnBattleMessageBeginDrag;

        eventControl.DragEvent += _OnBattleMessageDrag;

        eventControl.EndDragEvent += _OnBattleMessageEndDrag;

        eventControl.ClickEvent += _OnBattleMessageClick;
    }

    void _ClearBattleMessageScrollViewEvent()
    {
        if(ScrollView_BattleMessage == null)
            return;
        
        var eventControl = ScrollView_BattleMessage.GetComponent<ScrollViewEventControl>();
        eventControl.BeginDragEvent -= _OnBattleMessageBeginDrag;

        eventControl.DragEvent -= _OnBattleMessageDrag;

        eventControl.EndDragEvent -= _OnBattleMessageEndDrag;

        eventControl.ClickEvent -= _OnBattleMessageClick;
    }

    /// <summary>
    /// Drags are passed on by hand to the ScrollRect, because the event control in front of it
    /// takes the pointer events.
    /// </summary>
    void _OnBattleMessageBeginDrag(PointerEventData o)
    {
        ScrollView_BattleMessage.GetComponent<ScrollRect>().OnBeginDrag(o);
    }

    void _OnBattleMessageDrag(PointerEventData o)
    {
        ScrollView_BattleMessage.GetComponent<ScrollRect>().OnDrag(o);
    }

    void _OnBattleMessageEndDrag(PointerEventData o)
    {
        ScrollView_BattleMessage.GetComponent<ScrollRect>().OnEndDrag(o);
    }

    /// <summary>
    /// A click on the messages counts as pressing continue.
    /// </summary>
    void _OnBattleMessageClick(PointerEventData o)
    {
        _OnClickContinueLogButton();
    }

    /// <summary>
    /// 清除所有战报元素
    /// </summary>
    public void ClearMessageElements()
    {
        if (_messageElements != null)
        {
            _messageElements.ForEach(o =>
            {
                // Elements are hidden and their animators stopped before recycling, so a reused
                // element does not appear at once or carry on mid-animation.
                o.GetComponent<CanvasGroup>().alpha = 0;
                o.GetComponent<Animator>().enabled = false;
                Pool_BattleLogMessageElement.Recycle(o.transform);
            });
            
            _messageElements.Clear();
        }
    }
    
    public void ShowBattleMessagePanel()
    {
        Trans_BattleMessage.gameObject.SetActive(true);
    }

    public void HideBattleMessagePanel(bool clearElements)
    {
        Trans_BattleMessage.gameObject.SetActive(false);

        // Hiding the messages also lifts any perform pause, so combat does not stay stuck waiting
        // for a continue.
        if (BattleHelper.FightContent != null)
            BattleHelper.FightContent.BattlePerformPause = false;
        
        if (clearElements)
        {
            ClearMessageElements();
            
            if(BattleHelper.FightContent != null && BattleHelper.FightContent.LogRecorder != null)
                BattleHelper.FightContent.LogRecorder.ClearCurLog();
        }
    }

    void _FreshBattleLogMessageOnLocalizationChanged()
    {
        // The message list is rebuilt only while results are being shown in the perform view. The
        // whole current log is re-rendered in the new language.
        if (ShowType == EShowType.ActionPerform &&
            BattleHelper.FightContent.CurrentPhase == EFightPhase.ResultStage)
        {
            ClearMessageElements();
            
            if (BattleHelper.FightContent.LogRecorder != null && BattleHelper.FightContent.LogRecorder.CurLogList != null)
            {
                bool haveMessage = false;
                
                for (int i = 0; i < BattleHelper.FightContent.LogRecorder.CurLogList.Count; i++)
                {
                    var log = BattleHelper.FightContent.LogRecorder.CurLogList[i];
                    if(log == null)
                        continue;
                    
                    var str = log.GetLogString();
                    if(string.IsNullOrEmpty(str))
                        continue;

                    haveMessage = true;
                    
                    var trans = Pool_BattleLogMessageElement.Alloc<Transform>();

                    // Every line gets a marker followed by a non-breaking space, so the marker
                    // never wraps apart from its text.
                    trans.GetComponent<Text>().text = "▶\u00A0" + str;
                    
                    _messageElements.Add(trans);
                    
                    trans.GetComponent<Animator>().enabled = true;
                }

                if (haveMessage)
                {
                    Image_Continue.gameObject.SetActive(true);
                    Image_Continue.GetComponent<Animator>().enabled = true;
                    
                    // A value of 0 scrolls to the bottom, where the newest message is.
                    ScrollView_BattleMessage.verticalNormalizedPosition = 0;
                }
            }
        }
    }

    public async Task ShowBattleLog(string logMsg)
    {
        if(BattleHelper.FightContent.LogRecorder == null)
            return;

        if(string.IsNullOrEmpty(logMsg))
            return;
        
        // The continue button is shown only while a message is being displayed, and it is hidden
        // again afterwards.
        Button_ContinueLog.gameObject.SetActive(true);
        
        await _ShowBattleMessage(logMsg);
        
        Image_Continue.gameObject.SetActive(false);
        Image_Continue.GetComponent<Animator>().enabled = false;

        Button_ContinueLog.gameObject.SetActive(false);
    }

    async Task _ShowBattleMessage(string content)
    {
        var trans = Pool_BattleLogMessageElement.Alloc<Transform>();

        trans.GetComponent<Text>().text = "▶\u00A0" + content;
        
        _messageElements.Add(trans);

        // A short 0.1 s tween scrolls to the newest line rather than jumping there.
        DOTween.To(() => ScrollView_BattleMessage.verticalNormalizedPosition, x => ScrollView_BattleMessage.verticalNormalizedPosition = x, 0, 0.1f).SetEase(Ease.Linear).Play();

        trans.GetComponent<Animator>().enabled = true;
        
        Image_Continue.gameObject.SetActive(true);
        Image_Continue.GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// 属性改变事件回调
    /// </summary>
    /// <param name="eventId">事件Id</param>
    /// <param name="parms">携带参数</param>
    public async Task UpdatePanelOnAttrChange(int eventId = 0, params object[] parms)
    {
        // Updates are skipped during perform, so the view does not change while actions play out.
        if (BattleHelper.IsInBattle && ShowType != EShowType.ActionPerform)
        {
            UpdateSkillButtonElements();
            
            UpdateAllCharacterElements();

            bool changeSpeed = false;
            // The change list is expected as the second parameter. Only a DEX change reorders the
            // action queue.
            if (parms != null && parms.Length > 1)
            {
                var attrChangeDatas = parms[1] as List<MOD.ChangeAttrData>;
                if (attrChangeDatas != null)
                {
                    for (int i = 0; i < attrChangeDatas.Count; i++)
                    {
                        if (attrChangeDatas[i].RoleAttr != null &&
                            attrChangeDatas[i].RoleAttr.Type == EHeroAttribute.DEX)
                        {
                            changeSpeed = true;
                        
                            break;
                        }
                    }
                }
            }
            
            if(changeSpeed)
                await UpdateSkillIconAndActionOrder();
        }
    }

    public async Task UpdatePanelOnWeaponChange(int eventId = 0, params object[] parms)
    {
        if (ShowType == EShowType.ActionSelect)
        {
            await UpdateSkillSelectShow();
        }
    }

    /// <summary>
    /// Buff改变事件回调
    /// </summary>
    /// <param name="eventId">事件ID</param>
    /// <param name="parms">携带参数</param>
    public async Task UpdatePanelOnBuffChange(int eventId = 0, params object[] parms)
    {
        if(!BattleHelper.IsInBattle)
            return;
        
        BattleRole role = null;
        if (parms.Length > 0)
        {
            role = parms[0] as BattleRole;
        }

        if (role != null)
        {
            UpdateRoleBuffShow(role);

            // The add or remove step is applied only to a four-part payload (role, isAdd, buff id,
            // clear). With clear set, only the full refresh above runs.
            if (parms.Length == 4)
            {
                bool isAdd = (bool) parms[1];
                int buffID = (int) parms[2];
                bool clear = (bool) parms[3];

                if (!clear)
                {
                    if (isAdd)
                        AddBuff(role, new List<int>() { buffID });
                    else
                        RemoveBuff(role, new List<int>() { buffID });
                }
            }
        }
    }

    public async Task UpdatePanelOnPanelOpen(int eventId = 0, params object[] parms)
    {
        // Only event ids from 500 up to 599 are treated as panel-change events and cast to that
        // enum.
        if (eventId >= 500 && eventId < 600)
        {
            var evt = (EGameEvent_BattlePanelUIChange)eventId;
            
            bool isSelectItem = false;
            
            if (evt == EGameEvent_BattlePanelUIChange.ItemUsagePanelOpen)
            {
                isSelectItem = PrefabSingleton<UIItemUsagePanel>.Instance.IsSelectItem;
            }
            else if (evt is EGameEvent_BattlePanelUIChange.CharacterDetailPanelOpen or EGameEvent_BattlePanelUIChange.ItemManagementPanelOpen or EGameEvent_BattlePanelUIChange.BattleLogOpen)
            {
                Trans_Title.gameObject.SetActive(false);
            }
            
            UpdateTitleTextOnPanelOpen(evt, isSelectItem);
        }
    }

    public void ActiveSwitchToRole(bool active = true)
    {
        Trans_SwitchToRoleInfoState.gameObject.SetActive(active);
    }
}
