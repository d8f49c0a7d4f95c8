/*
 * Save container for per-tutorial progress records, held in a list that starts empty.
 */
using System.Collections.Generic;
using UnityEngine;


public class TutorialRecordData : MOD_ES3Data
{
	public List<Dynamic_TutorialData> Records = new List<Dynamic_TutorialData>();
}
