using System.Collections.Generic;
using MOD;
using UnityEngine;

/// <summary>
/// 探索主动技能表格工厂
/// </summary>
public class ExploreInitiativeSkillResFactory : BaseFactory<ExploreInitiativeSkillData>
{
    /// <summary>
    /// 获取探索主动技能列表
    /// </summary>
    public List<ExploreInitiativeSkillData> ExploreInitiativeSkills { get { return this.All; } }


}
