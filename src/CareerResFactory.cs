using System.Collections.Generic;
using MOD;
using UnityEngine;

/// <summary>
/// 职业数据工厂
/// </summary>
public class CareerResFactory : BaseFactory<CareerData>
{
    /// <summary>
    /// 获取所有的职业数据
    /// </summary>
    public List<CareerData> Careers { get { return this.All; } }

    /// <summary>
    /// 查找对应的职业数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public CareerData Find(int id)
    {
        return GetConfig(id);
    }
}
