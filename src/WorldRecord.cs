/*
 * Base root for a game world. It holds the map and battle roots, the hero, rooms, the module
 * config, NPC names and screen volume effects. Install looks up the module package by key and
 * copies its config and record settings. UnStall frees the hero and turns off the screen effects.
 * Virtual hooks for stages, the starting player, reloading and module data return empty defaults
 * that the hall and module records override. Several members work through the HallWorld,
 * BattleHelper and ModuleManager singletons instead of fields.
 */
using Game;
using MOD;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sirenix.Serialization;
using UnityEngine;

/// <summary>
/// 世界(根目录)
/// 0$ 节点
///  1$ 模组实例化世界
/// </summary>
public class WorldRecord : MOD_MonoBehaviour
{
    public Transform MapRoot;

    public Transform BattleRoot;

    public MOD_Entity_Hero HeroModel;

    public MOD_Entity_BaseUnit CurrentTriggerNode;

    public BattleRoom TransitStorageRoom;

    public MOD_Pack_Stage CurrentStage = new MOD_Pack_Stage();

    public List<BattleRoom> Rooms = new List<BattleRoom>();

    public RecordSignConfig RecordSign = new RecordSignConfig();

    public BaseSheetData ModuleData;

    public List<NpcNameData> NpcNameDatas = new List<NpcNameData>();

    public List<BaseVolumeScreenEffect> ScreenEffects = new List<BaseVolumeScreenEffect>();

    /// <summary>
    /// Resolves the behaviour record for the current role and module once, then caches it on
    /// BattleHelper.ModuleRecord.
    /// </summary>
    public GameRecord.PlayerGameWorldRecordData PlayerGameRecordData
    {
        get
        {
            // 开发环境运行会没有当前角色数据
            if (Singleton<HallWorld>.Instance.CurrentRole == null)
            {
                return null;
            }

            if (BattleHelper.ModuleRecord.ModuleBehaviorDataRecord == null)
            {
                // It looks up the saved entry whose role key matches the current role, then the
                // module entry whose key matches the module's save key.
                var record = Singleton<HallWorld>.Instance.HallData.RecordData.RoleRecordData.Find(o => o.RoleKey == Singleton<HallWorld>.Instance.CurrentRole.SaveKey);
                if (record != null)
                {
                    var matcher = record.RoleRecords.Find(o => o.Key == BattleHelper.ModuleRecord.SaveKey);
                    if (matcher != null)
                    {
                        BattleHelper.ModuleRecord.ModuleBehaviorDataRecord = matcher.Data;
                    }
                }
            }

            // When no saved entry matches, a fresh record is created, so this is never null once a
            // current role exists.
            if (BattleHelper.ModuleRecord.ModuleBehaviorDataRecord == null)
            {
                BattleHelper.ModuleRecord.ModuleBehaviorDataRecord = new GameRecord.PlayerGameWorldRecordData();
            }
            return BattleHelper.ModuleRecord.ModuleBehaviorDataRecord;
        }
    }

    /// <summary>
    /// 添加npc名称
    /// </summary>
    public void AddNpcName(int id, string nameKey)
    {
        // An existing entry gets the key added only if it is missing. Calling AddNpcName(3,"a")
        // twice leaves one entry for index 3 holding ["a"].
        var nameData = NpcNameDatas.Find(o => o.Index == id);

        if (nameData != null)
        {
            if (!nameData.NameList.Contains(nameKey))
            {
                nameData.NameList.Add(nameKey);
            }
        }
        else
        {
            var newNameData = new NpcNameData();
            newNameData.Index = id;
            newNameData.NameList.Add(nameKey);
            NpcNameDatas.Add(newNameData);
        }
    }

    public List<NpcNameData> GetNpcNameList()
    {
        // A null list is replaced and kept, so callers always get the stored list.
        if (NpcNameDatas == null) NpcNameDatas = new List<NpcNameData>();
        return NpcNameDatas;
    }

    /// <summary>
    /// 当前活跃的房间
    /// </summary>
    public BattleRoom CurrentActiveRoom
    {
        get
        {
            // Without map content there is no room to resolve, so the getter returns null.
            if (BattleHelper.MapContent == null)
            {
                return null;
            }
            return BattleHelper.MapContent.GetRoom(BattleHelper.Record.CurrentActiveRoomKey);
        }
        set
        {
            // Only the room's data key is stored. A null room, or a room without data, leaves the
            // current key unchanged.
            if (value == null) return;
            if (value.Data != null)
            {
                BattleHelper.Record.CurrentActiveRoomKey = value.Data.DataKey;
            }
        }
    }

    public virtual async Task Install(GameWorldCreateInfo createInfo)
    {
        ModulePackageData module = Singleton<ModuleManager>.Instance.GetModulePackage(createInfo.ModuleKey);
        // When the package is missing, ModuleData and RecordSign stay unchanged, and the error is
        // logged in both cases.
        if (module == null)
        {
            var tipStr = $"模组无法读取：{createInfo.ModuleKey}";
            // The confirm dialog and return to the hall happen only when no creator project
            // manager exists.
            if (!MonoSingleton<CreatorProjectManager>.HasInstance)
            {
                await PrefabSingleton<UIMsgConfirmPanel>.Instance.ShowOpt(tipStr, "确定", "", null, null); await MonoSingleton<Launcher>.Instance.BackToHall(false);
            }

            Debug.LogError(tipStr);
            return;
        }
        this.ModuleData = module.Cfg;
        this.RecordSign = module.RecordCfg;
    }

    public virtual void UnStall()
    {
        // 释放英雄资源
        if (HeroModel != null)
        {
            HeroModel.UnInstall();
            HeroModel.transform.Recycle(true);
        }

        for (int i = 0; i < ScreenEffects.Count; i++)
        {
            ScreenEffects[i].SetActive(false);
        }
    }

    public virtual List<MOD_Pack_Stage> GetStages()
    {
        return new List<MOD_Pack_Stage>();
    }

    public virtual BattlePlayerRole GetInitPlayer()
    {
        return new BattlePlayerRole();
    }

    public virtual void ReloadPlayer(ModuleRecordData Data)
    {
    }

    public virtual ModuleConfig GetModuleData()
    {
        return null;
    }

    public void FreshVolume()
    {
        if (ScreenEffects.Count == 0)
        {
            // The effect list is filled once, on the first call, from the subclasses GameHelper
            // finds.
            ScreenEffects = GameHelper.GetSubClass<BaseVolumeScreenEffect>();
        }

        // Each effect's state depends only on the record's flags, so every room pass sets the same
        // result. With no rooms, no effect is switched.
        for (int i = 0; i < BattleHelper.WorldContent.Rooms.Count; i++)
        {
            BattleRoom room = BattleHelper.WorldContent.Rooms[i];

            for (int j = 0; j < ScreenEffects.Count; j++)
            {
                // An effect is on when the record's flags include all the bits of its effect type.
                if (BattleHelper.Record.VolumeEffectType.HasFlag(ScreenEffects[j].GetEffectType()))
                {
                    ScreenEffects[j].SetActive(true);
                }
                else
                {
                    ScreenEffects[j].SetActive(false);
                }
            }
        }
    }

    public void CloseVolume()
    {
        // The flags are cleared and each effect's Duration is set to 1 before the refresh, so the
        // refresh turns every effect off.
        BattleHelper.Record.VolumeEffectType = EVolumeEffectType.None;
        ScreenEffects.ForEach(o =>
        {
            o.Duration = 1;
        });
        FreshVolume();
    }
}
