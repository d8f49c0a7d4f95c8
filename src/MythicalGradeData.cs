/*
 * Saved pairing of a mythical item id with its price grade.
 */
using UnityEngine;


public class MythicalGradeData : MOD_ES3Data
{
	public EMythicalItemPriceGrade Grade;

	public int MythicalId;
}
