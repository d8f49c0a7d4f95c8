/*
 * Saved record of the name keys collected for one NPC index.
 */
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;


public class NpcNameData : MOD_ES3Data
{
    public int Index;

    public List<string> NameList = new List<string>();
}
