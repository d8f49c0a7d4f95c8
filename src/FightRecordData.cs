/*
 * Plain data classes for fight log entries. Each record carries the inherited Stamp string plus
 * the fields for one kind of event, such as an item gained or used, a skill dice roll, a clue
 * found, or a battle speciality gained or triggered. There is no behaviour here.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 战斗记录父类
/// </summary>
public class BaseRecord
{
    /// <summary>
    /// Inherited by every record class below, so each record holds this string alongside its own
    /// fields.
    /// </summary>
    public string Stamp;
}

#region 道具相关

/// <summary>
/// 获得道具记录
/// </summary>
public class ItemGetRecord : BaseRecord
{
    public int Id;
    public string Tag;
    public string NodeName;
}

/// <summary>
/// 使用道具记录
/// </summary>
public class ItemUseRecord : BaseRecord
{
    public int Id;
    public bool IsNeedDice;
    public EDiceResult DiceResult;
}

#endregion

#region 技能相关

public class SkillDiceRecord : BaseRecord
{
    public int Id;
    public int SkillType;
    public bool IsDarkDice;
    public int TriggerId;
    public int TargeId;
    public EDiceResult DiceResult;
    public string NodeName;
}

#endregion

/// <summary>
/// 获取调查线索记录
/// </summary>
public class ClueGetRecord : BaseRecord
{
    public string Key;
    public bool IsAchievement;
    public string DesKey;
}

/// <summary>
/// 获取战斗专长记录
/// </summary>
public class SpecialityGetRecord : BaseRecord
{
    public int Id;
    public int NodeName;
}

/// <summary>
/// 触发战斗专长获得经验的记录（可触发经验记录）
/// </summary>
public class TriggerSpecialityRecord : BaseRecord
{
    public int Id;
    public int NodeName;
}
