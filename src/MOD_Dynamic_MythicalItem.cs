/*
 * Saved mythical item identified only by Index; its MythicalItemData definition comes from
 * ResManager's MythicalFactory on first Config read and is then cached.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 动态道具数据
/// </summary>
public class MOD_Dynamic_MythicalItem : MOD_ES3Data
{
    public int Index;


    /// <summary>
    /// Not written by ES3, so the cache is empty after loading; a null Find result is retried on
    /// each read.
    /// </summary>
    [ES3NonSerializable]
    MOD.MythicalItemData _config;

    public MOD.MythicalItemData Config
    {
        get
        {
            if (_config == null)
            {
                _config = Singleton<ResManager>.Instance.MythicalFactory.Find(Index);
            }

            return _config;
        }
    }
}
