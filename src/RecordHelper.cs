/*
 * Gets, creates and removes key-value records, each a MapRecordValue matched by its Key, across
 * several stores. The stores are a unit's current record data, the battle scene's or the hall's
 * world event list, the current library role's game records in the hall, and dynamic traits,
 * dynamic items and buffs. Save methods return the existing entry or append a new one with only
 * Key set, so callers edit the returned object in place. Load methods never create anything and
 * return null when the store or entry is missing. Every lookup uses Find, so when keys repeat only
 * the first entry is returned or removed.
 */
using System.Collections.Generic;

public static class RecordHelper
{
    /// <summary> 保存元素记录 </summary>
    public static MapRecordValue SaveRecord(this string key, GamePlayEvent.Record.ERecordType type, MOD_Entity_BaseUnit element = null)
    {
        MapRecordValue value = null;
        // For the Element type, element and its CurrentRecordData must be non-null; the null
        // default only suits the World type. A type matching neither case returns null.
        switch (type)
        {
            case GamePlayEvent.Record.ERecordType.Element:
                value = element.CurrentRecordData.Records.Find(o => o.Key == key);
                if (value == null)
                {
                    value = new MapRecordValue() { Key = key };
                    element.CurrentRecordData.Records.Add(value);
                }
                break;
            case GamePlayEvent.Record.ERecordType.World:
                // The battle scene's world event list is created on the first save, so the Find
                // and Add below always have a list.
                if (BattleHelper.SceneHeroData.Info.EventRecords == null)
                {
                    BattleHelper.SceneHeroData.Info.EventRecords = new List<MapRecordValue>();
                }
                value = BattleHelper.SceneHeroData.Info.EventRecords.Find(o => o.Key == key);
                if (value == null)
                {
                    value = new MapRecordValue() { Key = key };
                    BattleHelper.SceneHeroData.Info.EventRecords.Add(value);
                }
                break;
        }
        return value;
    }

    /// <summary> 读取元素记录 </summary>
    public static MapRecordValue LoadRecord(this string key, GamePlayEvent.Record.ERecordType type, MOD_Entity_BaseUnit element = null)
    {
        MapRecordValue value = null;
        switch (type)
        {
            case GamePlayEvent.Record.ERecordType.Element:
                // A missing unit or record data reads as no record instead of throwing.
                if (element == null || element.CurrentRecordData == null)
                {
                    return null;
                }
                value = element.CurrentRecordData.Records.Find(o => o.Key == key);
                break;
            case GamePlayEvent.Record.ERecordType.World:
                // World reads do not create EventRecords; a missing list reads as "no record".
                value = BattleHelper.SceneHeroData.Info.EventRecords?.Find(o => o.Key == key);
                break;
        }
        return value;
    }

    /// <summary> 删除元素记录 </summary>
    public static void DeleteRecord(this string key, GamePlayEvent.Record.ERecordType type, MOD_Entity_BaseUnit element)
    {
        MapRecordValue value = null;
        switch (type)
        {
            case GamePlayEvent.Record.ERecordType.Element:
                // For the Element type, element must be non-null; a key that is not present makes
                // the call a no-op.
                value = element.CurrentRecordData.Records.Find(o => o.Key == key);
                if (value != null)
                {
                    element.CurrentRecordData.Records.Remove(value);
                }
                break;
            case GamePlayEvent.Record.ERecordType.World:
                // A null world list counts as nothing to delete.
                value = BattleHelper.SceneHeroData.Info.EventRecords?.Find(o => o.Key == key);
                if (value != null)
                {
                    BattleHelper.SceneHeroData.Info.EventRecords.Remove(value);
                }
                break;
        }
    }

