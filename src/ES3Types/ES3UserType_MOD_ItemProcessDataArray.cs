/*
 * Easy Save array handler for MOD.ItemProcessData[], built on the element handler already stored
 * in ES3UserType_MOD_ItemProcessData.Instance.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	public class ES3UserType_MOD_ItemProcessDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessDataArray() : base(typeof(MOD.ItemProcessData[]), ES3UserType_MOD_ItemProcessData.Instance)
		{
			Instance = this;
		}
	}
}
