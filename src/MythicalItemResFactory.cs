using System.Collections.Generic;
using MOD;
using UnityEngine;


public class MythicalItemResFactory : BaseFactory<MOD.MythicalItemData>
{
    /// <summary>
    /// Each read recomputes IsMod on every merged entry. An entry counts as a mod when a creator or
    /// mod entry shares its config name. As in Find, UGC is null-checked here.
    /// </summary>
    public List<MOD.MythicalItemData> MythicalItems
    {
        get
        {
            foreach (MOD.MythicalItemData itemData in All)
            {
                itemData.IsMod = RTE.Find(o => o != null && itemData.GetConfigName() == o.GetConfigName())!= null || UGC != null && UGC.Find(o => o != null && itemData.GetConfigName() == o.GetConfigName()) != null;
            }

            return All;
        }
    }

    public MOD.MythicalItemData Find(int id)
    {
        MOD.MythicalItemData configData = GetConfig(id);
        if (configData != null)
        {
            // Sets IsMod as a side effect on the shared config object.
            configData.IsMod = RTE.Find(o => o != null && configData.GetConfigName() == o.GetConfigName())!= null || UGC != null && UGC.Find(o => o != null && configData.GetConfigName() == o.GetConfigName()) != null;
        }
        
        return configData;
    }
}
