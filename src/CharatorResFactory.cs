using System.Collections.Generic;
using MOD;
using UnityEngine;

/// <summary>
/// 角色数据工厂
/// </summary>
public class CharatorResFactory : BaseFactory<CharacterData>
{
    /// <summary>
    /// 获取所有的角色数据
    /// </summary>
    public List<CharacterData> Charators { get { return this.All; } }

    /// <summary>
    /// 查找对应的角色数据
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public CharacterData Find(int id)
    {
        return GetConfig(id);
    }
}
