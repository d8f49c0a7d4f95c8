/*
 * Plain holder pairing a battle skill with its target roles and a boolean for each skill
 * condition.
 */
using System.Collections.Generic;
using Game;
using Game.SkillData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Both collections start empty rather than null, so callers can add entries directly.
/// </summary>
public class SkillInfoElementData
{
    /// <summary>
    /// 技能数据
    /// </summary>
    public BattleSkillData Skill;

    /// <summary>
    /// 目标列表
    /// </summary>
    public List<BattleRole> Targets = new List<BattleRole>();

    /// <summary>
    /// 条件表
    /// </summary>
    public Dictionary<BattleSkillEvent.BattleSkillConditionData, bool> ConditionTable =
        new Dictionary<BattleSkillEvent.BattleSkillConditionData, bool>();
}
