using ES3Internal;
using UnityEngine;

namespace ES3Types {
	/// <summary>
	/// Array handler for Item_AddAttrMaxValueOption[], reusing the element handler already held in
	/// ES3UserType_MOD_Item_AddAttrMaxValueOption.Instance.
	/// </summary>
	public class ES3UserType_MOD_Item_AddAttrMaxValueOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddAttrMaxValueOptionArray() : base(typeof(MOD.Item_AddAttrMaxValueOption[]), ES3UserType_MOD_Item_AddAttrMaxValueOption.Instance)
		{
			Instance = this;
		}
	}
}
