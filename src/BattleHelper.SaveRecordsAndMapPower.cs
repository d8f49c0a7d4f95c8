/*
 * Static helpers on a partial class handle save-side bookkeeping. They rebuild a persisted list of
 * numeric save-folder names from the directories under Unity's persistent data path. They prune
 * battle and magic skills whose config is still missing after a reload, grant a trait based on a
 * stored element record, and copy immunity flags from unconditional buff and equipment options
 * into a role's immune-damage records. The transfer-node, power and max-power methods all read and
 * write the same SceneHeroData.Info.EventRecords list, matching entries by a string key, so a node
 * key equal to "PowerKey" or "MaxPowerKey" would be read as power data. Power getters that find no
 * record seed one, either from the current module config or from an argument, and that stored
 * value is returned on later calls until a setter replaces it.
 */
using System;
using MOD;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ES3Types;
using UnityEngine;
using UnityEngine.EventSystems;
using File = System.IO.File;
using Object = UnityEngine.Object;


    public static partial class BattleHelper
    {
        #region 公有方法
            /// <summary>
            /// 独有，仅更新用。允许接受steam的替换
            /// </summary>
            public static void UpdateSteamSaveRecords()
            {
                // The record lives in Easy Save 3 storage, under a key and a file that are both
                // named SteamSaveRecord. Any exception thrown while loading, scanning or saving
                // falls through to the catch, which discards the stored file and rebuilds the list
                // from the folders on disk.
                try
                {
                            if (ES3.KeyExists("SteamSaveRecord", "SteamSaveRecord"))
                {
                    // An empty stored list skips the pruning step but still goes through the
                    // folder scan below and is saved again.
                    List<string> saveRecord = ES3.Load<List<string>>("SteamSaveRecord", "SteamSaveRecord");
                    if (saveRecord.Count > 0)
                    {
                        List<string> needDelList = new List<string>();
                        for (int i = 0; i < saveRecord.Count; i++)
                        {
                            string id = saveRecord[i];
                            
                            if (!Directory.Exists(Application.persistentDataPath.ToUTF_8() + "/" + id))
                            {
                                needDelList.Add(id);
                            }
                            else
                            {
                                needDelList.Add(id);
                            }
                        }
                        //删除记录中的文件夹名
                        if (needDelList.Count > 0)
                        {
                            needDelList.ForEach(o =>
                            {
                                saveRecord.Remove(o);
                            });
                        }
                    }
                    //通过文件夹检测控制器
                    DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath.ToUTF_8());
                    // Only the immediate subfolders of the persistent data path are scanned.
                    // "Default" is skipped, and only names that parse as an unsigned 64-bit
                    // integer are candidates; for example, among "Default", "abc" and "12345",
                    // only "12345" qualifies.
                    DirectoryInfo[] allFile = info.GetDirectories("*", SearchOption.TopDirectoryOnly);
                    foreach (DirectoryInfo pathinfo in allFile)
                    {
                        string tarInfo = pathinfo.Name;
                        if (tarInfo != "Default")
                        {
                            //文件夹名称解析
                            if (UInt64.TryParse(tarInfo, out var result))
                            {
                                if (!saveRecord.Contains(tarInfo))
                                {
                                    //检查文件夹是否非失效改动
                                    saveRecord.Add(tarInfo);//先把tarInfo试着添加进记录
                                    // The loop stops at the first numeric folder that is not
                                    // already recorded, so one call adds at most one new name.
                                    // Which folder comes first depends on the order GetDirectories
                                    // returns, and .NET does not guarantee that order is sorted.
                                    break;//如果有非失效项目，先保存了
                                }
                            }
                            //这么做的目的是防止steamID的version出现变化，那么读取到的tarinfo将无法完全匹配，需要依次添加和更新
                        } 
                    }
                    //保存
                    ES3.Save("SteamSaveRecord", saveRecord, "SteamSaveRecord");
                }
                else
                {
                    // With no stored key, a fresh list is built by the same scan, so it holds at
                    // most one folder name.
                    List<string> newRecord = new List<string>();
                    
                    //通过文件夹检测控制器
                    DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath.ToUTF_8());
                    DirectoryInfo[] allFile = info.GetDirectories("*", SearchOption.TopDirectoryOnly);
                    foreach (DirectoryInfo pathinfo in allFile)
                    {
                        string tarInfo = pathinfo.Name;
                        if (tarInfo != "Default")
                        {
                            //文件夹名称解析
                            if (UInt64.TryParse(tarInfo, out var result))
                            {
                                if (!newRecord.Contains(tarInfo))
                                {
                                    newRecord.Add(tarInfo);//加第一个  
                                    break;//保存了，不用检测下面的了
                                }
                            }
                            //这么做的目的是防止steamID的version出现变化，那么读取到的tarinfo将无法完全匹配，需要依次添加和更新
                        } 
                    }
                    
                    // Nothing is written when no numeric folder exists, so the key stays absent
                    // and the next call takes this branch again.
                    if (newRecord.Count > 0)
                    {
                        ES3.Save("SteamSaveRecord", newRecord, "SteamSaveRecord");
                    }
                }
                }
                catch
                {
                    // The record file is deleted from the persistent data path before rebuilding,
                    // so whatever was stored is dropped. The next call then starts from the
                    // freshly saved list, built by the same scan as the no-key branch.
                    if (File.Exists(Application.persistentDataPath.ToUTF_8() + "/" + "SteamSaveRecord"))
                    {
                        File.Delete(Application.persistentDataPath.ToUTF_8() + "/" + "SteamSaveRecord");
                    }
                    
                    List<string> newRecord = new List<string>();
                    
                    //通过文件夹检测控制器
                    DirectoryInfo info = new DirectoryInfo(Application.persistentDataPath.ToUTF_8());
                    DirectoryInfo[] allFile = info.GetDirectories("*", SearchOption.TopDirectoryOnly);
                    foreach (DirectoryInfo pathinfo in allFile)
                    {
                        string tarInfo = pathinfo.Name;
                        if (tarInfo != "Default")
                        {
                            //文件夹名称解析
                            if (UInt64.TryParse(tarInfo, out var result))
                            {
                                if (!newRecord.Contains(tarInfo))
                                {
                                    newRecord.Add(tarInfo);//加第一个  
                                    break;//保存了，不用检测下面的了
                                }
                            }
                            //这么做的目的是防止steamID的version出现变化，那么读取到的tarinfo将无法完全匹配，需要依次添加和更新
                        } 
                    }
                    
                    // As in the no-key branch, an empty result is not saved.
                    if (newRecord.Count > 0)
                    {
                        ES3.Save("SteamSaveRecord", newRecord, "SteamSaveRecord");
                    }
                }
                
            }
            
            /// <summary>
            /// 清除不可用的战技（没有对应技能表的）
            /// </summary>
            public static async Task ClearCannotUseBattleSkill()
            {
                // Nothing happens without a live GameWorld instance. Otherwise the scene hero and
                // every role returned by GetAllTeamRoleList are checked in one pass.
                if (GameWorld.HasInstance)
                {
                    List<Game.BattleRole> allList = new List<Game.BattleRole>();
                    allList.Add(BattleHelper.SceneHeroInfo);
                    allList.AddRange(BattleHelper.GetAllTeamRoleList());
                    
                    for (int i = 0; i < allList.Count; i++)
                    {
                        Game.BattleRole role = allList[i];
                        
                        if (role.Data != null && role.Data.BattleSkills != null)
                        {
                            role.Data.BattleSkills.ForEach(o =>
                            {
                                // Each battle skill is reloaded against its owning role first, so
                                // only skills that still have no Config after a reload are treated
                                // as broken.
                                o.Reload(role);
                            });
                            //一次load后没有config，列为错误记录
                            List<Game.SkillData.BattleSkillData> errorList = role.Data.BattleSkills.Where(o => o.Config == null).ToList();
                            // The Where results are copied with ToList before anything is removed.
                            // Removing from BattleSkills while still enumerating the lazy query
                            // would throw InvalidOperationException. Each removed id is logged as
                            // an error.
                            if (errorList != null && errorList.Count > 0)
                            {
                                for (int j = 0; j < errorList.Count; j++)
                                {
                                    Debug.LogError("已清理无config技能:" + errorList[j].Id);
                                    role.Data.BattleSkills.Remove(errorList[j]);
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// 清除不可用的法术（没有对应技能表的）
            /// </summary>
            public static async Task ClearCannotUseMagicSkill()
            {
                if (GameWorld.HasInstance)
                {
                    // The same role set as the battle-skill pass is used, so the two clean-ups
                    // cover identical roles.
                    List<Game.BattleRole> allList = new List<Game.BattleRole>();
                    allList.Add(BattleHelper.SceneHeroInfo);
                    allList.AddRange(BattleHelper.GetAllTeamRoleList());
                    
                    for (int i = 0; i < allList.Count; i++)
                    {
                        Game.BattleRole role = allList[i];
                        
                        if (role.Data != null && role.Data.MagicSkills != null)
                        {
                            //重载一下看config数据是否有改变
                            role.Data.MagicSkills.ForEach(o =>
                            {
                                // Magic skills reload without the role argument that battle skills
                                // take; the same reload-then-prune rule follows.
                                o.Reload();
                            });
                            //一次load后没有config，列为错误记录
                            List<Game.SkillData.MagicSkillData> errorList = role.Data.MagicSkills.Where(o => o.Config == null).ToList();
                            // As with battle skills, the ToList snapshot makes the removals below
                            // safe against the list changing during enumeration.
                            if (errorList != null && errorList.Count > 0)
                            {
                                for (int j = 0; j < errorList.Count; j++)
                                {
                                    Debug.LogError("已清理无config法术:" + errorList[j].Id);
                                    role.Data.MagicSkills.Remove(errorList[j]);
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// 给单位添加纯度很高的特性判定
            /// </summary>
            public static async Task AddPurityBodyTraitCheck(Game.BattleRole role)
            {
                // Roles without a model or a map model have no map record to read, so they are
                // left unchanged.
                if (role == null || role.Model == null || role.Model.MapModel == null)
                {
                    return;
                }
                
                // The record is looked up by its name and the Element record type, scoped to the
                // role's own map model.
                MapRecordValue record = RecordHelper.LoadRecord("使用黏糊糊的道具", GamePlayEvent.Record.ERecordType.Element, role.Model.MapModel);
                // The trait is granted when the stored value is 5 or more: 4.9 leaves the role as
                // it is, while 5 qualifies. A missing record never grants the trait.
                if (record != null && record.Value >= 5f)
                {
                    // HaveTrait stops the trait being added twice when this check runs repeatedly.
                    // The hero flag passed to AddTrait comes from the role itself.
                    if (!role.HaveTrait(GameConstants.PURITY_BODY_TRAIT_ID))
                    {
                        await role.AddTrait(GameConstants.PURITY_BODY_TRAIT_ID, true, role.IsHero, false, false);
                    }
                }
            }

            /// <summary>
            /// 检测BUFF和物品的无视士气和无视最大伤害
            /// </summary>
            public static async Task BuffAndEquipImmuneFailAndMaxDamageCheck(Game.BattleRole role)
            {
                if (role == null || role.Data == null)
                {
                    return;
                }
                //检测BUFF
                if (role.Data.BuffList != null)
                {
                    for (int i = 0; i < role.Data.BuffList.Count; i++)
                    {
                        BuffData buffdata = role.Data.BuffList[i];
                        // Only buffs whose config has events are inspected. Within those, only
                        // Stable-trigger events that have at least one function and no checks are
                        // considered.
                        if (buffdata.Config != null && buffdata.Config.Events != null)
                        {
                            for (int j = 0; j < buffdata.Config.Events.Count; j++)
                            {
                                BuffEventData eventData = buffdata.Config.Events[j];
                                if (eventData.EBuffTrigger == EBuffTriggerType.Stable && eventData.Funcs != null &&  eventData.Funcs.Count > 0)
                                {
                                    if (eventData.Checks == null || eventData.Checks.Count == 0)
                                    {
                                        for (int k = 0; k < eventData.Funcs.Count; k++)
                                        {
                                            BaseBuffOption opt = eventData.Funcs[k];
                                            if (opt is Buff_ImmuneDamageOption)
                                            {
                                                Buff_ImmuneDamageOption immuneDmgOpt = opt as Buff_ImmuneDamageOption;
                                                if (immuneDmgOpt.Data != null && immuneDmgOpt.Data.IsOpen)
                                                {
                                                    if (immuneDmgOpt.Data.ImmuFall || immuneDmgOpt.Data.ImmuMaxDamage)
                                                    {
                                                        // Flags on every record returned for the buff's
                                                        // SourceKey are only ever switched on here, never
                                                        // cleared. The inequality tests mean a record whose
                                                        // flag is already true is left alone.
                                                        role.Data.ImmuneDamageData.GetRecords(buffdata.SourceKey).ForEach(o =>
                                                        {
                                                            if (immuneDmgOpt.Data.ImmuFall && o.ImmuneFall != immuneDmgOpt.Data.ImmuFall)
                                                            {
                                                                o.ImmuneFall = true;
                                                            }

                                                            if (immuneDmgOpt.Data.ImmuMaxDamage &&
                                                                o.ImmuneMaxDamage != immuneDmgOpt.Data.ImmuMaxDamage)
                                                            {
                                                                o.ImmuneMaxDamage = true;
                                                            }
                                                        });
                                                        // After the first open option that carries either
                                                        // flag, the remaining functions of that event are
                                                        // skipped. Later events and other buffs are still
                                                        // scanned.
                                                        break;//目前只支持到buff本次检测中免崩溃或者免最大伤害一次
                                                    }
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
                //检测武器栏武器
                if (role.Data.Weapons != null)
                {
                    for (int i = 0; i < role.Data.Weapons.Count; i++)
                    {
                        MOD_Dynamic_Item item = role.Data.Weapons[i];
                        // Weapons follow the same rule as buffs, with two differences:
                        // equip-triggered info entries without item checks stand in for Stable
                        // events, and the item's own SourceKey selects the records to update.
                        if (item != null && item.Config != null && item.Config.Weapon != null && item.Config.Weapon.InfoDatas != null)
                        {
                            for (int j = 0; j < item.Config.Weapon.InfoDatas.Count; j++)
                            {
                                ItemConfigInfoData info = item.Config.Weapon.InfoDatas[j];
                                if (info.TriggerType == EUseTriggerType.Equipe && info.BaseOptions != null &&
                                    info.BaseOptions.Count > 0)
                                {
                                    if (info.ItemCheckList == null || info.ItemCheckList.Count == 0)
                                    {
                                        for (int k = 0; k < info.BaseOptions.Count; k++)
                                        {
                                            ItemBaseOption opt = info.BaseOptions[k];
                                            if (opt is Item_ImmuneDamageOption)
                                            {
                                                Item_ImmuneDamageOption immuneDmgOpt = opt as Item_ImmuneDamageOption;
                                                if (immuneDmgOpt.Data != null && immuneDmgOpt.Data.IsOpen)
                                                {
                                                    if (immuneDmgOpt.Data.ImmuFall || immuneDmgOpt.Data.ImmuMaxDamage)
                                                    {
                                                        role.Data.ImmuneDamageData.GetRecords(item.SourceKey).ForEach(o =>
                                                        {
                                                            if (immuneDmgOpt.Data.ImmuFall && o.ImmuneFall != immuneDmgOpt.Data.ImmuFall)
                                                            {
                                                                o.ImmuneFall = true;
                                                            }

                                                            if (immuneDmgOpt.Data.ImmuMaxDamage &&
                                                                o.ImmuneMaxDamage != immuneDmgOpt.Data.ImmuMaxDamage)
                                                            {
                                                                o.ImmuneMaxDamage = true;
                                                            }
                                                        });
                                                        // As in the buff pass, the first qualifying option
                                                        // ends the scan of that info entry only; other info
                                                        // entries and weapons are still checked.
                                                        break;//目前只支持到单次装备中免崩溃或者免最大伤害一次
                                                    }
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                            }
                        }
                
                    }
                }
                
                //检测装备栏
                if (role.Data.Equips != null)
                {
                    for (int i = 0; i < role.Data.Equips.Count; i++)
                    {
                        MOD_Dynamic_Item item = role.Data.Equips[i];
                        // Equipment slots repeat the weapon pass, but read Config.Equip instead of
                        // Config.Weapon.
                        if (item != null && item.Config != null && item.Config.Equip != null && item.Config.Equip.InfoDatas != null)
                        {
                            for (int j = 0; j < item.Config.Equip.InfoDatas.Count; j++)
                            {
                                ItemConfigInfoData info = item.Config.Equip.InfoDatas[j];
                                if (info.TriggerType == EUseTriggerType.Equipe && info.BaseOptions != null &&
                                    info.BaseOptions.Count > 0)
                                {
                                    if (info.ItemCheckList == null || info.ItemCheckList.Count == 0)
                                    {
                                        for (int k = 0; k < info.BaseOptions.Count; k++)
                                        {
                                            ItemBaseOption opt = info.BaseOptions[k];
                                            if (opt is Item_ImmuneDamageOption)
                                            {
                                                Item_ImmuneDamageOption immuneDmgOpt = opt as Item_ImmuneDamageOption;
                                                if (immuneDmgOpt.Data != null && immuneDmgOpt.Data.IsOpen)
                                                {
                                                    if (immuneDmgOpt.Data.ImmuFall || immuneDmgOpt.Data.ImmuMaxDamage)
                                                    {
                                                        role.Data.ImmuneDamageData.GetRecords(item.SourceKey).ForEach(o =>
                                                        {
                                                            if (immuneDmgOpt.Data.ImmuFall && o.ImmuneFall != immuneDmgOpt.Data.ImmuFall)
                                                            {
                                                                o.ImmuneFall = true;
                                                            }

                                                            if (immuneDmgOpt.Data.ImmuMaxDamage &&
                                                                o.ImmuneMaxDamage != immuneDmgOpt.Data.ImmuMaxDamage)
                                                            {
                                                                o.ImmuneMaxDamage = true;
                                                            }
                                                        });
                                                        break;//目前只支持到单次装备中免崩溃或者免最大伤害一次
                                                    }
                                                }
                                            }
                                            
                                        }
                                    }
                                }
                            }
                        }
                
                    }
                }
            }
            
            /// <summary>
            /// A transfer node is remembered as a key-only MapRecordValue in the hero's event
            /// records. If EventRecords is null, nothing is stored and TransferMapNodeCheck later
            /// returns false.
            /// </summary>
            public static void SaveTransferMapNode(string key)
            {
                //创建记录
                List<MapRecordValue> list = SceneHeroData.Info.EventRecords;
                if (list == null)
                {
                    return;
                }

                // Saving the same key again adds nothing, so each key appears at most once in the
                // list.
                if (list.Find(o => o.Key == key) == null)
                {
                    MapRecordValue value = new MapRecordValue();
                    value.Key = key;
                    list.Add(value);
                }
            }
            
            /// <summary>
            /// Returns true only when a record with exactly this key exists. A null list or a
            /// missing key gives false, and the record's values are never read.
            /// </summary>
            public static bool TransferMapNodeCheck(string key)
            {
                List<MapRecordValue> list = SceneHeroData.Info.EventRecords;
                if (list != null)
                {
                    MapRecordValue record = list.Find(o => o.Key == key);
                    if (record != null)
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
                
                return false;
            }
            
            /// <summary>
            /// Movement power is kept in the Count of the record keyed "PowerKey". The record is
            /// created on the first save and overwritten after that; with a null list, the value is
            /// dropped.
            /// </summary>
            public static void SetAndSaveMapPower(int movePower)
            {
                string savePowerKey = "PowerKey";
                List<MapRecordValue> list = SceneHeroData.Info.EventRecords;
                if (list == null)
                {
                    return;
                }

                MapRecordValue record = list.Find(o => o.Key == savePowerKey);
                if (record == null)
                {
                    MapRecordValue value = new MapRecordValue();
                    value.Key = savePowerKey;
                    value.Count = movePower;
                    list.Add(value);
                }
                else
                {
                    record.Count = movePower;
                }
            }
            
            public static int GetTarMapPower()
            {
                string savePowerKey = "PowerKey";
                List<MapRecordValue> list = SceneHeroData.Info.EventRecords;
                if (list == null)
                {
                    return 0;
                }

                // A stored record takes priority over module config, so a power set with
                // SetAndSaveMapPower persists. For example, after SetAndSaveMapPower(3) this
                // returns 3 whatever the module says.
                MapRecordValue record = list.Find(o => o.Key == savePowerKey); 
                if (record == null)
                {
                    int result = 0;
                    // With no stored record, the module's MovePower seeds the value, or 5 when
                    // module config is unavailable. A null record list returns 0 before this point
                    // and saves nothing.
                    StoryModuleData module = BattleHelper.CurModule;
                    if (module != null && module.Config != null && module.Config.Map != null)
                    {
                        result = module.Config.Map.MovePower;
                    }
                    else
                    {
                        Debug.LogError("无法获取到当前模组信息");
                        result = 5;
                    }
                    // The seed is saved, so later calls return it from the record without
                    // consulting the module again.
                    SetAndSaveMapPower(result);
                    return result;
                }
                else
                {
                    return record.Count;
                }
            }
            
            /// <summary>
            /// The max is stored in the Count of the record keyed "MaxPowerKey", in the same list
            /// and by the same create-or-overwrite rule as the power value.
            /// </summary>
            public static void SetAndSaveMapMaxPower(int maxPower)
            {
                string savePowerKey = "MaxPowerKey";
                List<MapRecordValue> list = SceneHeroData.Info.EventRecords;
                if (list == null)
                {
                    return;
                }

                MapRecordValue record = list.Find(o => o.Key == savePowerKey);
                if (record == null)
                {
                    MapRecordValue value = new MapRecordValue();
                    value.Key = savePowerKey;
                    value.Count = maxPower;
                    list.Add(value);
                }
                else
                {
                    record.Count = maxPower;
                }
            }
            
            /// <summary>
            /// With no "MaxPowerKey" record, the max argument is stored and returned, and the
            /// default of 0 is stored too. So a first call without an argument fixes 0, and a later
            /// call passing 10 still returns 0 until SetAndSaveMapMaxPower changes it.
            /// </summary>
            public static int GetTarMapMaxPower(int max = 0)
            {
                string savePowerKey = "MaxPowerKey";
                List<MapRecordValue> list = SceneHeroData.Info.EventRecords;
                if (list == null)
                {
                    return 0;
                }

                MapRecordValue record = list.Find(o => o.Key == savePowerKey); 
                if (record == null)
                {
                    //获取到最大值
                    int result = 0;
                    if (max != 0)
                    {
                        result = max;
                    }
                    SetAndSaveMapMaxPower(result);
                    return result;
                }
                else
                {
                    return record.Count;
                }
            }
            
            /// <summary>
            /// Reads the saved max power but never creates a record, unlike the getters above.
            /// </summary>
            public static int GetDefaultMapPower()
            {
                int power = 0;
                
                string savePowerKey = "MaxPowerKey";
                MapRecordValue savedRecord = null;
                List<MapRecordValue> list = SceneHeroData.Info.EventRecords;
                if (list != null)
                {
                    MapRecordValue record = list.Find(o => o.Key == savePowerKey); 
                    if (record != null)
                    {
                        savedRecord = record;
                    }
                }
                
                StoryModuleData module = BattleHelper.CurModule;
                // The saved max is used only while current module config is available; otherwise 5
                // is returned with an error log, even when a record exists. For example, a saved
                // max of 7 with config available gives 7, and no record with a module MovePower of
                // 6 gives 6.
                if (module != null && module.Config != null && module.Config.Map != null)
                {
                    if (savedRecord != null)
                    {
                        power = savedRecord.Count;
                    }
                    else
                    {
                        power = module.Config.Map.MovePower;
                    }
                    
                }
                else
                {
                    Debug.LogError("无法获取到当前模组信息");
                    power = 5;
                }

                return power;
            }

            /// <summary>
            /// Maps each award type to its text key. Any type not listed in the switch falls back
            /// to its enum name through ToString.
            /// </summary>
            public static string GetLocalizationKey(this PlayerWorksData.ModuleAwardsType type)
            {
                switch (type)
                {
                    case PlayerWorksData.ModuleAwardsType.BestWork:
                        return "最   佳   作   品";
                    case PlayerWorksData.ModuleAwardsType.MostPopular:
                        return "最   受   欢   迎";
                    case PlayerWorksData.ModuleAwardsType.OutstandingWork:
                        return "优   秀   作   品";
                    case PlayerWorksData.ModuleAwardsType.Other:
                        return "其他参与作品";
                    default:
                        return type.ToString();
                }
            }
        #endregion
    }
