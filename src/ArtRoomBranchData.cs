/*
 * Holds a node transform and a list of integer branch ids as saveable data.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine.Playables;
using UnityEngine.UI;
using UnityEngine;

public class ArtRoomBranchData : MOD_ES3Data
{
    public Transform Node;
    public List<int> UseBranchIds = new List<int>();
}
