using ES3Internal;
using UnityEngine;

namespace ES3Types {
	/// <summary>
	/// Array handler for Item_AddMagicOption[], whose element handler comes from
	/// ES3UserType_MOD_Item_AddMagicOption.Instance.
	/// </summary>
	public class ES3UserType_MOD_Item_AddMagicOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddMagicOptionArray() : base(typeof(MOD.Item_AddMagicOption[]), ES3UserType_MOD_Item_AddMagicOption.Instance)
		{
			Instance = this;
		}
	}
}
