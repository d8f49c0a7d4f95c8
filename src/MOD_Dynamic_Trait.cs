/*
 * Holds the runtime state of one trait attached to a role. The saved fields survive serialization,
 * while Role and Config are re-bound by Install or Reload. State changes go through AwakeTrait or
 * SleepTrait into _OnStateAction, which deactivates the current state's event effects, switches
 * CurrentState and then activates the new state's effects. TriggerTrait passes game events first
 * to the create event and then to the wake or sleepy event that matches the current state. Install
 * and Reload register a round-change handler on GameEventManager, and OnRemoveTrait or
 * ClearAllListener must unregister it. Concept and crazy traits count trigger hits in saved
 * records; reaching the configured threshold fires the concept effect or puts the crazy trait to
 * sleep, and then that counter is reset.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityWeld.Binding;
using MOD;

/// <summary>
/// 当前正在运作的队伍等其他特质信息
/// </summary>
public class MOD_Dynamic_Trait : MOD_ES3Data
{
    /// <summary>
    /// 特质具体信息
    /// </summary>
    public int Id;

    /// <summary>
    /// 附加附着决定计算的hash key
    /// </summary>
    public string SourceKey;

    /// <summary>
    /// 相关角色
    /// </summary>
    [ES3NonSerializable]
    public RoleData Role;

    /// <summary>
    /// 配置Data
    /// </summary>
    [ES3NonSerializable]
    public TraitData Config;

    /// <summary>
    /// Target state written by TraitSwitchRecord.ActionSwitchState, which then calls AwakeTrait or
    /// SleepTrait to match it. It is not marked non-serializable, so it is saved with the record.
    /// </summary>
    public ETraitState FutureState;

    /// <summary>
    /// 当前状态 0 表示特质并不生效
    /// </summary>
    public ETraitState CurrentState;

    public List<MapRecordValue> Records = new();


    /// <summary>
    /// 记录当前特质碰到的概念触发情况
    /// </summary>
    public List<ConceptTraitTriggerRecord> ConceptTriggerRecords = new();

    /// <summary>
    /// One counter per crazy trigger. An entry is removed once its count reaches the configured
    /// threshold and the trait is put to sleep.
    /// </summary>
    public List<CrazyTraitTriggerRecord> CrazyTriggerRecords = new();

    /// <summary>
    /// 重复度 ： 至少是一次
    /// </summary>
    public int RepeatCount;

    /// <summary>
    /// 是否初始获得
    /// </summary>
    public bool IsInitGet;

    /// <summary>
    /// 是否是有效的好坏特质（自动转换好坏的特质无效）
    /// </summary>
    public bool IsGoodTrait
    {
        get
        {
            // Only traits that have both a wake and a sleepy event can be judged not good. In
            // Wake, a HideToActiveCustom with SpaceTimePoint of zero or less gives false; in
            // Sleepy, an ActiveToHideCustom with SpaceTimePoint of zero or less does the same.
            // Every other combination, including state None, gives true.
            if(Config.WakeEvent != null && Config.SleepyEvent != null) 
            {
                switch (CurrentState)
                {
                    case ETraitState.Wake :
                        if (Config.HideToActiveCustom != null
                            && Config.HideToActiveCustom.SpaceTimePoint <= 0)
                        {
                            return false;
                        }

                        break;
                    case ETraitState.Sleepy:
                        if (Config.ActiveToHideCustom != null
                            && Config.ActiveToHideCustom.SpaceTimePoint <= 0)
                        {
                            return false;
                        }

                        break;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// 是否是狂乱特质
    /// </summary>
    public bool IsCrazyTrait
    {
        get
        {
            if (Config != null && Config.Type == ETraitType.Crazy)
            {
                return true;
            }
            return false;
        }
    }
    public string Name
    {
        get
        {
            if (Config != null)
            {
                // A repeatable trait with more than one stack appends its count. For example,
                // RepeatCount 3 gives the localized name followed by " ×3", while a count of 1
                // shows the plain name.
                if (Config.CanRepeate && RepeatCount > 1)
                {
                    return Config.Localization_Name.GetValue() + " ×" + RepeatCount;
                }
                return Config.Localization_Name.GetValue();
            }
            return "";
        }
    }

    public int TriggerCountLimit
    {
        get
        {
            if (Config != null)
            {
                // Zero until Config is bound by Install or Reload.
                return Config.TriggerLimit;
            }
            return 0;
        }
    }

    /// <summary>
    /// Binds the role and config, seeds SourceKey and RepeatCount, activates the create event,
    /// enters the initial state and finally subscribes the round-change handler.
    /// </summary>
    public async Task Install(RoleData role, TraitData config, bool isSleep)
    {
        Id = config.Id;
        Role = role;
        Config = config;
        // SourceKey is taken from this object's hash code. It is the key used by GetPriority and
        // TraitSwitchRecord to find this trait, and it is passed as the source of attribute
        // changes. It is saved, so Reload keeps the same key.
        SourceKey = this.GetHashCode().ToString();
        RepeatCount = 1;

        if (Config.CreateEvent != null)
        {
            // The create event is activated once here, independent of wake or sleep; its triggers
            // keep receiving events in every state through TriggerTrait.
            await Config.CreateEvent.SetActive(true, role, this);
        }

        if (isSleep)
        {
            await SleepTrait();
        }
        else
        {
            // Wakes without the crazy hint popup, but with the AfterCrazyTraitWake buff trigger
            // and the achievement check when the trait is crazy.
            await AwakeTrait(false, true, true);
        }
        // The handler is removed before it is added, so calling Install again on the same object
        // does not stack a second subscription.
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundChangeEffectOnRoundChangeInMap);
        Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundChangeEffectOnRoundChangeInMap);
    }

    /// <summary>
    /// Restores a loaded trait. Config and Role are not serialized, so they are rebuilt from Id and
    /// the given role before anything that reads Config runs.
    /// </summary>
    public async Task Reload(RoleData role)
    {
        Config = TraitHelper.GetTraitConfig(Id);
        Role = role;
        // A stored RepeatCount of 0 is raised to 1, since every trait counts at least once.
        if (RepeatCount == 0)
        {
            RepeatCount = 1;
        }

        // For a few fixed trait ids, re-applies effects on the newly bound role; see
        // _RepairOldTraitEffect.
        await _RepairOldTraitEffect();
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundChangeEffectOnRoundChangeInMap);
        // Subscription is skipped only while the current game instance is adding a teammate. When
        // there is no GameWorld or no game instance, the handler is always subscribed.
        if (!Singleton<GameWorld>.HasInstance || Singleton<GameWorld>.Instance.GameInstance == null || !Singleton<GameWorld>.Instance.GameInstance.IsAddingTeammate)  //解决Reload出来重复监听
        {
            Singleton<GameEventManager>.Instance.AddListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundChangeEffectOnRoundChangeInMap);
        }
    }

    /// <summary>
    /// Drops only the round-change subscription; unlike OnRemoveTrait, it runs no remove hooks.
    /// </summary>
    public void ClearAllListener()
    {
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundChangeEffectOnRoundChangeInMap);
    }

    /// <summary>
    /// showCrazyTraitHint, triggerBuffEffect and checkAchievement matter only for crazy traits.
    /// </summary>
    public async Task AwakeTrait(bool showCrazyTraitHint = false, bool triggerBuffEffect = false, bool checkAchievement = true)
    {
        // If the trait is already Wake, _OnStateAction returns early, but the crazy layer update,
        // hint, achievement check and buff trigger below still run.
        await _OnStateAction(Role, ETraitState.Wake);
        if (Config != null && Config.Type == ETraitType.Crazy && Role != null)
        {
            // Runs after the state switch, so the helper sees this trait's new state.
            await TraitHelper.UpdateCrazyBuffLayerByWakeCrazyTraitCount(Role.Role);
        }
        if (IsCrazyTrait) 
        {
            if (showCrazyTraitHint && Config != null && Config.Localization_Name != null)
            {
                // The activation popup is shown only in battle or in explore mode.
                if(BattleHelper.IsInBattle || BattleHelper.IsInModuleExplore)
                {
                    var hint = string.Format(Singleton<LocalizationHandler>.Instance.GetValue("疯狂特质激活提示"), Config.Localization_Name.GetValue());
                    await PrefabSingleton<UIMsgHintPanel>.Instance.ShowPopup(hint);
                }
            }
            if (checkAchievement)
            {
                //在CrazyTraitWake的时候，检测是否达成了特殊成就
                TraitHelper.CheckCrazyTraitWakeAchievements(Role);
            }

            if (triggerBuffEffect)
            {
                //当一个狂乱特质被激活后，立刻触发挂载在角色身上的Buffs
                if(Role != null && Role.Role != null)
                    await Role.Role.TriggerBuffs(EBuffTriggerType.AfterCrazyTraitWake);
            }
        }
        


    }
        

    /// <summary>
    /// Performs the same state switch and crazy layer update as AwakeTrait, without the hint,
    /// achievement or buff steps. If the trait is already Sleepy, only the layer update runs.
    /// </summary>
    public async Task SleepTrait()
    {
        await _OnStateAction(Role, ETraitState.Sleepy);
        if (Config != null && Config.Type == ETraitType.Crazy && Role != null)
        {
            await TraitHelper.UpdateCrazyBuffLayerByWakeCrazyTraitCount(Role.Role);
        }
    }

    /// <summary>
    /// 触发当前其事件
    /// </summary>
    public async Task TriggerTrait(EGameEvent_GamePlay eventId, params object[] param)
    {
        if(Config == null)
        {
            return;
        }

        // The create event receives every event regardless of state. After that, only the event
        // set for the current state receives it, and state None dispatches nothing further.
        if (Config.CreateEvent != null)
        {
            await Config.CreateEvent.Trigger(eventId, Role, this, param);
        }

        switch (CurrentState)
        {
            case ETraitState.Wake:
                if (Config.WakeEvent != null)
                {
                    await Config.WakeEvent.Trigger(eventId, Role, this, param);
                }
                break;
            case ETraitState.Sleepy:
                if (Config.SleepyEvent != null)
                {
                    await Config.SleepyEvent.Trigger(eventId, Role, this, param);
                }
                break;
        }

    }
    /// <summary>
    /// Same dispatch as the gameplay overload, applied to role events.
    /// </summary>
    public async Task TriggerTrait(EGameEvent_Role eventId, params object[] param)
    {
        if (Config == null)
        {
            return;
        }
        if (Config.CreateEvent != null)
        {
            await Config.CreateEvent.Trigger(eventId, Role, this, param);
        }

        switch (CurrentState)
        {
            case ETraitState.Wake:
                if (Config.WakeEvent != null)
                {
                    await Config.WakeEvent.Trigger(eventId, Role, this, param);
                }
                break;
            case ETraitState.Sleepy:
                if (Config.SleepyEvent != null)
                {
                    await Config.SleepyEvent.Trigger(eventId, Role, this, param);
                }
                break;
        }

    }
    /// <summary>
    /// Same dispatch applied to time events; the round-change handler arrives here.
    /// </summary>
    public async Task TriggerTrait(EGameEvent_Time eventId, params object[] param)
    {
        if (Config == null)
        {
            return;
        }

        if (Config.CreateEvent != null)
        {
            await Config.CreateEvent.Trigger(eventId, Role, this, param);
        }

        switch (CurrentState)
        {
            case ETraitState.Wake:
                if (Config.WakeEvent != null)
                {
                    await Config.WakeEvent.Trigger(eventId, Role, this, param);
                }
                break;
            case ETraitState.Sleepy:
                if (Config.SleepyEvent != null)
                {
                    await Config.SleepyEvent.Trigger(eventId, Role, this, param);
                }
                break;
        }
    }
    
    
    /// <summary>
    /// Unsubscribing comes first, so the handler is gone even when Config is null and the method
    /// returns early. Remove hooks run for the create event and for the current state's event only;
    /// the other state's event is not notified.
    /// </summary>
    public async Task OnRemoveTrait()
    {
        //这里一定要删掉这个监听事件
        Singleton<GameEventManager>.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundChangeEffectOnRoundChangeInMap);
        if (Config == null)
        {
            return;
        }

        if (Config.CreateEvent != null)
        {
            await Config.CreateEvent.TriggerRemove(Role, this);
        }

        switch (CurrentState)
        {
            case ETraitState.Wake:
                if (Config.WakeEvent != null)
                {
                    await Config.WakeEvent.TriggerRemove(Role, this);
                }
                break;
            case ETraitState.Sleepy:
                if (Config.SleepyEvent != null)
                {
                    await Config.SleepyEvent.TriggerRemove(Role, this);
                }
                break;
        }

    }

    /// <summary>
    /// The round-change handler. Ids of 100 or more, and any call made while in the hall, are
    /// ignored. Otherwise the int is cast to EGameEvent_Time and dispatched through TriggerTrait
    /// with the received params.
    /// </summary>
    public async Task TriggerRoundChangeEffectOnRoundChangeInMap(int eventId = 0, params object[] parms)
    {
        if (eventId < 100 && !BattleHelper.IsInHall)
        {
            EGameEvent_Time eGameEvent_Time = (EGameEvent_Time)eventId;
            await TriggerTrait(eGameEvent_Time, parms);
        }
    }

    #region 状态

    /// <summary>
    /// Does nothing when the trait is already in the requested state, except from None, which
    /// always proceeds. Callers depend on this to make repeated AwakeTrait or SleepTrait calls
    /// cheap.
    /// </summary>
    private async Task _OnStateAction(RoleData role, ETraitState state)
    {
        if (CurrentState != ETraitState.None && CurrentState == state)
        {
            return;
        }
        
        // Order matters: the old state's effects are deactivated while CurrentState still names
        // that state, then the state changes and the new state's effects are activated. Starting
        // from None, the deactivate step touches nothing. An experience trait that has just gone
        // to sleep then raises ExperienceSleep.
        await _SetActiveEffect(role, false);
        CurrentState = state;
        await _SetActiveEffect(role, true);
        // 经验触发记录逻辑
        if (Config != null && Config.Type == ETraitType.Experience && CurrentState == ETraitState.Sleepy)
            await Singleton<GameEventManager>.Instance.TriggerEvent(EGameEvent_GamePlay.ExperienceSleep, role.Role, this);
        // Every real state change notifies the role's buffs, passing this trait and the new state
        // as an int. Both role and role.Role must be non-null at this point.
        await role.Role.TriggerBuffs(EBuffTriggerType.TraitStateChanged, this, (int)state);
    }

    /// <summary>
    /// Acts on whichever state's event matches CurrentState at call time, which is why
    /// _OnStateAction switches the state between its two calls. State None touches nothing.
    /// </summary>
    private async Task _SetActiveEffect(RoleData role, bool isActive)
    {
        switch (CurrentState)
        {
            case ETraitState.Wake:
                if (Config.WakeEvent != null)
                {
                    await Config.WakeEvent.SetActive(isActive, role, this);
                }
                break;
            case ETraitState.Sleepy:
                if (Config.SleepyEvent != null)
                {
                    await Config.SleepyEvent.SetActive(isActive, role, this);
                }
                break;
        }
    }
  
    #endregion

    #region 概念特质触发器相关

    /// <summary>
    /// 概念特质生效
    /// </summary>
    public async Task TriggerConceptTraitEffect(EConceptTraitTrigger trigger, 
        int exploreSkillId, int battleSkillId,
        bool isRelationTriggerBattle, params object[] param)
    {
        // Only concept traits that have trigger data in their config count hits.
        if (Config == null || Config.ConceptTraitTriggerDatas == null || Config.ConceptTraitTriggerDatas.Count == 0)
        {
            return;
        }

        if (Config.Type != ETraitType.Concept)
        {
            return;
        }

        // Matching uses exact equality on the trigger and both skill ids. A call that passes a
        // specific skill id therefore does not match a config entry stored with 0, and vice versa.
        var data = Config.ConceptTraitTriggerDatas.Find(o => o.Trigger == trigger
            && o.ExploreSkill == exploreSkillId && o.BattleSkill == battleSkillId);
        if (data == null)
        {
            return;
        }

        // For an entry triggered in battle, a call flagged as relation-triggered is dropped unless
        // the entry enables relation battles. In that case the hit is not even counted.
        if (data.IsTriggerInBattle && isRelationTriggerBattle && !data.EnableTriggerInRelationBattle)
        {
            return; //触发特质的情况下，也不让关系概念触发对应的特质效果。
        }
        
        // After the match, the entry's values equal the arguments, so the record key is the same
        // either way.
        AddConceptTriggerRecord(data.Trigger, data.ExploreSkill, data.BattleSkill);

        // Example: with TriggerCount 3, the third matching call brings the count to 3. The effect
        // then fires with change info shown, and the record is deleted, so counting restarts at 1.
        // With TriggerCount 0 or 1, the effect fires on every matching call.
        if (GetConceptTriggerCount(data.Trigger, data.ExploreSkill, data.BattleSkill) >= data.TriggerCount)
        {
            await TriggerConceptTraitEffect(true, param);
            RemoveConceptTriggerRecord(data.Trigger, data.ExploreSkill, data.BattleSkill);
        }
    }


    /// <summary>
    /// 产生概念效果
    /// </summary>
    public async Task TriggerConceptTraitEffect(bool showChangeInfo, params object[] param)
    {
        // Fires the concept effect directly, without counting; non-concept traits are ignored.
        if (Config == null)
        {
            return;
        }
        if (Config.Type != ETraitType.Concept)
        {
            return;
        }

        //检查角色是否有替换的概念特质效果
        if (Role != null && Role.OverrideConceptTraitEffect != null && Role.OverrideConceptTraitEffect.GetEffectDatas() != null)
        {
            // A role-level override replaces the trait's own events. Each non-null override effect
            // is activated and then triggered with SpecificTrigger and the caller's params.
            var effectDatas = Role.OverrideConceptTraitEffect.GetEffectDatas();
            for (var i = 0; i < effectDatas.Count; i++)
            {
                var effectData = effectDatas[i];
                if (effectData == null)
                {
                    continue;
                }
                await effectData.SetActive(true, Role, this);
                await effectData.Trigger(EGameEvent_GamePlay.SpecificTrigger, Role, this, param);
            }
        }
        else
        {
            // Without an override, SpecificTrigger goes through this trait's own events; the
            // caller's params are not passed along here.
            await TriggerTrait(EGameEvent_GamePlay.SpecificTrigger);
        }

        //角色触发概念特质，检测是否有对应触发的buff
        if (Role != null && Role.Role != null)
            await Role.Role.TriggerBuffs(EBuffTriggerType.TriggerConceptTrait, this);
       
        if (showChangeInfo)
        {
            // Builds a tip for this trait, then appends each additional trigger entry the role
            // currently holds.
            var conceptInfo = new ChangeInfoData();
            conceptInfo.SetDefaultTitleStr(EChangeType.Speciality);
            conceptInfo.CreateConceptTraitTriggerData(Id);

            if (Role != null && Role.Role != null)
            {
                for (int i = 0; i < Role.Role.AdditionalTraitTriggerShowDatas.Count; i++)
                {
                    SpecialTraitTriggerShowData specialTraitTriggerShowData = Role.Role.AdditionalTraitTriggerShowDatas[i];
                    conceptInfo.CreateSpecialTraitTriggerData(specialTraitTriggerShowData.EffectType, specialTraitTriggerShowData.BuffId, specialTraitTriggerShowData.TraitId);
                }
            }

            // The tip opens only when the screen tip panel is idle. When an AvgPresenter exists
            // and change tips are turned off, the tip is discarded and the method returns.
            if (!PrefabSingleton<UIScreenTipPanel>.Instance.IsRun)
            {
                if (MonoSingleton<AvgPresenter>.HasInstance && !AvgPresenterHelper.IsShowAvgChangeTip)
                {
                    return;
                }
                PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.Open(conceptInfo, false, false);
            }
        }

    }



    /// <summary>
    /// 添加记录
    /// </summary>
    public void AddConceptTriggerRecord(EConceptTraitTrigger trigger, int exploreSkillId = 0, int battleSkillId = 0)
    {
        // A null list is replaced with an empty one before use.
        if (ConceptTriggerRecords == null)
        {
            ConceptTriggerRecords = new List<ConceptTraitTriggerRecord>();
        }
        // There is at most one record per trigger-and-skills key: an existing record is
        // incremented, otherwise a new record starts at 1.
        var data = ConceptTriggerRecords.Find(o => o.Trigger == trigger
            && o.ExploreSkillId == exploreSkillId && o.BattleSkillId == battleSkillId);
        if (data != null)
        {
            data.TriggerCount += 1;
            return;
        }
        var newData = new ConceptTraitTriggerRecord()
        {
            Trigger = trigger,
            ExploreSkillId = exploreSkillId,
            BattleSkillId = battleSkillId,
            TriggerCount = 1
        };
        ConceptTriggerRecords.Add(newData);
    }

    /// <summary>
    /// 移除记录
    /// </summary>
    public void RemoveConceptTriggerRecord(EConceptTraitTrigger trigger, int exploreSkillId = 0, int battleSkillId = 0)
    {
        if (ConceptTriggerRecords == null)
        {
            ConceptTriggerRecords = new List<ConceptTraitTriggerRecord>();
        }
        var data = ConceptTriggerRecords.Find(o => o.Trigger == trigger
            && o.ExploreSkillId == exploreSkillId && o.BattleSkillId == battleSkillId);
        if (data != null)
        {
            // Removes one record. Add keeps keys unique, so this deletes the whole counter for
            // that key.
            ConceptTriggerRecords.Remove(data);
        }
    }

    public void ClearConceptTriggerRecord()
    {
        // Resets every concept counter at once; a null list stays null.
        if (ConceptTriggerRecords != null)
        {
            ConceptTriggerRecords.Clear();
        }
    }

    /// <summary>
    /// 获取次数
    /// </summary>
    public int GetConceptTriggerCount(EConceptTraitTrigger trigger, int exploreSkillId = 0, int battleSkillId = 0)
    {
        // Returns 0 when the list is null or the key has no record.
        if (ConceptTriggerRecords != null)
        {
            var data = ConceptTriggerRecords.Find(o => o.Trigger == trigger
            && o.ExploreSkillId == exploreSkillId && o.BattleSkillId == battleSkillId);
            if (data != null)
            {
                return data.TriggerCount;
            }
        }
        return 0;
    }

    #endregion

    #region 特质狂乱触发器相关

    /// <summary>
    /// //如果正在使用的状态是睡眠的，就无视这个检测了
    /// </summary>
    public async Task TriggerCrazyTraitEffect(ECrazyTraitTrigger trigger, params object[] param)
    {
        // Hits are counted only for crazy traits that are not sleeping; a trait still in state
        // None does count.
        if (Config == null || Config.CrazyTraitTriggerDatas == null || Config.CrazyTraitTriggerDatas.Count == 0)
        {
            return;
        }

        if (Config.Type != ETraitType.Crazy)
        {
            return;
        }

        if (CurrentState == ETraitState.Sleepy)
        {
            return;
        }

        // Crazy entries are matched by trigger alone, with no skill ids involved.
        var data = Config.CrazyTraitTriggerDatas.Find(o => o.Trigger == trigger);
        if (data == null)
        {
            return;
        }

        AddCrazyTriggerRecord(data.Trigger);

        // Example: with TriggerCount 2, the second hit while awake puts the trait to sleep and
        // deletes this trigger's counter. Counters for other triggers are kept.
        if (GetCrazyTriggerCount(data.Trigger) >= data.TriggerCount)
        {
            await SleepTrait();
            RemoveCrazyTriggerRecord(data.Trigger);
        }
    }

    /// <summary>
    /// 添加记录
    /// </summary>
    public void AddCrazyTriggerRecord(ECrazyTraitTrigger trigger)
    {
        if (CrazyTriggerRecords == null)
        {
            CrazyTriggerRecords = new List<CrazyTraitTriggerRecord>();
        }
        // One record per trigger: an existing record is incremented, otherwise a new record starts
        // at 1.
        var data = CrazyTriggerRecords.Find(o => o.Trigger == trigger);
        if (data != null)
        {
            data.TriggerCount += 1;
            return;
        }
        var newData = new CrazyTraitTriggerRecord()
        {
            Trigger = trigger,
            TriggerCount = 1
        };
        CrazyTriggerRecords.Add(newData);
    }

    /// <summary>
    /// 移除记录
    /// </summary>
    public void RemoveCrazyTriggerRecord(ECrazyTraitTrigger trigger)
    {
        if (CrazyTriggerRecords == null)
        {
            CrazyTriggerRecords = new List<CrazyTraitTriggerRecord>();
        }
        // Deletes the counter for this trigger, so the next hit starts again from 1.
        var data = CrazyTriggerRecords.Find(o => o.Trigger == trigger);
        if (data != null)
        {
            CrazyTriggerRecords.Remove(data);
        }
    }

    ///<summary>
    ///获取次数
    ///</summary>
    public int GetCrazyTriggerCount(ECrazyTraitTrigger trigger)
    {
        if (CrazyTriggerRecords != null)
        {
            // Returns 0 when the list is null or the trigger has no record.
            var data = CrazyTriggerRecords.Find(o => o.Trigger == trigger);
            if (data != null)
            {
                return data.TriggerCount;
            }
        }
        return 0;
    }

    /// <summary>
    /// 获取特质优先级
    /// </summary>
    public int GetPriority()
    {
        // Finds this trait in the role's list by SourceKey and returns 0 if it is absent. Role
        // must already be bound.
        var trait = Role.Traits.Find(o => o.SourceKey == this.SourceKey);
        if (trait == null)
        {
            return 0;
        }

        // The base value is the trait's index in the role's list, plus a type bonus: Encounter
        // 100000, Personality 10000, Concept 1000, Experience 100, and none for other types.
        // Example: an Encounter trait at index 2 gives 100002, and a Concept trait at index 5
        // gives 1005.
        var priority = Role.Traits.IndexOf(trait); //取对应的顺序
        switch (trait.Config.Type)
        {
            case ETraitType.Encounter: priority += 100000; break;
            case ETraitType.Personality: priority += 10000;break;
            case ETraitType.Concept: priority += 1000;break;
            case ETraitType.Experience:priority += 100;break;
        }
        return priority;
    }

    #endregion
    #region 手动修复旧版特质
    /// <summary>
    /// Called from Reload. For a few fixed trait ids, it re-applies effects to the reloaded role
    /// using this trait's SourceKey as the change source.
    /// </summary>
    private async Task _RepairOldTraitEffect()
    {
        if (this.Id == GameConstants.NEGATIVE_TRAIT_ID && this.Role != null)
        {
            // Builds a source-tracked change whose explore-skill part has ChangeAll set and passes
            // it to Role.ChangeAttr with the first flag false, keyed by this SourceKey.
            ChangeAttrData negativeExploreChange = new ChangeAttrData();
            negativeExploreChange.IsTrackSource = true;
            negativeExploreChange.ExDiceData = new ExDiceData();
            negativeExploreChange.ExDiceData.ExploreSkill.ChangeAll = true;
            await this.Role.ChangeAttr(false, negativeExploreChange, this.SourceKey, false, false);
        }
        //家族伤口
        if (this.Id == GameConstants.FAMILY_WOUND_TRAIT_ID && this.Role != null && this.Config != null)
        {
            if (this.Config.CreateEvent != null)
            {
                // Deactivating and then reactivating re-runs the create event's effects against
                // the current role.
                await this.Config.CreateEvent.SetActive(false, this.Role, this);
                await this.Config.CreateEvent.SetActive(true, this.Role, this);
            }
        }
        // Applies only while the trait is sleeping, since the sleepy event is the active set then.
        if (this.Id == GameConstants.IMPRISON_TRAIT_ID && this.Role != null && this.Config != null && this.CurrentState == ETraitState.Sleepy)
        {
            if (this.Config.SleepyEvent != null)
            {
                await this.Config.SleepyEvent.SetActive(false, this.Role, this);
                await this.Config.SleepyEvent.SetActive(true, this.Role, this);
            }
        }

        // Applies only while the trait is awake, since the wake event is the active set then.
        if (this.Id == GameConstants.SELF_CHANGE_TRAIT_ID && this.Role != null && this.Config != null && this.CurrentState == ETraitState.Wake)
        {
            if(this.Config.WakeEvent != null)
            {
                await this.Config.WakeEvent.SetActive(false, this.Role, this);
                await this.Config.WakeEvent.SetActive(true, this.Role, this);
            }
        }
        if (this.Id == GameConstants.STRAIGHT_TRAIT_ID && this.Role != null && this.Config != null && this.CurrentState == ETraitState.Sleepy)
        {
            // For this trait while sleeping, POW, STR and DEX changes of "1" keyed by SourceKey go
            // to ChangeAttr with the first flag false, and then the sleepy event is toggled off
            // and on.
            ChangeAttrData powData = new ChangeAttrData(EHeroAttribute.POW, "1", true);
            await this.Role.ChangeAttr(false, powData, this.SourceKey, false, false);
            ChangeAttrData strData = new ChangeAttrData(EHeroAttribute.STR, "1", true);
            await this.Role.ChangeAttr(false, strData, this.SourceKey, false, false);
            ChangeAttrData dexData = new ChangeAttrData(EHeroAttribute.DEX, "1", true);
            await this.Role.ChangeAttr(false, dexData, this.SourceKey, false, false);
            if (this.Config.SleepyEvent != null)
            {
                await this.Config.SleepyEvent.SetActive(false, this.Role, this);
                await this.Config.SleepyEvent.SetActive(true, this.Role, this);
            }
        }
    }

    #endregion
}
