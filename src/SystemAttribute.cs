/*
 * Holds per-role rule settings and modifier collections built on MOD_ES3Data. SystemAttribute
 * packs its overridable numeric settings into one string, AttributeSaveStr, through
 * SystemAttributeToSaveStr, and rebuilds them from that string through SaveStrToData. The packing
 * step hands each packed field to a SaveRoleBackupData and nulls it on this object, so those
 * fields stay null until something assigns them again. Five classes keep records tagged with a
 * SourceKey: Add appends one record per call, and Remove drops every record with a matching key,
 * so a source can add an effect and later withdraw it. OverrideConceptTraitEffectData instead
 * replaces records by key and keeps them sorted by priority.
 */
using Game;
using Sirenix.OdinInspector;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 系统属性
/// </summary>
public class SystemAttribute : MOD_ES3Data
{
    /// <summary>
    /// 最大SAN
    /// </summary>
    public VariableData<int> MaxSan = new VariableData<int>(100);

    /// <summary>
    /// 新人理智消耗值
    /// </summary>
    public VariableData<int> NewPersonUseSan = new VariableData<int>(7);

    /// <summary>
    /// 触发概念特质时恢复理智的值
    /// </summary>
    public VariableData<int> AddConceptRecoverSan = new VariableData<int>();

    /// <summary>
    /// SAN值检定失败系数
    /// </summary>
    public VariableData<float> SanCheckFailRatio = new VariableData<float>(1f);

    /// <summary>
    /// 事件选项限制数据
    /// </summary>
    public EventSelectLimitData Limit = new EventSelectLimitData();

    /// <summary>
    /// 大成功判定下限
    /// </summary>
    public VariableData<int> GreatSuccessBorder = new VariableData<int>();

    /// <summary>
    /// 大失败判定下限
    /// </summary>
    public VariableData<int> GreatFailBorder = new VariableData<int>();

    /// <summary>
    /// 是否能吃食物
    /// </summary>
    public VariableBool IsCanFood = new VariableBool();

    /// <summary>
    /// SAN值阶段数据
    /// </summary>
    public SanStateRangeData SanRangeData = new SanStateRangeData();

    /// <summary>
    /// 重骰需要消耗的成长值数
    /// </summary>
    public VariableData<int> AddDiceAgainConsume = new VariableData<int>();

    /// <summary>
    /// 是否能被治疗
    /// </summary>
    public VariableBool CanBeHealed = new VariableBool();

    /// <summary>
    /// 是否能被搜索物品
    /// </summary>
    public VariableBool CanBeSearchedItems = new VariableBool();

    /// <summary>
    /// 是否能触发概念特质
    /// </summary>
    public VariableBool CanTriggerConceptTrait = new VariableBool();

    /// <summary>
    /// 系统属性转存档使用的字符串
    /// </summary>
    public string AttributeSaveStr;

