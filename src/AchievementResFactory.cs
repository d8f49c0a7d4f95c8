using System.Collections.Generic;
using UnityEngine;
using MOD;

/// <summary>
/// 成就数据工厂
/// </summary>
public class AchievementResFactory : BaseFactory<MOD.AchievementData>
{
    /// <summary>
    /// 获取所有的成就数据
    /// </summary>
    public List<AchievementData> Achievements { get { return this.All; } }

}
