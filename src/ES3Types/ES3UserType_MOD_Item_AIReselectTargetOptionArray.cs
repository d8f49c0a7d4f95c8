using ES3Internal;
using UnityEngine;

namespace ES3Types {
	/// <summary>
	/// Easy Save array handler for Item_AIReselectTargetOption[]. Its element handler is captured
	/// from ES3UserType_MOD_Item_AIReselectTargetOption.Instance during construction.
	/// </summary>
	public class ES3UserType_MOD_Item_AIReselectTargetOptionArray : ES3ArrayType
	{
		public static ES3Type Instance = null;

		public ES3UserType_MOD_Item_AIReselectTargetOptionArray() : base(typeof(MOD.Item_AIReselectTargetOption[]), ES3UserType_MOD_Item_AIReselectTargetOption.Instance)
		{
			Instance = this;
		}
	}
}
