/*
 * Loads one config object of type T from up to three sources, creator-project (RTE), built-in and
 * user-made (UGC), each into its own field. CommonData then picks one of them by priority. Until
 * Reload has run, CommonData returns null.
 */
using System.Threading.Tasks;
using UnityEngine;

public class BaseCommonFactory<T> where T : MOD_ES3Data
{
    public T BuildInData;
    public T UGCData;
    public T RTEData;
    
    public virtual async System.Threading.Tasks.Task Reload(EResLoadType loadType)
    {
        var tarSaveKey = GetSaveKey();
        var tarFileName = GetFileName();
        // RTE is loaded only while a CreatorProjectManager instance exists. The flags are
        // independent, so RTE | UGC reloads two fields and leaves BuildInData as it was.
        if (loadType.HasFlag(EResLoadType.RTE) && MonoSingleton<CreatorProjectManager>.HasInstance)
        {
            RTEData = await MODHelper.GetCommonConfigData<T>(EResLoadType.RTE, tarSaveKey, tarFileName);
        }

        if (loadType.HasFlag(EResLoadType.BuildIn))
        {
            BuildInData = await MODHelper.GetCommonConfigData<T>(EResLoadType.BuildIn, tarSaveKey, tarFileName);
        }

        if (loadType.HasFlag(EResLoadType.UGC))
        {
            UGCData = await MODHelper.GetCommonConfigData<T>(EResLoadType.UGC, tarSaveKey, tarFileName);
        }
    }
    
    public virtual string GetSaveKey()
    {
        return string.Empty;
    }
    
    public virtual string GetFileName()
    {
        return string.Empty;
    }

    public T CommonData
    {
        get
        {
            if (MonoSingleton<CreatorProjectManager>.HasInstance && RTEData != null)
            {
                return RTEData;
            }

            if (MonoSingleton<UGCManager>.HasInstance && UGCData != null)
            {
                return UGCData;
            }

            return BuildInData;
        }
    }
}
