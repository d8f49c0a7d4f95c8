/*
 * Serves as a facade over the shared world state reached through BattleHelper. It handles showing
 * and hiding the map, looks up rooms, doors, patrol ways and NPCs across WorldContent.Rooms (and
 * the fight room while a battle runs), and moves the hero. It also drives the rule-module
 * action-point loop, which advances rounds, fires unit, timeline and cost triggers, and keeps
 * per-key cost counts in BattleHelper.Record. The unit trigger loops await each unit in turn and
 * recheck WorldContent after every await, because it can become null while they run. GetAllNpc
 * fills and returns one reused list, _cacheNpcs.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Game;
using MOD;
using UnityEngine;

public class MapContent
{
    /// <summary>
    /// Shows the map root. If no room reports itself active, it activates the hero's room so the
    /// map does not open with every room hidden.
    /// </summary>
    public void EnterMap()
    {
        BattleHelper.WorldContent.MapRoot.gameObject.SetActive(true);
        // Find returns null only when no room has IsActive set, so the hero's room is switched on
        // only in that case.
        if (BattleHelper.WorldContent.Rooms.Find(o =>
            {
                return o.IsActive;
            }) == null)
        {
            if (BattleHelper.MapHero.Room != null)
            {
                BattleHelper.MapHero.Room.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Closes the event panel and puts the hero into Idle before the map root is hidden, so the
    /// hero is already idle when hidden.
    /// </summary>
    public void LeaveMap()
    {
        PrefabSingleton<UIMapEventPanel>.Instance.Close();
        BattleHelper.WorldContent.HeroModel.EnterState(EMapRoleState.Idle, true);
        BattleHelper.WorldContent.MapRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// While a battle is running and not being exited, the fight room is checked first. Otherwise,
    /// or when its key differs, the world rooms are searched. Returns null when WorldContent is
    /// null or no room's DataKey matches.
    /// </summary>
    public BattleRoom GetRoom(string targetRoomKey)
    {
        // 战斗场景中
        if (BattleHelper.IsInBattle && GameWorld.HasInstance
                && GameWorld.Instance.IsExitBattle == false)
        {
            // A key mismatch here does not return. Control falls through to the world-room search
            // below.
            if (BattleHelper.FightContent.Room.Data.DataKey == targetRoomKey)
            {
                return BattleHelper.FightContent.Room;
            }
        }

        if (BattleHelper.WorldContent != null)
        {
            // Find returns the first matching room in list order, or null when none matches. Rooms
            // whose Data is null never match.
            return BattleHelper.WorldContent.Rooms.Find(o =>
                {
					if (o.Data!=null)
					{
							return o.Data.DataKey == targetRoomKey;
					}
					return false;
                });
        }

        return null;
    }

    /// <summary>
    /// 查找门（在当前大场景中查找）
    /// </summary>
    /// <param name="doorKey"></param>
    /// <returns></returns>
    public MOD_Entity_Door GetDoor(string doorKey)
    {
        // Scans rooms in list order and returns the first door whose SelfKey equals doorKey. Null
        // room entries are skipped, and null is returned when nothing matches.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            if (BattleHelper.WorldContent.Rooms[i] != null)
            {
                MOD_Entity_Door door = BattleHelper.WorldContent.Rooms[i]
                    .Doors.Find(o => o.GetDoorData().SelfKey == doorKey);
                if (door != null)
                {
                    return door;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Looks up both rooms by DataKey, then returns the first door of the current room whose
    /// TargetKey equals the SelfKey of any door in the target room. For example, a door with
    /// TargetKey "B1" is returned when the target room holds a door with SelfKey "B1". Returns null
    /// when either room is missing or no door links them.
    /// </summary>
    public MOD_Entity_Door GetDoor(string currentRoomKey, string targetRoomKey)
    {
        BattleRoom currentRoom = BattleHelper.WorldContent.Rooms.Find(o =>
        {
            // Rooms without Data are skipped, as in the key overload of GetRoom.
            return o.Data != null && o.Data.DataKey == currentRoomKey;
        });
        if (currentRoom == null)
        {
            return null;
        }

        BattleRoom targetRoom = BattleHelper.WorldContent.Rooms.Find(o =>
        {
            return o.Data != null && o.Data.DataKey == targetRoomKey;
        });
        if (targetRoom == null)
        {
            return null;
        }

        // For each door of the current room, every door of the target room is checked, so the cost
        // grows with the product of the two door counts.
        return currentRoom.Doors.Find(o =>
        {
            return targetRoom.Doors.Find(r =>
            {
                return r.GetDoorData().SelfKey == o.GetDoorData().TargetKey;
            }) != null;
        });
    }

    /// <summary>
    /// 查找巡逻路径（在当前大场景中查找）
    /// </summary>
    /// <param name="wayKey"></param>
    /// <returns></returns>
    public MOD_Extend_Way GetPatrolWay(string wayKey)
    {
        // Returns the first way whose Key equals wayKey, scanning rooms in list order and each
        // room's Ways in order. Returns null when none match.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            MOD_Extend_Way mODExtendWay = BattleHelper.WorldContent.Rooms[i]
                .Ways.Find(o => o.Key == wayKey);
            if (mODExtendWay != null)
            {
                return mODExtendWay;
            }
        }

        return null;
    }

    /// <summary>
    /// 刷新所有绑定的模型
    /// </summary>
    public void RefreshBindNpcModel()
    {
        // Copies each NPC entity's Model onto its BattleRole, only for the currently active room.
        // Does nothing when no room is active.
        if (BattleHelper.WorldContent.CurrentActiveRoom != null)
        {
            for (int i = 0; i < BattleHelper.WorldContent.CurrentActiveRoom.Npcs.Count; i++)
            {
                BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i].BattleRole
                    .Model = BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i]
                    .Model;
            }
        }
    }

    /// <summary>
    /// 给地图角色绑定的模型
    /// </summary>
    /// <param name="role"></param>
    /// <returns></returns>
    public MOD_Entity_Npc FindNpcModel(BattleNpcRole role)
    {
        // Reverse lookup from a battle role to its map NPC, matched by reference equality on
        // BattleRole and limited to the active room. Returns null when there is no match or no
        // active room.
        if (BattleHelper.WorldContent.CurrentActiveRoom != null)
        {
            for (int i = 0; i < BattleHelper.WorldContent.CurrentActiveRoom.Npcs.Count; i++)
            {
                if (BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i].BattleRole == role)
                {
                    return BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i];
                }
            }
        }

        return null;
    }
    /// <summary>
    /// 回到房间，播放当前房间音乐
    /// </summary>
    public void BackRoomBgm()
    {
        // Plays the background music only when the current room exists, is active and has an audio
        // config. Otherwise it does nothing.
        if (BattleHelper.WorldContent != null &&
            BattleHelper.WorldContent.CurrentActiveRoom != null &&
            BattleHelper.WorldContent.CurrentActiveRoom.IsActive &&
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Auido != null)
        {
            BattleHelper.WorldContent.CurrentActiveRoom.RoomEntity.Config.Auido.PlayBgm();
        }
    }

    /// <summary>
    /// The given authority holds only while the awaited auto-move runs. Afterwards it is always set
    /// to MoveTrigger, whatever value it had before the call.
    /// </summary>
    public async Task MoveHeroToTargetPos(Vector3 pos, ETriggerAuthority authority)
    {
        BattleHelper.WorldContent.HeroModel.TriggerAuthority = authority;
        await BattleHelper.WorldContent.HeroModel.AutoMoveToPos(pos, ETriggerAuthority.OnlyMove, -1f);
        BattleHelper.WorldContent.HeroModel.TriggerAuthority = ETriggerAuthority.MoveTrigger;
    }

    /// <summary>
    /// Puts the hero into the Move state before applying the stick position and direction.
    /// </summary>
    public void MoveHeroToTargetPos(Vector3 pos, float dir)
    {
        BattleHelper.WorldContent.HeroModel.EnterState(EMapRoleState.Move, true);
        BattleHelper.WorldContent.HeroModel.MoveByJockeyStick(pos, dir);
    }

    /// <summary>
    /// Picks the running game instance when GameWorld exists and the hall instance otherwise, then
    /// advances time by three TimeGridUnit steps. For example, a unit of 10 adds 30.
    /// </summary>
    public async Task TimeLapse()
    {
        GameWorldInstance instance = new GameWorldInstance();
        if (!GameWorld.HasInstance)
        {
            instance = HallWorld.Instance.HallInstance;
        }
        else
        {
            instance = GameWorld.Instance.GameInstance;
        }

        await instance.AddGameTime(BattleConfig.Instance.TimeGridUnit * 3f);
    }

    /// <summary>
    /// 获得所有NPC
    /// </summary>
    /// <param name="isAllBranch">是否全部分支</param>
    /// <returns></returns>
    public List<MOD_Entity_Npc> GetAllNpc(bool isAllBranch = false)
    {
        // The same list object is cleared and returned on every call. A result a caller keeps is
        // wiped and refilled by the next call, so it must be copied if it needs to survive.
        _cacheNpcs.Clear();
        List<MOD_Entity_Npc> list = _cacheNpcs;
        // While in battle, the fight room's NPCs come first, then those of every world room.
        // isAllBranch chooses AllBranchNpcs over Npcs for both sources.
        if (BattleHelper.IsInBattle)
        {
			if (BattleHelper.FightContent.Room != null)
			{
                if (isAllBranch)
                {
                    list.AddRange(BattleHelper.FightContent.Room.AllBranchNpcs);
                }
                else
                {
                    list.AddRange(BattleHelper.FightContent.Room.Npcs);
                }
            }
        }

        if (BattleHelper.WorldContent != null && BattleHelper.WorldContent.Rooms != null)
        {
            for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
            {
                if (isAllBranch)
                {
                    list.AddRange(BattleHelper.WorldContent.Rooms[i].AllBranchNpcs);
                }
                else
                {
                    list.AddRange(BattleHelper.WorldContent.Rooms[i].Npcs);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// Unlike GetAllNpc, this builds a fresh list on each call. While in battle, the fight room's
    /// nodes come first, then the nodes of each world room in order.
    /// </summary>
    public List<MOD_Entity_Node> GetAllNode()
    {
        List<MOD_Entity_Node> list = new List<MOD_Entity_Node>();
        if (BattleHelper.IsInBattle)
        {
            list.AddRange(BattleHelper.FightContent.Room.Nodes);
        }

        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            list.AddRange(BattleHelper.WorldContent.Rooms[i].Nodes);
        }

        return list;
    }

    /// <summary>
    /// Nodes come before NPCs, and NPCs use the default non-branch set. The cached NPC list is
    /// copied into a new list, so the result is not affected by later GetAllNpc calls.
    /// </summary>
    public List<MOD_Entity_BaseUnit> GetAllUnit()
    {
        List<MOD_Entity_BaseUnit> list = new List<MOD_Entity_BaseUnit>();
        list.AddRange(GetAllNode());
        list.AddRange(GetAllNpc());
        return list;
    }

    /// <summary>
    /// 当前地图是否存在更高优先级的Npc，用于此Npc是否应该在场景销毁（更高优先级的Npc已经交互过了）
    /// </summary>
    public bool CheckExitMorePriorityNpc(MOD_Data_Npc checkData)
    {
        // Returns true when any room holds NPC data with the same RecordKey and a strictly smaller
        // priority id. For example, checkData with priority 3 matches an entry with priority 1. An
        // entry with equal priority, including checkData itself, never matches.
        if (BattleHelper.WorldContent != null && BattleHelper.WorldContent.Rooms != null)
        {
            for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
            {
                if (BattleHelper.WorldContent.Rooms[i].AllNpcDatas.Find(o =>
                        {
                            return o != null && o.RecordKey == checkData.RecordKey
                                    && o.GetPriorityId() < checkData.GetPriorityId();
                        })
                    != null)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 当前场景是否存在发动警报的角色
    /// </summary>
    /// <returns></returns>
    public bool IsExitAlertRole()
    {
        // Only NPCs of the active room count, and only those that are active in the hierarchy and
        // currently in the Alert state. Returns false when there is no active room.
        if (BattleHelper.WorldContent != null && BattleHelper.WorldContent.CurrentActiveRoom != null)
        {
            for (int i = 0; i < BattleHelper.WorldContent.CurrentActiveRoom.Npcs.Count; i++)
            {
                if (BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i].gameObject.activeInHierarchy
                        && BattleHelper.WorldContent.CurrentActiveRoom.Npcs[i].CurrentState ==
                        MOD_Entity_Role.EState.Alert)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reused buffer behind GetAllNpc. Its contents hold only until that method is called again.
    /// </summary>
    private List<MOD_Entity_Npc> _cacheNpcs = new List<MOD_Entity_Npc>();

    #region 收集线索系统

    /// <summary>
    /// 记录数据发生变化
    /// </summary>
    public async Task OnRecordChange()
    {
        // For each room in order, it first awaits the branch switch check, then fires PlotChange
        // on every unit of that room's AllUnits one at a time. After the rooms, outside
        // Exploration mode, it refreshes the AVG panel when the presenter is running and the panel
        // exists.
        if (BattleHelper.WorldContent != null)
        {
            for (int i = 0; BattleHelper.WorldContent != null && i < BattleHelper.WorldContent.Rooms.Count; i++)
            {
                await BattleHelper.WorldContent.Rooms[i].CheckBranchSwitch();

                List<MOD_Entity_BaseUnit> units = BattleHelper.WorldContent.Rooms[i].AllUnits;
                for (int j = 0; j < units.Count; j++)
                {
                    await BattleHelper.OnTrigger(units[j], GamePlayEvent.TriggerEvent.ETriggerType.PlotChange);
                    // A trigger may leave the map and null WorldContent. In that case the inner
                    // loop stops, and the outer loop stops with it.
                    if (BattleHelper.WorldContent == null)
                    {
                        break;
                    }
                }
            }
        }

        // This check runs even when WorldContent was null or became null during the loop.
        if (!CheckModuleType(EModuleType.Exploration))
        {
            if (MonoSingleton<AvgPresenter>.Instance.IsRun && PrefabSingleton<UIAvgPanel>.HasInstance)
            {
                await PrefabSingleton<UIAvgPanel>.Instance.FreshPanelShow();
            }
        }
    }

    /// <summary>
    /// 活跃点变更
    /// </summary>
    /// <param name="changeValue"></param>
    /// <returns></returns>
    public async Task OnStagePointChange(int changeValue)
    {
        // Same pattern as OnRecordChange, without the branch switch: each unit receives
        // changeValue in turn. The inner break plus the outer loop's null test end the whole walk
        // once WorldContent is gone.
        if (BattleHelper.WorldContent != null)
        {
            for (int i = 0; BattleHelper.WorldContent != null && i < BattleHelper.WorldContent.Rooms.Count; i++)
            {
                List<MOD_Entity_BaseUnit> units = BattleHelper.WorldContent.Rooms[i].AllUnits;
                for (int j = 0; j < units.Count; j++)
                {
                    await BattleHelper.OnTriggerStagePoint(units[j], changeValue);
                    if (BattleHelper.WorldContent == null)
                    {
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 当前是否是对应的玩法模式
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public bool CheckModuleType(EModuleType type)
    {
        // Returns false when there is no current module or no config, so callers can test without
        // null checks of their own.
        StoryModuleData module = BattleHelper.CurModule;
        if (module != null && module.Config != null && module.Config.Type == type)
        {
            return true;
        }

        return false;
    }

    #endregion

    /// <summary>
    /// 推理模式，行动点消耗
    /// </summary>
    /// <param name="totalCost"></param>
    public async Task TriggerActionPointCostInRuleModule(int totalCost, string key = "")
    {
        // Acts only while exploring in the Rule module and only for a positive cost. Each cost
        // point runs one full step. For example, 10 points with a cost of 3 ends at 7 and raises
        // ActionPowerChange with (10, 7). If the hero dies after two steps, only two points are
        // spent.
        if (BattleHelper.IsInModuleExplore && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            if (totalCost > 0)
            {
                // The value before spending, compared after the loop to decide whether the change
                // event is raised.
                int upCostValue = BattleHelper.Record.CurActionPoint;

                for (int i = 0; i < totalCost; i++)
                {
                    //推理玩法回合+1
                    await MonoSingleton<MOD_TimeManager>.Instance.TimeChangeInRuleModule();
                    // Rounds, remaining points and the accumulated cost move together, once per
                    // step, before any trigger below sees the new values.
                    BattleHelper.Record.RuleModuleRounds++;
                    //行动点--
                    BattleHelper.Record.CurActionPoint--;
                    //累计移动次数++
                    BattleHelper.Record.AccumulateActionCost++;

                    MonoSingleton<AvgPresenter>.Instance.UpdateRuleModuleInfoDisplay();

                    await OnRuleModuleActionPointChange();

                    for (int j = 0; j < BattleHelper.Record.ActionCostTriggerDatas.Count; j++)
                    {
                        await BattleHelper.Record.ActionCostTriggerDatas[j].AddActionCostAndCheckTriggerEffect();
                    }

                    if (BattleHelper.RuleModuleTimelineTriggers.Count > 0)
                    {
                        for (int j = 0; j < BattleHelper.RuleModuleTimelineTriggers.Count; j++)
                        {
                            ActionCostBaseTriggerData timeLine = BattleHelper.RuleModuleTimelineTriggers[j];
                            // A timeline fires when it has not fired yet, its condition holds for
                            // the hero, and its TriggerActionCost equals the points left after
                            // this step. Its key is recorded before TriggerOptions is awaited, so
                            // a nested cost call cannot fire it twice.
                            if (!BattleHelper.Record.RuleModuleTriggerredTimelineEvent.Contains(timeLine.BaseKey) &&
                                timeLine.IsReach(BattleHelper.MapHero) &&
                                timeLine.TriggerActionCost == BattleHelper.Record.CurActionPoint)
                            {
                                //隐藏式触发
                                BattleHelper.Record.RuleModuleTriggerredTimelineEvent.Add(timeLine.BaseKey);
                                await timeLine.TriggerOptions(BattleHelper.MapHero);
                            }
                        }
                    }

                    // Counts are kept per step, so a cost of 3 under key "k" adds 3 to that key's
                    // count. CheckCanTriggerRuleModuleActionCost compares this count with its
                    // limit.
                    if (!string.IsNullOrEmpty(key))
                    {
                        MapRecordValue recordValue =
                            BattleHelper.Record.ActionCostRecords.Find(o => o.Key == key);
                        if (recordValue != null)
                        {
                            recordValue.Count++;
                        }
                        else
                        {
                            BattleHelper.Record.ActionCostRecords.Add(new MapRecordValue
                            {
                                Key = key,
                                Count = 1
                            });
                        }
                    }

                    // Stops spending further points once the hero is dead. The summary event and
                    // the buff trigger after the loop still run.
                    if (BattleHelper.SceneHeroInfo.IsDeath)
                    {
                        break;
                    }
                }

                int curCostValue = BattleHelper.Record.CurActionPoint;
                // No event is raised when the points ended where they started.
                if (upCostValue != curCostValue)
                {
                    await GameEventManager.Instance.TriggerEvent(EGameEvent_RuleModeTrigger.ActionPowerChange,
                        upCostValue, curCostValue);
                }

                // Buffs are triggered once per call, however many steps ran.
                await BattleHelper.SceneHeroInfo.TriggerBuffs(EBuffTriggerType.OnActionCostInRuleModule);
            }
        }
    }

    /// <summary>
    /// 获取阶段名称本地化Key
    /// </summary>
    /// <param name="stageKey"></param>
    /// <returns></returns>
    public LocalizationKeyData GetStageNameLocalizationKey(string stageKey)
    {
        // Returns an empty key outside the Rule module, when the world or record data is missing,
        // when no classify matches stageKey, or when the matching name has no input text. It reads
        // through BattleHelper.World, unlike GetRuleModuleStageLocKey, which reads
        // GameWorld.Instance.
        if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            return new LocalizationKeyData();
        }

        if (BattleHelper.World != null && BattleHelper.World.World != null &&
            BattleHelper.World.World.RecordSign != null)
        {
            List<RuleModuleClueClassify> list = BattleHelper.World.World.RecordSign.RuleModuleClueClassifies;
            if (list != null)
            {
                RuleModuleClueClassify find = list.Find(o => o.ClassifyKey == stageKey);
                if (find != null && find.Name != null && !string.IsNullOrEmpty(find.Name.InputText))
                {
                    return find.Name;
                }
            }
        }

        return new LocalizationKeyData();
    }

    /// <summary>
    /// 当前是否可以触发行动点更新
    /// </summary>
    public bool CheckCanTriggerRuleModuleActionCost(ActionCostLimitData data)
    {
        // Returns false for null data, outside the Rule module, or for a non-positive cost. It
        // also returns false when every no-cost check passes. Otherwise the key's usage count
        // decides the result.
        if (data == null)
        {
            return false;
        }

        if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            return false;
        }

        if (data.ActionCost <= 0)
        {
            return false;
        }

        //无消耗检查
        if (data.NoCostChecks != null && data.NoCostChecks.Count > 0)
        {
            // The cost is waived only if all checks pass. A single failing check ends the scan and
            // leaves the cost in place.
            bool isReach = true;
            for (int i = 0; i < data.NoCostChecks.Count; i++)
            {
                if (!data.NoCostChecks[i].IsReach(BattleHelper.MapHero))
                {
                    isReach = false;
                    break;
                }
            }

            if (isReach)
            {
                return false;
            }
        }

        //次数检查
        MapRecordValue find =
            BattleHelper.Record.ActionCostRecords.Find(o => o.Key == data.Key);
        // A key with no record yet always allows the cost. A LimitCount of 0 means no limit.
        // Otherwise the recorded count must stay below the limit: with a limit of 2, a count of 1
        // allows it and a count of 2 refuses it.
        if (find != null)
        {
            if (data.LimitCount == 0)
            {
                return true;
            }
            else
            {
                if (find.Count < data.LimitCount)
                {
                    return true;
                }
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 推理模式行动点变化
    /// </summary>
    public async Task OnRuleModuleActionPointChange()
    {
        // Fires RuleModuleActionPointChange on every unit of every room in order. Unlike the other
        // trigger walks, it returns as soon as WorldContent becomes null, which ends both loops at
        // once.
        if (!CheckModuleType(EModuleType.Rule))
        {
            return;
        }

        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            List<MOD_Entity_BaseUnit> units = BattleHelper.WorldContent.Rooms[i].AllUnits;
            for (int j = 0; j < units.Count; j++)
            {
                await BattleHelper.OnTrigger(units[j], GamePlayEvent.TriggerEvent.ETriggerType.RuleModuleActionPointChange);
                if (BattleHelper.WorldContent == null)
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 是否已获得的推理模式的线索
    /// </summary>
    /// <returns></returns>
    public bool HaveActiveRuleModuleClue(string clueKey)
    {
        // Looks up the hero's clue record for the current module's key and clueKey. Find takes the
        // first match, so only that record's State decides the result, and only On counts as
        // acquired. Returns false for an empty key, outside the Rule module, or when the module
        // has no key.
        if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            return false;
        }

        if (string.IsNullOrEmpty(clueKey))
        {
            return false;
        }

        ModuleConfig module = BattleHelper.WorldContent.GetModuleData();
        if (module != null && !string.IsNullOrEmpty(module.ModuleKey))
        {
            RuleModuleClueRecord find = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.Find(o =>
            {
                if (o == null)
                {
                    return false;
                }

                if (o.ModuleKey == module.ModuleKey && o.Key == clueKey)
                {
                    return true;
                }

                return false;
            });

            if (find != null)
            {
                if (find.State == EModuleProgressEventState.On)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 当前是否获得了推理模式的线索
    /// </summary>
    /// <returns></returns>
    public bool HaveActiveRuleModuleClue()
    {
        // Returns true if any of the hero's clue records for the current module is in the On
        // state. Records with an empty ModuleKey are ignored.
        if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            return false;
        }

        ModuleConfig module = BattleHelper.WorldContent.GetModuleData();
        if (module != null && !string.IsNullOrEmpty(module.ModuleKey))
        {
            List<RuleModuleClueRecord> find = BattleHelper.SceneHeroData.Info.RuleModuleClueDatas.FindAll(o =>
            {
                if (o == null || string.IsNullOrEmpty(o.ModuleKey) || module == null)
                {
                    return false;
                }

                if (o.ModuleKey == module.ModuleKey)
                {
                    return true;
                }

                return false;
            });

            if (find != null)
            {
                for (int i = 0; i < find.Count; i++)
                {
                    RuleModuleClueRecord data = find[i];
                    if (data != null)
                    {
                        if (data.State == EModuleProgressEventState.On)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// 获取下一个到达行动点的时间线配置
    /// </summary>
    /// <returns></returns>
    public ActionCostBaseTriggerData GetNextTimelineTriggerConfig()
    {
        // Returns the first not-yet-fired timeline, in list order, whose TriggerActionCost is
        // below the remaining points. For example, with 7 points a timeline at 7 is skipped and
        // one at 5 qualifies. The timeline's own condition is not checked here.
        if (!BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            return null;
        }

        if (BattleHelper.RuleModuleTimelineTriggers.Count > 0)
        {
            for (int j = 0; j < BattleHelper.RuleModuleTimelineTriggers.Count; j++)
            {
                ActionCostBaseTriggerData timeLine = BattleHelper.RuleModuleTimelineTriggers[j];
                if (!BattleHelper.Record.RuleModuleTriggerredTimelineEvent.Contains(timeLine.BaseKey)
                    && BattleHelper.Record.CurActionPoint > timeLine.TriggerActionCost)
                {
                    return timeLine;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 获取推理玩法阶段名称本地化KEY
    /// </summary>
    /// <param name="stageKey"></param>
    /// <returns></returns>
    public LocalizationKeyData GetRuleModuleStageLocKey(string stageKey)
    {
        // Same lookup as GetStageNameLocalizationKey, but it reads the record sign from
        // GameWorld.Instance's game instance. It also returns an empty key for an empty stageKey
        // or when the current module data is missing.
        if (string.IsNullOrEmpty(stageKey))
        {
            return new LocalizationKeyData();
        }

        if (!CheckModuleType(EModuleType.Rule))
        {
            return new LocalizationKeyData();
        }

        ModuleConfig module = BattleHelper.WorldContent.GetModuleData();
        if (module != null && GameWorld.Instance.GameInstance.World != null &&
            GameWorld.Instance.GameInstance.World.RecordSign != null &&
            GameWorld.Instance.GameInstance.World.RecordSign.RuleModuleClueClassifies != null)
        {
            RuleModuleClueClassify data = GameWorld.Instance.GameInstance.World.RecordSign
                .RuleModuleClueClassifies.Find(o => o.ClassifyKey == stageKey);
            if (data != null)
            {
                if (data.Name != null && !string.IsNullOrEmpty(data.Name.InputText))
                {
                    return data.Name;
                }
            }
        }

        return new LocalizationKeyData();
    }
}
