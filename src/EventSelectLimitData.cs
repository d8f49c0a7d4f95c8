/*
 * Keeps selection-limit records keyed by trait source key for a role's events, and tracks in
 * SelectLimit the record whose trait has the highest priority. Add and Remove edit the list and
 * then call Fresh, which re-sorts the list by each record's trait priority as looked up on the
 * given role. Callers should pass the role whose Traits hold those keys, because a record whose
 * trait is missing ranks at priority 0.
 */
using System; using System.Collections.Generic; using System.Linq; using UnityEngine;/// <summary>
/// 角色事件用 选择记录
/// 选项先后顺序则是 之和特质优先级
/// </summary>
public class EventSelectLimitData : MOD_ES3Data
{
    public LimitData SelectLimit;

    public List<LimitData> _eventSelectLimits = new List<LimitData>();

    public void Add(RoleData role,MOD_Dynamic_Trait trait,EEventSelectLimit limitType)
    {
        // Adding for a key that is already present overwrites its limit type instead of adding a
        // duplicate, so Add keeps one record per source key.
        var limitData = _eventSelectLimits.Find(o=>o.Key == trait.SourceKey);
        if(limitData == null)
        {
            limitData = new LimitData();
            _eventSelectLimits.Add(limitData);
        }
        limitData.Key = trait.SourceKey;
        limitData.LimitType = limitType;

        Fresh(role);
    }

    public void Remove(RoleData role,MOD_Dynamic_Trait trait)
    {
        // The loop runs backwards so that RemoveAt does not shift entries not yet checked, and
        // every entry with the key is removed.
        for (int i = _eventSelectLimits.Count-1; i >= 0; i--) 
        {
            if(_eventSelectLimits[i].Key == trait.SourceKey)
            {
                _eventSelectLimits.RemoveAt(i);
            }
        }
        Fresh(role);
    }

    /// <summary>
    /// Re-sorts and picks the highest-priority limit as SelectLimit. A null role leaves
    /// SelectLimit unchanged, and an empty list clears it. OrderBy is stable, so among equal
    /// priorities the entry listed last wins.
    /// </summary>
    public void Fresh(RoleData role)
    {
        if (role == null)
        {
            return; 
        }
        try
        {
            if (_eventSelectLimits != null && _eventSelectLimits.Count > 0)
            {
                _eventSelectLimits = _eventSelectLimits.OrderBy(q => q.GetPriority(role)).ToList();

                SelectLimit = _eventSelectLimits.Last();
            }
            else
            {
                SelectLimit = null;
            }
            
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    public class LimitData
    {
        public string Key;

        public EEventSelectLimit LimitType = EEventSelectLimit.None;

        public int GetPriority(RoleData role)
        {
            var trait = role.Traits.Find(o=>o.SourceKey == Key);
            if(trait == null)
            {
                // A record whose trait is not on the role gets 0, so it sorts toward the front and
                // is chosen only if no other record outranks it.
                return 0;
            }
            return trait.GetPriority();
        }
    }

    public enum EEventSelectLimit
    {
        None = 0,
        Option_One = 1,
        Option_Two = 2,
        Option_Random  = 3,
    }
}
