using ES3Internal;
using UnityEngine;

namespace ES3Types {
	/// <summary>
	/// Easy Save array handler for Item_AddTraitOption[], taking its element handler from
	/// ES3UserType_MOD_Item_AddTraitOption.Instance.
	/// </summary>
	public class ES3UserType_MOD_Item_AddTraitOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddTraitOptionArray() : base(typeof(MOD.Item_AddTraitOption[]), ES3UserType_MOD_Item_AddTraitOption.Instance)
		{
			Instance = this;
		}
	}
}
