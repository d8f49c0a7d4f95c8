/*
 * Holds the runtime state of one buff instance attached to a battle role and drives its lifecycle.
 * Install copies the config and the starting layer count. AddBuff then attaches the buff to the
 * role's BuffList, plays its effects and sound, applies attribute changes tagged with SourceKey,
 * fires the Stable trigger and subscribes to the RoundChange event. TriggerBuff runs the
 * configured events that match a trigger type, ChangeLayer adjusts stacks and removes the buff at
 * zero, and RemoveBuff undoes what AddBuff applied. Fields marked ES3NonSerializable are not
 * saved, so after loading, Reload must rebuild Config and TargetRole before any trigger can run.
 * AddBuff, Reload and RemoveBuff each remove the RoundChange listener first and only then may add
 * it again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;

using Game;

using UnityEngine;
using UnityEngine.Events;
using MOD;

/// <summary>
/// BUFF动态数据
/// 用于运行时过程中BUFF状态的处理
/// </summary>

public class BuffData : MOD_ES3Data
{
    /// <summary>
    /// 怪物BUFF唯一id
    /// <para>用于查找对应的数据配置BuffTableData，获取BUFF详细信息</para>
    /// </summary>
    public int Id;
    /// <summary>
    /// BUFF对象自身数据配置
    /// </summary>
    [ES3NonSerializable]
    public BuffTableData Config;

    /// <summary>
    /// attention：保证加释放的key匹配，防止删除原属性以外属性
    /// </summary>
    public string SourceKey;
    /// <summary>
    /// buff作用对象
    /// </summary>
    [ES3NonSerializable]
    public BattleRole TargetRole;
    /// <summary>
    /// 效果记录字典
    /// </summary>
    public List<MapRecordValue> BuffRecords = new List<MapRecordValue>();
    /// <summary>
    /// 当前层数
    /// </summary>
    public int CurLayer;
    /// <summary>
    /// BUFF效果触发回合数记录
    /// </summary>
    /// <returns></returns>
    public int EffectRounds;
    /// <summary>
    /// Buff参数
    /// </summary>
    [ES3NonSerializable]
    public object[] Params;
    /// <summary>
    /// 音效记录Id
    /// </summary>
    public string AudioRecordId;

    /// <summary>
    /// 当前buff是否是添加后首个回合
    /// </summary>
    public bool IsFirstRound;
    /// <summary>
    /// Buff发起者
    /// </summary>
    [ES3NonSerializable]
    public BattleRole AttackRole;
    /// <summary>
    /// Buff被击的目标
    /// </summary>
    [ES3NonSerializable]
    public BattleRole BeHitRole;
    /// <summary>
    /// 记录被标记的目标，这样在触发相关事件检测时不用重复检测
    /// </summary>
    [ES3NonSerializable]
    public List<BattleRole> MarkedRoles = new List<BattleRole>();
    /// <summary>
    /// 目标筛选结果记录，不用每次都判断筛选条件，保证buff筛选数据一致性
    /// </summary>
    [ES3NonSerializable]
    public List<BattleRole> FilterRoles = new List<BattleRole>();

    /// <summary>
    /// Buff名称
    /// </summary>
    public LocalizationKeyData NameKeyData
    {
        // Returns the configured name key, or a new empty LocalizationBuffKeyData while Config is
        // unset, for example before Install or Reload.
        get
        {
            if (Config != null)
            {
                return Config.Name;
            }
            return new LocalizationBuffKeyData();
        }
    }
    /// <summary>
    /// Buff名称
    /// </summary>
    public String Name
    {
        // Resolves the localized name through GetValue. Without a Config it yields an empty string
        // rather than null.
        get
        {
            if (Config != null)
            {
                return Config.Name.GetValue();
            }
            return "";
        }
    }
    /// <summary>
    /// Buff描述
    /// </summary>
    public LocalizationKeyData Description
    {
        // Falls back to a new LocalizationKeyData when Config is unset, so callers always get a
        // non-null key object.
        get
        {
            if (Config != null)
            {
                return Config.Des;
            }

            return new LocalizationKeyData();
        }
    }

    /// <summary>
    /// 提供给效果判断，可能会有一些禁用buff，比如骨折，如果禁用了，那这个buff需要停止buff效果的tick
    ///
    /// 当前是判定目标角色是否拥有指定Id的不可用buff
    /// </summary>
    public bool DisableBuff
    {
        // True only when every link from TargetRole down to DisableBuffsData exists and that set
        // reports a valid disable record for this Id. Any null link yields false, so the buff
        // stays active. TriggerBuff skips all event execution while this is true.
        get
        {
            return TargetRole != null && TargetRole.Data != null && TargetRole.Data.DisableBuffsData != null && TargetRole.Data.DisableBuffsData.HaveValidDisableRecord(Id);
        }
    }

    /// <summary>
    /// 最大层数
    /// </summary>
    public int MaxLayer
    {
        // Zero means uncapped. A positive cap is returned only for the OverlyLayer and Multiple
        // types with a configured MaxLayer above zero. For example, OverlyLayer with MaxLayer 5
        // gives 5, and OverlyLayer with MaxLayer 0 gives 0.
        get
        {
            if (Config != null)
            {
                if (Config.OverlayType == EBuffOverlyingType.OverlyLayer || Config.OverlayType == EBuffOverlyingType.Multiple)
                {
                    if (Config.MaxLayer > 0)
                        return Config.MaxLayer;
                }
            }
            return 0;
        }
    }

    /// <summary>
    /// Returns without ever invoking callBack when there is no config or icon reference. Otherwise
    /// it awaits the resource load, which hands the sprite to callBack.
    /// </summary>
    public async Task GetIcon(UnityAction<Sprite> callBack)
    {
        if (Config == null || Config.IconPathReference == null)
            return;
        await ResourceLibraryHelper.GetResLoad(Config.IconPathReference, callBack);
    }

    #region 核心方法
    /// <summary>
    /// 初始化装载
    /// </summary>
    /// <param name="config">Buff配置</param>
    /// <returns></returns>
    public void Install(BuffTableData config)
    {
        // A null config leaves this instance unchanged, including Id and CurLayer.
        if (config == null)
            return;

        // Config must be assigned before the layer logic below, because MaxLayer reads Config
        // rather than the parameter.
        Config = config;
        this.Id = config.Id;
        if (config.OverlayType == EBuffOverlyingType.OverlyLayer || config.OverlayType == EBuffOverlyingType.Multiple)
        {
            // The starting layer is the cap when LayerCount reaches it, otherwise InitLayer when
            // OverrideInitLayer is set, otherwise LayerCount. For example, MaxLayer 3 with
            // LayerCount 5 gives 3, and MaxLayer 0 with OverrideInitLayer and InitLayer 2 gives 2.
            // InitLayer itself is not clamped to MaxLayer.
            if (MaxLayer > 0 && Config.LayerCount.GetValue() >= MaxLayer)
            {
                CurLayer = MaxLayer;
            }
            else if (config.OverrideInitLayer)
            {
                CurLayer = Config.InitLayer;
            }
            else
            {
                CurLayer = Config.LayerCount.GetValue();
            }

        }
        else
        {
            // Non-stacking overlay types always start at layer 0.
            CurLayer = 0;
        }

        // The key comes from this instance's hash code and tags the attribute changes made in
        // AddBuff. RemoveBuff passes the same key to ChangeAttr, so only this instance's
        // contributions are reverted. Because SourceKey is a saved field and Reload does not
        // regenerate it, the key survives save and load.
        SourceKey = GetHashCode().ToString();
        this.EffectRounds = 0;
    }
    /// <summary>
    /// Only detaches the RoundChange handler. RemoveBuff calls it as its final step.
    /// </summary>
    public void UnInstall()
    {

        GameEventManager.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundStartEffectOnRoundChangeInMap);

    }
    /// <summary>
    /// Rebuilds state after loading. It sets the target, fetches Config by Id from the factory,
    /// runs the special-case processing, reloads effects and then re-subscribes. It does not re-add
    /// the buff to BuffList or reapply attributes.
    /// </summary>
    public async Task Reload(BattleRole target)
    {
        GameEventManager.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundStartEffectOnRoundChangeInMap);

        TargetRole = target;
        this.Config = ResManager.Instance.BuffFactory.GetConfig(this.Id);
        // Runs after Config is fetched, because the special cases test Config.Events.
        await _SpecialBuffProcessOnReload();

        //加载特效
        if (Config != null)
        {
            // PlayFxInBattle buffs reload their effects only while in battle. All other buffs
            // reload them unconditionally.
            if (Config.PlayFxInBattle)
            {
                if (BattleHelper.IsInBattle)
                {
                    await ReloadBuffFx(target);
                }
            }
            else
            {
                await ReloadBuffFx(target);
            }
        }

        // The round handler is not attached while the game instance reports IsAddingTeammate.
        if (!(GameWorld.HasInstance && GameWorld.Instance.GameInstance != null && GameWorld.Instance.GameInstance.IsAddingTeammate))
        {
            GameEventManager.Instance.AddListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundStartEffectOnRoundChangeInMap);
        }
    }

    /// <summary>
    /// 加载后进行特殊Buff内部效果处理
    /// </summary>
    /// <returns></returns>
    private async Task _SpecialBuffProcessOnReload()
    {
        //骨折buff存在“入坑修复”特殊效果，重新加载后，需要做执行内部禁用和恢复效果处理
        if (Id == GameConstants.FRACTURE_BUFF_ID && Config != null && Config.Events != null)
        {
            // For the fracture buff, disable effects run first and enable effects second. Both
            // apply only to events flagged CanBeDisabled whose checks pass.
            await TriggerBuffDisableEffect();
            await TriggerBuffEnableEffect();
        }

        //判断障碍行走Buff（单根规拐杖或单推轮椅）类型，重新加载后触发OnDisable来清楚【禁用回避和防御】的效果
        if (Id == GameConstants.BATON_BUFF_ID && Config != null && Config.Events != null)
        {
            // For the baton buff, the remove operations of every configured event are run,
            // whatever their trigger type.
            for (int i = 0; i < Config.Events.Count; i++)
            {
                await BattleHelper.TriggerRemoveOpts(Config.Events[i].Funcs, this, TargetRole);
            }
        }
        //判断障碍行走Buff（双根规拐杖或双推轮椅）类型，重新加载后触发OnDisable来清楚【禁用回避】的效果
        if (Id == GameConstants.WHEELCHAIR_BUFF_ID && Config != null && Config.Events != null)
        {
            // Same remove pass as the baton buff, followed by the Stable trigger shown below.
            for (int i = 0; i < Config.Events.Count; i++)
            {
                await BattleHelper.TriggerRemoveOpts(Config.Events[i].Funcs, this, TargetRole);
            }
            // The Stable trigger runs once, after every event's effects were removed.
            await TriggerBuff(TargetRole, EBuffTriggerType.Stable);
        }

    }

    /// <summary>
    /// Declared async void, so callers such as AddBuff and ReloadBuffFx continue without waiting
    /// for the delay or the playback.
    /// </summary>
    private async void _PlaySound()
    {
        // Sound is suppressed when the role's model or its map model is inactive. A missing model
        // does not block it.
        if (TargetRole != null && TargetRole.Model != null)
        {
            if (!TargetRole.Model.gameObject.activeSelf)
                return;
            if (TargetRole.Model.MapModel != null && !TargetRole.Model.MapModel.gameObject.activeSelf)
                return;
        }

        if (Config == null || Config.EffectClip == null || Config.EffectClip.AudioReference == null)
            return;

        //延迟播放
        await new WaitForSeconds(Config.DelayTime);
        // The record key depends only on the buff Id, so buffs with the same Id on one map model
        // share a single record.
        string recordkey = "buff_Audio_" + Id;
        uint handle = 0;
        // The handle is captured through the callback and then written both to the map-model
        // record and to AudioRecordId.
        PrefabSingleton<AudioManager>.Instance.PlaySound(Config.EffectClip, Config.IsClipLoop, null, (uint t) =>
        {
            handle = t;
        });
        if (TargetRole != null && TargetRole.Model != null && TargetRole.Model.MapModel != null)
        {
            // Storing the handle on the map model lets _StopSound find it later through the same
            // key.
            RecordHelper.SaveRecord(recordkey, GamePlayEvent.Record.ERecordType.Element, TargetRole.Model.MapModel).Value = handle;
        }
        // Kept as a saved string. RemoveBuff parses it back to a uint to stop the sound.
        AudioRecordId = handle + "";
    }
    /// <summary>
    /// Looks up the record under the same key used by _PlaySound and stops that handle. It returns
    /// quietly when there is no map model or no record.
    /// </summary>
    private void _StopSound()
    {
        if (Config == null || Config.EffectClip == null || Config.EffectClip.AudioReference == null)
            return;

        string recordkey = "buff_Audio_" + Id;
        if (TargetRole != null && TargetRole.Model != null && TargetRole.Model.MapModel != null)
        {
            MapRecordValue record = RecordHelper.LoadRecord(recordkey, GamePlayEvent.Record.ERecordType.Element, TargetRole.Model.MapModel);
            if (record == null)
                return;

            PrefabSingleton<AudioManager>.Instance.StopSound((uint)record.Value);
        }
    }
    /// <summary>
    /// 将某个buff添加到buff列表中
    /// </summary>
    /// <param name="role">BuffDataSet对象 或 BattleRoleData(Model.Data)</param>
    public async Task AddBuff(BattleRole role, BattleRole source, object[] param = null)
    {
        // Detached first, so a buff that is added again does not pick up another subscription
        // before the one at the end of this method.
        GameEventManager.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundStartEffectOnRoundChangeInMap);

        // Requires Install to have set Config and a role with Data. Otherwise it logs and returns
        // with nothing changed.
        if (Config == null || role == null || role.Data == null)
        {
            GameHelper.MyDebug("Buff config为空");
            return;
        }

        IsFirstRound = true;
        TargetRole = role;

        // The caller's array is copied into a new array, so later changes to the caller's array
        // itself do not affect this buff. An empty array is stored as null, which lets TriggerBuff
        // fall back to its own args.
        if (param != null && param.Length > 0)
        {
            Params = new object[param.Length];
            for (int i = 0; i < param.Length; i++)
            {
                Params[i] = param[i];
            }
        }
        else
        {
            Params = null;
        }

        if (role.Data != null)
        {
            // The buff is in the role's BuffList before any effect or trigger below runs.
            role.Data.BuffList.Add(this);
        }

        //持续播放
        if (Config.FxPlayType == EBuffFXPlayType.Stable && role.Model != null)
        {
            // Continuous effects apply only to the Stable play type on a role with a model.
            // PlayFxInBattle further limits them to battle.
            bool canPlayFx = false;
            if (Config.PlayFxInBattle)
            {
                if (BattleHelper.IsInBattle)
                {
                    canPlayFx = true;
                }
            }
            else
            {
                canPlayFx = true;
            }
            if (canPlayFx)
            {
                // Effect source order: a frame effect by name, then FxRes when its key is
                // non-empty, then FxPath. ReloadBuffFx and ClearBuffFx use the same order, so
                // removal matches what was played.
                if (Config.UseFxPrefab.UseFrameEffect)
                {
                    await role.Model.PlayFx(Config.UseFxPrefab.EffectName, Config.UseFxPrefab.EffectAnimName, true, Config.UseFxPrefab.PlayPoint);
                }
                else if (Config.UseFxPrefab.FxRes != null && !string.IsNullOrEmpty(Config.UseFxPrefab.FxRes.Key))
                {
                    await role.Model.PlayFx(Config.UseFxPrefab.FxRes, true, Config.UseFxPrefab.PlayPoint);
                }
                else
                {
                    await role.Model.PlayFx(Config.UseFxPrefab.FxPath, true, Config.UseFxPrefab.PlayPoint);
                }
            }
        }

        //播放一次音效
        _PlaySound();

        //属性调整
        if (Config.Arrts != null && Config.Arrts.Count > 0 && role.Data != null)
        {
            // Attributes are applied under SourceKey, so RemoveBuff can revert exactly these
            // changes.
            await role.Data.ChangeAttr(true, Config.Arrts, SourceKey, true);
        }
        //为角色的身上该BUFF添加持续增益效果
        bool triggerClearActionTrigger = false;
        bool checkActionClear = false;
        // An action-clear case needs an action-clear buff, a source on the other side and a battle
        // in progress. !source.IsAlly == role.IsAlly reads as (!source.IsAlly) == role.IsAlly,
        // which is true when the sides differ. For example, an ally source and an enemy role give
        // false == false, which is true.
        bool isActionClearBuff = BattleHelper.IsActionClearBuff(this.Id);
        //buff来自敌对方
        if (source != null && !source.IsAlly == role.IsAlly && isActionClearBuff && BattleHelper.IsInBattle)
        {
            // Records whether the role had a pending skill or magic before the Stable trigger
            // runs.
            if (role.CurrentBehaviourData != null)
            {
                if (role.CurrentBehaviourData.BattleSkillData != null || role.CurrentBehaviourData.MagicData != null)
                {
                    checkActionClear = true;
                }
            }
        }
        // Fires this buff's Stable events, which may clear the role's pending behaviour.
        await TriggerBuff(role, EBuffTriggerType.Stable);
        // If the role had a pending action before the Stable trigger and now has neither skill nor
        // magic, the buff counts as having cleared the action.
        if (source != null && !source.IsAlly == role.IsAlly && isActionClearBuff && checkActionClear && BattleHelper.IsInBattle && role.CurrentBehaviourData != null)
        {
            if (role.CurrentBehaviourData.BattleSkillData == null && role.CurrentBehaviourData.MagicData == null)
            {
                triggerClearActionTrigger = true;
            }
        }

        if (triggerClearActionTrigger)
        {
            // Lets the source's buffs react to the successful clear, with the cleared role passed
            // as the argument.
            await source.TriggerBuffs(EBuffTriggerType.ClearEnemyActionSuccess, new object[] { role });
        }

        // Subscribed only after the whole setup, so round changes never see a half-applied buff.
        GameEventManager.Instance.AddListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundStartEffectOnRoundChangeInMap);
    }

    /// <summary>
    /// 移除buff,BUFF可能会存在持续扣血效果等的处理，需要移除
    /// </summary>
    /// <param name="role">角色对象</param>
    /// <returns></returns>
    public async Task RemoveBuff(BattleRole role)
    {
        // The listener is detached and the buff is taken out of BuffList even when Config is null.
        // Only the remaining cleanup needs Config.
        GameEventManager.Instance.RemoveListener<EGameEvent_Time>(EGameEvent_Time.RoundChange, TriggerRoundStartEffectOnRoundChangeInMap);

        if (role != null && role.Data != null)
        {
            role.Data.BuffList.Remove(this);
        }
        if (Config == null)
        {
            GameHelper.MyDebug("Buff config为空");
            return;
        }
        ClearBuffFx(role);
        // Stops the sound through the map-model record. The AudioRecordId handle below also covers
        // a role without a map model and a freshly reloaded instance.
        _StopSound();
        if (!string.IsNullOrEmpty(AudioRecordId))
        {
            uint handle;
            if (uint.TryParse(AudioRecordId, out handle))
            {
                PrefabSingleton<AudioManager>.Instance.StopSound(handle);
            }
        }
        if(Config != null && Config.EndClip != null && Config.EndClip.AudioReference != null)
        {
            // The end clip plays once and is not tracked.
            PrefabSingleton<AudioManager>.Instance.PlaySound(Config.EndClip);
        }

        if (role != null && role.Data != null)
        {
            // Reverts the attribute changes added under the same SourceKey.
            await role.Data.ChangeAttr(false, Config.Arrts, SourceKey, true);
        }

        // Expects Config.Events to be non-null. The remove operations of every event run
        // regardless of trigger type.
        for (int i = 0; i < Config.Events.Count; i++)
        {
            await BattleHelper.TriggerRemoveOpts(Config.Events[i].Funcs, this, role);
        }
        // Resets the round counter before detaching the round handler.
        this.EffectRounds = 0;
        this.UnInstall();
    }

    /// <summary>
    /// buff层数变化相关处理
    /// </summary>
    /// <param name="role">角色对象</param>
    /// <param name="layer">buff层数，不是指加的层数，还是此次操作后buff总层数</param>
    /// <param name="isAddBuff">是否是新的buff</param>
    /// <returns></returns>
    public async Task ChangeLayer(BattleRole role, int layer, bool isAddBuff = false, bool ignoreLayerChangeOnFirstRound = false)
    {
        // The code adds layer to CurLayer, so layer behaves as a signed change. A null role logs
        // and returns.
        if (role == null)
        {
            GameHelper.MyDebug("role 为空");
            return;
        }

        // Only increases are blocked for Ids listed in DisableOverlayBuffs. Decreases always pass
        // this check.
        if (layer > 0 && role.Data != null && role.Data.DisableOverlayBuffData != null)
        {
            if (role.Data.DisableOverlayBuffData.DisableOverlayBuffs.Contains(Id))
            {
                GameHelper.MyDebug("该buff无法叠加层数");
                return;
            }
            
        }

        // An increase is rejected outright once CurLayer has reached the cap.
        if (layer > 0 && MaxLayer > 0 && CurLayer >= MaxLayer)
        {
            GameHelper.MyDebug("已达最大层数：" + MaxLayer + "，无法继续增加层数");
            return;
        }

        // While IsFirstRound holds and the caller asks for it, any nonzero change is dropped.
        // TriggerBuff clears IsFirstRound at the first RoundEnd.
        if (layer != 0 && IsFirstRound && ignoreLayerChangeOnFirstRound)
        {
            GameHelper.MyDebug("首回合修改buff层数的效果不生效");
            return;
        }

        int preLayer = CurLayer;
        // The value is clamped to the cap but has no lower bound. For example, CurLayer 3 with
        // MaxLayer 5 and layer +4 gives 7, clamped to 5, a change of 2. CurLayer 2 with layer -5
        // gives -3.
        CurLayer += layer;
        if (MaxLayer > 0)
        {
            CurLayer = Mathf.Min(CurLayer, MaxLayer);
        }

        if (layer != 0)
        {
            // The clamped difference, not the requested layer, is passed to the layer triggers and
            // career effects.
            int layerChanged = CurLayer - preLayer;

            await TriggerBuff(role, EBuffTriggerType.LayerChanged, layerChanged);
            if (layer > 0)
            {
                await TriggerBuff(role, EBuffTriggerType.LayerAdded, layerChanged);
                // Lets every buff on the role react to this buff's Id gaining layers.
                await role.TriggerBuffs(EBuffTriggerType.OtherBuffLayerAdded, this.Id);
            }
            else
            {
                await TriggerBuff(role, EBuffTriggerType.LayerRemoved, layerChanged);
            }

            // In battle, career focus effects fire on the role itself and then on every living
            // ally and current-wave enemy other than the role.
            if (BattleHelper.IsInBattle)
            {
                //生涯技能
                await CareerHelper.TriggerCareerFocusSkillEffect(role, ECareerEffectTrigger.SelfBuffChanged, role, Id, false, true, layerChanged);

                for (int i = 0; i < BattleHelper.FightContent.Allies.Count; i++)
                {
                    BattleRole tmpRole = BattleHelper.FightContent.Allies[i];
                    if (role != tmpRole && !tmpRole.IsDeath)
                    {
                        await CareerHelper.TriggerCareerFocusSkillEffect(tmpRole, ECareerEffectTrigger.OtherBuffChangedInBattle, role, Id, false, true, layerChanged);
                    }
                }
                for (int i = 0; i < BattleHelper.FightContent.CurWaveEnemies.Count; i++)
                {
                    BattleNpcRole tmpRole = BattleHelper.FightContent.CurWaveEnemies[i];
                    if (role != tmpRole && !tmpRole.IsDeath)
                    {
                        await CareerHelper.TriggerCareerFocusSkillEffect(tmpRole, ECareerEffectTrigger.OtherBuffChangedInBattle, role, Id, false, true, layerChanged);
                    }
                }
            }

        }

        bool removed = false;
        // At zero or below, the buff is removed through BuffHelper, and the BuffChange event below
        // is skipped.
        if (CurLayer <= 0)
        {
            await BuffHelper.RemoveBuff(role, this.Id, true, null);
            removed = true;
        }

        // The role's buff display always refreshes in battle. The add and remove animations play
        // only when the buff survives and its count actually moved.
        if (BattleHelper.IsInBattle && PrefabSingleton<UIBattlePanel>.HasInstance)
        {
            PrefabSingleton<UIBattlePanel>.Instance.UpdateRoleBuffShow(role);
            if (CurLayer > 0)
            {
                if (CurLayer > preLayer)
                {
                    PrefabSingleton<UIBattlePanel>.Instance.AddBuff(role, new List<int> { Id });
                }
                else if (CurLayer < preLayer)
                {
                    PrefabSingleton<UIBattlePanel>.Instance.RemoveBuff(role, new List<int> { Id });
                }
            }
        }

        if (!removed)
        {
            // BuffChange receives the raw layer value. A layer of 0 falls into the else branch and
            // is reported with the decrease flag.
            if (layer > 0)
            {
                await GameEventManager.Instance.TriggerEvent<EGameEvent_Role>(EGameEvent_Role.BuffChange, role, true, Id, true, layer);
            }
            else
            {
                await GameEventManager.Instance.TriggerEvent<EGameEvent_Role>(EGameEvent_Role.BuffChange, role, false, Id, true, layer);
            }
        }
    }

    /// <summary>
    /// 触发BUFF禁用效果
    /// </summary>
    /// <returns></returns>
    public async Task TriggerBuffDisableEffect()
    {
        // Requires Config and Config.Events. It runs disable operations only for events flagged
        // CanBeDisabled whose checks pass.
        for (int i = 0; i < Config.Events.Count; i++)
        {
            if (Config.Events[i].CanBeDisabled && BattleHelper.TriggerChecks(Config.Events[i].Checks, this, Config.Events[i].SatisfyAny))
            {
                await BattleHelper.TriggerDisableOpts(Config.Events[i].Funcs, this, TargetRole);
            }
        }
    }


    /// <summary>
    /// 触发BUFF禁用恢复效果
    /// </summary>
    /// <returns></returns>
    public async Task TriggerBuffEnableEffect()
    {
        // Mirrors TriggerBuffDisableEffect with enable operations, under the same event filter.
        for (int i = 0; i < Config.Events.Count; i++)
        {
            if (Config.Events[i].CanBeDisabled && BattleHelper.TriggerChecks(Config.Events[i].Checks, this, Config.Events[i].SatisfyAny))
            {
                await BattleHelper.TriggerEnableOpts(Config.Events[i].Funcs, this, TargetRole);
            }
        }
    }


    /// <summary>
    /// 重新加载指定Buff的特效
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    public async Task ReloadBuffFx(BattleRole target)
    {
        // Unlike AddBuff, this does not check FxPlayType. It plays the configured effect whenever
        // the target has a model, then starts the sound.
        if (Config == null)
        {
            GameHelper.MyDebug("Buff config为空");
            return;
        }
        if (target != null && target.Model != null)
        {
            
            if (Config.UseFxPrefab.UseFrameEffect)
            {
                await target.Model.PlayFx(Config.UseFxPrefab.EffectName, Config.UseFxPrefab.EffectAnimName, true, Config.UseFxPrefab.PlayPoint);
            }
            else if (Config.UseFxPrefab.FxRes != null && !string.IsNullOrEmpty(Config.UseFxPrefab.FxRes.Key))
            {
                await target.Model.PlayFx(Config.UseFxPrefab.FxRes, true, Config.UseFxPrefab.PlayPoint);
            }
            else
            {
                await target.Model.PlayFx(Config.UseFxPrefab.FxPath, true, Config.UseFxPrefab.PlayPoint);
            }
            //加载音效
            _PlaySound();
        }
    }

    /// <summary>
    /// 移除指定Buff的特效
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public void ClearBuffFx(BattleRole role)
    {
        // Removes frame effects by name and prefab effects by FxRes key or FxPath, following the
        // same order AddBuff used to choose the effect.
        if (Config == null)
        {
            GameHelper.MyDebug("Buff config为空");
            return;
        }
        if (role != null && role.Model != null)
        {
            //特效
            if (Config.UseFxPrefab.UseFrameEffect)
            {
                role.Model.RemoveFrameFx(Config.UseFxPrefab.EffectName);
            }
            else if (Config.UseFxPrefab.FxRes != null && !string.IsNullOrEmpty(Config.UseFxPrefab.FxRes.Key))
            {
                role.Model.RemoveFx(Config.UseFxPrefab.FxRes.Key);
            }
            else
            {
                role.Model.RemoveFx(Config.UseFxPrefab.FxPath);
            }
        }
    }
    /// <summary>
    /// 增加效果轮回合数
    /// </summary>
    /// <param name="round"></param>
    public void AddEffectRound(int round)
    {
        // Each RoundStart trigger adds 1 here before the round's events run.
        this.EffectRounds += round;
    }
    /// <summary>
    /// Expiry applies only when Duration is positive. For example, with Duration 3, the third
    /// RoundStart brings EffectRounds to 3 and the next RoundEnd removes the buff. Duration 0 never
    /// expires by rounds.
    /// </summary>
    public async Task CheckBuffRound()
    {
        if (Config != null && Config.Duration > 0)
        {
            if (EffectRounds >= Config.Duration)
            {
                if (TargetRole != null)
                {
                    await BuffHelper.RemoveBuff(TargetRole, this.Id, true, null);
                }
            }
        }
    }

    /// <summary>
    /// TriggerBuff(TargetRole, EBuffTriggerType.RoundStart);
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="parms"></param>
    public async Task TriggerRoundStartEffectOnRoundChangeInMap(int eventId = 0, params object[] parms)
    {
        // Attached to RoundChange, so a map round change counts as a RoundStart and advances
        // EffectRounds.
        await TriggerBuff(TargetRole, EBuffTriggerType.RoundStart);
    }

    /// <summary>
    /// 触发Buff
    /// </summary>
    /// <param name="role">自身角色</param>
    /// <param name="triggerType">触发时机</param>
    /// <param name="args">一般传递来源角色</param>
   
    public async Task TriggerBuff(BattleRole role, EBuffTriggerType triggerType, params object[] args)
    {
        // Both a target and a config are required. Otherwise the call logs and does nothing, and
        // no round is counted.
        if (role == null)
        {
            GameHelper.MyDebug("Buff role 为空:"+Id);
            return;
        }
        if (Config == null)
        {
            GameHelper.MyDebug("Buff config 为空");
            return;
        }
        try
        {
            // Rounds are counted even when DisableBuff suppresses the events.
            if (triggerType == EBuffTriggerType.RoundStart)
            {
                AddEffectRound(1);
            }

            if (Config != null)
            {
                // PlayFxInBattle buffs show their effects from BattleStart until BattleEnd.
                if (Config.PlayFxInBattle)
                {
                    if (triggerType == EBuffTriggerType.BattleStart)
                    {
                        await ReloadBuffFx(role);
                    }
                    if (triggerType == EBuffTriggerType.BattleEnd)
                    {
                        ClearBuffFx(role);
                    }
                }
            }

            // For hit-related triggers whose first argument is RoleHitData, the attacker and
            // target are exposed on the buff for the operations, and both are cleared before
            // returning.
            if (triggerType == EBuffTriggerType.BeHit || triggerType == EBuffTriggerType.Damage
                || triggerType == EBuffTriggerType.BeDamage || triggerType == EBuffTriggerType.BeforeDamageCalculation)
            {
                if (args != null && args.Length > 0)
                {
                    if (args[0] is RoleHitData)
                    {
                        Game.RoleHitData temp = args[0] as RoleHitData;
                        this.AttackRole = temp.Attacker;
                        this.BeHitRole = temp.Target;
                    }
                }
            }
            //持续触发
            if (!this.DisableBuff)
            {
                //记录buff信息
                bool needLog = BattleHelper.IsInBattle && BattleHelper.FightContent.LogRecorder != null
                    && PrefabSingleton<UIBattlePanel>.HasInstance && PrefabSingleton<UIBattlePanel>.Instance.ShowType == UIBattlePanel.EShowType.ActionPerform;
                // Reached only when DisableBuff is false. Round counting, effect toggling and
                // RoundEnd expiry still happen outside this block.
                if (Config.Events != null)
                {
                    for (int j = 0; j < Config.Events.Count; j++)
                    {
                        // Only events whose EBuffTrigger equals the requested trigger type are
                        // considered.
                        if (Config.Events[j] != null && Config.Events[j].EBuffTrigger == triggerType)
                        {
                            //持续效果
                            if (triggerType == EBuffTriggerType.AfterDiceCheck && args != null && args.Length > 0 && Config.Events[j].DiceCheckElements.Count > 0)
                            {
                                // An AfterDiceCheck event runs only if at least one of its
                                // DiceCheckElements matches the rolled element. If the argument is
                                // not a DiceCheckElement, no filtering applies.
                                if (args[0] is BuffEventData.DiceCheckElement)
                                {
                                    BuffEventData.DiceCheckElement temp = args[0] as BuffEventData.DiceCheckElement;
                                    bool isValid = false;
                                    for (int i = 0; i < Config.Events[j].DiceCheckElements.Count; i++)
                                    {
                                        BuffEventData.DiceCheckElement diceCheckElement = Config.Events[j].DiceCheckElements[i];

                                        // With no result threshold, the element matches on
                                        // attribute, skill, extra attribute or custom skill alone.
                                        if (diceCheckElement.CheckResult == EDiceResult.None)
                                        {
                                            // A None value on the rolled element never matches.
                                            // The IncludeAll flags widen the match to any non-None
                                            // value.
                                            bool attrEquals = temp.Attr != EHeroAttribute.None && (diceCheckElement.Attr == temp.Attr || diceCheckElement.IncludeAllAttr);
                                            bool skillEquals = temp.CheckSkill != GamePlayEvent.EExploreSkill.None && (diceCheckElement.CheckSkill == temp.CheckSkill || diceCheckElement.IncludeAllSkill);
                                            bool exAttrEquals = temp.ExtraAttr != ERoleExtraAttribute.None && (diceCheckElement.ExtraAttr == temp.ExtraAttr || diceCheckElement.IncludeAllExtraAttr);
                                            bool costumeSkillEquals = temp.IncludeCustomSkill && diceCheckElement.IncludeCustomSkill;
                                            if (attrEquals || skillEquals || exAttrEquals || costumeSkillEquals)
                                            {
                                                isValid = true;
                                            }
                                        }
                                        else
                                        {
                                            bool resultCorrect = false;
                                            // Thresholds at or above Success require a roll at
                                            // least that good, and lower thresholds require a roll
                                            // at most that good.
                                            if (BattleHelper.GetLevel(diceCheckElement.CheckResult) >= BattleHelper.GetLevel(EDiceResult.Success))
                                            {
                                                resultCorrect = BattleHelper.GetLevel(temp.CheckResult) >= BattleHelper.GetLevel(diceCheckElement.CheckResult);
                                            }
                                            else
                                            {
                                                resultCorrect = BattleHelper.GetLevel(temp.CheckResult) <= BattleHelper.GetLevel(diceCheckElement.CheckResult);
                                            }

                                            // An element naming no attribute, skill or extra
                                            // attribute only needs the result condition.
                                            if (diceCheckElement.Attr == EHeroAttribute.None && diceCheckElement.CheckSkill == GamePlayEvent.EExploreSkill.None
                                                && diceCheckElement.ExtraAttr == ERoleExtraAttribute.None)
                                            {
                                                if (resultCorrect)
                                                {
                                                    isValid = true;
                                                }
                                            }
                                            else
                                            {
                                                bool attrEquals = temp.Attr != EHeroAttribute.None && (diceCheckElement.Attr == temp.Attr || diceCheckElement.IncludeAllAttr);
                                                bool skillEquals = temp.CheckSkill != GamePlayEvent.EExploreSkill.None && (diceCheckElement.CheckSkill == temp.CheckSkill || diceCheckElement.IncludeAllSkill);
                                                bool exAttrEquals = temp.ExtraAttr != ERoleExtraAttribute.None && (diceCheckElement.ExtraAttr == temp.ExtraAttr || diceCheckElement.IncludeAllExtraAttr);
                                                bool costumeSkillEquals = temp.IncludeCustomSkill && diceCheckElement.IncludeCustomSkill;
                                                if ((attrEquals || skillEquals || exAttrEquals || costumeSkillEquals) && resultCorrect)
                                                {
                                                    isValid = true;
                                                }
                                            }

                                        }

                                    }

                                    // The event is skipped when no element matched.
                                    if (!isValid)
                                        continue;
                                }
                            }
                            // The event's own Checks then decide, either all of them or any one
                            // depending on SatisfyAny.
                            if (BattleHelper.TriggerChecks(Config.Events[j].Checks, this, Config.Events[j].SatisfyAny, args))
                            {
                                // A buff-info entry is recorded only for buffs flagged IsShowUI
                                // during the action-perform view.
                                if (needLog && Config.IsShowUI && BattleHelper.FightContent.LogRecorder != null)
                                {
                                    BattleHelper.FightContent.LogRecorder.SetBuffInfoData(this, role);
                                }
                                // Params stored by AddBuff are used only when the caller passes no
                                // args. Caller args always take precedence.
                                if (args == null || args.Length == 0)
                                {
                                    if (Params != null)
                                        await BattleHelper.TriggerOpts(Config.Events[j].Funcs, this, role, triggerType, Params);
                                    else
                                        await BattleHelper.TriggerOpts(Config.Events[j].Funcs, this, role, triggerType, args);
                                }
                                else
                                {
                                    await BattleHelper.TriggerOpts(Config.Events[j].Funcs, this, role, triggerType, args);
                                }
                                // BuffTriggerred is raised once for each event that actually ran
                                // its operations.
                                await GameEventManager.Instance.TriggerEvent<EGameEvent_Role>(EGameEvent_Role.BuffTriggerred, role, Id);
                            }

                        }

                    }
                }

                // The log is collected and shown once per call, after all events have run.
                if (needLog && BattleHelper.FightContent.LogRecorder != null)
                {
                    string logStr = BattleHelper.FightContent.LogRecorder.GetBuffLog(true);
                    await PrefabSingleton<UIBattlePanel>.Instance.ShowBattleLog(logStr);
                }

            }

            // Expiry is checked before IsFirstRound is cleared, so first-round suppression in
            // ChangeLayer lasts until the first RoundEnd.
            if (triggerType == EBuffTriggerType.RoundEnd)
            {
                await CheckBuffRound();
                IsFirstRound = false;
            }

            this.AttackRole = null;
            this.BeHitRole = null;
        }
        catch (Exception e)
        {
            // Exceptions are logged with their stack trace and not rethrown, so awaiting callers
            // continue normally.
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// 触发特定时机下装备的禁用
    /// </summary>
    /// <param name="role"></param>
    /// <param name="triggerType"></param>
    /// <returns></returns>
    public async Task TriggerEquipSkillDisableBuff(BattleRole role, EBuffTriggerType triggerType)
    {
        // Acts only for the EquipSkill trigger, running the remove operations of EquipSkill
        // events.
        if (Config == null || Config.Events == null)
        {
            return;
        }
        if (triggerType != EBuffTriggerType.EquipSkill)
        {
            return;
        }
        for (int j = 0; j < Config.Events.Count; j++)
        {
            if (Config.Events[j].EBuffTrigger == EBuffTriggerType.EquipSkill)
            {
                await BattleHelper.TriggerRemoveOpts(Config.Events[j].Funcs, this, role);
            }
        }
    }

    /// <summary>
    /// 判断是否可以修改层数
    /// </summary>
    /// <param name="role">角色对象</param>
    /// <param name="changeLayer">变化的层数</param>
    /// <returns></returns>
    public bool CanAddLayer(BattleRole role, int changeLayer)
    {
        // A read-only check. Unlike ChangeLayer, it ignores MaxLayer and first-round suppression.
        // Non-stacking types and a missing config or role always return false.
        if (Config == null || role == null)
        {
            return false;
        }
        if (Config.OverlayType != EBuffOverlyingType.OverlyLayer && Config.OverlayType != EBuffOverlyingType.Multiple)
        {
            return false;
        }
        // Mirrors the overlay block in ChangeLayer. Only positive changes are refused.
        if (changeLayer > 0 && role.Data != null && role.Data.DisableOverlayBuffData != null && role.Data.DisableOverlayBuffData.DisableOverlayBuffs.Contains(Id))
        {
            GameHelper.MyDebug("该buff无法叠加层数");
            return false;
        }
        return true;
    }

    #endregion


}
