using Cinemachine;
using DG.Tweening;
using Game;
using GamePlayEvent;
using MOD;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using Random = System.Random;

#region 战斗系统
public static partial class BattleHelper
{

    #region 核心引用
    /// <summary>
    /// 当前是否在大厅
    /// </summary>
    public static bool IsInHall
    {
        // The hall counts as active whenever no GameWorld singleton exists, even if no HallWorld
        // exists either.
        get
        {
            return !Singleton<GameWorld>.HasInstance;
        }
    }

    /// <summary>
    /// 当前是否外出探索中
    /// </summary>
    public static bool IsInExplore
    {
        get
        {
            return WorldContent != null;
        }
    }

    /// <summary>
    /// 当前是否处于单模组探索中
    /// </summary>
    public static bool IsInModuleExplore
    {
        get
        {
            // This is true only outside the hall, with a world record loaded, and while no fight
            // room is set.
            return !IsInHall && WorldContent != null && !IsInBattle;
        }
    }


    /// <summary>
    /// 当前世界例子
    /// </summary>
    public static GameWorldInstance World
    {
        get
        {
            // A live GameWorld takes precedence over the hall. The result is null only when
            // neither singleton exists.
            if (!Singleton<GameWorld>.HasInstance)
            {
                if (Singleton<HallWorld>.HasInstance)
                {
                    return Singleton<HallWorld>.Instance.HallInstance;
                }
            }
            else
            {
                return Singleton<GameWorld>.Instance.GameInstance;
            }
            return null;
        }
    }

    public static ModuleRecordData ModuleRecord
    {
        get
        {
            // This mirrors World's lookup. When nothing is found it returns a new empty record
            // instead of null, so callers never get null here.
            if (!Singleton<GameWorld>.HasInstance)
            {
                if (Singleton<HallWorld>.HasInstance && Singleton<HallWorld>.Instance.HallInstance != null)
                {
                    return Singleton<HallWorld>.Instance.HallInstance.Data;
                }
            }
            else
            {
                return Singleton<GameWorld>.Instance.GameInstance.Data;
            }
            return new ModuleRecordData();
        }
    }
    /// <summary>
    /// 当前模组
    /// </summary>
    public static StoryModuleData CurModule
    {
        get
        {
            // Starts from the hall's current module. Inside a GameWorld, the record's module
            // replaces it when the record has a module and a ModuleKey.
            StoryModuleData data = Singleton<HallWorld>.Instance.GetCurrentModule();
            if (Singleton<GameWorld>.HasInstance && Record != null && Record.ModuleData != null && !String.IsNullOrEmpty(Record.ModuleKey))
            {
                // The module data may arrive without its own Key. The record's ModuleKey is copied
                // onto it so later lookups by key work.
                if (string.IsNullOrEmpty(Record.ModuleData.Key))
                {
                    Record.ModuleData.Key = Record.ModuleKey;
                }
                data = Record.ModuleData as StoryModuleData;

            }

            return data as StoryModuleData;
        }
    }

    /// <summary>
    /// 当前游戏内容是否已中断
    /// </summary>
    public static bool GameOptionIsBreak
    {
        get
        {
            // An open clear panel or death panel counts as an interruption, whatever state the
            // world is in.
            if (PrefabSingleton<UIModuleClearPanel>.HasInstance && PrefabSingleton<UIModuleClearPanel>.Instance.IsOpen)
            {
                return true;
            }
            if (PrefabSingleton<UIDeathPanel>.HasInstance && PrefabSingleton<UIDeathPanel>.Instance.IsOpen)
            {
                return true;
            }

            // Otherwise, the uninstalling flag of whichever world is active decides.
            return Singleton<GameWorld>.HasInstance ? Singleton<GameWorld>.Instance.IsUninstalling : Singleton<HallWorld>.Instance.IsUninstalling;
        }
    }
    public static ModuleRecordData ModuleData
    {
        get
        {
            if (!Singleton<GameWorld>.HasInstance)
            {
                return Singleton<HallWorld>.Instance.HallInstance.Data;
            }
            else
            {
                return Singleton<GameWorld>.Instance.GameInstance.Data;
            }
        }
    }
    /// <summary>
    /// 场景内的英雄信息
    /// </summary>
    public static BattleRole SceneHeroInfo
    {
        get
        {
            if (Record == null)
            {
                return null;
            }
            // Outside a GameWorld, an open interlude panel showing a role takes priority over the
            // record's hero.
            if (!Singleton<GameWorld>.HasInstance && PrefabSingleton<UIInterludePanel>.Instance.IsOpen && PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle != null && PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData != null && PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData.Role != null)
            {
                return PrefabSingleton<UIInterludePanel>.Instance.CurRoleEle.ElementData.Role;
            }
            return Record.HeroRole;
        }
    }