    /// <summary> 保存元素记录 </summary>
    public static MapRecordValue SaveHallRecord(this string key, GamePlayEvent.Record.ERecordType type, MOD_Entity_BaseUnit element)
    {
        // Mirrors SaveRecord, except that world records go to the hall's event list rather than
        // the battle scene's.
        MapRecordValue value = null;
        switch (type)
        {
            case GamePlayEvent.Record.ERecordType.Element:
                value = element.CurrentRecordData.Records.Find(o => o.Key == key);
                if (value == null)
                {
                    value = new MapRecordValue() { Key = key };
                    element.CurrentRecordData.Records.Add(value);
                }
                break;
            case GamePlayEvent.Record.ERecordType.World:
                // The hall's event list is created on the first save, just as the battle scene's
                // list is in SaveRecord.
                if (Singleton<HallWorld>.Instance.HallData.EventRecords == null)
                {
                    Singleton<HallWorld>.Instance.HallData.EventRecords = new List<MapRecordValue>();
                }
                value = Singleton<HallWorld>.Instance.HallData.EventRecords.Find(o => o.Key == key);
                if (value == null)
                {
                    value = new MapRecordValue() { Key = key };
                    Singleton<HallWorld>.Instance.HallData.EventRecords.Add(value);
                }
                break;
        }
        return value;
    }

    /// <summary> 读取元素记录 </summary>
    public static MapRecordValue LoadHallRecord(this string key, GamePlayEvent.Record.ERecordType type, MOD_Entity_BaseUnit element)
    {
        MapRecordValue value = null;
        switch (type)
        {
            case GamePlayEvent.Record.ERecordType.Element:
                // A null unit or null record data gives null rather than an exception.
                if (element == null || element.CurrentRecordData == null)
                {
                    return null;
                }
                value = element.CurrentRecordData.Records.Find(o => o.Key == key);
                break;
            case GamePlayEvent.Record.ERecordType.World:
                // Reads from the hub list without creating it; a missing list reads as "no
                // record".
                value = Singleton<HallWorld>.Instance.HallData.EventRecords?.Find(o => o.Key == key);
                break;
        }
        return value;
    }

    /// <summary> 删除元素记录 </summary>
    public static void DeleteHallRecord(this string key, GamePlayEvent.Record.ERecordType type, MOD_Entity_BaseUnit element)
    {
        MapRecordValue value = null;
        switch (type)
        {
            case GamePlayEvent.Record.ERecordType.Element:
                // Hall deletes touch only the unit's list or the hall world list, never the battle
                // scene's list.
                value = element.CurrentRecordData.Records.Find(o => o.Key == key);
                if (value != null)
                {
                    element.CurrentRecordData.Records.Remove(value);
                }
                break;
            case GamePlayEvent.Record.ERecordType.World:
                value = Singleton<HallWorld>.Instance.HallData.EventRecords?.Find(o => o.Key == key);
                if (value != null)
                {
                    Singleton<HallWorld>.Instance.HallData.EventRecords.Remove(value);
                }
                break;
        }
    }

