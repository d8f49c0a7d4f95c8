/*
 * Saved map entries, looked up by big-map key in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChaptMapSaveRecord : MOD_ES3Data
{
    public MapSaveData GetMapSaveData(string mapKey)
    {
        for (int i = 0; i < MapDatas.Count; i++)
        {
            if (MapDatas[i].BigMapKey == mapKey)
            {
                return MapDatas[i];
            }
        }

        // Returns null when no key matches; on duplicate keys the first match wins.
        return null;
    }
    public List<MapSaveData> MapDatas = new List<MapSaveData>();
}
