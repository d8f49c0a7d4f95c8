/*
 * Array handler for ItemProcessItemCostData[]. The constructor captures
 * ES3UserType_MOD_ItemProcessItemCostData.Instance, so the element handler must exist before this
 * one is built.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	public class ES3UserType_MOD_ItemProcessItemCostDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessItemCostDataArray() : base(typeof(MOD.ItemProcessScheme.ItemProcessItemCostData[]), ES3UserType_MOD_ItemProcessItemCostData.Instance)
		{
			Instance = this;
		}
	}
}
