/*
 * Holds one recorded ending of a module: its identifying keys, localized name and description,
 * scores, the ID lists it awards and the clues it gathered. Create fills every field except Name
 * and DesList from its arguments, then calls Fresh. Fresh derives any missing localization data,
 * turning the older plain Name and DesList fields into key data. GetEndingKey then picks the best
 * identifier that is available.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ModuleEndingData : MOD_ES3Data
{
    /// <summary>
    /// 所属模组ID
    /// </summary>
    public string ModuleKey;
    /// <summary>
    /// 结局编号
    /// </summary>
    public string EndingKey;
    /// <summary>
    /// 结局名称
    /// </summary>
    public string Name;
    /// <summary>
    /// 结局名称多语言键值
    /// </summary>
    public LocalizationKeyData NameKeyData;
    /// <summary>
    /// （弃用）结局描述
    /// </summary>
    public List<string> DesList;
    /// <summary>
    /// 结局描述多语言键值
    /// </summary>
    public List<LocalizationKeyData> DesKeyDataList;
    /// <summary>
    /// 金币量
    /// </summary>
    public int Coin;
    /// <summary>
    /// 物品分
    /// </summary>
    public int ItemPoint;
    /// <summary>
    /// 空间点数
    /// </summary>
    public int SpacePoint;
    /// <summary>
    /// 神话体系ID
    /// </summary>
    public List<int> MythologiyList = new List<int>();
    /// <summary>
    /// 性格特质ID
    /// </summary>
    public List<int> TraitList = new List<int>();
    /// <summary>
    /// 旧日支配者ID
    /// </summary>
    public List<int> GreatOldOnesList = new List<int>();
    /// <summary>
    /// 法术ID
    /// </summary>
    public List<int> GetMagicList = new List<int>();
    /// <summary>
    /// 是否为真结局
    /// </summary>
    public bool IsReal = true;
    /// <summary>
    /// 获得的线索列表
    /// </summary>
    public List<GetClueRecord> ClueList = new List<GetClueRecord>();
    /// <summary>
    /// 高亮标记ID列表
    /// </summary>
    public List<int> HighLightList = new List<int>();
    public void Create(string endingKey,LocalizationKeyData name,List<LocalizationKeyData> des, int spacePoint,List<int> _mythologiyList, int itemPoint, List<GetClueRecord> clueList,List<int> highLightList,List<int> traits,string moduleKey, int coin,List<int> _greatOldOnesList,bool isReal,List<int> magicList)
    {
        IsReal = isReal;
        ModuleKey = moduleKey;
        NameKeyData = name;
        DesKeyDataList = des;
        MythologiyList = _mythologiyList;
        ItemPoint = itemPoint;
        ClueList = clueList;
        HighLightList = highLightList;
        TraitList = traits;
        SpacePoint = spacePoint;
        Coin = coin;
        GreatOldOnesList = _greatOldOnesList;
        GetMagicList = magicList;
        EndingKey = endingKey;
        // Fresh runs last, so a null name argument or an empty description list can still be
        // rebuilt from the legacy Name and DesList fields.
        Fresh();
    }

    public void Fresh()
    {
        if (NameKeyData == null)
        {
            // Only the plain Name string is known here, so it serves as both the lookup key and
            // the displayed text.
            NameKeyData = new LocalizationKeyData() { TargetKey = Name,InputText = Name };
        }
        if (string.IsNullOrEmpty(EndingKey))
        {
            // An empty EndingKey is derived from the name's TargetKey through LocalizationHandler
            // with the "Chinese" argument, so it relies on NameKeyData having been set just above.
            EndingKey = Singleton<LocalizationHandler>.Instance.GetValue(string.Empty, NameKeyData.TargetKey, "Chinese", string.Empty);
        }

        if (DesKeyDataList == null || DesKeyDataList.Count == 0)
        {
            // Existing description key data is never overwritten. Each legacy DesList string
            // becomes a TargetKey, and its InputText is looked up from LocalizationHandler.
            if (DesList != null && DesList.Count>0)
            {
                DesKeyDataList = DesList.Select<string, LocalizationKeyData>((Func<string, LocalizationKeyData>)(o => new LocalizationKeyData()
                {
                    TargetKey = o,
                    InputText = Singleton<LocalizationHandler>.Instance.GetValue(o, string.Empty),
                })).ToList<LocalizationKeyData>();
            }
        }
    }

    public string GetEndingKey()
    {
        // Falls back from EndingKey to the name's InputText, and finally to an empty string when
        // both are missing.
        if (!string.IsNullOrEmpty(EndingKey))
        {
            return EndingKey;
        }
        else if(NameKeyData != null)
        {
            return NameKeyData.InputText;
        }
        return "";
    }
}
