/*
 * Defines the save-side records of the private archive: ending records, per-module wrappers, plot
 * history, and RoleLibraryData, the archive entry that owns them all. RoleLibraryData gets a fresh
 * unique key when created. It gains ending records through AddExperience or InheritExperience and
 * keeps plot histories and fake-ending keys alongside them. After older data loads, Reload and
 * EndingExperienceData.Fresh fill in missing localization keys from the plain strings still
 * stored. InheritExperience also changes the role's traits, magic and gold before it stores the
 * new record.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using System.Linq;
using Game;
using UnityEngine;

/// <summary>
/// 结局记录数据
/// </summary>
public class EndingExperienceData : MOD_ES3Data
{
    //结局名称
    public string Name;
    // 多语言
    public LocalizationKeyData NameKeyData;
    // 对应结局编号
    public string EndingKey;

    /// <summary>
    /// 结局描述
    /// </summary>
    public List<string> DesList = new List<string>();

    /// <summary>
    /// 多语言描述数据
    /// </summary>
    public List<LocalizationKeyData> DesKeyDataList;

    /// <summary>
    /// 神话物品列表（只存储Id）
    /// </summary>
    public List<int> MythologiyList = new List<int>();

    /// <summary>
    /// 获得的时限点
    /// </summary>
    public int SpacePoint;

    /// <summary>
    /// 获得的随机物品点
    /// </summary>
    public int ItemPoint;

    /// <summary>
    /// 线索列表记录
    /// </summary>
    public List<GetClueRecord> ClueList = new List<GetClueRecord>();

    /// <summary>
    /// 能力列表记录
    /// </summary>
    public List<int> HighLightList = new List<int>();

    /// <summary>
    /// 特质列表记录
    /// </summary>
    public List<int> TraitList = new List<int>();

    /// <summary>
    /// 掌控者列表记录
    /// </summary>
    public List<int> GreatOldOnesList = new List<int>();

    /// <summary>
    /// 获得的魔法列表
    /// </summary>
    public List<int> GetMagicList = new List<int>();

    /// <summary>
    /// 是否是真结局
    /// </summary>
    public bool IsReal = true;

    /// <summary>
    /// 根据现有结局数据构建
    /// </summary>
    public void Create(string key, LocalizationKeyData name, List<LocalizationKeyData> desList, int spacePoint, List<int> _mythologiyList, int itemPoint, List<GetClueRecord> clueList,
        List<int> highLightList, List<int> traitList, List<int> _greatOldOnesList, bool isReal, string oldName, List<string> oldDescList, List<int> magicList)
    {
        // Stores each argument as given, and the lists are kept by reference, so later changes to
        // the caller's lists also show up in this record. The key argument goes to EndingKey,
        // while oldName and oldDescList fill the plain Name and DesList fields.
        NameKeyData = name;
        DesKeyDataList = desList;
        SpacePoint = spacePoint;
        MythologiyList = _mythologiyList;
        ItemPoint = itemPoint;
        ClueList = clueList;
        HighLightList = highLightList;
        TraitList = traitList;
        GreatOldOnesList = _greatOldOnesList;
        IsReal = isReal;
        Name = oldName;
        DesList = oldDescList;
        // 初始化结局名称和id
        EndingKey = key;
        GetMagicList = magicList;
    }

    /// <summary>
    /// 刷新本地化数据
    /// </summary>
    public void Fresh()
    {
        // This block must run first so that NameKeyData is non-null when the EndingKey lookup
        // below reads its TargetKey. An existing NameKeyData is kept even if Name has since
        // changed.
        if(NameKeyData == null)
        {
            // 刷新结局名称
            NameKeyData = new LocalizationKeyData()
            {
                TargetKey = Name,
                InputText = Name
            };
        }
        // 未设置结局Key 则自动生成一个Key
        if(string.IsNullOrEmpty(EndingKey))
        {
            // 根据结局名称的多语言key获取结局Key
            EndingKey = LocalizationHandler.Instance.GetValue(String.Empty, NameKeyData.TargetKey, "Chinese");
        }
        // 重连含本地化数据
        if(DesKeyDataList == null || DesKeyDataList.Count == 0)
        {
            // Descriptions are rebuilt only when no localized list exists and plain strings do.
            // For DesList [a, b] this creates two entries whose TargetKey and InputText are a and
            // b; with both lists null or empty, DesKeyDataList stays as it was.
            if(DesList != null && DesList.Count > 0)
            {
                DesKeyDataList = new List<LocalizationKeyData>(DesList.Select(o => new LocalizationKeyData()
                {
                    TargetKey = o,
                    InputText = o
                }));
            }
        }
    }
}

/// <summary>
/// 单独某个模组通关信息
/// </summary>
public class ModuleExperienceData : MOD_ES3Data
{
    /// <summary>
    /// 模组Key
    /// </summary>
    public string ModuleKey;

    /// <summary>
    /// Starts with an empty EndingExperienceData so a new wrapper does not begin with null Data,
    /// though later assignments can still set it to null.
    /// </summary>
    public EndingExperienceData Data = new EndingExperienceData();
}

/// <summary>
/// 模组Avg剧情记录信息
/// </summary>
public class AvgModuleHistoryData : MOD_ES3Data
{
    /// <summary>
    /// 模组Key
    /// </summary>
    public string ModuleKey;

    /// <summary>
    /// 模组剧情记录
    /// </summary>
    public List<BasePlotViewData> TextRecordDatas = new List<BasePlotViewData>();
}

/// <summary>
/// 游戏正式存档信息
/// </summary>
public class RoleSaveData : MOD_ES3Data
{
    /// <summary>
    /// 存档唯一ID
    /// </summary>
    public string SaveKey;

    /// <summary>
    /// 角色存档数据
    /// </summary>
    public PlayerSaveRecord SaveRecord = new PlayerSaveRecord();
}

/// <summary>
/// 游戏中的私人档案库
/// </summary>
public class RoleLibraryData : MOD_ES3Data
{
    /// <summary>
    /// “回来的人”的全局唯一id
    /// </summary>
    public string Key;

    /// <summary>
    /// 角色基础数据
    /// </summary>
    public HeroRoleData BaseData = new HeroRoleData();

    /// <summary>
    /// 角色的结局经历数据列表
    /// </summary>
    public List<ModuleExperienceData> Experiences = new List<ModuleExperienceData>();

    /// <summary>
    /// 角色的模组剧情记录历史
    /// </summary>
    public List<AvgModuleHistoryData> AvgHistorys = new List<AvgModuleHistoryData>();

    /// <summary>
    /// 角色的规则模组线索历史
    /// </summary>
    public List<MOD.RuleModuleClueRecord> RuleModuleClueDatas = new List<MOD.RuleModuleClueRecord>();

    /// <summary>
    /// 角色的在各个模组中达成的伪装结局
    /// </summary>
    public List<string> FakeEndings = new List<string>();

    /// <summary>
    /// 角色的在各个模组中的战斗失败记录
    /// </summary>
    public List<string> Fails = new List<string>();

    /// <summary>
    /// 构造函数
    /// </summary>
    public RoleLibraryData()
    {
        // 生成唯一id
        Guid guid = Guid.NewGuid();
        // Guid.ToString gives 32 hex digits joined by four hyphens; removing the hyphens and
        // upper-casing yields a 32-character key made of digits and A to F.
        Key = guid.ToString().Replace("-", "").ToUpper();
    }

    /// <summary>
    /// 根据模组key获得对应模组的结局数据
    /// </summary>
    public ModuleExperienceData GetExperience(string moduleKey)
    {
        // An empty or null key yields a new blank record rather than null, while an unknown
        // non-empty key yields null from Find, so callers must handle both results.
        if(string.IsNullOrEmpty(moduleKey))
        {
            return new ModuleExperienceData();
        }

        return Experiences.Find(o => o.ModuleKey == moduleKey);
    }

    /// <summary>
    /// 读取重载此私人档案库全局数据 在需要重载更新的地方进行使用
    /// </summary>
    public void Reload()
    {
        // Walks every clue of every stored ending and rebuilds a clue's name or description key
        // data when it is missing or its TargetKey is empty, using ConfigKey or DesKey as both key
        // and input text. Entries that already have a TargetKey are left untouched, so repeated
        // calls change nothing further.
        if (Experiences != null)
        {
            for (int i = 0; i < Experiences.Count; i++)
            {
                ModuleExperienceData eEx = Experiences[i];
                if(eEx.Data != null && eEx.Data.ClueList != null)
                {
                    for (int j = 0; j < eEx.Data.ClueList.Count; j++)
                    {
                        GetClueRecord getRecord = eEx.Data.ClueList[j];
                        if (getRecord.ClueKeyData == null || (getRecord.ClueKeyData != null && string.IsNullOrEmpty(getRecord.ClueKeyData.TargetKey)))
                        {
                            getRecord.ClueKeyData = new LocalizationKeyData()
                            {
                                TargetKey = getRecord.ConfigKey,
                                InputText = getRecord.ConfigKey
                            };
                        }

                        if (getRecord.DesKeyData == null || (getRecord.DesKeyData != null && string.IsNullOrEmpty(getRecord.DesKeyData.TargetKey)))
                        {
                            getRecord.DesKeyData = new LocalizationKeyData()
                            {
                                TargetKey = getRecord.DesKey,
                                InputText = getRecord.DesKey
                            };
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 添加一个结局经历进私人档案库
    /// </summary>
    public void AddExperience(string moduleKey, EndingExperienceData data)
    {
        // 添加结局经历数据
        ModuleExperienceData eData = new ModuleExperienceData();
        eData.ModuleKey = moduleKey;
        eData.Data = data;
        // Only the first record for a module is stored: if one already exists, the new data is
        // discarded and the old record kept. The fake-ending removal below runs in both cases.
        if (Experiences.Find(o => o.ModuleKey == moduleKey) == null)
        {
            Experiences.Add(eData);
        }

        //移除该模块下的伪装结局 如果有
        RemoveFakeEnding(moduleKey);
    }


    /// <summary>
    /// 添加一个伪装结局记录
    /// </summary>
    public void AddFakeEnding(string key)
    {
        // Keeps FakeEndings free of duplicates, which is why a single Remove call in
        // RemoveFakeEnding is enough to clear a key.
        if (!FakeEndings.Contains(key))
        {
            FakeEndings.Add(key);
        }
    }

    /// <summary>
    /// 移除一个伪装结局记录
    /// </summary>
    public void RemoveFakeEnding(string key)
    {
        if (FakeEndings.Contains(key))
        {
            FakeEndings.Remove(key);
        }
    }

    /// <summary>
    /// 检测伪装结局列表中是否有指定的结局记录
    /// </summary>
    public bool FakeEndingCheck(string key)
    {
        return FakeEndings.Contains(key);
    }

    /// <summary>
    /// 添加模组Avg剧情记录数据
    /// </summary>
    public void AddAvgHistoryData(string moduleKey, List<BasePlotViewData> recordData)
    {
        // 添加模组剧情记录经历数据
        AvgModuleHistoryData eData = new AvgModuleHistoryData();
        eData.ModuleKey = moduleKey;
        // Always appends a new history entry, even when the module already has one;
        // GetAvgModuleHistory returns the earliest match, so later entries for the same module are
        // not returned by it.
        eData.TextRecordDatas.AddRange(recordData);
        AvgHistorys.Add(eData);
    }

    /// <summary>
    /// 从指定的结局数据中继承并生成新的通关记录
    /// </summary>
    /// <param name="inheritData">待继承数据</param>
    public async void InheritExperience(ModuleEndingData inheritData)
    {
        // Declared async void, so callers cannot await it; the record is added to Experiences only
        // after the awaited trait, magic and gold steps have all finished.
        ModuleExperienceData experience = new ModuleExperienceData();
        experience.ModuleKey = inheritData.ModuleKey;

        ModuleEndingData endingData = inheritData;

        EndingExperienceData data = new EndingExperienceData();

        /////////////////////////////////////////////////继承数据开始

        //继承特质
        for (int i = 0; i < endingData.TraitList.Count; i++)
        {
            // Traits are applied to BaseData one at a time, each awaited before the next.
            await TraitHelper.AddTrait(BaseData, endingData.TraitList[i], true, false, false);
        }

        // The new BattleRole is linked both ways with BaseData before the magic loop, because
        // AddMagicSkill is called on this role; any earlier BaseData.Role is replaced.
        BattleRole role = new BattleRole();
        BaseData.Role = role;
        role.Data = BaseData;

        //继承魔法
        for(var i = 0; i < endingData.GetMagicList.Count; i++)
        {
            int _tempId = endingData.GetMagicList[i];
            // The ending data's hash code, as a string, is passed as the second argument for every
            // magic skill added from this ending.
            await role.AddMagicSkill(_tempId, endingData.GetHashCode().ToString());
        }

        //继承硬币
        await BaseData.ChangeAttr(true, new MOD.ChangeAttrData(ERoleExtraAttribute.Gold, $"{endingData.Coin}"));

        /////////////////////////////////////////////////继承数据结束

        /////////////////////////////////////////////////赋值结局数据

        //根据结局数据生成对应的结局记录
        data.Create(endingData.EndingKey, endingData.NameKeyData, endingData.DesKeyDataList, endingData.SpacePoint, endingData.MythologiyList, endingData.ItemPoint,
            endingData.ClueList, endingData.HighLightList, endingData.TraitList, endingData.GreatOldOnesList, inheritData.IsReal,
            endingData.Name, endingData.DesList, endingData.GetMagicList);

        experience.Data = data;
        // Unlike AddExperience, this appends without checking for an existing record of the same
        // module and leaves FakeEndings untouched.
        Experiences.Add(experience);
    }

    /// <summary>
    /// 根据模组key查找对应的模组Avg剧情记录历史数据
    /// </summary>
    public AvgModuleHistoryData GetAvgModuleHistory(string moduleKey)
    {
        // Returns null for an empty key, an empty or null history list, or no match; otherwise it
        // returns the first history whose ModuleKey equals the key.
        if (string.IsNullOrEmpty(moduleKey))
        {
            return null;
        }

        if (AvgHistorys == null || AvgHistorys.Count <= 0)
        {
            return null;
        }

        AvgModuleHistoryData targetHistory = null;

        // 查找模组剧情记录经历数据
        for (int i = 0; i < AvgHistorys.Count; i++)
        {
            if (AvgHistorys[i].ModuleKey == moduleKey)
            {
                targetHistory = AvgHistorys[i];
                break;
            }
        }

        return targetHistory;
    }


    /// <summary>
    /// 检测是否存在指定的通关结局记录
    /// </summary>
    public bool CheackModuleEnding(string moduleKey)
    {
        // True when at least one ending record exists for the module key; a null key matches only
        // records whose ModuleKey is also null.
        if (Experiences.Find(o => o.ModuleKey == moduleKey) != null)
        {
            return true;
        }

        return false;
    }
}