    /// <summary>
    /// 将系统属性转成为存档使用的字符串
    /// </summary>
    public void SystemAttributeToSaveStr(SaveRoleBackupData SaveBackUpData)
    {
        // Reset first so each call rebuilds the string from scratch. A field nulled by an earlier
        // call fails its null check below, so calling this twice without restoring the fields
        // yields a shorter string.
        AttributeSaveStr = string.Empty;

        // Each saveable field becomes one segment made of its key, ClassDataSymbol and its value
        // string. A field that is null or fails the check stays in place and adds nothing.
        if (MaxSan != null && SaveGameDataTool.CheckVariableDataIntCanSave(MaxSan))
        {
            string MaxSanSaveStr = "MS" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(MaxSan);

            // The field object moves to the backup and is cleared here. After this method, packed
            // fields are reachable only through SaveBackUpData, and code reading MaxSan must
            // expect null.
            SaveBackUpData.MaxSanBackup = MaxSan;
            MaxSan = null;

            AttributeSaveStr += MaxSanSaveStr;

        }

        if (NewPersonUseSan != null && SaveGameDataTool.CheckVariableDataIntCanSave(NewPersonUseSan))
        {
            string NewPersonUseSanSaveStr = "NS" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(NewPersonUseSan);

            SaveBackUpData.NewPersonUseSanBackup = NewPersonUseSan;
            NewPersonUseSan = null;

            // The separator is added only when a segment already exists, so the string never
            // begins with it. For example, if only MaxSan and GreatFailBorder pass, the result is
            // MS, symbol, value, separator, GF, symbol, value.
            if (!string.IsNullOrEmpty(AttributeSaveStr))
            {
                AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            }

            AttributeSaveStr += NewPersonUseSanSaveStr;

        }

        if (AddConceptRecoverSan != null && SaveGameDataTool.CheckVariableDataIntCanSave(AddConceptRecoverSan))
        {
            string AddConceptRecoverSanSaveStr = "AR" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(AddConceptRecoverSan);

            SaveBackUpData.AddConceptRecoverSanBackup = AddConceptRecoverSan;
            AddConceptRecoverSan = null;

            if (!string.IsNullOrEmpty(AttributeSaveStr))
            {
                AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            }

            AttributeSaveStr += AddConceptRecoverSanSaveStr;

        }

        // The ratio is a float but goes through the same check and value writer as the int fields.
        // SaveStrToData reads its key SF back with the float parser.
        if (SanCheckFailRatio != null && SaveGameDataTool.CheckVariableDataIntCanSave(SanCheckFailRatio))
        {
            string SanCheckFailRatioSaveStr = "SF" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(SanCheckFailRatio);

            SaveBackUpData.SanCheckFailRatioBackup = SanCheckFailRatio;
            SanCheckFailRatio = null;

            if (!string.IsNullOrEmpty(AttributeSaveStr))
            {
                AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            }

            AttributeSaveStr += SanCheckFailRatioSaveStr;

        }

        if (GreatSuccessBorder != null && SaveGameDataTool.CheckVariableDataIntCanSave(GreatSuccessBorder))
        {
            string GreatSuccessBorderSaveStr = "GB" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(GreatSuccessBorder);

            SaveBackUpData.GreatSuccessBorderBackup = GreatSuccessBorder;
            GreatSuccessBorder = null;

            if (!string.IsNullOrEmpty(AttributeSaveStr))
            {
                AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            }

            AttributeSaveStr += GreatSuccessBorderSaveStr;
        }

        if (GreatFailBorder != null && SaveGameDataTool.CheckVariableDataIntCanSave(GreatFailBorder))
        {

            string GreatFailBorderSaveStr = "GF" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(GreatFailBorder);

            SaveBackUpData.GreatFailBorderBackup = GreatFailBorder;
            GreatFailBorder = null;

            if (!string.IsNullOrEmpty(AttributeSaveStr))
            {
                AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            }

            AttributeSaveStr += GreatFailBorderSaveStr;
        }

        // The range object is checked as a whole first. Then each of its three limits is written
        // as its own segment (SL, SU, SN) under the same per-field check.
        if (SanRangeData != null && SaveGameDataTool.CheckSanStateRangeDataCanSave(SanRangeData))
        {
            if (SanRangeData.SanCollapseUpperLimit != null && SaveGameDataTool.CheckVariableDataIntCanSave(SanRangeData.SanCollapseUpperLimit))
            {
                string SanCollapseUpperLimitSaveStr = "SL" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(SanRangeData.SanCollapseUpperLimit);
               
                if (!string.IsNullOrEmpty(AttributeSaveStr))
                {
                    AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }

                AttributeSaveStr += SanCollapseUpperLimitSaveStr;
            }

            if (SanRangeData.SanWeakUpperLimit != null && SaveGameDataTool.CheckVariableDataIntCanSave(SanRangeData.SanWeakUpperLimit))
            {
                string SanWeakUpperLimitSaveStr = "SU" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(SanRangeData.SanWeakUpperLimit);

 
                if (!string.IsNullOrEmpty(AttributeSaveStr))
                {
                    AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }

                AttributeSaveStr += SanWeakUpperLimitSaveStr;
            }

            if (SanRangeData.SanNormalUpperLimit != null && SaveGameDataTool.CheckVariableDataIntCanSave(SanRangeData.SanNormalUpperLimit))
            {
                string SanNormalUpperLimitSaveStr = "SN" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(SanRangeData.SanNormalUpperLimit);

                if (!string.IsNullOrEmpty(AttributeSaveStr))
                {
                    AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
                }

                AttributeSaveStr += SanNormalUpperLimitSaveStr;


            }

            // Unlike the other fields, the whole range object is backed up and nulled once the
            // outer check passes, even if none of its three limits was written.
            SaveBackUpData.SanRangeDataBackup = SanRangeData;
            SanRangeData = null;

        }

        // Segment order does not matter on load, because SaveStrToData dispatches on each
        // segment's key.
        if (AddDiceAgainConsume != null && SaveGameDataTool.CheckVariableDataIntCanSave(AddDiceAgainConsume))
        {
            string AddDiceAgainConsumeSaveStr = "AD" + SaveGameDataTool.ClassDataSymbol + SaveGameDataTool.GetVariableDataSaveStr(AddDiceAgainConsume);

            SaveBackUpData.AddDiceAgainConsumeBackup = AddDiceAgainConsume;
            AddDiceAgainConsume = null;

            if (!string.IsNullOrEmpty(AttributeSaveStr))
            {
                AttributeSaveStr += SaveGameDataTool.ClassDataSprlitSymbol;
            }

            AttributeSaveStr += AddDiceAgainConsumeSaveStr;

        }


    }

