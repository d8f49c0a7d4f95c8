/*
 * Looks up custom sprite animation configs by effect name with a linear scan.
 */
using System.Collections.Generic;
using UnityEngine;
using MOD;

/// <summary>
/// 获取额外的动画信息资源工厂
/// </summary>
public class ExtraAnimResFactory:BaseFactory<CustomSpriteConfigData>
{
    /// <summary>
    /// 获取额外的动画信息资源列表
    /// </summary>
    public List<CustomSpriteConfigData> AllExtraAnim => this.All;
    /// <summary>
    /// 通过名称获取额外动画信息
    /// </summary>
    /// <param name="effectName"></param>
    /// <returns></returns>
    public CustomSpriteConfigData Find(string effectName)
    {
        // Returns the first non-null entry whose EffectName matches exactly, or null if none does;
        // later duplicates are never reached.
        List<CustomSpriteConfigData> tmpDatas = AllExtraAnim;
        for (int i = 0; i < tmpDatas.Count; i++)
        {
            if (tmpDatas[i] != null && tmpDatas[i].EffectName == effectName)
            {
                return tmpDatas[i];
            }
        }
        return null;
    }
    
}
