using ES3Internal;
using UnityEngine;

namespace ES3Types {
	/// <summary>
	/// Easy Save array handler for Item_AddItemOption[], using the element handler stored in
	/// ES3UserType_MOD_Item_AddItemOption.Instance at construction.
	/// </summary>
	public class ES3UserType_MOD_Item_AddItemOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddItemOptionArray() : base(typeof(MOD.Item_AddItemOption[]), ES3UserType_MOD_Item_AddItemOption.Instance)
		{
			Instance = this;
		}
	}
}
