/*
 * Save container for dynamic mythical items, kept in a list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class MythicalData : MOD_ES3Data
{
	public List<MOD_Dynamic_MythicalItem> MythicalItemList = new List<MOD_Dynamic_MythicalItem>();
}
