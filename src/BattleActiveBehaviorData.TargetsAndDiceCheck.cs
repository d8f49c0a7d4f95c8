/*
 * Tracks a battle action's targets, dice checks and effect triggers, and runs its dice-check
 * phase. DiceCheckProcess resets dice state and then either rolls once or, for a skill that uses
 * weapon attack effects, runs master-hand attacks and then off-hand attacks. TriggeOptionEffect
 * and HaveTriggerEffect read the effect list from the skill config first and fall back to the
 * magic config only when the skill list is missing. ClearOnActionEnd resets per-action dice and
 * flag state. Clear resets everything, and it must release skill data before BattleSkillData and
 * MagicData are set to null.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;

public partial class BattleActiveBehaviorData : BattleActionData
{
    /// <summary>
    /// Both ClearOnActionEnd and Clear set this back to 1.
    /// </summary>
    public int MagicEffectCount = 1;
    
    [ES3NonSerializable]
    public List<BattleRole> Targets = new List<BattleRole>();
    [ES3NonSerializable]
    public List<BattleRole> CurDiceCheckTargets = new List<BattleRole>();
    [ES3NonSerializable]
    public List<BattleRole> SceneAddFilter = new List<BattleRole>();//已经添加场地效果的目标

    /// <summary>
    /// Only Clear sets this back to 1; ClearOnActionEnd leaves it unchanged.
    /// </summary>
    public int PursueAttackCount = 1;
    
    [ES3NonSerializable]
    public List<BattleRole> FilterRoles = new List<BattleRole>();
    

    /// <summary>
    /// Returns how many targets may be picked. Magic and item skills allow exactly one target.
    /// Weapon-based skills take the count from the master-hand weapon, or from the off-hand weapon
    /// when the master hand has no weapon config. Other skills use the configured MaxSelectCount.
    /// The result falls back to 1 when no case applies.
    /// </summary>
    public int GetMaxSelectCount()
    {
        if (MagicData != null)
        {
            return 1;
        }

        if (BattleSkillData != null)
        {
            if (BattleSkillData.IsItemSkill)
            {
                return 1;
            }
            // When UseWeaponSelectCount is set but neither hand has a weapon config, control falls
            // through to the final return of 1.
            if (BattleSkillData.Config.UseWeaponSelectCount)
            {
                if (BattleSkillData.MasterHandWeapon != null && BattleSkillData.MasterHandWeapon.Config.Weapon != null)
                {
                    if (BattleSkillData.MasterHandWeapon.IsUseBullet)
                    {
                        int maxCount = BattleSkillData.MasterHandWeapon.WeaponMaxAttackCount;
                        int curBullet = Self.Data.GetRoleExtraAttrValue(ERoleExtraAttribute.Bullet);
                        // Bullet weapons are capped by ammo. With a max of 3 and 5 bullets, the
                        // result is 3. With 2 bullets, it is 2. With 0 bullets, it is 0.
                        if (curBullet >= maxCount)
                        {
                            return maxCount;
                        }

                        return curBullet;
                    }

                    return BattleSkillData.MasterHandWeapon.WeaponMaxAttackCount;
                }
                if (BattleSkillData.OffHandWeapon != null && BattleSkillData.OffHandWeapon.Config.Weapon != null)
                {
                    return BattleSkillData.OffHandWeapon.WeaponMaxAttackCount;
                }
            }
            else
            {
                return BattleSkillData.Config.MaxSelectCount;
            }
        }
        return 1;
    }

    /// <summary>
    /// Runs the effect options whose trigger matches, in list order, and awaits each option before
    /// starting the next. It stops at once if the game option flow has been broken.
    /// </summary>
    public async Task TriggeOptionEffect(MOD.EBattleSkillTrigger trigger, BattleSkillEvent.ParamTransmitionData data = null)
    {
        if (BattleHelper.GameOptionIsBreak)
        {
            return;
        }
        // Matching effects are copied into a local list, so the loop walks a snapshot of the
        // config list.
        List<MOD.BattleSkillEffectData> effectList = new List<MOD.BattleSkillEffectData>();
        if (BattleSkillData != null && BattleSkillData.Config != null && BattleSkillData.Config.EffectList != null)
        {
            effectList.AddRange(BattleSkillData.Config.EffectList);
        }
        else if(MagicData != null && MagicData.Config != null && MagicData.Config.MagicEffectList != null)
        {
            effectList.AddRange(MagicData.Config.MagicEffectList);
        }
        for (int index = 0; index < effectList.Count; index++)
        {
            MOD.BattleSkillEffectData effect = effectList[index];
            if (effect.Trigger != trigger || effect.EffectOption == null)
            {
                continue;
            }

            // With no checks, pass stays true and the effect always runs. With any set, one
            // reached check is enough. Without it, every check must be reached.
            bool pass = true;  
            var any = effect.AnyCheckReach;  
            var hasAnyReach = false;
            
            if (effect.EffectChecks != null && effect.EffectChecks.Count > 0)  
            {  
                for (int m = 0; m < effect.EffectChecks.Count; m++)  
                {  
                    if (!effect.EffectChecks[m].IsReach(Self))  
                    {  
                        pass = false;  
                        if (any)  
                        {  
                            // In any mode a failed check does not end the scan, because a later
                            // check may still be reached. In all mode the first failure breaks
                            // out.
                            continue;  
                        }  
                        break;  
                    }
                    hasAnyReach = true;
                }  
            }

            // Example: any is true and the checks are [fail, reach]. pass becomes false and
            // hasAnyReach becomes true, so the effect runs. With any false, the same checks break
            // at the first one, and the effect is skipped.
            if (!pass && !(hasAnyReach && any))
            {
                continue;
            }
            for (int j = 0; j < effect.EffectOption.Count; j++)
            {
                await effect.EffectOption[j].Run(this, data);
            }
        }
    }

    /// <summary>
    /// Reports whether some effect for this trigger has at least one option. Unlike
    /// TriggeOptionEffect, it ignores EffectChecks and uses the same skill-first, magic-fallback
    /// choice of list.
    /// </summary>
    public bool HaveTriggerEffect(MOD.EBattleSkillTrigger trigger)
    {
        if (BattleSkillData != null && BattleSkillData.Config != null && BattleSkillData.Config.EffectList != null)
        {
            for (int index = 0; index < BattleSkillData.Config.EffectList.Count; index++)
            {
                MOD.BattleSkillEffectData effect = BattleSkillData.Config.EffectList[index];
                if (effect.Trigger != trigger || effect.EffectOption == null || effect.EffectOption.Count <= 0)
                {
                    continue;
                }
                return true;
            }
        }
        else if(MagicData != null && MagicData.Config != null && MagicData.Config.MagicEffectList != null)
        {
            for (int index = 0; index < MagicData.Config.MagicEffectList.Count; index++)
            {
                MOD.BattleSkillEffectData effect = MagicData.Config.MagicEffectList[index];
                if (effect.Trigger != trigger || effect.EffectOption == null || effect.EffectOption.Count <= 0)
                {
                    continue;
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Resets per-action dice and flags after an action. It clears counts and results on the self
    /// dice and on every target dice, then empties the target dice list. It sets ActionFinish to
    /// true, while Clear sets it to false.
    /// </summary>
    public async Task ClearOnActionEnd()
    {
        RollDice.ClearDiceCount();
        RollDice.ClearDiceResultList();
        if (_targetDices != null)
        {
            _targetDices.ForEach(o =>
            {
                o.ClearDiceCount();
            });
            _targetDices.ForEach(o =>
            {
                o.ClearDiceResultList();
            });
            _targetDices.Clear();
        }
        IsRunning = false;
        ActionFinish = true;
        InterceptTarget = null;
        MagicEffectCount = 1;
        MagicNoCost = false;
        SceneAddFilter.Clear();
        _isMasterWeaponUsing = false;
        _isOffhandWeaponUsing = false;
        CurDiceCheckWeapon = null;
    }

    /// <summary>
    /// Only one data source is released: magic takes precedence when both are set.
    /// </summary>
    public async Task ClearSkillData()
    {
        if (MagicData != null)
        {
            await MagicData.Clear(this);
        }
        else if (BattleSkillData != null)
        {
            await BattleSkillData.Clear(this);
        }
    }

    /// <summary>
    /// Full reset of the action.
    /// </summary>
    public override async Task Clear()
    {
        IsCompleted = false;
        await base.Clear();
        // This must run before BattleSkillData and MagicData are nulled below, because
        // ClearSkillData dispatches on them.
        await ClearSkillData();
        CurrentDiceElementData = null;
        await UnEquipSkill();
        await UnEquipMagic();
        ActionType = EBattleActionType.None;
        BattleSkillData = null;
        MagicData = null;
        Targets.Clear();
        DiceCheckedCount = 0;
        IsRunning = false;
        ActionFinish = false;
        InterceptTarget = null;
        MagicEffectCount = 1;
        PursueAttackCount = 1;
        MagicNoCost = false;
        // The target dice list is replaced with a new list rather than cleared in place.
        _targetDices = new List<DiceResultData>();
        _selfDiceTargetResult = global::EDiceResult.None;
        _targetDiceTargetResult = global::EDiceResult.None;
    }
    
    /// <summary>
    /// Rolls dice for the current skill or magic and triggers the effects that follow. It returns
    /// early when every target is dead and dead roles cannot be selected.
    /// </summary>
    public async Task DiceCheckProcess()
    {
        _targetDices = new List<DiceResultData>();
        _selfDiceTargetResult = EDiceResult.None;
        _targetDiceTargetResult = EDiceResult.None;
        
        if (AllTargetDeath && !CanSelectDeathRole)
        {
            return;
        }
        
        if (BattleSkillData != null)
        {
            if (BattleSkillData.Config != null && BattleSkillData.Config.NeedDice)
            {
                if (BattleSkillData.Config.UseWeaponAttackEffectType)
                {
                    
                    // Master-hand pass: the skill effect count sets how many times the dice are
                    // shown and the attack-finish effect fires. The using flags mark the active
                    // hand during the loop and are reset afterwards, before the reload effect
                    // plays.
                    if (BattleSkillData.MasterHandWeapon != null && BattleSkillData.MasterHandWeapon.Config != null && BattleSkillData.MasterHandWeapon.Config.Weapon != null)
                    {
                        

                        _isMasterWeaponUsing = true;
                        _isOffhandWeaponUsing = false;
                        await _UpdateDiceData();
                        int attackCount =  BattleSkillData.GetSkillEffectCount();
                        for (int i = 0; i < attackCount; i++)
                        {
                            await DiceShowAndTriggerEffectProcess();
                            await _TriggerWeaponAttackFinishEffect();
                        }

                        _isMasterWeaponUsing = false;
                        _isOffhandWeaponUsing = false;

                        await _PlayReloadEffectAfterAction();
                    }

                    // Waits frame by frame while the battle performance is paused, so the off-hand
                    // pass starts only after the pause ends.
                    while (BattleHelper.IsInBattle && BattleHelper.FightContent.BattlePerformPause)
                    {
                        await new UnityEngine.WaitForEndOfFrame();
                    }
                    
                    // Dice and target results are reset between hands, so the off-hand pass does
                    // not inherit master-hand rolls.
                    RollDice.Clear();
                    _targetDices = new List<DiceResultData>();
                    _selfDiceTargetResult = EDiceResult.None;
                    _targetDiceTargetResult = EDiceResult.None;
                    

                    // Target death is checked again because the master-hand attacks may have
                    // killed every target.
                    if (!AllTargetDeath || CanSelectDeathRole)
                    {
                        if (BattleSkillData.OffHandWeapon != null && BattleSkillData.OffHandWeapon.Config != null && BattleSkillData.OffHandWeapon.Config.Weapon != null)
                        {
                            _isMasterWeaponUsing = false;
                            _isOffhandWeaponUsing = true;

                            
                            
                            // Passing true selects the off-hand variants of dice setup, effect
                            // count, dice display and reload.
                            await _UpdateDiceData(true);
                            
                            int attackCount =  BattleSkillData.GetSkillEffectCount(true);
                            for (int i = 0; i < attackCount; i++)
                            {
                                await DiceShowAndTriggerEffectProcess(true);
                                await _TriggerWeaponAttackFinishEffect(true);
                            }
                            
                            _isMasterWeaponUsing = false;
                            _isOffhandWeaponUsing = false;
                            
                            await _PlayReloadEffectAfterAction(true);
                        
                            
                        }
                    }
                    
                }
                else
                {
                    // Skills that need dice but do not use weapon attack effects roll once, with
                    // no per-hand loop.
                    await _UpdateDiceData();
                    await DiceShowAndTriggerEffectProcess();
                }
            }
        }
        else if(MagicData != null && MagicData.Config != null && MagicData.Config.NeedDice)
        {
            await _UpdateDiceData();
            await DiceShowAndTriggerEffectProcess();
        }

        // Target dice keep their counts, but their result lists are cleared once the dice-check
        // phase is done.
        if (_targetDices.Count > 0)
        {
            _targetDices.ForEach(o =>
            {
                o.ClearDiceResultList();
            });
        }

    }
    
}
