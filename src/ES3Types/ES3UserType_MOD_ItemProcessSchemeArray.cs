/*
 * Array handler for MOD.ItemProcessScheme[], passing the scheme handler's current Instance as the
 * element handler.
 */
using ES3Internal;
using UnityEngine;

namespace ES3Types {
	public class ES3UserType_MOD_ItemProcessSchemeArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_ItemProcessSchemeArray() : base(typeof(MOD.ItemProcessScheme[]), ES3UserType_MOD_ItemProcessScheme.Instance)
		{
			Instance = this;
		}
	}
}
