/*
 * StarSkyData pairs a player message with its placement, which UIStarSkyPanel.FirstDistribution
 * assigns: PageIndex picks one of five layouts, PointIndex the slot and InsideIndex the inner
 * page. PlayRoleSerachData is a separate flat record.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarSkyData : MOD_ES3Data
{
    public PlayerMessage MsgData;

    public bool IsSpecialPlayer;

    public int PageIndex;
    public int PointIndex;
    public Vector3 Offest;
    public int InsideIndex;

    /// <summary>
    /// True only when a message exists and its Information text is non-empty.
    /// </summary>
    public bool HaveMsg
    {
        get
        {
            if (MsgData != null && !string.IsNullOrEmpty(MsgData.Information))
            {
                return true;
            }
            return false;
        }
    }
}

public class PlayRoleSerachData 
{
    public string IdStr;

    public string RewardTitle;

    public string PlayInformaion;

    public string PlayId;

    public string ShopState;

    public bool IsSpecialPlayer;

    public string Price;

    public string TarPlayName;
}
