/*
 * Passes while the reset preference is 0, which is also what PlayerPrefs.GetInt returns for a key
 * that was never saved.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class StartCheck : BaseBranchCheck
{
    public override bool IsReach(MOD_Entity_BaseUnit element)
    {
        if(PlayerPrefs.GetInt("reset") == 0)
        {
            return true;
        }
        return false;
    }
}
