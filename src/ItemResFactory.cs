/*
 * Looks up item configs by numeric unique id rather than by config name, in RTE, UGC, BuildIn
 * order. A found config is wrapped in a fresh MOD_Dynamic_Item.
 */
using MOD;
using System.Collections.Generic;
using UnityEngine;

public class ItemResFactory : BaseFactory<MOD.ItemData>
{
    public List<MOD.ItemData> Items => All;

    /// <summary>
    /// Hides the base Find and matches GetUniqueId against the id. RTE is searched only while a
    /// creator project manager exists, and the first match wins.
    /// </summary>
    public MOD.ItemData Find(int id)
    {
        if (MonoSingleton<CreatorProjectManager>.HasInstance && RTE != null)
        {
            for (int i = 0; i < RTE.Count; i++)
            {
                if (RTE[i].GetUniqueId() == id)
                {
                    return RTE[i];
                }
            }
        }
        
        if (UGC != null)
        {
            for (int i = 0; i < UGC.Count; i++)
            {
                if (UGC[i].GetUniqueId().ToString() == id.ToString())
                {
                    return UGC[i];
                }
            }
        }
        
        if (BuildIn != null)
        {
            for (int i = 0; i < BuildIn.Count; i++)
            {
                if (BuildIn[i].GetUniqueId().ToString() == id.ToString())
                {
                    return BuildIn[i];
                }
            }
        }
        
        return null;
    }

    public MOD_Dynamic_Item GetData(int id)
    {
        MOD.ItemData configData = Find(id);
        return GetData(configData);
    }

    
    /// <summary>
    /// Each call makes a new dynamic item installed from the config; a null config gives null.
    /// </summary>
    public MOD_Dynamic_Item GetData(MOD.ItemData configData)
    {
        if (configData != null)
        {
            var dynamicData = new MOD_Dynamic_Item();
            dynamicData.Install(configData);
            return dynamicData;
        }

        return null;
    }
}
