/*
 * Collects damage immunity and reduction settings per source key and merges them for readers. The
 * list properties union all records' entries, and the flag properties are true when any record
 * sets them. Several records may share one key. GetRecords returns them so the per-record range
 * values, which no merged property covers, can be read.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

public class ImmuneDamageTypesData : MOD_ES3Data
{
    private List<ImmuneDamageElementData> _immuDamageElements = new List<ImmuneDamageElementData>();
    private List<MOD.DamageReductionData> _reduceTypes = new List<MOD.DamageReductionData>();
    private List<MOD.RoleReductionData> _reduceRoleTypes = new List<MOD.RoleReductionData>();
    
    [ShowInInspector]
    public List<ImmuneDamageElementData> ImmuDamageElements
    {
        // Merges records by damage type: each type appears once, and its OnlyImmuEnemyDamage is
        // true if any record listing that type has it. For example, a type listed with false in
        // one record and true in a later one yields a single element set to true. The same list
        // object is cleared and refilled on every read, so a list returned earlier changes.
        get
        {
            _immuDamageElements.Clear();
            for (int i = 0; i < Records.Count; i++)
            {
                var record = Records[i];
                if (record != null && record.DamageTypes != null)
                {
                    for (int j = 0; j < record.DamageTypes.Count; j++)
                    {
                        var element = _immuDamageElements.Find(o => o.DamageType == record.DamageTypes[j]);
                        if (element != null)
                        {
                            if (record.OnlyImmuEnemyDamage)
                            {
                                element.OnlyImmuEnemyDamage = true;
                            }
                        }
                        else
                        {
                            _immuDamageElements.Add(new ImmuneDamageElementData()
                            {
                                DamageType = record.DamageTypes[j],
                                OnlyImmuEnemyDamage = record.OnlyImmuEnemyDamage
                            });
                        }
                    }
                }
            }
            return _immuDamageElements;
        }
    }
    
    [ShowInInspector]
    public List<MOD.DamageReductionData> ReduceTypes
    {
        // Deduplicates with List.Contains, so two reduction entries count as duplicates only when
        // their type's equality says so. The returned object is reused and cleared on the next
        // read.
        get
        {
            _reduceTypes.Clear();
            for (int i = 0; i < Records.Count; i++)
            {
                var record = Records[i];
                if (record != null && record.ReduceTypes != null)
                {
                    for (int j = 0; j < record.ReduceTypes.Count; j++)
                    {
                        if (!_reduceTypes.Contains(record.ReduceTypes[j]))
                        {
                            _reduceTypes.Add(record.ReduceTypes[j]);
                        }
                    }
                }
            }
            return _reduceTypes;
        }
    }
    
    [ShowInInspector]
    public List<MOD.RoleReductionData> ReduceRoleTypes
    {
        get
        {
            _reduceRoleTypes.Clear();
            for (int i = 0; i < Records.Count; i++)
            {
                var record = Records[i];
                if (record != null && record.ReduceRoleTypes != null)
                {
                    for (int j = 0; j < record.ReduceRoleTypes.Count; j++)
                    {
                        if (!_reduceRoleTypes.Contains(record.ReduceRoleTypes[j]))
                        {
                            _reduceRoleTypes.Add(record.ReduceRoleTypes[j]);
                        }
                    }
                }
            }
            return _reduceRoleTypes;
        }
    }
    
    /// <summary>
    /// The three flag properties scan every record and return true at the first one that is set;
    /// with no records they return false.
    /// </summary>
    [ShowInInspector]
    public bool ImmuneFall
    {
        get
        {
            for (int i = 0; i < Records.Count; i++)
            {
                if (Records[i].ImmuneFall)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public bool RangeLimit
    {
        get
        {
            for (int i = 0; i < Records.Count; i++)
            {
                if (Records[i].IsRangeLimit)
                {
                    return true;
                }
            }
            return false;
        }
    }
    
    [ShowInInspector]
    public bool ImmuneMaxDamage
    {
        get
        {
            for (int i = 0; i < Records.Count; i++)
            {
                if (Records[i].ImmuneMaxDamage)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public class ImmuneDamageTypesRecord : MOD_ES3Data
    {
        public string SourceKey;
        public bool OnlyImmuEnemyDamage;
        public List<Game.SkillData.EDamageType> DamageTypes;
        public List<MOD.DamageReductionData> ReduceTypes;
        public List<MOD.RoleReductionData> ReduceRoleTypes;
        public bool ImmuneMaxDamage;
        public bool ImmuneFall;
        public bool IsRangeLimit;
        public int MaxRangeValue;
        public int RangeResult;
    }

    public class ImmuneDamageElementData : MOD_ES3Data
    {
        public bool OnlyImmuEnemyDamage;
        public Game.SkillData.EDamageType DamageType;
    }
    
    //Record map 免疫多种损伤类型
    [ShowInInspector]
    public List<ImmuneDamageTypesRecord> Records = new List<ImmuneDamageTypesRecord>();
    //绑定Record
    public void Add(string sourceKey, MOD.ImmunDamageData data)
    {
        // The lists from data are stored by reference, not copied, so later edits to them reach
        // the merged properties.
        Records.Add(new ImmuneDamageTypesRecord()
        {
            SourceKey = sourceKey,
            OnlyImmuEnemyDamage = data.OnlyImmuEnemyDamage,
            DamageTypes = data.DamageTypeList,
            ReduceTypes = data.ReductionList,
            ReduceRoleTypes = data.RoleReductionList,
            ImmuneMaxDamage = data.ImmuMaxDamage,
            ImmuneFall = data.ImmuFall,
            IsRangeLimit = data.IsRangeLimit,
            MaxRangeValue = data.MaxRangeValue,
            RangeResult = data.RangeResult
        });
    }
    
    public void Remove(string sourceKey)
    {
        for (int i = Records.Count - 1; i >= 0; i--)
        {
            if (Records[i].SourceKey == sourceKey)
            {
                Records.RemoveAt(i);
            }
        }
    }
    
    /// <summary>
    /// A null or empty key always gives false, even if a record was added under such a key.
    /// </summary>
    public bool HaveRecord(string sourceKey)
    {
        if (string.IsNullOrEmpty(sourceKey))
        {
            return false;
        }
        return Records.Find(o => o.SourceKey == sourceKey) != null;
    }

    /// <summary>
    /// Returns a new list of every record with this key, in insertion order. It is empty for a null
    /// or empty key or when nothing matches.
    /// </summary>
    public List<ImmuneDamageTypesRecord> GetRecords(string sourceKey)
    {
        List<ImmuneDamageTypesRecord> records = new List<ImmuneDamageTypesRecord>();
        if (!string.IsNullOrEmpty(sourceKey))
        {
            for (int i = 0; i < Records.Count; i++)
            {
                if (Records[i].SourceKey == sourceKey)
                {
                    records.Add(Records[i]);
                }
            }
        }
        return records;
    }
}
