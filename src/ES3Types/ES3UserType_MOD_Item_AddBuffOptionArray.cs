using ES3Internal;
using UnityEngine;

namespace ES3Types {
	/// <summary>
	/// Easy Save array handler for Item_AddBuffOption[], built from the element handler in
	/// ES3UserType_MOD_Item_AddBuffOption.Instance.
	/// </summary>
	public class ES3UserType_MOD_Item_AddBuffOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddBuffOptionArray() : base(typeof(MOD.Item_AddBuffOption[]), ES3UserType_MOD_Item_AddBuffOption.Instance)
		{
			Instance = this;
		}
	}
}
