/*
 * Plain data record that pairs a player name with one message text.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerMessage : MOD_ES3Data
{
    #region Getter
    public string PlayerName;
    public string Information;
    #endregion
}