    /// <summary>
    /// 将存档使用的字符串读取出来
    /// </summary>
    public void SaveStrToData()
    {
        // A null or empty string leaves every field as it is, including any field nulled by
        // SystemAttributeToSaveStr.
        if (string.IsNullOrEmpty(AttributeSaveStr))
        {
            return;
        }

        // Splitting on the separator reverses the joining in SystemAttributeToSaveStr, giving one
        // key-value segment per element.
        string[] Temp = AttributeSaveStr.Split(SaveGameDataTool.ClassDataSprlitSymbol);

        if (Temp.Length == 1)
        {
            Temp[0] = AttributeSaveStr.Replace(SaveGameDataTool.ClassDataSprlitSymbol, "");
        }

        for (int i = 0; i < Temp.Length; i++)
        {
            string saveStr = Temp[i];

            string[] StrArray = saveStr.Split(SaveGameDataTool.ClassDataSymbol);

            // A segment must split into exactly one key and one value. A segment with no
            // ClassDataSymbol, or with that symbol also inside the value, is logged and skipped
            // while the remaining segments still load.
            if (StrArray.Length != 2)
            {
                Debug.LogError("解析系统属性失败 :" + saveStr);
                continue;
            }

            string Key = StrArray[0];

            string Value = StrArray[1];

            // Keys absent from the string leave their field untouched. Unknown keys fall to the
            // default branch and are ignored.
            switch (Key)
            {
                case "MS":
                    MaxSan = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "NS":
                    NewPersonUseSan = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "AR":
                    AddConceptRecoverSan = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "SF":
                    // SF is the only key read with the float parser, which matches the float field
                    // it fills.
                    SanCheckFailRatio = SaveGameDataTool.StrToVariableDataFloatData(Value);
                    break;
                case "GB":
                    GreatSuccessBorder = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "GF":
                    GreatFailBorder = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "SL":
                    // Any of SL, SU or SN recreates the range object if the save step nulled it,
                    // so limits missing from the string take the constructor defaults. For
                    // example, a string holding only SL restores that limit, while
                    // SanWeakUpperLimit and SanNormalUpperLimit come back as 29 and 69.
                    if (SanRangeData == null)
                    {
                        SanRangeData = new SanStateRangeData();
                    }

                    SanRangeData.SanCollapseUpperLimit = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "SU":
                    if (SanRangeData == null)
                    {
                        SanRangeData = new SanStateRangeData();
                    }

                    SanRangeData.SanWeakUpperLimit = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "SN":
                    if (SanRangeData == null)
                    {
                        SanRangeData = new SanStateRangeData();
                    }

                    SanRangeData.SanNormalUpperLimit = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                case "AD":
                    AddDiceAgainConsume = SaveGameDataTool.StrToVariableDataIntData(Value);
                    break;
                default:
                    break;
            }

        }

    }
}

