/*
 * Easy Save array handler for ItemProcessAttrCostData[]. Its element handler is read from
 * ES3UserType_MOD_ItemProcessAttrCostData.Instance at the moment the constructor runs.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	public class ES3UserType_MOD_ItemProcessAttrCostDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessAttrCostDataArray() : base(typeof(MOD.ItemProcessScheme.ItemProcessAttrCostData[]), ES3UserType_MOD_ItemProcessAttrCostData.Instance)
		{
			Instance = this;
		}
	}
}
