/*
 * Drives the player-controlled map character. Install builds its save key and record, and
 * IsEnableControl decides whether input is accepted by running a long chain of checks on UI
 * panels, plots, battles and player state. MoveTrigger turns keyboard direction into movement
 * snapped to the room's pathfinding grid, and it also picks which nearby unit is the current
 * trigger element and shows or hides that unit's action tip. Update listens for the "Enter Unit"
 * button and then walks to that element and opens its options. Position updates advance game time
 * and, on timers kept in the save record, fire distance triggers. CheckEnterBattle and
 * CheckShelterObj start encounter battles and fade overlapping shelter sprites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using GamePlayEvent;
using GamePlayEvent.NPC;
using GamePlayEvent.Record;
using GamePlayEvent.TimeLine;
using MOD;
using Pathfinding;
using UnityEngine;
using Game;

public class MOD_Entity_Hero : MOD_Entity_Role
{
    /// <summary>
    /// Set after base.EnterRoom and cleared once the new room has finished opening. While it is
    /// true, IsEnableControl returns false, so movement and interaction are blocked during a room
    /// transition.
    /// </summary>
    public bool IsEnteringRoom = false;
    /// <summary>
    /// Backing value for CurrentPlayerState. IsEnableControl accepts only None and Move.
    /// OnNearTarget holds AutoMove for the length of its walk, and an Action state on the world's
    /// hero model also blocks control.
    /// </summary>
    private EPlayerState _playerState;
    /// <summary>
    /// Grid step used to turn input into a one-node offset and to probe neighbouring nodes. It
    /// starts at 0.125, and _SetMoveNodeSize overwrites it from the room's grid graph on every
    /// non-zero HeroMove call.
    /// </summary>
    public float NodeSize = 0.125f;
    public bool LockTransferMap = false;
    /// <summary>
    /// Set true by Install and whenever the hero enters the Move state. Together with
    /// IsEnableControl it decides IsAutoFreshNodeOption, which lets MoveTrigger refresh the trigger
    /// element.
    /// </summary>
    public bool IsTriggerElement = false;
    /// <summary>
    /// Written only by SetCurrentUnitActionTip. CheckCanActionInteractive refuses to act unless it
    /// is true, so the button does nothing until a tip has been shown for the current element.
    /// </summary>
    public bool IsShowActionTip = false;
    /// <summary>
    /// IsDialog reports whether this list has any entries. UnInstall replaces it with a new empty
    /// list.
    /// </summary>
    public List<GamePlayEvent.TimeLine.NpcEachDialogOption> DialogOpts = new List<GamePlayEvent.TimeLine.NpcEachDialogOption>();
    /// <summary>
    /// GetSaveRecord returning null makes every access yield a new default instance that this
    /// getter does not store. Install therefore adds a record under Key before it first reads
    /// SeekerLayer.
    /// </summary>
    public HeroSaveRecordData CurrentRecordData
    {
        get
        {
            return GetSaveRecord<HeroSaveRecordData>() ?? new HeroSaveRecordData();
        }
    }

    /// <summary>
    /// Checks run in this order: any Alert NPC in the hero's own Room, then the record's
    /// IsActiveTransferMap flag, then the map-transfer record of WorldContent.CurrentActiveRoom.
    /// The last check reads the world's active room rather than Room.
    /// </summary>
    public bool IsEnableTransfer
    {
        get
        {
            if (Room != null)
            {
                for (int i = 0; i < Room.Npcs.Count; i++)
                {
                    if (Room.Npcs[i].CurrentState == EState.Alert)
                    {
                        return false;
                    }
                }
            }
            if (!CurrentRecordData.IsActiveTransferMap)
            {
                return false;
            }
            if (BattleHelper.WorldContent.CurrentActiveRoom.Record.ActiveMapTransferRecord != ERecord.Active)
            {
                return false;
            }
            return true;
        }
    }

    public EPlayerState CurrentPlayerState
    {
        get
        {
            return _playerState;
        }
        set
        {
            _playerState = value;
        }
    }

    /// <summary>
    /// Returns true only when no blocking condition below holds and the player state is None or
    /// Move. Every early return yields false, so adding a new blocker means adding another early
    /// return before the final state test.
    /// </summary>
    public bool IsEnableControl
    {
        get
        {
            {
                // The death check is only made inside a GameWorld. In the hall, SceneHeroInfo is
                // not consulted here.
                if (Singleton<GameWorld>.HasInstance && BattleHelper.SceneHeroInfo != null && BattleHelper.SceneHeroInfo.IsDeath)
                {
                    return false;
                }
                // An open panel from this list, the game-set panel's IsResetHall flag or a save in
                // progress is enough to block input.
                if (PrefabSingleton<UIModuleMenuPanel>.Instance.IsOpen ||
                    PrefabSingleton<UISavePanel>.Instance.IsOpen ||
                    PrefabSingleton<UILoadingPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIMsgHintPanel>.Instance.IsOpen ||
                    Singleton<SaveManager>.Instance.IsSaving ||
                    PrefabSingleton<UIGameSetPanel>.Instance.IsOpen ||
                    PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen ||
                    PrefabSingleton<UILibraryPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIPartnerPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIInterludePanel>.Instance.IsOpen ||
                    PrefabSingleton<UIShopPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIInterludePanel>.Instance.IsOpen ||
                    PrefabSingleton<UIChooseModulePanel>.Instance.IsOpen ||
                    PrefabSingleton<UISwitchPanel>.Instance.IsOpen ||
                    PrefabSingleton<UICreateCharacterPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen ||
                    PrefabSingleton<UINewCharacterInfoPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIBattleOverPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIMagicInfoPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIGameSetPanel>.Instance.IsResetHall ||
                    PrefabSingleton<UIRelationSelectPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIRoleSelectPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIItemProcessPanel3>.Instance.IsOpen ||
                    PrefabSingleton<UITeamInfoPanel>.Instance.IsOpen ||
                    PrefabSingleton<UICluePanel>.Instance.IsOpen ||
                    PrefabSingleton<UIClueDetailPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIMultipleDicePanel>.Instance.IsOpen ||
                    PrefabSingleton<UIItemManagementPanel>.Instance.IsOpen ||
                    PrefabSingleton<UICharGenPanel>.Instance.IsOpen ||
                    PrefabSingleton<UITutorialContentPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIRoleChangeInfoTipPanel>.Instance.IsOpen)
                {
                    return false;
                }
                if (IsEnteringRoom)
                {
                    return false;
                }

                // While an Avg presentation runs with its panel shown, only IsMoveToRoom blocks
                // control, and the option-operation panel is not checked. Outside that case, an
                // open option-operation panel blocks control.
                if (MonoSingleton<AvgPresenter>.Instance.IsRun && !MonoSingleton<AvgPresenter>.Instance.IsHidePanelState)
                {
                    if (MonoSingleton<AvgPresenter>.Instance.IsMoveToRoom)
                    {
                        return false;
                    }
                }
                else if (PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
                {
                    return false;
                }
                if (Singleton<SaveManager>.HasInstance && Singleton<SaveManager>.Instance.IsSaving)
                {
                    return false;
                }
                if (BattleHelper.IsInBattle)
                {
                    return false;
                }
                // Reads the player state through WorldContent.HeroModel rather than this instance.
                // A null CurrentActiveRoom also blocks control, which keeps later code that reads
                // the active room from running.
                if (BattleHelper.WorldContent.CurrentActiveRoom == null ||
                    BattleHelper.WorldContent.HeroModel.CurrentPlayerState == EPlayerState.Action ||
                    PrefabSingleton<UIMapEventPanel>.Instance.IsOpen ||
                    PrefabSingleton<UIDicePanel>.Instance.IsOpen ||
                    PrefabSingleton<UINarratorPanel>.Instance.IsOpen)
                {
                    return false;
                }

                // With no GameWorld, a HallWorld must exist, and a playing hall plot blocks
                // control. Inside a GameWorld, only the game instance's plot state is checked.
                if (!Singleton<GameWorld>.HasInstance)
                {
                    if (!Singleton<HallWorld>.HasInstance)
                    {
                        return false;
                    }
                    if (Singleton<HallWorld>.Instance.HallInstance.PlotState == GameWorldInstance.EPlotState.Play)
                    {
                        return false;
                    }
                }
                else
                {
                    if (Singleton<GameWorld>.Instance.GameInstance.PlotState == GameWorldInstance.EPlotState.Play)
                    {
                        return false;
                    }
                }
                // 角色是否在自动移动
                if (IsAutoMove)
                {
                    return false;
                }

                // AutoMove, Action and any other state fall through to false.
                if (CurrentPlayerState == EPlayerState.None
                    || CurrentPlayerState == EPlayerState.Move
                    )
                {
                    return true;
                }
                return false;
            }
        }
    }

    public bool IsDialog
    {
        get
        {
            return DialogOpts.Count != 0;
        }
    }

    /// <summary>
    /// MoveTrigger uses this to choose between refreshing the nearest trigger element and the idle
    /// path that stops the energy bar and enters Idle once.
    /// </summary>
    public bool IsAutoFreshNodeOption
    {
        get
        {
            if(IsEnableControl && IsTriggerElement)
            {
                return true;
            }
            return false;
        }
    }

    #region Init
    /// <summary>
    /// Order matters here. The key is fixed first, a record is ensured under it, and the stored
    /// seeker layer is read before base.Install. After the base and model are set up, that same
    /// layer is applied again, then Reload runs, then task-chain statuses are repaired.
    /// </summary>
    public async Task Install()
    {
        // Key source: tutorial modules share one fixed key. Without a GameWorld the key uses the
        // scene hero's name input text. Inside a GameWorld it uses the hall's current role
        // SaveKey.
        if(BattleHelper.CurModule != null && BattleHelper.CurModule.IsTutorial)
            Key = $"{nameof(Hero)}_TEMP_TUTORIAL_ROLE";
        else
        if (!Singleton<GameWorld>.HasInstance)
        {
            Key = $"{nameof(Hero)}_{BattleHelper.SceneHeroData.NameKeyData.InputText}";
        }
        else
        {
            Key = $"{nameof(Hero)}_{Singleton<HallWorld>.Instance.CurrentRole.SaveKey}";
        }

        // A missing record is added to AllUnitSaveRecordMap under Key with SeekerLayer Base. Later
        // CurrentRecordData reads then have something to read and write.
        if (GetSaveRecord<HeroSaveRecordData>() == null)
        {
            BattleHelper.Record.AllUnitSaveRecordMap.Add(Key, new HeroSaveRecordData()
            {
                SeekerLayer = ESeekerType.Base,
            });
        }
        // Captured before base.Install and passed to SetSeekerLayer afterwards, so the layer from
        // the record is the one left in place once Install finishes.
        var cacheLayer = CurrentRecordData.SeekerLayer;
        await base.Install(Data, Room);
        BattleHelper.SceneHeroInfo.Model = Model;
        Model.Install(BattleHelper.SceneHeroInfo, this);
        // The model's collider is disabled. IsTriggerElement is turned on so MoveTrigger can start
        // refreshing trigger elements straight away.
        Model.Collider.enabled = false;
        IsTriggerElement = true;
        PathFind = gameObject.GetComponent<AIPath>();
        // The same MoveShowSpeed also sets the per-frame step in HeroMoveToNode. The AIPath speed
        // and manual node steps therefore match.
        PathFind.maxSpeed = BattleConfig.Instance.MoveShowSpeed;
        if (!_isRegisterKeyFunc)
        {
            _isRegisterKeyFunc = true;
        }

        // Applies the move type stored in the record, so the hero comes back walking or moving the
        // way it was saved.
        RestHeroMoveState();
        SetActive(true);

        SetSeekerLayer(cacheLayer);
        await Reload();
        // Runs last because it reads the scene hero's task-chain records after Reload. When a
        // chain qualifies, it needs a GameWorld instance to fetch the chain configs.
        _FreshTaskChainRecord();
    }
    private bool _isRegisterKeyFunc;

    /// <summary>
    /// The dialog options are reset before the base teardown runs, so IsDialog reads false
    /// afterwards.
    /// </summary>
    public override Task UnInstall()
    {
        DialogOpts = new List<NpcEachDialogOption>();
        return base.UnInstall();
    }

    #endregion

    #region 数据监听任务链

    /// <summary>
    /// A chain whose status is None and which has at least one node record becomes Started. If its
    /// config is found and the config of the last recorded node is an endpoint, it becomes
    /// Completed instead. Chains with no node records, or already Started or Completed, are left
    /// alone. For example, a chain with records [A, B] where B is flagged IsEndpoint ends as
    /// Completed.
    /// </summary>
    private void _FreshTaskChainRecord()
    {
        // 主角数据里目前任务链状态重新赋值为进行中,前提是任务链内数据有节点记录
        // endpoint是进行到最后一个节点任务链就需要视为完成
        for (int i = 0; i < BattleHelper.SceneHeroData.Info.TaskChainRecords.Count; i++)
        {
            var taskChainRecord = BattleHelper.SceneHeroData.Info.TaskChainRecords[i];
            if (taskChainRecord.ChainStatus == MOD.ETaskChainStatus.None && taskChainRecord.NodeRecords != null && taskChainRecord.NodeRecords.Count > 0)
            {
                var taskChainConfigs = Singleton<GameWorld>.Instance.GameInstance.World.RecordSign.TaskChainConfigs;
                taskChainRecord.ChainStatus = ETaskChainStatus.Started;
                // 这里再判断schedule是不是段落最后一个节点
                var chainConfig = taskChainConfigs.Find(o => o.ChainKey == taskChainRecord.ChainKey);
                var lastRecord = taskChainRecord.NodeRecords.Last();
                if (chainConfig != null)
                {
                    var nodeConfig = chainConfig.Nodes.Find(o => o.NodeKey == lastRecord.NodeKey);
                    if (nodeConfig != null && nodeConfig.IsEndpoint)
                    {
                        // 是节点最后一个标记完成任务链
                        taskChainRecord.ChainStatus = ETaskChainStatus.Completed;
                    }
                }
            }
        }
    }
    #endregion
    #region KeyDown

    /// <summary>
    /// async void so that Update can start the interaction without waiting. Update's frame carries
    /// on while the walk and the option flow run across later frames.
    /// </summary>
    public async void OnKeyDownInteractive()
    {
        await EnterElmentOpt();
    }

    /// <summary>
    /// The steps are: pass the interaction gate, require the element's tip to be active, note the
    /// tutorial tip key, walk to the element, run its options, then clear CurrentTriggerElement so
    /// the next press needs a freshly chosen element.
    /// </summary>
    public async Task EnterElmentOpt()
    {
        if (!CheckCanActionInteractive())
        {
            return;
        }
        if (!CurrentTriggerElement.IsActionTipActive)
        {
            return;
        }
        // PlayerPrefs.GetInt returns 0 for an unset key. Until the pref holds 1, every interaction
        // passes "Enter Unit" to UIHelper.SaveActionTipKey.
        if (UnityEngine.PlayerPrefs.GetInt("COMMON_Enter Unit") != 1)
        {
            UIHelper.SaveActionTipKey(new List<string> { "Enter Unit" });
        }

        await OnNearTarget(CurrentTriggerElement);
        await ActionElementOption(CurrentTriggerElement);
        CurrentTriggerElement = null;
    }
    /// <summary>
    /// Requires a shown tip, accepted input and a current element. It also requires the
    /// option-operation panel to be closed and, where a personal-room panel instance exists, that
    /// panel to be closed.
    /// </summary>
    public bool CheckCanActionInteractive()
    {
        if (!IsShowActionTip)
        {
            return false;
        }
        if (!IsEnableControl)
        {
            return false;
        }
        if (CurrentTriggerElement == null)
        {
            return false;
        }
        if (PrefabSingleton<UIOptionOperationPanel>.Instance.IsOpen)
        {
            return false;
        }
        if (PrefabSingleton<UIPersonRoomPanel>.HasInstance && PrefabSingleton<UIPersonRoomPanel>.Instance.IsOpen)
        {
            // 个人房间
            return false;
        }
        return true;
    }

    /// <summary>
    /// When the unit offers no single option, the wait list is enabled if it has normal options and
    /// the explore title is recorded. Bound-NPC relation touch and base content then run for every
    /// unit that has them. Finally, a single option either runs at once or is shown alone, and
    /// otherwise the full tag and normal option panel opens.
    /// </summary>
    public async Task ActionElementOption(MOD_Entity_BaseUnit unit)
    {
        OperationViewData tagOpts = unit.GetTagOptions();
        OperationViewData norOption = unit.GetNormalOptions();

        var currentOneActionOpt = unit.GetOnlyOneOption();
        if (currentOneActionOpt == null)
        {
            if (norOption.Options != null && norOption.Options.Count > 0)
            {
                AvgPresenterHelper.EnterWaitList = true;
            }

            AvgPresenterHelper.AddTitlePlotSave(unit.GetExploreOptionKey());
        }

        if (unit.BindNpc != null)
        {
            await unit.BindNpc.ActionRelationTouch(unit);
        }

        if (unit.IsExitSee)
        {
            await BattleHelper.OnTriggerBaseContent(unit);
        }

        if (currentOneActionOpt != null)
        {
            // 为了攻击敌人时候检查描述
            if ((currentOneActionOpt.OptionDes != null && (!string.IsNullOrEmpty(currentOneActionOpt.OptionDes.CheckDes) || !string.IsNullOrEmpty(currentOneActionOpt.OptionDes.OtherDes))) || currentOneActionOpt.UseNormalLocOnLocked)
            {
                OperationViewData singleOpt = new OperationViewData();
                singleOpt.Options = new List<OperationViewData.OptionViewData>();
                singleOpt.Options.Add(currentOneActionOpt);
                await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(unit, singleOpt);
            }
            else
            {
                await Singleton<OptionOperationPresenter>.Instance.OnActionOption(currentOneActionOpt, unit);
            }
        }
        else
        {
            await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(unit, tagOpts, norOption);
        }
    }

    /// <summary>
    /// Opens the full option panel directly. It skips the single-option shortcut, the plot-save
    /// bookkeeping and the NPC and base-content triggers that ActionElementOption performs.
    /// </summary>
    public async Task ShowElementOption(MOD_Entity_BaseUnit unit)
    {
        OperationViewData tagOpts = unit.GetTagOptions();
        OperationViewData norOption = unit.GetNormalOptions();
        await Singleton<OptionOperationPresenter>.Instance.OpenOptionOperationPanel(unit, tagOpts, norOption);
    }

    #endregion
    #region Reload
    /// <summary>
    /// The model's role data reloads before the base reload runs.
    /// </summary>
    public override async Task Reload()
    {
        await Model.Role.Reload();
        await base.Reload();
    }
    #endregion
    #region Location
    /// <summary>
    /// If either the current room or the target room has lost its room entity, an error is logged
    /// and nothing changes. Otherwise base entry happens first, then the transition flag is set,
    /// performance status is cancelled, the hero is placed and recorded, first-entry buffs fire,
    /// and the active room is swapped. The flag clears only after LaterEnterRoom finishes.
    /// </summary>
    public override async Task EnterRoom(BattleRoom room, Vector3 pos, bool isShowLoad = false)
    {
        if (Room != null && Room.RoomEntity == null)
        {
            Debug.LogError($"{Room.Data.DataKey}房间资源丢失");
            return;
        }
        if (room.RoomEntity == null)
        {
            Debug.LogError($"{room.Data.DataKey}房间资源丢失");
            return;
        }
        await base.EnterRoom(room, pos, isShowLoad);
        IsEnteringRoom = true;
        // 取消表演态
        await CancelPerformanceStatus();

        // In a Rule module, a room that has a MeshRoom gets UIActiveInRuleModule set the first
        // time it is entered.
        if (BattleHelper.MapContent.CheckModuleType(EModuleType.Rule) && room.RoomEntity.MeshRoom != null && !room.UIActiveInRuleModule)
        {
            room.UIActiveInRuleModule = true;
        }
        await room.RoomEntity.PreEnterRoom(this, isShowLoad);
        EnterState(EMapRoleState.Idle, true);
        transform.SetParent(room.RoomEntity.DesignRoot.Common);
        transform.position = pos;
        // The record stores DesignRoot's transform as the parent, while the live transform is
        // parented under DesignRoot.Common.
        CurrentRecordData.Loaction.RoomKey = room.Data.DataKey;
        CurrentRecordData.Loaction.Parent = room.RoomEntity.DesignRoot.transform;
        CurrentRecordData.Loaction.Pos = pos;

        // 处理进入房间效果
        if (!string.IsNullOrEmpty(room.Data.DataKey))
        {
            // A World record named "EnterRoom_" plus the room key marks the first visit. For a
            // room key "Hall" the key is "EnterRoom_Hall". FirstEnterRoom buffs fire on the first
            // visit only, because the record is saved right after the buffs run.
            var enterRoomKey = $"EnterRoom_{room.Data.DataKey}";
            if (RecordHelper.LoadRecord(enterRoomKey, GamePlayEvent.Record.ERecordType.World) == null)
            {
                await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.FirstEnterRoom);
                var teammates = BattleHelper.GetHeroTeamRoleList();
                // The scene hero is removed from the teammate list because its buffs were already
                // triggered just above. Without this, it would receive FirstEnterRoom twice.
                if (teammates.Contains(BattleHelper.SceneHeroInfo))
                {
                    teammates.Remove(BattleHelper.SceneHeroInfo);
                }
                if(teammates.Count > 0)
                {
                    for (int i = 0; i < teammates.Count; i++)
                    {
                        await teammates[i].TriggerBuffs(EBuffTriggerType.FirstEnterRoom);
                    }
                }    
                RecordHelper.SaveRecord(enterRoomKey, GamePlayEvent.Record.ERecordType.World);
            }
        }

        // The previous room's leave event fires and the room closes only when it is a different
        // room. Re-entering the same room skips closing but still calls OpenRoom and
        // LaterEnterRoom.
        var cacheRoom = BattleHelper.WorldContent.CurrentActiveRoom;
        BattleHelper.WorldContent.CurrentActiveRoom = room;
        if (cacheRoom != null && cacheRoom != room)
        {
            cacheRoom.RoomEntity.TriggerLeaveRoomEvent();
            cacheRoom.CloseRoom();
        }
        await room.OpenRoom(null);
        await room.RoomEntity.LaterEnterRoom(this, isShowLoad);
        IsEnteringRoom = false;
    }

    /// <summary>
    /// Enters Idle before the base entry, then shows the hero at the given transform, faces the
    /// room entity and sets the facing to Right.
    /// </summary>
    public override async Task EnterBattleRoom(BattleRoom room, Transform pos)
    {
        EnterState(EMapRoleState.Idle, true);
        await base.EnterBattleRoom(room, pos);
        SetActive(true);
        GameHelper.RestTransform(transform, pos);
        LookAtTarget(room.RoomEntity.transform);
        FreshDir(ERoleDir.Right);
    }
    #endregion

    #region RecordUse
    /// <summary>
    /// In an explore room, the camera is pointed at the model's centre before the base restores the
    /// saved location.
    /// </summary>
    public override async Task UseLocationRecord(LocationRecordData data, bool isReload = false)
    {
        BattleRoom curRoom = BattleHelper.WorldContent.CurrentActiveRoom;

        if (curRoom != null && curRoom.RoomEntity.RoomType == ERoomType.ExploreRoom)
        {
            curRoom.RoomEntity.SetFollowCamera(Model.Trans_Center);
        }

        await base.UseLocationRecord(data, isReload);
    }
    #endregion

    #region StateRecord
    /// <summary>
    /// Returns early when the state is unchanged. HeroMove calls Idle on every zero-input frame, so
    /// without this the base would re-enter Idle repeatedly. Entering Move turns IsTriggerElement
    /// back on.
    /// </summary>
    public override async void EnterState(EMapRoleState state, bool isAnim = true)
    {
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
            case EMapRoleState.Move:
                IsTriggerElement = true;
                break;
        }
    }

    /// <summary>
    /// Stores the move type in the save record before applying it. RestHeroMoveState later
    /// reapplies the stored type on every non-zero input.
    /// </summary>
    public void SetHeroMoveStateData(ERoleMoveType type = ERoleMoveType.Walk)
    {
        CurrentRecordData.MoveType = type;
        base.SetMoveStateData(type);
    }

    public void RestHeroMoveState()
    {
        base.SetMoveStateData(CurrentRecordData.MoveType);
    }
    #endregion

    /// <summary>
    /// Candidate points are the unit's PosData and every InteractivePosData entry, each placed
    /// relative to the unit's transform. Entries with a zero Pos are skipped, and so is a converted
    /// PosData that comes out as Vector3.zero. With no candidates the method does nothing.
    /// Distances are measured in 2D from BattleHelper.MapHero.
    /// </summary>
    public async Task OnNearTarget(MOD_Entity_BaseUnit unit)
    {
        if (unit == null)
        {
            return;
        }
        List<Vector3> allPos = new List<Vector3>();
        Vector3 invorkPoint = Vector3.zero;
        if (unit.Data != null && unit.Data.PosData != null)
        {
            if(unit.Data.PosData.Pos != Vector3.zero)
            {
                invorkPoint = BattleHelper.GetDataPos(unit.Data.PosData, unit.transform);
            }
        }
        if (invorkPoint != Vector3.zero)
        {
            allPos.Add(invorkPoint);
        }
        if (unit.Data != null && unit.Data.InteractivePosDatas != null)
        {
            for (int i = 0; i < unit.Data.InteractivePosDatas.Count; i++)
            {
                var raceData = unit.Data.InteractivePosDatas[i];
                if (raceData != null && raceData.Pos != Vector3.zero)
                {
                    var interactivePos = BattleHelper.GetDataPos(raceData, unit.transform);
                    allPos.Add(interactivePos);
                }
            }
        }

        if (allPos.Count <= 0)
        {
            return;
        }
        Vector3 minDisPos = Vector3.zero;
        bool _isNotMove = false;
        float minDis = float.MaxValue;
        // Walking is needed if any candidate lies more than 0.15 away, and the target is the
        // closest candidate. With candidates at 0.1 and 2.0, the hero still auto-moves to the one
        // at 0.1. Only when every candidate is within 0.15 does it just turn to face the unit.
        for (int i = 0; i < allPos.Count; i++)
        {
            float curDis = Vector2.Distance(BattleHelper.MapHero.transform.position, allPos[i]);
            if (curDis > 0.15f)
            {
                _isNotMove = true;
            }
            if (minDis > curDis)
            {
                minDis = curDis;
                minDisPos = allPos[i];
            }
        }
        if (!_isNotMove)
        {
            LookAtTarget(unit.transform);
            return;
        }
        // The AutoMove state makes IsEnableControl false for the length of the walk, so keyboard
        // input cannot fight the path. The state returns to None after the tip is hidden.
        CurrentPlayerState = EPlayerState.AutoMove;
        var cacheElement = unit;
        await AutoMoveToPos(minDisPos, ETriggerAuthority.MoveTrigger);
        LookAtTarget(unit.transform);
        cacheElement.ShowActionTip(false);
        CurrentPlayerState = EPlayerState.None;
    }


    /// <summary>
    /// Polls the "Enter Unit" button of the keyboard manager's current player each frame.
    /// CheckCanActionInteractive inside EnterElmentOpt repeats the control check along with its
    /// other conditions.
    /// </summary>
    private void Update()
    {
        if (MonoSingleton<KeyboardEventManager>.HasInstance && MonoSingleton<KeyboardEventManager>.Instance.CurPlayer != null)
        {
            if (MonoSingleton<KeyboardEventManager>.Instance.CurPlayer.GetButtonDown("Enter Unit"))
            {
                if (IsEnableControl)
                {
                    OnKeyDownInteractive();
                }
            }
        }
    }

    /// <summary>
    /// After the base update, an active room with an entity gets the hero passed to
    /// ActionInteractive. Exceptions from either call are caught and written to Debug.LogError.
    /// </summary>
    public override void LateUpdate()
    {
        try
        {
            base.LateUpdate();
            if (Room != null && Room.RoomEntity != null && Room.IsActive)
            {
                Room.RoomEntity.ActionInteractive(this);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Latch that lets the non-refresh path of MoveTrigger enter Idle only once. It is cleared
    /// whenever auto-refresh is allowed again.
    /// </summary>
    private bool _isRest;
    /// <summary>
    /// With control, keyboard input moves the hero. Without it, only the current element's tip is
    /// hidden. When auto-refresh is allowed, FreshTriggerUnit runs first and CurrentNestElement
    /// then decides the tip. No element clears it, a different element replaces the old one, and
    /// the same element changes nothing.
    /// </summary>
    public void MoveTrigger()
    {
        if (IsEnableControl)
        {
            _ModelMove();
        }
        else
        {
            if (CurrentTriggerElement != null)
            {
                CurrentTriggerElement.ShowActionTip(false);
            }
        }

        if (IsAutoFreshNodeOption)
        {
            _isRest = false;
            FreshTriggerUnit();
            if (CurrentNestElement == null)
            {
                SetCurrentUnitActionTip(false);
            }
            else
            {
                // The old element is released before the new one is assigned, because hiding
                // clears CurrentTriggerElement. The new tip is shown only if the element has a
                // valid option, may show a tip, and its bound NPC allows it.
                if (CurrentNestElement != CurrentTriggerElement)
                {
                    SetCurrentUnitActionTip(false);
                    CurrentTriggerElement = CurrentNestElement;
                    if (CurrentTriggerElement.IsExitValidOption && CurrentTriggerElement.IsCanShowActionTip() && CurrentTriggerElement.BindNpcCanShowTip())
                    {
                        SetCurrentUnitActionTip(true);
                    }
                    else
                    {
                        SetCurrentUnitActionTip(false);
                    }
                }
            }
        }
        else
        {
            // Without auto-refresh, the energy bar is stopped with false and LateSetDir is set.
            // Idle is entered only on the first such call, until auto-refresh resets _isRest.
            LateSetDir = true;
            PrefabSingleton<UIMapPanel>.Instance.EnergyBarCtrl.StopMove(false);
            if (!_isRest)
            {
                _isRest = true;
                EnterState(EMapRoleState.Idle);
            }
        }
    }

    /// <summary>
    /// Showing needs a current element; with none, IsShowActionTip is just cleared. Hiding releases
    /// the element: its tip hides, its bound NPC turns back unless IsDialogNoLookHero holds,
    /// LeaveNode runs, the element is cleared and any option panel closes.
    /// CheckCanActionInteractive then fails until a new element is adopted.
    /// </summary>
    private void SetCurrentUnitActionTip(bool isActive)
    {
        if (isActive)
        {
            if (CurrentTriggerElement != null)
            {
                CurrentTriggerElement.ShowActionTip(true);
                IsShowActionTip = true;
            }
            else
            {
                IsShowActionTip = false;
            }
        }
        else
        {
            if (CurrentTriggerElement != null)
            {
                CurrentTriggerElement.ShowActionTip(false);
                var bindNpc = CurrentTriggerElement.BindNpc;
                if (bindNpc != null && !bindNpc.IsDialogNoLookHero())
                {
                    bindNpc.BackToDir();
                }
                CurrentTriggerElement?.LeaveNode();

                CurrentTriggerElement = null;
            }
            if(Singleton<OptionOperationPresenter>.HasInstance)
            {
                Singleton<OptionOperationPresenter>.Instance.CloseOptionPanel();
            }
            IsShowActionTip = false;
        }
    }

    /// <summary>
    /// Under control, frame time builds up in the record. When it reaches AcionInterval, one
    /// interval is subtracted and every room NPC refreshes its alert state. With an interval of
    /// 0.5, frames of 0.3 and 0.3 give one refresh and leave 0.1. At most one refresh happens per
    /// call. Room must be non-null here.
    /// </summary>
    public void CheckEnemeyAlert()
    {
        if (IsEnableControl)
        {
            CurrentRecordData.CacheActionTime += Time.deltaTime;
            if (CurrentRecordData.CacheActionTime >= BattleConfig.Instance.AcionInterval)
            {
                CurrentRecordData.CacheActionTime -= BattleConfig.Instance.AcionInterval;
                for (int i = 0; i < Room.Npcs.Count; i++)
                {
                    Room.Npcs[i].FreshAlertState();
                }
            }
        }
        else
        {
            // When control is blocked by a playing plot in the hall or the game world, alerted
            // NPCs are sent to Wait so they do not chase during the plot.
            GameWorldInstance.EPlotState curState = GameWorldInstance.EPlotState.None;
            if (!Singleton<GameWorld>.HasInstance)
            {
                curState = Singleton<HallWorld>.Instance.HallInstance.PlotState;
            }
            else
            {
                curState = Singleton<GameWorld>.Instance.GameInstance.PlotState;
            }
            if (curState == GameWorldInstance.EPlotState.Play)
            {
                for (int i = 0; i < Room.Npcs.Count; i++)
                {
                    if (Room.Npcs[i].CurrentState == EState.Alert)
                    {
                        Room.Npcs[i].EnterAIState(EState.Wait);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The XOR is guarded by HasFlag, so it always clears the Stealth bit and never sets it.
    /// HeroMove calls this on every non-zero input, so moving breaks Stealth while MobileStealth is
    /// left untouched.
    /// </summary>
    private void _ExitHeroHideState()
    {

        if (BattleHelper.SceneHeroData.HideState.HasFlag(ERoleHideState.Stealth))
        {
            var curState = BattleHelper.SceneHeroData.HideState;
            curState ^= ERoleHideState.Stealth;
            BattleHelper.SceneHeroData.HideState = curState;
            Model.PlayModelAnim("Idle");
        }
    }

    /// <summary>
    /// Clears both Stealth and MobileStealth when present and plays Idle once for each flag
    /// cleared.
    /// </summary>
    public void ExitHeroMobileStealthState()
    {

        if (BattleHelper.SceneHeroData.HideState.HasFlag(ERoleHideState.Stealth))
        {
            var curState = BattleHelper.SceneHeroData.HideState;
            curState ^= ERoleHideState.Stealth;
            BattleHelper.SceneHeroData.HideState = curState;
            Model.PlayModelAnim("Idle");
        }
        if (BattleHelper.SceneHeroData.HideState.HasFlag(ERoleHideState.MobileStealth))
        {
            var curState = BattleHelper.SceneHeroData.HideState;
            curState ^= ERoleHideState.MobileStealth;
            BattleHelper.SceneHeroData.HideState = curState;
            Model.PlayModelAnim("Idle");

        }

    }

    #region Shelter
    /// <summary>
    /// A renderer passes through three holders. While fading to 0.7 it sits in the enter
    /// dictionary. After that fade completes it moves into _sheleterRenders. While fading back to 1
    /// it sits in the exit dictionary, and it is dropped when that tween completes.
    /// </summary>
    List<SpriteRenderer> _sheleterRenders = new List<SpriteRenderer>();

    Dictionary<SpriteRenderer, Tween> _sheleterEnterDict = new Dictionary<SpriteRenderer, Tween>();
    Dictionary<SpriteRenderer, Tween> _sheleterExitDict = new Dictionary<SpriteRenderer, Tween>();
    /// <summary>
    /// Fade duration in seconds, used for both the fade to 0.7 and the fade back to full alpha.
    /// </summary>
    private float _showTime = 0.3f;
    /// <summary>
    /// Works only on the Base seeker layer. Every sprite under a "Shelter" collider within 0.1 of
    /// the hero starts fading to 0.7 unless it is already fading in or faded. Any fade-back tween
    /// on it is killed first. Sprites that are already faded and still overlapped are collected so
    /// that _UpdataShelterColor can restore the others.
    /// </summary>
    public void CheckShelterObj()
    {
        if (CurrentRecordData.SeekerLayer != ESeekerType.Base)
        {
            return;
        }

        var shelterMask = LayerMask.GetMask("Shelter");

        // Uses 2D physics on the "Shelter" layer. The battle range checks further down use 3D
        // OverlapSphere on "RoleTrigger".
        Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 0.1f, shelterMask);

        if (colliders.Length > 0)
        {
            // 玩家位置和遮挡物位置重合
            List<SpriteRenderer> showRenders = new List<SpriteRenderer>();
            for (int i = 0; i < colliders.Length; i++)
            {
                var otherCol = colliders[i];
                var hitSprites = _GetHitRenders(otherCol.transform);
                for (int j = 0; j < hitSprites.Count; j++)
                {
                    var tarRender = hitSprites[j];
                    if (!_sheleterEnterDict.ContainsKey(tarRender) && !_sheleterRenders.Contains(tarRender))
                    {
                        if (_sheleterExitDict.ContainsKey(tarRender))
                        {
                            var cacheTween = _sheleterExitDict[tarRender];
                            cacheTween?.Kill();
                            _sheleterExitDict.Remove(tarRender);
                        }

                        var showTween = tarRender.DOFade(0.7f, _showTime);
                        _sheleterEnterDict.Add(tarRender, showTween);
                        showTween.OnComplete(() => _ShowTweenDone(tarRender));
                    }
                    if (_sheleterRenders.Contains(tarRender))
                    {
                        showRenders.Add(tarRender);
                    }
                }
            }
            _UpdataShelterColor(showRenders);
        }
        else
        {
            // 玩家位置和遮挡物位置分开
            _RestShelterColor();
        }
    }

    /// <summary>
    /// GetComponentsInChildren also returns a SpriteRenderer on the hit transform itself, and by
    /// default it skips inactive children.
    /// </summary>
    private List<SpriteRenderer> _GetHitRenders(Transform hitTrs)
    {
        List<SpriteRenderer> renders = new List<SpriteRenderer>();

        var otherRender = hitTrs.transform.GetComponentsInChildren<SpriteRenderer>();
        renders.AddRange(otherRender);
        return renders;
    }

    /// <summary>
    /// Fires when a fade-in completes. It moves the renderer out of the enter dictionary into the
    /// faded list, so later checks treat it as shown rather than starting another fade.
    /// </summary>
    private void _ShowTweenDone(SpriteRenderer tarRender)
    {
        _sheleterEnterDict.Remove(tarRender);
        _sheleterRenders.Add(tarRender);
    }

    /// <summary>
    /// Walks backwards because it calls RemoveAt while looping. Each faded renderer not in
    /// showRenders fades back to 1 and is tracked in the exit dictionary until its tween completes.
    /// </summary>
    private void _UpdataShelterColor(List<SpriteRenderer> showRenders)
    {
        for (int i = _sheleterRenders.Count - 1; i >= 0; i--)
        {
            var objRender = _sheleterRenders[i];
            if (!showRenders.Contains(objRender))
            {
                var showTween = objRender.DOFade(1, _showTime);
                _sheleterExitDict.Add(objRender, showTween);
                _sheleterRenders.RemoveAt(i);
                showTween.OnComplete(() => _DeleteShowDict(objRender));
            }
        }
    }

    private void _DeleteShowDict(SpriteRenderer showRender)
    {
        _sheleterExitDict.Remove(showRender);
    }

    /// <summary>
    /// Used when the hero overlaps no shelter. Every faded renderer fades back to 1 and the faded
    /// list is emptied. Every fade-in still running is killed and replaced by a fade to 1.
    /// </summary>
    private void _RestShelterColor()
    {

        for (int i = 0; i < _sheleterRenders.Count; i++)
        {
            var objRender = _sheleterRenders[i];
            var showTween = objRender.DOFade(1, _showTime);
            _sheleterExitDict.Add(objRender, showTween);
            showTween.OnComplete(() => _DeleteShowDict(objRender));
        }
        _sheleterRenders.Clear();
        using (var iter = _sheleterEnterDict.GetEnumerator())
        {
            while (iter.MoveNext())
            {
                // DOTween's Kill without completing does not run OnComplete. _ShowTweenDone
                // therefore does not change _sheleterEnterDict while it is being enumerated, and
                // the dictionary is cleared after the loop.
                iter.Current.Value.Kill();
                var showRender = iter.Current.Key;
                // 完成后删除掉记录
                var kitween = showRender.DOFade(1, _showTime);
                kitween.OnComplete(() => _DeleteShowDict(showRender));
            }
        }

        _sheleterEnterDict.Clear();
    }
    #endregion

    /// <summary>
    /// Only moves with MoveTrigger authority count. Each call advances game time by one grid step
    /// in the hall or game instance and adds frame time to the record. Every CheckMoveInterval
    /// seconds of that time, nearby distance triggers run, and the remainder carries over. Being
    /// async void, the trigger pass is not awaited by the caller.
    /// </summary>
    public override async void FreshPos(Vector3 pos)
    {
        base.FreshPos(pos);
        if (TriggerAuthority == ETriggerAuthority.MoveTrigger)
        {
            CurrentRecordData.CacheCheckDisTime += Time.deltaTime;
            // 地图上移动时(自动巡逻时也算)+1游戏运转回合，60步+1时间回合
            if (!Singleton<GameWorld>.HasInstance)
            {
                Singleton<HallWorld>.Instance.HallInstance.AddGameTimeByGrid();
            }
            else
            {
                Singleton<GameWorld>.Instance.GameInstance.AddGameTimeByGrid();
            }

            if (CurrentRecordData.CacheCheckDisTime >= BattleConfig.Instance.CheckMoveInterval)
            {
                CurrentRecordData.CacheCheckDisTime -= BattleConfig.Instance.CheckMoveInterval;
                await TriggerNearbyNodes();
            }
        }
    }

    /// <summary>
    /// Needs Room, its Nodes and its Npcs. Nodes with event data and then NPCs with triggers are
    /// checked in order, skipping null or inactive ones. Each OnTriggerDistanceEvent is awaited
    /// before the next. An exception is logged with its stack trace and ends the rest of the pass.
    /// </summary>
    public async Task TriggerNearbyNodes()
    {
        if (Room == null || Room.Nodes == null || Room.Npcs == null)
        {
            return;
        }
        try
        {
            for (int i = 0; i < Room.Nodes.Count; i++)
            {
                var node = Room.Nodes[i];
                if (node == null)
                {
                    continue;
                }
                var data = node.GetNodeData();
                var eventData = data.EventData;
                if (eventData == null || !node.gameObject.activeInHierarchy)
                {
                    continue;
                }
                await MapEventHelper.OnTriggerDistanceEvent(eventData.Triggers, node);
            }
            for (int i = 0; i < Room.Npcs.Count; i++)
            {
                var node = Room.Npcs[i];
                if (node == null)
                {
                    continue;
                }
                MOD_Data_Npc data = node.GetNpcUnitData();
                if (!node.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (data != null && data.EventData != null && data.EventData.Triggers != null)
                {
                    await MapEventHelper.OnTriggerDistanceEvent(data.EventData.Triggers, node);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    #region Move
    /// <summary>
    /// 用键盘的交互方式
    /// </summary>
    private void _ModelMove()
    {
        // Without a keyboard manager the zero-input path runs on BattleHelper.MapHero, which
        // enters Idle. Otherwise the manager's RoleMoveKeyDir x and y are fed into this hero's
        // HeroMove.
        if (!MonoSingleton<KeyboardEventManager>.HasInstance || MonoSingleton<KeyboardEventManager>.Instance == null)
        {
            BattleHelper.MapHero.HeroMove(0, 0);
        }
        else
        {
            var move = MonoSingleton<KeyboardEventManager>.Instance.RoleMoveKeyDir;
            HeroMove(move.x, move.y);
        }
    }
    #endregion

    /// <summary>
    /// Draws the map touch range, the enemy battle range and the enemy attract range around the
    /// hero in blue, red and green.
    /// </summary>
    public void OnDrawGizmos()
    {
        GameHelper.OnDraw(transform, BattleConfig.Instance.MapTouchRange, Color.blue);
        GameHelper.OnDraw(transform, BattleConfig.Instance.EnemeyBattleRange, Color.red);
        GameHelper.OnDraw(transform, BattleConfig.Instance.EnemyAttractRange, Color.green);
    }

    #region 检查战斗触发
    /// <summary>
    /// Needs a GameWorld with no fight running, a room, a living hero and accepted input. The first
    /// trigger enemy becomes CurrentTriggerNode, and every triggered NPC is sent to Wait. It
    /// returns true as soon as a battle is started; the battle itself is not awaited.
    /// </summary>
    public bool CheckEnterBattle()
    {
        if (!Singleton<GameWorld>.HasInstance || Singleton<GameWorld>.Instance.FightContent != null)
        {
            return false;
        }
        if (Room == null)
        {
            return false;
        }
        if (BattleHelper.SceneHeroInfo.IsDeath)
        {
            return false;
        }
        if (!IsEnableControl)
        {
            return false;
        }
        var triggerNodes = _GetTriggerBattleEnemys();
        if (triggerNodes.Count <= 0)
        {
            return false;
        }
        BattleHelper.WorldContent.CurrentTriggerNode = triggerNodes[0];

        var enemeyRoles = triggerNodes.Where(o => o.Npc != null).Select(o => o.Npc.BattleRole).ToList();

        triggerNodes.ForEach(o =>
        {
            if (o.Npc != null)
            {
                o.Npc.EnterAIState(EState.Wait);
            }
            
        });
        {
            var teamRoles = BattleHelper.GetHeroTeamRoleList();
            // A lone enemy whose override fight has usable content runs that override fight. Any
            // other group, including a single enemy without such content, fights the whole hero
            // team.
            if(enemeyRoles.Count == 1 && CheckNpcCanBattle(enemeyRoles[0]))
            {
                EnterEncounterBattle(enemeyRoles[0]);
            }
            else
            {
                EnterEncounterBattle(teamRoles, enemeyRoles);
            }
        }
        return true;
    }

    /// <summary>
    /// Stops without a room config. The battle scene key comes from the room config for this hero.
    /// After the awaited battle, every enemy that died has its map model hidden.
    /// </summary>
    private async void EnterEncounterBattle(List<BattleRole> battleRoles, List<BattleNpcRole> rangeEnemeys)
    {
        if (Room == null || Room.RoomEntity == null || Room.RoomEntity.Config == null)
        {
            return;
        }
        await Singleton<GameWorld>.Instance.EnterBattle(Room.RoomEntity.Config.GetBattleSceneKey(this), battleRoles, rangeEnemeys, new BattleOverCheckData());
        // 范围战斗结束返回原来地图鬼鬼祟祟处理死亡敌人的地图元素
        for (int i = 0; i < rangeEnemeys.Count; i++)
        {
            if (rangeEnemeys[i].IsDeath && rangeEnemeys[i].Model != null && rangeEnemeys[i].Model.MapModel != null)
            {
                rangeEnemeys[i].Model.MapModel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns unless the enemy's map model, NPC, unit data and override fight are all present.
    /// After the override fight finishes, the map model is hidden if the enemy died.
    /// </summary>
    private async void EnterEncounterBattle(BattleNpcRole enemy)
    {
        if (enemy == null || enemy.Model == null ||
            enemy.Model.MapModel == null || enemy.Model.MapModel.Npc == null ||
            enemy.Model.MapModel.Npc.GetNpcUnitData() == null || enemy.Model.MapModel.Npc.GetNpcUnitData().OverrideFight == null)
        {
            return;
        }
        await enemy.Model.MapModel.Npc.GetNpcUnitData().OverrideFight.Enter(enemy.Model.MapModel, true);
        if (enemy.IsDeath)
        {
            enemy.Model.MapModel.SetActive(false);
        }
    }

    /// <summary>
    /// True only when the override fight has CustomBattleCotent set. Beyond that, custom waves need
    /// at least one CustomWaveMonsters entry, and other fights need at least one MonsterCfgIds or
    /// Target_EnemyKeys entry. For example, CustomEnemyWave off with empty MonsterCfgIds and one
    /// Target_EnemyKeys entry gives true.
    /// </summary>
    public bool CheckNpcCanBattle(BattleNpcRole npcRole)
    {
        if (npcRole.Model != null && npcRole.Model.MapModel != null &&
            npcRole.Model.MapModel.Npc != null &&
            npcRole.Model.MapModel.Npc.GetNpcUnitData() != null &&
            npcRole.Model.MapModel.Npc.GetNpcUnitData().OverrideFight != null )
        {
            var overFixOption = npcRole.Model.MapModel.Npc.GetNpcUnitData().OverrideFight;

            if(!overFixOption.CustomBattleCotent)
            {
                return false;
            }    
            if(overFixOption.CustomEnemyWave)
            {
                if(overFixOption.CustomWaveMonsters != null && overFixOption.CustomWaveMonsters.Count > 0)
                {
                    return true;
                }    
            }    
            else
            {
                if(overFixOption.MonsterCfgIds != null && overFixOption.MonsterCfgIds.Count > 0)
                {
                    return true;
                }
                if(overFixOption.Target_EnemyKeys != null && overFixOption.Target_EnemyKeys.Count > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Both lists are reused on every call, and _GetTriggerBattleEnemys returns _cacheBattleList
    /// itself. A caller must finish with the result before calling again, because the next call
    /// clears it.
    /// </summary>
    private List<MOD_Entity_BaseUnit> _cacheRoomEnemyList = new List<MOD_Entity_BaseUnit>();
    private List<MOD_Entity_BaseUnit> _cacheBattleList = new List<MOD_Entity_BaseUnit>();
    /// <summary>
    /// Candidates are the room's active, living enemy NPCs on the hero's seeker layer that are
    /// alerted, not escape-passed, detect the hero and can alert. At least one must have a linked
    /// RoleTrigger collider within EnemeyBattleRange. Every candidate within EnemyAttractRange then
    /// joins. With candidates at 1 and 3, a battle range of 1.5 and an attract range of 4, both
    /// join. With only the one at 3, none join.
    /// </summary>
    private List<MOD_Entity_BaseUnit> _GetTriggerBattleEnemys()
    {
        _cacheBattleList.Clear();
        _cacheRoomEnemyList = Room.Npcs
            .Where(o => o != null
            && o.gameObject.activeInHierarchy && o.BattleRole != null && !o.BattleRole.IsDeath && o.CurrentRecordData.SeekerLayer == CurrentRecordData.SeekerLayer
            && o.NpcType == ENpcType.Enemey && !o.EscapePassState && o.CurrentState == EState.Alert && o.CheckDetectionTarget(this)
            && o.CheckCanAlert()).
			Cast<MOD_Entity_BaseUnit>().
			ToList();
        if (_cacheRoomEnemyList.Count == 0)
        {
            return _cacheBattleList;
        }
        var range = LayerMask.GetMask(new string[] { "RoleTrigger" });

        var hitCols = Physics.OverlapSphere(transform.position, BattleConfig.Instance.EnemeyBattleRange, range);
        bool isHit = false;
        for (int i = 0; i < hitCols.Length; i++)
        {
            var cacheTrigger = hitCols[i].GetComponent<MOD_Extend_Link>();
            if (cacheTrigger != null)
            {
                if (cacheTrigger.LinkElement != null)
                {
                    var cacheEnemey = cacheTrigger.LinkElement.GetComponent<MOD_Entity_BaseUnit>();
                    if (_cacheRoomEnemyList.Contains(cacheEnemey))
                    {
                        isHit = true;
                    }
                }
            }
        }
        // 满足勾搭条件
        if (!isHit)
        {
            return _cacheBattleList;
        }
        var attractRange = LayerMask.GetMask(new string[] { "RoleTrigger" });

        var attractHitCols = Physics.OverlapSphere(transform.position, BattleConfig.Instance.EnemyAttractRange, attractRange);
        for (int i = 0; i < attractHitCols.Length; i++)
        {
            var cacheTrigger = attractHitCols[i].GetComponent<MOD_Extend_Link>();
            if (cacheTrigger != null)
            {
                if (cacheTrigger.LinkElement != null)
                {
                    var cacheEnemey = cacheTrigger.LinkElement.GetComponent<MOD_Entity_BaseUnit>();
                    if (_cacheRoomEnemyList.Contains(cacheEnemey))
                    {
                        _cacheBattleList.Add(cacheEnemey);
                    }
                }
            }
        }

        return _cacheBattleList;
    }
    #endregion
    #region Move
    /// <summary>
    /// Falls back to 0.125 when the room, its entity, its pathfinder or the grid graph is missing.
    /// Otherwise it uses the grid graph's node size, so probes step exactly one node.
    /// </summary>
    private void _SetMoveNodeSize()
    {
        var tarRoom = Room;
        if (tarRoom == null || tarRoom.RoomEntity == null || tarRoom.RoomEntity.PathFind == null || tarRoom.RoomEntity.PathFind.data.gridGraph == null)
        {
            NodeSize = 0.125f;
        }
        else
        {
            NodeSize = tarRoom.RoomEntity.PathFind.data.gridGraph.nodeSize;
        }
    }

    /// <summary>
    /// Zero input ends movement: Idle, AIPath back on and the energy bar stopped. Any other input
    /// steps the hero by hand with AIPath off. It first restores the move type, leaves Stealth,
    /// advances time and makes sure the active room and camera follow the hero.
    /// </summary>
    public void HeroMove(float xMove, float yMove)
    {


        if (xMove == 0 && yMove == 0)
        {
            EnterState(EMapRoleState.Idle, true);
            PathFind.enabled = true;
            LateSetDir = false;
            PrefabSingleton<UIMapPanel>.Instance.EnergyBarCtrl.StopMove(true);
        }
        else
        {
            // 选择性的角色移动方式
            RestHeroMoveState();
            _ExitHeroHideState();
            MonoSingleton<MOD_TimeManager>.Instance.TimeLapse();
            PrefabSingleton<UITeammateInfoPanel>.Instance.UpdateHourglassDisplay();
            PrefabSingleton<UIMapPanel>.Instance.EnergyBarCtrl.StartMove();
            LateSetDir = false;
            PathFind.enabled = false;
            CurrentPlayerState = EPlayerState.None;

            #region 切换房间后可操作的交互应与切换房间后的传送门为准
            // If the active room's entity is inactive, it is switched back on and every other room
            // in WorldContent is switched off.
            if (BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity != null &&
                !BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.gameObject.activeInHierarchy)
            {
                for (int j = 0; j < BattleHelper.WorldContent.Rooms.Count; j++)
                {
                    if (BattleHelper.WorldContent.CurrentActiveRoom == BattleHelper.WorldContent.Rooms[j])
                    {
                        BattleHelper.WorldContent.Rooms[j].SetActive(true);
                    }
                    else
                    {
                        BattleHelper.WorldContent.Rooms[j].SetActive(false);
                    }
                }
            }

            if (Room.RoomEntity.VirtualCam.Follow != BattleHelper.WorldContent.HeroModel.Model.Trans_Center)
            {
                Room.RoomEntity.SetFollowCamera(BattleHelper.WorldContent.HeroModel.Model.Trans_Center);
            }
            #endregion
            _SetMoveNodeSize();
            // Each non-zero axis is snapped to one node, so only the sign of the input matters.
            // With NodeSize 0.125, input (0.3, -1) becomes (0.125, -0.125), and input (0, 0.5)
            // becomes (0, 0.125).
            float xVal = xMove;
            float yVal = yMove;
            if (xMove != 0)
            {
                xVal = xMove > 0 ? NodeSize : -NodeSize;
            }
            if (yMove != 0)
            {
                yVal = yMove > 0 ? NodeSize : -NodeSize;
            }
            var nextDirNodePos = new Vector3(xVal, yVal, 0);
            var pathGraph = GetPathGraph();
            // The nearest node ignores walkability. If none exists, the hero does not move this
            // frame.
            var roleNearNode = pathGraph.GetNearest(transform.position, Pathfinding.NNConstraint.None);
            if (roleNearNode.node == null)
            {
                return;
            }
            Vector3 roleNodePos = (Vector3)roleNearNode.node.position;
            Vector3 destDirNodePos = (Vector3)roleNearNode.node.position + nextDirNodePos;
            // For single-axis input, CheckRoleMoveToNode is true when the hero sits off-centre
            // beside a blocked cell next to the destination. The hero is then pulled back toward
            // the centre of its own walkable node before going on.
            if (CheckRoleMoveToNode(roleNodePos, nextDirNodePos, destDirNodePos) &&
                roleNearNode.node.Walkable)
            {
                HeroMoveToNode(roleNodePos, xMove);
            }
            else
            {
                var isWalkables = false;
                var targetNode = FindCheckWalkNode(roleNodePos, nextDirNodePos, out isWalkables);
                // With no usable target, the hero stays put and plays the move animation if any of
                // the four neighbours is walkable. Otherwise the nearest walkable node anywhere is
                // sought to escape an unwalkable spot. If even that fails, the animation plays in
                // place.
                if (targetNode == null)
                {
                    if (CheckDirCanMove((Vector3)roleNearNode.node.position))
                    {
                        Model.PlayMove(CurrentMoveData);
                        return;
                    }
                    targetNode = FindNextMoveNode((Vector3)roleNearNode.node.position);
                    if (targetNode == null)
                    {
                        Model.PlayMove(CurrentMoveData);
                        return;
                    }
                }
                // A flagged node comes from a sidestep and the hero steps to its centre. An
                // unflagged node that matches the intended destination allows free movement along
                // the input direction. Any other node is approached by its centre.
                if (isWalkables)
                {
                    var targetPos = (Vector3)targetNode.position;
                    HeroMoveToNode(targetPos, xMove);
                }
                else
                {
                    var targetPos = (Vector3)targetNode.position;
                    if (Vector3.Distance(destDirNodePos, targetPos) < 0.01f)
                    {
                        var dir = new Vector3(xVal, yVal, 0);
                        // The frame time is capped at 1/30 s. At 60 fps with maxSpeed 4 the step
                        // is 0.0167 × 4 ≈ 0.067, and a 0.1 s stall still moves only 4 / 30 ≈
                        // 0.133.
                        float moveDistance = Mathf.Min(Time.deltaTime, 1f / 30f) * PathFind.maxSpeed;
                        var cacheNextPos = transform.position + (dir.normalized) * moveDistance;
                        BattleHelper.MapContent.MoveHeroToTargetPos(cacheNextPos, xMove);
                    }
                    else
                    {
                        HeroMoveToNode(targetPos, xMove);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 直接设置节点中心
    /// </summary>
    /// <param name="targetNodePos"></param>
    /// <param name="xMove"></param>
    private void HeroMoveToNode(Vector3 targetNodePos, float xMove)
    {
        // Each step is deltaTime × MoveShowSpeed toward the target. When the remaining distance is
        // no more than one step, the hero is placed exactly on the target, so it never overshoots.
        // With speed 3 and a deltaTime of 0.02, the step is 0.06, and a target 0.05 away is
        // reached in one call.
        Vector3 targetNextPos = transform.position + (targetNodePos - transform.position).normalized * Time.deltaTime * BattleConfig.Instance.MoveShowSpeed;
        if (Vector3.Distance(transform.position, targetNodePos) > Time.deltaTime * BattleConfig.Instance.MoveShowSpeed)
        {
            BattleHelper.MapContent.MoveHeroToTargetPos(targetNextPos, xMove);
        }
        else
        {
            BattleHelper.MapContent.MoveHeroToTargetPos(targetNodePos, xMove);
        }
    }

    /// <summary>
    /// pos为主角运动后的目标位置
    /// </summary>
    public void MoveByJockeyStick(Vector3 pos, float dir)
    {
        // A positive dir casts 1 to ERoleDir and a negative dir casts 0, while 0 keeps the current
        // facing. FreshPos then applies the base position update, and under MoveTrigger authority
        // it also counts game time and distance triggers.
        if (dir != 0)
            FreshDir((ERoleDir)(dir > 0 ? 1 : 0));
        FreshPos(pos);
    }
    /// <summary>
    /// Returns null with the flag cleared when the room has no ExploreRoom or both axis neighbours
    /// are blocked. A single walkable axis neighbour from CheckBevelCanMove comes back flagged.
    /// Otherwise a walkable destination returns unflagged, and a blocked one retries with one axis
    /// dropped.
    /// </summary>
    public Pathfinding.GraphNode FindCheckWalkNode(Vector3 rolePos, Vector3 delta, out bool isDirNode)
    {
        if (BattleHelper.MapHero.Room.RoomEntity.ExploreRoom == null)
        {
            isDirNode = false;
            return null;
        }
        var canMove = true;
        var bevelDirNode = CheckBevelCanMove(rolePos, delta, out canMove);
        if (!canMove)
        {
            isDirNode = false;
            return null;
        }
        if (bevelDirNode != null)
        {
            isDirNode = true;
            return bevelDirNode;
        }
        // Reached when both axis probes are walkable or the offset is zero. For single-axis input,
        // CheckBevelCanMove's second probe lands on the hero's own node. So a blocked destination
        // with a walkable own node has already returned that own node flagged, and the hero
        // settles at its node centre.
        var cachePos = rolePos + delta;
        var targetNode = GetPathGraph().GetNearest(cachePos, Pathfinding.NNConstraint.None).node;
        if (targetNode == null)
        {
            isDirNode = false;
            return null;
        }
        if (!targetNode.Walkable)
        {
            if (delta.x != 0)
            {
                cachePos = rolePos + new Vector3(0, delta.y, 0);
                targetNode = GetPathGraph().GetNearest(cachePos, Pathfinding.NNConstraint.None).node;

                if (targetNode.Walkable)
                {
                    isDirNode = true;
                    return targetNode;
                }
            }
            if (delta.y != 0)
            {
                cachePos = rolePos + new Vector3(delta.x, 0, 0);
                targetNode = GetPathGraph().GetNearest(cachePos, Pathfinding.NNConstraint.None).node;
                if (targetNode.Walkable)
                {
                    isDirNode = true;
                    return targetNode;
                }
            }
            isDirNode = false;
            return null;
        }
        isDirNode = false;
        return targetNode;
    }

    /// <summary>
    /// Probes the horizontal-only and vertical-only neighbours. Both walkable means no sidestep is
    /// needed, so it returns null with canMove true. Exactly one walkable returns that node.
    /// Neither walkable sets canMove false. A zero offset returns null with canMove true.
    /// </summary>
    public Pathfinding.GraphNode CheckBevelCanMove(Vector3 rolePos, Vector3 delta, out bool canMove)
    {
        if (delta.x == 0 && delta.y == 0)
        {
            canMove = true;
            return null;
        }
        var hDirPos = rolePos + new Vector3(delta.x, 0, 0);
        var vDirPos = rolePos + new Vector3(0, delta.y, 0);
        var hDirNode = GetPathGraph().GetNearest(hDirPos, Pathfinding.NNConstraint.None).node;
        var vDirNode = GetPathGraph().GetNearest(vDirPos, Pathfinding.NNConstraint.None).node;
        if (hDirNode.Walkable && vDirNode.Walkable)
        {
            canMove = true;
            return null;
        }
        if (hDirNode.Walkable)
        {
            canMove = true;
            return hDirNode;
        }
        else if (vDirNode.Walkable)
        {
            canMove = true;
            return vDirNode;
        }
        else
        {
            canMove = false;
            return null;
        }
    }

    /// <summary>
    /// Diagonal input always returns false. roleMoveDir is the hero's offset from its node centre,
    /// and the side it points to decides which neighbour of the destination is probed. With
    /// NodeSize 0.125, a hero 0.03 below centre moving horizontally probes the cell below the
    /// destination. That probe point is 0.095 away, within 0.125 × 0.999, so a blocked cell there
    /// gives true.
    /// </summary>
    public bool CheckRoleMoveToNode(Vector3 roleNodePos, Vector3 delta, Vector3 dirNodePos)
    {
        if (delta.x != 0 && delta.y != 0)
        {
            return false;
        }

        // 判断角色的朝向方向是否被可行走区域限制住
        // 移动方向
        // 面向方向

        // 角色的每次移动的朝向都是一个桶
        var roleMoveDir = (transform.position - roleNodePos).normalized;

        if (delta.x != 0)
        {
            // 判断x轴，上下是否可行走区域
            float dis = 0;
            if (Vector3.Angle(Vector3.up, roleMoveDir) > 90)
            {
                // 在下半区移动
                Vector3 dirNodeVPos = dirNodePos + new Vector3(0, -NodeSize, 0);
                // 右下半点是否可避障
                var bellowNode = GetPathGraph().GetNearest(dirNodeVPos, Pathfinding.NNConstraint.None).node;
                dis = Mathf.Abs(transform.position.y - dirNodeVPos.y);
                if (!bellowNode.Walkable && dis <= NodeSize * 0.999f)
                {
                    // 不避障不可避障
                    return true;
                }
            }
            else
            {
                Vector3 dirNodeVPos = dirNodePos + new Vector3(0, NodeSize, 0);
                var topNode = GetPathGraph().GetNearest(dirNodeVPos, Pathfinding.NNConstraint.None).node;
                dis = Mathf.Abs(transform.position.y - dirNodeVPos.y);
                if (!topNode.Walkable && dis <= NodeSize * 0.999f)
                {
                    return true;
                }
            }
        }
        else
        {
            float dis = 0;
            if (Vector3.Angle(Vector3.right, roleMoveDir) > 90)
            {
                // 判断x轴，左右是否可行走区域
                var leftDirNodePos = dirNodePos + new Vector3(-NodeSize, 0, 0);
                var leftNode = GetPathGraph().GetNearest(leftDirNodePos, Pathfinding.NNConstraint.None).node;
                dis = Mathf.Abs(transform.position.x - leftDirNodePos.x);
                if (!leftNode.Walkable && dis <= NodeSize * 0.999f)
                {
                    return true;
                }
            }
            else
            {
                var rightDirNodePos = dirNodePos + new Vector3(NodeSize, 0, 0);
                var rightNode = GetPathGraph().GetNearest(rightDirNodePos, Pathfinding.NNConstraint.None).node;
                dis = Mathf.Abs(transform.position.x - rightDirNodePos.x);
                if (!rightNode.Walkable && dis <= NodeSize * 0.999f)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True if any of the four axis neighbours of the node position is walkable.
    /// </summary>
    public bool CheckDirCanMove(Vector3 playNodePos)
    {
        var cacheCanMoveNode = CheckAllDirCanMove(playNodePos);
        if (cacheCanMoveNode != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The walkable constraint makes GetNearestForce look for the nearest walkable node. If none is
    /// found, an error is logged and the result is still returned, and HeroMove treats null as
    /// staying in place.
    /// </summary>
    public Pathfinding.GraphNode FindNextMoveNode(Vector3 playNodePos)
    {
        Pathfinding.NNConstraint nn = Pathfinding.NNConstraint.None;
        nn.constrainWalkability = true;
        nn.walkable = true;
        Pathfinding.GraphNode targetNode = GetPathGraph().GetNearestForce(playNodePos, nn).node;
        if (targetNode == null || !targetNode.Walkable)
        {
            Debug.LogError("无法找到可运动的节点");
        }
        return targetNode;
    }

    /// <summary>
    /// Neighbours are tried in the order from _GreatAllDir, and the first walkable one wins.
    /// </summary>
    public Pathfinding.GraphNode CheckAllDirCanMove(Vector3 playNodePos)
    {
        List<Vector3> snapThreeDirs = _GreatAllDir();

        for (int i = 0; i < snapThreeDirs.Count; i++)
        {
            // 查看相邻节点是否可运动
            var otherNodePos = snapThreeDirs[i];
            var dirNode = CheckNextNodeCanMove(otherNodePos, playNodePos);
            if (dirNode != null)
            {
                return dirNode;
            }
        }
        return null;
    }

    /// <summary>
    /// Skips the centre and the four diagonals, so it yields only (-1,0), (0,-1), (0,1) and (1,0),
    /// in that order.
    /// </summary>
    private List<Vector3> _GreatAllDir()
    {
        List<Vector3> snapThreeDirs = new List<Vector3>();
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                if (j == 0 && i == 0)
                {
                    continue;
                }
                if (Mathf.Abs(j) == 1 && Mathf.Abs(i) == 1)
                {
                    continue;
                }
                var nextMove = new Vector3(i, j);
                snapThreeDirs.Add(nextMove);

            }
        }
        return snapThreeDirs;
    }

    /// <summary>
    /// Each non-zero axis becomes ±NodeSize. The lookup goes through the map hero's ExploreRoom
    /// PathFind rather than GetPathGraph, and a missing or unwalkable node returns null.
    /// </summary>
    public Pathfinding.GraphNode CheckNextNodeCanMove(Vector3 dir, Vector3 playNodePos)
    {
        float xVal = 0;
        float yVal = 0;
        if (dir.x != 0)
        {
            xVal = dir.x > 0 ? NodeSize : -NodeSize;
        }
        if (dir.y != 0)
        {
            yVal = dir.y > 0 ? NodeSize : -NodeSize;
        }
        var nextDirNodePos = new Vector3(xVal, yVal, 0);
        Vector3 destDirNodePos = playNodePos + nextDirNodePos;
        var dirNode = BattleHelper.MapHero.Room.RoomEntity.ExploreRoom.PathFind.GetNearest(destDirNodePos).node;
        if (dirNode == null || !dirNode.Walkable)
        {
            // 不可运动测检测下一个方向
            return null;
        }
        return dirNode;
    }

    /// <summary>
    /// Each explore initiative skill is offered at most once. It is bound to the first team role,
    /// in team-list order, that passes its display checks. With roles [A, B] both passing skill S,
    /// the option runs S for A.
    /// </summary>
    public OperationViewData GetInitiativeOption()
    {
        var cacheRole = GetRoleData().Role;
        var allHeroRole = BattleHelper.GetHeroTeamRoleList();
        OperationViewData view = new OperationViewData();
        List<ExploreInitiativeSkillData> existSkills = new List<ExploreInitiativeSkillData>();

        for (int i = 0; i < Singleton<ResManager>.Instance.ExploreInitiativeSkillFactory.ExploreInitiativeSkills.Count; i++)
        {
            var exSkillData = Singleton<ResManager>.Instance.ExploreInitiativeSkillFactory.ExploreInitiativeSkills[i];
            for (int j = 0; j < allHeroRole.Count; j++)
            {
                if (BattleHelper.TriggerChecks(exSkillData.DisplayChecks, allHeroRole[j]) &&
                    !existSkills.Contains(exSkillData))
                {
                    existSkills.Add(exSkillData);
                    AddViewData(exSkillData, view, allHeroRole[j]);
                }
            }
        }
        return view;
    }

    /// <summary>
    /// The option's callback captures tarRole, so choosing the option later runs the skill for that
    /// role, whichever character is selected at that time.
    /// </summary>
    private void AddViewData(ExploreInitiativeSkillData exSkillData, OperationViewData tarView, BattleRole tarRole)
    {
        var optionData = new OperationViewData.OptionViewData(new OptionSkillData(exSkillData));
        optionData.Callback += async () =>
        {
            await exSkillData.Run(tarRole);
        };
        tarView.Options.Add(optionData);
    }
    #endregion

}