/// <summary>
/// san值所处阶段数据
/// </summary>
public class SanStateRangeData : MOD_ES3Data
{
    /// <summary>
    /// The defaults 9, 29 and 69 form three ascending upper bounds. SystemAttribute.SaveStrToData
    /// falls back on them for any limit missing from a save string.
    /// </summary>
    public VariableData<int> SanCollapseUpperLimit = new VariableData<int>(9);
    public VariableData<int> SanWeakUpperLimit = new VariableData<int>(29);
    public VariableData<int> SanNormalUpperLimit = new VariableData<int>(69);

    /// <summary>
    /// The empty constructor leaves the field initializers as the only source of defaults when the
    /// loader creates this object.
    /// </summary>
    public SanStateRangeData()
    {

    }
}

/// <summary>
/// Collects damage-change modifiers per source. Each record pairs a SourceKey with one element, and
/// DamageChangeElements flattens the records into a list of their elements.
/// </summary>
public class DamageChangePercentData : MOD_ES3Data
{
    /// <summary>
    /// 根据条件产生的各伤害类型加减伤万分比
    /// </summary>
    public class DamageChangePercentElement : MOD_ES3Data
    {
        /// <summary>
        /// 是否按照数值增减
        /// </summary>
        public bool ChangeByValue;
        /// <summary>
        /// 自身所受伤害增减百分比
        /// </summary>
        public float Percent;
        /// <summary>
        /// 自身所受伤害增减具体数值
        /// </summary>
        public int ChangeValue;

        /// <summary>
        /// 增减后最少伤害下限
        /// </summary>
        public int FloorDamageValue;

        /// <summary>
        /// 伤害类型
        /// </summary>
        public List<Game.SkillData.EDamageType> DamageTypes = new List<Game.SkillData.EDamageType>();
    }

    /// <summary>
    /// 各伤害类型加减伤万分比集合
    /// </summary>
    [ShowInInspector]
    private List<DamageChangePercentElement> _damageChangeElements = new List<DamageChangePercentElement>();
    [ShowInInspector]
    public List<DamageChangePercentElement> DamageChangeElements
    {
        // Rebuilds the cached list from Records on every read and returns that same instance, so a
        // list held from an earlier read is cleared and refilled by the next read. Contains skips
        // an element already added, so one element object referenced by two records appears once.
        get
        {
            _damageChangeElements.Clear();
            for (int i = 0; i < Records.Count; i++)
            {
                if (!_damageChangeElements.Contains(Records[i].DamageChangeElement))
                    _damageChangeElements.Add(Records[i].DamageChangeElement);
            }
            return _damageChangeElements;
        }
    }


    /// <summary>
    /// Ties an element to the source that added it, so Remove can find the element by key.
    /// </summary>
    public class DamageChangePercentRecord : MOD_ES3Data
    {
        /// <summary>
        /// 添加该伤害类型加减伤万分比的地址
        /// </summary>
        public string SourceKey;
        /// <summary>
        /// 各伤害类型加减伤万分比集合
        /// </summary>
        public DamageChangePercentElement DamageChangeElement;
    }
    [ShowInInspector]
    public List<DamageChangePercentRecord> Records = new List<DamageChangePercentRecord>();


    /// <summary>
    /// 增加一条伤害类型加伤减伤数据
    /// </summary>
    /// <param name="sourceKey">添加地址</param>
    /// <param name="changePercent">伤害增加百分比</param>
    /// <param name="damageTypes">伤害类型</param>
    public void Add(string sourceKey, bool changeByValue, float changePercent, int changeValue, int floorDamageValue, List<Game.SkillData.EDamageType> damageTypes)
    {
        // Every call appends a new record, even if the SourceKey is already present. The
        // damageTypes list is stored by reference, not copied, so later changes to the caller's
        // list show through in the element.
        Records.Add(new DamageChangePercentRecord() { SourceKey = sourceKey, DamageChangeElement = new DamageChangePercentElement()
        {
            ChangeByValue = changeByValue,
            Percent = changePercent,
            ChangeValue = changeValue,
            FloorDamageValue = floorDamageValue,
            DamageTypes = damageTypes,
        } });
    }
    /// <summary>
    /// 移除一条伤害类型加伤减伤数据
    /// </summary>
    /// <param name="sourceKey">添加地址</param>
    public void Remove(string sourceKey)
    {
        // Iterating backwards keeps RemoveAt from shifting records not yet visited. Every record
        // with the key is removed, and an unknown key removes nothing.
        for (int i = Records.Count - 1; i >= 0; i--)
        {
            if (Records[i].SourceKey == sourceKey)
                Records.RemoveAt(i);
        }
    }
}


