using ES3Internal;
using UnityEngine;

namespace ES3Types {
	/// <summary>
	/// Array handler for Item_AddItemExtraDamage[]. The constructor takes the element handler from
	/// ES3UserType_MOD_Item_AddItemExtraDamage.Instance, so that handler must be built first.
	/// </summary>
	public class ES3UserType_MOD_Item_AddItemExtraDamageArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AddItemExtraDamageArray() : base(typeof(MOD.Item_AddItemExtraDamage[]), ES3UserType_MOD_Item_AddItemExtraDamage.Instance)
		{
			Instance = this;
		}
	}
}
