/*
 * Stores a player's saved progress for one story module, identified by Key: the endings reached,
 * the space points spent and the saved edition. Most other properties read straight through to the
 * ModuleConfig returned by Config. Config prefers CustomConfig and otherwise looks Key up in
 * HallWorld's module list, caching the result. Install binds Key before Config is read, Reload and
 * AddEnding keep the ending records consistent, and CheckEdition and UpdateEdition compare the
 * saved edition with the configured one.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using Sirenix.OdinInspector;
using DG.Tweening;
using Cinemachine;

/// <summary>
/// 故事模组的存储数据
/// </summary>
public class StoryModuleData : MOD_ES3Data
{
    //模组的当前版本
    public int CurEdition = 0;
    /// <summary>
    /// 当前模组Key
    /// </summary>
    public string Key;
    /// <summary>
    /// 是否为集结模组
    /// </summary>
    [ES3NonSerializable]
    public bool IsHavePartner;

    [LabelText("模组结局列表")]
    public List<ModuleEndingData> Endings = new List<ModuleEndingData>();
    /// <summary>
    /// Caches the lookup by Key; it is filled on the first successful Config read and is not
    /// refreshed afterward.
    /// </summary>
    private ModuleConfig _config;

    /// <summary>
    /// （考虑到如果配置修改而导致数据出错而考虑的转化层）
    /// 当前模组已经消耗的空间点数（当结局做了可重复导致错乱重新计算）
    /// </summary>
    public int CostPoint = 0;
    public ModuleConfig CustomConfig;
    /// <summary>
    /// 模组进度状态
    /// </summary>
    public EModuleProgressState ModuleProgress;
    public bool IsInit = false;
    public ModuleConfig Config
    {
        get
        {
            // A CustomConfig always takes priority and is never cached, so assigning one takes
            // effect on the next read.
            if (CustomConfig != null)
            {
                return CustomConfig;
            }
            if (_config == null)
            {
                // If no config has a matching ModuleKey, _config stays null and the search runs
                // again on every later read.
                _config = HallWorld.Instance.ModuleCfgs.Find(o => o.ModuleKey == Key);

            }
            return _config;
        }
    }
    public MOD_Pack_TransferMap TransferMapConfig
    {
        get
        {
            // Returns a new, empty map instead of null when there is no config.
            if (Config == null)
            {
                return new MOD_Pack_TransferMap();
            }
            return Config.TransferMap;
        }
    }

    /// <summary>
    /// 是否锁定
    /// </summary>
    public bool IsLock
    {
        get
        {
            // This property and the IntroduceConfig properties below read Config without a null
            // check, so they require a config to exist for Key.
            return Config.IsLock;
        }
    }
    /// <summary>
    /// 模组专属音效
    /// </summary>
    public AudioResourceReference ModuleBGM
    {
        get
        {
            if (Config.IntroduceConfig == null || Config.IntroduceConfig.Audio == null)
            {
                return null;
            }
            return Config.IntroduceConfig.Audio.AudioReference;
        }
    }
    /// <summary>
    /// 模组限制度
    /// </summary>
    public EModuleLimit ModuleLimit
    {
        get
        {
            return Config.IntroduceConfig.Freedom;
        }
    }
    /// <summary>
    /// 模组时长
    /// </summary>
    public EModuleDuration ModuleDuration
    {
        get
        {
            return Config.IntroduceConfig.Duration;
        }
    }
    public List<EModuleRecommend> Recommends
    {
        get
        {
            return Config.IntroduceConfig.Recommends;
        }
    }
    /// <summary>
    /// 模组所属年代
    /// </summary>
    public EModuleYear ModuleYear
    {
        get
        {
            return Config.IntroduceConfig.Year;
        }
    }
    public bool IsGuide
    {
        get
        {
            return Config.IsGuide;
        }
    }
    public bool IsTutorial
    {
        get
        {
            return Config.IsTutorial;
        }
    }
    public bool IsPrefab
    {
        get
        {
            return ModuleLimit == EModuleLimit.Prefab;
        }
    }
    public bool IsNoConsume
    {
        get
        {
            // For example, with MaxSpacePointCost 10, a CostPoint of 10 or more makes this true;
            // CostPoint only grows through AddCostPoint and only returns to 0 through Clear.
            return CostPoint >= BattleConfig.Instance.MaxSpacePointCost;
        }
    }

    /// <summary>
    /// 模组是否开启传送图模式
    /// </summary>
    public bool TransferMapOn
    {
        get
        {
            if (Config == null)
            {
                return false;
            }
            return Config.IsTransferMapOn;
        }
    }

    /// <summary>
    /// 模组可联机的队伍人数上限
    /// </summary>
    public int TeamCount
    {
        get
        {
            if (Config == null)
            {
                return 0;
            }
            return Config.TeamLimit;
        }
    }
    public LocalizationKeyData Name
    {
        get
        {
            // Each link in the chain is checked, and an empty LocalizationKeyData is returned when
            // any of them is missing.
            if (Config != null && Config.IntroduceConfig != null && Config.IntroduceConfig.Localization_Name != null)
            {
                return Config.IntroduceConfig.Localization_Name;
            }
            return new LocalizationKeyData();
        }
    }

    public void Install(string key)
    {
        // Only the first call binds the key; later calls leave Key unchanged, even with a
        // different argument.
        if (IsInit)
        {
            return;
        }
        this.Key = key;
        IsInit = true;
    }

    public void AddCostPoint(int value)
    {
        CostPoint += value;
    }
    /// <summary>
    /// 版本变化时会调用这个针对内部多语言键值数据不对的处理
    /// </summary>
    public void Reload()
    {
        // Each ending missing its name data gets it from its plain Name. Each clue whose key data
        // is null or has an empty TargetKey is rebuilt from ConfigKey or DesKey, using the same
        // string as both key and text.
        for (int i = 0; i < Endings.Count; i++)
        {
            ModuleEndingData end = Endings[i];
            if (end.NameKeyData == null)
            {
                end.NameKeyData = new LocalizationKeyData() { TargetKey = end.Name, InputText = end.Name };
            }

            for (int j = 0; j < end.ClueList.Count; j++)
            {
                GetClueRecord clue = end.ClueList[j];
                if (clue.ClueKeyData == null ||
                    (clue.ClueKeyData != null && string.IsNullOrEmpty(clue.ClueKeyData.TargetKey)))
                {
                    clue.ClueKeyData = new LocalizationKeyData() { TargetKey = clue.ConfigKey, InputText = clue.ConfigKey };
                }
                if (clue.DesKeyData == null ||
                    (clue.DesKeyData != null && string.IsNullOrEmpty(clue.DesKeyData.TargetKey)))
                {
                    clue.DesKeyData = new LocalizationKeyData() { TargetKey = clue.DesKey, InputText = clue.DesKey };
                }
            }
        }
    }

    public void AddEnding(ModuleEndingData ending)
    {
        if (ending == null)
            return;
        if (Endings == null)
        {
            Endings = new List<ModuleEndingData>();
        }
        // Endings match on the localized value of their names. An ending without NameKeyData never
        // matches, so it is always appended, and only the first match is replaced.
        var old = Endings.Find(o=>o.NameKeyData != null && ending.NameKeyData != null && o.NameKeyData.GetValue() == ending.NameKeyData.GetValue());
        if (old != null)
        {
            Endings.Remove(old);
        }
        Endings.Add(ending);
        
    }

    /// <summary>
    /// 是否已有同样的结局
    /// </summary>
    /// <param name="key"></param>
    public bool EndingCheck(string key)
    {
        if (Endings == null || Endings.Count == 0)
            return false;
        if (Endings.Find(o => o.EndingKey == key) != null)
        {
            return true;
        }
        return false;
    }

    public int CheckEdition()
    {
        // Returns -1 when the save is older than the config, 1 when it is newer and 0 when they
        // are equal; for example, CurEdition 2 against EditionKey 3 gives -1.
        if (CurEdition < Config.EditionKey)
        {
            return -1;
        }
        else if(CurEdition > Config.EditionKey)
        {
            return 1;
        }
        return 0;
    }

    public void UpdateEdition()
    {
        this.CurEdition = Config.EditionKey;
    }
    public void Clear()
    {
        // Resets only the spent points; endings, key and edition are kept.
        CostPoint = 0;
    }
}