/// <summary>
/// 角色战斗额外伤害
/// </summary>
public class CommonDamageExtraData : MOD_ES3Data
{
    /// <summary>
    /// 正常反击次数
    /// </summary>
    public VariableData<int> StrickBackCount = new VariableData<int>(1);

    /// <summary>
    /// 正常追击次数
    /// </summary>
    public VariableData<int> PursueAttackCount = new VariableData<int>(1);

    /// <summary>
    /// 额外造成伤害
    /// </summary>
    public List<MOD.AdditionalDamageData> AdditionalDamageDatas = new List<MOD.AdditionalDamageData>();

    /// <summary>
    /// 额外受到伤害
    /// </summary>
    public List<MOD.AdditionalDamageData> AdditionalGetDamageDatas = new List<MOD.AdditionalDamageData>();


}

/// <summary>
/// 战斗时技能固定检定结果取消对应数据
/// </summary>
public class BattleSkillFixedResultData : MOD_ES3Data
{
    /// <summary>
    /// 战斗时固定结果技能的元素
    /// </summary>
    public class BattleSkillFixedResultElement : MOD_ES3Data
    {
        /// <summary>
        /// A skill is identified by Id together with the IsMagic and IsMonsterSkill flags, and
        /// FixedResult is the dice result stored for it.
        /// </summary>
        public int Id;
        public bool IsMagic;
        public bool IsMonsterSkill;
        public EDiceResult FixedResult;
    }
    /// <summary>
    /// 战斗时固定结果技能集合
    /// </summary>
    [ShowInInspector]
    private List<BattleSkillFixedResultElement> _fixedResultElements = new List<BattleSkillFixedResultElement>();
    /// <summary>
    /// Uses the same rebuild-on-read pattern as DamageChangeElements: the shared cached list is
    /// cleared and refilled from Records on each access.
    /// </summary>
    [ShowInInspector]
    public List<BattleSkillFixedResultElement> FixedResultElements
    {
        get
        {
            _fixedResultElements.Clear();
            for (int i = 0; i < Records.Count; i++)
            {
                if (!_fixedResultElements.Contains(Records[i].FixedResultElement))
                    _fixedResultElements.Add(Records[i].FixedResultElement);
            }
            return _fixedResultElements;
        }
    }

    public class BattleSkillFixedResultRecord : MOD_ES3Data
    {
        /// <summary>
        /// 战斗时固定结果技能的地址
        /// </summary>
        public string SourceKey;
        /// <summary>
        /// 战斗时固定结果技能的元素
        /// </summary>
        public BattleSkillFixedResultElement FixedResultElement;
    }
    [ShowInInspector]
    public List<BattleSkillFixedResultRecord> Records = new List<BattleSkillFixedResultRecord>();


    /// <summary>
    /// 添加一条战斗时技能固定检定结果数据
    /// </summary>
    /// <param name="sourceKey">固定战斗结果技能的地址</param>
    /// <param name="id">技能id</param>
    /// <param name="isMagic">是否是法术</param>
    /// <param name="fixedResult">固定技能检定结果</param>
    public void Add(string sourceKey, int id, bool isMagic, bool isMonsterSkill, EDiceResult fixedResult)
    {
        // Appends without looking for an existing record with the same SourceKey or skill, so one
        // skill may appear in several elements.
        Records.Add(new BattleSkillFixedResultRecord()
        {
            SourceKey = sourceKey, FixedResultElement = new BattleSkillFixedResultElement()
            {
                Id = id,
                IsMagic = isMagic,
                IsMonsterSkill = isMonsterSkill,
                FixedResult = fixedResult,
            }
        });
    }
    /// <summary>
    /// 移除一条战斗时技能固定检定结果数据
    /// </summary>
    /// <param name="sourceKey">固定战斗结果技能的地址</param>
    public void Remove(string sourceKey)
    {
        // The backward loop drops every record carrying the key without skipping entries shifted
        // by RemoveAt.
        for (int i = Records.Count - 1; i >= 0; i--)
        {
            if (Records[i].SourceKey == sourceKey)
                Records.RemoveAt(i);
        }
    }
}

