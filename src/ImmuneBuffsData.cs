/*
 * Stores immune buff id lists per source key and merges them into one deduplicated id list on
 * demand.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class ImmuneBuffsData : MOD_ES3Data
{
    private List<int> _buffs = new List<int>();

    /// <summary>
    /// Reuses one list that is cleared and refilled on each read, so a list returned earlier
    /// changes when Buffs is read again. Every record must have a non-null Buffs list.
    /// </summary>
    [ShowInInspector]
    public List<int> Buffs
    {
        get
        {
            _buffs.Clear();
            for (int i = 0; i < Records.Count; i++)
            {
                for (int j = 0; j < Records[i].Buffs.Count; j++)
                {
                    if (!_buffs.Contains(Records[i].Buffs[j]))
                    {
                        _buffs.Add(Records[i].Buffs[j]);
                    }
                }
            }
            return _buffs;
        }
    }

    public class Record : MOD_ES3Data
    {
        public string SourceKey;
        public List<int> Buffs;
    }

    //Record map
    public List<Record> Records = new List<Record>();

    //绑定Record
    public void Add(string sourceKey, List<int> buffs)
    {
        // The caller's list is stored by reference, so later changes to it show up in Buffs. The
        // same key may be added more than once.
        Records.Add(new Record()
        {
            SourceKey = sourceKey,
            Buffs = buffs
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
}
