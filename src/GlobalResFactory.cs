/*
 * Holds the single global data object, replaced on each Reload.
 */
using MOD;
using UnityEngine;

public class GlobalResFactory
{
    public GlobalData Data;
    public async System.Threading.Tasks.Task Reload()
    {
        Data = await MODHelper.GetGlobalData();
    }
}