/// <summary>
/// 战斗时技能跳过检定数据
/// </summary>
public class BattleSkillSkipDiceCheckData : MOD_ES3Data
{
    /// <summary>
    /// 战斗时技能跳过检定的元素
    /// </summary>
    public class BattleSkillSkipDiceCheckRecord : MOD_ES3Data
    {
        /// <summary>
        /// 添加地址
        /// </summary>
        public string SourceKey;
        /// <summary>
        /// 技能id
        /// </summary>
        public int Id;
        /// <summary>
        /// 是否是法术
        /// </summary>
        public bool IsMagic;
        /// <summary>
        /// 是否是怪物技能
        /// </summary>
        public bool IsMonsterSkill;
    }
    /// <summary>
    /// 战斗时技能跳过检定的技能数据集合
    /// </summary>
    [ShowInInspector]
    public List<BattleSkillSkipDiceCheckRecord> Records = new List<BattleSkillSkipDiceCheckRecord>();


    /// <summary>
    /// 添加一条战斗时技能跳过检定数据
    /// </summary>
    /// <param name="sourceKey">跳过检定技能的地址</param>
    /// <param name="id">技能id</param>
    /// <param name="isMagic">是否是法术</param>
    /// <param name="isMonsterSkill">是否是怪物技能</param>
    public void Add(string sourceKey, int id, bool isMagic, bool isMonsterSkill)
    {
        // Skill identity is stored directly on the record here, with no separate element object
        // and no flattened view.
        Records.Add(new BattleSkillSkipDiceCheckRecord()
        {
            SourceKey = sourceKey, 
            Id = id, 
            IsMagic = isMagic,
            IsMonsterSkill = isMonsterSkill,
        });
    }
    /// <summary>
    /// 移除一条战斗时技能跳过检定数据
    /// </summary>
    /// <param name="sourceKey">跳过检定技能的地址</param>
    public void Remove(string sourceKey)
    {
        // Removes all records with the key, iterating backwards so indices still to be checked do
        // not shift.
        for (int i = Records.Count - 1; i >= 0; i--)
        {
            if (Records[i].SourceKey == sourceKey)
                Records.RemoveAt(i);
        }
    }
}

/// <summary>
/// 探索时技能固定检定结果取消对应数据
/// </summary>
public class ExploreSkillFixedResultData : MOD_ES3Data
{
    /// <summary>
    /// 探索时固定结果技能的元素
    /// </summary>
    public class ExploreSkillFixedResultElement : MOD_ES3Data
    {
        /// <summary>
        /// 探索技能对应的事件选项group id
        /// </summary>
        public int RelationId;
        public EDiceResult FixedResult;
    }
    /// <summary>
    /// 探索时固定结果技能集合
    /// </summary>
    [ShowInInspector]
    private List<ExploreSkillFixedResultElement> _fixedResultElements = new List<ExploreSkillFixedResultElement>();
    /// <summary>
    /// Rebuilt from Records on each read, like the battle version. The returned list is one shared
    /// instance that is reused.
    /// </summary>
    [ShowInInspector]
    public List<ExploreSkillFixedResultElement> FixedResultElements
    {
        get
        {
            _fixedResultElements.Clear();
            for (int i = 0; i < Records.Count; i++)
            {
                if (!_fixedResultElements.Contains(Records[i].FixedResultElement))
                    _fixedResultElements.Add(Records[i].FixedResultElement);
            }
            return _fixedResultElements;
        }
    }

    public class ExploreSkillFixedResultRecord : MOD_ES3Data
    {
        /// <summary>
        /// 探索时固定结果技能的地址
        /// </summary>
        public string SourceKey;
        /// <summary>
        /// 探索时固定结果技能的元素
        /// </summary>
        public ExploreSkillFixedResultElement FixedResultElement;
    }
    [ShowInInspector]
    public List<ExploreSkillFixedResultRecord> Records = new List<ExploreSkillFixedResultRecord>();


