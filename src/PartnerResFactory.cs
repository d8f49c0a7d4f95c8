/*
 * Partner config factory; Find looks up the id as a config name.
 */
using System.Collections.Generic;
using MOD;
using UnityEngine;


public class PartnerResFactory : BaseFactory<PartnerData>
{
    public List<PartnerData> Partners => All;

    public PartnerData Find(int id) 
    {
        return GetConfig(id);
    }
}
