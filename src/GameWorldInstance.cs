/*
 * Runs one game world session. Install loads the World scene, allocates a WorldRecord and installs
 * it, and UnInstall tears it down through ClearMap. A list of plot keys works as a counter: the
 * first key added awaits every enter callback, removing the last key awaits every exit callback,
 * and PlotState reads Play while any key is held. SetStage compares the requested rooms with the
 * current stage, installs new rooms, removes dropped ones, adds fixed utility rooms and builds
 * every map. The class also creates the hero entity, adjusts game time and runs option lists gated
 * by CheckEnterOpt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Battlehub.RTEditor;
using Battlehub.RTEditor.Models;
using Cinemachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityWeld.Binding;
using MOD;

/// <summary>
/// 游戏世界实例
/// </summary>
public class GameWorldInstance
{
    /// <summary>
    /// 剧情状态
    /// </summary>
    public enum EPlotState
    {
        /// <summary>
        /// None is what PlotState reports when no plot key is held; the PlotState getter returns
        /// only None or Play, never Over.
        /// </summary>
        None = 0,
        Play = 1,
        Over = 2,
    }

    /// <summary>
    /// 是否初始化完毕
    /// </summary>
    public bool IsInitOver = false;

    /// <summary>
    /// 是否正在卸载世界
    /// </summary>
    public bool IsUninstalling = false;

    /// <summary>
    /// 是否正在添加队友
    /// </summary>
    public bool IsAddingTeammate = false;

    /// <summary>
    /// 游戏世界
    /// </summary>
    public WorldRecord World;

    /// <summary>
    /// 动态事件
    /// </summary>
    public MOD.CommonSignal Sign;

    /// <summary>
    /// 内容
    /// </summary>
    public MapContent Content = new MapContent();

    /// <summary>
    /// 剧情key
    /// </summary>
    private List<string> _plotKeys = new List<string>();

    /// <summary>
    /// 关卡执行步骤
    /// </summary>
    public EPlotState PlotState
    {
        get
        {
            // Example: after AddPlotKey("a") and AddPlotKey("b"), Count is 2 and the state is
            // Play; removing "a" leaves Count 1, so it stays Play.
            if (_plotKeys.Count != 0) return EPlotState.Play;
            else return EPlotState.None;
        }
    }

    /// <summary>
    /// 剧情状态进入回调
    /// </summary>
    public PlotStateEnterModifier PlotStateEnterModifiers;
    /// <summary>
    /// Subscribers return a Task so that AddPlotKey and RemovePlotKey can await all of them
    /// together through Task.WhenAll.
    /// </summary>
    public delegate Task PlotStateEnterModifier();

    /// <summary>
    /// 剧情状态退出回调
    /// </summary>
    public PlotStateExitModifier PlotStateExitModifiers;
    public delegate Task PlotStateExitModifier();

    /// <summary>
    /// 安装
    /// </summary>
    public virtual async Task Install<T>(GameWorldCreateInfo createInfo) where T : WorldRecord
    {
        // The loading panel opens and the per-world flags are reset before anything loads, so a
        // previous session's flags cannot leak into this one.
        await PrefabSingleton<UILoadingPanel>.Instance.OpenLoading();
        PrefabSingleton<UIPersonRoomPanel>.Instance.Close();
        
        IsInitOver = false;
        IsUninstalling = false;
        IsAddingTeammate = false;
        // The time manager is created only when missing, so repeated installs reuse one instance.
        if (!MonoSingleton<MOD_TimeManager>.HasInstance)
        {
            MonoSingleton<MOD_TimeManager>.CreateInstance();
        }

        // A new signal is created and installed for each session; UnInstall calls Unstall on it.
        Sign = new MOD.CommonSignal();
        Sign.Install();

        BattleHelper.Record.InitRandom();

        await SceneManager.LoadSceneAsync("World");

        // The resource key is derived from the record type T, so each WorldRecord subtype is
        // allocated from its own resource.
        var key = ResourceConfigAttribute.GetResouceKey<T>();
        World = GameHelper.Alloc<T>(key);

        // Keeps the world object across later scene loads; UnInstall recycles it explicitly
        // instead.
        UnityEngine.Object.DontDestroyOnLoad(World);
        await World.Install(createInfo);
    }

    /// <summary>
    /// 卸载
    /// </summary>
    public virtual async Task UnInstall()
    {
        // UnInstall does nothing while a teardown is in progress or when no world is installed.
        if (IsUninstalling) return;
        if (World == null) return;
        // 停止播放AVG
        if (MonoSingleton<AvgPresenter>.Instance.IsRun)
        {
            MonoSingleton<AvgPresenter>.Instance.UnInstall();
        }

        // Set before the first await below, so a concurrent UnInstall call stops at the guard
        // above.
        IsUninstalling = true;

        if (World != null)
        {
            World.UnStall();
        }

        // The plot keys are cleared directly, without RemovePlotKey, so PlotStateExitModifiers do
        // not fire during teardown.
        _plotKeys.Clear();

        // Passing true makes every room uninstall its role as well. This runs before the world
        // transform is recycled because it reads World.Rooms.
        await ClearMap(true);

        if (World != null)
        {
            GameHelper.Recycle(World.transform, true);
        }

        if (Sign != null)
        {
            Sign.Unstall();
        }

        IsInitOver = false;
        IsAddingTeammate = false;
        // World is set to null before IsUninstalling clears, so any call arriving afterwards exits
        // on the null check.
        World = null;
        IsUninstalling = false;
    }

    /// <summary>
    /// 添加关卡key
    /// </summary>
    public async Task AddPlotKey(string key)
    {
        // Enter callbacks run only on the change from zero keys to one, and before the key is
        // added, so PlotState still reads None inside them. All subscriber tasks start together
        // and are awaited as a group.
        if (_plotKeys.Count == 0 && PlotStateEnterModifiers != null)
        {
            await Task.WhenAll(PlotStateEnterModifiers.GetInvocationList().Cast<PlotStateEnterModifier>().Select(d => d.Invoke()));
        }
        _plotKeys.Add(key);
    }

    /// <summary>
    /// 移除关卡key
    /// </summary>
    public async Task RemovePlotKey(string key)
    {
        _plotKeys.Remove(key);
        // The exit callbacks run after the key is gone, so PlotState already reads None while they
        // run. Every subscriber's task is awaited.
        if (_plotKeys.Count == 0 && PlotStateExitModifiers != null)
        {
            await Task.WhenAll(PlotStateExitModifiers.GetInvocationList().Cast<PlotStateExitModifier>().Select(d => d.Invoke()));
        }
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    public async Task CreateCharacer(Game.BattlePlayerRole battlePlayerRole, string defaultModel)
    {
        // Builds an empty root object named after the role, adds pathfinding, parents it under
        // World.MapRoot, then loads a model and parents the model under that root.
        var roleObj = new GameObject(battlePlayerRole.Data.Name);
        BattleHelper.AddFathFindComponent(roleObj, true);
        GameHelper.RestTransform(roleObj.transform, World.MapRoot);

        GameObject heroObj = null;
        // A dead hero is set to SevereWound before the model loads, so creating the character
        // brings it back in a wounded state.
        if (battlePlayerRole.HeroData.LifeState == ELifeState.Death)
        {
            battlePlayerRole.HeroData.LifeState = ELifeState.SevereWound;
        }

        var modelReference = battlePlayerRole.HeroData.ModelRes;
        // Model sources are tried in order: Custom_RoleModelName, then the ModelRes key, then
        // defaultModel if neither produced an object.
        if (!string.IsNullOrEmpty(battlePlayerRole.HeroData.Custom_RoleModelName)) // 先使用在AI反查的角色
        {
            await MODHelper.LoadRoleModel(battlePlayerRole.HeroData.Custom_RoleModelName, 
                (obj) =>
                {
                    heroObj = obj;
                });
        }
        else if (modelReference != null && !string.IsNullOrEmpty(modelReference.Key))
        {
            await ResourceLibraryHelper.GetResLoad(modelReference, true, (obj) =>
            {
                heroObj = obj;
            });
        }
        // The fallback writes the default model into HeroData's custom reference and name, so the
        // next creation of this role takes the first branch with the default model.
        if (heroObj == null)
        {
            Debug.LogError("当前人物不存在模型，返回默认模型数据  ID:" + battlePlayerRole.HeroData.ConfigId);
            var reference = new PrefabResoureReference();
            reference.ReferenceType = EPrefabReferenceType.RoleModel;
            reference.Key = defaultModel;
            battlePlayerRole.HeroData.Custom_ModelReference = reference;
            battlePlayerRole.HeroData.Custom_RoleModelName = defaultModel;
            await ResourceLibraryHelper.GetResLoad(reference, true,  (obj) =>
            {
                heroObj = obj;
            });
        }

        GameHelper.RestTransform(heroObj.transform, roleObj.transform);
        // Reuses a MOD_Entity_Hero already on the root, otherwise adds one.
        var hero = roleObj.GetComponent<MOD_Entity_Hero>() ?? roleObj.AddComponent<MOD_Entity_Hero>();
        hero.Model = heroObj.GetComponent<RoleModel>();
        // The hero becomes World.HeroModel, which ClearMap uses to cancel its performance status.
        World.HeroModel = hero;
        await hero.Install();
    }

    /// <summary>
    /// 清理地图
    /// </summary>
    public async Task ClearMap(bool uninstallRole = false)
    {
        // Cancels the hero's performance status first, then uninstalls each non-null room in list
        // order, awaiting each one, and finally empties the list, including any null entries.
        if (World == null) return;
        if (World.HeroModel != null)
        {
            await World.HeroModel.CancelPerformanceStatus();
        }

        for (int i = 0; i < World.Rooms.Count; i++)
        {
            if (World.Rooms[i] != null)
            {
                await World.Rooms[i].UnInstall(uninstallRole);
            }
        }
        World.Rooms.Clear();
    }

    /// <summary>
    /// 设置阶段
    /// </summary>
    public async Task SetStage(MOD_Pack_Stage stageData, ModuleRecordData Data, string bornRoom = "", int activeBranch = 0)
    {
        if (World.CurrentStage == null)
        {
            World.CurrentStage = new MOD_Pack_Stage();
        }

        // Removes duplicates by DataKey alone, and the first occurrence wins; stage rooms A, B, A
        // give [A, B].
        var modNeedRooms = new List<LevelRoomData>();
        for (int i = 0; i < stageData.Rooms.Count; i++)
        {
            if (modNeedRooms.Find(o => o.DataKey == stageData.Rooms[i].DataKey) == null)
            {
                modNeedRooms.Add(stageData.Rooms[i]);
            }
        }

        // 追加不开放的中转房间
        if (Data.ModuleData.TransferMapOn) 
        {
            // Transfer maps are added under the current module's key when their DataKey is not
            // already in the list.
            for (int i = 0; i < Data.ModuleData.TransferMapConfig.List.Count; i++)
            {
                var mapConfig = Data.ModuleData.TransferMapConfig.List[i];
                if (modNeedRooms.Find(o => o.DataKey == mapConfig.MapDataKey) == null)
                {
                    var info = new LevelRoomData();
                    info.ModuleKey = Data.ModuleData.Key;
                    info.DataKey = mapConfig.MapDataKey;
                    modNeedRooms.Add(info);
                }
            }
        }
        
        // 增量加载
        var needInstallRooms = modNeedRooms.Where(o => World.CurrentStage.Rooms.Find(r => r.DataKey == o.DataKey &&
                                                                                          r.ModuleKey == o.ModuleKey) == null).ToList();
        
        // 移除已经存在的房间
        for (int i = needInstallRooms.Count - 1; i >= 0; i--)
        {
            var room = needInstallRooms[i];
            var findRoom = World.Rooms.Find(o => o.Data != null && o.Data.DataKey == room.DataKey);
            if (findRoom != null && Data.ModuleData.TransferMapConfig.List.Find(o => o.MapDataKey == room.DataKey) != null)
            {
                needInstallRooms.Remove(room);
            }
        }

        // The rooms to uninstall are the previous stage's rooms that are absent from the desired
        // set, matched on DataKey and ModuleKey.
        var needUnInstallRooms = World.CurrentStage.Rooms.Where(o => modNeedRooms.Find(r => r.DataKey == o.DataKey &&
                                                                                            r.ModuleKey == o.ModuleKey) == null).ToList();
        
        // Assigned only after both comparisons, because both of them read the old CurrentStage.
        World.CurrentStage = stageData;

        // 卸载旧的地图
        for (int i = World.Rooms.Count - 1; i >= 0; i--)
        {
            var tmpRoom = World.Rooms[i];
            var findUnInstall = needUnInstallRooms.Find(r => r.DataKey == tmpRoom.Data.DataKey && r.ModuleKey == tmpRoom.Data.ModuleKey);
            if (findUnInstall != null)
            {
                await tmpRoom.UnInstall();
                World.Rooms.Remove(tmpRoom);
            }
        }
        
        var createMapRooms = new List<BattleRoom>();
        for (int i = 0; i < needInstallRooms.Count; i++)
        {
            var roomData = needInstallRooms[i];
            if (roomData != null)
            {
                var room = new BattleRoom();
                await room.CreateRoom(roomData, activeBranch);
                // ! 容错,先追加逻辑
                if (room.RoomEntity == null)
                {
                    // A room whose CreateRoom left RoomEntity null is skipped and never added to
                    // World.Rooms.
                    continue;
                }
                
                // An explicit bornRoom overrides the data flag: with bornRoom "X", only the room
                // whose DataKey is "X" is marked as the born room.
                if (!string.IsNullOrEmpty(bornRoom))
                {
                    room.IsBornRoom = roomData.DataKey == bornRoom;
                }
                else
                {
                    room.IsBornRoom = roomData.IsBornRoom;
                }
                // New rooms start inactive; this method does not activate any room.
                room.SetActive(false);
                createMapRooms.Add(room);
            }
        }
        
        World.Rooms.AddRange(createMapRooms);

        // 添加中转房间
        if (World.Rooms.Find(o => o.Data.DataKey == "中转房间" && o.Data.ModuleKey == "主神空间") == null)
        {
            var room = new BattleRoom();
            var info = new LevelRoomData();
            info.ModuleKey = "主神空间";
            info.DataKey = "中转房间";
            await room.CreateRoom(info);
            room.SetActive(false);
            World.Rooms.Add(room);
            // TransitStorageRoom is assigned only when the transit room is created here, and the
            // GenCacheMap call below depends on it.
            World.TransitStorageRoom = room;
        }
        
        // 添加结算房间
        if (World.Rooms.Find(o => o.Data.DataKey == "模组结算" && o.Data.ModuleKey == "主神空间") == null)
        {
            var room = new BattleRoom();
            var info = new LevelRoomData();
            info.ModuleKey = "主神空间";
            info.DataKey = "模组结算";
            await room.CreateRoom(info);
            room.SetActive(false);
            // The settlement room is moved under WorldContent's transform, and the death room
            // below is moved the same way.
            room.RoomEntity.transform.SetParent(BattleHelper.WorldContent.transform);
            World.Rooms.Add(room);
        }

        // 添加死亡房间
        if (World.Rooms.Find(o => o.Data.DataKey == "死亡房间" && o.Data.ModuleKey == "主神空间") == null)
        {
            var room = new BattleRoom();
            var info = new LevelRoomData();
            info.ModuleKey = "主神空间";
            info.DataKey = "死亡房间";
            await room.CreateRoom(info);
            room.SetActive(false);
            room.RoomEntity.transform.SetParent(BattleHelper.WorldContent.transform);
            World.Rooms.Add(room);
        }

        // 生成地图
        for (int i = 0; i < World.Rooms.Count; i++)
        {
            // CreateMap is called on every room in World.Rooms, including rooms kept from the
            // previous stage and the fixed rooms.
            await World.Rooms[i].CreateMap();
        }

        // 生成缓存
        await World.TransitStorageRoom.GenCacheMap();

        // The stage name is recorded only after every room has been created and built.
        Data.StageKey = stageData.Name;
    }

    /// <summary>
    /// 设置规则模组阶段
    /// </summary>
    public async Task SetRuleModuleStage(string stageKey, ModuleRecordData Data, bool isModuleStart = false)
    {
        // The current key is always stored, but the history records only non-empty keys and never
        // repeats one.
        Data.RuleModuleStageKey = stageKey;
        if (!string.IsNullOrEmpty(stageKey) && !Data.RuleModuleStageKeyRecords.Contains(stageKey))
        {
            Data.RuleModuleStageKeyRecords.Add(stageKey);
        }
        
        if (BattleHelper.MapContent != null && BattleHelper.MapContent.CheckModuleType(EModuleType.Rule))
        {
            MonoSingleton<AvgPresenter>.Instance.UpdateRuleModuleInfoDisplay();
        }
        
        // 刷新当前场景场内单位的动态数值触发条件
        for (int i = 0; BattleHelper.WorldContent != null && i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            var units = BattleHelper.WorldContent.Rooms[i].AllUnits;
            for (int j = 0; j < units.Count; j++)
            {
                await BattleHelper.OnTrigger(units[j], GamePlayEvent.TriggerEvent.ETriggerType.AfterActionStageChange);
                if (BattleHelper.WorldContent == null)
                {
                    break;
                }
            }
        }

        PrefabSingleton<UIAvgPanel>.Instance.UpdateSearchCountShow();

    }

    /// <summary>
    /// 按照网格增加时间
    /// </summary>
    /// <returns></returns>
    public async Task AddGameTimeByGrid()
    {
        // Has no effect without world content. Example: GameTime 10 with a TimeGridUnit of 0.5
        // becomes 10.5.
        if (BattleHelper.WorldContent == null) return;
        BattleHelper.Record.GameTime += BattleConfig.Instance.TimeGridUnit;
        await SetGameTime(BattleHelper.Record.GameTime);
    }
    /// <summary>
    /// 设置游戏时间
    /// </summary>
    public async Task SetGameTime(float gameTime)
    {
        // Only writes the record; the method contains no await, so it completes synchronously.
        BattleHelper.Record.GameTime = gameTime;
    }

    /// <summary>
    /// 增加游戏时间
    /// </summary>
    /// <param name="changeValue">改变值</param>
    public async Task AddGameTime(float changeValue)
    {
        if (BattleHelper.WorldContent == null) return;
        BattleHelper.Record.GameTime += changeValue;
        await SetGameTime(BattleHelper.Record.GameTime);
    }

    #region 行动优先级和事件处理
    // 优先级判断mian函数
    public bool CheckEnterOpt(MOD_Entity_BaseUnit element = null)
    {
        // With no world, nothing is allowed. Hero events always pass; any other unit, or no unit,
        // passes only while GameOptionIsBreak is false.
        if (World == null)
        {
            return false;
        }
        
        // 主角事件
        if (element != null && 
            element is MOD_Entity_Hero)
        {
            return true;
        }

        if (!BattleHelper.GameOptionIsBreak)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 触发一组选项
    /// </summary>
    public async Task TriggerOpts(List<GamePlayEvent.IOptionFunction> opts, MOD_Entity_BaseUnit element)
    {
        if (opts == null) return;
        for (int i = 0; i < opts.Count; i++)
        {
            var element_onepot = opts[i];
            if (element_onepot != null)
            {
                // The gate is checked again before each option, so if the break flag is set
                // partway through the list, the remaining options are skipped.
                if (element != null && CheckEnterOpt(element))
                {
                    await element_onepot.Enter(element, true);
                }
            }
            else
            {
                Debug.LogError(element.name + "的配置为空" + i);
            }
        }
    }

    /// <summary>
    /// 触发一组特殊属性物品效果
    /// </summary>
    public async Task TriggerOpts(MOD.MythicalItemEvenData evenData, EGameEvent_GamePlay triggerTiming)
    {
        // Runs only when the requested timing matches the item's timing. The exact type comparison
        // excludes AddExtraOption itself but would still run its subclasses.
        if (triggerTiming != evenData.TriggerTiming)
        {
            return;
        }
        for (int i = 0; i < evenData.Opts.Count; i++)
        {
            var Opts = evenData.Opts[i];
            if (Opts.GetType() != typeof(MOD.MythicalItemEven.AddExtraOption))
            {
                await Opts.Run();
            }
        }
    }
    #endregion
}