    /// <summary>
    /// 添加一条探索时技能固定检定结果数据
    /// </summary>
    /// <param name="sourceKey">固定探索结果技能的地址</param>
    /// <param name="relationId">事件选项group id</param>
    public void Add(string sourceKey, int relationId, EDiceResult fixedResult)
    {
        // Adds one record per call. Duplicate keys stay as separate records until Remove drops
        // them all together.
        Records.Add(new ExploreSkillFixedResultRecord()
        {
            SourceKey = sourceKey,
            FixedResultElement = new ExploreSkillFixedResultElement()
            {
                RelationId = relationId,
                FixedResult = fixedResult,
            }
        });
    }
    /// <summary>
    /// 移除一条探索时技能固定检定结果数据
    /// </summary>
    /// <param name="sourceKey">固定探索结果技能的地址</param>
    public void Remove(string sourceKey)
    {
        // A key with no records leaves the list unchanged.
        for (int i = Records.Count - 1; i >= 0; i--)
        {
            if (Records[i].SourceKey == sourceKey)
                Records.RemoveAt(i);
        }
    }
}

/// <summary>
/// 覆盖触发概念特质效果数据
/// </summary>
public class OverrideConceptTraitEffectData : MOD_ES3Data
{
    /// <summary>
    /// 覆盖触发效果记录
    /// </summary>
    public class OverrideConceptTraitEffectRecord : MOD_ES3Data
    {
        /// <summary>
        /// SourceKey is unique within Records, because AddRecord replaces any existing entry with
        /// the same key.
        /// </summary>
        public string SourceKey;
        public MOD.TraitEventData OverrideData;
        /// <summary>
        /// Records with a higher Priority sort earlier in Records.
        /// </summary>
        public int Priority;
    }

    /// <summary>
    /// 记录集合
    /// </summary>
    public List<OverrideConceptTraitEffectRecord> Records = new List<OverrideConceptTraitEffectRecord>();

    /// <summary>
    /// 添加效果记录
    /// </summary>
    /// <param name="sourceKey">来源</param>
    /// <param name="data">触发数据</param>
    public void AddRecord(string sourceKey, MOD.TraitEventData data, int priority)
    {
        // Null data is ignored entirely and does not remove an existing record for the same key.
        if (data == null)
            return;

        // Removing the old entry first means a second call with the same key replaces its data and
        // priority instead of adding a duplicate.
        var r = Records.Find((o) => { return o.SourceKey == sourceKey; });
        if (r != null)
        {
            Records.Remove(r);
        }

        // The sort compares y against x, giving descending order: records with priorities 1, 5 and
        // 3 end up as 5, 3, 1. List.Sort is not stable, so records with equal priority may change
        // their relative order.
        Records.Add(new OverrideConceptTraitEffectRecord() { SourceKey = sourceKey, OverrideData = data, Priority = priority });
        //按照优先级排序
        Records.Sort((x, y) => y.Priority.CompareTo(x.Priority));
    }

    /// <summary>
    /// 移除效果记录
    /// </summary>
    /// <param name="sourceKey">来源</param>
    public void RemoveRecord(string sourceKey)
    {
        // Removes only the first match, which is enough because AddRecord keeps keys unique.
        var record = Records.Find((o) => { return o.SourceKey == sourceKey; });
        if (record != null)
        {
            Records.Remove(record);
        }
    }

    /// <summary>
    /// 获取效果数据
    /// </summary>
    /// <returns></returns>
    public List<MOD.TraitEventData> GetEffectDatas()
    {
        // Returns null rather than an empty list when there are no records, so callers must test
        // for null. Otherwise it returns a new list of the override data, highest priority first.
        if (Records.Count > 0)
        {
            return Records.Select(o => o.OverrideData).ToList();
        }

        return null;
    }
}

/// <summary>
/// 骰子判定线偏差数据
/// </summary>
public class DiceBorderChangeData : MOD_ES3Data
{
    /// <summary>
    /// 骰子类型
    /// </summary>
    public EDiceResult DiceType;

    /// <summary>
    /// 属性 ,0代表对所有属性判定的判定线增加相应加值
    /// </summary>
    public EHeroAttribute Attribute;

    /// <summary>
    /// 探索技能
    /// </summary>
    public GamePlayEvent.EExploreSkill Skill;

    /// <summary>
    /// 额外属性
    /// </summary>
    public ERoleExtraAttribute ExtraAttr;

