/*
 * Runs a map NPC on top of the role entity. Install moves or creates the NPC's save record under
 * Key, builds or reuses a BattleNpcRole, sets up relations and trust options, and listens for
 * round changes. UnInstall removes that listener and recycles the warn tip. The relation state in
 * the save record decides which options the NPC offers and what SetRelationState,
 * EnterNegativeAction and ActionRelationTouch trigger. Each LateUpdate either forces Idle or
 * refreshes the trigger element. FreshAlertState and EnterAIState move the NPC between Wait
 * (patrol or return home) and Alert (target the hero).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Game;
using GamePlayEvent;
using GamePlayEvent.NPC;
using GamePlayTag;
using Pathfinding;
using Sirenix.OdinInspector;
using UnityEngine;
using MOD;

/// <summary>
/// Most persistent state lives in the save record returned by CurrentRecordData, so changes made
/// through it persist with the save. The public fields hold runtime-only state for alerting,
/// escaping and the start position.
/// </summary>
public class MOD_Entity_Npc : MOD_Entity_Role
{
    /// <summary>
    /// 当前Npc存档数据
    /// </summary>
    public NpcSaveRecordData CurrentRecordData => GetSaveRecord<NpcSaveRecordData>() ?? new NpcSaveRecordData();

    /// <summary>
    /// 当前Npc类型
    /// </summary>
    public ENpcType NpcType => CurrentRecordData.NpcRecord.NpcType;

    /// <summary>
    /// 战斗Npc数据
    /// </summary>
    public BattleNpcRole BattleRole;

    /// <summary>
    /// 当前关系
    /// </summary>
    public List<BaseRelation> Relations = new List<BaseRelation>();

    /// <summary>
    /// 当前信任技能
    /// </summary>
    public List<BaseTrustOption> TrustOptions = new List<BaseTrustOption>();

    /// <summary>
    /// 当前关系是否抵触
    /// </summary>
    public bool IsRefuseRelation
    {
        get
        {
            // Any relation state other than Normal or Trust counts as refusal, for example Fear or
            // Hatred. GetSelfOptions then returns an empty option list.
            return CurrentRecordData.RelationState.State != ERelationState.Normal &&
                   CurrentRecordData.RelationState.State != ERelationState.Trust;
        }
    }

    /// <summary>
    /// 仇恨点位
    /// </summary>
    public Vector3 UpTarPos;

    /// <summary>
    /// 仇恨点位记录
    /// </summary>
    public bool RestUpPos;

    /// <summary>
    /// Npc起始位置
    /// </summary>
    public Vector3 NpcStartPos;

    /// <summary>
    /// 脱出战斗标识
    /// </summary>
    public bool EscapePassState;

    private Vector3 _randomPatrolPos;

    private Vector3 _fixedPatrolPos;

    /// <summary>
    /// 获取Npc配置
    /// </summary>
    /// <returns></returns>
    public MOD_Data_Npc GetNpcUnitData()
    {
        // Returns null when Data is not a MOD_Data_Npc. RelationConfig checks for that case and
        // returns null too.
        return Data as MOD_Data_Npc;
    }

    /// <summary>
    /// 关系配置
    /// </summary>
    public RoleRelationData RelationConfig
    {
        get
        {
            var data = GetNpcUnitData();
            if (data != null)
            {
                return data.Relation;
            }

            return null;
        }
    }

    /// <summary>
    /// 提示
    /// </summary>
    public FXEnemyWarnTip WarnTip
    {
        get
        {
            // Built lazily on the first read once a model exists. It is attached under the model's
            // head transform and starts hidden. While Model is null this getter returns null.
            if (_warnTip == null && Model != null)
            {
                _warnTip = GameHelper.Alloc<FXEnemyWarnTip>(ResourceConfigAttribute.GetResouceKey<FXEnemyWarnTip>());
                GameHelper.RestTransform(_warnTip.transform, Model.Trans_Head);
                _warnTip.gameObject.SetActive(false);
            }

            return _warnTip;
        }
    }

    /// <summary>
    /// 提示
    /// </summary>
    private FXEnemyWarnTip _warnTip;

    /// <summary>
    /// 安装
    /// </summary>  
    /// <param name="unitData"></param>
    /// <param name="room"></param>
    /// <returns></returns>
    public override async Task Install(MOD_Data_BaseUnit unitData, BattleRoom room)
    {
        var npcData = unitData as MOD_Data_Npc;
        // From here on, every save-record lookup uses Key (the record key), not the role key.
        Key = npcData.RecordKey;

        // 记录加载
        var key = npcData.RoleKey;
        // With no configured RoleKey, the game object name is used as the old record key.
        if (string.IsNullOrEmpty(key))
        {
            key = gameObject.name;
        }

        // Moves a unit record stored under the role key (or name) to Key, replacing any record
        // already under Key, then removes the old entry.
        if (BattleHelper.Record.AllUnitRecordMap.ContainsKey(key))
        {
            var record = BattleHelper.Record.AllUnitRecordMap[key];
            if (!BattleHelper.Record.AllUnitRecordMap.ContainsKey(Key))
            {
                BattleHelper.Record.AllUnitRecordMap.Add(Key, record);
            }
            else
            {
                BattleHelper.Record.AllUnitRecordMap[Key] = record;
            }

            BattleHelper.Record.AllUnitRecordMap.Remove(key);
        }

        // First install with no saved record: takes a snapshot of the current placement, the
        // configured starting relation, the NPC type flags and the seeker layer.
        if (GetSaveRecord<NpcSaveRecordData>() == null)
        {
            var saveData = new NpcSaveRecordData();
            saveData.Loaction = new LocationRecordData();
            saveData.Loaction.IsActive = gameObject.activeSelf;
            if (npcData.CurrentRoleModel != null)
            {
                saveData.Loaction.IsHide = !npcData.CurrentRoleModel.gameObject.activeSelf;
            }

            saveData.Loaction.Parent = transform.parent;
            saveData.Loaction.Pos = transform.position;
            saveData.Loaction.RoomKey = room.Data.DataKey;
            saveData.Loaction.Dir = npcData.OriginDir;
            saveData.RelationState = new RoleRelationRecordData();
            saveData.RelationState.State = npcData.Relation.OriginState;
            saveData.RelationState.RecordData = npcData.Relation.RecordData;
            saveData.NpcRecord = new NpcRecordData();
            saveData.NpcRecord.NpcType = npcData.Type;
            saveData.NpcRecord.IsNoVisibleName = npcData.IsNoVisibleName;
            saveData.NpcRecord.IsNoVisibleInRuleModule = npcData.IsNoVisibleInRuleModule;
            // A seeker layer of None is stored as Base, so the saved layer is never None.
            saveData.SeekerLayer = unitData.SeekerLayer == ESeekerType.None ? ESeekerType.Base : unitData.SeekerLayer;
            BattleHelper.Record.AllUnitSaveRecordMap.Add(Key, saveData);
        }
        else
        {
            // An existing record is only reset when it belongs to the room being installed and
            // either the NPC ignores local data or that room is not found on the map. The reset
            // places it at the current transform and sets DialogNoLookHero back to None, so the
            // config value is used again.
            var loaction = CurrentRecordData.Loaction;
            if (loaction.RoomKey == room.Data.DataKey)
            {
                var nRoom = BattleHelper.MapContent.GetRoom(loaction.RoomKey);
                if (npcData.IsNoLocalData || nRoom == null)
                {
                    loaction.Parent = transform.parent;
                    loaction.Pos = transform.position;
                    loaction.RoomKey = room.Data.DataKey;
                    loaction.Dir = npcData.OriginDir;
                    CurrentRecordData.PerformanceState.DialogNoLookHero = global::MOD.ERecord.None;
                }
            }
        }

        // Model must be set here: Install later calls Model.Install, and Reload dereferences
        // Model.Role.
        Model = npcData.CurrentRoleModel;
        await base.Install(unitData, room);
        // A role is created only when the record has none, so a loaded save keeps its
        // BattleNpcRole. BattleRole refers to that same object, so changes to it stay in the
        // record.
        if (CurrentRecordData.RoleInfo == null)
        {
            CurrentRecordData.RoleInfo = await CreateInitNpc(npcData);
        }

        BattleRole = CurrentRecordData.RoleInfo;
        BattleRole.Model = Model;

        // Without a role model, install stops here. Relations, trust options, the round listener
        // and Reload are then never set up.
        if (npcData.CurrentRoleModel == null)
        {
            Debug.LogError(room.RoomEntity.name + "," + gameObject.name + "数据丢失");
            return;
        }

        if (Model == null)
        {
            Debug.Log("Npc数据空：" + npcData.transform.name + "   " + room.RoomEntity.Config.Localization_RoomName.GetValue());
        }

        NpcStartPos = transform.position;
        Model.Install(BattleRole, this);
        SetMoveStateData(ERoleMoveType.Walk);
        // The second argument to EnterState is true only when the config has no InitAnim.
        var isDir = GetNpcUnitData().InitAnim == null;
        EnterState(EMapRoleState.Idle, isDir);

        // 安装层级
        SetSeekerLayer(Data.SeekerLayer);

        // 安装关系
        Relations = GameHelper.GetSubClass<BaseRelation>();
        for (int i = 0; i < Relations.Count; i++)
        {
            Relations[i].Install(this);
        }

        // 安装信任技能
        TrustOptions = GameHelper.GetSubClass<BaseTrustOption>();
        for (int i = 0; i < TrustOptions.Count; i++)
        {
            TrustOptions[i].Install(this);
        }

        // Keeps a trust option only if at least one saved TrustSkills value contains its SkillType
        // (HasFlag). The loop runs backwards so Remove does not skip entries. Example: saved [A|B]
        // with options A, B, C keeps A and B, sorted by SkillType ascending.
        if (CurrentRecordData.RelationState.RecordData.TrustSkills != null)
        {
            for (int i = TrustOptions.Count - 1; i >= 0; i--)
            {
                var node = TrustOptions[i];
                var isNext = false;
                for (int j = 0; j < CurrentRecordData.RelationState.RecordData.TrustSkills.Count; j++)
                {
                    var state = CurrentRecordData.RelationState.RecordData.TrustSkills[j];
                    if (state.HasFlag(node.SkillType))
                    {
                        isNext = true;
                        break;
                    }
                }

                if (!isNext)
                {
                    TrustOptions.Remove(node);
                }
            }

            TrustOptions.Sort((a, b) => { return a.SkillType.CompareTo(b.SkillType); });
        }
        else
        {
            // With no saved trust skills the NPC has no trust options, so reaching Trust later
            // runs none.
            TrustOptions = new List<BaseTrustOption>();
        }

        // Removed again in UnInstall. Without that, a recycled NPC would keep getting round
        // changes.
        Singleton<GameEventManager>.Instance.AddListener(EGameEvent_Time.RoundChange, RestEscapeState);
        await Reload();
    }

    /// <summary>
    /// 重置
    /// </summary>
    public async Task RestEscapeState(int eventId, params object[] pars)
    {
        // Once per round change: if the NPC escaped, its room refreshes its NPCs, then the flag is
        // cleared. LateUpdate keeps the NPC idle only while the flag is set.
        if (EscapePassState)
        {
            if (Room != null)
            {
                Room.FreshNpc();
            }
        }

        EscapePassState = false;
    }

    /// <summary>
    /// 创建
    /// </summary>
    /// <returns></returns>
    public async Task<BattleNpcRole> CreateInitNpc(MOD_Data_Npc npcData)
    {
        var npcA = new BattleNpcRole();
        // A hero NPC converts the teammate whose Key equals LibraryRoleKey. That teammate must
        // exist in the record.
        if (npcData.IsHeroNpc)
        {
            var npcRData =
                BattleHelper.TransferHeroToNpcData(
                    BattleHelper.Record.Teammates.Find(o => o.Key == npcData.LibraryRoleKey).Data);
            await npcA.Install(npcRData, true, npcData.LibraryRoleKey);
        }
        else
        {
            var npcRData = new NpcRoleData();
            // The partner role type must be set before Install reads the config id into the role
            // data.
            if (npcData.IsPartner)
            {
                npcRData.RoleType = ERoleType.Partner;
            }

            npcRData.Install(npcData.RoleConfigId, npcA);
            await npcA.Install(npcRData, false);
        }

        // Configured items are added to the new role's data one at a time, in list order.
        if (npcData.Items != null)
        {
            for (int i = 0; i < npcData.Items.Count; i++)
            {
                var item = npcData.Items[i];
                npcA.Data.AddItem(item);
            }
        }

        // 国际化数据替换
        if (npcData.Localization_OverrideName != null &&
            !string.IsNullOrEmpty(npcData.Localization_OverrideName.InputText))
        {
            if (!string.IsNullOrEmpty(npcData.Localization_OverrideName.TarKey))
            {
                Singleton<LocalizationHandler>.Instance.GetValue(npcData.Localization_OverrideName.TarKey);
                var tarKeyOld = GameHelper.GetHashKey(npcData.Localization_OverrideName.InputText);
            }

            npcA.Data.Custom_Name_KeyData = npcData.Localization_OverrideName;
        }

        return npcA;
    }

    /// <summary>
    /// 重新加载
    /// </summary>
    public override async Task Reload()
    {
        // The role reloads before the base entity, so the base works with refreshed role data.
        await Model.Role.Reload();
        await base.Reload();
    }

    /// <summary>
    /// 对话不看英雄
    /// </summary>
    /// <returns></returns>
    public bool IsDialogNoLookHero()
    {
        // A recorded None defers to the config flag. Active means true and any other recorded
        // value means false.
        if (CurrentRecordData.PerformanceState.DialogNoLookHero == global::MOD.ERecord.None)
        {
            return GetNpcUnitData().IsDialogNoLookHero;
        }
        else
        {
            return CurrentRecordData.PerformanceState.DialogNoLookHero == global::MOD.ERecord.Active;
        }
    }

    public override bool IsExitActionOptions()
    {
        var unitData = Data as MOD_Data_Npc;
        if (unitData.EventData != null && unitData.EventData.Tags != null &&
            unitData.EventData.Tags != null &&
            unitData.EventData.Tags.Tags != null)
        {
            // Tag base keys are refreshed before matching. The result is true as soon as any tag's
            // config allows an option to be created for this NPC.
            unitData.EventData.Tags.UpdataTagBaseKey();
            unitData.EventData.Tags.CheckTagUseOldBaseKeyMode();
            var tag = unitData.EventData.Tags.Tags.Find(o => o.Config.CheckCreatOption(this));
            if (tag != null)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 标签点击操作获取
    /// </summary>
    public override OperationViewData GetTagOptions(bool isForce = false)
    {
        // The returned object only contains this NPC's own self options.
        var aData = new OperationViewData();

        var self = GetSelfOptions(this);
        aData.Options.AddRange(self.Options);


        return aData;
    }

    /// <summary>
    /// 获取Self操作列表
    /// </summary>
    /// <returns></returns>
    public OperationViewData GetSelfOptions(bool isForce = false)
    {
        var aData = new OperationViewData();

        // A refused relation (see IsRefuseRelation) hides every tag option.
        if (IsRefuseRelation)
        {
            return aData;
        }

        var unitData = Data as MOD_Data_Npc;
        if (unitData.EventData != null && unitData.EventData.Tags != null)
        {
            unitData.EventData.Tags.GetOption(this, aData.Options, isForce);
        }

        return aData;
    }


    /// <summary>
    /// 删除Npc物品
    /// </summary>
    public async Task DeletNpcItem(int itemId)
    {
        await Model.Role.Data.RemoveItem(itemId);
    }

    /// <summary>
    /// 卸载
    /// </summary>
    public override async Task UnInstall()
    {
        // Uninstalls the role when present (otherwise the bare model), recycles a warn tip only if
        // one was ever created, and drops the round listener.
        ClearHUD();
        if (Model != null)
        {
            if (Model.Role != null)
            {
                Model.Role.UnInstall();
            }
            else
            {
                Model.UnInstall();
            }
        }

        if (_warnTip != null)
        {
            GameHelper.Recycle(_warnTip.transform);
        }

        Singleton<GameEventManager>.Instance.RemoveListener(EGameEvent_Time.RoundChange, RestEscapeState);
    }

    #region 进入&退出

    public async override Task EnterRoom(BattleRoom room, Vector3 pos, bool isShowLoad = false)
    {
        // Order matters: base entry and cancelling the current performance come first. Next, the
        // room pre-entry runs and the NPC is reparented under Common. Only after that does it
        // leave the room list it is in and record the new location before joining the new room.
        await base.EnterRoom(room, pos, isShowLoad);
        await CancelPerformanceStatus();
        await room.RoomEntity.PreEnterRoom(this);
        EnterState(EMapRoleState.Idle);
        transform.SetParent(room.RoomEntity.DesignRoot.Common);
        transform.position = pos;
        if (Room != null)
        {
            Room.RemoveNpc(this);
        }

        CurrentRecordData.Loaction.RoomKey = room.Data.DataKey;
        CurrentRecordData.Loaction.Parent = transform.parent;
        CurrentRecordData.Loaction.Pos = transform.position;
        room.AddNpc(this);
    }

    public override async Task EnterBattleRoom(BattleRoom room, Transform pos)
    {
        EnterState(EMapRoleState.Idle);
        await base.EnterBattleRoom(room, pos);
        // While a battle is restarting, the NPC is not removed from its current Room before being
        // added to the battle room.
        if (Singleton<GameWorld>.HasInstance && !Singleton<GameWorld>.Instance.IsRestartBattle)
        {
            Room.RemoveNpc(this);
        }

        room.AddNpc(this);
        CurrentRecordData.Loaction.RoomKey = room.Data.DataKey;
        GameHelper.RestTransform(transform, pos);
        LookAtPos(room.RoomEntity.transform.position);
        await SetActive(true);
        if (BattleRole != null)
        {
            // Allies face right and everyone else faces left.
            FreshDir(BattleRole.IsAlly ? ERoleDir.Right : ERoleDir.Left);
        }
    }

    public override async Task UseLastLocationRecord()
    {
        // During a battle the NPC first leaves the fight room's list, so restoring the last
        // location does not leave it registered there.
        if (Singleton<GameWorld>.HasInstance && BattleHelper.IsInBattle && BattleHelper.FightContent.Room != null)
        {
            BattleHelper.FightContent.Room.RemoveNpc(this);
        }

        await base.UseLastLocationRecord();
    }

    public override async Task UseLocationRecord(LocationRecordData data, bool isReload = false)
    {
        await base.UseLocationRecord(data, isReload);
        // Moves room membership to the recorded room. If the key matches no room, the NPC is only
        // removed from its current room.
        if (!string.IsNullOrEmpty(data.RoomKey))
        {
            var item = BattleHelper.MapContent.GetRoom(data.RoomKey);
            if (Room != null)
            {
                Room.RemoveNpc(this);
            }

            if (item != null)
            {
                item.AddNpc(this);
            }
        }
    }

    #endregion

    #region 状态

    public override async void EnterState(EMapRoleState state, bool isAnim = true)
    {
        // Re-entering the current state does nothing, so LateUpdate can request Idle every frame
        // cheaply.
        if (State == state)
        {
            return;
        }

        base.EnterState(state, isAnim);
        State = state;
        switch (State)
        {
            case EMapRoleState.Idle:

                break;
        }
    }

    #endregion

    public async Task OnTriggerEvent(GamePlayEvent.TriggerEvent.ENpcTriggerType type)
    {
        var data = Data as MOD_Data_Npc;
        if (data.EventData != null)
        {
            // Runs the configured triggers matching the given trigger type, with this NPC as the
            // source.
            await MapEventHelper.OnTriggerEvent(data.EventData.Triggers, type, this);
        }
    }

    /// <summary>
    /// 关系页面获取
    /// </summary>
    public OperationViewData GetNormalOptions(MOD_Entity_BaseUnit unit)
    {
        var aData = new OperationViewData();
        var target = unit;
        // A null unit means options are gathered against this NPC itself. Each relation appends
        // its own options.
        if (unit == null)
        {
            target = this;
        }

        for (int i = 0; i < Relations.Count; i++)
        {
            Relations[i].GetOption(aData, target);
        }

        return aData;
    }

    /// <summary>
    /// Rebuilds the full option list on every read and returns only its count.
    /// </summary>
    public int NormalSkillCount => GetNormalOptions(this).Options.Count;

    /// <summary>
    /// 设置关系
    /// </summary>
    /// <param name="state"></param>
    public async Task SetRelationState(ERelationState state, MOD_Entity_BaseUnit unit)
    {
        var isAddHUD = true;
        // Relation HUD effects only appear in the Exploration module, or when there is no map
        // content at all.
        if (BattleHelper.MapContent != null && !BattleHelper.MapContent.CheckModuleType(EModuleType.Exploration))
        {
            isAddHUD = false;
        }

        // Setting the same state returns at once, so no HUD, trust options or transitions run.
        if (state == CurrentRecordData.RelationState.State)
        {
            return;
        }

        var lastState = CurrentRecordData.RelationState.State;
        var targetState = state;

        // The new state is stored before the HUD and triggers run, so they already see it.
        CurrentRecordData.RelationState.State = targetState;
        if (isAddHUD && unit != null && Model.gameObject.activeInHierarchy)
        {
            await CreateHUD(true, lastState, targetState);
        }

        // 找到目标状态对应的操作，并执行
        // 应对重复进入相同状态，会播放HUD动效的情况

        RoleRelationTransition findTransition = null;
        // The first time Trust is reached, IsRepaired is set, so trust options and the unit's
        // relation options run once per record. Trust options are skipped if the record disables
        // trust skills.
        if (!CurrentRecordData.RelationState.IsRepaired && targetState == ERelationState.Trust)
        {
            CurrentRecordData.RelationState.IsRepaired = true;
            if (!CurrentRecordData.RelationState.RecordData.IsNotTriggerTrustSkill)
            {
                for (int i = 0; i < TrustOptions.Count; i++)
                {
                    await TrustOptions[i].Enter(this);
                }
            }

            if (unit != null && unit.Data.EventData != null && unit.Data.EventData.RelationEvent != null &&
                unit.Data.EventData.RelationEvent.Opts != null)
            {
                await BattleHelper.TriggerOpts(unit.Data.EventData.RelationEvent.Opts, unit);
            }
        }

        if (unit != null && unit.Data != null && unit.Data.EventData != null &&
            unit.Data.EventData.RelationEvent != null)
        {
            // The transition is looked up on the unit's relation event by (previous, new) state.
            // Its functions run only if its checks pass for this NPC.
            findTransition = unit.Data.EventData.RelationEvent.GetTransition(lastState, targetState);
        }

        if (findTransition != null && MapEventHelper.IsReach(findTransition.Checks, this))
        {
            await BattleHelper.TriggerOpts(findTransition.Funcs, unit);
        }
    }

    /// <summary>
    /// 进入关系选项
    /// </summary>
    /// <param name="unit"></param>
    public async Task EnterNegativeAction(MOD_Entity_BaseUnit unit)
    {
        RoleRelationNode findNode = null;
        // A node is only looked up when the unit's relation event has Opts. A node with non-empty
        // OverrideOpts replaces the default Fear/Hatred handling.
        if (unit != null && unit.Data.EventData != null && unit.Data.EventData.RelationEvent != null &&
            unit.Data.EventData.RelationEvent.Opts != null)
        {
            findNode = unit.Data.EventData.RelationEvent.GetNode(CurrentRecordData.RelationState.State);
        }

        if (findNode != null && findNode.OverrideOpts != null && findNode.OverrideOpts.Count > 0)
        {
            await BattleHelper.TriggerOpts(findNode.OverrideOpts, unit);
        }
        else
        {
            switch (CurrentRecordData.RelationState.State)
            {
                case ERelationState.Fear:
                    // Fear hides both this role and the interacting unit.
                    await Role.SetActive(false);
                    await unit.SetActive(false);
                    break;
                case ERelationState.Hatred:
                    var enterBattle = new EnterFightOption();
                    var overrideConfig = GetNpcUnitData().OverrideFight;
                    // Hatred uses the configured fight only when it is marked as custom content.
                    // Otherwise it builds a default escapable fight against this NPC.
                    if (overrideConfig != null && overrideConfig.CustomBattleCotent)
                    {
                        enterBattle = overrideConfig;
                    }
                    else
                    {
                        enterBattle.BGM = new AudioClipData()
                        {
                            AudioReference = new AudioResourceReference()
                            {
                                ReferenceType = EAudioReferenceType.Bgm, Key = "battle_lvl2_loop"
                            }
                        };
                        enterBattle.CustomBattleCotent = true;
                        enterBattle.CanEscape = true;
                        enterBattle.DisableEscapeEnemy = false;
                        enterBattle.Target_EnemyKeys = new List<TargetData>
                            { new TargetData() { TargetNpcKey = GetNpcUnitData().RoleKey } };

                        // On success, the default fight deactivates the triggering element and
                        // this NPC's node. The escape option list gets one plain option.
                        enterBattle.ConfigSuc_Opt.Add(new GamePlayEvent.TimeLine.ActiveNodeOption()
                        {
                            IsActive = false, Target_Node = new TargetData()
                                { IsUseTriggerElement = true }
                        });
                        enterBattle.ConfigSuc_Opt.Add(new GamePlayEvent.TimeLine.ActiveNodeOption()
                        {
                            IsActive = false, Target_Node = new TargetData() { TargetNpcKey = Role.Key }
                        });
                        enterBattle.ConfigEscape_Opt.Add(new BaseOption());
                    }

                    await enterBattle.Enter(unit, true);
                    break;
            }
        }
    }

    /// <summary>
    /// 触发关系点击后的剧情
    /// </summary>
    public async Task ActionRelationTouch(MOD_Entity_BaseUnit unit)
    {
        if (unit != null && unit.Data.EventData != null && unit.Data.EventData.RelationEvent != null)
        {
            // Runs the touch options of the node for the current relation state, with this NPC as
            // the source. The state is also logged as an error message.
            RoleRelationNode findNode = unit.Data.EventData.RelationEvent.GetNode(CurrentRecordData.RelationState.State);
            if (findNode != null)
            {
                Debug.LogError(this.gameObject.name + "当前关系:" + CurrentRecordData.RelationState.State.ToString());
                await BattleHelper.TriggerOpts(findNode.TouchOpts, this);
            }
        }
    }

    [Button("测试移动")]
    public async void TestMove(Vector3 pos)
    {
        // Walk speed is set before moving, for this inspector-button test.
        SetMoveStateData(ERoleMoveType.Walk);
        Vector3 tarPos = pos;
        await AutoMoveToPos(tarPos);
    }

    public override void LateUpdate()
    {
        // Checks run in order, and any forced Idle return skips the trigger refresh and base
        // LateUpdate. The checks: inactive or roleless NPCs do nothing, and the NPC idles during
        // battle or right after escaping.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (BattleRole == null)
        {
            return;
        }

        if (BattleHelper.IsInBattle)
        {
            EnterState(EMapRoleState.Idle);
            return;
        }

        if (CurrentState == EState.Alert)
        {
            // An alerted NPC drops to Idle when the operation panel is open, the hero can't be
            // controlled, or the hero shows an action tip without running.
            if ((UIOptionOperationPanel.Instance.IsOpen ||
                 (BattleHelper.MapHero != null && (BattleHelper.MapHero.IsEnableControl == false ||
                                                   (BattleHelper.MapHero.IsShowActionTip &&
                                                    BattleHelper.MapHero.GetCurrentStateData() != ERoleMoveType.Run)))))

            {
                EnterState(EMapRoleState.Idle);
                return;
            }
        }

        if (EscapePassState)
        {
            EnterState(EMapRoleState.Idle);
            return;
        }

        FreshTriggerUnit();
        // The trigger element follows the nest element and is cleared when there is none.
        if (CurrentNestElement == null)
        {
            CurrentTriggerElement = null;
        }
        else
        {
            if (CurrentNestElement != CurrentTriggerElement)
            {
                CurrentTriggerElement = CurrentNestElement;
            }
        }

        base.LateUpdate();
        if (BattleHelper.FightContent != null)
        {
            // Reading WarnTip here may create it before hiding it, whenever fight content exists.
            if (WarnTip != null && WarnTip.gameObject.activeSelf)
            {
                WarnTip.gameObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
    }

    //能否追击
    private bool _isFindHero = false;

    /// <summary>
    /// 刷新警戒状态
    /// </summary>
    public async Task FreshAlertState()
    {
        // _isFindHero blocks a second check from starting while ConstructModels is still awaited.
        if (AvgPresenterHelper.IsAvgMode)
        {
            return;
        }

        if (_isFindHero)
        {
            return;
        }

        if (BattleHelper.MapHero == null || !gameObject.activeInHierarchy)
        {
            _isFindHero = false;
            return;
        }

        // Only an alive enemy on the hero's seeker layer that can detect an active hero keeps
        // alerting. Any other case drops Alert back to Wait.
        if (NpcType != ENpcType.Enemey || BattleRole.IsDeath || !BattleHelper.MapHero.gameObject.activeInHierarchy ||
            BattleHelper.MapHero.CurrentRecordData.SeekerLayer != CurrentRecordData.SeekerLayer ||
            !CheckDetectionTarget(BattleHelper.MapHero))
        {
            _isFindHero = false;
            if (CurrentState == EState.Alert)
            {
                EnterAIState(EState.Wait);
            }

            return;
        }

        if (CurrentState == EState.None)
        {
            CurrentState = EState.Wait;
        }


        var isExitHero = false;
        // An AlertDis of 0 turns off detection. The hero counts as found when the list the
        // callback gets around the hero's position, within AlertDis, contains this NPC.
        if (NpcData.AlertDis != 0 && CheckCanAlert())
        {
            _isFindHero = true;
            await Room.ConstructModels(BattleHelper.MapHero.transform.position, NpcData.AlertDis, this, (list) =>
            {
                if (list.Contains(this))
                {
                    isExitHero = true;
                }
            });
            _isFindHero = false;
        }


        // Wait switches to Alert when the hero is found. Alert re-targets the hero each pass and
        // goes back to Wait when the hero is lost.
        switch (CurrentState)
        {
            case EState.Wait:
                if (isExitHero)
                {
                    EnterAIState(EState.Alert);
                }

                break;
            case EState.Alert:
                Target = BattleHelper.MapHero.transform;
                if (!isExitHero)
                {
                    EnterAIState(EState.Wait);
                }

                break;
        }
    }

    /// <summary>
    /// 状态切换
    /// </summary>
    /// <param name="state"></param>
    public void EnterAIState(EState state)
    {
        // Clearing _isFindHero lets the next FreshAlertState run its check right away.
        _isFindHero = false;
        CurrentState = state;
        switch (CurrentState)
        {
            case EState.Wait:
                Target = null;
                SetWarnTipDisplay(false);
                // A living NPC on Wait either loops a patrol or walks once back to NpcStartPos.
                // The path is rebuilt from scratch each time, with repath rate 0.1.
                if (!BattleRole.IsDeath)
                {
                    var npcData = GetNpcUnitData();
                    switch (npcData.PatrolType)
                    {
                        case EPatrolType.CirclePatrol:
                            EnterState(EMapRoleState.Move);
                            CurrentRecordData.IsFindWay = true;
                            Target = null;
                            CurrentRecordData.IsLoopMove = true;
                            CurrentRecordData.FindWayPath.Clear();
                            PathFind.repathRate = 0.1f;
                            var move = GetCirclePatrolPath();
                            for (int i = 0; i < move.Count; i++)
                            {
                                CurrentRecordData.FindWayPath.Add(move[i]);
                            }

                            break;
                        case EPatrolType.Fixed:
                            EnterState(EMapRoleState.Move);
                            CurrentRecordData.IsFindWay = true;
                            Target = null;
                            CurrentRecordData.IsLoopMove = true;
                            CurrentRecordData.FindWayPath.Clear();
                            PathFind.repathRate = 0.1f;
                            CurrentRecordData.FindWayPath.AddRange(npcData.PatrolPoints);
                            break;
                        default:
                            // Within 0.1 units of the start position the NPC just idles instead of
                            // pathing home.
                            if (Vector3.Distance(transform.position, NpcStartPos) < 0.1f)
                            {
                                EnterState(EMapRoleState.Idle);
                                break;
                            }

                            EnterState(EMapRoleState.Move);
                            CurrentRecordData.IsFindWay = true;
                            Target = null;
                            CurrentRecordData.IsLoopMove = false;
                            CurrentRecordData.FindWayPath.Clear();
                            PathFind.repathRate = 0.1f;
                            CurrentRecordData.FindWayPath.Add(NpcStartPos);
                            break;
                    }
                }

                break;
            case EState.Alert:
                Target = BattleHelper.MapHero.transform;
                if (NpcType == ENpcType.Enemey)
                {
                    SetWarnTipDisplay(true);
                    // The path destination at the first alert is stored once as UpTarPos.
                    // RestUpPos prevents later alerts from overwriting it.
                    if (!RestUpPos)
                    {
                        UpTarPos = PathFind.destination;
                        RestUpPos = true;
                    }
                }

                // An NPC that was following a path stops and idles on entering Alert.
                if (CurrentRecordData.IsFindWay)
                {
                    EnterState(EMapRoleState.Idle);
                }

                break;
        }
    }

    /// <summary>
    /// 能否警戒
    /// </summary>
    public bool CheckCanAlert()
    {
        if (BattleHelper.MapHero == null)
        {
            return false;
        }

        if (GetNpcUnitData() == null)
        {
            return false;
        }

        var data = GetNpcUnitData();
        if (data.AlertChecks != null)
        {
            // Alerting is allowed unless configured alert checks exist and fail for this NPC.
            if (!MapEventHelper.IsReach(data.AlertChecks, this))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 关系动效播放中
    /// </summary>
    public bool IsPlayeRelationAnim()
    {
        if (InteractHUD == null)
        {
            return false;
        }

        // True while the relation animation object on the interact HUD is active.
        return InteractHUD.Anim_Relation.gameObject.activeSelf;
    }

    /// <summary>
    /// 朝向英雄
    /// </summary>
    public void LookAtHero(bool isForce = false)
    {
        if (CurrentRecordData.Loaction.Dir == ERoleDir.Fixed && !isForce)
        {
            return;
        }

        LookAtPos(BattleHelper.MapHero.transform.position);
    }

    /// <summary>
    /// 朝向
    /// </summary>
    public void LookAtPos(Vector3 pos)
    {
        // A Fixed direction is never changed here, and a dead role keeps its facing.
        if (CurrentRecordData.Loaction.Dir == ERoleDir.Fixed)
        {
            return;
        }

        if (BattleRole != null && BattleRole.IsDeath)
        {
            return;
        }

        if (transform != null)
        {
            if (transform.position != pos)
            {
                // Only the horizontal gap matters, with a 0.02 dead zone. Example: NPC at x=5.0
                // and target at 5.01 keeps its facing, while a target at 5.5 faces Right.
                var val = pos.x - transform.position.x;
                if (Mathf.Abs(val) > 0.02f)
                {
                    FreshDir(val > 0 ? ERoleDir.Right : ERoleDir.Left);
                }
            }
        }
    }

    /// <summary>
    /// 返回朝向
    /// </summary>
    public void BackToDir()
    {
        if (CurrentRecordData.Loaction.Dir == ERoleDir.Fixed)
        {
            return;
        }

        // Without a performance key the NPC returns to the config OriginDir. Otherwise it uses the
        // performance node's Dir, and an unknown node leaves the direction unchanged.
        if (string.IsNullOrEmpty(CurrentRecordData.Loaction.PerformanceKey))
        {
            var npcData = GetNpcUnitData();
            FreshDir(npcData.OriginDir);
        }
        else
        {
            var performanceNode = BattleHelper.GetPerformanceNode(CurrentRecordData.Loaction.PerformanceKey);
            if (performanceNode != null)
            {
                FreshDir(performanceNode.Dir);
            }
        }
    }

    public NpcRoleData NpcData
    {
        get
        {
            // Null until BattleRole is set, or when its data is not NpcRoleData.
            if (BattleRole != null)
            {
                return BattleRole.Data as NpcRoleData;
            }

            return null;
        }
    }

    /// <summary>
    /// 设置敌人警示显示
    /// </summary>
    public void SetWarnTipDisplay(bool isActive)
    {
        // Reading WarnTip may create the tip first. It is null while Model is null.
        WarnTip.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// 获取圆形巡逻路径
    /// </summary>
    /// <returns></returns>
    public List<Vector3> GetCirclePatrolPath()
    {
        // Up to four points at PatrolRadius around PatrolPoint. The direction starts at up and
        // turns 90 degrees about z each step: up, -x, down, +x. Example: center (0,0), radius 2
        // gives (0,2), (-2,0), (0,-2), (2,0), each snapped to the nearest graph node.
        var poss = new List<Vector3>();
        var npcData = GetNpcUnitData();
        Vector3 center = npcData.PatrolPoint;
        float _radius = npcData.PatrolRadius;
        Vector3 dir = Vector3.up;
        Quaternion rotation = Quaternion.Euler(0, 0, 90);

        NavGraph graph = GetPathGraph();

        NNConstraint constraint = NNConstraint.None;
        // The nearest-node query only accepts walkable nodes. Points with no walkable node are
        // dropped, so fewer than four points may be returned.
        constraint.constrainWalkability = true;
        constraint.walkable = true;
        for (int i = 0; i < 4; i++)
        {
            if (i != 0)
            {
                dir = rotation * dir;
            }

            Vector3 pos = center + _radius * dir.normalized;
            GraphNode graphNode = graph.GetNearest(pos, constraint).node;
            if (graphNode != null && graphNode.Walkable)
            {
                poss.Add((Vector3)graphNode.position);
            }
        }

        return poss;
    }

    #region Debug

    private void OnDrawGizmos()
    {
        if (NpcData != null)
        {
            // In the editor, draws the alert radius in cyan when AlertDis is positive.
            if (NpcData.AlertDis > 0)
            {
                GameHelper.OnDraw(transform, NpcData.AlertDis, Color.cyan);
            }
        }
    }

    #endregion
}
