/*
 * Keeps lists of buff ids by source key and exposes their union through DisableOverlayBuffs. Add
 * appends even when the key is already present, and Remove drops every record with that key.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class DisableOverlayBuffData : MOD_ES3Data
{
    public class DisableOverlayBuffRecord : MOD_ES3Data
    {
        public string SourceKey;
        public List<int> Buffs= new List<int>();
    }

    //Record map
    [ShowInInspector]
    public List<DisableOverlayBuffRecord> Records = new List<DisableOverlayBuffRecord>();

    /// <summary>
    /// Built afresh on each read and deduplicated in first-seen order, so changing the returned
    /// list does not touch the records.
    /// </summary>
    [ShowInInspector]
    public List<int> DisableOverlayBuffs
    {
        get
        {
            List<int> buffs = new List<int>();
            if (Records != null && Records.Count > 0)
            {
                for (int i = 0; i < Records.Count; i++)
                {
                    if (Records[i].Buffs != null)
                    {
                        for (int j = 0; j < Records[i].Buffs.Count; j++)
                        {
                            var buffId = Records[i].Buffs[j];
                            if (!buffs.Contains(buffId))
                            {
                                buffs.Add(buffId);
                            }
                        }
                    }
                }
            }
            return buffs;
        }
    }
    /// <summary>
    /// The ids are copied into a new list through AddRange, so buffs must not be null.
    /// </summary>
    public void Add(string sourceKey, List<int> buffs)
    {
        DisableOverlayBuffRecord record = new DisableOverlayBuffRecord
        {
            SourceKey = sourceKey
        };
        record.Buffs = new List<int>();
        record.Buffs.AddRange(buffs);
        Records.Add(record);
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