    /// <summary>
    /// 变化值
    /// </summary>
    public VariableData<int> ChangeValue = new VariableData<int>();

    /// <summary>
    /// 获取判定线变化值
    /// </summary>
    /// <returns></returns>
    public int GetBorderChangeValue()
    {
        // Returns whatever ChangeValue.Value reports. The per-source entries behind it are changed
        // only through AddValue and RemoveValue.
        return ChangeValue.Value;
    }


    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="value"></param>
    public void AddValue(string sourceKey,int value)
    {
        // Registers the value under sourceKey in ChangeValue, so RemoveValue with the same key can
        // withdraw it later.
        ChangeValue.Add(sourceKey, value);
    }

    /// <summary>
    /// 移除
    /// </summary>
    public void RemoveValue(string sourceKey)
    {
        // Withdraws only the entry registered under this sourceKey; entries from other sources
        // remain.
        ChangeValue.Remove(sourceKey);     
    }

}

/// <summary>
/// 角色属性保底限制数据
/// </summary>
public class AttributeBottomLimitData : MOD_ES3Data
{
    /// <summary>
    /// 添加属性保底地址
    /// </summary>
    public string SourceKey;
    /// <summary>
    /// 属性保底数值
    /// </summary>
    public int BottomValue;
}

/// <summary>
/// 固定伤害类型数据
/// </summary>
public class FixedDamageTypeData : MOD_ES3Data
{
    /// <summary>
    /// 固定的伤害类型
    /// </summary>
    public Game.SkillData.EDamageType DamageType;
    /// <summary>
    /// 添加地址
    /// </summary>
    public string SourceKey;
}

/// <summary>
/// 禁用加减值骰数据
/// </summary>
public class DisableRewardAndPunishDiceData : MOD_ES3Data
{
    /// <summary>
    /// 指定类型
    /// </summary>
    public EDiceValueType DiceValueType;

    /// <summary>
    /// 需要禁用的判定Id
    /// </summary>
    public int CheckId;
    /// <summary>
    /// 禁用奖励骰
    /// </summary>
    public bool DisableRewardDice;
    /// <summary>
    /// 禁用惩罚骰
    /// </summary>
    public bool DisablePunishDice;
    /// <summary>
    /// 记录来源
    /// </summary>
    public string SourceKey;
}

/// <summary>
/// 战斗成功额外获取物品数据
/// </summary>
public class AdditionalBattleSuccessGetItemData : MOD_ES3Data
{
    /// <summary>
    /// 战斗成功额外获取物品记录
    /// </summary>
    public class AdditionalBattleSuccessGetItemRecord : MOD_ES3Data
    {
        /// <summary>
        /// Remove uses this key to withdraw every record the source added.
        /// </summary>
        public string SourceKey;

        /// <summary>
        /// IsRandomGet and RandomGetCount are stored as given; this class does not pick any items
        /// itself.
        /// </summary>
        public bool IsRandomGet;

        public int RandomGetCount;

        public bool RepeatByRoleType;

        public List<ERoleType> RoleTypeLimits = new List<ERoleType>();

        public List<int> Items = new List<int>();
    }

    public List<AdditionalBattleSuccessGetItemRecord> Records = new List<AdditionalBattleSuccessGetItemRecord>();

    public void Add(string sourceKey, List<int> items, bool isRandomGet ,int randomGetCount, bool repeatByRoleType,List<ERoleType> roleTypeLimits)
    {
        // Appends one record per call and stores the items and roleTypeLimits lists by reference,
        // so later changes to those lists show through. Passing null replaces the empty-list
        // defaults with null.
        Records.Add(new AdditionalBattleSuccessGetItemRecord()
        {
            SourceKey = sourceKey,
            Items = items,
            IsRandomGet = isRandomGet,
            RandomGetCount = randomGetCount,
            RepeatByRoleType = repeatByRoleType,
            RoleTypeLimits = roleTypeLimits
        });
    }

    public void Remove(string sourceKey)
    {
        // The backward loop removes every record from sourceKey without skipping neighbours
        // shifted by RemoveAt.
        for (int i = Records.Count - 1; i >= 0; i--)
        {
            if (Records[i].SourceKey == sourceKey)
                Records.RemoveAt(i);
        }
    }
}
