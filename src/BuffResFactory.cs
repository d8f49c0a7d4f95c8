/*
 * Serves buff table rows: GetData wraps one row into a fresh BuffData through Install, and
 * GetBuffConfigs filters the row list by buff type and effect type.
 */
using System.Collections.Generic;
using UnityEngine;
using MOD;
using System.Linq;

public class BuffResFactory : BaseFactory<BuffTableData>
{
    public List<BuffTableData> Buffs { get { return this.All; } }
    /// <summary>
    /// Returns null for an unknown id; otherwise each call builds a new BuffData, so two calls
    /// never return the same instance.
    /// </summary>
    public BuffData GetData(int id)
    {
        BuffTableData temp = this.GetConfig(id);
        if (temp != null)
        {
            BuffData res = new BuffData();
            res.Install(temp);
            return res;
        }

        return null;
    }

    //可以设置null获取全部 或者指定类型/效果类型的buff数据
    public List<BuffTableData> GetBuffConfigs(EBuffType buffType,EBuffEffectType effectType)
    {
        List<BuffTableData> buffTableDatas = new List<BuffTableData>();
        // None acts as a wildcard: a given type with effect None keeps rows of that type only, and
        // None for both returns every row in a new list.
        if(buffType != EBuffType.None && effectType == EBuffEffectType.None)
            buffTableDatas = Buffs.Where(o => o.BuffType == buffType).ToList();
        else if(buffType == EBuffType.None && effectType != EBuffEffectType.None)
            buffTableDatas = Buffs.Where(o => o.BuffEffectType == effectType).ToList();
        else if(buffType != EBuffType.None && effectType != EBuffEffectType.None)
            buffTableDatas = Buffs.Where(o => o.BuffType == buffType && o.BuffEffectType == effectType).ToList();
        else
            buffTableDatas = Buffs.ToList();

        return buffTableDatas;
    }
}
