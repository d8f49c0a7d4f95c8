/*
 * Tracks buff disables per source key. Each record holds copies of disable entries,
 * HaveValidDisableRecord asks whether any record still blocks a buff id, and
 * ReduceBuffDisableRound counts timed entries down and drops records that run empty. Add keeps the
 * first record for a key, and Remove drops every record under a key.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;

public class DisableBuffsData : MOD_ES3Data
{
    public class DisableBuffsRecord : MOD_ES3Data
    {
        public string SourceKey;
        public List<MOD.DisableBuffElementData> Datas;
    }

    //Record map
    [ShowInInspector]
    public List<DisableBuffsRecord> Records = new List<DisableBuffsRecord>();
    
    /// <summary>
    /// Entries are copied through GameHelper.Clone, so later countdowns change the stored copies
    /// rather than the caller's list. If a record with this key already exists, the new one is
    /// dropped, not merged. A null list gives an empty record, which the next
    /// ReduceBuffDisableRound removes.
    /// </summary>
    public void Add(string sourceKey, List<MOD.DisableBuffElementData> datas)
    {
        DisableBuffsRecord record = new DisableBuffsRecord()
        {
            SourceKey = sourceKey
        };
        record.Datas = new List<MOD.DisableBuffElementData>();
        if (datas != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                record.Datas.Add(GameHelper.Clone(datas[i]));
            }
        }

        if (Records.Find(o => o.SourceKey == sourceKey) == null)
        {
            Records.Add(record);
        }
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
    /// Only the first entry with this id in each record is checked. The result is true if that
    /// entry has rounds left or is permanent, and false when no record matches.
    /// </summary>
    public bool HaveValidDisableRecord(int buffId)
    {
        for (int i = 0; i < Records.Count; i++)
        {
            DisableBuffsRecord record = Records[i];
            if (record.Datas != null)
            {
                MOD.DisableBuffElementData data = record.Datas.Find(o => o.Id == buffId);
                if (data != null)
                {
                    if (data.Round > 0 || data.AlwaysDisable)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Non-permanent entries lose one round per call and are removed once they reach zero or below,
    /// so an entry with Round 2 still blocks after one call and is gone after the second. Records
    /// left empty are removed by key after the loop, so Records does not change while it is being
    /// walked. Records that hold only permanent entries stay.
    /// </summary>
    public void ReduceBuffDisableRound()
    {
        List<string> removeRecords = new List<string>();
        for (int i = 0; i < Records.Count; i++)
        {
            List<MOD.DisableBuffElementData> removeList = new List<MOD.DisableBuffElementData>();
            DisableBuffsRecord record = Records[i];
            if (record.Datas != null)
            {
                for (int j = 0; j < record.Datas.Count; j++)
                {
                    MOD.DisableBuffElementData elementData = record.Datas[j];
                    if (!elementData.AlwaysDisable)
                    {
                        elementData.Round--;
                        if (elementData.Round <= 0)
                        {
                            removeList.Add(elementData);
                        }
                    }
                }

                for (int j = 0; j < removeList.Count; j++)
                {
                    if (record.Datas.Contains(removeList[j]))
                    {
                        record.Datas.Remove(removeList[j]);
                    }
                }

                if (record.Datas.Count == 0)
                {
                    removeRecords.Add(record.SourceKey);
                }
            }
        }

        for (int i = 0; i < removeRecords.Count; i++)
        {
            Remove(removeRecords[i]);
        }
    }
}