    /// <summary>
    /// 战斗内的英雄信息
    /// </summary>
    public static BattleRole BattleHeroInfo
    {
        get
        {
            if (IsInBattle)
            {
                return FightContent.CurControlRole;
            }
            return null;
        }
    }

    /// <summary>
    /// 地图摄像机
    /// </summary>
    public static Camera MapCam
    {
        get
        {
            if (WorldContent == null)
            {
                return null;
            }

            // Rooms are scanned in list order, and the first active room's camera wins.
            for (int i = 0; i < WorldContent.Rooms.Count; i++)
            {
                var room = WorldContent.Rooms[i];
                if (room.IsActive)
                {
                    return room.RoomEntity.Cam;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// 地图虚拟摄像头
    /// </summary>
    public static CinemachineVirtualCamera MapVirtualCam
    {
        get
        {
            if (WorldContent == null)
            {
                return null;
            }

            for (int i = 0; i < WorldContent.Rooms.Count; i++)
            {
                var room = WorldContent.Rooms[i];
                if (room.IsActive)
                {
                    return room.RoomEntity.VirtualCam;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// 战斗摄像机
    /// </summary>
    public static Camera BattleCam
    {
        get
        {
            if (FightContent == null || FightContent.Room == null || FightContent.Room.RoomEntity == null)
            {
                return null;
            }
            return FightContent.Room.RoomEntity.Cam;
        }
    }
    /// <summary>
    /// 地图角色
    /// </summary>
    public static MOD_Entity_Hero MapHero
    {
        get
        {
            if (WorldContent == null)
            {
                return null;
            }
            return WorldContent.HeroModel;
        }
    }

    /// <summary>
    /// 当前Level的地图
    /// </summary>
    public static WorldRecord WorldContent
    {
        get
        {
            if (World == null || World.World == null)
            {
                return null;
            }
            return World.World;
        }
    }

    /// <summary>
    /// 当前记录
    /// </summary>
    public static ModuleRecordData Record
    {
        get
        {
            // This returns null when no world instance exists, unlike ModuleRecord, which returns
            // an empty record.
            if (World == null || ModuleData == null)
            {
                return null;
            }
            return ModuleData;
        }
    }

    /// <summary>
    /// 战斗时角色数据
    /// </summary>
    public static RoleModel FightHero
    {
        get
        {
            if (!Singleton<GameWorld>.HasInstance)
            {
                return null;
            }
            if (IsInBattle)
            {
                if (Singleton<GameWorld>.Instance.FightContent.CurControlRole != null)
                {
                    return Singleton<GameWorld>.Instance.FightContent.CurControlRole.Model;
                }
            }
            return null;
        }
    }

    public static List<RoleModel> EnemeyModels
    {
        get
        {
            List<RoleModel> models = new List<RoleModel>();
            // With no GameWorld this returns an empty list, never null.
            if (!Singleton<GameWorld>.HasInstance || Singleton<GameWorld>.Instance.FightContent == null)
            {
                return models;
            }
            for (int i = 0; i < Singleton<GameWorld>.Instance.FightContent.AllEnemies.Count; i++)
            {
                var info = Singleton<GameWorld>.Instance.FightContent.AllEnemies[i];
                models.Add(info.Model);
            }
            return models;
        }
    }

    /// <summary>
    /// 当前战斗内容
    /// </summary>
    public static BattleFightContent FightContent
    {
        get
        {
            if (!Singleton<GameWorld>.HasInstance)
            {
                return null;
            }
            return Singleton<GameWorld>.Instance.FightContent;
        }
    }

    /// <summary>
    /// 当前地图区域
    /// </summary>
    public static MapContent MapContent
    {
        get
        {
            if (World == null || World.Content == null)
            {
                return null;
            }
            return World.Content;
        }
    }

    /// <summary>
    /// 当前场景角色数据
    /// </summary>
    public static HeroRoleData SceneHeroData
    {
        get
        {
            if (Record == null || Record.HeroRole == null)
            {
                return null;
            }
            return Record.HeroRole.HeroData;
        }
        set
        {
            if (Record == null || Record.HeroRole == null)
            {
                return;
            }
            Record.HeroRole.HeroData = value;
        }
    }

    /// <summary>
    /// 当前战斗角色数据
    /// </summary>
    public static RoleData BattleHeroData
    {
        get
        {
            if (!IsInBattle)
            {
                return null;
            }
            if (FightContent.CurControlRole == null)
            {
                return null;
            }
            return FightContent.CurControlRole.Data;
        }
    }

    /// <summary>
    /// 是否处于战斗中
    /// </summary>
    public static bool IsInBattle
    {
        get
        {
            // Being in battle means a fight content exists and it has a room.
            return FightContent != null && FightContent.Room != null;
        }
    }
    #endregion

    /// <summary>
    /// 模组当前挑战度触发器
    /// </summary>
    public static List<ActionCostBaseTriggerData> RuleModuleTimelineTriggers
    {
        get
        {
            if (WorldContent != null)
            {
                var moduleData = WorldContent.GetModuleData();
                if (moduleData != null && moduleData.MeshMap != null)
                {
                    //注入满足条件的剩余挑战度触发器
                    List<ActionCostBaseTriggerData> datas = new List<ActionCostBaseTriggerData>();
                    // Only triggers of the Residue type are taken from the action-cost events.
                    if (moduleData.MeshMap.ActionCostTriggerEvents != null)
                    {
                        datas.AddRange(moduleData.MeshMap.ActionCostTriggerEvents.Where(o => o.TriggerType == EActionCostTriggerType.Residue));
                    }
                    //注入满足条件的规则模组阶段触发器
                    if (moduleData.MeshMap.RuleModuleStageTriggers != null)
                    {
                        // Default stages are excluded, so only stage changes that are actually
                        // reached are listed.
                        datas.AddRange(moduleData.MeshMap.RuleModuleStageTriggers.Where(o => o.IsDefaultStage == false));
                    }
                    //排序
                    datas.Sort((x, y) => y.TriggerActionCost.CompareTo(x.TriggerActionCost));
                    return datas;
                }
            }
            return new List<ActionCostBaseTriggerData>();
        }
    }

    /// <summary>
    /// 符骸/伤痕是否可以弹窗提示
    /// </summary>
    public static bool CanShowMagicChangeTip => !PrefabSingleton<UIInterludePanel>.Instance.IsOpen && !PrefabSingleton<UIModuleClearPanel>.Instance.IsBacking
        && Singleton<GameWorld>.HasInstance && !Singleton<GameWorld>.Instance.IsUninstalling
        && Singleton<HallWorld>.HasInstance && !Singleton<HallWorld>.Instance.IsUninstalling
        && MonoSingleton<Launcher>.HasInstance && !MonoSingleton<Launcher>.Instance.IsBacking && !MonoSingleton<Launcher>.Instance.IsBackLogin
        && World != null && World.IsInitOver && !World.IsUninstalling;

    /// <summary>
    /// 当前是否可以触发特质效果
    /// </summary>
    public static bool CanTriggerTraitEffect => !PrefabSingleton<UICreateCharacterPanel>.Instance.IsAddingInitTrait;

    #region 游戏事件触发器
    public static async Task OnTriggerBaseContent(this MOD_Entity_BaseUnit element)
    {
        if (element.Data != null && element.Data.EventData != null && element.Data.EventData.Tags != null && element.Data.EventData.Tags.BaseContent != null && element.Data.EventData.Tags.BaseContent.Opts != null)
        {
            await element.Data.EventData.Tags.BaseContent.Opts.Enter(element, true);
        }
    }
    /// <summary>
    /// 触发方法
    /// </summary>
    /// <param name="element"></param>
    /// <param name="type"></param>
    public static async Task OnTrigger(this MOD_Entity_BaseUnit element, GamePlayEvent.TriggerEvent.ETriggerType type)
    {
        try
        {

            // Triggers are dropped while the game is interrupted or a world is uninstalling. The
            // battle-trigger overload below does not make this check.
            if (GameOptionIsBreak)
            {
                return;
            }
            if (element is MOD_Entity_Node node)
            {
                await node.OnTriggerEvent(type);
            }
            else if (element is MOD_Entity_Npc npc)
            {
                //如果是队友角色配置则提前拦截
                var npcData = npc.GetNpcUnitData();
                if (npcData != null && !string.IsNullOrEmpty(npcData.RoleKey))
                {
                    Check.NPC.TeammateCheck check = new Check.NPC.TeammateCheck() { NpcKey = npcData.RoleKey, IsExit = true };
                    if (check.IsReach(MapHero))
                    {
                        return;
                    }
                }
                if (npc.GetNpcUnitData().EventData != null)
                {
                    await GamePlayEvent.MapEventHelper.OnTriggerEvent(npc.GetNpcUnitData().EventData.Triggers, type, element);
                }
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e);
        }
    }
    /// <summary>
    /// 触发方法
    /// </summary>
    /// <param name="element"></param>
    /// <param name="type"></param>
    public static async Task OnTrigger(this MOD_Entity_BaseUnit element, EGameEvent_BattleTrigger type)
    {
        try
        {
            if (element is MOD_Entity_Node node)
            {
                await node.OnTriggerEvent(type);
            }
            else if (element is MOD_Entity_Npc npc)
            {
                if (npc.GetNpcUnitData().EventData != null)
                {
                    await GamePlayEvent.MapEventHelper.OnTriggerEvent(npc.GetNpcUnitData().EventData.Triggers, type, element);
                }
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e);
        }
    }
    /// <summary>
    /// 触发通用内容之外的触发器方法
    /// </summary>
    /// <param name="element"></param>
    /// <param name="addvalue"></param>
    public static async Task OnTriggerStagePoint(this MOD_Entity_BaseUnit element, int addvalue)
    {
        if (element is MOD_Entity_Node node && node.GetNodeData().EventData != null && node.GetNodeData().EventData != null && node.GetNodeData().EventData.Triggers != null)
        {
            await GamePlayEvent.MapEventHelper.OnTriggerStagePointEvent(node.GetNodeData().EventData.Triggers, addvalue, element);
        }
        else if (element is MOD_Entity_Npc npc && npc.GetNpcUnitData().EventData != null)
        {
            await GamePlayEvent.MapEventHelper.OnTriggerStagePointEvent(npc.GetNpcUnitData().EventData.Triggers, addvalue, element);
        }
    }
    public static async Task OnTriggerModuleClear(this MOD_Entity_BaseUnit element, bool isDeath, string endingName = "", string moduleKey = "")
    {
        if (element is MOD_Entity_Node node && node.GetNodeData().EventData != null && node.GetNodeData().EventData != null && node.GetNodeData().EventData.Triggers != null)
        {
            await GamePlayEvent.MapEventHelper.OnTriggerModuleClearEvent(node.GetNodeData().EventData.Triggers, isDeath, endingName, moduleKey, element);
        }
        else if (element is MOD_Entity_Npc npc && npc.GetNpcUnitData().EventData != null)
        {
            await GamePlayEvent.MapEventHelper.OnTriggerModuleClearEvent(npc.GetNpcUnitData().EventData.Triggers, isDeath, endingName, moduleKey, element);
        }
    }
    /// <summary>
    /// 执行通关脚本前的事件验证
    /// </summary>
    /// <param name="element"></param>
    /// <param name="isDeath"></param>
    /// <param name="endingName"></param>
    /// <param name="moduleKey"></param>
    public static bool BackHallEvenCheck(this MOD_Entity_BaseUnit element, bool isDeath, string endingName = "", string moduleKey = "")
    {
        if (element is MOD_Entity_Node node && node.GetNodeData().EventData != null && node.GetNodeData().EventData != null && node.GetNodeData().EventData.Triggers != null)
        {
            return GamePlayEvent.MapEventHelper.BackHallEvenCheck(node.GetNodeData().EventData.Triggers, isDeath, endingName, moduleKey, element);
        }
        if (element is MOD_Entity_Npc npc && npc.GetNpcUnitData().EventData != null)
        {
            return GamePlayEvent.MapEventHelper.BackHallEvenCheck(npc.GetNpcUnitData().EventData.Triggers, isDeath, endingName, moduleKey, element);
        }
        // An element without triggers, or one that is neither a node nor an NPC, reports false.
        return false;
    }
    #endregion
    public static BattleNpcRole GetEnemyRole(RoleData data)
    {
        // Enemies are matched by reference to their RoleData, and only within the current wave.
        // The result is null if no enemy matches.
        return Singleton<GameWorld>.Instance.FightContent.CurWaveEnemies.Find(o => o.NpcData == data);
    }
    /// <summary>
    /// 获取队友
    /// </summary>
    public static List<BattleRole> GetHeroTeamRoleList()
    {
        List<BattleRole> list = new List<BattleRole>();
        //这一段用于保证队友按队伍位置顺序参战
        if (SceneHeroData != null && SceneHeroData.TeamPosTable != null)
        {
            // Entries are ordered by ascending team position value, so roles enter the fight in
            // slot order.
            var heros = SceneHeroData.TeamPosTable.OrderBy(o => o.Value).ToDictionary(o => o.Key, p => p.Value);

            foreach (var hero in heros)
            {
                // The key "hero" stands for the player role itself. Other keys are used only if
                // they also appear in TeamMate.
                if (hero.Key == "hero")
                {
                    list.Add(SceneHeroData.Role);
                }
                else if (SceneHeroData.TeamMate != null && SceneHeroData.TeamMate.Contains(hero.Key))
                {
                    var info = GetTarNpcRole(hero.Key);
                    list.Add(info);
                }
            }

            // Roles that could not be resolved are removed. The loop walks backwards so that
            // removals do not skip entries.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] == null)
                {
                    list.Remove(list[i]);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// 获取后排队员
    /// </summary>
    public static List<BattleRole> GetHeroBackupTeamRoleList()
    {
        List<BattleRole> list = new List<BattleRole>();
        if (SceneHeroData != null && SceneHeroData.BackupTeamMate != null && SceneHeroData.BackupTeamMate.Count > 0)
        {
            for (int i = 0; i < SceneHeroData.BackupTeamMate.Count; i++)
            {
                // Unresolved backup roles are added as null and are not filtered out.
                var info = GetTarNpcRole(SceneHeroData.BackupTeamMate[i]);
                list.Add(info);
            }
        }
        return list;
    }
    /// <summary>
    /// 获取所有队员
    /// </summary>
    public static List<BattleRole> GetAllTeamRoleList()
    {
        var list = new List<BattleRole>();
        list.AddRange(GetHeroTeamRoleList());
        list.AddRange(GetHeroBackupTeamRoleList());
        // The player role is removed so that only companions remain. Only its first occurrence is
        // removed.
        if (SceneHeroData != null && list.Contains(SceneHeroData.Role))
        {
            list.Remove(SceneHeroData.Role);
        }
        return list;
    }
    /// <summary>
    /// 获取所有队友key
    /// </summary>
    public static List<string> GetAllTeamRoleKey()
    {
        // Front-line keys come first, then backup keys. Duplicates are kept.
        var list = new List<string>();
        if (SceneHeroData.TeamMate != null)
        {
            list.AddRange(SceneHeroData.TeamMate);
        }
        if (SceneHeroData.BackupTeamMate != null)
        {
            list.AddRange(SceneHeroData.BackupTeamMate);
        }
        return list;
    }

    public static int RandomRange(int min, int max)
    {
        // Uses the record's Random so results follow that record's sequence. max is exclusive.
        // Without a record this returns 0.
        if (Record != null && Record.Random != null)
        {
            return Record.Random.Next(min, max);
        }
        return 0;
    }
    public static float RandomRange(float min, float max)
    {
        if (Record != null && Record.Random != null)
        {
            // Scales NextDouble from [0,1) into [min,max). For example, min 2, max 5 and a draw of
            // 0.5 give 3.5. Without a record this returns 0.
            return (float)(Record.Random.NextDouble() * (max - min) + min);
        }
        return 0;
    }

#if OTHER_VERSION // another version's BranchContent.Action (Opts, FailOptions, IsCompleteOpts: not in this game's BranchContent); the callers reach the Action below
    public static async Task Action(this BranchContent content, MOD_Entity_BaseUnit element)
    {
        // Completed content runs its options without evaluating its checks.
        if (content.IsCompleteOpts)
        {
            if (content.Opts != null)
            {
                await content.Opts.TriggerOpts(element);
                return;
            }
        }
        else if (!content.TriggerChecks(element))
        {
            if (content.FailOptions != null)
            {
                await content.FailOptions.TriggerOpts(element);
                return;
            }
        }
        else if (content.Opts != null)
        {
            await content.Opts.TriggerOpts(element);
        }
    }
#endif

    /// <summary>
    /// Plays a branch as a map event on element: the event panel shows its contents and runs the
    /// chosen options.
    /// </summary>
    public static async Task Action(this GamePlayEvent.BranchContent content, MOD_Entity_BaseUnit element)
    {
        await PrefabSingleton<UIMapEventPanel>.Instance.Open(content, element);
    }

    private static void _FreshSkillContentKey(List<GamePlayEvent.SkillContent> skillContent)
    {
        // GetKey is called only for its side effect and its return value is discarded. Null
        // entries are skipped at every level.
        skillContent.ForEach(r =>
        {
            if (r == null)
            {
                return;
            }
            if (r.Checks != null)
            {
                r.Checks.ForEach(p =>
                {
                    if (p != null)
                    {
                        p.GetKey();
                    }

                });
            }
            if (r.ResultFuncs != null)
            {
                r.ResultFuncs.Values.ToList().ForEach(p =>
                {
                    if (p != null)
                    {
                        p.ForEach(q =>
                        {
                            if (q != null)
                            {
                                q.GetKey();
                            }
                        });
                    }

                });
            }
        });
    }
    /// <summary>
    /// 创建一个骰子
    /// </summary>
    /// <param name="str"></param>
    public static DiceData CreateDice(string str, string sourceKey = "")
    {
        // Splits on 'D' first, then on 'd'. "3D6" gives Count 3 and CustomValue 6. Any other
        // number of parts returns null.
        var strs = str.Split('D');
        if (strs.Length != 2)
        {
            strs = str.Split('d');
            if (strs.Length != 2)
            {
                return null;
            }
        }
        DiceData data = new DiceData();
        data.SourceKey = sourceKey;
        // int.Parse throws on a non-numeric count. A negative count such as "-2d4" sets
        // IsNegativeValue with Count 2.
        var count = int.Parse(strs[0]);
        if (count < 0)
        {
            data.IsNegativeValue = true;
            data.Count = Mathf.Abs(count);

        }
        else
        {
            data.IsNegativeValue = false;
            data.Count = count;
        }
        var rolevalue = data.CustomValue = 0;
        // A face part that does not parse, such as an empty one in "2D", leaves CustomValue at 0.
        if (int.TryParse(strs[1], out rolevalue))
        {
            data.CustomValue = rolevalue;
        }
        return data;
    }

    public static Vector3 GetDataPos(this TransPosData data, Transform target = null)
    {
        if (data.IsWorld)
        {
            return data.Pos;
        }
        else
        {
            if (target != null)
            {
                // The offset is added in world space. The target's rotation and scale are not
                // applied.
                return target.transform.position + data.Pos;
            }
            else
            {
                // Without a target, a local position is returned unchanged.
                return data.Pos;
            }
        }
    }
    public static async Task TriggerOpts(this List<IOptionFunction> opts, MOD_Entity_BaseUnit element)
    {
        if (World == null)
        {
            return;
        }
        await World.TriggerOpts(opts, element);
    }
    public static async Task TriggerOpts(this List<BaseOption> opts, MOD_Entity_BaseUnit element)
    {
        if (opts == null)
        {
            return;
        }
        // Options run through World.TriggerOpts, so nothing runs when no world exists.
        await opts.Cast<IOptionFunction>().ToList().TriggerOpts(element);
    }
    public static bool TriggerChecks(this List<IBranchCheck> checks, MOD_Entity_BaseUnit element)
    {
        // A null list passes. Null entries are skipped, and evaluation stops at the first check
        // that fails.
        if (checks == null)
        {
            return true;
        }
        for (int check = 0; check < checks.Count; check++)
        {
            if (checks[check] != null && !checks[check].IsReach(element))
            {
                return false;
            }
        }
        return true;
    }
    public static bool TriggerChecks(this List<BaseBranchCheck> checks, MOD_Entity_BaseUnit element)
    {
        if (checks == null)
        {
            return true;
        }
        for (int check = 0; check < checks.Count; check++)
        {
            if (checks[check] != null && !checks[check].IsReach(element))
            {
                return false;
            }
        }
        return true;
    }
    public static bool TriggerChecks(this List<BaseInitiativeSkillCheck> checks, BattleRole role)
    {
        if (checks == null)
        {
            return true;
        }
        for (int check = 0; check < checks.Count; check++)
        {
            if (checks[check] != null && !checks[check].IsReach(role))
            {
                return false;
            }
        }
        return true;
    }
    public static async Task TriggerOpts(this List<BaseBuffOption> opts, BuffData element, BattleRole target, EBuffTriggerType triggerType, object[] args = null)
    {
        if (opts == null)
        {
            return;
        }
        for (int i = 0; i < opts.Count; i++)
        {
            var item = opts[i];
            if (item != null)
            {
                // An equip-skill trigger skips Buff_SetBattleSkill options while the others still
                // run. Options are awaited one at a time in list order.
                if (triggerType == EBuffTriggerType.EquipSkill && item is Buff_SetBattleSkill)
                {
                    continue;
                }
                await item.OnAction(element, target, args);
            }
        }
    }
    public static async Task TriggerRemoveOpts(this List<BaseBuffOption> opts, BuffData element, BattleRole target)
    {
        if (opts == null)
        {
            return;
        }
        for (int i = 0; i < opts.Count; i++)
        {
            var item = opts[i];
            if (item != null)
            {
                await item.OnRemove(element, target);
            }
        }
    }
    public static async Task TriggerEnableOpts(this List<BaseBuffOption> opts, BuffData element, BattleRole target)
    {
        if (opts == null)
        {
            return;
        }
        for (int i = 0; i < opts.Count; i++)
        {
            var item = opts[i];
            if (item != null)
            {
                await item.OnEnable(element, target, null);
            }
        }
    }
    public static async Task TriggerDisableOpts(this List<BaseBuffOption> opts, BuffData element, BattleRole target)
    {
        if (opts == null)
        {
            return;
        }
        for (int i = 0; i < opts.Count; i++)
        {
            var item = opts[i];
            if (item != null)
            {
                await item.OnDisable(element, target);
            }
        }
    }
    /// <summary>
    /// 执行奇迹事件数据
    /// </summary>
    /// <param name="evenData"></param>
    /// <param name="triggerTiming"></param>
    public static async Task TriggerOpts(this MythicalItemEvenData evenData, EGameEvent_GamePlay triggerTiming)
    {
        if (World == null)
        {
            return;
        }
        await World.TriggerOpts(evenData, triggerTiming);
    }
    public static async Task TriggerOpts(this List<InterludeEvent.InterludeBaseOption> opts, InterludeControl control, HeroRoleData roleData = null)
    {
        // Only a null list is logged as a config error. An empty list returns silently.
        if (opts == null || opts.Count <= 0)
        {
            if (opts == null)
            {
                UnityEngine.Debug.LogError("不存在幕间事件配置,请检查配置");
            }
            return;
        }
        for (int i = 0; i < opts.Count; i++)
        {
            var item = opts[i];
            if (control != null)
            {
                // The break flag is read before each option, so one option can stop all later
                // ones.
                if (item != null && !control.IsBreakOptionRun)
                {
                    await item.Run(control, roleData);
                }
            }
            else if (item != null && roleData != null)
            {

                await item.Run(control, roleData);
            }
        }
    }

    public static bool TriggerChecks(this List<InterludeEvent.BaseCheck> checks, InterludeControl control, HeroRoleData roleData = null)
    {
        if (checks == null || checks.Count <= 0)
        {
            return true;
        }
        for (int check = 0; check < checks.Count; check++)
        {
            var item = checks[check];
            if (item != null && !item.IsReach(control, roleData))
            {
                return false;
            }
        }
        return true;

    }


    /// <summary>
    /// By default every non-null check must pass. With satisfyAny, one pass is enough, and a list
    /// holding only null entries yields false. An empty or null list always passes.
    /// </summary>
    public static bool TriggerChecks(this List<BaseBuffCheck> checks, BuffData data, bool satisfyAny = false, params object[] args)
    {
        if (checks == null || checks.Count <= 0)
        {
            return true;
        }
        bool result = false;
        for (int check = 0; check < checks.Count; check++)
        {
            var item = checks[check];
            if (item != null)
            {
                if (!item.IsReach(data, args))
                {
                    if (!satisfyAny)
                    {
                        return false;
                    }
                }
                else
                {
                    result = true;
                }

            }
        }
        if (satisfyAny)
        {
            return result;
        }
        else
        {
            return true;
        }
    }
    public static int GetHeroArrt(this EHeroAttribute attr)
    {
        var result = 0;
        // None always yields 0. In battle the controlled role's data is used, otherwise the scene
        // hero's data.
        if (attr != EHeroAttribute.None)
        {
            if (IsInBattle)
            {
                result = BattleHeroData.GetAttributeValue(attr);
            }
            else
            {
                result = SceneHeroData.GetAttributeValue(attr);
            }
        }
        return result;
    }
    public static LocalizationKeyData GetLocalizationKeyData(this EExploreSkill type)
    {

        // Skills are looked up by the enum's integer value. A missing entry returns empty
        // localization data instead of null.
        var data = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills.Find(o => o.Id == (int)type);
        if (data == null)
        {
            return new LocalizationKeyData();
        }
        return data.Name;
    }
    public static LocalizationKeyData GetDes(this EExploreSkill type)
    {
        var data = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills.Find(o => o.Id == (int)type);
        if (data == null)
        {
            return new LocalizationKeyData();
        }
        return data.Des;
    }
    public static GlobalSkillData GetIcon(this EExploreSkill type)
    {
        var data = Singleton<ResManager>.Instance.GlobalFactory.Data.Skills.Find(o => o.Id == (int)type);
        // Returns the whole skill entry, or null when the entry or its icon reference is missing.
        if (data == null || data.IconPathReference == null)
        {
            return null;
        }
        return data;
    }

    public static LocalizationKeyData GetLocalization(this EHeroAttribute type, bool isRoll = false)
    {
        if (isRoll)
        {
            // In roll context, INT is shown with this fixed text instead of the configured
            // attribute name.
            switch (type)
            {
                case EHeroAttribute.INT:
                    {
                        return new LocalizationGlobalKeyData() { InputText = "灵感" };
                    }

            }
        }



        switch (type)
        {
            // Attributes map to RoleAttrs ids 1, 2, 3, 4 and 6. Any other attribute gets empty
            // localization data.
            case EHeroAttribute.STR:
                {
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => o.Id == 1).Name;
                }
            case EHeroAttribute.DEX:
                {
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => o.Id == 2).Name;
                }
            case EHeroAttribute.INT:
                {
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => o.Id == 3).Name;
                }
            case EHeroAttribute.POW:
                {
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => o.Id == 4).Name;
                }
            case EHeroAttribute.CON:
                {
                    return Singleton<ResManager>.Instance.GlobalFactory.Data.RoleAttrs.Find(o => o.Id == 6).Name;
                }
            default:
                return new LocalizationKeyData();
        }
    }
}
#endregion
