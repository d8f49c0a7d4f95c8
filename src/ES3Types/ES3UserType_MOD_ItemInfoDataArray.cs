/*
 * Registers the Easy Save array handler for MOD.ItemInfoData[], reusing the element handler held
 * in ES3UserType_MOD_ItemInfoData.Instance.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	public class ES3UserType_MOD_ItemInfoDataArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemInfoDataArray() : base(typeof(MOD.ItemInfoData[]), ES3UserType_MOD_ItemInfoData.Instance)
		{
			Instance = this;
		}
	}
}
