/*
 * Saved map progress: big-map key, last node name and the names of entered nodes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapSaveData : MOD_ES3Data
{
    public string BigMapKey;
    public string LastNodeName;
    public List<string> EnterNodeNames = new List<string>();
}