    #region 角色存档记录相关
    /// <summary>
    /// Returns null when there is no HallWorld, no current library role or no RoleGameRecords list.
    /// Otherwise it finds or creates the role's entry by role key, then finds or creates the keyed
    /// record inside it.
    /// </summary>
    public static MapRecordValue SaveCurRoleGameRecord(this string key)
    {
        MapRecordValue value = null;
        if (Singleton<HallWorld>.HasInstance)
        {
            RoleLibraryData role = Singleton<HallWorld>.Instance.GetLibRole();
            if (role != null && Singleton<HallWorld>.Instance.HallData.RoleGameRecords != null)
            {
                MOD.RoleGameRecordData rgrd = Singleton<HallWorld>.Instance.HallData.RoleGameRecords.Find(o => o.RoleKey == role.Key);
                if (rgrd == null)
                {
                    // A new role entry starts with an empty Records list, so the Find below has a
                    // list to search.
                    rgrd = new MOD.RoleGameRecordData
                    {
                        RoleKey = role.Key,
                        Records = new List<MapRecordValue>()
                    };
                    Singleton<HallWorld>.Instance.HallData.RoleGameRecords.Add(rgrd);
                }
                value = rgrd.Records.Find(o => o.Key == key);
                if (value == null)
                {
                    value = new MapRecordValue() { Key = key };
                    rgrd.Records.Add(value);
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Read-only counterpart that creates nothing. It also returns null when the role entry or its
    /// Records list is missing.
    /// </summary>
    public static MapRecordValue LoadCurRoleGameRecord(this string key)
    {
        MapRecordValue value = null;
        if (Singleton<HallWorld>.HasInstance)
        {
            RoleLibraryData role = Singleton<HallWorld>.Instance.GetLibRole();
            if (role != null && Singleton<HallWorld>.Instance.HallData.RoleGameRecords != null)
            {
                MOD.RoleGameRecordData rgrd = Singleton<HallWorld>.Instance.HallData.RoleGameRecords.Find(o => o.RoleKey == role.Key);
                if (rgrd != null && rgrd.Records != null)
                {
                    value = rgrd.Records.Find(o => o.Key == key);
                }
            }
        }
        return value;
    }

    /// <summary>
    /// Removes the keyed record from the current role's entry. The role entry itself stays, even
    /// when it becomes empty.
    /// </summary>
    public static void DeleteCurRoleGameRecord(this string key)
    {
        MapRecordValue value = null;
        if (Singleton<HallWorld>.HasInstance)
        {
            RoleLibraryData role = Singleton<HallWorld>.Instance.GetLibRole();
            if (role != null && Singleton<HallWorld>.Instance.HallData.RoleGameRecords != null)
            {
                MOD.RoleGameRecordData rgrd = Singleton<HallWorld>.Instance.HallData.RoleGameRecords.Find(o => o.RoleKey == role.Key);
                if (rgrd != null && rgrd.Records != null)
                {
                    value = rgrd.Records.Find(o => o.Key == key);
                    if (value != null)
                    {
                        rgrd.Records.Remove(value);
                    }
                }
            }
        }
    }
    #endregion
    #region Buff数值特征的记录

    /// <summary>
    /// Get-or-create on the trait's own Records list. Here element must be non-null, whereas
    /// LoadRecord accepts null.
    /// </summary>
    public static MapRecordValue SaveRecord(this string key, MOD_Dynamic_Trait element)
    {
        MapRecordValue value = null;
        value = element.Records.Find(o => o.Key == key);
        if (value == null)
        {
            value = new MapRecordValue() { Key = key };
            element.Records.Add(value);
        }

        return value;
    }

    public static MapRecordValue LoadRecord(this string key, MOD_Dynamic_Trait element)
    {
        if (element == null)
        {
            return null;
        }
        return element.Records.Find(o => o.Key == key);
    }

    public static void DeleteRecord(this string key, MOD_Dynamic_Trait element)
    {
        MapRecordValue value = null;
        value = element.Records.Find(o => o.Key == key);
        if (value != null)
        {
            element.Records.Remove(value);
        }
    }

    #endregion

    #region 物品的记录

    /// <summary>
    /// Item records sit one level down, in element.Record.Records, so both element and its Record
    /// must be present.
    /// </summary>
    public static MapRecordValue SaveRecord(this string key, MOD_Dynamic_Item element)
    {
        MapRecordValue value = null;
        value = element.Record.Records.Find(o => o.Key == key);
        if (value == null)
        {
            value = new MapRecordValue() { Key = key };
            element.Record.Records.Add(value);
        }

        return value;
    }

    public static MapRecordValue LoadRecord(this string key, MOD_Dynamic_Item element)
    {
        // A null item returns null.
        if (element == null)
        {
            return null;
        }
        return element.Record.Records.Find(o => o.Key == key);
    }

    public static void DeleteRecord(this string key, MOD_Dynamic_Item element)
    {
        MapRecordValue value = null;
        value = element.Record.Records.Find(o => o.Key == key);
        if (value != null)
        {
            element.Record.Records.Remove(value);
        }
    }

    #endregion

    #region Buff数值特征的记录

    /// <summary>
    /// Buff records use the BuffRecords list, with the same get-or-create pattern as the trait and
    /// item overloads.
    /// </summary>
    public static MapRecordValue SaveRecord(this string key, BuffData element)
    {
        MapRecordValue value = null;
        value = element.BuffRecords.Find(o => o.Key == key);
        if (value == null)
        {
            value = new MapRecordValue() { Key = key };
            element.BuffRecords.Add(value);
        }

        return value;
    }

    public static MapRecordValue LoadRecord(this string key, BuffData element)
    {
        if (element == null)
        {
            return null;
        }
        return element.BuffRecords.Find(o => o.Key == key);
    }

    /// <summary>
    /// Removes only the first match, and element must be non-null.
    /// </summary>
    public static void DeleteRecord(this string key, BuffData element)
    {
        MapRecordValue value = null;
        value = element.BuffRecords.Find(o => o.Key == key);
        if (value != null)
        {
            element.BuffRecords.Remove(value);
        }
    }

    #endregion
}
